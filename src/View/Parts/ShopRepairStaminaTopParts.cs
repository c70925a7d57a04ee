/*
 * Top panel of stamina recovery with an item button and a money button. Initialize stores one
 * callback for each button, and each button's handler forwards the tap to its callback. The
 * callbacks exist only after Initialize has run.
 */
using System;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// ショップ：スタミナ回復
    /// </summary>
    public class ShopRepairStaminaTopParts : MonoBehaviour
    {
        [SerializeField] private Product.UI.Component.BasicButton itemButton, moneyButton;

        private Action onClickItem;
        private Action onClickMoney;

        void Awake()
        {
            // The editor wired each button to its OnClick handler.
            itemButton.ClickHandler.AddListener(OnClickItem); moneyButton.ClickHandler.AddListener(OnClickMoney);
        }
        
        public void Initialize(Action onClickItem, Action onClickMoney)
        {
            this.onClickItem = onClickItem;
            this.onClickMoney = onClickMoney;
        }

        public void OnClickItem()
        {
            onClickItem.SafeInvoke();
        }

        public void OnClickMoney()
        {
            onClickMoney.SafeInvoke();
        }
    }
}
