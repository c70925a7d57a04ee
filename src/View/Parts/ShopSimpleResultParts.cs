/*
 * Shows the result of a simple purchase in one of two forms: a stamina recovery result or a card
 * limit expansion result. Each overload clears the information and product name labels and sets
 * them from localization keys. It writes the before and after numbers with ToString, then calls
 * AdjustProductResult to size the before label to its text.
 */
using UnityEngine;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
	/// <summary>
	/// ショップ：シンプルの購入結果画面
	/// </summary>
	public class ShopSimpleResultParts : MonoBehaviour
	{
        [SerializeField] private BasicText informationText;
        [SerializeField] private BasicText productNameText;
        [SerializeField] private BasicText beforeProductText;
        [SerializeField] private BasicText afterProductText;

        public void Initialize(ShopRepairStaminaResultInfo info)
        {
            // Both labels are cleared before the new content is set.
            informationText.ClearText();
            productNameText.ClearText();
            
            informationText.DicKey = "UI_DES_RECOVER_STAMINA_SUCCESS";
            productNameText.DicKey = "UI_PARAM_STAMINA";
            beforeProductText.text = info.BeforeStamina.ToString();
            afterProductText.text = info.AfterStamina.ToString();

            AdjustProductResult();
        }

        public void Initialize(ShopCardLimitExpandResultInfo info, bool isStudent)
        {
            informationText.ClearText();
            productNameText.ClearText();
            
            // The message is built by localizing a format string and inserting the localized card
            // kind, which isStudent chooses; the product name still uses DicKey.
            informationText.text = string.Format(Localizer.Localize("UI_DES_EXPANSION_SUCCESS_FORMAT"),
                Localizer.Localize(isStudent ? "UI_TITLE_STUDENT_CARD" : "UI_TITLE_MONSTER_CARD"));
            productNameText.DicKey = "UI_PARAM_EXPANSION";
            beforeProductText.text = info.BeforeCardLimit.ToString();
            afterProductText.text = info.AfterCardLimit.ToString();

            AdjustProductResult();
        }

        private void AdjustProductResult()
        {
            // Must run after the before text is set, because the width is read from the current
            // text; only x changes.
            float textWidth = beforeProductText.preferredWidth;
            var sizeA = beforeProductText.rectTransform.sizeDelta;
            sizeA.x = textWidth;
            beforeProductText.rectTransform.sizeDelta = sizeA;
        }
    }
}
