/*
 * Holds the result of one enemy attack as a view object and converts it to and from a serialized
 * BattleCommandResult record. Create copies the enemy index, targeted student IDs, damages and
 * critical flag out of a record. ToSerializableObject writes them back into the same slots.
 * AssetPath is null after Create and is never written out, so it exists only on an object built
 * through the constructor.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    public class BCREnemyAttackVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.EnemyAttack;
            }
        }

        public int EnemyIndex { get; private set; }
        public List<long> TargetStudentIds { get; private set; }
        public List<int> Damages { get; private set; }
        public bool IsCritical { get; private set; }
        public string AssetPath { get; private set; }

        public BCREnemyAttackVO(
                int enemyIndex,
                List<long> targetStudentIds,
                List<int> damages,
                bool isCritical,
                string assetPath)
        {
            EnemyIndex = enemyIndex;
            TargetStudentIds = targetStudentIds;
            Damages = damages;
            IsCritical = isCritical;
            AssetPath = assetPath;
        }

        /// <summary>
        /// Both arrays are copied with ToList, so later changes to the record's arrays do not reach
        /// this object. A null array in the record throws.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            return new BCREnemyAttackVO(
                    res.EnemyIndex,
                    res.TargetStudentIds.ToList(),
                    res.Damages.ToList(),
                    res.IsCritical,
                    null
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // The slots this type's Create never reads get neutral values. The hit slot, which
            // BCRStudentAttackVO fills from its IsHit, is always true for an enemy attack.
            return new BattleCommandResult(
                ResultType,
                0,
                EnemyIndex,
                TargetStudentIds.ToArray(),
                null,
                0,
                null,
                BattleYokaiAttackType.Power,
                0,
                null,
                null,
                Damages.ToArray(),
                 null, 
                 BattleBuffType.Hp,
                IsCritical,
                true,
                false,
                0
            );
        }
    }
}
