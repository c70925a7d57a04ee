/*
 * Describes what a quest costs. A null item means stamina, with the localized stamina name, the
 * current stamina and the "ui_common|heart_icon" asset. Otherwise the item's own fields are used.
 */
namespace Product.DM
{
    public class QuestResourceVO
    {
        public QuestResourceVO(ItemVO item)
        {
            Name = item != null ? item.Name : Localizer.Localize("UI_PARAM_STAMINA");
            Amount = item != null ? item.Amount : UserDM.Stamina;
            AssetPath = item != null ? item.ThumbnailAssetPath : string.Format("{0}|{1}", "ui_common", "heart_icon");
        }

        public string Name { get; private set; }

        public int Amount { get; private set; }

        public string AssetPath { get; private set; }
    }
}
