/*
 * Defines four result types for an enemy buff or debuff act, split by offense or defence and by
 * target. The two buff classes target enemies by index, and the two debuff classes target students
 * by ID. Each Create keeps only the first entry of the record's effect values, and each
 * ToSerializableObject writes that value back as a one-element array, so any extra entries are
 * lost on a round trip. AssetPath and RemainTurn are null and 0 after Create and are never
 * serialized. They hold a value only when a caller passes one to the constructor.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// Result of type EnemyOffenseBuff. Its targets are enemy indexes, not student IDs.
    /// </summary>
    public class BCREnemyOffenseBuff : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.EnemyOffenseBuff;
            }
        }

        public int EnemyIndex { get; private set; }
        public List<int> TargetEnemyIndexes { get; private set; }
        public int EffectValue { get; private set; }
        public string AssetPath { get; private set; }
        /// <summary>
        /// Not carried by the serialized record. Create always sets it to 0.
        /// </summary>
        public int RemainTurn { get; private set; }

        public BCREnemyOffenseBuff(
                int enemyIndex,
                List<int> targetEnemyIndexes,
                int effectValue,
                string assetPath,
                int remainTurn)
        {
            EnemyIndex = enemyIndex;
            TargetEnemyIndexes = targetEnemyIndexes;
            EffectValue = effectValue;
            AssetPath = assetPath;
            RemainTurn = remainTurn;
        }

        /// <summary>
        /// Reading EffectValues[0] throws when the record's effect values are empty. A record with
        /// effect values [30, 40] yields EffectValue 30, and the 40 is dropped.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            // enemyMと共通のAssetPathを使用するので、生成時には設定を行わない
            return new BCREnemyOffenseBuff(
                    res.EnemyIndex,
                    res.TargetEnemyIndexes.ToList(),
                   res.EffectValues[0],
                    null,
                    0 //親側が持っているので不要
                );
        }

        /// <summary>
        /// Targets go in the enemy-index slot and the student-ID slot is null, which is the reverse
        /// of the two debuff classes.
        /// </summary>
        public override BattleCommandResult ToSerializableObject()
        {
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
                new int[1] { EffectValue },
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

    /// <summary>
    /// Same shape as BCREnemyOffenseBuff, except that its targets are student IDs. Create and
    /// serialization both use the student-ID slot.
    /// </summary>
    public class BCREnemyOffenseDebuff : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.EnemyOffenseDebuff;
            }
        }

        public int EnemyIndex { get; private set; }
        public List<long> TargetStudentIds { get; private set; }
        public int EffectValue { get; private set; }
        public string AssetPath { get; private set; }
        public int RemainTurn { get; private set; }

        public BCREnemyOffenseDebuff(
                int enemyIndex,
                List<long> targetStudentIds,
                int effectValue,
                string assetPath,
                int remainTurn)
        {
            EnemyIndex = enemyIndex;
            TargetStudentIds = targetStudentIds;
            EffectValue = effectValue;
            AssetPath = assetPath;
            RemainTurn = remainTurn;
        }

        /// <summary>
        /// As with the buff, only the first effect value is kept, and an empty effect-value array
        /// throws.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            // enemyMと共通のAssetPathを使用するので、生成時には設定を行わない
            return new BCREnemyOffenseDebuff(
                     res.EnemyIndex,
                     res.TargetStudentIds.ToList(),
                   res.EffectValues[0],
                    null,
                    0 //親側が持っているので不要
                );
        }

        /// <summary>
        /// The student-ID slot is filled and the enemy-index slot is null. The BuffType slot always
        /// carries Hp, and Create does not read it back; the buff kind travels only in ResultType.
        /// </summary>
        public override BattleCommandResult ToSerializableObject()
        {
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
                new int[1] { EffectValue },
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

    /// <summary>
    /// Defence counterpart of BCREnemyOffenseBuff. Its members and serialized slots match that
    /// class one for one, and only the ResultType (EnemyDefenseBuff) differs.
    /// </summary>
    public class BCREnemyDefenceBuff : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.EnemyDefenseBuff;
            }
        }

        public int EnemyIndex { get; private set; }
        public List<int> TargetEnemyIndexes { get; private set; }
        public int EffectValue { get; private set; }
        public string AssetPath { get; private set; }
        public int RemainTurn { get; private set; }

        public BCREnemyDefenceBuff(
                int enemyIndex,
                List<int> targetEnemyIndexes,
                int effectValue,
                string assetPath,
                int remainTurn)
        {
            EnemyIndex = enemyIndex;
            TargetEnemyIndexes = targetEnemyIndexes;
            EffectValue = effectValue;
            AssetPath = assetPath;
            RemainTurn = remainTurn;
        }

        /// <summary>
        /// Takes the first effect value only. An empty array throws; [15] gives EffectValue 15.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            // enemyMと共通のAssetPathを使用するので、生成時には設定を行わない
            return new BCREnemyDefenceBuff(
                     res.EnemyIndex,
                     res.TargetEnemyIndexes.ToList(),
               res.EffectValues[0],
                    null,
                    0 //親側が持っているので不要
                );
        }

        /// <summary>
        /// Targets go in the enemy-index slot, and the single effect value is wrapped in a
        /// one-element array.
        /// </summary>
        public override BattleCommandResult ToSerializableObject()
        {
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
                new int[1] { EffectValue },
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

    /// <summary>
    /// Defence counterpart of BCREnemyOffenseDebuff, with the same layout and ResultType
    /// EnemyDefenseDebuff.
    /// </summary>
    public class BCREnemyDefenceDebuff : BattleCommandResultVO
    {
        public override BattleCommandResultType ResultType
        {
            get
            {
                return BattleCommandResultType.EnemyDefenseDebuff;
            }
        }

        public int EnemyIndex { get; private set; }
        public List<long> TargetStudentIds { get; private set; }
        public int EffectValue { get; private set; }
        public string AssetPath { get; private set; }
        public int RemainTurn { get; private set; }

        public BCREnemyDefenceDebuff(
                int enemyIndex,
                List<long> targetStudentIds,
                int effectValue,
                string assetPath,
                int remainTurn)
        {
            EnemyIndex = enemyIndex;
            TargetStudentIds = targetStudentIds;
            EffectValue = effectValue;
            AssetPath = assetPath;
            RemainTurn = remainTurn;
        }

        /// <summary>
        /// Takes the first effect value only, so an empty effect-value array throws.
        /// </summary>
        public static new BattleCommandResultVO Create(BattleCommandResult res)
        {
            // enemyMと共通のAssetPathを使用するので、生成時には設定を行わない
            return new BCREnemyDefenceDebuff(
                             res.EnemyIndex,
                             res.TargetStudentIds.ToList(),
                   res.EffectValues[0],
                    null,
                    0 //親側が持っているので不要
                );
        }

        public override BattleCommandResult ToSerializableObject()
        {
            // Targets go in the student-ID slot. AssetPath and RemainTurn are left out like the
            // other three classes in this file.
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
                new int[1] { EffectValue },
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
