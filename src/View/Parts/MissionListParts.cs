/*
 * Runs the mission list popup. Category tabs, with an optional beginner tab, and a
 * claimed/unclaimed filter choose which missions MissionModel supplies to the list; cells open
 * detail popups or claim rewards. Open builds the model, sizes the tabs for three or four
 * categories, selects the starting tab and starts NEW badge blinks. OnClosed stops those blinks
 * and unloads the Tmp cache that this popup and its cells were loaded under. Claiming shows a
 * loading indicator, then either rebuilds the list and badges and shows a result popup, or shows
 * an error alert that refreshes everything from its callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    [DisallowMultipleComponent]
    public class MissionListParts : BasePopupParts
    {
        [SerializeField] private BasicTab categoryTab;
        [SerializeField] private SubTab filterTab;
        [SerializeField] private BasicButton allReceiveButton;
        [SerializeField] private BasicText warningText;
        [SerializeField] private BasicFixedSizeList list;
        [SerializeField] private GameObject beginnerTab;
        [SerializeField] private RectTransform[] tabLines;
        [SerializeField] private NewBadges newBadges;
        [SerializeField] private BasicButton infoButton;
        [SerializeField] private BasicButton closeButton;

        private MissionCategoryType currentCategory;
        private Filter currentFilter;

        private MissionModel viewModel;

        /// <summary>
        /// Read once from the model in Open; it decides whether the beginner tab exists and whether
        /// Beginner is the starting category.
        /// </summary>
        private bool isNeedShowBeginner;

        /// <summary>
        /// Tab widths for four versus three category tabs: 4 × 146 = 584 and 3 × 195 = 585, so the
        /// row keeps nearly the same total width either way; the line sizes are paired with them.
        /// </summary>
        private static readonly Vector2 Tab4Size = new Vector2(146, 69);
        private static readonly Vector2 Tab4LineSize = new Vector2(8, 13);
        private static readonly Vector2 Tab3Size = new Vector2(195, 69);
        private static readonly Vector2 Tab3LineSize = new Vector2(7.5f, 13f);

        /// <summary>
        /// One slot per category tab index, 0 to 3; a non-null entry means that tab's badge blink
        /// is running.
        /// </summary>
        private AbstractGoTween[] newBadgeTweens;

        private Action onClosed;

        /// <summary>
        /// An inspector-editable map from category to its NEW badge image; GetTable yields the
        /// dictionary that the badge refresh reads.
        /// </summary>
        [Serializable]
        private class NewBadges : SerializableDictionary<MissionCategoryType, Image, NewBadgeObject>
        {
        }

        [Serializable]
        private class NewBadgeObject : KeyAndValue<MissionCategoryType, Image>
        {
            public NewBadgeObject(MissionCategoryType key, Image value) : base(key, value)
            {
            }
        }

        void Awake()
        {
            // The editor wired the tabs, the claim-all, the info and the close buttons to their handlers.
            categoryTab.ChangePageHandler.AddListener(OnChangeCategory); filterTab.ChangePageHandler.AddListener(OnChangeFilter); allReceiveButton.ClickHandler.AddListener(OnAllReceiveClick);
            infoButton.ClickHandler.AddListener(OnClickInfo); closeButton.ClickHandler.AddListener(Close);
        }

        public void OnAllReceiveClick()
        {
            // On failure an alert is shown, and the list and all badges are rebuilt from its
            // callback; on either path the loading indicator is hidden.
            ScreenManager.ShowLoadingIndicator(true);
            viewModel.GainAllRewards(res =>
            {
                RefreshList();
                RefreshAllNewBadge();
                ShowReceiveItemList(res);
                ScreenManager.HideLoadingIndicator();
            }, () =>
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup,
                        "UI_DES_MISSION_DAILY_UPDATE_ERROR",
                        () =>
                        {
                            RefreshList();
                            RefreshAllNewBadge();
                        },
                        true, true);
                ScreenManager.HideLoadingIndicator();
            });
        }

        public void OnClickInfo()
        {
            PopupBaseParts.Create(ScreenRoot.Popup,
                CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame,
                new NotificationContent(viewModel.GetInformation()));
        }

        public void OnChangeCategory(int index)
        {
            // Returns early until Open has created the model, so tab events raised before that are
            // ignored.
            if (viewModel == null)
                return;

            currentCategory = ConvertTabIndex2Category(index);
            // Only records the category and moves the filter tab back to the unclaimed page; the
            // list and the warning text are rebuilt in OnChangeFilter.
            filterTab.SetActive(ConvertFilter2TabIndex(Filter.Ungained), true);
        }

        public void OnChangeFilter(int index)
        {
            if (viewModel == null)
                return;

            currentFilter = ConvertTabIndex2Filter(index);
            // Claim-all is hidden on the claimed filter and shown on the unclaimed one;
            // RefreshList then decides whether it is enabled.
            allReceiveButton.gameObject.SetActive(currentFilter != Filter.Gained);
            RefreshList();

            // The warning key depends on the category, and any category outside the four throws
            // NotImplementedException.
            switch (currentCategory)
            {
                case MissionCategoryType.Beginner:
                    this.warningText.DicKey = "UI_DES_MISSION_BEGINNER";
                    break;
                case MissionCategoryType.Daily:
                    this.warningText.DicKey = "UI_DES_MISSION_DAILY";
                    break;
                case MissionCategoryType.Normal:
                    this.warningText.DicKey = "UI_DES_MISSION_NORMAL";
                    break;
                case MissionCategoryType.Character:
                    this.warningText.DicKey = "UI_DES_MISSION_CHARA";
                    break;
                default:
                    throw new NotImplementedException("category " + currentCategory + " is not implements.");
            }
        }

        public static void Show(Action onClosed)
        {
            var parts = ScreenManager.AddParts<MissionListParts>(ScreenRoot.Popup,
                "Parts/Mission/MissionListParts", ResourceCacheKey.Tmp);
            parts.onClosed = onClosed;
            parts.backgroundAlpha = 0.5f;
            parts.Open();
        }

        public override void Open()
        {
            // Each opening gets a fresh model, and the null guards in the tab handlers pass only
            // from this point on.
            viewModel = new MissionModel();
            this.isNeedShowBeginner = viewModel.IsNeedShowBeginner;

            // デフォルトはまだクリアしていないクエスト情報
            currentFilter = Filter.Ungained;
            // 「初心者」が非表示中は「デイリー」をデフォルトにする
            currentCategory = isNeedShowBeginner
                ? MissionCategoryType.Beginner
                : MissionCategoryType.Daily;

            beginnerTab.SetActive(isNeedShowBeginner);
            var tabSize = isNeedShowBeginner ? Tab4Size : Tab3Size;
            this.categoryTab.Buttons.ForEach(r => r.CachedRectTransform.sizeDelta = tabSize);

            var lineSize = isNeedShowBeginner ? Tab4LineSize : Tab3LineSize;
            this.tabLines.ForEach(r => r.sizeDelta = lineSize);

            // Selects the starting tab only after the model, the category and the tab sizes are in
            // place.
            categoryTab.SetActive(ConvertCategory2TabIndex(currentCategory), true);

            // 各タブのNEWバッジ表示状態の設定
            newBadgeTweens = new AbstractGoTween[4];
            // The tween array is created just before this call, so every slot starts null and each
            // category with unread clears starts a blink.
            RefreshAllNewBadge();

            // base.Open runs last, after the contents are set up.
            base.Open();
        }

        protected override void OnClosed()
        {
            // NEWバッジアニメーションの停止・破棄
            foreach (var t in newBadgeTweens)
            {
                // Each running blink is completed before it is destroyed.
                if (t == null)
                    continue;
                t.CompleteImmediate();
                t.SafeDestroy();
            }
            newBadgeTweens = null;
            // Restores the claim-all button in case the claimed filter had hidden it.
            allReceiveButton.gameObject.SetActive(true);
            this.onClosed.SafeInvoke();

            // Unloads everything loaded under Tmp, including this popup's cells, after onClosed
            // has run.
            ResourceManager.UnloadCache(ResourceCacheKey.Tmp);
        }

        private void RefreshList()
        {
            // Rebuilds the provider from the model for the current category, passing true when the
            // claimed filter is active, and redraws from the first cell.
            list.Provider = new CellProvider(viewModel.GetMissions(currentCategory, currentFilter == Filter.Gained), OnDetailClick, OnReceiveClick);
            list.Populate(0);

            // Claim-all is enabled and shown in color only while the model reports a claimable
            // mission.
            bool exist = viewModel.ExistGainableMission;
            allReceiveButton.IsEnabled = exist;
            allReceiveButton.IsGray = !exist;
        }

        private void RefreshAllNewBadge()
        {
            var newBadgObjs = newBadges.GetTable();

            RefreshNewBadge(MissionCategoryType.Beginner, newBadgObjs);
            RefreshNewBadge(MissionCategoryType.Daily, newBadgObjs);
            RefreshNewBadge(MissionCategoryType.Character, newBadgObjs);
            RefreshNewBadge(MissionCategoryType.Normal, newBadgObjs);
        }

        /// <summary>
        /// The table argument is optional; when it is null it is fetched from newBadges, so
        /// single-category calls need not pass it.
        /// </summary>
        private void RefreshNewBadge(MissionCategoryType category, Dictionary<MissionCategoryType, Image> newBadgObjs = null)
        {
            newBadgObjs = newBadgObjs == null ? newBadges.GetTable() : newBadgObjs;
            // There are four cases: unread with no blink starts one; none unread with a blink
            // completes it, destroys it and hides the badge; none unread without a blink just
            // hides the badge; unread with a blink already running is left alone.
            int tabIndex = ConvertCategory2TabIndex(category);

            // 未読クリアがあり、アニメーション未再生なら再生
            if (viewModel.ExistNotReadClear[category] && newBadgeTweens[tabIndex] == null)
            {
                newBadgObjs[category].gameObject.SetActive(true);
                newBadgeTweens[tabIndex] = newBadgObjs[category].BadgeBlink();
                newBadgeTweens[tabIndex].play();
                Go.addTween(newBadgeTweens[tabIndex]);
            }
            // 未読クリアなしで、アニメーション再生中なら破棄
            else if (viewModel.ExistNotReadClear[category] == false && newBadgeTweens[tabIndex] != null)
            {
                newBadgeTweens[tabIndex].CompleteImmediate();
                newBadgeTweens[tabIndex].SafeDestroy();
                newBadgeTweens[tabIndex] = null;
                newBadgObjs[category].gameObject.SetActive(false);
            }
            else if (viewModel.ExistNotReadClear[category] == false)
            {
                newBadgObjs[category].gameObject.SetActive(false);
            }
        }

        private void OnDetailClick(MissionInfo info)
        {
            // Pressing challenge in the detail popup closes this list and then starts the
            // challenge's navigation.
            PopupBaseParts.Create(ScreenRoot.Popup,
                CommonPopupAttr.ShowCloseButton,
                new MissionDetailContent(info, mission =>
                {
                    Close();
                    OnChallengeClick(mission);
                }));
        }

        private void OnChallengeClick(MissionInfo info)
        {
            var missionChallengeInfo = info.ChallengeInfo;
            // Either moves to another scene with the challenge's scene data, or adds a content
            // screen with loading from the challenge's preloader, prefab path and cache key.
            if (info.ChallengeInfo.IsMoveScene)
            {
                SceneManager.MoveScene(info.ChallengeInfo.SceneName, info.ChallengeInfo.SceneData, true);
            }
            else
            {
                ScreenManager.AddScreenWithLoading(
                    ScreenRoot.Content,
                    missionChallengeInfo.Preload,
                    missionChallengeInfo.PrefabPath,
                    missionChallengeInfo.CacheKey);
            }
        }

        private void OnReceiveClick(MissionInfo info)
        {
            ScreenManager.ShowLoadingIndicator(true);
            viewModel.GainRewards(info, res =>
            {
                RefreshList();
                // Only the claimed mission's category badge is refreshed here, while the failure
                // path refreshes all four.
                RefreshNewBadge(info.Category);
                ShowReceiveItemList(res);
                ScreenManager.HideLoadingIndicator();
            }, () =>
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup,
                    "UI_DES_MISSION_DAILY_UPDATE_ERROR",
                    () =>
                    {
                        RefreshList();
                        RefreshAllNewBadge();
                    }, true, true);
                ScreenManager.HideLoadingIndicator();
            });
        }

        private void ShowReceiveItemList(List<MissionGainedRewardItemInfo> receiveItems)
        {
            PopupBaseParts.Create(ScreenRoot.Popup,
                CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame,
                new PresentReceiveResultContent(receiveItems));
        }

        /// <summary>
        /// This is the inverse of ConvertCategory2TabIndex, and any index outside 0 to 3 throws
        /// NotImplementedException, even when the beginner tab is hidden.
        /// </summary>
        private static MissionCategoryType ConvertTabIndex2Category(int tabIndex)
        {
            switch (tabIndex)
            {
                case 0: return MissionCategoryType.Beginner;
                case 1: return MissionCategoryType.Daily;
                case 2: return MissionCategoryType.Character;
                case 3: return MissionCategoryType.Normal;
                default: throw new NotImplementedException("tab index " + tabIndex + " is not implements.");
            }
        }

        private static int ConvertCategory2TabIndex(MissionCategoryType category)
        {
            switch (category)
            {
                case MissionCategoryType.Beginner: return 0;
                case MissionCategoryType.Daily: return 1;
                case MissionCategoryType.Character: return 2;
                case MissionCategoryType.Normal: return 3;
                default: throw new NotImplementedException("category " + category + " is not implements.");
            }
        }

        /// <summary>
        /// Filter tab 0 is unclaimed and 1 is claimed, matching the Filter enum values; any other
        /// index throws.
        /// </summary>
        private static Filter ConvertTabIndex2Filter(int tabIndex)
        {
            switch (tabIndex)
            {
                case 0: return Filter.Ungained;
                case 1: return Filter.Gained;
                default: throw new NotImplementedException("tab index " + tabIndex + " is not implements.");
            }
        }

        private static int ConvertFilter2TabIndex(Filter filter)
        {
            switch (filter)
            {
                case Filter.Ungained: return 0;
                case Filter.Gained: return 1;
                default: throw new NotImplementedException("filter " + filter + " is not implements.");
            }
        }

        private class CellProvider : ICellProvider
        {
            private IList<MissionInfo> missions;
            private Action<MissionInfo> onDetailAction;
            private Action<MissionInfo> onReceiveAction;

            /// <summary>
            /// Every mission cell is 544 by 126.
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(544, 126);

            public CellProvider(IList<MissionInfo> missions, Action<MissionInfo> onDetailAction, Action<MissionInfo> onReceiveAction)
            {
                this.missions = missions;
                this.onDetailAction = onDetailAction;
                this.onReceiveAction = onReceiveAction;
            }

            public int Len { get { return this.missions.Count; } }

            public Vector2 Size { get { return CellSize; } }

            public RectTransform GetCell(int index)
            {
                // 不正なインデックスの場合はnullを返却
                if (index < 0 || Len <= index)
                {
                    return null;
                }

                // Each cell is the MissionParts prefab, loaded under Tmp and reset with this
                // index's mission and both click callbacks.
                var mission = ResourceManager.GetSync<GameObject>("Parts/Mission/MissionParts", ResourceCacheKey.Tmp).GetComponent<MissionParts>();
                mission.ResetView(this.missions[index], this.onDetailAction, this.onReceiveAction);

                return mission.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                // Returns the cell to the recycle pool without clearing it; GetCell always calls
                // ResetView on the cell it obtains.
                ResourceManager.ReturnRecyclePool(cell);
            }
        }

        /// <summary>
        /// These values match the filter tab indices used by the converters.
        /// </summary>
        private enum Filter
        {
            Ungained = 0,
            Gained = 1
        }
    }
}
