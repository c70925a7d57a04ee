/*
 * Holds the result of a yokai sale: the ids, one amount and a SellCardStatusType status. Its
 * fields match the student sell response one for one.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class YokaiSellResponse : ApiResponseData
    {
        public YokaiSellResponse(long[] yokai_ids, int amount, SellCardStatusType status)
        {
            n = true;
            this.yokai_ids = yokai_ids;
            this.amount = amount;
            this.status = status;
        }

        /// <summary>
        /// None of the getters filter or copy, so callers receive the stored array itself.
        /// </summary>
        [SerializeField] private long[] yokai_ids;

        [SerializeField] private int amount;

        [SerializeField] private SellCardStatusType status;


        public long[] YokaiIds
        {
            get => yokai_ids;
            set => yokai_ids = value;
        }

        public int Amount
        {
            get => amount;
            set => amount = value;
        }

        public SellCardStatusType Status
        {
            get => status;
            set => status = value;
        }
    }
}
