/*
 * Builds the authenticated unit/strengthen_student_skill call from the card, the skill to raise,
 * and the item and amount spent on it. The constructor takes them in that order, and each setter
 * can change its field later.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    [Serializable]
    public class StrengthenStudentSkillRequest : ApiRequestData
    {
        public StrengthenStudentSkillRequest(long base_card_id, int quest_skill_m_id, int item_m_id,
            int item_amount)
        {
            n = true;
            this.base_card_id = base_card_id;
            this.quest_skill_m_id = quest_skill_m_id;
            this.item_m_id = item_m_id;
            this.item_amount = item_amount;
        }

        public override string Path => "unit/strengthen_student_skill";

        public override bool IsRequireAuth => true;

        [SerializeField] private long base_card_id;

        /// <summary>
        /// quest_skill_m_id and item_m_id are both ints and sit next to each other in the
        /// constructor, so swapping them still compiles.
        /// </summary>
        [SerializeField] private int quest_skill_m_id;

        [SerializeField] private int item_m_id;

        /// <summary>
        /// The amount is stored as given, with no range check.
        /// </summary>
        [SerializeField] private int item_amount;


        public long BaseCardId
        {
            get => base_card_id;
            set => base_card_id = value;
        }

        public int QuestSkillMId
        {
            get => quest_skill_m_id;
            set => quest_skill_m_id = value;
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
