/*
 * Base class of all battle command result view objects, and the single entry point for turning a
 * serialized BattleCommandResult into the matching subclass. Create switches on the record's
 * ResultType and hands the record to that subclass's static Create, which hides this one with new.
 * Static methods are not virtual, so a caller that does not know the type must go through
 * BattleCommandResultVO.Create. Each subclass's ToSerializableObject gives the reverse direction
 * for the slots that subclass reads.
 */
using Product.DM.Private;
using System;

namespace Product.DM
{
    public abstract class BattleCommandResultVO
    {
        /// <summary>
        /// Each subclass's value must match the case that dispatches to it. Otherwise a serialized
        /// record would come back as a different type.
        /// </summary>
        public abstract BattleCommandResultType ResultType { get; }

        public abstract BattleCommandResult ToSerializableObject();

        /// <summary>
        /// Protected and empty; all state lives in the subclasses.
        /// </summary>
        protected BattleCommandResultVO()
        {
        }

        /// <summary>
        /// Example: a record with ResultType EnemyDefenseBuff goes to BCREnemyDefenceBuff.Create.
        /// </summary>
        public static BattleCommandResultVO Create(BattleCommandResult res)
        {
            switch (res.ResultType)
            {
                case BattleCommandResultType.PreStudentAttack:  return BCRPreStudentAttackVO.Create(res);
                case BattleCommandResultType.StudentAttack:     return BCRStudentAttackVO.Create(res);
                case BattleCommandResultType.StudentUseSkill:   return BCRStudentUseSkillVO.Create(res);
                case BattleCommandResultType.StudentDead:       return BCRStudentDeadVO.Create(res);
                case BattleCommandResultType.StudentBuffEnd:    return BCRStudentBuffEnd.Create(res);

                case BattleCommandResultType.EnemyAttack:           return BCREnemyAttackVO.Create(res);
                case BattleCommandResultType.EnemyRepair:           return BCREnemyRepairVO.Create(res);
                case BattleCommandResultType.EnemyOffenseBuff:      return BCREnemyOffenseBuff.Create(res);
                case BattleCommandResultType.EnemyOffenseDebuff:    return BCREnemyOffenseDebuff.Create(res);
                case BattleCommandResultType.EnemyDefenseBuff:      return BCREnemyDefenceBuff.Create(res);
                case BattleCommandResultType.EnemyDefenseDebuff:    return BCREnemyDefenceDebuff.Create(res);
                case BattleCommandResultType.EnemyDead:             return BCREnemyDeadVO.Create(res);
                case BattleCommandResultType.EnemyBuffEnd:          return BCREnemyBuffEnd.Create(res);

                case BattleCommandResultType.JetStreamAttack:    return BCRJetStreamAttackVO.Create(res);
                case BattleCommandResultType.RepairSp:           return BCRRepairSPVO.Create(res);

                case BattleCommandResultType.Luck:               return BCRLuckVO.Create(res);

                case BattleCommandResultType.PreYokaiSkill:      return BCRPreYokaiSkillVO.Create(res);
                case BattleCommandResultType.YokaiSkill:         return BCRYokaiSkillVO.Create(res);

                case BattleCommandResultType.Resurrection:       return BCRResurrection.Create(res);

                case BattleCommandResultType.WaveEnd:            return BCRWaveEndVO.Create(res);

                case BattleCommandResultType.BattleEnd:          return BCRBattleEndVO.Create(res);

                case BattleCommandResultType.Annihilated:        return BCRAnnihilatedVO.Create(res);

                case BattleCommandResultType.AddCrossPoint:      return BCRCrossPoint.Create(res);

                case BattleCommandResultType.AddIntimacy:        return BCRAddIntimacy.Create(res);

                // Any ResultType without a case throws NotImplementedException. A new result type
                // needs both a subclass and a case here.
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
