/*
 * Holds the student IDs and repair amounts of a PreStudentAttack result. It copies them from a
 * BattleCommandResult and writes them back to the student-ID and repair slots.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    public class BCRPreStudentAttackVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.PreStudentAttack;
            }
        }

        public List<long> TargetStudentIds { get; private set; }
        public List<int> Repairs { get; private set; }

        public BCRPreStudentAttackVO(
                   List<long> targetStudentIds,
                   List<int> repairs)
        {
            TargetStudentIds = targetStudentIds;
            Repairs = repairs;
        }

        /// <summary>
        /// ToList copies each array, so the object does not share storage with the record. A null
        /// array throws.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            return new BCRPreStudentAttackVO(
                    res.TargetStudentIds.ToList(),
                    res.Repairs.ToList()
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // The layout matches BCRRepairSPVO slot for slot, so only ResultType tells the two
            // apart when a record is read back.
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
                false,
                0
                );
        }
    }
}
