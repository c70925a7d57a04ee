/*
 * Holds the outcome of a luck event: a gain flag, plus the affected students and their repair
 * amounts. These are read from and written to a BattleCommandResult.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// 運がよいイベントの結果
    /// </summary>
    public class BCRLuckVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.Luck;
            }
        }

        /// <summary>
        /// The only flag this type carries. It uses the record's third boolean slot, while the
        /// critical and hit slots stay false.
        /// </summary>
        public bool IsGain { get; private set; }
        public List<long> TargetStudentIds { get; private set; }
        public List<int> Repairs { get; private set; }

        public BCRLuckVO(bool isGain, List<long> targetStudentIds, List<int> repairs)
        {
            IsGain = isGain;
            TargetStudentIds = targetStudentIds;
            Repairs = repairs;
        }

        /// <summary>
        /// Copies the two arrays with ToList, so a null array in the record throws.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            return new BCRLuckVO(
                    res.IsGain,
                    res.TargetStudentIds.ToList(),
                    res.Repairs.ToList()
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // Students and repairs go in their usual slots, and IsGain goes into the gain slot
            // that Create reads back.
            return new BattleCommandResult(
                ResultType,
                0,
                0,
                TargetStudentIds.ToArray(),
                null,
                0,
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
                IsGain,
                0
            );
        }
    }
}
