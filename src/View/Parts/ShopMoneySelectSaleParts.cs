/*
 * Sale variant of the money product cell: it reuses the base setup and then also shows the sale
 * label and the remaining time.
 */
using System;
using UnityEngine;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// ショップ：魔力購入：商品選択時に表示するパーツ（セール用）
    /// </summary>
    public sealed class ShopMoneySelectSaleParts : ShopMoneySelectParts
    {
        [SerializeField] private BasicText saleLabel;
        [SerializeField] private BasicText remainTimeLabel;

        public override void Initialize(ShopMoneyProductInfo.ProductInfo info, Action<int> onSelectProduct)
        {
            // The base call comes first so that the shared labels and the selection closure are
            // set before the sale-only labels.
            base.Initialize(info, onSelectProduct);

            saleLabel.text = info.SaleLabel;
            remainTimeLabel.text = info.RemainTime;
        }
    }
}
