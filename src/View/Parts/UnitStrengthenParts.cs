/*
 * Hosts the strengthen screen's three tabs (unit, item, limit break) and switches between their
 * content parts. Initialize stores the model and callbacks, resolves each content slot once, and
 * selects the unit page on the tab control. Page changes go through OnChangeStrengthenContent,
 * which clears the previous tab's feeds, sets the model's strengthen type, and shows and
 * initializes only the chosen content. The remaining public methods forward to whichever content
 * is current.
 */
using System;
using UnityEngine;
using Product.View.Model;
using Product.View.Screen;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class UnitStrengthenParts : MonoBehaviour, IUnitStrengthenMainContentParts
    {
        private enum ViewMode
        {
            /// <summary>
            /// None means no tab has been shown yet; the other values are both tab page numbers and
            /// indexes into unitStrengthenContents.
            /// </summary>
            None = -1,
            Unit,
            Item,
            LimitBreak,
        }

        public void Initialize(UnitStrengthenModel model, UnitStatusParts unitStatusParts, ShowStrengthenUnitList onShowUnitList, Action onBaseChange)
        {
            this.model = model;
            this.unitStatusParts = unitStatusParts;
            this.onShowUnitList = onShowUnitList;
            this.onBaseChange = onBaseChange;
            // Slots are resolved only on the first Initialize; a slot without the component gets a
            // prefab instance as a child.
            if (this.unitStrengthenContents == null)
            {
                this.unitStrengthenContents = new IUnitStrengthenContentParts[this.unitStrengthenContentObjects.Length];
                for (int i = 0; i < this.unitStrengthenContentObjects.Length; i++)
                {
                    // スロットの中身はタブの順(ViewMode)の Parts/Unit/UnitStrengthen{ViewMode}ContentParts
                    var slot = this.unitStrengthenContentObjects[i];
                    // Example: slot 2 without the component loads
                    // Parts/Unit/UnitStrengthenLimitBreakContentParts, since (ViewMode)2 prints as
                    // LimitBreak.
                    this.unitStrengthenContents[i] = slot.GetComponent<IUnitStrengthenContentParts>() ?? Instantiate(Resources.Load<GameObject>("Parts/Unit/UnitStrengthen" + (ViewMode)i + "ContentParts"), slot.transform, false).GetComponent<IUnitStrengthenContentParts>();
                }
            }
            // Resetting to None makes the next page change treat any tab, Unit included, as newly
            // selected.
            this.viewMode = ViewMode.None;
            this.contentTab.SetActive((int)ViewMode.Unit, true);
        }

        void Awake() { contentTab.ChangePageHandler.AddListener(OnChangeStrengthenContent); }

        public void UpdateConsumeCoin()
        {
            // The item tab is skipped; the cast below expects the other tabs to be
            // UnitStrengthenCardFeedsContentBaseParts.
            if (this.viewMode == ViewMode.Item)
                return;

            (this.unitStrengthenContents[(int)this.viewMode] as UnitStrengthenCardFeedsContentBaseParts).UpdateConsumeCoin();
        }

        public void UpdateStrengthenButtons()
        {
            IUnitStrengthenContentParts content = this.unitStrengthenContents[(int)this.viewMode];

            // On the item tab a base card change rebuilds the item list; card-feed tabs refresh
            // their buttons instead.
            if (this.viewMode == ViewMode.Item)
            {
                (content as UnitStrengthenItemContentParts).OnBaseCardChanged();
            }
            else
            {
                (content as UnitStrengthenCardFeedsContentBaseParts).UpdateButtons();
            }
        }

        public void OnChangeStrengthenContent(int pageNo)
        {
            // Page changes before the first Initialize are ignored.
            if (this.unitStrengthenContents == null)
                return;

            ViewMode toMode = (ViewMode)pageNo;
            // Reselecting the current tab does nothing, so its selections are kept.
            if (toMode == this.viewMode)
                return;

            if (this.viewMode != ViewMode.None)
            {
                // The feeds of the tab being left are cleared before the switch.
                this.unitStrengthenContents[(int)this.viewMode].ResetSelectedFeeds();
            }
            this.viewMode = toMode;
            int selectContent = (int)this.viewMode;

            switch (this.viewMode)
            {
                case ViewMode.Unit:
                    this.model.ChangeStrengthenType(UnitStrengthenModel.StrengthenType.StrengthenByCard);
                    break;
                case ViewMode.Item:
                    this.model.ChangeStrengthenType(UnitStrengthenModel.StrengthenType.StrengthenByItem);
                    break;
                case ViewMode.LimitBreak:
                    this.model.ChangeStrengthenType(UnitStrengthenModel.StrengthenType.LimitBreak);
                    break;
            }

            for (int i = 0; i < this.unitStrengthenContents.Length; i++)
            {
                bool isActive = (i == selectContent);
                // Hiding the item content also clears its list, through its SetActive override.
                this.unitStrengthenContents[i].SetActive(isActive);
                if (!isActive)
                    continue;

                this.unitStrengthenContents[i].Initialize(this.model, this.unitStatusParts, this.onShowUnitList);
                // With no base card, or an empty one, onBaseChange runs after the new content is
                // initialized.
                if (this.model.SelectedBaseCard == null || this.model.SelectedBaseCard.IsEmpty)
                {
                    this.onBaseChange.SafeInvoke();
                }
            }
        }

        public void SetActive(bool isActive)
        {
            // Forwards to the current content before toggling this object.
            this.unitStrengthenContents[(int)this.viewMode].SetActive(isActive);
            this.gameObject.SetActive(isActive);
        }

        #region Private fields
        [SerializeField]
        private BasicTab contentTab;
        [SerializeField]
        private GameObject[] unitStrengthenContentObjects;

        private IUnitStrengthenContentParts[] unitStrengthenContents;
        private UnitStrengthenModel model;
        private ViewMode viewMode;
        private ShowStrengthenUnitList onShowUnitList;
        private Action onBaseChange;
        private UnitListParts unitListParts;
        private UnitStatusParts unitStatusParts;
        #endregion
    }
}
