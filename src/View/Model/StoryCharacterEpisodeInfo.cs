using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのキャラクター話情報
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class StoryCharacterEpisodeInfo : StoryEpisodeBaseInfo
    {
        /// <summary>
        /// 話の種類を取得
        /// </summary>
        public override StoryEpisodeType EpisodeType { get { return StoryEpisodeType.Character; } }

        /// <summary>
        /// The related chapter id is the character id. The unlock text names both thresholds,
        /// intimacy and care level, since both must be reached.
        /// </summary>
        public StoryCharacterEpisodeInfo(StoryCharacterEpisodeVO vo)
            : base(vo.CharacterMId, vo.Index, vo.Name, vo.Title, vo.IsRead, vo.IsLock)
        {
            UnlockConditionAlertText = Localizer.Localize("UI_DES_OPEN_CONDITION") + "\n"
                + string.Format(Localizer.Localize("UI_PARAM_INTIMACY_OPEN_CONDITION"), vo.RequireIntimacyPoint) + "\n"
                + string.Format(Localizer.Localize("UI_PARAM_CARE_LV_OPEN_CONDITION"), vo.RequireCareLv);
        }
    }
}
