/*
 * Gives the footer bar the state it shows. The selected-tab properties ask SceneManager for the
 * current scene on every read, and the guild properties read GuildDM and GuildChatDM directly. The
 * footer registers its chat handler through SetGuildChatReceived and unregisters it through
 * RemoveGuildChatReceived, both under the Footer receive slot.
 */
using System.Collections.Generic;
using Product.DM;
using Product.View.Scene;

namespace Product.View.Model
{
    public class FooterInfo
    {
        #region --- property ---

        /// <summary>
        /// ホーム画面が選択されているか
        /// </summary>
        public bool IsHomeSelected
        {
            get
            {
                return SceneManager.IsCurrentScene<HomeScene>();
            }
        }

        /// <summary>
        /// ロビー画面が選択されているか
        /// </summary>
        public bool IsDormitorySelected
        {
            get
            {
                return SceneManager.IsCurrentScene<DormitoryScene>();
            }
        }

        /// <summary>
        /// ユニット画面が選択されているか
        /// </summary>
        public bool IsUnitSelected
        {
            get
            {
                return SceneManager.IsCurrentScene<UnitScene>();
            }
        }

        /// <summary>
        /// ストーリー一覧画面が選択されているか
        /// </summary>
        public bool IsStorySelected
        {
            get
            {
                return SceneManager.IsCurrentScene<StoryListScene>();
            }
        }

        /// <summary>
        /// ガチャ画面が選択されているか
        /// </summary>
        public bool IsGachaSelected
        {
            get
            {
                // The gacha tab stays highlighted on the gacha result scene too.
                return SceneManager.IsCurrentScene<GachaScene>() ||
                    SceneManager.IsCurrentScene<GachaResultScene>();
            }
        }

        /// <summary>
        /// ギルド画面が選択されているか
        /// </summary>
        public bool IsGuildSelected
        {
            get { return SceneManager.IsCurrentScene<GuildScene>(); }
        }

        /// <summary>
        /// ギルドが開放されているか
        /// </summary>
        public bool IsGuildOpen
        {
            get { return GuildDM.IsOpen; }
        }

        /// <summary>
        /// 新着メッセージがあるか
        /// </summary>
        public bool IsNewChat
        {
            get { return GuildChatDM.IsNewChat; }
        }

        #endregion

        public void SetGuildChatReceived(System.Action<List<ChatVO>> receiver)
        {
            // Registers under the Footer event type; RemoveGuildChatReceived clears the same slot.
            GuildChatDM.AddReceiveEvent(GuildChatDM.ReceiveEventType.Footer, receiver);
        }

        public void RemoveGuildChatReceived()
        {
            GuildChatDM.RemoveReceiveEvent(GuildChatDM.ReceiveEventType.Footer);
        }

        public string GetGuildOpenConditionText()
        {
            // Fills the localized condition text with the rank at which the guild opens.
            return string.Format(Localizer.Localize("UI_DES_GUILD_OPEN_CONDITION"), GuildDM.OpenRank);
        }
    }
}
