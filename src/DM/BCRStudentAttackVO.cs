/*
 * Holds one student's attack on a single enemy: the attack type, target, damage, and the critical
 * and hit flags. The record stores target and damage as arrays. Create takes their first entries,
 * and ToSerializableObject wraps the values back into one-element arrays, so extra entries are
 * lost on a round trip. It is the only result in these files that writes a real attack type
 * instead of Power.
 */
using Product.DM.Private;

namespace Product.DM
{
    public class BCRStudentAttackVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.StudentAttack;
            }
        }

        public long StudentId { get; private set; }
        /// <summary>
        /// The attack type read from the record's attack-type slot. It is written back to that same
        /// slot.
        /// </summary>
        public BattleYokaiAttackType AttackType { get; private set; }
        public int TargetEnemyIndex { get; private set; }
        public int Damage { get; private set; }
        public bool IsCritical { get; private set; }        
        /// <summary>
        /// Stored separately from IsCritical. Both flags come straight from the record.
        /// </summary>
        public bool IsHit { get; private set; }

        public BCRStudentAttackVO(long studentId,
                                    BattleYokaiAttackType attackType,
                                    int targetEnemyIndex,
                                    int damage,
                                    bool isCritical,
                                    bool isHit)
        {
            StudentId = studentId;
            AttackType = attackType;
            TargetEnemyIndex = targetEnemyIndex;
            Damage = damage;
            IsCritical = isCritical;            
            IsHit = isHit;
        }

        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            // Only the first target and damage entries are read, so a record with an empty
            // TargetEnemyIndexes or Damages array throws here.
            return new BCRStudentAttackVO(
                     res.StudentId,
                     res.YokaiAttackType,
                     res.TargetEnemyIndexes[0],
                     res.Damages[0],
                     res.IsCritical,
                     res.IsHit
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // Example: TargetEnemyIndex 2 and Damage 150 become the arrays [2] and [150]. Passing
            // that record through Create gives back the same two values.
            return new BattleCommandResult(
                ResultType,
                StudentId,
                0,
                null,
                new int[1] { TargetEnemyIndex },
                0,
                null,
                AttackType,
                0,
                null,
                null,
                new int[1] { Damage },
                null,
                BattleBuffType.Hp,
                IsCritical,
                IsHit,
                false,
                0
            );
        }
    }
}
