/*
 * Request that starts a quest battle at battle_quest/start with authentication, naming the quest
 * master ID and the deck to use. It carries only plain values, so neither getter filters anything.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘開始 リクエストデータ
    /// </summary>
    [Serializable]
    public class BattleStartRequest : ApiRequestData
    {
        [SerializeField]
        private int quest_m_id;
        /// <summary>
        /// Same meaning as BattleSaveData.DeckIndex; no range check is done here.
        /// </summary>
        [SerializeField]
        private int deck_index;

        public BattleStartRequest(int quest_m_id, int deck_index)
        {

            ThisIsNotNull = true;
        
            this.quest_m_id = quest_m_id;
            this.deck_index = deck_index;
        }
        
        public override string Path
        {
            get { return "battle_quest/start"; }
        }

        public override bool IsRequireAuth
        {
            get { return true; }
        }


        /// <summary>
        /// 挑戦対象のクエストのマスターID
        /// </summary>
         public int QuestMId
        {
            get { return quest_m_id; }
            set { quest_m_id = value; }
        }
    
        /// <summary>
        /// 使用するデッキのインデックス
        /// </summary>
         public int DeckIndex
        {
            get { return deck_index; }
            set { deck_index = value; }
        }
     }
}
