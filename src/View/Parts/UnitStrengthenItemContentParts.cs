/*
 * Drives the item tab of the strengthen screen: it builds a fixed-size list of item cells from the
 * model and runs the use flow for a tapped item. A tap selects the item as feed and opens a
 * count-select popup, either the skill or the normal variant; on decide, the model's item
 * strengthen runs. The result then plays the cell and status animations, waits for any voice to
 * finish, applies the new unit state to the model and status view, and shows a result popup. The
 * list is rebuilt on init, on base card change and after each strengthen, and cleared when the tab
 * is deactivated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Product.View.Model;
using Product.UI.Component;
using Product.UI.Exclusive;

namespace Product.View.Parts
{
    public class UnitStrengthenItemContentParts : UnitStrengthenContentBaseParts
    {
        #region PUblic Methods
        public override void ResetSelectedFeeds()
        {
            Model.ResetFeedItem();
        }

        public override void SetActive(bool isActive)
        {
            base.SetActive(isActive);

            if (!isActive)
            {
                // Hiding the tab clears the list; it is only rebuilt through PopulateItemList.
                itemList.Clear();
            }
        }

        public void OnBaseCardChanged()
        {
            PopulateItemList();
        }
        #endregion

        #region Protected Methods
        protected override void OnInitialize()
        {
            PopulateItemList();
        }
        #endregion

        #region Private Methods
        private void OnSelectedItem(UnitStrengthenItemInfo item, UnitStrengthenItemCellParts cell)
        {
            // Without a base card the flow stops before any feed item is selected.
            if (Model.SelectedBaseCard == null)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_BASE_NOTHING_ERROR");
                return;
            }
            // This must run before Show, because the skill popup reads Model.SelectedFeedItem in
            // its Initialize; the popup later calls SelectFeedItem with a null item to set the
            // count or skill id.
            Model.SelectFeedItem(item, 0, -1);

            // Runs only if the popup closes with a decision, since its OnClosed invokes this.
            Action decideAction = () =>
            {
                // The indicator stays up through the strengthen request and is hidden in
                // PlayStrengthenEffect.
                ScreenManager.ShowLoadingIndicator(true);

                Model.ExecuteItemStrengthen((result) =>
                {
                    // With a voice path, the clip is loaded into the UnitVoice cache before the
                    // effect starts; OnStrengthenEffectComplete unloads that cache afterwards.
                    if (string.IsNullOrEmpty(result.VoicePath))
                    {
                        PlayStrengthenEffect(result, cell);
                    }
                    else
                    {
                        ResourceManager.LoadAsync(result.VoicePath, ResourceCacheKey.UnitVoice, (_) =>
                        {
                            PlayStrengthenEffect(result, cell);
                        });
                    }
                });
            };

            // Skill items also need a skill choice, so they use the subclass popup.
            if (item.IsSkill)
            {
                UnitStrengthenSkillItemCountSelectParts.Show(this.Model, decideAction);
            }
            else
            {

                UnitStrengthenItemCountSelectParts.Show(this.Model, decideAction);
            }
        }

        private void PlayStrengthenEffect(IUnitStrengthenResultInfo strengthenResult, UnitStrengthenItemCellParts cell)
        {
            // This master timeline is shared by the cell and status animations; when it completes
            // it hands over to WaitPlayVoice.
            GoTweenFlow timeline = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
            timeline.setOnCompleteHandler((_) =>
            {
                this.StartCoroutine(this.WaitPlayVoice(strengthenResult, timeline));
            });

            cell.SetStrengthenAnimation(timeline);
            // The status panel adds its own tweens to the same timeline and also receives the
            // result's level, exp rate and voice path.
            this.UnitStatusParts.SetStrengthenAnimation(timeline, 0.5f, strengthenResult.ResultUnitInfo.Lv, strengthenResult.ResultUnitInfo.ExpRate, strengthenResult.VoicePath);

            SoundManager.PlaySe(ViewConst.GetAssetBundlePath("unit_sound", "se_unit_004"), ScreenManager.CurrentScreen.CacheKey, false);

            ScreenManager.HideLoadingIndicator();

            // isEffectSkip is reset for each run; the one-shot intercept below sets it when it
            // fires during the effect.
            this.isEffectSkip = false;
            timeline.play();
            ScreenManager.InterceptOnce(() =>
            {
                this.isEffectSkip = true;
                SoundManager.StopCurrentVoice(true);

                // The voice is stopped in every case, but only a running timeline is forced to its
                // end and destroyed.
                if (timeline.state == GoTweenState.Running)
                {
                    timeline.CompleteImmediate();
                    timeline.destroy();
                }
            }, ExclusiveGroup.PopuPBase);
        }

        private void OnStrengthenEffectComplete(IUnitStrengthenResultInfo strengthenResult)
        {
            // Drops the skip intercept if it never fired, since the effect is already over.
            ScreenManager.ReleaseInterceptOnce();

            SoundManager.StopSe(ViewConst.GetAssetBundlePath("unit_sound", "se_unit_001"), true);

            PopupContentBase content = null;
            string effectPrefabName = string.Empty;
            // Only a card-strengthen result carries an effect prefab path; any other result is
            // treated as a skill-strengthen result and gets the plain popup.
            if (strengthenResult is UnitStrengthenResultInfo)
            {
                var result = strengthenResult as UnitStrengthenResultInfo;
                content = new UnitStrengthenResultContent(result);
                effectPrefabName = result.StrengthenEffectPath;
            }
            else
            {
                content = new UnitSkillStrengthenResultContent(strengthenResult as UnitSkillStrengthenResultInfo);
            }

            // An empty path shows the plain popup; otherwise the animated popup plays the effect
            // prefab along with the content.
            if (string.IsNullOrEmpty(effectPrefabName))
            {
                PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, content);
            }
            else
            {
                WithAnimPopupParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, 25f, 0f, effectPrefabName, 1f, ScreenManager.CurrentScreen.CacheKey, content);
            }

            // Rebuilds the list so amounts and gray states reflect the consumed item and the new
            // unit state, then refreshes the header.
            this.PopulateItemList();
            ScreenManager.UpdateHeader();

            // Frees the voice clip loaded in OnSelectedItem.
            ResourceManager.UnloadCache(ResourceCacheKey.UnitVoice);
        }

        private IEnumerator WaitPlayVoice(IUnitStrengthenResultInfo strengthenResult, GoTweenFlow timeline)
        {
            // Polls once per frame until the voice ends; after a skip the voice is stopped on each
            // pass so the loop can finish.
            while (SoundManager.IsPlayingVoice)
            {
                if (this.isEffectSkip)
                {
                    SoundManager.StopCurrentVoice(true);
                }
                yield return null;
            }

            // Input is blocked while the model, status view and feed state switch to the result
            // and the popup is created, then released.
            ScreenManager.Intercept();
            Model.SelectBaseCard(strengthenResult.ResultUnitInfo);
            this.UnitStatusParts.Initialize(strengthenResult.ResultUnitInfo);
            Model.ResetFeedItem();
            timeline.destroy();
            OnStrengthenEffectComplete(strengthenResult);
            ScreenManager.ReleaseIntercept();
        }

        private void PopulateItemList()
        {
            itemList.Clear();
            // A new provider holds the current base card and item list; cells built afterwards use
            // these until the next populate.
            itemList.Provider = new CellProvider(Model.GetItemStrengthenBaseCard(), Model.GetStrengthenItemList(), OnSelectedItem);
            itemList.Populate();
        }
        #endregion

        #region Private Types
        private class CellProvider : ICellProvider
        {
            public CellProvider(StrengthenBaseCardInfo baseCard, List<UnitStrengthenItemInfo> infoList, Action<UnitStrengthenItemInfo, UnitStrengthenItemCellParts> onSelectedItem)
            {
                this.baseCard = baseCard;
                this.infoList = infoList;
                this.onSelectedItem = onSelectedItem;
            }

            public int Len
            {
                get { return this.infoList.Count; }
            }

            public Vector2 Size
            {
                get { return CellSize; }
            }

            public RectTransform GetCell(int index)
            {
                // An out-of-range index returns null instead of a cell.
                if ((index < 0) || (Len <= index)) return null;

                // Cells are fetched under the current screen's cache key and handed back to the
                // recycle pool through ReturnCell.
                GameObject obj = ResourceManager.GetSync<GameObject>("Parts/Unit/UnitStrengthenItemCellParts", ScreenManager.CurrentScreen.CacheKey);
                UnitStrengthenItemCellParts cellParts = obj.GetComponent<UnitStrengthenItemCellParts>();
                cellParts.ResetView(this.baseCard, this.infoList[index], this.onSelectedItem);
                return cellParts.CachedRectTransform;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }

            private readonly StrengthenBaseCardInfo baseCard;
            private readonly List<UnitStrengthenItemInfo> infoList;
            private readonly Action<UnitStrengthenItemInfo, UnitStrengthenItemCellParts> onSelectedItem;

            /// <summary>
            /// Every row is 600 by 106 units.
            /// </summary>
            private static readonly Vector2 CellSize = new Vector2(600f, 106f);
        }
        #endregion

        #region Private Fields
        [SerializeField]
        private BasicFixedSizeList itemList;

        private bool isEffectSkip = false;
        #endregion
    }
}
