/*
 * Turns an item VO into display data for the strengthening item list. It classifies the item type
 * into three skill-item flags and formats the amount label.
 */
using Product.DM;
using UnityEngine;

namespace Product.View.Model
{
    /// <summary>
    /// 育成装備一覧画面のアイテムのModel
    /// </summary>
    public class UnitStrengthenItemInfo
    {
        /// <summary>
        /// インスタンスを生成する。
        /// </summary>
        /// <param name="vo">アイテムVO</param>
        public UnitStrengthenItemInfo(ItemVO vo)
        {
            // The quest flag covers the student and yokai quest types, both single-skill and
            // all-skill.
            this.IsQuestSkill = vo.ItemType == ItemType.StrengthenStudentQuestSkill
                || vo.ItemType == ItemType.StrengthenStudentQuestAllSkill
                || vo.ItemType == ItemType.StrengthenYokaiQuestSkill
                || vo.ItemType == ItemType.StrengthenYokaiQuestAllSkill;

            // The all-skill flag covers the four all-skill types: quest and guild, student and
            // yokai.
            this.IsAllSkill = vo.ItemType == ItemType.StrengthenStudentQuestAllSkill
                || vo.ItemType == ItemType.StrengthenYokaiQuestAllSkill
                || vo.ItemType == ItemType.StrengthenStudentGvgAllSkill
                || vo.ItemType == ItemType.StrengthenYokaiGvgAllSkill;

            // IsSkill adds the two guild single-skill types to the other two flags, so it is true
            // for all eight skill item types and false for any other item type.
            this.IsSkill = this.IsQuestSkill
                || this.IsAllSkill
                || vo.ItemType == ItemType.StrengthenStudentGvgSkill
                || vo.ItemType == ItemType.StrengthenYokaiGvgSkill;

            this.ItemMId = vo.Id;
            this.Name = vo.Name;
            this.Amount = vo.Amount;
            // An amount of exactly 1 shows no label; any other amount, including 0, is formatted
            // with the localized quantity text.
            this.AmountText = vo.Amount == 1 ? string.Empty : string.Format(Localizer.Localize("UI_PARAM_ITEM_QUANTITY"), this.Amount);
            this.AssetPath = vo.ThumbnailAssetPath;
        }

        /// <summary>
        /// スキルアイテムか
        /// </summary>
        public bool IsSkill { get; private set; }

        /// <summary>
        /// スキル全体強化アイテムか
        /// </summary>
        public bool IsAllSkill { get; private set; }

        /// <summary>
        /// クエストスキルアイテムか
        /// </summary>
        public bool IsQuestSkill { get; private set; }

        /// <summary>
        /// アイテムマスターID
        /// </summary>
        public int ItemMId { get; private set; }

        /// <summary>
        /// アイテム名
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// アイテム数
        /// </summary>
        public int Amount { get; private set; }

        /// <summary>
        /// アイテム数の表示名
        /// </summary>
        public string AmountText { get; private set; }

        /// <summary>
        /// アイテムの画像へのアセットパス
        /// </summary>
        public string AssetPath { get; private set; }
    }
}
