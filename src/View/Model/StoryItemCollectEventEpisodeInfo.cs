/*
 * Event episode for the ItemCollect kind, adding a localized unlock-condition text.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのアイテム収集イベント話情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class StoryItemCollectEventEpisodeInfo : StoryEventEpisodeInfo
    {
        public StoryItemCollectEventEpisodeInfo(StoryEventEpisodeVO vo)
            : base(vo)
        {
            StoryItemCollectEventEpisodeVO itemCollectEventEpisodeVO = vo as StoryItemCollectEventEpisodeVO;
            // The text is a header line, a newline, and then the format filled with the event
            // name, required item name and required amount, in that order as placeholders 0, 1 and
            // 2.
            UnlockConditionAlertText = Localizer.Localize("UI_DES_OPEN_CONDITION") + "\n"
                + string.Format(Localizer.Localize("UI_PARAM_ITEM_COLLECTION_OPEN_CONDITION")
                    , itemCollectEventEpisodeVO.EventName
                    , itemCollectEventEpisodeVO.RequireCollectionItem.Name
                    , itemCollectEventEpisodeVO.RequireCollectionItemAmount);
        }
    }
}
