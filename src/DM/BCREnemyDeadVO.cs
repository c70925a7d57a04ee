/*
 * Records which enemies were defeated, as a list of enemy indexes. It converts to and from a
 * BattleCommandResult that uses only the enemy-index slot.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    public class BCREnemyDeadVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.EnemyDead;
            }
        }

        public List<int> TargetEnemyIndexes { get; private set; }

        public BCREnemyDeadVO(List<int> targetEnemyIndexes)
        {
            TargetEnemyIndexes = targetEnemyIndexes;
        }

        /// <summary>
        /// The record's enemy-index array is copied into a new list. An empty array gives an empty
        /// list, and a null one throws from ToList.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            return new BCREnemyDeadVO(
                    res.TargetEnemyIndexes.ToList()
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // No acting enemy is recorded, so the acting-enemy slot is 0 and every other slot gets
            // a neutral value.
            return new BattleCommandResult(
                ResultType,
                0,
                0,
                null,
                TargetEnemyIndexes.ToArray(),
                0,
                null,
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
