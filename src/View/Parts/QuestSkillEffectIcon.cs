using System;

namespace Product.View.Parts
{
    /// <summary>
    /// クエストのスキル効果（バフ・デバフ・状態）のアイコン種別
    /// </summary>
    /// <remarks>
    /// One bit a value, so a buff and its debuff can be tested together (see
    /// QuestSkillEffectIconParts.IsIconType). Debuff icons use the buff sprite turned upside down.
    /// </remarks>
    [Flags]
    public enum QuestSkillEffectIcon
    {
        None = 0,
        /// <summary>攻撃力上昇</summary>
        OffenseBuff = 1 << 0,
        /// <summary>攻撃力低下</summary>
        OffenseDebuff = 1 << 1,
        /// <summary>防御力上昇</summary>
        DefenceBuff = 1 << 2,
        /// <summary>防御力低下</summary>
        DefenceDebuff = 1 << 3,
        /// <summary>クリティカルパワー上昇</summary>
        CriticalPowerBuff = 1 << 4,
        /// <summary>クリティカルパワー低下</summary>
        CriticalPowerDebuff = 1 << 5,
        /// <summary>クリティカル率上昇</summary>
        CriticalRateBuff = 1 << 6,
        /// <summary>クリティカル率低下</summary>
        CriticalRateDebuff = 1 << 7,
        /// <summary>状態異常無効</summary>
        Barrier = 1 << 8,
        /// <summary>挑発状態</summary>
        Provocation = 1 << 9,
        /// <summary>隠密状態</summary>
        Hide = 1 << 10,
    }
}
