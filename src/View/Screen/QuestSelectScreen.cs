/*
 * Drives a quest selection screen with three categories (strengthen, challenge and item-collect
 * event), a stage list and a quest list for the selected stage. Preload loads the needed assets
 * and the guild bonus, counting completions until Done, and OnPreactive then hands its model to
 * Initialize. Initialize subscribes the screen's handlers to the model's observable values, sets
 * up the header and description panels, and calls each handler once so the lists are built. Tab,
 * stage and quest clicks only write the model's selected values; the handlers rebuild the view,
 * and a selected quest opens the deck screen. OnDisactive stops tweens, removes the handlers and
 * clears both lists, so the next activation starts from a clean state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Product;
using Product.DM;
using Product.View.Model;
using Product.View.Parts;
using Product.UI.Component;
using System;

namespace Product.View.Screen
{
    public class QuestSelectScreen : BaseScreen
    {
        #region inner class
        /// <summary>
        /// Loads everything the screen needs and counts finished loads; Done is true once count
        /// equals total, so before Load runs, with both at zero, Done already reads true.
        /// </summary>
        public class Preload : IPreload
        {
            private int total;
            private int count;

            public Preload(QuestCategory category, int stageId)
            {
                Model = new QuestSelectModel(category, stageId);
            }

            public bool Done { get { return total == count; } }
            public QuestSelectModel Model { get; private set; }

            public void Load()
            {
                // The 8 counts the seven fixed asset loads below plus the guild bonus fetch at the
                // end; each of their callbacks adds one to count.
                total = 8;
                count = 0;
                ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, (string path) => count++);
                ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, (string path) => count++);
                ResourceManager.LoadAsync("ui_quest_select", ResourceCacheKey.QuestSelect, (string path) => count++);
                ResourceManager.LoadAsync("ui_item", ResourceCacheKey.QuestSelect, (string path) => count++);
                ResourceManager.LoadAsync("anim_new|newBadge", ResourceCacheKey.QuestSelect, (string path) => count++);
                ResourceManager.LoadAsync("anim_bonus", ResourceCacheKey.QuestSelect, (string path) => count++);
                ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ResourceCacheKey.QuestSelect, (string path) => count++);

                var assetPaths = Model.GetResourcesPath();
                // total grows by the array length, so Done is reached only if the array load calls
                // back once per path; for example 3 model paths and 5 card paths make total 16.
                total += assetPaths.Length;
                ResourceManager.LoadAsync(assetPaths, ResourceCacheKey.QuestSelect, (string path) => count++);
                var cardAssetPaths = Model.AllCardAssetBundlePath;
                total += cardAssetPaths.Length;
                ResourceManager.LoadAsync(cardAssetPaths, ResourceCacheKey.QuestSelect, (string path) => count++);

                // The guild bonus fetch is the eighth counted step, so Done waits for the bonus
                // data as well as for the assets.
                Model.FetchGuildBonus(() => count++);
            }
        }

        /// <summary>
        /// Supplies stage cells to the fixed-size list, remembers which stage is selected and
        /// broadcasts each click to every cell it has handed out so their highlight follows the
        /// selection.
        /// </summary>
        private class StageCellProvider : ICellProvider
        {
            private QuestSelectStageInfo[] stages;
            private bool isShowRestTime;
            private Action<int> clickAction;
            /// <summary>
            /// Every cell returned by GetCell subscribes its ChangeValue here and ReturnCell
            /// unsubscribes it, so only cells currently in use hear the clicked stage id.
            /// </summary>
            private StageCellClickEvent clickEvent;

            public StageCellProvider(QuestSelectStageInfo[] stages, bool isShowRestTime, Action<int> clickAction)
            {
                // -1 stands for no selection; ChangeSelectedStage writes the real stage id before
                // the list is populated.
                SelectedStageId = -1;
                this.stages = stages;
                this.isShowRestTime = isShowRestTime;
                this.clickAction = clickAction;
                clickEvent = new StageCellClickEvent();
            }

            public int Len { get { return stages.Length; } }
            public Vector2 Size { get { return CellSize; } }
            public int SelectedStageId { get; set; }

            public RectTransform GetCell(int index)
            {
                // Out-of-range indexes return null; with 5 stages, index 5 or -1 gives no cell.
                if (index < 0 || Len <= index)
                {
                    return null;
                }
                // The cell is fetched under the current screen's cache key and goes back through
                // ReturnRecyclePool in ReturnCell.
                var obj = ResourceManager.GetSync<GameObject>("Parts/QuestSelect/QuestSelectStageParts",
                    ScreenManager.CurrentScreen.CacheKey);
                var parts = obj.GetComponent<QuestSelectStageParts>();
                // The lambda captures the index parameter of this call, so each cell reports the
                // id of its own stage.
                parts.ResetView(stages[index], isShowRestTime, () => OnClickStageCell(stages[index].Id));
                // The highlight is decided here from SelectedStageId, so cells created after a
                // click still show the right selection.
                parts.ChangeView(SelectedStageId == stages[index].Id, true);
                clickEvent.AddListener(parts.ChangeValue);
                return obj.GetComponent<RectTransform>();
            }

            public void ReturnCell(GameObject cell)
            {
                var parts = cell.GetComponent<QuestSelectStageParts>();
                // Unsubscribing before pooling keeps a pooled object from reacting to clicks and
                // stops a reused cell from being subscribed twice.
                clickEvent.RemoveListener(parts.ChangeValue);
                ResourceManager.ReturnRecyclePool(cell);
            }

            /// <summary>
            /// The selection is stored first so cells built during the screen's reaction already
            /// see it; the screen is told next and the live cells last.
            /// </summary>
            private void OnClickStageCell(int stageId)
            {
                SelectedStageId = stageId;
                clickAction.SafeInvoke(stageId);
                clickEvent.SafeInvoke(stageId);
            }

            /// <summary>
            /// Every stage cell is 160 by 160.
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(160, 160);

            private class StageCellClickEvent : UnityEvent<int> { }
        }

        /// <summary>
        /// Supplies quest rows to the quest list; it holds no selection and only forwards the
        /// clicked quest id.
        /// </summary>
        private class QuestCellProvider : ICellProvider
        {
            private QuestSelectQuestInfo[] quests;
            private Action<int> clickAction;

            public QuestCellProvider(QuestSelectQuestInfo[] quests, Action<int> clickAction)
            {
                this.quests = quests;
                this.clickAction = clickAction;
            }

            public int Len { get { return quests.Length; } }
            public Vector2 Size { get { return CellSize; } }

            public RectTransform GetCell(int index)
            {
                if (index < 0 || Len <= index)
                {
                    return null;
                }
                var obj = ResourceManager.GetSync<GameObject>("Parts/QuestSelect/QuestSelectQuestParts",
                    ScreenManager.CurrentScreen.CacheKey);
                var parts = obj.GetComponent<QuestSelectQuestParts>();
                // The lambda captures this call's index, so each row reports its own quest id.
                parts.ResetView(quests[index], () => clickAction.SafeInvoke(quests[index].Id));
                return parts.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                // The row is cleared before it goes back to the pool so a reused row carries no
                // old quest.
                cell.GetComponent<QuestSelectQuestParts>().Clear();
                ResourceManager.ReturnRecyclePool(cell);
            }

            /// <summary>
            /// Every quest row is 527 by 117.
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(527, 117);
        }

        /// <summary>
        /// Header view: category tab, new badges for strengthen and event, challenge mark and guild
        /// bonus text; tweens keeps one slot per animation, 0 strengthen badge, 1 event badge, 2
        /// challenge mark, 3 guild bonus.
        /// </summary>
        [System.Serializable]
        private class HeaderObject
        {
            [SerializeField]
            private GameObject guildBounusFrame;
            [SerializeField]
            private BasicText guildBonusText;
            [SerializeField]
            private BasicTab categoryTab;
            [SerializeField]
            private Graphic strengthenNewBadges;
            [SerializeField]
            private GameObject challengeExist;
            [SerializeField]
            private Graphic eventNewBadges;

            private AbstractGoTween[] tweens = new AbstractGoTween[4];

            /// <summary>
            /// Tab page changes pass the new tab index to the given action; Awake passes
            /// OnClickCategoryTab.
            /// </summary>
            public void AddTabListener(UnityAction<int> action) { categoryTab.ChangePageHandler.AddListener(action); }

            public void Initialize(QuestSelectModel model)
            {
                // A category with no tab mapping throws here.
                var index = ChangeCategory2TabIndex(model.SelectedCategory.Value);
                categoryTab.SetActive(index, false);

                if (model.HasNewStrengthen)
                {
                    // A blink left from an earlier Initialize is completed and destroyed first so
                    // the badge never runs two tweens at once.
                    if (tweens[0] != null)
                    {
                        tweens[0].CompleteImmediate();
                        tweens[0].SafeDestroy();
                    }
                    strengthenNewBadges.gameObject.SetActive(true);
                    tweens[0] = strengthenNewBadges.Blink(0.35f, 1f, 0.5f);
                    tweens[0].play();
                    Go.addTween(tweens[0]);
                }
                else
                {
                    strengthenNewBadges.gameObject.SetActive(false);
                }

                if (model.HasNewEvent)
                {
                    if (tweens[1] != null)
                    {
                        tweens[1].CompleteImmediate();
                        tweens[1].SafeDestroy();
                    }
                    eventNewBadges.gameObject.SetActive(true);
                    tweens[1] = eventNewBadges.Blink(0.35f, 1f, 0.5f);
                    tweens[1].play();
                    Go.addTween(tweens[1]);
                }
                else
                {
                    eventNewBadges.gameObject.SetActive(false);
                }

                if (model.HasChallenge)
                {
                    if (tweens[2] != null)
                    {
                        tweens[2].CompleteImmediate();
                        tweens[2].SafeDestroy();
                    }
                    challengeExist.SetActive(true);
                    // Iterations of -1 loop the flow forever, restarting from the beginning each
                    // time.
                    var loopConfig = new GoTweenCollectionConfig().setId(1).setIterations(-1, GoLoopType.RestartFromBeginning);
                    // Each cycle waits 1 s, squashes the height to 0.96 over 0.1 s, stretches it
                    // to 1.05 from 1.1 s to 1.3 s, settles to 1 by 1.4 s, and a 1 s position punch
                    // also starts at 1.1 s.
                    var prevElapsedTime = 1f;
                    (tweens[2] = new GoTweenFlow(loopConfig)
                        .insert(prevElapsedTime,
                            (challengeExist.transform as RectTransform).LocalScaleTo(new Vector3(1, 0.96f, 1), 0.1f, GoEaseType.QuadOut))
                        .insert(prevElapsedTime + 0.1f,
                            (challengeExist.transform as RectTransform).LocalScaleFromTo(new Vector3(1, 0.96f, 1), new Vector3(1, 1.05f, 1), 0.2f, GoEaseType.QuadOut))
                        .insert(prevElapsedTime + 0.1f + 0.2f,
                            (challengeExist.transform as RectTransform).LocalScaleFromTo(new Vector3(1, 1.05f, 1), new Vector3(1, 1, 1), 0.1f, GoEaseType.QuadOut))
                        .insert(prevElapsedTime + 0.1f,
                            (challengeExist.transform as RectTransform).AnchoredPositionTo(new Vector2(10, -11), 1f, GoEaseType.ElasticPunch)))
                        .play();
                }
                else
                {
                    challengeExist.SetActive(false);
                }

                // The bonus frame is visible only while the model reports a guild bonus.
                guildBounusFrame.SetActive(model.HasGuildBonus);
                if (model.HasGuildBonus)
                {
                    guildBonusText.text = model.GuildBonusText;
                    var ease = GoTweenUtils.easeFunctionForType(GoEaseType.Linear);
                    // The 0.7 s chain below loops forever in ping-pong mode.
                    var loopConfig = new GoTweenCollectionConfig().setId(1).setIterations(-1, GoLoopType.PingPong);
                    var config = new GoTweenConfig()
                            .onBegin(tw =>
                            {
                                guildBonusText.EffectColor = ViewConst.QuestSelectAnimation.GuildBonusStrokeStartColor;
                            })
                            .onUpdate(tw =>
                            {
                                // Whole cycles of elapsed time pick the direction: with Linear
                                // easing and duration 0.7, elapsed 0.35 is cycle 0 and gives t =
                                // 0.5, while elapsed 1.05 is cycle 1 and gives 1 − 0.35/0.42,
                                // about 0.17; Color.Lerp clamps t to 0..1.
                                var t = (int)(tw.totalElapsedTime / tw.duration) % 2 == 0 ? ease(tw.totalElapsedTime % tw.duration, 0, 1f, tw.duration)
                                    : 1f - ease(tw.totalElapsedTime % tw.duration, 0, 1f, tw.duration * 0.6f);
                                guildBonusText.EffectColor = Color.Lerp(ViewConst.QuestSelectAnimation.GuildBonusStrokeStartColor,
                                    ViewConst.QuestSelectAnimation.GuildBonusStrokeEndColor, t);
                            });
                    (tweens[3] = new GoTweenChain(loopConfig)
                        .append(new GoTween(guildBonusText, 0.7f, config))
                        .appendDelay(0f))
                        .play();
                }
                else
                {
                    // Without a bonus the text is cleared so no stale bonus stays behind the
                    // hidden frame.
                    guildBonusText.ClearText();
                }
            }

            public void ResetTween()
            {
                // Each live tween is completed, destroyed and nulled, so the next Initialize finds
                // empty slots; OnDisactive reaches this through ResetTweens.
                for (int i = 0; i < tweens.Length; i++)
                {
                    if (tweens[i] == null)
                    {
                        continue;
                    }
                    tweens[i].CompleteImmediate();
                    tweens[i].SafeDestroy();
                    tweens[i] = null;
                }
            }
        }

        /// <summary>
        /// Description panel under the lists: a plain panel for challenge and strengthen, an event
        /// panel with banner, amounts and buttons for the other category.
        /// </summary>
        [System.Serializable]
        private class StageDescriptionObject
        {
            /// <summary>
            /// Resolved once for the type and used as the challenge resource icon.
            /// </summary>
            private static readonly string ChallengeConsumeResourceIconPath = ViewConst.GetAssetBundlePath("ui_quest_select", "challenge_resource_icon");

            [SerializeField]
            private GameObject normalOrCharaRoot;
            [SerializeField]
            private GameObject resourceRoot;
            [SerializeField]
            private Image resourceIcon;
            [SerializeField]
            private BasicText resourceAmount;
            [SerializeField]
            private BasicText stageDescription;
            [SerializeField]
            private GameObject eventRoot;
            [SerializeField]
            private RawImage eventBanner;
            [SerializeField]
            private BasicText collectAmountText;
            [SerializeField]
            private BasicText restAmountText;
            [SerializeField]
            private BasicButton tutorialButton;
            [SerializeField]
            private BasicButton rewardButton;
            [SerializeField]
            private BasicButton slayerButton;
            [SerializeField]
            private BasicButton goToStoryButton;

            public void Initialize(QuestSelectModel model,
                Action<EventInfo> onClickTutorial, Action<EventInfo> onClickReward, Action<EventInfo> onClickSlayer,
                Action<EventInfo> onClickGoToStory)
            {
                // Challenge and Strengthen show the plain panel; any other category builds the
                // event panel from model.GetEventInfo.
                if (model.SelectedCategory.Value == QuestCategory.Challenge || model.SelectedCategory.Value == QuestCategory.Strengthen)
                {
                    eventRoot.SetActive(false);
                    normalOrCharaRoot.SetActive(true);
                }
                else
                {
                    normalOrCharaRoot.SetActive(false);
                    eventRoot.SetActive(true);
                    SetEventView(model.GetEventInfo(), onClickTutorial, onClickReward, onClickSlayer, onClickGoToStory);
                }

            }

            public void OnChangeQuests(QuestSelectModel model)
            {
                // The resource icon and amount appear only in the Challenge category.
                resourceRoot.SetActive(model.SelectedCategory.Value == QuestCategory.Challenge);
                if (resourceRoot.activeSelf)
                {
                    // Uses the first challenge quest of the selected stage; when there is none the
                    // icon and amount keep their previous values.
                    var challengeQuest = model.SelectedStageQuestInfos.Value.FirstOrDefault(q => q.Category == QuestCategory.Challenge);
                    if (challengeQuest != null)
                    {
                        resourceIcon.sprite = ResourceManager.GetSync<Sprite>(ChallengeConsumeResourceIconPath, ScreenManager.CurrentScreen.CacheKey);
                        // A quest without a consume item shows "0".
                        resourceAmount.text = challengeQuest.ConsumeItem == null ? "0" : challengeQuest.ConsumeItem.Amount.ToString();
                    }
                }
            }

            public void SetDescription(QuestSelectStageInfo info)
            {
                // A null stage clears the description.
                stageDescription.text = info != null ? info.Description : string.Empty;
            }

            private void SetEventView(EventInfo info,
                Action<EventInfo> onClickTutorial, Action<EventInfo> onClickReward, Action<EventInfo> onClickSlayer,
                Action<EventInfo> onClickGoToStory)
            {
                // Initialize runs again on every stage list change, so old listeners are removed
                // first; otherwise each click would fire once per earlier call.
                tutorialButton.ClickHandler.RemoveAllListeners();
                rewardButton.ClickHandler.RemoveAllListeners();
                slayerButton.ClickHandler.RemoveAllListeners();
                goToStoryButton.ClickHandler.RemoveAllListeners();

                // Only item-collect events have a view; any other kind throws, so Initialize fails
                // for it.
                if (info.Kind == EventKind.ItemCollect)
                {
                    var itemInfo = info as ItemCollectEventInfo;

                    // The banner texture is set when the asynchronous load returns, so the old
                    // texture shows until then.
                    ResourceManager.GetAsync<Texture>(itemInfo.AssetPath, ScreenManager.CurrentScreen.CacheKey,
                        tex => eventBanner.texture = tex);

                    collectAmountText.text = itemInfo.CurrentCollectItemAmount;
                    restAmountText.text = itemInfo.NextCollectItemAmount;

                    tutorialButton.ClickHandler.AddListener(() => onClickTutorial.SafeInvoke(info));
                    rewardButton.ClickHandler.AddListener(() => onClickReward.SafeInvoke(info));
                    slayerButton.ClickHandler.AddListener(() => onClickSlayer.SafeInvoke(info));
                    goToStoryButton.ClickHandler.AddListener(() => onClickGoToStory.SafeInvoke(info));
                }
                else
                {
                    throw new NotImplementedException(string.Format("quest kind {0} is not implements yet.", info.Kind));
                }
            }
        }
        #endregion

        [SerializeField]
        // header
        private HeaderObject headerObj;

        [SerializeField]
        // 解説欄
        private StageDescriptionObject descriptionObj;

        /// <summary>
        /// ChangeStages uses its ScrollableThreshold to work out maxStageIndex.
        /// </summary>
        [SerializeField]
        // ステージ一覧(左端固定)
        private FixedSizeFitList stageCell;
        [SerializeField]
        private GameObject nextButton;
        [SerializeField]
        private GameObject prevButton;

        [SerializeField]
        private BasicFixedSizeList questCell;
        [SerializeField]
        private BasicButton infoButton;

        /// <summary>
        /// Stays null until the first OnPreactive; later activations keep this instance and ignore
        /// the new preload's model.
        /// </summary>
        private QuestSelectModel model = null;
        /// <summary>
        /// Highest index the stage list may start from, Len − ScrollableThreshold floored at 0; 10
        /// stages with a threshold of 4 give 6.
        /// </summary>
        private int maxStageIndex;
        /// <summary>
        /// True right after a new stage provider; the list is populated once and later stage clicks
        /// only change the highlight through the provider's click event.
        /// </summary>
        private bool isNeedStageListPopulate = true;

        // The editor wired the category tab's page change to OnClickCategoryTab and the info button to OnClickInfo.
        private void Awake()
        {
            // Tab page changes and info clicks are hooked here once for the whole life of the
            // screen.
            headerObj.AddTabListener(OnClickCategoryTab);
            infoButton.ClickHandler.AddListener(OnClickInfo);
        }

        public override void OnPreactive()
        {
            base.OnPreactive();
            // The preload must be this screen's Preload; any other type makes the cast null and
            // preload.Model throws.
            var preload = base.Preload as QuestSelectScreen.Preload;
            Initialize(preload.Model);
            ScreenManager.AddBackground("bg001|bg_blur", CacheKey);
        }

        /// <summary>
        /// When the model reports quests still to be marked read, the loading indicator covers
        /// model.Read and the scene change goes on only in its callback; otherwise it goes on at
        /// once.
        /// </summary>
        public override void OnLeaveScene(Action moveSceneAction)
        {
            if (model.IsNeedReadQuest)
            {
                ScreenManager.ShowLoadingIndicator(true);
                model.Read(() =>
                {
                    ScreenManager.HideLoadingIndicator();
                    moveSceneAction.SafeInvoke();
                });
            }
            else
            {
                moveSceneAction.SafeInvoke();
            }
        }

        /// <summary>
        /// Same flow as OnLeaveScene, for moving to another screen.
        /// </summary>
        public override void OnLeaveScreen(Action moveScreenAction)
        {
            if (model.IsNeedReadQuest)
            {
                ScreenManager.ShowLoadingIndicator(true);
                model.Read(() =>
                {
                    ScreenManager.HideLoadingIndicator();
                    moveScreenAction.SafeInvoke();
                });
            }
            else
            {
                moveScreenAction.SafeInvoke();
            }
        }

        /// <summary>
        /// Tweens stop first, then handlers are removed and both lists cleared, so Initialize on
        /// the next activation adds exactly one set of handlers.
        /// </summary>
        public override void OnDisactive()
        {
            base.OnDisactive();
            ResetTweens();
            ResetVisual();
        }

        #region Click Event

        /// <summary>
        /// Returns false after an alert for Challenge with no challenge and for ItemCollectEvent
        /// with no event; an index outside 0 to 2 throws in ChangeTabIndex2Category.
        /// </summary>
        [AuthorizeAccess]
        private bool OnValidateCategoryTab(int index)
        {
            var category = ChangeTabIndex2Category(index);
            if (category == QuestCategory.Challenge && !model.HasChallenge)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOTHING_CHALLENGE");
                return false;
            }

            if (category == QuestCategory.ItemCollectEvent && !model.HasEvent)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_NOTHING_EVENT");
                return false;
            }

            return (0 <= index && index < 3);
        }

        /// <summary>
        /// Only writes the category to the model; clicks that arrive before Initialize has set the
        /// model are dropped.
        /// </summary>
        public void OnClickCategoryTab(int index)
        {
            if (model == null)
            {
                return;
            }
            model.SelectedCategory.Value = ChangeTabIndex2Category(index);
        }

        /// <summary>
        /// Writes the stage id to the model; ChangeSelectedStage reacts through its handler.
        /// </summary>
        private void OnClickStageCell(int stageId)
        {
            if (model == null)
            {
                return;
            }
            model.SelectedStage.Value = stageId;
        }

        /// <summary>
        /// Writes the quest id to the model; ChangeSelectedQuest reacts and opens the deck screen.
        /// </summary>
        private void OnClickQuestCell(int questId)
        {
            if (model == null)
            {
                return;
            }
            model.SelectedQuest.Value = questId;
        }

        #endregion Click Event

        /// <summary>
        /// On first activation the preload's model is adopted; on later ones the kept model
        /// re-checks its category and the quest is reset to -1 while no handler is attached, so the
        /// reset does not open the deck screen.
        /// </summary>
        private void Initialize(QuestSelectModel preloadModel)
        {
            if (model == null)
            {
                model = preloadModel;
            }
            else
            {
                model.CheckSelectedCategory();
                model.SelectedQuest.Value = -1;
            }

            // Handlers are added on every activation; ResetVisual removes them on deactivation so
            // they are never registered twice.
            model.SelectedCategoryStageInfos.AddHandler(ChangeStages);
            model.SelectedStageQuestInfos.AddHandler(ChangeQuests);
            model.SelectedStage.AddHandler(ChangeSelectedStage);
            model.SelectedQuest.AddHandler(ChangeSelectedQuest);

            headerObj.Initialize(model);
            descriptionObj.Initialize(model,
                OnClickEventTutorial,
                OnClickEventReward,
                OnClickEventSlayer,
                OnClickGoToStory);
            // The handlers are run once by hand with current values so the view is built even
            // without a change event; stages must come before the selected stage, which casts and
            // populates the provider that ChangeStages creates.
            isNeedStageListPopulate = true;
            ChangeStages(model.SelectedCategoryStageInfos.Value);
            ChangeQuests(model.SelectedStageQuestInfos.Value);
            ChangeSelectedStage(model.SelectedStage.Value);
        }

        /// <summary>
        /// Rebuilds the description and makes a new stage provider; populating waits for
        /// ChangeSelectedStage, which supplies the selected id.
        /// </summary>
        private void ChangeStages(QuestSelectStageInfo[] stages)
        {
            descriptionObj.Initialize(model,
                OnClickEventTutorial,
                OnClickEventReward,
                OnClickEventSlayer,
                OnClickGoToStory);
            stageCell.Provider = new StageCellProvider(stages, model.SelectedCategory.Value == QuestCategory.Challenge, OnClickStageCell);
            // With 3 stages and a threshold of 4 the difference is −1, so the floor gives 0.
            maxStageIndex = Mathf.Max(0, stageCell.Provider.Len - stageCell.ScrollableThreshold);
            isNeedStageListPopulate = true;

            // Runs after every stage list change and shows a tutorial only in the event category.
            PlayEventEasyTutorialIfNeed();
        }

        /// <summary>
        /// A new quest list always starts scrolled to the first row.
        /// </summary>
        private void ChangeQuests(QuestSelectQuestInfo[] quests)
        {
            descriptionObj.OnChangeQuests(model);
            questCell.Provider = new QuestCellProvider(quests, OnClickQuestCell);
            questCell.Populate(0);
        }

        private void ChangeSelectedStage(int stageId)
        {
            // The description follows every selection, even when the list is not repopulated.
            descriptionObj.SetDescription(model.SelectedStageInfo);

            if (isNeedStageListPopulate)
            {
                // The start index is clamped so the list stays full: selected index 8 with
                // maxStageIndex 6 starts at 6, index 2 starts at 2.
                var index = model.SelectedStageIndex;
                ((StageCellProvider)stageCell.Provider).SelectedStageId = stageId;
                stageCell.Populate(index < maxStageIndex ? index : maxStageIndex);
                // Later selections in the same stage list skip repopulating; cells update through
                // the provider's click event.
                isNeedStageListPopulate = false;
            }
        }

        /// <summary>
        /// Every quest selection opens the deck screen with the whole model; the id itself is not
        /// passed.
        /// </summary>
        private void ChangeSelectedQuest(int questId)
        {
            ScreenManager.AddScreen(ScreenRoot.Content, new QuestSelectDeckScreen.PreloadParam(model), "screen/QuestSelect/QuestSelectDeckScreen",
                ResourceCacheKey.QuestSelect);
        }

        /// <summary>
        /// Shows the event tutorial automatically when the event category is selected and the
        /// tutorial is unread; its assets load synchronously first, and its close callback marks it
        /// read under the loading indicator.
        /// </summary>
        private void PlayEventEasyTutorialIfNeed()
        {
            if (model.SelectedCategory.Value != QuestCategory.ItemCollectEvent)
            {
                return;
            }

            var info = model.GetEventInfo();
            if (info == null || info.IsReadTutorial)
            {
                return;
            }

            ResourceManager.LoadSync(info.Tutorial.Tutorials.Select(t => t.AssetPath).ToArray(), CacheKey);
            EasyTutorialParts.Create(info.Tutorial.Tutorials, () =>
            {
                ScreenManager.ShowLoadingIndicator(true);
                model.ReadEventTutorial(info, ScreenManager.HideLoadingIndicator);
            });
        }

        /// <summary>
        /// Shows the model's information text in a popup with a close button and no frame.
        /// </summary>
        public void OnClickInfo()
        {
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, new NotificationContent(model.GetInformation()));
        }

        /// <summary>
        /// Replays the tutorial on demand; it passes no callback, so nothing is marked read here.
        /// </summary>
        private void OnClickEventTutorial(EventInfo info)
        {
            info.Tutorial.UpdateTutorialInfo();
            ResourceManager.LoadSync(info.Tutorial.Tutorials.Select(t => t.AssetPath).ToArray(), CacheKey);
            EasyTutorialParts.Create(info.Tutorial.Tutorials, null);
        }

        /// <summary>
        /// Opens the normal reward list; the callback passed to it opens the loop reward list with
        /// the flag set to true.
        /// </summary>
        private void OnClickEventReward(EventInfo info)
        {
            if (info.Kind == EventKind.ItemCollect)
            {
                var itemCollectInfo = info as ItemCollectEventInfo;
                QuestSelectEventRewardListParts.Show(itemCollectInfo.Rewards, false, () =>
                    QuestSelectEventRewardListParts.Show(itemCollectInfo.LoopRewards, true, null)
                );
            }
            else
            {
                throw new NotImplementedException("not implements reward list for " + info.Kind);
            }
        }

        /// <summary>
        /// Opens the slayers screen for the event with a loading step, cached under this screen's
        /// key.
        /// </summary>
        private void OnClickEventSlayer(EventInfo info)
        {
            if (info.Kind == EventKind.ItemCollect)
            {
                var itemCollectInfo = info as ItemCollectEventInfo;
                ScreenManager.AddScreenWithLoading(ScreenRoot.Content, new QuestSlayersScreen.Loader(itemCollectInfo.Slayers),
                    "screen/QuestSelect/QuestSlayersScreen", CacheKey);
            }
            else
            {
                throw new NotImplementedException("not implements reward list for " + info.Kind);
            }
        }

        /// <summary>
        /// Moves to the story list scene on the event story category, passing the event id.
        /// </summary>
        private void OnClickGoToStory(EventInfo info)
        {
            SceneManager.MoveScene(SceneName.StoryList, Product.View.Scene.StoryListScene.CreateSceneParam(StoryCategory.Event, info.Id));
        }

        /// <summary>
        /// Each value is checked before removing its handler because OnDisactive may run before
        /// Initialize has set the model.
        /// </summary>
        private void ResetVisual()
        {
            if (model != null)
            {
                if (model.SelectedCategoryStageInfos != null)
                {
                    model.SelectedCategoryStageInfos.RemoveHandler(ChangeStages);
                }
                if (model.SelectedStageQuestInfos != null)
                {
                    model.SelectedStageQuestInfos.RemoveHandler(ChangeQuests);
                }
                if (model.SelectedStage != null)
                {
                    model.SelectedStage.RemoveHandler(ChangeSelectedStage);
                }
                if (model.SelectedQuest != null)
                {
                    model.SelectedQuest.RemoveHandler(ChangeSelectedQuest);
                }
            }
            stageCell.Clear();
            questCell.Clear();
        }

        private void ResetTweens()
        {
            headerObj.ResetTween();
        }

        /// <summary>
        /// Must mirror ChangeTabIndex2Category: Strengthen 0, Challenge 1, ItemCollectEvent 2; any
        /// other category throws.
        /// </summary>
        private static int ChangeCategory2TabIndex(QuestCategory cate)
        {
            switch (cate)
            {
                case QuestCategory.Strengthen:
                    return 0;
                case QuestCategory.Challenge:
                    return 1;
                case QuestCategory.ItemCollectEvent:
                    return 2;
                default:
                    throw new UnityException("invalid category. " + cate);
            }
        }

        /// <summary>
        /// Inverse of ChangeCategory2TabIndex; an index other than 0, 1 or 2 throws.
        /// </summary>
        private static QuestCategory ChangeTabIndex2Category(int index)
        {
            switch (index)
            {
                case 0:
                    return QuestCategory.Strengthen;
                case 1:
                    return QuestCategory.Challenge;
                case 2:
                    return QuestCategory.ItemCollectEvent;
                default:
                    throw new UnityException("invalid tab index. " + index);
            }
        }
    }
}
