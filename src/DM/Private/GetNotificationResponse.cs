/*
 * Holds the notification/get reply as two arrays: notifications and home banners. The constructor
 * stores both as given. Each getter scrubs its array in place before returning it, so callers find
 * null wherever an entry is null or reports ThisIsNotNull false.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class GetNotificationResponse : ApiResponseData
    {
        [SerializeField]
        Notification[] notifications;

        [SerializeField]
        HomeBanner[] home_banners;
        /// <summary>
        /// Constructor
        /// </summary>
        public GetNotificationResponse(Notification[] notifications, HomeBanner[] home_banners)
        {
            n = true;
            this.notifications = notifications;
            this.home_banners = home_banners;
        }
        /// <summary>
        /// notifications
        /// </summary>
        public Notification[] Notifications
        {
            get {
                // The loop writes into the stored array itself, so the cleared slots persist for
                // later reads. The field must not be null, since reading Length on null throws
                // NullReferenceException. For example, {a, b} where b.ThisIsNotNull is false comes
                // back as {a, null}.
                for (var i = 0; i < notifications.Length; i++)
                {
                    if(notifications[i] == null || ! notifications[i].ThisIsNotNull)
                        notifications[i] = null;
                }
                return notifications;
            }
            set { this.notifications = value;}
        }
        /// <summary>
        /// home_banners
        /// </summary>
        public HomeBanner[] HomeBanners
        {
            get {
                for (var i = 0; i < home_banners.Length; i++)
                {
                    if(home_banners[i] == null || ! home_banners[i].ThisIsNotNull)
                        home_banners[i] = null;
                }
                return home_banners;
            }
            set { this.home_banners = value;}
        }
    }
}
