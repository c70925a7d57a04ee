/*
 * Holds a jet stream attack result. It is the only result in these files that carries enemy
 * targets with damages and student targets with repairs together. Create copies the four arrays
 * from the record into lists, and ToSerializableObject writes them back to the same four slots. No
 * acting student or enemy is stored, so both of those slots serialize as 0.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    public class BCRJetStreamAttackVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.JetStreamAttack;
            }
        }

        public List<int> TargetEnemyIndexes { get; private set; }
        public List<int> Damages { get; private set; }
        public List<long> TargetStudentIds { get; private set; }
        public List<int> Repairs { get; private set; }

        public BCRJetStreamAttackVO(List<int> targetEnemyIndexes, List<int> damages, List<long> targetStudentIds, List<int> repairs)
        {
            TargetEnemyIndexes = targetEnemyIndexes;
            Damages = damages;
            TargetStudentIds = targetStudentIds;
            Repairs = repairs;
        }

        /// <summary>
        /// Each array is copied with ToList, so a null array in the record throws. An empty array
        /// becomes an empty list.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            return new BCRJetStreamAttackVO(
                    res.TargetEnemyIndexes.ToList(),
                    res.Damages.ToList(),
                    res.TargetStudentIds.ToList(),
                    res.Repairs.ToList()
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // Damages and Repairs go in separate slots, so neither the enemy side nor the student
            // side is lost on a round trip.
            return new BattleCommandResult(
                ResultType,
                0,
                0,
                TargetStudentIds.ToArray(),
                TargetEnemyIndexes.ToArray(),
                0,
                null,
                BattleYokaiAttackType.Power,
                0,
                null,
                null,
                Damages.ToArray(),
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
