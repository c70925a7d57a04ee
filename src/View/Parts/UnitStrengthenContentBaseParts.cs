/*
 * Abstract base for strengthen-screen content panels that hold a shared model and status parts,
 * and open a feed-unit list through a callback. Initialize stores its arguments and then runs the
 * subclass's OnInitialize. ShowFeedUnitList keeps the list parts it gets back, and
 * UpdateUnitListInfoText writes to them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Product.View.Screen;
using Product.View.Model;

namespace Product.View.Parts
{
    public abstract class UnitStrengthenContentBaseParts
        : MonoBehaviour
        , IUnitStrengthenContentParts
    {
        protected UnitStrengthenModel Model
        {
            get; private set;
        }

        protected UnitStatusParts UnitStatusParts
        {
            get; private set;
        }

        ShowStrengthenUnitList onShowUnitList = null;

        UnitListParts unitListParts = null;

        /// <summary>
        /// OnInitialize runs last, so subclass setup can rely on Model and UnitStatusParts already
        /// being set.
        /// </summary>
        public void Initialize(UnitStrengthenModel model, UnitStatusParts unitStatusParts, ShowStrengthenUnitList onShowUnitList)
        {
            this.onShowUnitList = onShowUnitList;
            this.Model = model;
            this.UnitStatusParts = unitStatusParts;
            OnInitialize();
        }

        public virtual void SetActive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        public abstract void ResetSelectedFeeds();
        
        protected abstract void OnInitialize();

        protected void ShowFeedUnitList(Action<List<UnitListInfo>> onSelectedCards, Predicate<List<UnitListInfo>> onValidate, Action onDecide)
        {
            // Without a callback no list opens, and unitListParts keeps its previous value.
            if (onShowUnitList == null)
            {
                return;
            }

            // The final lambda resets unitListParts to null whenever the list invokes it.
            unitListParts = onShowUnitList.Invoke(false, Model.SelectedFeedsCards, onSelectedCards, onValidate, onDecide, () => { unitListParts = null; });
        }

        protected void UpdateUnitListInfoText(string unitCountText, string infoText1, string infoText2)
        {
            // Needs a list opened by ShowFeedUnitList and not yet cleared by its final callback.
            unitListParts.UpdateInfoText(unitCountText, infoText1, infoText2);
        }
    }
}
