/*
 * Request that abandons a battle, sent to battle_quest/give_up with authentication and carrying
 * the full battle save data.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘を諦めて撤退 リクエストデータ
    /// </summary>
    [Serializable]
    public class BattleGiveUpRequest : ApiRequestData
    {
        [SerializeField]
        private BattleSaveData battle_save_data;

        public BattleGiveUpRequest(BattleSaveData battle_save_data)
        {

            ThisIsNotNull = true;
        
            // Stored by reference, so later edits to the snapshot are visible through this
            // request.
            this.battle_save_data = battle_save_data;
        }
        
        public override string Path
        {
            get { return "battle_quest/give_up"; }
        }

        public override bool IsRequireAuth
        {
            get { return true; }
        }

        /// <summary>
        /// 戦闘セーブデータ
        /// </summary>
         public BattleSaveData BattleSaveData
        {
            // Requires a non-null field; save data whose present flag is false reads as null.
            get { return battle_save_data.ThisIsNotNull ? battle_save_data : null; }
            set { battle_save_data = value; }
        }
     }
}
