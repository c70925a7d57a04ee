/*
 * Tracks one buff or debuff: its type, raw effect value and remaining turns. It can be built from
 * an enemy act, a quest skill effect or explicit values. The effect counts only while turns
 * remain, and the turn count may only step down by one at a time.
 */
using Product.DM.Private;
using System;

namespace Product.DM
{
    /// <summary>
    /// バフ・デバフ情報
    /// </summary>
    public class BattleBuffVO
    {
        private int effectValue;
        private int remainingTurn;

        /// <summary>
        /// Only the OffenseBuff and DefenceBuff categories map to a buff type. Any other category
        /// throws.
        /// </summary>
        public BattleBuffVO(EnemyActMaster actMaster)
        {
            switch (actMaster.Category)
            {
                case EnemyActCategory.OffenseBuff:
                    BuffType = BattleBuffType.Offense;
                    break;
                case EnemyActCategory.DefenceBuff:
                    BuffType = BattleBuffType.Defence;
                    break;
                default:
                    throw new Exception(string.Format("BattleBuffVO.BattleBuffVO: invalid args. actMaster.Category:{0}", actMaster.Category));
            }

            effectValue = actMaster.EffectValue;
            remainingTurn = actMaster.EffectTurn;
        }

        /// <summary>
        /// The turn count comes from the caller, not from the skill effect.
        /// </summary>
        public BattleBuffVO(QuestSkillEffectVO skillEffectVO, int turn)
        {
            BuffType = skillEffectVO.EffectType.ToBattleBuffType();
            effectValue = skillEffectVO.EffectValue;
            remainingTurn = turn;
        }

        public BattleBuffVO(BattleBuffType buffType, int effectValue, int remainingTurn)
        {
            BuffType = buffType;
            this.effectValue = effectValue;
            this.remainingTurn = remainingTurn;
        }

        public BattleBuffType BuffType { get; private set; }

        /// <summary>
        /// バフ・デバフ値 残りターン数が0以下の場合は0を返す
        /// </summary>
        public int EffectValue
        {
            get
            {
                // Example: a value of 20 with 1 turn left reads 20. After RemainingTurn is set to
                // 0, it reads 0.
                return (0 < RemainingTurn) ? effectValue : 0;
            }
        }

        public bool IsBuff
        {
            get
            {
                // Uses the turn-gated EffectValue, so an expired buff is judged on 0 and not on
                // its stored value.
                return BattleQuestDM.CalcIsBuff(EffectValue);
            }
        }

        public int RemainingTurn
        {
            get
            {
                return remainingTurn;
            }
            // Example: from 3, only 2 is accepted, and setting 1 or 3 throws. At 0 every set
            // throws, because the only allowed step, -1, is negative.
            set
            {
                // ターンのチェック値は現在値のデクリメントの値のみ
                if ((value < 0) || (remainingTurn - 1 != value))
                {
                    throw new Exception(string.Format("BattleBuffVO.RemainingTurn: next value error. current:{0}, next:{1}", remainingTurn, value));
                }

                remainingTurn = value;
            }
        }

        public BattleBuffData ToSerializableObject()
        {
            // Writes the raw effectValue rather than the EffectValue property, so an expired buff
            // keeps its value in the serialized data.
            return new BattleBuffData(BuffType, effectValue, remainingTurn);
        }
    }
}
