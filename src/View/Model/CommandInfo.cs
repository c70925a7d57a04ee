/*
 * Turns one battle command result into the screen effect that plays it. Create wraps a result
 * object and copies its ResultType, and GetEffect later uses that type to build the matching
 * effect object. Each effect receives this instance so it can pull the full result back out
 * through GetCastData.
 */
using Product.View.Parts;
using Product.DM;

namespace Product.View.Model
{
    public class CommandInfo 
    {
        /// <summary>
        /// Never null once built, because Create turns away a null result and the constructor reads
        /// vo.ResultType.
        /// </summary>
        private BattleCommandResultVO vo;

        private CommandInfo(BattleCommandResultVO vo)
        {
            ResultType = vo.ResultType;
            
            this.vo = vo;
        }

        public BattleCommandResultType ResultType { get; private set; }
        
        /// <summary>
        /// Returns null for a null result instead of throwing, so callers must check for null
        /// before calling GetEffect.
        /// </summary>
        public static CommandInfo Create(BattleCommandResultVO vo)
        {
            if(vo == null)
            {
                return null;
            }

            return new CommandInfo(vo);
        }

        /// <summary>
        /// Enemy actions share one effect class, and so do buff endings and deaths. Resurrection,
        /// WaveEnd, BattleEnd, Annihilated and any type not listed give null, so the caller must be
        /// ready to receive no effect.
        /// </summary>
        public AbsQuestEffect GetEffect(QuestCharacterParts charaParts, QuestHudParts hudParts, QuestModel model)
        {
            switch (ResultType)
            {
                case BattleCommandResultType.PreStudentAttack:
                    return new PreStudentAttackCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.JetStreamAttack:
                    return new JetStreamAttackCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.RepairSp:
                    return new RepairSpCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.Luck:
                    return new LuckCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.PreYokaiSkill:
                    return new PreYokaiSkillCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.YokaiSkill:
                    return new YokaiSkillCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.StudentAttack:
                    return new AttackCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.StudentUseSkill:
                    return new StudentUseSkillCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.EnemyAttack:
                case BattleCommandResultType.EnemyRepair:
                case BattleCommandResultType.EnemyOffenseBuff:
                case BattleCommandResultType.EnemyOffenseDebuff:
                case BattleCommandResultType.EnemyDefenseBuff:
                case BattleCommandResultType.EnemyDefenseDebuff:
                    return new EnemyActCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.StudentBuffEnd:
                case BattleCommandResultType.EnemyBuffEnd:
                    return new BuffEndCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.StudentDead:
                case BattleCommandResultType.EnemyDead:
                    return new DeadCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.AddCrossPoint:
                    return new AddCrossPointCommand(charaParts, hudParts, model, this);
                case BattleCommandResultType.AddIntimacy:
					return new AddIntimacyCommand(charaParts, hudParts, model, this);
				case BattleCommandResultType.Resurrection:
                case BattleCommandResultType.WaveEnd:
				case BattleCommandResultType.BattleEnd:
				case BattleCommandResultType.Annihilated:
					break;
				default:
					break;
			}
			return null;
		}

        /// <summary>
        /// The type must match exactly, not just be assignable. If vo's runtime type is a subclass
        /// of T, this returns null even though the cast itself would succeed.
        /// </summary>
        public T GetCastData<T>() where T: BattleCommandResultVO
        {
            if (vo == null || vo.GetType() != typeof(T)) return null;
            return vo as T;
        }
    }
}
