/*
 * A blue popup that shows a title, a description and an optional banner. Three public constructors
 * turn help, notification and information models into those three values. Only the notification
 * model supplies a banner. The NotificationParts gets the popup's Close method so that it can
 * close itself, and it is cleared before the base parts are disposed.
 */
using UnityEngine;

namespace Product.View.Parts
{
    public class NotificationContent : PopupContentBase
    {
        /// <summary>
        /// Returned as TitleKey. The notification constructor stores notificationInfo.Title here,
        /// while the help and information constructors store a TitleKey.
        /// </summary>
        private readonly string titleKey;
        private readonly string description;
        private readonly Model.BannerInfo bannerInfo;

        private NotificationParts notificationParts;

        /// <summary>
        /// Help entries have no banner, so null is passed for bannerInfo.
        /// </summary>
        public NotificationContent(Model.HelpInfo helpInfo)
            : this(helpInfo.TitleKey, helpInfo.Description, null)
        {
        }

        /// <summary>
        /// The only constructor that forwards a banner.
        /// </summary>
        public NotificationContent(Model.NotificationInfo notificationInfo)
            : this(notificationInfo.Title, notificationInfo.Description, notificationInfo.BannerInfo)
        {
        }

        public NotificationContent(Model.InformationInfo informationInfo)
            : this(informationInfo.TitleKey, informationInfo.Description, null)
        {
        }

        private NotificationContent(string title, string description, Model.BannerInfo bannerInfo)
        {
            this.titleKey = title;
            this.description = description;
            this.bannerInfo = bannerInfo;
        }

        public override string ContentPath { get { return "Parts/Notification/NotificationParts"; } }
        public override float ParentWidth { get { return 500.0f; } }
        public override Vector2 Size { get { return new Vector2(500f, 568f); } }
        public override RectOffset Padding { get { return new RectOffset(0, 0, 20, 72); } }

        public override PopupContentColor Color { get { return PopupContentColor.Blue; } }
        public override string TitleKey { get { return titleKey; } }

        public override void Initialize(BasePopupParts parts)
        {
            base.Initialize(parts);

            notificationParts = contentObj.GetComponent<NotificationParts>();
            // parts.Close is passed so that controls inside NotificationParts can close the popup.
            notificationParts.Initialize(description, bannerInfo, parts.Close);
            contentBaseParts.UpdateView();
        }

        public override void OnClosed()
        {
            // The notification parts are cleared first, while the base parts that contain them
            // have not yet been disposed.
            notificationParts.Clear();

            base.OnClosed();
        }
    }
}
