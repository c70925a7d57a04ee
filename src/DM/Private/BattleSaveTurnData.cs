/*
 * One turn of the battle history kept in BattleSaveData.History: the turn number, the yokai cards
 * drawn at the start of the turn, and the command sets executed during it. Both array getters null
 * out entries that are null or lack the present flag, in place, and return the stored array.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘セーブのターンデータ
    /// </summary>
    [Serializable]
    public class BattleSaveTurnData : ApiParamBase
    {
        /// <summary>
        /// Stored as given; nothing here checks that it matches this element's position in History.
        /// </summary>
        [SerializeField]
        private int turn;
        [SerializeField]
        private EjectedYokaiCardData[] ejected_yokai_cards;
        [SerializeField]
        private BattleSaveCommandSet[] command_sets;

        public BattleSaveTurnData(int turn, EjectedYokaiCardData[] ejected_yokai_cards, BattleSaveCommandSet[] command_sets)
        {

            ThisIsNotNull = true;
        
            this.turn = turn;
            this.ejected_yokai_cards = ejected_yokai_cards;
            this.command_sets = command_sets;
        }
        
    
        /// <summary>
        /// ターン
        /// </summary>
         public int Turn
        {
            get { return turn; }
            set { turn = value; }
        }
    
        /// <summary>
        /// ターン開始時の妖怪データ一覧
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public EjectedYokaiCardData[] EjectedYokaiCards
        {
            get {

                // Requires a non-null array; an empty one returns unchanged.
                for (int i = 0; i < ejected_yokai_cards.Length; i++)
                {
                    if (ejected_yokai_cards[i] == null || !ejected_yokai_cards[i].ThisIsNotNull)
                    {
                        ejected_yokai_cards[i] = null;
                    }
                }

                return ejected_yokai_cards;

                    }
            
            set { ejected_yokai_cards = value; }
        }
    
        /// <summary>
        /// 戦闘セーブ用コマンドセット
        /// </summary>
         public BattleSaveCommandSet[] CommandSets
        {
            // The summary has no note, yet the filtering matches EjectedYokaiCards. Each surviving
            // set may still return a null Command from its own getter.
            get {

                for (int i = 0; i < command_sets.Length; i++)
                {
                    if (command_sets[i] == null || !command_sets[i].ThisIsNotNull)
                    {
                        command_sets[i] = null;
                    }
                }

                return command_sets;

                    }
            
            set { command_sets = value; }
        }
     }
}
