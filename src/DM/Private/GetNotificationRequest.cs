/*
 * Builds the body of the notification/get request from a notification id and a banner flag. The
 * constructor sets n and fills the two serialized fields. Path supplies the endpoint, and the two
 * properties read and replace those fields directly. Unity serialization writes the private field
 * names, so renaming a field changes the written key.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class GetNotificationRequest : ApiRequestData
    {
        /// <summary>
        /// notification_id
        /// </summary>
        [SerializeField]
        private int notification_id;
        /// <summary>
        /// is_required_banner
        /// </summary>
        [SerializeField]
        private bool is_required_banner;
        /// <summary>
        /// Constructor
        /// </summary>
        public GetNotificationRequest(int notification_id, bool is_required_banner)
        {
            n = true;
            this.notification_id = notification_id;
            this.is_required_banner = is_required_banner;
        }
        /// <summary>
        /// リクエストする先のPath。
        /// </summary>
        public override string Path
        {
            // There is no IsRequireAuth override here, so ApiRequestData's own value applies. The
            // other requests in this set all return true.
            get { return "notification/get"; }
        }
        /// <summary>
        /// notification_id
        /// </summary>
        public int NotificationId
        {
            get { return notification_id;}
            set { this.notification_id = value;}
        }
        /// <summary>
        /// is_required_banner
        /// </summary>
        public bool IsRequiredBanner
        {
            get { return is_required_banner;}
            set { this.is_required_banner = value;}
        }
    }
}
