/*
 * Builds the authenticated unit/evolve_student call. Its only payload is the id of the card to act
 * on, held as a long.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class EvolveStudentRequest : ApiRequestData
    {
        public EvolveStudentRequest(long base_card_id)
        {
            n = true;
            this.base_card_id = base_card_id;
        }

        public override string Path => "unit/evolve_student";

        public override bool IsRequireAuth => true;

        [SerializeField] private long base_card_id;


        public long BaseCardId
        {
            get => base_card_id;
            set => base_card_id = value;
        }
    }
}
