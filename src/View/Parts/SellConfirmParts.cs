/*
 * Sets the sell confirmation panel's two localized texts from a dry-run result and resizes the
 * panel to fit them. Initialize picks the confirm message by whether high-rarity units are
 * included, then sets the panel height from Height, which is both texts' preferred heights plus an
 * 8-unit gap.
 */
using UnityEngine;
using Product.View.Model;
using Product.UI.Component;

namespace Product.View.Parts
{
	public class SellConfirmParts : MonoBehaviour
	{
        //----------------------------------------
		// フィールド
		//----------------------------------------
        [SerializeField]
        private BasicText confirmText;

        [SerializeField]
        private BasicText attentionText;


        //----------------------------------------
		// プロパティ
		//----------------------------------------
		public float Height { get { return confirmText.preferredHeight + attentionText.preferredHeight + 8f; } }


        //----------------------------------------
		// public
		//----------------------------------------
		public void Initialize(UnitSellDryrunInfo info)
        {
            confirmText.DicKey = info.IsIncludeHighRare ? "UI_DES_UNIT_SELL_CONFIRM_OVER_REALITY" : "UI_DES_UNIT_SELL_CONFIRM";
            attentionText.DicKey = "UI_DES_UNIT_SELL_CAUTION";
            var rect = transform as RectTransform;
            // Only the height changes. For example, texts of 60 and 30 give a panel 98 tall, and
            // the width is kept.
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, Height);
        }
	}
}
