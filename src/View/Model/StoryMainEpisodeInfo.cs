/*
 * Wraps a main-story episode VO for the view, passing its chapter id, index, name, title, read
 * flag and lock flag to the base. It also builds the locked-episode alert from two localized
 * lines.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのメイン話情報
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class StoryMainEpisodeInfo : StoryEpisodeBaseInfo
    {
        /// <summary>
        /// 話の種類を取得
        /// </summary>
        public override StoryEpisodeType EpisodeType { get { return StoryEpisodeType.Main; } }

        public StoryMainEpisodeInfo(StoryMainEpisodeVO vo)
            : base(vo.StoryChapterMId, vo.Index, vo.Name, vo.Title, vo.IsRead, vo.IsLock)
        {
            // Gives two lines: the condition heading, then the user-level condition filled with
            // RequireUserLv. For example, a RequireUserLv of 10 is formatted into the parameter
            // string.
            UnlockConditionAlertText = Localizer.Localize("UI_DES_OPEN_CONDITION") + "\n"
                + string.Format(Localizer.Localize("UI_PARAM_USER_LV_OPEN_CONDITION"), vo.RequireUserLv);
        }
    }
}
