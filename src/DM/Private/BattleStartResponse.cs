/*
 * Response to starting a battle: the initial save data, and the item consumed by certain sortie
 * types. Both getters return null for a non-null object whose present flag is false.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘開始 レスポンスデータ
    /// </summary>
    [Serializable]
    public class BattleStartResponse : ApiResponseData
    {
        [SerializeField]
        private BattleSaveData battle_save_data;
        [SerializeField]
        private UserItem updated_item;

        public BattleStartResponse(BattleSaveData battle_save_data, UserItem updated_item)
        {

            ThisIsNotNull = true;
        
            this.battle_save_data = battle_save_data;
            this.updated_item = updated_item;
        }
        
    
        /// <summary>
        /// 戦闘セーブデータ
        /// </summary>
         public BattleSaveData BattleSaveData
        {
            get { return battle_save_data.ThisIsNotNull ? battle_save_data : null; }
            set { battle_save_data = value; }
        }
    
        /// <summary>
        /// 顔見せ出撃/買収出撃の場合に消費するアイテム
        /// </summary>
         public UserItem UpdatedItem
        {
            // Requires a non-null field; callers must treat a null return as having no consumed
            // item to apply.
            get { return updated_item.ThisIsNotNull ? updated_item : null; }
            set { updated_item = value; }
        }
     }
}
