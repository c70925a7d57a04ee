/*
 * Builds the authenticated unit/limit_break_student call from a base card id and the ids of the
 * feed cards, all held as longs.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class LimitBreakStudentRequest : ApiRequestData
    {
        public LimitBreakStudentRequest(long base_card_id, long[] feed_ids)
        {
            n = true;
            this.base_card_id = base_card_id;
            this.feed_ids = feed_ids;
        }

        public override string Path => "unit/limit_break_student";

        public override bool IsRequireAuth => true;

        [SerializeField] private long base_card_id;

        /// <summary>
        /// The array is stored by reference, so changing the caller's array afterwards changes this
        /// request's contents.
        /// </summary>
        [SerializeField] private long[] feed_ids;


        public long BaseCardId
        {
            get => base_card_id;
            set => base_card_id = value;
        }

        public long[] FeedIds
        {
            get => feed_ids;
            set => feed_ids = value;
        }
    }
}
