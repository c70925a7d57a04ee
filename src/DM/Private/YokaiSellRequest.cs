/*
 * Builds the authenticated unit/yokai_sell call from the ids of the yokai to sell, in the same
 * shape as the student sell request.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class YokaiSellRequest : ApiRequestData
    {
        public YokaiSellRequest(long[] yokai_ids)
        {
            n = true;
            this.yokai_ids = yokai_ids;
        }

        public override string Path => "unit/yokai_sell";

        public override bool IsRequireAuth => true;

        /// <summary>
        /// Kept by reference as passed in, with no check for null or empty.
        /// </summary>
        [SerializeField] private long[] yokai_ids;


        public long[] YokaiIds
        {
            get => yokai_ids;
            set => yokai_ids = value;
        }
    }
}
