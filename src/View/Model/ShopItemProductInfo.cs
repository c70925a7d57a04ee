/*
 * Builds the shop list for items bought with one resource type. The user's amount of that resource
 * is read once and passed to each ProductInfo, which formats prices, the remaining balance,
 * confirm texts, the thumbnail and optional card stats. Products flagged as buy limited are
 * dropped after construction.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace Product.View.Model
{
    public class ShopItemProductInfo
    {
        public ResourceType ResourceType { get; private set; }
        public int Amount { get; private set; }
        public List<ProductInfo> Products { get; private set; }

        public ShopItemProductInfo(ResourceType resourceType, List<ItemProductVO> products)
        {
            ResourceType = resourceType;
            Amount = UserDM.GetResourceAmount(resourceType);

            // Every VO is converted before the filter, so each ProductInfo constructor, including
            // its master lookups, runs even for products that are then removed.
            Products = products
                .Select(p => new ProductInfo(p, Amount))
                .Where(p => !p.IsBuyLimit)
                .ToList();
        }

        public class ProductInfo
        {
            public int Id { get; private set; }
            public string Name { get; private set; }
            public string Description { get; private set; }
            public string ResourceName { get; private set; }
            public string ConsumeAmount { get; private set; }
            public string RemainBuyCount { get; private set; }
            public string ConsumedAmount { get; private set; }
            public string ConsumeConfirmMessage { get; private set; }
            public string BuyingConfirmMessage { get; private set; }
            public bool IsBuyLimit { get; private set; }
            public string ThumbnailAssetPath { get; private set; }
            public CardStatusInfo Status { get; private set; }

            public ProductInfo(ItemProductVO product, int amount)
            {
                Id = product.Id;
                IsBuyLimit = product.IsBuyLimit;
                Name = product.Name;
                Description = product.Description;
                ResourceName = product.ResourceType.ToAmountLabelDicKey();
                RemainBuyCount = product.IsLimitedProduct ? string.Format(Localizer.Localize("UI_PARAM_REMAIN_BUY_COUNT_FORMAT"), product.RemainBuyCount) : string.Empty;

                var name = Localizer.Localize(product.ResourceType.ToNameDicKey());
                var format = Localizer.Localize(product.ResourceType.ToAmountFormatDicKey());
                // The shown price and balance go through AmountAppearanceHasOverLimit with 8,
                // while ConsumeConfirmMessage below formats the raw ConsumeAmount.
                ConsumeAmount = name + string.Format(format, product.ConsumeAmount.AmountAppearanceHasOverLimit(8));
                var consumedAmount = amount - product.ConsumeAmount;
                // Clamped at zero: an amount of 100 and a cost of 150 shows 0 rather than -50.
                if (consumedAmount < 0) consumedAmount = 0;
                ConsumedAmount = consumedAmount.AmountAppearanceHasOverLimit(8);

                // アイテム情報
                var itemMaster = ItemMaster.Get(product.ItemMId);
                // Only card items carry stats, and for them TargetValue is read with .Value, so a
                // card item master must have it set.
                var isStudent = itemMaster.ItemType == ItemType.StudentCard;
                var isYokai = itemMaster.ItemType == ItemType.YokaiCard;
                // カスタムのサムネイルがあればマスタ管轄の物から上書き
                ThumbnailAssetPath = string.IsNullOrEmpty(product.CustomThumbnailAssetPath) ? itemMaster.ThumbnailAssetPath : product.CustomThumbnailAssetPath;
                // カードの場合のみステータスを持つ
                Status = isStudent
                    ? new CardStatusInfo(new StudentCardVO(StudentCardMaster.Get(itemMaster.TargetValue.Value), 0, 0, 1, 1, 1, 0L))
                    : isYokai
                        ? new CardStatusInfo(new YokaiCardVO(YokaiCardMaster.Get(itemMaster.TargetValue.Value), 0, 0, 1, 0L))
                        : null;

                ConsumeConfirmMessage = string.Format(Localizer.Localize("UI_DES_BUY_ITEM_FORMAT"), name, string.Format(format, product.ConsumeAmount));
                // Uses the product Name, while ConsumeConfirmMessage uses the resource name and
                // cost.
                BuyingConfirmMessage = string.Format(Localizer.Localize("UI_DES_BUY_ITEM_CONFIRM_FORMAT"), Name);
            }
        }
    }
}
