/*
 * Holds the result of a student sale: the ids, an amount and a status. All three pass through
 * unchanged, and the getters do none of the null replacement found in responses that carry cards
 * or statistics.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class StudentSellResponse : ApiResponseData
    {
        public StudentSellResponse(long[] student_ids, int amount, SellCardStatusType status)
        {
            n = true;
            this.student_ids = student_ids;
            this.amount = amount;
            this.status = status;
        }

        [SerializeField] private long[] student_ids;

        /// <summary>
        /// amount is a single int for the whole result; the class does not derive it from the
        /// number of ids.
        /// </summary>
        [SerializeField] private int amount;

        [SerializeField] private SellCardStatusType status;


        public long[] StudentIds
        {
            get => student_ids;
            set => student_ids = value;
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
