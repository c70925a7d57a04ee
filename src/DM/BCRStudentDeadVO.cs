/*
 * Lists the students knocked out in this result, together with ChangeStudentIds. Both lists are
 * carried as ID lists to and from a BattleCommandResult. The code does not link the two lists by
 * position or by length.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// 戦闘不能になったメンバー
    /// </summary>
    public class BCRStudentDeadVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.StudentDead;
            }
        }

        public List<long> TargetStudentIds { get; private set; }
        public List<long> ChangeStudentIds { get; private set; }

        public BCRStudentDeadVO(List<long> targetStudentIds, List<long> changeStudentIds)
        {
            TargetStudentIds = targetStudentIds;
            ChangeStudentIds = changeStudentIds;
        }

        /// <summary>
        /// Both arrays are copied with ToList. A null ChangeStudentIds array throws, so a record
        /// with no changes must hold an empty array.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            return new BCRStudentDeadVO(
                    res.TargetStudentIds.ToList(),
                    res.ChangeStudentIds.ToList()
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // ChangeStudentIds has its own slot, separate from the target student IDs, and Create
            // reads it back from that slot.
            return new BattleCommandResult(
                ResultType,
                0,
                0,
                TargetStudentIds.ToArray(),
                null,
                0,
                ChangeStudentIds.ToArray(),
                BattleYokaiAttackType.Power,
                0,
                null,
                null,
                null,
                null,
                 BattleBuffType.Hp,
                false,
                false,
                false,
                0
            );
        }
    }
}
