/*
 * Describes one present-box entry: identifiers, the item_m_id and amount, a reason code with two
 * related ids, a description, a creation time and an optional receive time. Most fields are plain
 * serialized values. received_at is held in a Long object so that it can be absent. The
 * constructor wraps the long? argument, and ReceivedAt unwraps it, yielding null when the object
 * is null or reports ThisIsNotNull false.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class PresentItem : ApiParamBase
    {
        /// <summary>
        /// id
        /// </summary>
        [SerializeField]
        private long id;
        /// <summary>
        /// item_m_id
        /// </summary>
        [SerializeField]
        private int item_m_id;
        /// <summary>
        /// amount
        /// </summary>
        [SerializeField]
        private int amount;
        /// <summary>
        /// reason
        /// </summary>
        [SerializeField]
        private int reason;
        /// <summary>
        /// reason_id
        /// </summary>
        [SerializeField]
        private long reason_id;
        /// <summary>
        /// reason_sub_id
        /// </summary>
        [SerializeField]
        private long reason_sub_id;
        /// <summary>
        /// description
        /// </summary>
        [SerializeField]
        private string description;
        /// <summary>
        /// created_at
        /// </summary>
        [SerializeField]
        private long created_at;
        /// <summary>
        /// received_at
        /// </summary>
        [SerializeField]
        private Long received_at;
        /// <summary>
        /// Constructor
        /// </summary>
        public PresentItem(long id, int item_m_id, int amount, int reason, long reason_id, long reason_sub_id, string description, long created_at, long? received_at)
        {
            n = true;
            this.id = id;
            this.item_m_id = item_m_id;
            this.amount = amount;
            this.reason = reason;
            this.reason_id = reason_id;
            this.reason_sub_id = reason_sub_id;
            this.description = description;
            this.created_at = created_at;
            // A new Long is built even when the argument is null, so after construction the field
            // refers to an object whatever value was passed.
            this.received_at = new Long(received_at);
        }
        /// <summary>
        /// id
        /// </summary>
        public long Id
        {
            get { return id;}
            set { this.id = value;}
        }
        /// <summary>
        /// item_m_id
        /// </summary>
        public int ItemMId
        {
            get { return item_m_id;}
            set { this.item_m_id = value;}
        }
        /// <summary>
        /// amount
        /// </summary>
        public int Amount
        {
            get { return amount;}
            set { this.amount = value;}
        }
        /// <summary>
        /// reason
        /// </summary>
        public int Reason
        {
            get { return reason;}
            set { this.reason = value;}
        }
        /// <summary>
        /// reason_id
        /// </summary>
        public long ReasonId
        {
            get { return reason_id;}
            set { this.reason_id = value;}
        }
        /// <summary>
        /// reason_sub_id
        /// </summary>
        public long ReasonSubId
        {
            get { return reason_sub_id;}
            set { this.reason_sub_id = value;}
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
        /// created_at
        /// </summary>
        public long CreatedAt
        {
            get { return created_at;}
            set { this.created_at = value;}
        }
        /// <summary>
        /// received_at
        /// </summary>
        public long? ReceivedAt
        {
            // Tests null first, then ThisIsNotNull, and only then reads Value. For example, an
            // object reporting ThisIsNotNull false gives null, while one reporting true with Value
            // 5 gives 5.
            get { return received_at == null || !received_at.ThisIsNotNull ? default(long?) : (long?)received_at.Value; }
            // Setting the property, even to null, creates a fresh Long just as the constructor
            // does. The previous object is replaced, not updated.
            set { this.received_at = new Long(value);}
        }
    }
}
