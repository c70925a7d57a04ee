/*
 * Holds an SP repair result: student IDs and their repair amounts. They are copied from a
 * BattleCommandResult and written back into the same two slots.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    public class BCRRepairSPVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.RepairSp;
            }
        }

        public List<long> TargetStudentIds { get; private set; }
        public List<int> Repairs { get; private set; }

        public BCRRepairSPVO(List<long> targetStudentIds, List<int> repairs)
        {
            TargetStudentIds = targetStudentIds;
            Repairs = repairs;
        }

        /// <summary>
        /// Both arrays are copied with ToList. An empty array gives an empty list, and a null one
        /// throws.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            return new BCRRepairSPVO(
                    res.TargetStudentIds.ToList(),
                    res.Repairs.ToList()
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // The layout is identical to BCRPreStudentAttackVO. ResultType RepairSp is what routes
            // a read-back record to this class.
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
