/*
 * Battle command results that carry little or no data: an enemy buff ending, annihilation,
 * resurrection, wave end, battle end, a cross point gain and an intimacy gain. Each class pairs a
 * static Create, which builds it from a Private.BattleCommandResult, with ToSerializableObject,
 * which turns it back into one, and names its kind through ResultType. Every kind uses the same
 * 18-argument serializable shape. Each class fills only the slots it uses and passes 0, null,
 * false or a fixed enum value in the rest.
 */
using UnityEngine;

namespace Product.DM {
    /*
     * 敵のバフ切れ
     */
    public class BCREnemyBuffEnd : BattleCommandResultVO {
        /// <summary>
        /// Both values are set only here; the private setters leave no way to change them
        /// afterwards.
        /// </summary>
        public BCREnemyBuffEnd(int enemyIndex, BattleBuffType buffType) {
            this.EnemyIndex = enemyIndex;
            this.BuffType = buffType;
        }

        /// <summary>
        /// Reads only EnemyIndex and BuffType from res; every other field of res is ignored.
        /// </summary>
        public static BattleCommandResultVO Create(Private.BattleCommandResult res) {
            return new BCREnemyBuffEnd(res.EnemyIndex, res.BuffType);
        }

        #region BattleCommandResultVO members

        public override BattleCommandResultType ResultType { get { return BattleCommandResultType.EnemyBuffEnd; } }

        /// <summary>
        /// Only the third argument (EnemyIndex) and the fourteenth (BuffType) carry this result's
        /// data. The rest are the same filler values that the data-less results below send.
        /// </summary>
        public override Private.BattleCommandResult ToSerializableObject() {
            return new Private.BattleCommandResult(
                this.ResultType,
                0L,
                this.EnemyIndex,
                null,
                null,
                0,
                null,
                BattleYokaiAttackType.Power,
                0,
                null,
                null,
                null,
                null,
                this.BuffType,
                false, 
                false,
                false,
                0);
        }
        #endregion


        public int EnemyIndex { get; private set; }

        public BattleBuffType BuffType { get; private set; }
    }

    public class BCRAnnihilatedVO : BattleCommandResultVO {

        /// <summary>
        /// Carries no data, so an instance works only as a marker whose meaning comes wholly from
        /// ResultType.
        /// </summary>
        public BCRAnnihilatedVO() {
        }

        /// <summary>
        /// res is not read, since nothing besides the kind needs restoring.
        /// </summary>
        public static BattleCommandResultVO Create(Private.BattleCommandResult res) {
            return new BCRAnnihilatedVO();
        }

        #region BattleCommandResultVO members

        public override BattleCommandResultType ResultType { get { return BattleCommandResultType.Annihilated; } }

        /// <summary>
        /// Every argument after ResultType is a filler, the same set that BCRResurrection and
        /// BCRBattleEndVO send. Once serialized, these kinds differ only in ResultType.
        /// </summary>
        public override Private.BattleCommandResult ToSerializableObject() {
            return new Private.BattleCommandResult(
                this.ResultType,
                0L,
                0,
                null,
                null,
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
                0);
        }
        #endregion


    }


    public class BCRResurrection : BattleCommandResultVO {

        /// <summary>
        /// A data-less marker like BCRAnnihilatedVO; only ResultType identifies it.
        /// </summary>
        public BCRResurrection() {
        }

        /// <summary>
        /// res is ignored because the class holds no fields to restore.
        /// </summary>
        public static BattleCommandResultVO Create(Private.BattleCommandResult res) {
            return new BCRResurrection();
        }

        #region BattleCommandResultVO members

        public override BattleCommandResultType ResultType { get { return BattleCommandResultType.Resurrection; } }

        public override Private.BattleCommandResult ToSerializableObject() {
            return new Private.BattleCommandResult(
                this.ResultType,
                0L,
                0,
                null,
                null,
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
                0);
        }
        #endregion


    }


    public class BCRWaveEndVO : BattleCommandResultVO {

        /// <summary>
        /// The wave number is the only data this result carries.
        /// </summary>
        public BCRWaveEndVO(int waveIndex) {
            this.WaveIndex = waveIndex;
        }

        /// <summary>
        /// Restores WaveIndex from res.WaveIndex and ignores the other fields.
        /// </summary>
        public static BattleCommandResultVO Create(Private.BattleCommandResult res) {
            return new BCRWaveEndVO(res.WaveIndex);
        }

        #region BattleCommandResultVO members

        public override BattleCommandResultType ResultType { get { return BattleCommandResultType.WaveEnd; } }

        public override Private.BattleCommandResult ToSerializableObject() {
            // WaveIndex goes in the last argument, where the other results in this file pass 0;
            // all other slots are fillers.
            return new Private.BattleCommandResult(
                this.ResultType,
                0L,
                0,
                null,
                null,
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
                WaveIndex);
        }
        #endregion


        public int WaveIndex { get; private set; }
    }

    public class BCRBattleEndVO : BattleCommandResultVO {

        /// <summary>
        /// Data-less marker; ResultType alone identifies the end of the battle.
        /// </summary>
        public BCRBattleEndVO() {
        }

        public static BattleCommandResultVO Create(Private.BattleCommandResult res) {
            return new BCRBattleEndVO();
        }

        #region BattleCommandResultVO members

        public override BattleCommandResultType ResultType { get { return BattleCommandResultType.BattleEnd; } }

        public override Private.BattleCommandResult ToSerializableObject() {
            return new Private.BattleCommandResult(
                this.ResultType,
                0L,
                0,
                null,
                null,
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
                0);
        }
        #endregion
    }

    public class BCRCrossPoint : BattleCommandResultVO {
        /// <summary>
        /// AdditionalCrossPoint is set only here, so an instance keeps the amount it was built
        /// with.
        /// </summary>
        public BCRCrossPoint(int additionalCrossPoint) {
            this.AdditionalCrossPoint = additionalCrossPoint;
        }

        /// <summary>
        /// res is not read, and the instance built here has AdditionalCrossPoint 0.
        /// </summary>
        public static BattleCommandResultVO Create(Private.BattleCommandResult res) {
            return new BCRCrossPoint(0);
        }

        #region BattleCommandResultVO members

        public override BattleCommandResultType ResultType { get { return BattleCommandResultType.AddCrossPoint; } }

        /// <summary>
        /// No argument carries AdditionalCrossPoint; every slot after ResultType holds a filler
        /// value.
        /// </summary>
        public override Private.BattleCommandResult ToSerializableObject() {
            return new Private.BattleCommandResult(
                this.ResultType,
                0L,
                0,
                null,
                null,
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
                0);
        }
        #endregion


        public int AdditionalCrossPoint { get; private set; }
    }


    public class BCRAddIntimacy : BattleCommandResultVO {
        /// <summary>
        /// The display text is formatted once, here. The localized UI_PARAM_TRUST_FORMAT string
        /// serves as the string.Format pattern with additionalIntimacy as argument 0, so for 5 a
        /// {0} placeholder becomes "5". Because every setter is private, the text and the number
        /// stay in step for the life of the instance.
        /// </summary>
        public BCRAddIntimacy(int additionalIntimacy, long studentId) {
            this.AdditionalIntimacy = additionalIntimacy;
            this.AdditionalIntimacyText = string.Format(Localizer.Localize("UI_PARAM_TRUST_FORMAT"), additionalIntimacy);
            this.StudentId = studentId;
        }

        /// <summary>
        /// Builds an instance with intimacy 0 and student ID 0 without reading res. The constructor
        /// still runs the localization lookup and the formatting.
        /// </summary>
        public static BattleCommandResultVO Create(Private.BattleCommandResult res) {
            return new BCRAddIntimacy(0, 0);
        }

        #region BattleCommandResultVO members

        public override BattleCommandResultType ResultType { get { return BattleCommandResultType.AddIntimacy; } }

        public override Private.BattleCommandResult ToSerializableObject() {
            // Neither the intimacy amount nor the student ID is passed; all slots after ResultType
            // are fillers.
            return new Private.BattleCommandResult(
                this.ResultType,
                0L,
                0,
                null,
                null,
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
                0);
        }
        #endregion


        public int AdditionalIntimacy { get; private set; }

        public long StudentId { get; private set; }


        /// <summary>
        /// Holds the text formatted at construction; it is not recomputed from AdditionalIntimacy
        /// when read.
        /// </summary>
        public string AdditionalIntimacyText { get; private set; }
    }
}
