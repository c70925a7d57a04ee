/*
 * Backs the support screen. It holds one inquiry object for the model's life and wraps SupportDM
 * and NotificationDM data into view info objects. Each list method fetches again and returns a new
 * collection on every call.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// サポート画面のModel
    /// </summary>
    public class SupportModel
    {
        public SupportModel()
        {
            // Created once here, so the same inquiry object is used for the whole time the screen
            // is open.
            InquryInfo = new InquiryInfo();
        }

        /// <summary>
        /// お問い合わせ情報
        /// </summary>
        public InquiryInfo InquryInfo { get; private set; }

        /// <summary>
        /// ヘルプ一覧
        /// </summary>
        public IList<HelpInfo> GetHelpList()
        {
            // A new list on each call; callers may change it without affecting the DM.
            return SupportDM.GetHelpList().Select(h => new HelpInfo(h)).ToList();
        }

        /// <summary>
        /// よくあるご質問一覧
        /// </summary>
        public IList<HelpInfo> GetFaqList()
        {
            return SupportDM.GetFaqList().Select(f => new HelpInfo(f)).ToList();
        }

        /// <summary>
        /// かんたんチュートリアル一覧
        /// </summary>
        public SupportEasyTutorialInfo[] GetEasyTutorialList()
        {
            return SupportDM.GetEasyTutorialList().Select(vo => new SupportEasyTutorialInfo(vo)).ToArray();
        }

        /// <summary>
        /// お知らせ一覧を取得する
        /// </summary>
        /// <param name="callback">Callback(お知らせ一覧)</param>
        /// <param name="enableTransition">お知らせのバナーから画面遷移できるか</param>
        public void GetNotificationList(System.Action<IList<NotificationInfo>> callback, bool enableTransition)
        {
            // The isNew value from the DM is ignored; only the converted list reaches the caller.
            NotificationDM.GetAll((voList, isNew) =>
            {
                // enableTransition is given to every item, so all notifications in one call share
                // the same setting.
                callback.SafeInvoke(voList.Select(vo => new NotificationInfo(vo, enableTransition)).ToList());
            }, false);
        }
    }
}
