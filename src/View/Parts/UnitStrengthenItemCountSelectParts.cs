/*
 * Popup for choosing how many of the selected item to use in an item strengthen. Show creates it;
 * Initialize stores the model and decide callback and resets the count, coin text and button. The
 * count control is set up one frame later with the model's maximum. Each count change runs a dry
 * run to refresh the coin cost, shown in red when coins are short, and may unlock the decide
 * button. Deciding writes the count into the model and closes, and OnClosed then runs the decide
 * callback; a cancel or any other close resets the model's feed item instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class UnitStrengthenItemCountSelectParts : BasePopupParts
    {
        #region Protected Properties
        protected UnitStrengthenModel Model { get; private set; }

        protected int CurrentCount { get; private set; }
        #endregion

        #region Public Methods
        public static void Show(UnitStrengthenModel model, Action onDecide)
        {
            UnitStrengthenItemCountSelectParts parts = ScreenManager.AddParts<UnitStrengthenItemCountSelectParts>(ScreenRoot.Popup, "Parts/Unit/UnitStrengthenItemCountSelectParts", ScreenManager.CurrentScreen.CacheKey);
            parts.backgroundAlpha = 0.5f;
            parts.Initialize(model, onDecide);
            // The count control is set up in a coroutine that first waits a frame.
            parts.StartCoroutine(parts.InitializeCountSelectParts(model.MaxSelectElementCount));
            parts.Open();
        }

        // The editor wired the decide and cancel buttons to OnClickDecide and OnClickCancel.
        void Awake() { this.decideButton.ClickHandler.AddListener(this.OnClickDecide); this.cancelButton.ClickHandler.AddListener(this.OnClickCancel); }

        public void OnClickCancel()
        {
            this.isDecide = false;
            this.Close();
        }

        public virtual void OnClickDecide()
        {
            // A fresh dry run re-checks the choice: short coins show the model's alert and keep
            // the popup open, and a max strengthen count keeps it open without a message.
            var result = this.GetDryrunResult();
            if (result.IsNotEnoughCoin)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, this.Model.NotEnoughCoinText);
                return;
            }

            if (result.IsMaxStrengthenCount)
            {
                return;
            }

            this.isDecide = true;
            // Passes a null item with the chosen count and skill id -1.
            this.Model.SelectFeedItem(null, this.CurrentCount, -1);
            Close();
        }
        #endregion

        #region Protected Mehtods
        /// <summary>
        /// Any close without a decision, cancel included, undoes the feed selection made before
        /// Show.
        /// </summary>
        protected override void OnClosed()
        {
            if (!this.isDecide)
            {
                Model.ResetFeedItem();
            }
            else
            {
                // The callback runs after closing, so the strengthen flow starts once the popup is
                // gone.
                this.onDecide.SafeInvoke();
            }
        }

        protected virtual void Initialize(UnitStrengthenModel model, Action onDecide)
        {
            this.Model = model;
            this.onDecide = onDecide;
            this.userCoinText.text = model.UserCoinText;

            // Starting at count 0 keeps the decide button gray until a count above 0 is chosen.
            this.CurrentCount = 0;
            this.consumeCoinText.text = "0";
            this.consumeCoinText.ColorType = FontColorType.Black;

            this.decideButton.IsGray = true;
            this.decideButton.IsEnabled = false;
        }

        protected IEnumerator InitializeCountSelectParts(int maxCount)
        {
            // Because of this yield, the count control is set up on the next frame, after Show has
            // called Open.
            yield return null;
            this.countSelectParts.Initialize(maxCount, this.OnSelectCount);
        }

        protected virtual bool EnableDecideButton()
        {
            return this.CurrentCount > 0;
        }
        #endregion

        #region Private Metohds
        protected void UnLockDecideButton()
        {
            // This method only turns the button on; a button that is already enabled is left as it
            // is.
            if (this.decideButton.IsEnabled)
            {
                return;
            }

            if (this.EnableDecideButton())
            {
                this.decideButton.IsGray = false;
                this.decideButton.IsEnabled = true;
            }
        }

        protected virtual IUnitStrengthenResultInfo GetDryrunResult()
        {
            // Dry run with the current count and no skill (-1); the skill subclass passes its
            // chosen skill id instead.
            return this.Model.ExecuteItemStrengthenDryrun(this.CurrentCount, -1);
        }

        protected void UpdateConsumeCoin(IUnitStrengthenResultInfo dryrunResult)
        {
            this.consumeCoinText.text = dryrunResult.Coin.ToString();
            this.consumeCoinText.ColorType = dryrunResult.IsNotEnoughCoin ? FontColorType.Red : FontColorType.Black;
        }

        private void OnSelectCount(int count)
        {
            // Called by the count control each time the count changes.
            this.CurrentCount = count;

            var result = GetDryrunResult();
            UpdateConsumeCoin(result);

            UnLockDecideButton();
        }
        #endregion

        #region Private Fields
        [SerializeField]
        private CountSelectParts countSelectParts;
        [SerializeField]
        private BasicText userCoinText;
        [SerializeField]
        private BasicText consumeCoinText;
        [SerializeField]
        private BasicButton decideButton;
        [SerializeField]
        private BasicButton cancelButton;

        private bool isDecide;
        private Action onDecide;
        #endregion
    }
}
