/*
 * Marks that a buff of one type ended for one student. It carries only the student ID and the
 * BattleBuffType through a BattleCommandResult.
 */
using Product.DM.Private;

namespace Product.DM
{
    public class BCRStudentBuffEnd : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.StudentBuffEnd;
            }
        }

        public long StudentId { get; private set; }
        public BattleBuffType BuffType { get; private set; }

        public BCRStudentBuffEnd(long studentId, BattleBuffType buffType)
        {
            StudentId = studentId;
            BuffType = buffType;
        }

        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            // Reads the two scalars directly, so no array slot needs to be present.
            return new BCRStudentBuffEnd(res.StudentId, res.BuffType);
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // This is the one result in these files that writes a real BuffType. The others pass
            // Hp in this slot, and none of their Create methods reads it.
            return new BattleCommandResult(
                ResultType,
                StudentId,
                0,
                null,
                null,
                0,
                null,
                BattleYokaiAttackType.Power,
                0,
                null,
                null,
                null,
                null,
                BuffType,
                false,
                false,
                false,
                0
            );
        }
    }
}
