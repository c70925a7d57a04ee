/*
 * Event episode for the GvgPoint kind. Its only addition is a localized unlock-condition text
 * naming the required collection item and amount.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのGVGポイントイベント話情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class StoryGvgPointEpisodeInfo : StoryEventEpisodeInfo
    {
        public StoryGvgPointEpisodeInfo(StoryEventEpisodeVO vo)
            : base(vo)
        {
            // Reads the VO as StoryGvgPointEpisodeVO to reach the required item; Create sends only
            // GvgPoint kinds here.
            StoryGvgPointEpisodeVO storyGvgPointEpisodeVO = vo as StoryGvgPointEpisodeVO;
            UnlockConditionAlertText = Localizer.Localize("UI_DES_OPEN_CONDITION") + "\n"
                + string.Format(Localizer.Localize("UI_PARAM_GVG_POINT_OPEN_CONDITION")
                    , storyGvgPointEpisodeVO.RequireCollectionItem.Name
                    , storyGvgPointEpisodeVO.RequireCollectionItemAmount);
        }
    }
}
