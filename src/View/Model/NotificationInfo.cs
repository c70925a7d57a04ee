/*
 * Maps a NotificationVO into list-row data: title, body, type label key, an optional banner and
 * the start date.
 */
using Product.DM;

namespace Product.View.Model
{
    public class NotificationInfo
    {
        public NotificationInfo(NotificationVO vo, bool enableTransition = true)
        {
            Title = vo.Title;
            Description = vo.Description;
            IsImportant = vo.Type == NotificationType.Important;
            switch (vo.Type)
            {
                case NotificationType.Important:
                    // TypeNameKey holds a localization key, not the localized text.
                    TypeNameKey = "UI_TITLE_NOTIFICATION_IMPORTANT";
                    break;
                case NotificationType.Event:
                    TypeNameKey = "UI_TITLE_NOTIFICATION_EVENT";
                    break;
                case NotificationType.Update:
                    TypeNameKey = "UI_TITLE_NOTIFICATION_UPDATE";
                    break;
                default:
                    // Types other than important, event and update throw.
                    throw new System.Exception("Invalid Type !!");
            }
            // No banner is built for an empty or null asset path; passing enableTransition false
            // keeps the banner but forces its transition to None.
            BannerInfo = string.IsNullOrEmpty(vo.BannerAssetPath) ? null : new BannerInfo(vo.BannerAssetPath, enableTransition ? vo.TransitionType : BannerTransitionType.None, vo.TransitionEndAt);
            // The date comes from StartAt, not from a creation time.
            Date = TimeUtil.ConvertToNotificationListViewDate(vo.StartAt);
        }

        public string Title { get; private set; }

        public string Description { get; private set; }

        public bool IsImportant { get; private set; }

        public string TypeNameKey { get; private set; }

        public BannerInfo BannerInfo { get; private set; }

        public string Date { get; private set; }
    }
}
