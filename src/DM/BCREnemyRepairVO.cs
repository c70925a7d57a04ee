/*
 * Holds an enemy's healing action: the enemy that acted, the enemies it healed and the effect
 * values. It converts in both directions with a BattleCommandResult. Unlike the enemy buff
 * results, the whole effect-value array is kept, not only its first entry. AssetPath is null after
 * Create and is never serialized.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    public class BCREnemyRepairVO : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.EnemyRepair;
            }
        }

        public int EnemyIndex { get; private set; }
        public List<int> TargetEnemyIndexes { get; private set; }
        public List<int> EffectValues { get; private set; }
        public string AssetPath { get; private set; }

        public BCREnemyRepairVO(
                int enemyIndex,
                List<int> targetEnemyIndexes,
                List<int> effectValues,
                string assetPath)
        {
            EnemyIndex = enemyIndex;
            TargetEnemyIndexes = targetEnemyIndexes;
            EffectValues = effectValues;
            AssetPath = assetPath;
        }

        /// <summary>
        /// Both arrays are copied with ToList, so the object does not share storage with the
        /// record. A null array throws.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            // 回復データが持っているAssetPathを利用するので、ここでは設定しない
            return new BCREnemyRepairVO(
                    res.EnemyIndex,
                    res.TargetEnemyIndexes.ToList(),
                    res.EffectValues.ToList(), 
                    null
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // EffectValues goes into the same slot the buff results use for their single value,
            // but here with its full length.
            return new BattleCommandResult(
                ResultType,
                0,
                EnemyIndex,
                null,
                TargetEnemyIndexes.ToArray(),
                0,
                null,
                BattleYokaiAttackType.Power,
                0,
                null,
                EffectValues.ToArray(),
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
