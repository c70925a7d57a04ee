using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーの手紙情報
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class StoryLetterEpisodeInfo : StoryEpisodeBaseInfo
    {
        /// <summary>
        /// 話の種類を取得
        /// </summary>
        public override StoryEpisodeType EpisodeType { get { return StoryEpisodeType.Letter; } }

        /// <summary>
        /// The related chapter id is the character id. The unlock text names the care level and,
        /// when the letter needs one, the item and amount to hold.
        /// </summary>
        public StoryLetterEpisodeInfo(StoryLetterEpisodeVO vo)
            : base(vo.CharacterMId, vo.Index, vo.Name, vo.Title, vo.IsRead, vo.IsLock)
        {
            var text = Localizer.Localize("UI_DES_OPEN_CONDITION") + "\n"
                + string.Format(Localizer.Localize("UI_PARAM_CARE_LV_OPEN_CONDITION"), vo.RequireCareLv);
            if (vo.RequireItem != null)
            {
                text += "\n" + string.Format(Localizer.Localize("UI_PARAM_ITEM_OPEN_CONDITION"), vo.RequireItem.Name, vo.RequireItem.Amount);
            }
            UnlockConditionAlertText = text;
        }
    }
}
