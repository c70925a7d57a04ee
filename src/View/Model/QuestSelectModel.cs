/*
 * Backs a quest selection screen by holding the selected category, stage, quest and deck as
 * bindable values, with the stage list for the category and the quest list for the stage built
 * from QuestDM. ChangeCategory is registered as the handler of SelectedCategory and rebuilds the
 * stage list, moving SelectedStage to the category's first stage; ChangeStage is registered on
 * SelectedStage and rebuilds the quest list. While building that list, ChangeStage also collects
 * quests whose progress is New into readedQuests, which Read later hands to QuestDM. A category
 * with no stages is replaced by Strengthen, both at construction and in CheckSelectedCategory.
 */
using Product.DM;
using System;
using System.Collections.Generic;

namespace Product.View.Model {
	public class QuestSelectModel : InformationModel {

		/// <summary>
		/// Quests seen with New progress that are waiting to be marked read; created on the first
		/// ChangeStage that finds its stage, and emptied by Read.
		/// </summary>
		private HashSet<QuestVO> readedQuests;

		public QuestSelectModel(QuestCategory selectCategory, int stageId) {
			// ValidateCategory is true only when the category has at least one stage; otherwise
			// fall back to Strengthen and drop the requested stage id so it is not looked up in a
			// different category.
			if(!ValidateCategory(selectCategory)) {
				selectCategory = QuestCategory.Strengthen;
				stageId = -1;
			}

			this.SelectedCategory = new BindableObject<QuestCategory>(selectCategory);
			this.SelectedCategory.AddHandler(new Action<QuestCategory>(ChangeCategory), false);
			// This explicit call creates SelectedCategoryStageInfos and SelectedStage, which are
			// still null until it runs, so every line below depends on it.
			ChangeCategory(this.SelectedCategory.Value);

			// The requested stage replaces the first stage chosen by ChangeCategory only if it is
			// in this category's list; for example, stage 5 missing from the list leaves the first
			// stage selected, and -1 skips the lookup.
			if(0 <= stageId) {
				var item = QuestDM.GetStageList(selectCategory).FirstOrDefault(vo => vo.Id == stageId);
				if(item != null) {
					this.SelectedStage.Value = stageId;
				}
			}
			// ChangeStage builds SelectedStageQuestInfos and creates SelectedQuest at -1, so it
			// must run after the stage is settled.
			ChangeStage(this.SelectedStage.Value);

			// Decks must be filled by UpdateDecksInfo before the loop below reads it.
			this.SelectedDeck = new BindableObject<int>(DeckDM.MainDeckIndex);
			UpdateDecksInfo();

			// The set keeps one entry when several cards share a bundle; students with an empty
			// path and null or pathless yokai add nothing.
			var bundlePaths = new HashSet<string>();
			foreach(var deck in this.Decks) {
				deck.Students.ForEach(s => {
					if(string.IsNullOrEmpty(s.AssetPath)) { return; }
					bundlePaths.Add(ResourceManager.GetBundlePath(s.AssetPath));
				});
				deck.Yokais.ForEach(y => {
					if(y == null || string.IsNullOrEmpty(y.AssetPath)) { return; }
					bundlePaths.Add(ResourceManager.GetBundlePath(y.AssetPath));
				});
			}
			this.AllCardAssetBundlePath = bundlePaths.ToArray();
		}

		/// <summary> 選択中のクエストカテゴリ </summary>
		public BindableObject<QuestCategory> SelectedCategory { get; private set; }

		/// <summary> 選択中のステージ </summary>
		public BindableObject<int> SelectedStage { get; private set; }

		/// <summary> 選択中のステージインデックス </summary>
		public int SelectedStageIndex {
			// Gives the position of the selected stage within the stage array, or 0 when the array
			// is missing or no stage has the id (for example -1 after an empty category), so
			// callers never get a negative index.
			get {
				if(this.SelectedCategoryStageInfos != null && this.SelectedCategoryStageInfos.Value != null) {
					var array = this.SelectedCategoryStageInfos.Value;
					for(int i=0; i<array.Length; i++) {
						if(array[i].Id == this.SelectedStage.Value) {
							return i;
						}
					}
				}

				return 0;
			}
		}

		/// <summary> 選択中のクエスト </summary>
		public BindableObject<int> SelectedQuest { get; private set; }

		/// <summary> 選択中のデッキ </summary>
		public BindableObject<int> SelectedDeck { get; private set; }

		/// <summary> Strengthenに新着があるか </summary>
		public bool HasNewStrengthen { get { return QuestDM.HasNewStrengthen; } }

		/// <summary> チャレンジに新着があるか </summary>
		public bool HasNewChallenge { get { return QuestDM.HasNewChallenge; } }

		/// <summary> イベントに新着があるか </summary>
		public bool HasNewEvent { get { return QuestDM.HasNewEvent; } }

		/// <summary> チャレンジが開放しているか </summary>
		public bool HasChallenge { get { return QuestDM.HasChallenge; } }

		/// <summary> イベントが開放しているか </summary>
		public bool HasEvent { get { return QuestDM.HasEvent; } }

		/// <summary> ギルドボーナスが存在するか </summary>
		public bool HasGuildBonus { get { return 100 < QuestDM.GuildBonusPar; } }

		/// <summary> ギルドボーナステキスト </summary>
		public string GuildBonusText {
			// GuildBonusPar must exceed 100, so 100 yields an empty string while 120 is passed as
			// the single format argument.
			get {
				if(this.HasGuildBonus) {
					var text = Localizer.Localize("UI_TITLE_GUILD_BONUS_FORMAT");
					return string.Format(text, QuestDM.GuildBonusPar);
				}
				return string.Empty;
			}
		}

		/// <summary> カテゴリに紐づくステージ情報リスト </summary>
		public BindableObject<QuestSelectStageInfo[]> SelectedCategoryStageInfos { get; private set; }

		/// <summary> クエスト情報リスト </summary>
		public BindableObject<QuestSelectQuestInfo[]> SelectedStageQuestInfos { get; private set; }

		/// <summary> 所持しているデッキ情報 </summary>
		public DeckQuestInfo[] Decks { get; private set; }

		/// <summary> 選択中のクエスト情報 </summary>
		public QuestSelectQuestInfo SelectedQuestInfo {
			// Null when SelectedQuest is -1 or no quest in the current stage has that id.
			get { return this.SelectedStageQuestInfos.Value.FirstOrDefault(s => s.Id == this.SelectedQuest.Value); }
		}

		/// <summary> 選択中のステージ情報 </summary>
		public QuestSelectStageInfo SelectedStageInfo {
			get { return this.SelectedCategoryStageInfos.Value.FirstOrDefault(s => s.Id == this.SelectedStage.Value); }
		}

		/// <summary> 選択中のステージのドロップUPしているか </summary>
		public bool IsSelectedStageDropRateUp {
			get {
				// A stage id missing from the current list counts as no drop rate increase.
				var info = this.SelectedCategoryStageInfos.Value.FirstOrDefault(s => s.Id == this.SelectedStage.Value);
				return info == null ? false : info.DropRateUp;
			}
		}

		/// <summary> 選択中のステージ名 </summary>
		public string SelectedStageName {
			get {
				var info = this.SelectedStageInfo;
				return info == null ? string.Empty : info.Name;
			}
		}

		/// <summary> 選択中のデッキ名 </summary>
		public string SelectedDeckName {
			get {
				// Decks are matched by their Index value, not by array position.
				var info = this.Decks.FirstOrDefault(s => s.Index == this.SelectedDeck.Value);
				return info == null ? string.Empty : info.Name;
			}
		}

		/// <summary> 選択中のデッキコスト </summary>
		public string SelectedDeckCost {
			get {
				var info = this.Decks.FirstOrDefault(s => s.Index == this.SelectedDeck.Value);
				// With no matching deck the cost shown is 0 against UserDM.MaxCost.
				return string.Format(Localizer.Localize("UI_PARAM_COST_STATUS"), info == null ? 0 : info.Cost, UserDM.MaxCost);
			}
		}

		/// <summary> 選択中のデッキが選択可能か </summary>
		public bool IsSelectedDeckEnabled {
			get {
				var info = Decks.FirstOrDefault(s => s.Index == this.SelectedDeck.Value);
				return info == null ? false : (info.IsEnable);
			}
		}

		/// <summary> カード全般のアセットバンドル情報 </summary>
		public string[] AllCardAssetBundlePath { get; private set; }

		/// <summary> 既読にするクエストが存在するか </summary>
		public bool IsNeedReadQuest { get { return this.readedQuests != null && 0 < this.readedQuests.Count; } }

		/// <summary>
		/// A selected quest (anything other than -1) takes precedence over the category; categories
		/// other than the three handled throw.
		/// </summary>
		protected override InformationType InformationType {
			get {
				if(this.SelectedQuest.Value != -1) {
					return InformationType.QuestDeckSelect;
				}
				switch(SelectedCategory.Value) {
				case QuestCategory.Strengthen:			return InformationType.QuestSelect;
				case QuestCategory.Challenge:			return InformationType.CharaQuestSelect;
				case QuestCategory.ItemCollectEvent:	return InformationType.EventQuestSelect;
				default:
					throw new NotImplementedException("Not Implement Category::" + this.SelectedCategory.Value);
				}
			}
		}

		/// <summary> 選択中のカテゴリをチェック </summary>
		public void CheckSelectedCategory() {
			// Re-runs the constructor's validation so a category whose stages have disappeared
			// falls back to Strengthen.
			int stageId = this.SelectedStage.Value;
			if(!ValidateCategory(this.SelectedCategory.Value)) {
				// The handler is detached during the assignment, so the switch to Strengthen is
				// applied through the explicit ChangeCategory call below instead of through the
				// handler.
				this.SelectedCategory.RemoveHandler(new Action<QuestCategory>(ChangeCategory));
				this.SelectedCategory.Value = QuestCategory.Strengthen;
				this.SelectedCategory.AddHandler(new Action<QuestCategory>(ChangeCategory), false);
				ChangeCategory(this.SelectedCategory.Value);
				stageId = -1;
			}

			// The previous stage is kept only if it still exists in the current category;
			// otherwise the first stage set by ChangeCategory stays.
			if(0 <= stageId) {
				var item = QuestDM.GetStageList(this.SelectedCategory.Value).FirstOrDefault(vo => vo.Id == stageId);
				if(item != null) {
					this.SelectedStage.Value = stageId;
				}
			}
			ChangeStage(this.SelectedStage.Value);
		}

		/// <summary> イベント情報取得 </summary>
		public EventInfo GetEventInfo() {
			// Null when no item collect event exists.
			if(QuestDM.ItemCollectEvent == null) {
				return null;
			}
			return new ItemCollectEventInfo( QuestDM.ItemCollectEvent );
		}

		/// <summary> クエスト開始 </summary>
		public bool StartQuest(Action<BattleVO> successCallback, Action notOpenErrorCallback, Action<bool> notEnoughResourceErrorCallback, Action notEnoughMaxStaminaErrorCallback) {
			var questVO = QuestDM.Get(this.SelectedQuest.Value);
			var deckVO = DeckDM.GetDeck(this.SelectedDeck.Value);

			// Returns false without starting anything when the quest or deck lookup yields null;
			// true only means the start was requested, and the outcome arrives through one of the
			// callbacks.
			if(questVO == null || deckVO == null) { return false; }

			// The resource error callback receives true when the quest has no ConsumeItem and
			// false when it consumes an item.
			BattleQuestDM.Start(questVO, deckVO,
				p => { successCallback.SafeInvoke(p); },
				() => { notOpenErrorCallback.SafeInvoke(); },
				() => { notEnoughResourceErrorCallback.SafeInvoke(questVO.ConsumeItem == null); },
				() => { notEnoughMaxStaminaErrorCallback.SafeInvoke(); }
			);

			return true;
		}

		/// <summary> 一時保存していたクエストを既読 </summary>
		public void Read(Action callback) {
			// With nothing pending the callback runs at once and QuestDM is not contacted.
			if(!this.IsNeedReadQuest) {
				callback.SafeInvoke();
				return;
			}

			// The set is copied and cleared before the request, so quests collected afterwards are
			// not resent with this batch.
			var readedList = this.readedQuests.ToList();
			this.readedQuests.Clear();
			QuestDM.Read(readedList, callback);
		}

		/// <summary> イベントチュートリアルを既読 </summary>
		public void ReadEventTutorial(EventInfo eventInfo, Action callback) {
			// eventInfo is dereferenced, so it must not be null.
			QuestDM.ReadEventTutorial(eventInfo.Kind, eventInfo.Id, callback);
		}

		/// <summary> デッキ情報更新 </summary>
		public void UpdateDecksInfo() {
			// Rebuilds every DeckQuestInfo from DeckDM; SelectedDeck is left unchanged even if its
			// index no longer exists.
			this.Decks = DeckDM.Decks.Select(vo => new DeckQuestInfo(vo)).ToArray();
		}

		/// <summary> ギルドボーナス情報取得 </summary>
		public void FetchGuildBonus(Action callback) {
			// When the guild feature is closed the callback runs immediately; otherwise the
			// fetched guild is ignored and the callback only signals completion.
			if(!GuildDM.IsOpen) {
				callback.SafeInvoke();
				return;
			}

			GuildDM.GetMyGuild( _ => { callback.SafeInvoke(); } );
		}

		/// <summary> クエスト画面で表示する全ステージのリソースパスを取得 </summary>
		public string[] GetResourcesPath() {
			// Each of the three categories adds the thumbnail of every quest that consumes an item
			// plus the stage asset; the set drops repeated paths.
			var resources = new HashSet<string>();

			var strengthenStages = QuestDM.GetStageList(QuestCategory.Strengthen);
			foreach(var stage in strengthenStages) {
				var quests = QuestDM.GetList(QuestCategory.Strengthen, stage.Id);
				foreach(var quest in quests) {
					if(quest.ConsumeItem == null) { continue; }
					resources.Add(quest.ConsumeItem.ThumbnailAssetPath);
				}
				resources.Add(stage.AssetPath);
			}

			var challenges = QuestDM.GetStageList(QuestCategory.Challenge);
			foreach(var stage in challenges) {
				var quests = QuestDM.GetList(QuestCategory.Challenge, stage.Id);
				foreach(var quest in quests) {
					if(quest.ConsumeItem == null) { continue; }
					resources.Add(quest.ConsumeItem.ThumbnailAssetPath);
				}
				resources.Add(stage.AssetPath);
			}

			var events = QuestDM.GetStageList(QuestCategory.ItemCollectEvent);
			foreach(var stage in events) {
				var quests = QuestDM.GetList(QuestCategory.ItemCollectEvent, stage.Id);
				foreach(var quest in quests) {
					if(quest.ConsumeItem == null) { continue; }
					resources.Add(quest.ConsumeItem.ThumbnailAssetPath);
				}
				resources.Add(stage.AssetPath);
			}

			return resources.ToArray();
		}

		/// <summary>
		/// カテゴリが妥当かどうか
		/// </summary>
		private bool ValidateCategory(QuestCategory category) {
			// A category is usable when it has at least one stage.
			return QuestDM.GetStageList(category).FirstOrDefault() != null;
		}
		

		/// <summary>
		/// 指定カテゴリの情報へ変更
		/// </summary>
		private void ChangeCategory(QuestCategory category) {
			// The first call creates the bindable holders; later calls assign to the existing ones
			// so their handlers stay attached.
			var stageInfo = QuestDM.GetStageList(category).Select(QuestSelectStageInfo.Create).ToArray();
			if(this.SelectedCategoryStageInfos == null) {
				this.SelectedCategoryStageInfos = new BindableObject<QuestSelectStageInfo[]>(stageInfo);
			} else {
				this.SelectedCategoryStageInfos.Value = stageInfo;
			}

			if(this.SelectedStage == null) {
				this.SelectedStage = new BindableObject<int>(stageInfo.FirstOrDefault().Id);
				this.SelectedStage.AddHandler(new Action<int>(ChangeStage), false);
			} else {
				var info = stageInfo.FirstOrDefault();
				// After the first call an empty category sets the stage to -1, which ChangeStage
				// then ignores.
				this.SelectedStage.Value = info == null ? -1 : info.Id;
			}
		}

		/// <summary>
		/// 指定ステージの情報へ変更
		/// </summary>
		private void ChangeStage(int stageId) {
			// An id outside the current stage list, such as -1, returns early and leaves the
			// previous quest list in place.
			var info = this.SelectedCategoryStageInfos.Value.FirstOrDefault(info2 => info2.Id == stageId);
			if(info == null) { return; }

			if(this.readedQuests == null) {
				this.readedQuests = new HashSet<QuestVO>();
			}

			var list = new List<QuestSelectQuestInfo>();
			var queryList = QuestDM.GetList(this.SelectedCategory.Value, stageId);
			foreach(var vo in queryList) {
				// Quests shown with New progress are queued for Read.
				if(vo.Progress == QuestProgress.New) {
					this.readedQuests.Add(vo);
				}

				list.Add(QuestSelectQuestInfo.Create(vo));
			}

			if(this.SelectedStageQuestInfos == null) {
				this.SelectedStageQuestInfos = new BindableObject<QuestSelectQuestInfo[]>(list.ToArray());
			} else {
				this.SelectedStageQuestInfos.Value = list.ToArray();
			}

			// SelectedQuest is created once at -1 and is not reset by later stage changes.
			if(this.SelectedQuest == null) {
				this.SelectedQuest = new BindableObject<int>(-1);
			}
		}
	}
}
