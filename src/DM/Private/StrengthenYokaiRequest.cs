/*
 * Builds the authenticated unit/strengthen_yokai call from a base card id and the feed card ids,
 * in the same shape as the student strengthen request.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class StrengthenYokaiRequest : ApiRequestData
    {
        public StrengthenYokaiRequest(long base_card_id, long[] feed_ids)
        {
            n = true;
            this.base_card_id = base_card_id;
            this.feed_ids = feed_ids;
        }

        public override string Path => "unit/strengthen_yokai";

        public override bool IsRequireAuth => true;

        [SerializeField] private long base_card_id;

        /// <summary>
        /// The array is stored by reference, with no check for null, empty or repeated ids.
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
