/*
 * Holds one notification's text, type, banner settings and active period as serialized fields. The
 * constructor copies its nine arguments in order, and each property is a direct read and write
 * with no checks. GetNotificationResponse returns arrays of these, and HomeBanner links to one
 * through its Notification property. Both turn instances reporting ThisIsNotNull false into null
 * for their callers.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class Notification : ApiParamBase
    {
        /// <summary>
        /// id
        /// </summary>
        [SerializeField]
        private int id;
        /// <summary>
        /// notification_type
        /// </summary>
        [SerializeField]
        private NotificationType notification_type;
        /// <summary>
        /// title
        /// </summary>
        [SerializeField]
        private string title;
        /// <summary>
        /// description
        /// </summary>
        [SerializeField]
        private string description;
        /// <summary>
        /// banner_asset_path
        /// </summary>
        [SerializeField]
        private string banner_asset_path;
        /// <summary>
        /// banner_transition_type
        /// </summary>
        [SerializeField]
        private BannerTransitionType banner_transition_type;
        /// <summary>
        /// banner_transition_end_at
        /// </summary>
        [SerializeField]
        private long banner_transition_end_at;
        /// <summary>
        /// start_at
        /// </summary>
        [SerializeField]
        private long start_at;
        /// <summary>
        /// end_at
        /// </summary>
        [SerializeField]
        private long end_at;
        /// <summary>
        /// Constructor
        /// </summary>
        public Notification(int id, NotificationType notification_type, string title, string description, string banner_asset_path, BannerTransitionType banner_transition_type, long banner_transition_end_at, long start_at, long end_at)
        {
            // Arguments map one-to-one onto fields in declaration order. Swapping two long
            // arguments, such as start_at and end_at, still compiles, so call sites must keep this
            // order.
            n = true;
            this.id = id;
            this.notification_type = notification_type;
            this.title = title;
            this.description = description;
            this.banner_asset_path = banner_asset_path;
            this.banner_transition_type = banner_transition_type;
            // Nothing here relates banner_transition_end_at to start_at or end_at; the three times
            // are stored independently.
            this.banner_transition_end_at = banner_transition_end_at;
            this.start_at = start_at;
            this.end_at = end_at;
        }
        /// <summary>
        /// id
        /// </summary>
        public int Id
        {
            get { return id;}
            set { this.id = value;}
        }
        /// <summary>
        /// notification_type
        /// </summary>
        public NotificationType NotificationType
        {
            get { return notification_type;}
            set { this.notification_type = value;}
        }
        /// <summary>
        /// title
        /// </summary>
        public string Title
        {
            // Title and Description are not checked, so they can be null or empty and are returned
            // exactly as stored.
            get { return title;}
            set { this.title = value;}
        }
        /// <summary>
        /// description
        /// </summary>
        public string Description
        {
            get { return description;}
            set { this.description = value;}
        }
        /// <summary>
        /// banner_asset_path
        /// </summary>
        public string BannerAssetPath
        {
            // The path string is kept as given; this class loads nothing from it.
            get { return banner_asset_path;}
            set { this.banner_asset_path = value;}
        }
        /// <summary>
        /// banner_transition_type
        /// </summary>
        public BannerTransitionType BannerTransitionType
        {
            // The transition type and its end time are separate fields, and setting one does not
            // update the other.
            get { return banner_transition_type;}
            set { this.banner_transition_type = value;}
        }
        /// <summary>
        /// banner_transition_end_at
        /// </summary>
        public long BannerTransitionEndAt
        {
            get { return banner_transition_end_at;}
            set { this.banner_transition_end_at = value;}
        }
        /// <summary>
        /// start_at
        /// </summary>
        public long StartAt
        {
            // StartAt and EndAt have no ordering check, so EndAt can be earlier than StartAt if it
            // was set that way.
            get { return start_at;}
            set { this.start_at = value;}
        }
        /// <summary>
        /// end_at
        /// </summary>
        public long EndAt
        {
            get { return end_at;}
            set { this.end_at = value;}
        }
    }
}
