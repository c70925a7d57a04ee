/*
 * Saved state of one enemy in the current wave: its position index, current HP, and active buffs
 * and debuffs. BattleSaveData keeps an array of these. The Buffs getter nulls any buff entry that
 * is null or lacks the present flag, then returns the same array.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘敵ステータスデータ
    /// </summary>
    [Serializable]
    public class BattleEnemyStatusData : ApiParamBase
    {
        [SerializeField]
        private int index;
        [SerializeField]
        private int hp;
        [SerializeField]
        private BattleBuffData[] buffs;

        public BattleEnemyStatusData(int index, int hp, BattleBuffData[] buffs)
        {

            ThisIsNotNull = true;
        
            // A position within the enemy wave, not an ID; nothing here checks it against the wave
            // size.
            this.index = index;
            this.hp = hp;
            this.buffs = buffs;
        }
        
    
        /// <summary>
        /// 敵WAVE(SP)内のインデックス
        /// </summary>
         public int Index
        {
            get { return index; }
            set { index = value; }
        }
    
        /// <summary>
        /// 現在HP
        /// </summary>
         public int Hp
        {
            get { return hp; }
            set { hp = value; }
        }
    
        /// <summary>
        /// 付与されているバフ・デバフ
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public BattleBuffData[] Buffs
        {
            get {

                // Requires buffs to be non-null; an empty array passes through unchanged, and
                // nulled slots keep their positions.
                for (int i = 0; i < buffs.Length; i++)
                {
                    if (buffs[i] == null || !buffs[i].ThisIsNotNull)
                    {
                        buffs[i] = null;
                    }
                }

                return buffs;

                    }
            
            set { buffs = value; }
        }
     }
}
