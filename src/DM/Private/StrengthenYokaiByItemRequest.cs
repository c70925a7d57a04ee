/*
 * Builds the authenticated unit/strengthen_yokai_by_item call. It has the same three fields as the
 * student item request: card id, item id and item amount.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class StrengthenYokaiByItemRequest : ApiRequestData
    {
        public StrengthenYokaiByItemRequest(long base_card_id, int item_m_id, int item_amount)
        {
            n = true;
            this.base_card_id = base_card_id;
            this.item_m_id = item_m_id;
            this.item_amount = item_amount;
        }

        public override string Path => "unit/strengthen_yokai_by_item";

        public override bool IsRequireAuth => true;

        [SerializeField] private long base_card_id;

        /// <summary>
        /// item_m_id and item_amount are both ints and sit next to each other in the constructor,
        /// so callers must keep the argument order right.
        /// </summary>
        [SerializeField] private int item_m_id;

        [SerializeField] private int item_amount;


        public long BaseCardId
        {
            get => base_card_id;
            set => base_card_id = value;
        }

        public int ItemMId
        {
            get => item_m_id;
            set => item_m_id = value;
        }

        public int ItemAmount
        {
            get => item_amount;
            set => item_amount = value;
        }
    }
}
