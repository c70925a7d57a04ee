/*
 * Saved state of one student card in battle: card ID, current HP, yokai gauge, active buffs and
 * debuffs, and intimacy gained during the battle. BattleSaveData uses it for both Formation and
 * StudentStatus. Its Buffs getter nulls invalid entries in place and returns the same array.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘生徒ステータスデータ
    /// </summary>
    [Serializable]
    public class BattleStudentStatusData : ApiParamBase
    {
        [SerializeField]
        private long id;
        [SerializeField]
        private int hp;
        [SerializeField]
        private int sp;
        [SerializeField]
        private BattleBuffData[] buffs;
        /// <summary>
        /// An increment rather than a total; this class never adds it to anything.
        /// </summary>
        [SerializeField]
        private int additional_intimacy;

        public BattleStudentStatusData(long id, int hp, int sp, BattleBuffData[] buffs, int additional_intimacy)
        {

            ThisIsNotNull = true;
        
            this.id = id;
            this.hp = hp;
            this.sp = sp;
            this.buffs = buffs;
            this.additional_intimacy = additional_intimacy;
        }
        
    
        /// <summary>
        /// 生徒カードのID
        /// </summary>
         public long Id
        {
            get { return id; }
            set { id = value; }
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
        /// 妖怪ゲージ
        /// </summary>
         public int Sp
        {
            get { return sp; }
            set { sp = value; }
        }
    
        /// <summary>
        /// 付与されているバフ・デバフ
        /// 注意："ThisIsNotNull"がtrueのものだけ返却します
        /// </summary>
         public BattleBuffData[] Buffs
        {
            get {

                // Requires buffs to be non-null. For [b1, b2] where b1 is null, the result is the
                // same array holding [null, b2]; the order, and so any index a caller keeps, is
                // unchanged.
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
    
        /// <summary>
        /// 仲良し度の追加分
        /// </summary>
         public int AdditionalIntimacy
        {
            get { return additional_intimacy; }
            set { additional_intimacy = value; }
        }
     }
}
