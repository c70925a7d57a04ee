/*
 * Holds the data for the strengthening confirm and result screens. Limit-break and
 * skill-strengthen results read the server's status flags and build before/after diffs per stat.
 * Each result class has a public constructor per card kind that chains into a private one, which
 * sets coin, status, result unit and an empty diff list. The public constructor then fills the
 * diff by comparing the card before and after. Parameterless constructors build placeholder
 * results with nearly every flag set, and the confirm classes turn a dry-run result into a confirm
 * text and a list of warnings.
 */
using Product.DM;
using System;
using System.Collections.Generic;

namespace Product.View.Model
{
    /// <summary>
    /// 育成結果画面に表示するリミットブレイク情報。
    /// </summary>
    public class UnitLimitBreakResultInfo : IUnitStrengthenResultInfo
    {
        /// <summary>
        /// リミットブレイク結果。
        /// </summary>
        private readonly LimitBreakResultStatusType resultStatus;

        /// <summary>
        /// ダミー情報の生成。
        /// </summary>
        public UnitLimitBreakResultInfo()
        {
            // 表示用に適当に達成してたことにしておく
            var values = Enum.GetValues(typeof(LimitBreakResultStatusType));
            // Every defined value of the status enum is ORed in, so the placeholder starts with
            // all flags set.
            foreach (LimitBreakResultStatusType value in values)
            {
                this.resultStatus |= value;
            }

            // XOR clears the Ok and NotEnoughCoin bits that the loop just set, so the placeholder
            // reports every other outcome but not a failure for lack of coin.
            this.resultStatus ^= LimitBreakResultStatusType.Ok;
            this.resultStatus ^= LimitBreakResultStatusType.NotEnoughCoin;
        }

        /// <summary>
        /// 生徒リミットブレイクの情報を元に生成。
        /// </summary>
        /// <param name="baseCard">リミットブレイク実行カード情報</param>
        /// <param name="result">リミットブレイクの結果情報</param>
        public UnitLimitBreakResultInfo(UnitListInfo baseCard, LimitBreakStudentResultVO result)
            : this(result.Status, result.Coin, new UnitListInfo(result.ResultStudentCardVO, baseCard.Index.Value))
        {
            // Runs after the chained constructor has created StatusDiff and ResultUnitInfo, which
            // it fills and reads; the result unit reuses the base card's Index, which must have a
            // value.
            this.SetStatusDiff(baseCard, this.ResultUnitInfo);
        }

        /// <summary>
        /// 妖怪リミットブレイクの情報を元に生成。
        /// </summary>
        /// <param name="baseCard">リミットブレイク実行カード情報</param>
        /// <param name="result">リミットブレイクの結果情報</param>
        public UnitLimitBreakResultInfo(UnitListInfo baseCard, LimitBreakYokaiResultVO result)
            : this(result.Status, result.Coin, new UnitListInfo(result.ResultYokaiCardVO, baseCard.Index.Value))
        {
            // Same flow as the student constructor, with the result unit built from the yokai
            // result card.
            this.SetStatusDiff(baseCard, this.ResultUnitInfo);
        }

        /// <summary>
        /// 強化の情報を元に生成。
        /// </summary>
        /// <param name="status">リミットブレイク結果ステータス</param>
        /// <param name="coin">消費ゴールド</param>
        /// <param name="resultUnitInfo">結果ユニット情報</param>
        private UnitLimitBreakResultInfo(LimitBreakResultStatusType status, int coin, UnitListInfo resultUnitInfo)
        {
            this.Coin = coin;
            this.resultStatus = status;
            this.ResultUnitInfo = resultUnitInfo;
            // Starts empty; only the public card constructors fill it, so a placeholder result
            // shows no diffs.
            this.StatusDiff = new List<UnitStrengthenStatusDiffInfo>();
        }

        /// <summary>
        /// コイン。
        /// </summary>
        public int Coin { get; private set; }

        /// <summary>
        /// コイン表現文字列。
        /// </summary>
        public string CoinText
        {
            get
            {
                // Coin is placed into the localized format string on every read.
                return string.Format(Localizer.Localize("UI_PARAM_PAY_COIN_FORMAT"), this.Coin);
            }
        }

        /// <summary>
        /// コイン不足で強化失敗したか。
        /// </summary>
        public bool IsNotEnoughCoin
        {
            // Each of these properties tests one flag of the server status, so several can be true
            // at once.
            get { return (this.resultStatus & LimitBreakResultStatusType.NotEnoughCoin) != 0; }
        }

        /// <summary>
        /// 既に強化回数が満了に達していたか。
        /// </summary>
        public bool IsMaxStrengthenCount
        {
            get { return (this.resultStatus & LimitBreakResultStatusType.AlreadyMaxLimitBreak) != 0; }
        }

        /// <summary>
        /// 強化を実行したために強化回数が満了に達したか。
        /// </summary>
        public bool IsBecomeMaxCount
        {
            // AlreadyMaxLimitBreak above means the card was at its cap before this run;
            // BecomeMaxLimitBreak here means this run reached the cap.
            get { return (this.resultStatus & LimitBreakResultStatusType.BecomeMaxLimitBreak) != 0; }
        }

        /// <summary>
        /// スキルLv1持ちを超えていたか。
        /// </summary>
        public bool IsIncludeSkillLv1Over
        {
            get { return (this.resultStatus & LimitBreakResultStatusType.IncludeSkillLv1Over) != 0; }
        }

        /// <summary>
        /// 結果ユニット情報。
        /// </summary>
        public UnitListInfo ResultUnitInfo { get; private set; }

        /// <summary>
        /// ステータス変化情報。
        /// </summary>
        public List<UnitStrengthenStatusDiffInfo> StatusDiff { get; private set; }

        /// <summary>
        /// 再生するボイスのパス。
        /// </summary>
        public string VoicePath { get { return null; } }

        /// <summary>
        /// ステータスの変化情報を作成。
        /// </summary>
        /// <param name="beforeUnitInfo">実行前のユニット。</param>
        /// <param name="afterUnitInfo">実行後のユニット。</param>
        private void SetStatusDiff(UnitListInfo beforeUnitInfo, UnitListInfo afterUnitInfo)
        {
            // 最大Lvの変化情報
            this.StatusDiff.Add(new UnitStrengthenStatusDiffInfo(
                paramName: Localizer.Localize("UI_TITLE_LEVEL_UPPER_LIMIT"),
                paramValue: afterUnitInfo.MaxLv,
                diffValue: afterUnitInfo.MaxLv - beforeUnitInfo.MaxLv,
                isRate: false,
                isShowDiff: true));

            // リミットブレイク最大数の変化情報
            this.StatusDiff.Add(new UnitStrengthenStatusDiffInfo(
                paramName: Localizer.Localize("UI_TITLE_LIMIT_BREAK"),
                paramValue: afterUnitInfo.LimitBreakCount,
                diffValue: afterUnitInfo.LimitBreakCount - beforeUnitInfo.LimitBreakCount,
                isRate: false,
                isShowDiff: true));
        }
    }

    /// <summary>
    /// 育成結果画面に表示する生徒のスキル強化情報。
    /// </summary>
    public class UnitSkillStrengthenResultInfo : IUnitStrengthenResultInfo
    {
        /// <summary>
        /// 強化結果。
        /// </summary>
        private readonly StrengthenSkillResultStatusType resultStatus;

        /// <summary>
        /// ダミー情報の生成。
        /// </summary>
        public UnitSkillStrengthenResultInfo()
        {
            // 表示用に適当に達成してたことにしておく
            var values = Enum.GetValues(typeof(StrengthenSkillResultStatusType));
            foreach (StrengthenSkillResultStatusType value in values)
            {
                // As in the limit-break placeholder, all flags are set first and the Ok and
                // NotEnoughCoin bits are then cleared by XOR.
                this.resultStatus |= value;
            }
            this.resultStatus ^= StrengthenSkillResultStatusType.Ok;
            this.resultStatus ^= StrengthenSkillResultStatusType.NotEnoughCoin;
        }

        /// <summary>
        /// 生徒の強化の情報を元に生成。
        /// </summary>
        /// <param name="isQuestSkill">クエスト強化か</param>
        /// <param name="beforeCard">スキル強化実行カード情報</param>
        /// <param name="result">スキル強化の結果情報</param>
        public UnitSkillStrengthenResultInfo(bool isQuestSkill, StrengthenBaseCardInfo beforeCard, StrengthenStudentSkillResultVO result)
            : this(result.Status, result.Coin, new StrengthenBaseCardInfo(result.ResultStudentCardVO, beforeCard.Index.Value))
        {
            // The result unit was built as a StrengthenBaseCardInfo in the chained call, so the as
            // cast yields that object and not null.
            this.SetSkillDiff(isQuestSkill, beforeCard, this.ResultUnitInfo as StrengthenBaseCardInfo);
        }

        /// <summary>
        /// 妖怪の強化の情報を元に生成。
        /// </summary>
        /// <param name="isQuestSkill">クエスト強化か</param>
        /// <param name="beforeCard">スキル強化実行カード情報</param>
        /// <param name="result">スキル強化の結果情報</param>
        public UnitSkillStrengthenResultInfo(bool isQuestSkill, StrengthenBaseCardInfo beforeCard, StrengthenYokaiSkillResultVO result)
            : this(result.Status, result.Coin, new StrengthenBaseCardInfo(result.ResultYokaiCardVO, beforeCard.Index.Value))
        {
            this.SetSkillDiff(isQuestSkill, beforeCard, this.ResultUnitInfo as StrengthenBaseCardInfo);
        }

        /// <summary>
        /// 強化の情報を元に生成。
        /// </summary>
        /// <param name="status">強化結果ステータス</param>
        /// <param name="coin">消費ゴールド</param>
        /// <param name="resultUnitInfo">結果ユニット情報</param>
        private UnitSkillStrengthenResultInfo(StrengthenSkillResultStatusType status, int coin, UnitListInfo resultUnitInfo)
        {
            this.resultStatus = status;
            this.Coin = coin;
            this.ResultUnitInfo = resultUnitInfo;
            // Empty until SetSkillDiff fills it; placeholder results keep it empty, and their
            // IsNothingLvUp stays false.
            this.StatusDiff = new List<UnitStrengthenStatusDiffInfo>();
        }

        /// <summary>
        /// コイン。
        /// </summary>
        public int Coin { get; private set; }

        /// <summary>
        /// コイン表現文字列。
        /// </summary>
        public string CoinText
        {
            get
            {
                return string.Format(Localizer.Localize("UI_PARAM_PAY_COIN_FORMAT"), this.Coin);
            }
        }

        /// <summary>
        /// コイン不足で強化失敗したか。
        /// </summary>
        public bool IsNotEnoughCoin
        {
            get { return (this.resultStatus & StrengthenSkillResultStatusType.NotEnoughCoin) != 0; }
        }

        /// <summary>
        /// 強化を実行したために強化回数が満了に達したか。
        /// </summary>
        public bool IsBecomeMaxCount
        {
            // Skill strengthening never reports reaching the cap; the max case is covered only by
            // IsMaxStrengthenCount through AlreadyMaxLv.
            get { return false; }
        }

        /// <summary>
        /// 既に強化回数が満了に達していたか。
        /// </summary>
        public bool IsMaxStrengthenCount
        {
            get { return (this.resultStatus & StrengthenSkillResultStatusType.AlreadyMaxLv) != 0; }
        }

        /// <summary>
        /// 結果ユニット情報。
        /// </summary>
        public UnitListInfo ResultUnitInfo { get; private set; }

        /// <summary>
        /// ステータス変化情報。
        /// </summary>
        public List<UnitStrengthenStatusDiffInfo> StatusDiff { get; private set; }

        /// <summary>
        /// レベルアップしなかったか。
        /// </summary>
        public bool IsNothingLvUp { get; private set; }

        /// <summary>
        /// 再生するボイスのパス。
        /// </summary>
        public string VoicePath { get { return null; } }

        /// <summary>
        /// スキルLvの変化情報を作成。
        /// </summary>
        /// <param name="isQuestSkill">クエスト強化か</param>
        /// <param name="beforeCard">実行前のユニット。</param>
        /// <param name="afterCard">実行後のユニット。</param>
        private void SetSkillDiff(bool isQuestSkill, StrengthenBaseCardInfo beforeCard, StrengthenBaseCardInfo afterCard)
        {
            // The same flag picks the quest group or the guild group from both cards.
            List<CardSkillInfo> beforeSkills = isQuestSkill ? beforeCard.QuestSkills : beforeCard.GvgSkills;
            List<CardSkillInfo> afterSkills = isQuestSkill ? afterCard.QuestSkills : afterCard.GvgSkills;
            // Skills are paired by position, so both lists must be in the same order and
            // beforeSkills must hold at least as many entries as afterSkills. Example: a skill at
            // Lv 3 before and Lv 5 after gives value "5", sign "+" and diff "2" under the old
            // skill's name.
            for (int index = 0; index < afterSkills.Count; index++)
            {
                var beforeSkill = beforeSkills[index];
                var afterSkill = afterSkills[index];

                // 通常スキルのLvの変化情報
                this.StatusDiff.Add(new UnitStrengthenStatusDiffInfo(
                    paramName: beforeSkill.Name,
                    paramValue: afterSkill.Lv,
                    diffValue: afterSkill.Lv - beforeSkill.Lv,
                    isRate: false,
                    isShowDiff: true));
            }

            // True when every skill diff is zero, and also when the group has no skills, since All
            // over an empty list is true.
            this.IsNothingLvUp = this.StatusDiff.All(d => !d.ExistDiff);
        }
    }

    /// <summary>
    /// 育成確認画面に表示する生徒の強化情報。
    /// </summary>
    public class UnitStrengthenConfirmInfo : IStrengthenConfirmInfo
    {
        /// <summary>
        /// 育成確認画面に表示する生徒の強化情報の生成。
        /// </summary>
        /// <param name="dryrunResult">結果を元に生成</param>
        /// <param name="isYokai">対象の強化が妖怪か</param>
        public UnitStrengthenConfirmInfo(bool isYokai, UnitStrengthenResultInfo dryrunResult)
        {
            // Only the character type name is copied from the dry-run's result unit; it is reused
            // in the skill-level warning.
            this.CharacterTypeName = dryrunResult.ResultUnitInfo.CharacterTypeName;
            this.ConfirmText = Localizer.Localize("UI_DES_STRENGTHENING_CONFIRM");

            var warningTexts = new List<string>();

            // Warnings are added in a fixed order: high rarity, reaching the level cap, then
            // skills above level 1. Any of them may be missing, so the array can be empty.
            if (dryrunResult.IsIncludeHighRare)
            {
                string warning = Localizer.Localize("UI_DES_STRENGTHENING_OVER_REALITY");
                // The rarity threshold from AppParameter, for yokai or for students, fills the
                // high-rarity format together with the localized character type.
                int targetRank = isYokai ? AppParameter.YokaiHighRareForStrengthen : AppParameter.StudentHighRareForStrengthen;
                string characterType = Localizer.Localize(isYokai ? "UI_TITLE_MONSTER" : "UI_TITLE_STUDENT");

                warningTexts.Add(string.Format(warning, targetRank, characterType));
            }

            // On the dry run this means the strengthening would reach the level cap.
            if (dryrunResult.IsBecomeMaxCount)
            {
                warningTexts.Add(Localizer.Localize("UI_DES_LEVEL_UPPER_LIMIT"));
            }

            if (dryrunResult.IsIncludeSkillLv1Over)
            {
                warningTexts.Add(string.Format(Localizer.Localize("UI_DES_SKILL_LV1_NOT_ONLY_CONFIRM"), this.CharacterTypeName));
            }

            this.WarningTexts = warningTexts.ToArray();
        }

        /// <summary>
        /// キャラクタ種別名。
        /// </summary>
        public string CharacterTypeName
        {
            get; private set;
        }

        /// <summary>
        /// 確認文。
        /// </summary>
        public string ConfirmText
        {
            get;
            private set;
        }

        /// <summary>
        /// 警告。
        /// </summary>
        public string[] WarningTexts
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// 育成確認画面に表示するリミットブレイク情報。
    /// </summary>
    public class UnitLimitBreakConfirmInfo : IStrengthenConfirmInfo
    {
        /// <summary>
        /// 育成確認画面に表示するリミットブレイク情報の生成。
        /// </summary>
        /// <param name="dryrunResult">結果を元に生成</param>
        public UnitLimitBreakConfirmInfo(UnitLimitBreakResultInfo dryrunResult)
        {
            // Unlike the strengthening confirm, this one has no high-rarity check and uses the
            // limit-break texts for the confirm line and the cap warning.
            this.CharacterTypeName = dryrunResult.ResultUnitInfo.CharacterTypeName;
            this.ConfirmText = Localizer.Localize("UI_DES_LIMIT_BREAK_CONFIRM");

            var warningTexts = new List<string>();

            if (dryrunResult.IsBecomeMaxCount)
            {
                warningTexts.Add(Localizer.Localize("UI_DES_LIMIT_BREAK_UPPER_LIMIT"));
            }

            if (dryrunResult.IsIncludeSkillLv1Over)
            {
                warningTexts.Add(string.Format(Localizer.Localize("UI_DES_SKILL_LV1_NOT_ONLY_CONFIRM"), this.CharacterTypeName));
            }

            this.WarningTexts = warningTexts.ToArray();
        }

        /// <summary>
        /// キャラクタ種別名。
        /// </summary>
        public string CharacterTypeName
        {
            get; private set;
        }

        /// <summary>
        /// 確認文。
        /// </summary>
        public string ConfirmText
        {
            get;
            private set;
        }

        /// <summary>
        /// 警告。
        /// </summary>
        public string[] WarningTexts
        {
            get;
            private set;
        }
    }
}
