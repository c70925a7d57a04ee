/*
 * Results of a quest skill's effects, one class per effect kind, behind the abstract
 * SkillEffectResultVO. Create reads the kind from a Private.SkillEffectResult and hands it to the
 * matching subclass's Create, which copies the arrays it needs into lists. ToSerializableObject
 * goes the other way with seven arguments, which the subclasses fill in this order: kind, enemy
 * indexes, student IDs, damages, repairs, effect value and reset student ID. Each subclass fills
 * only the arguments its effect uses and passes null or 0 in the rest. The stat buff classes also
 * expose IsBuff, judged from their effect value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Product.DM
{
    /**
     * スキルによる効果の結果
     */
    public abstract class SkillEffectResultVO
    {
        /// <summary>
        /// Each subclass returns one fixed kind, and Create switches on that same value to pick the
        /// subclass.
        /// </summary>
        public abstract QuestSkillEffectResultType ResultType
        {
            get;
        }

        public abstract Private.SkillEffectResult ToSerializableObject();

        /// <summary>
        /// Protected, so only subclasses can construct; other code goes through Create or a
        /// subclass constructor.
        /// </summary>
        protected SkillEffectResultVO() { }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Fourteen kinds are mapped, and any other kind throws NotImplementedException. Every
            // Buff kind maps to a SERStudent class with student targets, and every Debuff kind
            // maps to a SEREnemy class with enemy targets, so the kind decides who was affected.
            switch (res.ResultType)
            {
                case QuestSkillEffectResultType.Attack:
                    return SERAttackVO.Create(res);
                case QuestSkillEffectResultType.RepairHp:
                    return SERRepairHpVO.Create(res);
                case QuestSkillEffectResultType.RepairSp:
                    return SERRepairSpVO.Create(res);
                case QuestSkillEffectResultType.OffenseBuff:
                    return SERStudentOffenseBuffVO.Create(res);
                case QuestSkillEffectResultType.OffenseDebuff:
                    return SEREnemyOffenseBuffVO.Create(res);
                case QuestSkillEffectResultType.DefenceBuff:
                    return SERStudentDefenceBuffVO.Create(res);
                case QuestSkillEffectResultType.DefenceDebuff:
                    return SEREnemyDefenceBuffVO.Create(res);
                case QuestSkillEffectResultType.CriticalPowerBuff:
                    return SERStudentCriticalPowerBuffVO.Create(res);
                case QuestSkillEffectResultType.CriticalPowerDebuff:
                    return SEREnemyCriticalPowerBuffVO.Create(res);
                case QuestSkillEffectResultType.CriticalRateBuff:
                    return SERStudentCriticalRateBuffVO.Create(res);
                case QuestSkillEffectResultType.CriticalRateDebuff:
                    return SEREnemyCriticalRateBuffVO.Create(res);
                case QuestSkillEffectResultType.Barrier:
                    return SERBarrierVO.Create(res);
                case QuestSkillEffectResultType.Provocation:
                    return SERProvocationVO.Create(res);
                case QuestSkillEffectResultType.Hide:
                    return SERHideVO.Create(res);

                default:
                    throw new NotImplementedException();
            }
        }
    }

    /**
     * ダメージ
     */
    public class SERAttackVO : SkillEffectResultVO
    {
        /// <summary>
        /// Both lists are stored as given, without copying.
        /// </summary>
        public SERAttackVO(List<int> targetEnemyIndexes, List<int> damages)
        {
            TargetEnemyIndexes = targetEnemyIndexes;
            Damages = damages;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Both arrays are copied into new lists, so the VO does not share storage with res; a
            // null array in res makes the List constructor throw.
            return new SERAttackVO(new List<int>(res.TargetEnemyIndexes), new List<int>(res.Damages));
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.Attack; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Enemy indexes go in the second argument and damages in the fourth; the student,
            // repair, effect value and reset slots are empty.
            return new Private.SkillEffectResult(
                this.ResultType,
                this.TargetEnemyIndexes.ToArray(),
                null,
                this.Damages.ToArray(),
                null,
                0,
                null);
        }
        #endregion

        public List<int> TargetEnemyIndexes { get; private set; }

        public List<int> Damages { get; private set; }
    }

    /**
     * HP回復
     */
    public class SERRepairHpVO : SkillEffectResultVO
    {
        /// <summary>
        /// Lists are stored as given, so the caller keeps a shared reference.
        /// </summary>
        public SERRepairHpVO(List<long> targetStudentIds, List<int> repairs)
        {
            TargetStudentIds = targetStudentIds;
            Repairs = repairs;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // ToList copies both arrays and throws ArgumentNullException if either is null.
            return new SERRepairHpVO(res.TargetStudentIds.ToList(), res.Repairs.ToList());
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.RepairHp; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Student IDs go in the third argument and repair amounts in the fifth; the enemy and
            // damage slots are null and the effect value is 0.
            return new Private.SkillEffectResult(
                this.ResultType,
                null,
                this.TargetStudentIds.ToArray(),
                null,
                this.Repairs.ToArray(),
                0,
                null);
        }
        #endregion


        public List<long> TargetStudentIds { get; private set; }

        public List<int> Repairs { get; private set; }
    }
    
    /*
     * SP回復
     */
    public class SERRepairSpVO : SkillEffectResultVO
    {
        /// <summary>
        /// Same shape as SERRepairHpVO; once serialized, only ResultType tells HP repair and SP
        /// repair apart.
        /// </summary>
        public SERRepairSpVO(List<long> targetStudentIds, List<int> repairs)
        {
            TargetStudentIds = targetStudentIds;
            Repairs = repairs;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Both arrays must be non-null, since ToList throws on null.
            return new SERRepairSpVO(res.TargetStudentIds.ToList(), res.Repairs.ToList());
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.RepairSp; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Mirrors SERRepairHpVO argument for argument apart from the kind.
            return new Private.SkillEffectResult(
                this.ResultType,
                null,
                this.TargetStudentIds.ToArray(),
                null,
                this.Repairs.ToArray(),
                0,
                null);
        }
        #endregion


        public List<long> TargetStudentIds { get; private set; }

        public List<int> Repairs { get; private set; }
    }

    /**
     * 生徒の攻撃力バフ
     */
    public class SERStudentOffenseBuffVO : SkillEffectResultVO
    {
        /// <summary>
        /// The three values are set only here; no member of the class changes them later.
        /// </summary>
        public SERStudentOffenseBuffVO(List<long> targetStudentIds, int effectValue, int remainTurn)
        {
            this.TargetStudentIds = targetStudentIds;
            this.EffectValue = effectValue;
            this.RemainTurn = remainTurn;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Only the target IDs and the effect value come from res. The turn count is not read,
            // so instances built here start with RemainTurn 0.
            return new SERStudentOffenseBuffVO(res.TargetStudentIds.ToList(), res.EffectValue, 0);
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.OffenseBuff; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Student IDs go third and EffectValue sixth; RemainTurn is not among the arguments.
            return new Private.SkillEffectResult(
                this.ResultType,
                null,
                this.TargetStudentIds.ToArray(),
                null,
                null,
                this.EffectValue,
                null);
        }
        #endregion

        /**
         * 影響を受けた生徒 ID 群
         */
        public List<long> TargetStudentIds { get; private set; }

        /**
         * 効果値
         */
        public int EffectValue { get; private set; }

        /**
         * 残り効果ターン数
         */
        public int RemainTurn { get; private set; }

        /// <summary>
        /// Decided from EffectValue alone by BattleQuestDM.CalcIsBuff; the result kind does not
        /// enter into it.
        /// </summary>
        public bool IsBuff { get { return BattleQuestDM.CalcIsBuff(EffectValue); } }
    }

    /**
     * 敵の攻撃力バフ
     */
    public class SEREnemyOffenseBuffVO : SkillEffectResultVO
    {
        /// <summary>
        /// Enemy counterpart of SERStudentOffenseBuffVO: targets are enemy indexes rather than
        /// student IDs.
        /// </summary>
        public SEREnemyOffenseBuffVO(List<int> targetEnemyIndexes, int effectValue, int remainTurn)
        {
            this.TargetEnemyIndexes = targetEnemyIndexes;
            this.EffectValue = effectValue;
            this.RemainTurn = remainTurn;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Reached from the OffenseDebuff kind in the base Create. RemainTurn starts at 0 here
            // as well.
            return new SEREnemyOffenseBuffVO(res.TargetEnemyIndexes.ToList(), res.EffectValue, 0);
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.OffenseDebuff; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Enemy indexes go in the second argument and EffectValue in the sixth; the student
            // slots stay null.
            return new Private.SkillEffectResult(
                this.ResultType,
                this.TargetEnemyIndexes.ToArray(),
                null,
                null,
                null,
                this.EffectValue,
                null);
        }
        #endregion

        /**
         * 影響を受けた敵の index 群
         */
        public List<int> TargetEnemyIndexes { get; private set; }

        /**
         * 効果値
         */
        public int EffectValue { get; private set; }

        /**
         * 残り効果ターン数
         */
        public int RemainTurn { get; private set; }
        /// <summary>
        /// Uses the same CalcIsBuff rule as the student classes, so a result of a Debuff kind gets
        /// its IsBuff from EffectValue, not from its kind.
        /// </summary>
        public bool IsBuff { get { return BattleQuestDM.CalcIsBuff(EffectValue); } }
    }

    /**
     * 生徒の防御力バフ
     */
    public class SERStudentDefenceBuffVO : SkillEffectResultVO
    {
        /// <summary>
        /// Same layout as SERStudentOffenseBuffVO; once serialized, only ResultType separates
        /// defence from offense.
        /// </summary>
        public SERStudentDefenceBuffVO(List<long> targetStudentIds, int effectValue, int remainTurn)
        {
            this.TargetStudentIds = targetStudentIds;
            this.EffectValue = effectValue;
            this.RemainTurn = remainTurn;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Target IDs and effect value come from res; RemainTurn starts at 0.
            return new SERStudentDefenceBuffVO(res.TargetStudentIds.ToList(), res.EffectValue, 0);
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.DefenceBuff; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Student IDs go third and EffectValue sixth; enemy, damage, repair and reset slots
            // are empty.
            return new Private.SkillEffectResult(
                this.ResultType,
                null,
                this.TargetStudentIds.ToArray(),
                null,
                null,
                this.EffectValue,
                null);
        }
        #endregion

        /**
         * 影響を受けた生徒 ID 群
         */
        public List<long> TargetStudentIds { get; private set; }

        /**
         * 効果値
         */
        public int EffectValue { get; private set; }

        /**
         * 残り効果ターン数
         */
        public int RemainTurn { get; private set; }

        /// <summary>
        /// Judged from EffectValue alone via BattleQuestDM.CalcIsBuff.
        /// </summary>
        public bool IsBuff { get { return BattleQuestDM.CalcIsBuff(EffectValue); } }
    }

    /**
     * 敵の防御力バフ
     */
    public class SEREnemyDefenceBuffVO : SkillEffectResultVO
    {
        /// <summary>
        /// Enemy-side defence change; the fields match SEREnemyOffenseBuffVO.
        /// </summary>
        public SEREnemyDefenceBuffVO(List<int> targetEnemyIndexes, int effectValue, int remainturn)
        {
            this.TargetEnemyIndexes = targetEnemyIndexes;
            this.EffectValue = effectValue;
            this.RemainTurn = remainturn;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Reached from the DefenceDebuff kind. Enemy indexes and effect value come from res,
            // and RemainTurn starts at 0.
            return new SEREnemyDefenceBuffVO(res.TargetEnemyIndexes.ToList(), res.EffectValue, 0);
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.DefenceDebuff; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Enemy indexes go second and EffectValue sixth, with the turn count left out.
            return new Private.SkillEffectResult(
                this.ResultType,
                this.TargetEnemyIndexes.ToArray(),
                null,
                null,
                null,
                this.EffectValue,
                null);
        }
        #endregion

        /**
         * 影響を受けた敵の index 群
         */
        public List<int> TargetEnemyIndexes { get; private set; }

        /**
         * 効果値
         */
        public int EffectValue { get; private set; }

        /**
         * 残り効果ターン数
         */
        public int RemainTurn { get; private set; }
        /// <summary>
        /// Judged from EffectValue alone via BattleQuestDM.CalcIsBuff.
        /// </summary>
        public bool IsBuff { get { return BattleQuestDM.CalcIsBuff(EffectValue); } }
    }

    /**
     * 生徒のクリティカル威力バフ
     */
    public class SERStudentCriticalPowerBuffVO : SkillEffectResultVO
    {
        /// <summary>
        /// Student-side critical power change, laid out like the other student buff classes.
        /// </summary>
        public SERStudentCriticalPowerBuffVO(List<long> targetStudentIds, int effectValue, int remainTurn)
        {
            this.TargetStudentIds = targetStudentIds;
            this.EffectValue = effectValue;
            this.RemainTurn = remainTurn;
         }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Target IDs and effect value come from res; the turn count starts at 0.
            return new SERStudentCriticalPowerBuffVO(res.TargetStudentIds.ToList(), res.EffectValue, 0);
        }
        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.CriticalPowerBuff; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Only ResultType separates this from the other student buffs once serialized.
            return new Private.SkillEffectResult(
                this.ResultType,
                null,
                this.TargetStudentIds.ToArray(),
                null,
                null,
                this.EffectValue,
                null);
        }
        #endregion

        /**
         * 影響を受けた生徒 ID 群
         */
        public List<long> TargetStudentIds { get; private set; }

        /**
         * 効果値
         */
        public int EffectValue { get; private set; }

        /**
         * 残り効果ターン数
         */
        public int RemainTurn { get; private set; }
        /// <summary>
        /// Judged from EffectValue alone via BattleQuestDM.CalcIsBuff.
        /// </summary>
        public bool IsBuff { get { return BattleQuestDM.CalcIsBuff(EffectValue); } }
    }

    /**
     * 敵のクリティカル威力バフ
     */
    public class SEREnemyCriticalPowerBuffVO : SkillEffectResultVO
    {
        /// <summary>
        /// Enemy-side critical power change, reached from the CriticalPowerDebuff kind.
        /// </summary>
        public SEREnemyCriticalPowerBuffVO(List<int> targetEnemyIndexes, int effectValue, int remainTurn)
        {
            this.TargetEnemyIndexes = targetEnemyIndexes;
            this.EffectValue = effectValue;
            this.RemainTurn = remainTurn;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // ToList throws if res.TargetEnemyIndexes is null; RemainTurn starts at 0.
            return new SEREnemyCriticalPowerBuffVO(res.TargetEnemyIndexes.ToList(), res.EffectValue, 0);
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.CriticalPowerDebuff; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Enemy indexes go second and EffectValue sixth.
            return new Private.SkillEffectResult(
                this.ResultType,
                this.TargetEnemyIndexes.ToArray(),
                null,
                null,
                null,
                this.EffectValue,
                null);
        }
        #endregion

        /**
         * 影響を受けた敵の index 群
         */
        public List<int> TargetEnemyIndexes { get; private set; }

        /**
         * 効果値
         */
        public int EffectValue { get; private set; }

        /**
         * 残り効果ターン数
         */
        public int RemainTurn { get; private set; }
        /// <summary>
        /// Judged from EffectValue alone via BattleQuestDM.CalcIsBuff.
        /// </summary>
        public bool IsBuff { get { return BattleQuestDM.CalcIsBuff(EffectValue); } }
    }

    /**
     * 生徒のクリティカル発生率バフ
     */
    public class SERStudentCriticalRateBuffVO : SkillEffectResultVO
    {
        /// <summary>
        /// Student-side critical rate change, with the same fields as the other student buff
        /// classes.
        /// </summary>
        public SERStudentCriticalRateBuffVO(List<long> targetStudentIds, int effectValue, int remainTurn)
        {
            this.TargetStudentIds = targetStudentIds;
            this.EffectValue = effectValue;
            this.RemainTurn = remainTurn;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Target IDs and effect value come from res; RemainTurn starts at 0.
            return new SERStudentCriticalRateBuffVO(res.TargetStudentIds.ToList(), res.EffectValue, 0);
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.CriticalRateBuff; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Student IDs go third and EffectValue sixth; the other data slots are null.
            return new Private.SkillEffectResult(
                this.ResultType,
                null,
                this.TargetStudentIds.ToArray(),
                null,
                null,
                this.EffectValue,
                null);
        }
        #endregion

        /**
         * 影響を受けた生徒 ID 群
         */
        public List<long> TargetStudentIds { get; private set; }

        /**
         * 効果値
         */
        public int EffectValue { get; private set; }

        /**
         * 残り効果ターン数
         */
        public int RemainTurn { get; private set; }
        /// <summary>
        /// Judged from EffectValue alone via BattleQuestDM.CalcIsBuff.
        /// </summary>
        public bool IsBuff { get { return BattleQuestDM.CalcIsBuff(EffectValue); } }
    }

    /**
        * 敵のクリティカル発生率バフ
        */
    public class SEREnemyCriticalRateBuffVO : SkillEffectResultVO
    {
        /// <summary>
        /// Enemy-side critical rate change, reached from the CriticalRateDebuff kind.
        /// </summary>
        public SEREnemyCriticalRateBuffVO(List<int> targetEnemyIndexes, int effectValue, int remainTurn)
        {
            this.TargetEnemyIndexes = targetEnemyIndexes;
            this.EffectValue = effectValue;
            this.RemainTurn = remainTurn;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Enemy indexes and effect value come from res; RemainTurn starts at 0.
            return new SEREnemyCriticalRateBuffVO(res.TargetEnemyIndexes.ToList(), res.EffectValue, 0);
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.CriticalRateDebuff; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Enemy indexes go second and EffectValue sixth.
            return new Private.SkillEffectResult(
                this.ResultType,
                this.TargetEnemyIndexes.ToArray(),
                null,
                null,
                null,
                this.EffectValue,
                null);
        }
        #endregion

        /**
         * 影響をうけた敵の index 群
         */
        public List<int> TargetEnemyIndexes { get; private set; }

        /**
         * 効果値
         */
        public int EffectValue { get; private set; }

        /**
         * 残り効果ターン数
         */
        public int RemainTurn { get; private set; }
        /// <summary>
        /// Judged from EffectValue alone via BattleQuestDM.CalcIsBuff.
        /// </summary>
        public bool IsBuff { get { return BattleQuestDM.CalcIsBuff(EffectValue); } }
    }

    /**
     * 攻撃遮断
     */
    public class SERBarrierVO : SkillEffectResultVO
    {
        /// <summary>
        /// Holds only the targets and a turn count; unlike the stat buffs, it keeps no effect
        /// value.
        /// </summary>
        public SERBarrierVO(List<long> targetStudentIds, int remainTurn)
        {
            this.TargetStudentIds = targetStudentIds;
            this.RemainTurn = remainTurn;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Only the student IDs are read from res; RemainTurn starts at 0, and res.EffectValue
            // is not used.
            return new SERBarrierVO(res.TargetStudentIds.ToList(), 0);
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.Barrier; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // The effect value slot is sent as 0 because the class holds none.
            return new Private.SkillEffectResult(
                this.ResultType,
                null,
                this.TargetStudentIds.ToArray(),
                null,
                null,
                0,
                null);
        }
        #endregion

        public List<long> TargetStudentIds { get; private set; }

        /**
         * 残り効果ターン数
         */
        public int RemainTurn { get; private set; }
    }

    /**
     * 挑発
     */
    public class SERProvocationVO : SkillEffectResultVO
    {
        /// <summary>
        /// remainTurn defaults to 0, which is why Create can leave it out.
        /// </summary>
        public SERProvocationVO(long targetStudentId, long? resetStudentId, int remainTurn = 0)
        {
            this.TargetStudentId = targetStudentId;
            this.ResetStudentId = resetStudentId;
            this.RemainTurn = remainTurn;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Only the first student ID is used, so an empty array throws IndexOutOfRangeException
            // and any extra IDs are dropped. ResetStudentId is passed through as is, null
            // included.
            return new SERProvocationVO(res.TargetStudentIds[0], res.ResetStudentId);
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.Provocation; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // The single target is wrapped in a one-element array, so serializing sends exactly
            // one student ID. ResetStudentId fills the last slot.
            return new Private.SkillEffectResult(
                this.ResultType,
                null,
                new[] { this.TargetStudentId },
                null,
                null,
                0,
                this.ResetStudentId);
        }
        #endregion


        public long TargetStudentId { get; private set; }
        /// <summary>
        /// Set only by the constructor and passed through unchanged, null included.
        /// </summary>
        public long? ResetStudentId { get; private set; }

        /**
         * 残り効果ターン数
         */
        public int RemainTurn { get; private set; }
    }

    /**
     * 狙われなくさせる
     */
    public class SERHideVO : SkillEffectResultVO
    {
        /// <summary>
        /// Same fields as SERProvocationVO; remainTurn defaults to 0.
        /// </summary>
        public SERHideVO(long targetStudentId, long? resetStudentId, int remainTurn = 0)
        {
            this.TargetStudentId = targetStudentId;
            this.ResetStudentId = resetStudentId;
            this.RemainTurn = remainTurn;
        }

        public static SkillEffectResultVO Create(Private.SkillEffectResult res)
        {
            // Takes only the first student ID from res; an empty array throws, and additional IDs
            // are ignored.
            return new SERHideVO(res.TargetStudentIds[0], res.ResetStudentId);
        }

        #region SkillEffectResultVO members

        public override QuestSkillEffectResultType ResultType { get { return QuestSkillEffectResultType.Hide; } }

        public override Private.SkillEffectResult ToSerializableObject()
        {
            // Same argument layout as SERProvocationVO; once serialized, only ResultType tells
            // Hide and Provocation apart.
            return new Private.SkillEffectResult(
                this.ResultType,
                null,
                new[] { this.TargetStudentId },
                null,
                null,
                0,
                this.ResetStudentId);
        }
        #endregion

        public long TargetStudentId { get; private set; }
        /// <summary>
        /// Set only by the constructor and serialized as is, null included.
        /// </summary>
        public long? ResetStudentId { get; private set; }

        /**
         * 残り効果ターン数
         */
        public int RemainTurn { get; private set; }
    }
}
