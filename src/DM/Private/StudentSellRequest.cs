/*
 * Builds the authenticated unit/student_sell call. Its only payload is the array of student ids.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class StudentSellRequest : ApiRequestData
    {
        public StudentSellRequest(long[] student_ids)
        {
            n = true;
            this.student_ids = student_ids;
        }

        public override string Path => "unit/student_sell";

        public override bool IsRequireAuth => true;

        /// <summary>
        /// An empty array is stored as given; nothing here rejects it.
        /// </summary>
        [SerializeField] private long[] student_ids;


        public long[] StudentIds
        {
            get => student_ids;
            set => student_ids = value;
        }
    }
}
