/*
 * Prepares card data for the strengthening screens. A base-card view splits a card's skills into
 * quest and guild groups and records whether every skill in each group is at max level. A diff
 * record turns a parameter's new value and its change into display strings for the result screen.
 */
using System.Collections.Generic;
using Product.DM;
using UnityEngine;

namespace Product.View.Model
{
    /// <summary>
    /// 育成のベースカードで表示用として利用する情報。
    /// </summary>
    public class StrengthenBaseCardInfo : UnitListInfo
    {
        /// <summary>
        /// 生徒カードから生成する
        /// </summary>
        /// <param name="vo">生徒カード情報</param>
        /// <param name="index">所持順の番号（0始まり）</param>
        public StrengthenBaseCardInfo(MyStudentCardVO vo, int index)
            : base(vo, index)
        {
            // Skill grouping runs in each constructor after the base constructor, because it reads
            // the Skills that UnitListInfo supplies.
            this.InitializeSkill();
        }

        /// <summary>
        /// 妖怪カードから生成する
        /// </summary>
        /// <param name="vo">妖怪カード情報</param>
        /// <param name="index">所持順の番号（0始まり）</param>
        public StrengthenBaseCardInfo(MyYokaiCardVO vo, int index)
            : base(vo, index)
        {
            this.InitializeSkill();
        }

        /// <summary>
        /// クエストスキルの全てのLvが最大値か
        /// </summary>
        public bool IsQuestSkillAllMaxLv { get; private set; }

        /// <summary>
        /// ギルドスキルの全てのLvが最大値か
        /// </summary>
        public bool IsGvgSkillAllMaxLv { get; private set; }

        /// <summary>
        /// クエストスキル情報
        /// </summary>
        public List<CardSkillInfo> QuestSkills { get; private set; }

        /// <summary>
        /// ギルドスキル情報
        /// </summary>
        public List<CardSkillInfo> GvgSkills { get; private set; }

        /// <summary>
        /// 保持するスキル情報を元に、表示用スキル情報を初期化する
        /// </summary>
        private void InitializeSkill()
        {
            // Evolution skills are left out of both lists; every other skill goes to exactly one
            // list by IsQuestSkill.
            this.QuestSkills = this.Skills.Where(s => s.IsQuestSkill && !s.IsEvolutionSkill).ToList();
            this.GvgSkills = this.Skills.Where(s => !s.IsQuestSkill && !s.IsEvolutionSkill).ToList();

            // All returns true for an empty list, so a card with no skills of a kind counts as all
            // max level.
            this.IsQuestSkillAllMaxLv = this.QuestSkills.All(q => q.IsLvMax);
            this.IsGvgSkillAllMaxLv = this.GvgSkills.All(q => q.IsLvMax);
        }
    }

    /// <summary>
    /// 育成結果画面に表示するステータスの変化情報。
    /// </summary>
    public class UnitStrengthenStatusDiffInfo
    {
        public UnitStrengthenStatusDiffInfo(string paramName, int paramValue, int diffValue, bool isRate = false, bool isShowDiff = true)
        {
            this.ParamName = paramName;
            // Example: paramValue 50, diffValue -3 and isRate true give "50%", sign "-", value
            // "3%" and ExistDiff true; a diffValue of 0 gives sign "+", value "0" and ExistDiff
            // false.
            this.ParamValue = paramValue + (isRate ? "%" : string.Empty);
            this.DiffSign = diffValue >= 0 ? "+" : "-";
            this.DiffValue = Mathf.Abs(diffValue) + (isRate ? "%" : string.Empty);
            this.ExistDiff = diffValue != 0;
            this.IsShowDiff = isShowDiff;
        }

        /// <summary>
        /// パラメータ名。
        /// </summary>
        public string ParamName { get; private set; }

        /// <summary>
        /// パラメータの値。
        /// </summary>
        public string ParamValue { get; private set; }

        /// <summary>
        /// パラメータの変化符合。
        /// </summary>
        public string DiffSign { get; private set; }

        /// <summary>
        /// パラメータの変化値。
        /// </summary>
        public string DiffValue { get; private set; }

        /// <summary>
        /// 変化値が存在するか。
        /// </summary>
        public bool ExistDiff { get; private set; }

        /// <summary>
        /// 変化値を表示するか。
        /// </summary>
        public bool IsShowDiff { get; private set; }
    }
}
