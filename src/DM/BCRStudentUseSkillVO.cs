/*
 * Holds a student's use of a skill: the student ID, the used skill's master ID and the list of
 * effect results it produced. Each effect result is converted with SkillEffectResultVO.Create on
 * the way in and with its own ToSerializableObject on the way out. Select keeps the order the same
 * in both directions.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
    public class BCRStudentUseSkillVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.StudentUseSkill;
            }
        }

        public long StudentId { get; private set; }
        public int UsedSkillMId { get; private set; }
        public List<SkillEffectResultVO> SkillEffectResults { get; private set; }

        public BCRStudentUseSkillVO(
            long studentId,
            int usedSkillMId,
            List<SkillEffectResultVO> skillEffectResults)
        {
            StudentId = studentId;
            UsedSkillMId = usedSkillMId;
            SkillEffectResults = skillEffectResults;
        }

        /// <summary>
        /// Converts each nested effect record in order. A null SkillEffectResults array in the
        /// record throws.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            return new BCRStudentUseSkillVO(
                 res.StudentId,
                 res.UsedSkillMId,
                 res.SkillEffectResults.Select(SkillEffectResultVO.Create).ToList()
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // UsedSkillMId has its own slot, and no target, damage or repair slot is filled. All
            // per-target data lives in the nested effect results.
            return new BattleCommandResult(
                ResultType,
                StudentId,
                0,
                null,
                null,
                0,
                null,
                BattleYokaiAttackType.Power,
                UsedSkillMId,
                SkillEffectResults.Select(s => s.ToSerializableObject()).ToArray(),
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
