/*
 * A screen for choosing which deck to take into a quest. PreloadParam loads two resources and
 * reports Done once both load callbacks have fired; OnPreactive then takes the model from it and
 * runs Initialize. Initialize registers ChangedDeck on the model's SelectedDeck, fills the
 * carousel through DeckCellProvider and starts the looping tweens. Centring a carousel cell writes
 * the deck index back to SelectedDeck. OnDisactive undoes this: it stops the tweens, removes the
 * handler, clears the carousel and greys the buttons. The start button may first ask for
 * confirmation, then hands off to MoveToQuest, which passes the quest start request to the model
 * with four result callbacks.
 */
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;
using Product.View.Scene;
using UnityEngine;

namespace Product.View.Screen
{
	/// <summary>クエストの出撃デッキ選択画面</summary>
	public class QuestSelectDeckScreen : BaseScreen
	{
		/// <summary>
		/// Initialize shows or hides this text's parent object according to the model's guild bonus
		/// flag.
		/// </summary>
		[SerializeField] private BasicText guildBonusText;
		[SerializeField] private BasicText stageName;
		[SerializeField] private BasicText deckName;
		[SerializeField] private DraggableCarousel deckCell;
		[SerializeField] private BasicText deckCost;
		[SerializeField] private QuestSelectQuestParts questParts;
		[SerializeField] private GameObject dropRateUpIcon;
		[SerializeField] private BasicButton questStartButton;
		[SerializeField] private BasicButton editButton;
		[SerializeField] private BasicButton backButton;
		[SerializeField] private BasicButton infoButton;

		/// <summary>プレロード情報</summary>
		public class PreloadParam : IPreload
		{
			public QuestSelectModel Model { get; private set; }

			/// <summary>
			/// Load counts finished loads here; Done holds only while count equals total.
			/// </summary>
			private int total;
			private int count;

			public PreloadParam(QuestSelectModel model)
			{
				Model = model;
			}

			public bool Done { get { return (total == count); } }

			public void Load()
			{
				// Done compares with ==, so total must match the number of LoadAsync calls below.
				total = 2;
				count = 0;

				ResourceManager.LoadAsync("ui_quest_select", ResourceCacheKey.QuestSelect, path => { count++; });
				// OnPreactive adds this same path as the background.
				ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ResourceCacheKey.QuestSelect, path => { count++; });
			}
		}

		/// <summary>出撃デッキ選択カルーセル</summary>
		private class DeckCellProvider : ICarouselProvider
		{
			/// <summary>
			/// Every cell reports this one fixed size.
			/// </summary>
			private static readonly Vector2 CellSize = new Vector2(640f, 426f);

			private DeckQuestInfo[] decks;

			public DeckCellProvider(DeckQuestInfo[] decks)
			{
				this.decks = decks;
			}

			public int Len { get { return decks.Length; } }

			public Vector2 Size { get { return CellSize; } }

			/// <summary>
			/// An index outside the deck array gives null; with 3 decks, index -1 or 3 returns
			/// null. Otherwise a DeckEditInfoParts is fetched under the current screen's cache key
			/// and filled with that deck.
			/// </summary>
			public CanvasGroup GetCell(int index)
			{
				if (index < 0 || Len <= index)
				{
					return null;
				}

				DeckEditInfoParts parts = ResourceManager.GetSync<GameObject>("Parts/Deck/DeckEditInfoParts", ScreenManager.CurrentScreen.CacheKey).GetComponent<DeckEditInfoParts>();
				parts.ResetView(decks[index]);

				return parts.CanvasGroup;
			}

			/// <summary>
			/// Returned cells go back to the recycle pool that GetCell draws from.
			/// </summary>
			public void ReturnCell(GameObject cell)
			{
				ResourceManager.ReturnRecyclePool(cell);
			}
		}

		/// <summary>
		/// Stays null until Initialize, so OnDeckCenter ignores centring before then.
		/// </summary>
		private QuestSelectModel model;

		// The editor wired the start, edit, back and info buttons to their OnClick handlers, and the deck carousel's centring to OnDeckCenter.
		private void Awake()
		{
			questStartButton.ClickHandler.AddListener(OnClickQuestStart);
			editButton.ClickHandler.AddListener(OnClickEdit);
			backButton.ClickHandler.AddListener(OnClickBack); infoButton.ClickHandler.AddListener(OnClickInfo);
			// The centred index is written to SelectedDeck, the property that Initialize registers
			// ChangedDeck on.
			deckCell.CenterHandler.AddListener(OnDeckCenter);
		}

		/// <summary>
		/// Slot 0 holds the guild bonus stroke loop and slot 1 the drop-rate icon pulse; a slot
		/// stays null when its feature is off.
		/// </summary>
		private AbstractGoTween[] tweens = new AbstractGoTween[2];

		// 背景
		private BackgroundParts background;

		public override void OnPreactive()
		{
			base.OnPreactive();
			// If Preload is not a PreloadParam, the as cast yields null and pre.Model throws.
			var pre = Preload as PreloadParam;
			Initialize(pre.Model);
			ScreenManager.AddBackground("bg001|bg_blur", CacheKey);
		}

		public override void OnDisactive()
		{
			base.OnDisactive();
			ResetTweens();
			ResetVisual();
			// The buttons stay grey until the next Initialize runs ChangedDeck.
			questStartButton.IsGray = true;
			editButton.IsGray = true;
		}

		/// <summary>デッキが変更された時</summary>
		public void OnDeckCenter(int index)
		{
			if (null == model)
			{
				return;
			}
			model.SelectedDeck.Value = index;
		}

		/// <summary>出撃ボタンクリック時</summary>
		public void OnClickQuestStart()
		{
			// When the flag is set, a popup asks first: OK runs MoveToQuest and cancel does
			// nothing.
			if (model.SelectedQuestInfo.IsUnderRecommendRank)
			{
				PopupBaseParts.CreateSimple(ScreenRoot.Popup,
					"UI_TITLE_CAUTION_RANK_OVER_CONFIRM", "UI_DES_CAUTION_RANK_OVER_CONFIRM",
					PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null,
					PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, MoveToQuest, true, true);
			}
			else
			{
				MoveToQuest();
			}
		}

		/// <summary>戻るボタンクリック時</summary>
		public void OnClickBack()
		{
			ScreenManager.BackScreen();
		}

		/// <summary>編集ボタンクリック時</summary>
		public void OnClickEdit()
		{
			// The edit list opens on the deck that is currently selected.
			DeckEditListScreen.Preloader param = new DeckEditListScreen.Preloader(model.SelectedDeck.Value);

			ScreenManager.AddScreenWithLoading(ScreenRoot.Content, param, "Screen/DeckEditListScreen", ResourceCacheKey.Deck);
		}

		/// <summary>インフォメーションボタンクリック時</summary>
		public void OnClickInfo()
		{
			PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, new NotificationContent(model.GetInformation()));
		}

		private void Initialize(QuestSelectModel model)
		{
			this.model = model;
			this.model.SelectedDeck.AddHandler(ChangedDeck);
			// The deck info is refreshed before Decks is handed to the carousel provider.
			model.UpdateDecksInfo();

			deckCell.Provider = new DeckCellProvider(model.Decks);
			deckCell.Populate(model.SelectedDeck.Value);

			questParts.ResetView(model.SelectedQuestInfo);

			// A direct call, so the labels and buttons match the starting deck without waiting for
			// a change.
			ChangedDeck(model.SelectedDeck.Value);
			stageName.DicKey = model.SelectedStageName;

			dropRateUpIcon.SetActive(model.IsSelectedStageDropRateUp);

			if (model.IsSelectedStageDropRateUp)
			{
				// An iteration count of -1 with PingPong loops forever, scaling between the start
				// and end scales over 0.5 seconds each way.
				var tweenConfig = new GoTweenCollectionConfig().setId(1).setIterations(-1, GoLoopType.PingPong);

				tweens[1] = new GoTweenChain(tweenConfig)
					.append(dropRateUpIcon.transform.LocalScaleFromTo(
						ViewConst.QuestSelectAnimation.DropRateUpStartScale,
						ViewConst.QuestSelectAnimation.DropRateUpEndScale,
						0.5f, GoEaseType.SineInOut, null));

				tweens[1].play();
			}

			guildBonusText.transform.parent.gameObject.SetActive(model.HasGuildBonus);

			if (model.HasGuildBonus)
			{
				guildBonusText.text = model.GuildBonusText;

				var easeFunc = GoTweenUtils.easeFunctionForType(GoEaseType.Linear);
				var config = new GoTweenCollectionConfig().setId(1).setIterations(-1, GoLoopType.PingPong);
				var tween = new GoTweenConfig().onBegin(tw =>
				{
					guildBonusText.EffectColor = ViewConst.QuestSelectAnimation.GuildBonusStrokeStartColor;
				}).onUpdate(tw =>
				{
					// The even or odd quotient picks the half of the cycle. With linear easing and
					// a duration of 0.7, an elapsed time of 1.05 gives quotient 1, remainder 0.35
					// and weight 1 - 0.35/0.42 ≈ 0.17. The odd half uses 0.6 of the duration, so
					// it fades faster; a negative weight is clamped by Color.Lerp to the start
					// colour.
					var weight = (int)(tw.totalElapsedTime / tw.duration) % 2 == 0
						? easeFunc(tw.totalElapsedTime % tw.duration, 0f, 1f, tw.duration)
						: 1 - easeFunc(tw.totalElapsedTime % tw.duration, 0f, 1f, tw.duration * 0.6f);

					guildBonusText.EffectColor = Color.Lerp(
						ViewConst.QuestSelectAnimation.GuildBonusStrokeStartColor,
						ViewConst.QuestSelectAnimation.GuildBonusStrokeEndColor,
						weight);
				});

				// One 0.7-second colour tween in a chain that loops without end.
				tweens[0] = new GoTweenChain(config)
					.append(new GoTween(
						guildBonusText,
						0.7f,
						tween))
					.appendDelay(0f);

				tweens[0].play();
			}
			else
			{
				// With no bonus the text is cleared as well as hidden.
				guildBonusText.ClearText();
			}
		}

		/// <summary>デッキの表示を更新する</summary>
		private void ChangedDeck(int deckIndex)
		{
			// 名前更新
			deckName.DicKey = model.SelectedDeckName;

			// コスト更新
			deckCost.text = model.SelectedDeckCost;

			// ボタンの有効無効設定
			questStartButton.IsEnabled = model.IsSelectedDeckEnabled;
			// The grey look always follows the enabled state.
			questStartButton.IsGray = !questStartButton.IsEnabled;
			editButton.IsEnabled = model.IsSelectedDeckEnabled;
			editButton.IsGray = !editButton.IsEnabled;
		}

		/// <summary>クエストへ移動する</summary>
		private void MoveToQuest()
		{
			// Each of the four callbacks below hides this indicator again.
			ScreenManager.ShowLoadingIndicator();

			// クエスト開始
			model.StartQuest(
				vo =>
				{
					// シーン切り替え
					SoundManager.StopCurrentBgm();
					// vo comes from StartQuest, together with the selected category and stage.
					SceneManager.MoveScene(SceneName.Quest, QuestScene.CreateParam(model.SelectedCategory.Value, model.SelectedStage.Value, vo));

					ScreenManager.HideLoadingIndicator();
				},
				() =>
				{
					// 時間超過エラー
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_TIME_OVER", true, true);

					ScreenManager.HideLoadingIndicator();
				},
				isConsumeStamina =>
				{
					// The flag tells a stamina shortage, whose OK opens stamina recovery, from a
					// consumable item shortage.
					if (isConsumeStamina)
					{
						// スタミナ不足
						PopupBaseParts.CreateSimple(ScreenRoot.Popup,
							"UI_TITLE_STAMINA_NOT_ENOUGH", "UI_DES_STAMINA_NOT_ENOUGH",
							PopupContentButton.Negative, "UI_BUTTON_CANCEL", ButtonSoundType.Cancel, null,
							PopupContentButton.Positive, "UI_BUTTON_OK", ButtonSoundType.Ok, () =>
							{
								ShopScreen.ShowRepairStamina();
							},
							true, true);
					}
					else
					{
						// 消費アイテム不足
						PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_CONSUME_ITEM_NOT_ENOUGH", true, true);
					}

					ScreenManager.HideLoadingIndicator();
				},
				() =>
				{
					// スタミナ超過
					PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_STAMINA_LIMIT_OVER", true, true);

					ScreenManager.HideLoadingIndicator();
				});
		}

		private void ResetVisual()
		{
			// This pairs with the AddHandler in Initialize, so each activation leaves exactly one
			// registration.
			model.SelectedDeck.RemoveHandler(ChangedDeck);
			deckCell.Clear();
		}

		private void ResetTweens()
		{
			for (int i = 0; i < tweens.Length; i++)
			{
				if (null == tweens[i])
				{
					continue;
				}
				// Each tween is completed, destroyed and its slot nulled so the next Initialize
				// can refill it; null slots are skipped.
				tweens[i].CompleteImmediate();
				tweens[i].SafeDestroy();
				tweens[i] = null;
			}
		}
	}
}
