/*
 * Record of one yokai card drawn in battle: its card ID, whether it performs a normal or special
 * attack, and an intimacy value. It appears in BattleSaveData.EjectOrder and
 * BattleSaveTurnData.EjectedYokaiCards, whose getters null out entries that lack the present flag.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘で排出された妖怪カードの情報
    /// </summary>
    [Serializable]
    public class EjectedYokaiCardData : ApiParamBase
    {
        [SerializeField]
        private long yokai_card_id;
        [SerializeField]
        private BattleYokaiAttackType yokai_attack_type;
        /// <summary>
        /// Carried through unchanged; nothing in this class reads it or derives anything from it.
        /// </summary>
        [SerializeField]
        private int intimacy;

        public EjectedYokaiCardData(long yokai_card_id, BattleYokaiAttackType yokai_attack_type, int intimacy)
        {

            ThisIsNotNull = true;
        
            this.yokai_card_id = yokai_card_id;
            this.yokai_attack_type = yokai_attack_type;
            this.intimacy = intimacy;
        }
        
    
        /// <summary>
        /// 妖怪カードのID
        /// </summary>
         public long YokaiCardId
        {
            get { return yokai_card_id; }
            set { yokai_card_id = value; }
        }
    
        /// <summary>
        /// 妖怪攻撃の種類
        /// </summary>
         public BattleYokaiAttackType YokaiAttackType
        {
            get { return yokai_attack_type; }
            set { yokai_attack_type = value; }
        }
    
        /// <summary>
        /// 用途不明この値を使用して処理はしません
        /// </summary>
         public int Intimacy
        {
            get { return intimacy; }
            set { intimacy = value; }
        }
     }
}
