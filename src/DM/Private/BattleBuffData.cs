/*
 * Holds one buff or debuff on a battle participant: its type, an effect value and the turns left.
 * The class only stores values. Arrays of it sit in the student and enemy status classes, whose
 * Buffs getters null out entries that lack the present flag.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
    /// <summary>
    /// 戦闘バフデータ
    /// </summary>
    [Serializable]
    public class BattleBuffData : ApiParamBase
    {
        [SerializeField]
        private BattleBuffType battle_buff_type;
        [SerializeField]
        private int effect_value;
        /// <summary>
        /// Stored as given; nothing here decrements it or rejects zero or negative counts.
        /// </summary>
        [SerializeField]
        private int remaining_turn;

        public BattleBuffData(BattleBuffType battle_buff_type, int effect_value, int remaining_turn)
        {

            ThisIsNotNull = true;
        
            this.battle_buff_type = battle_buff_type;
            this.effect_value = effect_value;
            this.remaining_turn = remaining_turn;
        }
        
    
        /// <summary>
        /// 戦闘バフの種類
        /// </summary>
         public BattleBuffType BattleBuffType
        {
            get { return battle_buff_type; }
            set { battle_buff_type = value; }
        }
    
        /// <summary>
        /// バフ効果値
        /// </summary>
         public int EffectValue
        {
            get { return effect_value; }
            set { effect_value = value; }
        }

        /// <summary>
        /// 残りターン
        /// </summary>
         public int RemainingTurn
        {
            get { return remaining_turn; }
            set { remaining_turn = value; }
        }
     }
}
