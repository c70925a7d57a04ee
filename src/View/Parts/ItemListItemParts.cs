/*
 * Fills one row of the item list with a thumbnail, name and description from dictionary keys. A
 * quantity label appears only for stacks larger than one.
 */
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    public class ItemListItemParts : MonoBehaviour
    {
        [SerializeField] private Image thumbnail;
        [SerializeField] private BasicText itemName;
        [SerializeField] private BasicText amountText;
        [SerializeField] private BasicText description;

        public void ResetView(ItemInfo item, string amountFormat)
        {
            // The thumbnail loads asynchronously under the item cache key and is assigned when it
            // arrives.
            ResourceManager.GetAsync<Sprite>(item.ThumbnailAssetPath, ResourceCacheKey.Item, sprite =>
                {
                    this.thumbnail.sprite = sprite;
                });
            
            this.itemName.DicKey = item.Name;
            // A quantity of 1 hides the label. A quantity of 5 shows the label with amountFormat
            // applied to the value from AmountAppearanceHasOverLimit.
            var isExistAmount = item.Amount > 1;
            this.amountText.gameObject.SetActive(isExistAmount);
            if (isExistAmount)
            {
                this.amountText.text = string.Format(amountFormat, item.Amount.AmountAppearanceHasOverLimit());
            }

            this.description.DicKey = item.Description;
        }
    }
}
