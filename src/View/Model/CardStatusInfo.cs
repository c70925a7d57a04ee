/*
 * Builds one status view shared by yokai and student cards. Both public constructors first run the
 * private constructor, which sets the common stats and creates an empty Skills list. Each
 * constructor body then adds that card type's skills and its asset paths. GetEmpty makes a
 * placeholder marked by the sentinel card id, which IsEmpty and IsMaxIntimacy check.
 */
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// カード(妖怪・学生共通)基本ステータス情報.
    /// </summary>
    public class CardStatusInfo
    {
        /// <summary>
        /// Sentinel card master id for an empty slot. IsEmpty compares against it.
        /// </summary>
        private static readonly int EmptyCardMId = -1;

        /// <summary>
        /// 指定キャラクターの無しカード情報生成.
        /// </summary>
        public static CardStatusInfo GetEmpty(CharacterType characterType)
        {
            // The placeholder has zero stats, empty name and path, no skills, and null large,
            // medium, strip, icon and thumbnail paths, because only the public constructors set
            // those.
            return new CardStatusInfo(characterType, EmptyCardMId, 0, string.Empty, string.Empty, 0,
                0, 0f, 0, 0, 0, 0, 0,
                0, 0, false, false);
        }

        /// <summary>
        /// カード(妖怪・学生共通)基本ステータス情報.
        /// </summary>
        public CardStatusInfo(YokaiCardVO vo)
            : this(CharacterType.Yokai, vo.CardMId, vo.CharacterMId, vo.Name, PathUtil.GetCardSmallPath(vo), vo.Lv, vo.Rare, (vo.IsLvMax ? 0f : (float) vo.Exp/(float) vo.NextExp), vo.Cost,
                vo.Offense, vo.Defence, vo.MaxHp, 0, 0, vo.LimitBreakCount, vo.IsEvolution, vo.IsSettingEvolutionCardMId)
        {
            // A yokai card gets exactly one quest skill. IsYokai is already true here because the
            // chained constructor has run.
            Skills.Add(new CardSkillInfo(vo.QuestSkillVO, IsYokai));
            LargeAssetPath = PathUtil.GetCardLargePath(vo);
            MediumAssetPath = PathUtil.GetCardMediumPath(vo);
            StripAssetPath = PathUtil.GetStripCardPath(vo);
            IconAssetPath = PathUtil.GetCardIconPath(vo);
            ThumbnailAssetPath = PathUtil.GetCardThumbPath(vo);
        }

        /// <summary>
        /// カード(妖怪・学生共通)基本ステータス情報.
        /// </summary>
        public CardStatusInfo(StudentCardVO vo)
            : this(CharacterType.Student, vo.CardMId, vo.CharacterMId, vo.Name, PathUtil.GetCardSmallPath(vo), vo.Lv, vo.Rare, (vo.IsLvMax ? 0f : (float) vo.Exp/(float) vo.NextExp), vo.Cost,
                vo.Offense, vo.Defence, vo.MaxHp, vo.Intimacy, vo.MaxIntimacy, vo.LimitBreakCount, vo.IsEvolution, vo.IsSettingEvolutionCardMId)
        {
            // Students have up to three quest skills; empty slots are already left out of
            // QuestSkills.
            vo.QuestSkills.ForEach(s => Skills.Add(new CardSkillInfo(s, IsYokai)));
            // The per-size paths are derived from the same student VO after the shared fields are
            // set.
            LargeAssetPath = PathUtil.GetCardLargePath(vo);
            MediumAssetPath = PathUtil.GetCardMediumPath(vo);
            StripAssetPath = PathUtil.GetStripCardPath(vo);
            IconAssetPath = PathUtil.GetCardIconPath(vo);
            ThumbnailAssetPath = PathUtil.GetCardThumbPath(vo);
        }

        /// <summary>
        /// カード(妖怪・学生共通)基本ステータス情報.
        /// </summary>
        private CardStatusInfo(CharacterType characterType, int cardMId, int characterMId, string name, string assetPath, int lv, int rarity,
            float expRate, int cost, int offense, int defence, int hp, int intimacy, int maxIntimacy, int limitBreakCount,
            bool isEvolution, bool isSettingEvolutionCard)
        {
            // Everything else in this class branches on this flag instead of keeping the
            // CharacterType.
            IsYokai = characterType == CharacterType.Yokai;
            // The type name is localized once, at construction.
            CharacterTypeName = Localizer.Localize(characterType.GetNameKey());
            CharacterMId = characterMId;
            CardMId = cardMId;
            Name = name;
            AssetPath = assetPath;
            Lv = lv;
            Rarity = rarity;
            // Progress toward the next level, from 0 to 1. For example, Exp 30 and NextExp 120
            // give 0.25. A card at max level always gets 0 from the public constructors.
            ExpRate = expRate;
            Cost = cost;
            Offense = offense;
            Defence = defence;
            Hp = hp;
            Intimacy = intimacy;
            MaxIntimacy = maxIntimacy;
            LimitBreakCount = limitBreakCount;
            // At the maximum count the localized max label is shown. Otherwise the count fills the
            // format string, so a count of 2 is inserted as {0}.
            LimitBreakCountText = limitBreakCount == AppParameter.MaxLimitBreakCount ? Localizer.Localize("UI_PARAM_MAX") : string.Format(Localizer.Localize("UI_PARAM_LIMIT_BREAK_COUNT_FORMAT"), limitBreakCount);
            IsEvolution = isEvolution;
            IsSettingEvolutionCard = isSettingEvolutionCard;
            // The list is created here, at the end of the chained constructor. The public
            // constructor bodies run after it, so they can already add skills.
            Skills = new List<CardSkillInfo>();
        }

        /// <summary>
        /// 妖怪かどうか.
        /// </summary>
        public bool IsYokai { get; private set; }

        /// <summary>
        /// カードマスタID.
        /// </summary>
        public int CardMId { get; private set; }

        /// <summary>
        /// キャラクターマスタID.
        /// </summary>
        public int CharacterMId { get; private set; }

        /// <summary>
        /// キャラクタータイプ名.
        /// </summary>
        public string CharacterTypeName { get; private set; }

        /// <summary>
        /// カード名.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// カードテクスチャのパス.
        /// </summary>
        public string AssetPath { get; private set; }

        /// <summary>
        /// レベル.
        /// </summary>
        public int Lv { get; private set; }

        /// <summary>
        /// レアリティ.
        /// </summary>
        public int Rarity { get; private set; }

        /// <summary>
        /// EXP割合.
        /// </summary>
        public float ExpRate { get; private set; }

        /// <summary>
        /// スキル呼出しコスト.
        /// </summary>
        public int Cost { get; private set; }

        /// <summary>
        /// スキル効果.攻撃コスト.
        /// </summary>
        public int Offense { get; private set; }

        /// <summary>
        /// スキル効果.防御コスト.
        /// </summary>
        public int Defence { get; private set; }

        /// <summary>
        /// スキル効果.HP.
        /// </summary>
        public int Hp { get; private set; }

        /// <summary>
        /// スキル効果.親密.
        /// </summary>
        public int Intimacy { get; private set; }

        /// <summary>
        /// スキル効果.最大親密.
        /// </summary>
        public int MaxIntimacy { get; private set; }

        /// <summary>
        /// 限界突破回数.
        /// </summary>
        public int LimitBreakCount { get; private set; }

        /// <summary>
        /// 限界突破回数.
        /// </summary>
        public string LimitBreakCountText { get; private set; }

        /// <summary>
        /// 進化状態かどうか.
        /// </summary>
        public bool IsEvolution { get; private set; }

        /// <summary>
        /// 進化設定カード.
        /// </summary>
        public bool IsSettingEvolutionCard { get; private set; }

        /// <summary>
        /// スキル.
        /// </summary>
        public List<CardSkillInfo> Skills { get; private set; }

        /// <summary>
        /// ラージカードテクスチャパス.
        /// </summary>
        public string LargeAssetPath { get; private set; }

        /// <summary>
        /// ミディアムカードテクスチャパス.
        /// </summary>
        public string MediumAssetPath { get; private set; }

        /// <summary>
        /// ストライプカードテクスチャパス.
        /// </summary>
        public string StripAssetPath { get; private set; }

        /// <summary>
        /// サムネイルテクスチャパス.
        /// </summary>
        public string ThumbnailAssetPath { get; private set; }

        /// <summary>
        /// アイコンテクスチャパス.
        /// </summary>
        public string IconAssetPath { get; private set; }

        /// <summary>
        /// 空かどうか.
        /// </summary>
        public bool IsEmpty
        {
            // True only for instances from GetEmpty, or for any card whose master id equals the
            // sentinel.
            get { return CardMId == EmptyCardMId; }
        }

        /// <summary>
        /// 最大親密度かどうか.
        /// </summary>
        public bool IsMaxIntimacy
        {
            // Yokai and empty cards are given 0 for both intimacy values, so 0 <= 0 would read as
            // max without the first two checks. Students reach max once Intimacy equals or exceeds
            // MaxIntimacy.
            get { return !IsEmpty && !IsYokai && (MaxIntimacy <= Intimacy); }
        }
    }
}
