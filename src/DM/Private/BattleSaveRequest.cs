/*
 * Request that saves battle progress to battle_quest/save with authentication, wrapping one
 * BattleSaveData snapshot.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘セーブ リクエストデータ
    /// </summary>
    [Serializable]
    public class BattleSaveRequest : ApiRequestData
    {
        [SerializeField]
        private BattleSaveData battle_save_data;

        public BattleSaveRequest(BattleSaveData battle_save_data)
        {

            ThisIsNotNull = true;
        
            this.battle_save_data = battle_save_data;
        }
        
        public override string Path
        {
            get { return "battle_quest/save"; }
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
