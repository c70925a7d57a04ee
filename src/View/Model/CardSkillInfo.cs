using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// スキル情報.
    /// </summary>
    public class CardSkillInfo
    {
        /// <summary>
        /// スキル情報.
        /// クエストスキル
        /// </summary>
        public CardSkillInfo(QuestSkillVO vo, bool isYokai, bool isEvolutionSkill = false)
            : this(vo.QuestSkillMId, vo.Name, vo.AssetPath, vo.Lv, vo.Sp, vo.Description)
        {
            // Only quest skills can be created through the public constructor, so IsQuestSkill is
            // always true.
            IsQuestSkill = true;
            IsYokaiSkill = isYokai;
            IsEvolutionSkill = isEvolutionSkill;
        }

        /// <summary>
        /// スキル情報.
        /// </summary>
        private CardSkillInfo(int id, string name, string iconAssetPath, int lv, int sp, string description)
        {
            Id = id;
            Name = name;
            IconAssetPath = iconAssetPath;
            Lv = lv;
            // Equality test, so a level above the maximum is not treated as max.
            IsLvMax = Lv == AppParameter.MaxSkillLv;
            Sp = sp;
            Description = description;
        }

        /// <summary>
        /// スキルマスタID.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// クエストスキルかどうか.
        /// </summary>
        public bool IsQuestSkill { get; private set; }

        /// <summary>
        /// 妖怪スキルかどうか.
        /// </summary>
        public bool IsYokaiSkill { get; private set; }

        /// <summary>
        /// スキル名.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// スキルアイコンのアセットパス.
        /// </summary>
        public string IconAssetPath { get; private set; }

        /// <summary>
        /// スキルのレベル.
        /// </summary>
        public int Lv { get; private set; }

        /// <summary>
        /// レベルが最大かどうか.
        /// </summary>
        public bool IsLvMax { get; private set; }

        /// <summary>
        /// スキル使用するSP.
        /// </summary>
        public int Sp { get; private set; }

        /// <summary>
        /// スキル説明.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// スキルを使うか.
        /// </summary>
        public bool IsUseSpSkill
        {
            get
            {
                // Students' skills use SP; yokai skills do not.
                return !IsYokaiSkill;
            }
        }
        /// <summary>
        /// 進化スキルかどうか.
        /// </summary>
        public bool IsEvolutionSkill { get; private set; }
    }
}
