/*
 * Holds a healing yokai skill result. Create looks up the yokai card by the record's card ID in
 * the global DataStore and wraps it in a MyYokaiCardVO, along with the healed students and
 * amounts. Only the card's Id is serialized. Reading the record back therefore depends on
 * DataStore.Instance.CharacterData.Yokais holding that card at that moment.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// 回復の妖術発動時の結果
    /// </summary>
    public class BCRPreYokaiSkillVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.PreYokaiSkill;
            }
        }

        public MyYokaiCardVO YokaiCardVO { get; private set; }
        public List<long> TargetStudentIds { get; private set; } // 回復対象になったメンバーのID
        public List<int> Repairs { get; private set; } // 回復対象になったメンバーの回復量（回復対象になったメンバーと同じindexで指定）

        public BCRPreYokaiSkillVO(MyYokaiCardVO yokaiCardVO, List<long> targetStudentIds, List<int> repairs)
        {
            this.YokaiCardVO = yokaiCardVO;
            TargetStudentIds = targetStudentIds;
            Repairs = repairs;
        }

        /// <summary>
        /// The DataStore lookup runs on every call, and each call builds a new MyYokaiCardVO
        /// instead of sharing one.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            return new BCRPreYokaiSkillVO(
                    new MyYokaiCardVO(DataStore.Instance.CharacterData.Yokais[res.YokaiCardId]),
                    res.TargetStudentIds.ToList(),
                    res.Repairs.ToList()
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // The card ID goes in the slot that Create reads as YokaiCardId. This makes the pair a
            // round trip as long as the store still holds that card.
            return new BattleCommandResult(
                ResultType,
                0,
                0,
                TargetStudentIds.ToArray(),
                null,
                YokaiCardVO.Id,
                null,
                BattleYokaiAttackType.Power,
                0,
                null,
                null,
                null,
                Repairs.ToArray(),
                 BattleBuffType.Hp,
                false,
                false,
                false,
                0
            );
        }
    }
}
