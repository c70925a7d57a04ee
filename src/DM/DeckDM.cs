/*
 * Reads and changes the player's decks held in DataStore.Instance.DeckData, and sends each change
 * to the server. Reads build DeckVO views, and Decks pads them so that any slot can be addressed
 * by index. Writes check the deck first; on bad input they report through
 * CommonConnectionEventDM.ConnectionErrorEvent and stop. Otherwise they call
 * ProductServerConnection.ApiCall and change the local store only inside its response callback.
 * Recommend picks cards from CharacterData and saves them through Update.
 */
using System.Collections.Generic;
using Product.DM.Private;
using System;

namespace Product.DM
{
	public static class DeckDM
	{
		/// <summary>
		/// Returns the Index of the first stored deck flagged as main, or 0 when no deck is flagged
		/// or none are stored.
		/// </summary>
		public static int MainDeckIndex {
			get {
				var decks = DataStore.Instance.DeckData.Decks;
				for (var i = 0; i < decks.Count; i++) {
					if (decks[i].IsMainDeck) {
						return decks[i].Index;
					}
				}
				return 0;
			}
		}

		/// <summary>
		/// Builds a fresh list on each read, sorted by Index, and inserts new DeckVO(i) wherever a
		/// slot below AppParameter.DeckAmount has no stored deck, so position i holds Index i. For
		/// example, with stored indexes 0 and 2 and DeckAmount 3, position 1 holds Index 2, so
		/// DeckVO(1) is inserted there, giving 0, 1, 2.
		/// </summary>
		public static List<DeckVO> Decks {
			get {
				var decks = DataStore.Instance.DeckData.Decks;
				var dmList = decks.Select(d => new DeckVO(d)).ToList();
				dmList.Sort((x, y) => x.Index.CompareTo(y.Index));
				for (var i = 0; i < AppParameter.DeckAmount; i++) {
					if (dmList.Count <= i || i < dmList [i].Index) {
						dmList.Insert (i, new DeckVO (i));
					}
				}
				return dmList;
			}
		}

		/// <summary>
		/// Reads Decks twice, so two lists are built; an index at or past the padded count gives
		/// null.
		/// </summary>
		public static DeckVO GetDeck(int index) {
			return Decks.Count <= index ? null : Decks[index];
		}

		public static bool IsStudentInDeck (long id) {
			// Slots are tested in order, and a deck's check ends at its first empty slot, so an id
			// counts in a later slot only when every earlier slot is filled. IsYokaiInDeck applies
			// the same rule to the five yokai slots.
			return DataStore.Instance.DeckData.Decks.Any (d => {
				if (!d.StudentCard1.HasValue) {
					return false;
				}
				if (d.StudentCard1.Value == id) {
					return true;
				}
				if (!d.StudentCard2.HasValue) {
					return false;
				}
				if (d.StudentCard2.Value == id) {
					return true;
				}
				if (!d.StudentCard3.HasValue) {
					return false;
				}
				if (d.StudentCard3.Value == id) {
					return true;
				}
				if (!d.SubStudentCard1.HasValue) {
					return false;
				}
				if (d.SubStudentCard1.Value == id) {
					return true;
				}
				if (!d.SubStudentCard2.HasValue) {
					return false;
				}
				return d.SubStudentCard2.Value == id;
			});
		}

		public static bool IsYokaiInDeck (long id) {
			return DataStore.Instance.DeckData.Decks.Any (d => {
				if (!d.YokaiCard1.HasValue) {
					return false;
				}
				if (d.YokaiCard1.Value == id) {
					return true;
				}
				if (!d.YokaiCard2.HasValue) {
					return false;
				}
				if (d.YokaiCard2.Value == id) {
					return true;
				}
				if (!d.YokaiCard3.HasValue) {
					return false;
				}
				if (d.YokaiCard3.Value == id) {
					return true;
				}
				if (!d.YokaiCard4.HasValue) {
					return false;
				}
				if (d.YokaiCard4.Value == id) {
					return true;
				}
				if (!d.YokaiCard5.HasValue) {
					return false;
				}
				return d.YokaiCard5.Value == id;
			});
		}

		public static void UpdateName(int index, string name, Action onSuccessCallback, Action onEmptyErrorCallback, Action onNgWordErrorCallback) {
			// Trimming first means a name made only of spaces reaches the empty-name callback, and
			// the trimmed name is the one checked and sent.
			name = name.Trim();
			if (string.IsNullOrEmpty(name)) {
				onEmptyErrorCallback.SafeInvoke ();
				return;
			}
			if (!NgWordDM.Validate (name)) {
				onNgWordErrorCallback.SafeInvoke ();
				return;
			}

			var deck = GetDeck (index);
			if (deck == null) {
				CommonConnectionEventDM.ConnectionErrorEvent(ConnectError.Fatal, "Invalid Deck Index. Index > " + index);
				return;
			}
			if (!deck.IsEnable) {
				CommonConnectionEventDM.ConnectionErrorEvent(ConnectError.Fatal, "Invalid Deck.");
				return;
			}

			ProductServerConnection.ApiCall<DeckUpdateNameRequest, DeckUpdateNameResponse> (
				new DeckUpdateNameRequest (index, name),
				response => {
					var deckList = DataStore.Instance.DeckData.Decks;
					// The stored deck is found by its Index rather than by list position, because
					// the store can lack slots that Decks shows as placeholders.
					var data = deckList.FirstOrDefault (d => d.Index == index);
					data.Name = name;
					onSuccessCallback.SafeInvoke ();
				}
			);
		}

		public static void UpdateMainDeck(int index, Action callback) {
			var deck = GetDeck (index);
			if (deck == null) {
				CommonConnectionEventDM.ConnectionErrorEvent(ConnectError.Fatal, "Invalid Deck Index. Index > " + index);
				return;
			}
			if (!deck.IsEnable) {
				CommonConnectionEventDM.ConnectionErrorEvent(ConnectError.Fatal, "Invalid Deck.");
				return;
			}

			ProductServerConnection.ApiCall<DeckUpdateMainDeckRequest, DeckUpdateMainDeckResponse> (
				new DeckUpdateMainDeckRequest (index),
				response => {
					var deckList = DataStore.Instance.DeckData.Decks;
					// Sets IsMainDeck to true on decks with the requested Index and to false on
					// all others, which clears the previous main deck.
					foreach (var d in deckList) {
						d.IsMainDeck = d.Index == index;
					}
					callback ();
				}
			);
		}

		public static void Update(DeckVO deck, Action callback) {
			if (!deck.IsEnable) {
				CommonConnectionEventDM.ConnectionErrorEvent(ConnectError.Fatal, "Invalid Deck.");
				return;
			}

			// The serialized form is taken before the request and is what the store receives on
			// success, together with the mission statistics the response returns.
			var serializableObject = deck.ToSerializableObject ();
			ProductServerConnection.ApiCall<DeckUpdateRequest, DeckUpdateResponse> (
				new DeckUpdateRequest (serializableObject),
				response => {
					DataStore.Instance.MissionData.Update(response.UpdatedMissionStatistics);
					DataStore.Instance.DeckData.Update(serializableObject);
					callback();
				}
			);
		}

		public static void Copy(int fromDeckIndex, int toDeckIndex, Action callback) {
			// The padded list is captured before the request. The callback copies the cards
			// between these VO instances and then writes the target's serialized form to the
			// store.
			var deckList = Decks;

			var deck = GetDeck(fromDeckIndex);
			if (deck == null) {
				CommonConnectionEventDM.ConnectionErrorEvent(ConnectError.Fatal, "Invalid Deck Index. FromIndex > " + fromDeckIndex);
				return;
			}
			if (!deck.IsEnable) {
				CommonConnectionEventDM.ConnectionErrorEvent(ConnectError.Fatal, "Invalid Deck.");
				return;
			}
			ProductServerConnection.ApiCall<DeckCopyRequest, DeckCopyResponse> (
				new DeckCopyRequest (fromDeckIndex, toDeckIndex),
				response => {
					var serializableObject = deckList[fromDeckIndex].ToSerializableObject();
					deckList[toDeckIndex].UpdateCards(serializableObject);
					DataStore.Instance.DeckData.Update(deckList[toDeckIndex].ToSerializableObject());
					callback.Invoke();
				}
			);
		}

		/// <summary>
		/// Fills the deck at index with the strongest cards owned and saves it through Update. If
		/// its cost exceeds UserDM.MaxCost, cards are first traded for cheaper ones until it fits.
		/// When no deck can be formed, only the callback runs.
		/// </summary>
		public static void Recommend(int index, Action callback) {
			var deck = GetDeck (index);
			if (deck == null) {
				CommonConnectionEventDM.ConnectionErrorEvent(ConnectError.Fatal, "Invalid Deck Index. Index > " + index);
				return;
			}

			// 現在のコストに関係なく対象カードをリストアップする
			// 最初に弱いのを抜くとその下のカードを取ることができるので
			var characterData = DataStore.Instance.CharacterData;
			var studentList = characterData.Students.Values.Select(s => new MyStudentCardVO(s)).ToList();
			var yokaiList = characterData.Yokais.Values.Select(y => new MyYokaiCardVO(y)).ToList();

			// 戦力が高い順、同値なら戦力/コストが高い順
			studentList.Sort ((x,y) => 
				y.Force == x.Force ? y.ForcePerCost.CompareTo (x.ForcePerCost) : y.Force.CompareTo (x.Force));
			yokaiList.Sort ((x, y) =>
				y.Force == x.Force ? y.ForcePerCost.CompareTo (x.ForcePerCost) : y.Force.CompareTo (x.Force));

			// 同一キャラは一番強い一体のみ候補にする
			var uniqCardMId = new HashSet<int> ();
			// Both lists are already sorted strongest first, and HashSet.Add returns false for a
			// CardMId already seen, so only the strongest card of each CardMId is kept.
			studentList = studentList
				.Where (s => uniqCardMId.Add (s.CardMId))
				.ToList();
			
			// A fresh set stops student CardMIds from filtering out yokai.
			uniqCardMId = new HashSet<int> ();
			yokaiList = yokaiList
				.Where (s => uniqCardMId.Add (s.CardMId))
				.ToList();
			
			// 取りあえず決め
			if (studentList.Count < 3 || yokaiList.Count < 5) {
				// With fewer than 3 distinct students or 5 distinct yokai the required slots
				// cannot be filled, so the deck is left unchanged.
				callback ();
				return;
			}
			deck.Student1 = studentList [0];
			deck.Student2 = studentList [1];
			deck.Student3 = studentList [2];
			// The sub-student slots are optional and stay empty when only 3 or 4 students are
			// available.
			deck.SubStudent1 = studentList.Count >= 4 ? studentList [3] : null;
			deck.SubStudent2 = studentList.Count >= 5 ? studentList [4] : null;
			deck.Yokai1 = yokaiList [0];
			deck.Yokai2 = yokaiList [1];
			deck.Yokai3 = yokaiList [2];
			deck.Yokai4 = yokaiList [3];
			deck.Yokai5 = yokaiList [4];

			// コストオーバー？
			if (deck.Cost <= UserDM.MaxCost) {
				Update (deck, callback);
				return;
			}

			// コストオーバー時は弱いカードの置き換えを行う
			var recommendDeck = deck.Copy();
			// Each pass replaces one card. Deck cards are ranked by ForcePerCost, lowest first.
			// The first of them that has an unused same-kind candidate with a lower Cost is
			// replaced by the highest-ranked such candidate. For example, with MaxCost 20 and a
			// cost of 24, a weakest card of cost 6 swapped for a cost-4 candidate gives 22, and
			// the loop runs again.
			while (UserDM.MaxCost < recommendDeck.Cost) {
				// 今のリコメンドにあるカードを取っておく
				var students = recommendDeck.Students;
				var studentIds = students.Where (s => s != null).Select (s => s.Id);
				var yokais = recommendDeck.Yokais;
				var yokaiIds = yokais.Select (y => y.Id);

				var cards = yokais.Select (c => (CardBaseVO)c).ToList ();
				cards.AddRange (students.Where (s => s != null).Select (c => (CardBaseVO)c));
				cards.Sort ((x, y) => x.ForcePerCost.CompareTo (y.ForcePerCost));

				// 弱い方から学生と妖怪を順番に探す
				var success = false;
				foreach (var minCard in cards) {
					CardBaseVO maxCard;
					if (minCard is MyStudentCardVO) {
						maxCard = studentList
							.Where(s => studentIds.All(id => id != s.Id))
							.FirstOrDefault(c => c.Cost < minCard.Cost);
					} else {
						maxCard = yokaiList
							.Where(s => yokaiIds.All(id => id != s.Id))
							.FirstOrDefault(c => c.Cost < minCard.Cost);
					}

					if (maxCard != null) {
						recommendDeck.Change (minCard, maxCard);
						success = true;
						break;
					}
				}
				
				// When no trade is possible, a sub-student is dropped from deck, SubStudent2
				// before SubStudent1, and the search restarts from a fresh copy, discarding the
				// earlier trades. With neither left, only the callback runs.
				if (success) { // ok
				} else if (deck.SubStudent2 != null) {
					deck.SubStudent2 = null;
					recommendDeck = deck.Copy();
				} else if (deck.SubStudent1 != null) {
					deck.SubStudent1 = null;
					recommendDeck = deck.Copy();
				} else { // 探索失敗
					callback ();
					return;
				}
			}

			// 結果返却
			Update (recommendDeck, callback);
		}

		public static void Delete(int index, Action callback) {
			// Reads from the padded Decks list, and the main deck is refused before any request is
			// sent.
			var deck = Decks [index];
			if (deck == null) {
				CommonConnectionEventDM.ConnectionErrorEvent (ConnectError.Fatal, "Invalid Deck Index. Index > " + index);
				return;
			}
			if (deck.IsMainDeck) {
				CommonConnectionEventDM.ConnectionErrorEvent (ConnectError.Fatal, "This is MainDeck");
				return;
			}
			ProductServerConnection.ApiCall<DeckDeleteRequest, DeckDeleteResponse> (
				new DeckDeleteRequest (index),
				response => {
					var deckList = DataStore.Instance.DeckData.Decks;
					// Removes the stored deck by its Index; the remaining decks keep their Index
					// values, so Decks later shows a placeholder in the freed slot.
					deckList.Remove(deckList.FirstOrDefault(d => d.Index == index));
					callback.Invoke();
				}
			);
		}
	}
}
