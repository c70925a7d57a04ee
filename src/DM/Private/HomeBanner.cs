/*
 * Holds the data for one home banner: ordering, asset, a display condition with a string
 * parameter, an active period and a nested Notification. The constructor copies its eight
 * arguments into serialized fields. Each property reads or replaces one field, and only
 * Notification filters its value through ThisIsNotNull. GetNotificationResponse carries an array
 * of these in HomeBanners.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class HomeBanner : ApiParamBase
    {
        /// <summary>
        /// id
        /// </summary>
        [SerializeField]
        private int id;
        /// <summary>
        /// order_index
        /// </summary>
        [SerializeField]
        private int order_index;
        /// <summary>
        /// asset_path
        /// </summary>
        [SerializeField]
        private string asset_path;
        /// <summary>
        /// notification
        /// </summary>
        [SerializeField]
        private Notification notification;
        /// <summary>
        /// condition_type
        /// </summary>
        [SerializeField]
        private HomeBannerConditionType condition_type;
        /// <summary>
        /// condition_param
        /// </summary>
        [SerializeField]
        private string condition_param;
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
        public HomeBanner(int id, int order_index, string asset_path, Notification notification, HomeBannerConditionType condition_type, string condition_param, long start_at, long end_at)
        {
            // n is set before any field is assigned, as in every constructor across these types.
            n = true;
            this.id = id;
            this.order_index = order_index;
            this.asset_path = asset_path;
            // The Notification reference is stored as passed and no copy is made. Later changes to
            // that object show through this banner.
            this.notification = notification;
            this.condition_type = condition_type;
            this.condition_param = condition_param;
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
        /// order_index
        /// </summary>
        public int OrderIndex
        {
            // OrderIndex is only stored; nothing in this class sorts banners by it.
            get { return order_index;}
            set { this.order_index = value;}
        }
        /// <summary>
        /// asset_path
        /// </summary>
        public string AssetPath
        {
            get { return asset_path;}
            set { this.asset_path = value;}
        }
        /// <summary>
        /// notification
        /// </summary>
        public Notification Notification
        {
            // The field must hold an object here, because ThisIsNotNull is read on it with no null
            // test. An object reporting false is returned as null, while the field still keeps it.
            get { return notification.ThisIsNotNull ? notification : null; }
            set { this.notification = value;}
        }
        /// <summary>
        /// condition_type
        /// </summary>
        public HomeBannerConditionType ConditionType
        {
            get { return condition_type;}
            set { this.condition_type = value;}
        }
        /// <summary>
        /// condition_param
        /// </summary>
        public string ConditionParam
        {
            get { return condition_param;}
            set { this.condition_param = value;}
        }
        /// <summary>
        /// start_at
        /// </summary>
        public long StartAt
        {
            // StartAt and EndAt are raw longs kept as given. Nothing here compares them or checks
            // that the start comes before the end.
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
