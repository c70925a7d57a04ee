/*
 * Fills the purchase result view from a ShopItemProductBuyResultInfo. The completion message and
 * the amount are written as text, while the resource name goes to DicKey, so it is used as a key
 * rather than shown verbatim.
 */
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// ショップアイテム購入結果パーツ
    /// </summary>
    public class ShopItemProductResultParts : MonoBehaviour
    {
        [SerializeField] private BasicText completeMessageText;
        [SerializeField] private BasicText resourceText;
        [SerializeField] private BasicText amountText;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="info">購入結果情報</param>
        public void Initialize(ShopItemProductBuyResultInfo info)
        {
            completeMessageText.text = info.CompleteMessage;
            resourceText.DicKey = info.ResourceName;
            amountText.text = info.Amount.ToString();
        }
    }
}
