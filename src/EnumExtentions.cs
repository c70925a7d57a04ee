/*
 * Maps the game's display enums to concrete presentation values: font sizes and colours,
 * per-character text delays, button sound paths, dictionary keys, icon asset paths, card and
 * nameplate colours, skill effect and buff conversions, and head-pat gauge rates. Every dictionary
 * key and resource icon path is built by the shared ToUpperSnake, so renaming an enum value
 * changes its key and asset name. Most lookups fall back to a neutral value for a case they do not
 * list. The attack-type, buff and effect-icon conversions throw instead, so callers must pass only
 * the values those switches list.
 */
using System;
using System.Text;
using UnityEngine;
using Product.DM;
using Product.UI.Component;
using Product.View;
using Product.View.Parts;

/// <summary>
/// 列挙値の拡張
/// </summary>
/// <remarks>
/// Turns enum values into what the view shows for them: point sizes, colours, sound and icon
/// paths, and dictionary keys. Dictionary keys are built from the value's name in upper snake
/// case, e.g. ResourceType.CopperBookmark gives UI_NAME_RESOURCE_COPPER_BOOKMARK, so the master
/// dictionary needs one row for each value that is shown.
/// </remarks>
public static class EnumExtentions
{
    #region Font

    /// <summary>
    /// 文字サイズ種別→フォントサイズ
    /// </summary>
    public static int ConvertToSize(this FontSizeType self)
    {
        // A size type without a case falls through to the return below the switch and gets 24, the
        // same as Default.
        switch (self)
        {
            case FontSizeType.Tiny: return 16;
            case FontSizeType.Small: return 20;
            case FontSizeType.Content_L: return 22;
            case FontSizeType.Default: return 24;
            case FontSizeType.Content_L_Large: return 26;
            case FontSizeType.LargeMedium: return 28;
            case FontSizeType.Large: return 32;
        }
        return 24;
    }

    /// <summary>
    /// 文字色種別→色
    /// </summary>
    public static Color ConvertToColor(this FontColorType self)
    {
        // Several types share a colour: Black, DefaultFont, Normal and Body are the same dark
        // grey, Primary matches Blue, Error matches Red, and SkillEvolutionYellow matches
        // ListYellow. Changing one of them here does not change the others.
        switch (self)
        {
            case FontColorType.White: return new Color(1f, 1f, 1f, 1f);
            case FontColorType.Black: return new Color(0.2f, 0.2f, 0.2f, 1f);
            case FontColorType.DeepBlack: return new Color(0f, 0f, 0f, 1f);
            case FontColorType.Red: return new Color(0.9f, 0.24f, 0.24f, 1f);
            case FontColorType.Gray: return new Color(0.55f, 0.55f, 0.55f, 1f);
            case FontColorType.Orange: return new Color(0.97f, 0.55f, 0.12f, 1f);
            case FontColorType.Green: return new Color(0.2f, 0.7f, 0.3f, 1f);
            case FontColorType.Skyblue: return new Color(0.4f, 0.75f, 0.95f, 1f);
            case FontColorType.Blue: return new Color(0.12f, 0.35f, 0.8f, 1f);
            case FontColorType.Pink: return new Color(0.96f, 0.5f, 0.66f, 1f);
            case FontColorType.LightYellow: return new Color(1f, 0.95f, 0.6f, 1f);
            case FontColorType.LightBlue: return new Color(0.55f, 0.8f, 1f, 1f);
            case FontColorType.ListYellow: return new Color(1f, 0.85f, 0.3f, 1f);
            case FontColorType.ListGray: return new Color(0.45f, 0.45f, 0.45f, 1f);
            case FontColorType.DefaultFont: return new Color(0.2f, 0.2f, 0.2f, 1f);
            case FontColorType.Normal: return new Color(0.2f, 0.2f, 0.2f, 1f);
            case FontColorType.Body: return new Color(0.2f, 0.2f, 0.2f, 1f);
            case FontColorType.Primary: return new Color(0.12f, 0.35f, 0.8f, 1f);
            case FontColorType.Error: return new Color(0.9f, 0.24f, 0.24f, 1f);
            case FontColorType.SkillEvolutionYellow: return new Color(1f, 0.85f, 0.3f, 1f);
        }
        // Any colour type without a case here is drawn white.
        return Color.white;
    }

    /// <summary>
    /// テキスト速度（1: 遅い ～ 5: 速い）→一文字あたりの表示秒数
    /// </summary>
    /// <remarks>
    /// Values outside 1 to 5 are taken as the nearest end; 3 is the default setting.
    /// </remarks>
    public static float ConvertAppearanceSpeed(this int textSpeed)
    {
        // Clamping happens before the switch, so 0 or a negative speed plays like 1 (0.12 s per
        // character) and 9 plays like 5 (0.015 s). The default branch therefore only ever sees 5.
        switch (Mathf.Clamp(textSpeed, 1, 5))
        {
            case 1: return 0.12f;
            case 2: return 0.08f;
            case 3: return 0.05f;
            case 4: return 0.03f;
            default: return 0.015f;
        }
    }

    /// <summary>
    /// テキスト速度→一文字あたりの表示秒数
    /// </summary>
    public static float ConvertAppearanceSpeed(this Product.View.Model.TextSpeed textSpeed)
    {
        // The cast uses the enum's underlying number, so TextSpeed members must be numbered 1 to 5
        // from slow to fast to pick the matching delay. Any other number is clamped by the int
        // overload.
        return ((int)textSpeed).ConvertAppearanceSpeed();
    }

    #endregion

    #region Sound

    /// <summary>
    /// ボタンSE種別→SEのアセットパス（Noneは空）
    /// </summary>
    public static string GetSoundPath(this ButtonSoundType self)
    {
        // Ok, Cancel and DefaultD build bundle paths from the ViewConst constants, and Ok and
        // DefaultD give the same path. Default alone returns a fixed string not built from those
        // constants.
        switch (self)
        {
            case ButtonSoundType.Ok: return ViewConst.CommonSound + ViewConst.BundleSeparater + "se_common_001";
            case ButtonSoundType.Cancel: return ViewConst.CommonSound + ViewConst.BundleSeparater + "se_common_002";
            case ButtonSoundType.Default: return "Sound/se_common_001";
            case ButtonSoundType.DefaultD: return ViewConst.CommonSound + ViewConst.BundleSeparater + "se_common_001";
        }
        // None and any value without a case give an empty string, so callers should check for
        // empty before loading a sound.
        return string.Empty;
    }

    #endregion

    #region Dictionary keys

    /// <summary>
    /// 入力欄の名前の辞書キー（NGワードのエラー表示用）
    /// </summary>
    public static string ToNameDicKey(this UserInputType self)
    {
        return "UI_NAME_INPUT_" + ToUpperSnake(self);
    }

    /// <summary>
    /// 資源の名前の辞書キー
    /// </summary>
    public static string ToNameDicKey(this ResourceType self)
    {
        return "UI_NAME_RESOURCE_" + ToUpperSnake(self);
    }

    /// <summary>
    /// 資源の数量書式の辞書キー（{0}に数量）
    /// </summary>
    public static string ToAmountFormatDicKey(this ResourceType self)
    {
        // For example, CopperBookmark gives UI_PARAM_RESOURCE_AMOUNT_COPPER_BOOKMARK_FORMAT, whose
        // text is used with the amount as {0}.
        return "UI_PARAM_RESOURCE_AMOUNT_" + ToUpperSnake(self) + "_FORMAT";
    }

    /// <summary>
    /// 資源の所持数見出しの辞書キー
    /// </summary>
    public static string ToAmountLabelDicKey(this ResourceType self)
    {
        // For example, CopperBookmark gives UI_TITLE_RESOURCE_AMOUNT_COPPER_BOOKMARK.
        return "UI_TITLE_RESOURCE_AMOUNT_" + ToUpperSnake(self);
    }

    /// <summary>
    /// キャラクター種別の名前の辞書キー
    /// </summary>
    public static string GetNameKey(this CharacterType self)
    {
        return "UI_NAME_CHARACTER_TYPE_" + ToUpperSnake(self);
    }

    /// <summary>
    /// ギルドの雰囲気の名前の辞書キー
    /// </summary>
    public static string GetNameKey(this GuildMoodType self)
    {
        // The prefix says GROUP rather than GUILD, so guild mood rows are looked up under
        // UI_NAME_GROUP_MOOD_.
        return "UI_NAME_GROUP_MOOD_" + ToUpperSnake(self);
    }

    /// <summary>
    /// ギルド検索の並び順の名前の辞書キー
    /// </summary>
    public static string GetNameKey(this GuildSearchSortType self)
    {
        return "UI_NAME_GROUP_SORT_" + ToUpperSnake(self);
    }

    /// <summary>
    /// 所属の名前の辞書キー
    /// </summary>
    public static string ToDicKey(this CharacterBelongType self)
    {
        return "UI_NAME_BELONG_" + ToUpperSnake(self);
    }

    /// <summary>
    /// クエスト難易度の名前の辞書キー
    /// </summary>
    public static string ToDicKey(this QuestDifficulty self)
    {
        return "UI_NAME_DIFFICULTY_" + ToUpperSnake(self);
    }

    /// <summary>
    /// 妖怪の攻撃種別の効果説明の辞書キー
    /// </summary>
    public static string ToDescriptionDicKey(this BattleYokaiAttackType self)
    {
        // For example, Power gives UI_DES_ATTACK_TYPE_POWER.
        return "UI_DES_ATTACK_TYPE_" + ToUpperSnake(self);
    }

    #endregion

    #region Icons and colours

    /// <summary>
    /// 資源のアイコンのアセットパス
    /// </summary>
    public static string ToIconPath(this ResourceType self)
    {
        // The snake-cased name is lowered for the asset, so CopperBookmark gives
        // icon_resource_copper_bookmark under the common UI bundle, while its dictionary key stays
        // upper case.
        return ViewConst.CommonUI + ViewConst.BundleSeparater + "icon_resource_" + ToUpperSnake(self).ToLowerInvariant();
    }

    /// <summary>
    /// 妖怪の攻撃種別のアイコンのアセットパス
    /// </summary>
    public static string ToIconPath(this BattleYokaiAttackType self)
    {
        // Goes through ToColorPrefix, so only Power, Skill and Luck have an icon. Power gives
        // atb_icon_r in the ui_quest bundle, and any other type throws.
        return "ui_quest" + ViewConst.BundleSeparater + "atb_icon_" + self.ToColorPrefix();
    }

    /// <summary>
    /// 妖怪の攻撃種別の色の接尾辞（演出画像の名前に使う。r: 物理 / b: スキル / y: 幸運）
    /// </summary>
    public static string ToColorPrefix(this BattleYokaiAttackType self)
    {
        switch (self)
        {
            case BattleYokaiAttackType.Power: return "r";
            case BattleYokaiAttackType.Skill: return "b";
            case BattleYokaiAttackType.Luck: return "y";
        }
        // Unlike the colour methods, an unlisted attack type throws NotImplementedException rather
        // than falling back, and this also makes ToIconPath throw.
        throw new NotImplementedException(string.Format("attack type {0} is not implements.", self));
    }

    /// <summary>
    /// 妖怪の攻撃種別のカード枠の色
    /// </summary>
    public static Color GetFrameColor(this BattleYokaiAttackType self)
    {
        switch (self)
        {
            case BattleYokaiAttackType.Power: return new Color(0.91f, 0.27f, 0.27f, 1f);
            case BattleYokaiAttackType.Skill: return new Color(0.25f, 0.55f, 0.95f, 1f);
            case BattleYokaiAttackType.Luck: return new Color(0.98f, 0.8f, 0.2f, 1f);
        }
        // An unlisted type gets a white frame. ToAttrEffectColor then also gives white, because it
        // lerps white toward white.
        return Color.white;
    }

    /// <summary>
    /// 妖怪の攻撃種別の演出光の色
    /// </summary>
    public static Color ToAttrEffectColor(this BattleYokaiAttackType self)
    {
        // The frame colour, lightened halfway to white.
        return Color.Lerp(self.GetFrameColor(), Color.white, 0.5f);
    }

    /// <summary>
    /// 所属の名札の色
    /// </summary>
    public static Color ToBelongTypeColor(this CharacterBelongType self)
    {
        switch (self)
        {
            case CharacterBelongType.JuniorHighSchool: return new Color(0.35f, 0.7f, 0.35f, 1f);
            case CharacterBelongType.HighSchool: return new Color(0.25f, 0.5f, 0.9f, 1f);
            case CharacterBelongType.College: return new Color(0.6f, 0.35f, 0.8f, 1f);
            case CharacterBelongType.Teacher: return new Color(0.85f, 0.45f, 0.2f, 1f);
        }
        // Every belonging without a case here gets this grey nameplate.
        return new Color(0.55f, 0.55f, 0.55f, 1f);
    }

    #endregion

    #region Battle

    /// <summary>
    /// スキル効果種別→バフ種別
    /// </summary>
    /// <remarks>
    /// Only the effects that stay on a unit have a buff; attacks and repairs throw.
    /// </remarks>
    public static BattleBuffType ToBattleBuffType(this QuestSkillEffectType self)
    {
        // Barrier, Provocation and Hide keep their names as buff types, while the four stat
        // effects drop the Buff suffix.
        switch (self)
        {
            case QuestSkillEffectType.OffenseBuff: return BattleBuffType.Offense;
            case QuestSkillEffectType.DefenceBuff: return BattleBuffType.Defence;
            case QuestSkillEffectType.CriticalPowerBuff: return BattleBuffType.CriticalPower;
            case QuestSkillEffectType.CriticalRateBuff: return BattleBuffType.CriticalRate;
            case QuestSkillEffectType.Barrier: return BattleBuffType.Barrier;
            case QuestSkillEffectType.Provocation: return BattleBuffType.Provocation;
            case QuestSkillEffectType.Hide: return BattleBuffType.Hide;
        }
        // Attack, RepairHp, RepairSp, None and any other unlisted value land here, so only effects
        // that stay on a unit may be converted.
        throw new NotImplementedException(string.Format("skill effect type {0} is not a buff.", self));
    }

    /// <summary>
    /// スキル効果結果種別→スキル効果種別（上昇・低下は同じ効果種別になる）
    /// </summary>
    public static QuestSkillEffectType ToSkillEffectType(this QuestSkillEffectResultType self)
    {
        // Both directions of a stat change map to the Buff effect; for example, OffenseDebuff
        // gives OffenseBuff. The direction is lost here and has to be carried separately, as
        // ToIconType does with isBuff.
        switch (self)
        {
            case QuestSkillEffectResultType.Attack: return QuestSkillEffectType.Attack;
            case QuestSkillEffectResultType.RepairHp: return QuestSkillEffectType.RepairHp;
            case QuestSkillEffectResultType.RepairSp: return QuestSkillEffectType.RepairSp;
            case QuestSkillEffectResultType.OffenseBuff:
            case QuestSkillEffectResultType.OffenseDebuff: return QuestSkillEffectType.OffenseBuff;
            case QuestSkillEffectResultType.DefenceBuff:
            case QuestSkillEffectResultType.DefenceDebuff: return QuestSkillEffectType.DefenceBuff;
            case QuestSkillEffectResultType.CriticalPowerBuff:
            case QuestSkillEffectResultType.CriticalPowerDebuff: return QuestSkillEffectType.CriticalPowerBuff;
            case QuestSkillEffectResultType.CriticalRateBuff:
            case QuestSkillEffectResultType.CriticalRateDebuff: return QuestSkillEffectType.CriticalRateBuff;
            case QuestSkillEffectResultType.Barrier: return QuestSkillEffectType.Barrier;
            case QuestSkillEffectResultType.Provocation: return QuestSkillEffectType.Provocation;
            case QuestSkillEffectResultType.Hide: return QuestSkillEffectType.Hide;
        }
        // Unlisted results give None instead of throwing, and passing that None on to
        // ToBattleBuffType throws.
        return QuestSkillEffectType.None;
    }

    /// <summary>
    /// スキル効果結果種別→スキル効果アイコン（isBuff: 効果値が上昇か低下か）
    /// </summary>
    /// <remarks>
    /// Attacks and repairs have no icon and throw.
    /// </remarks>
    public static QuestSkillEffectIcon ToIconType(this QuestSkillEffectResultType self, bool isBuff)
    {
        // For the stat results, the icon direction comes only from isBuff, not from whether the
        // result value was a Buff or Debuff member. OffenseDebuff with isBuff true gives the
        // OffenseBuff icon.
        switch (self)
        {
            case QuestSkillEffectResultType.OffenseBuff:
            case QuestSkillEffectResultType.OffenseDebuff: return BattleBuffType.Offense.ToEffectIconType(isBuff);
            case QuestSkillEffectResultType.DefenceBuff:
            case QuestSkillEffectResultType.DefenceDebuff: return BattleBuffType.Defence.ToEffectIconType(isBuff);
            case QuestSkillEffectResultType.CriticalPowerBuff:
            case QuestSkillEffectResultType.CriticalPowerDebuff: return BattleBuffType.CriticalPower.ToEffectIconType(isBuff);
            case QuestSkillEffectResultType.CriticalRateBuff:
            case QuestSkillEffectResultType.CriticalRateDebuff: return BattleBuffType.CriticalRate.ToEffectIconType(isBuff);
            // Barrier, Provocation and Hide have one icon each and ignore isBuff.
            case QuestSkillEffectResultType.Barrier: return QuestSkillEffectIcon.Barrier;
            case QuestSkillEffectResultType.Provocation: return QuestSkillEffectIcon.Provocation;
            case QuestSkillEffectResultType.Hide: return QuestSkillEffectIcon.Hide;
        }
        throw new NotImplementedException(string.Format("skill effect result type {0} has no icon.", self));
    }

    /// <summary>
    /// バフ種別→スキル効果アイコン（isBuff: 効果値が上昇か低下か）
    /// </summary>
    /// <remarks>
    /// Hp is only the "no buff" value of battle records and has no icon; it throws.
    /// </remarks>
    public static QuestSkillEffectIcon ToEffectIconType(this BattleBuffType self, bool isBuff)
    {
        switch (self)
        {
            // true picks the rising icon and false the falling one; Offense with false gives
            // OffenseDebuff.
            case BattleBuffType.Offense: return isBuff ? QuestSkillEffectIcon.OffenseBuff : QuestSkillEffectIcon.OffenseDebuff;
            case BattleBuffType.Defence: return isBuff ? QuestSkillEffectIcon.DefenceBuff : QuestSkillEffectIcon.DefenceDebuff;
            case BattleBuffType.CriticalPower: return isBuff ? QuestSkillEffectIcon.CriticalPowerBuff : QuestSkillEffectIcon.CriticalPowerDebuff;
            case BattleBuffType.CriticalRate: return isBuff ? QuestSkillEffectIcon.CriticalRateBuff : QuestSkillEffectIcon.CriticalRateDebuff;
            case BattleBuffType.Barrier: return QuestSkillEffectIcon.Barrier;
            case BattleBuffType.Provocation: return QuestSkillEffectIcon.Provocation;
            case BattleBuffType.Hide: return QuestSkillEffectIcon.Hide;
        }
        throw new NotImplementedException(string.Format("buff type {0} has no icon.", self));
    }

    /// <summary>
    /// バフ種別→上昇・低下の両方を含むスキル効果アイコン（終了したバフのアイコンを探す時に使う）
    /// </summary>
    public static QuestSkillEffectIcon ToEffectIconWrapType(this BattleBuffType self)
    {
        // The two results are combined with a bitwise or, so for Offense the value holds both the
        // OffenseBuff and OffenseDebuff bits. For Barrier, Provocation and Hide both calls give
        // the same value, so the result is just that icon. Hp throws here as it does in
        // ToEffectIconType.
        return self.ToEffectIconType(true) | self.ToEffectIconType(false);
    }

    /// <summary>
    /// スキル効果アイコン→アイコン画像のアセットパス（低下は上昇と同じ画像を逆さにして使う）
    /// </summary>
    public static string ToAssetPath(this QuestSkillEffectIcon self)
    {
        string name;
        // Both directions share one asset name, so DefenceBuff and DefenceDebuff both load
        // icon_effect_defence; turning the debuff image is left to the code that shows it.
        switch (self)
        {
            case QuestSkillEffectIcon.OffenseBuff:
            case QuestSkillEffectIcon.OffenseDebuff: name = "offense"; break;
            case QuestSkillEffectIcon.DefenceBuff:
            case QuestSkillEffectIcon.DefenceDebuff: name = "defence"; break;
            case QuestSkillEffectIcon.CriticalPowerBuff:
            case QuestSkillEffectIcon.CriticalPowerDebuff: name = "critical_power"; break;
            case QuestSkillEffectIcon.CriticalRateBuff:
            case QuestSkillEffectIcon.CriticalRateDebuff: name = "critical_rate"; break;
            case QuestSkillEffectIcon.Barrier: name = "barrier"; break;
            case QuestSkillEffectIcon.Provocation: name = "provocation"; break;
            case QuestSkillEffectIcon.Hide: name = "hide"; break;
            // Any value without its own case throws. This includes a combined value from
            // ToEffectIconWrapType, unless that value equals one of the listed members.
            default: throw new NotImplementedException(string.Format("effect icon {0} has no asset.", self));
        }
        // For example, Hide gives icon_effect_hide in the quest UI bundle.
        return ViewConst.QuestUI + ViewConst.BundleSeparater + "icon_effect_" + name;
    }

    #endregion

    #region Dormitory

    /// <summary>
    /// なでボイスの区分→再生するなでゲージの割合
    /// </summary>
    /// <remarks>
    /// A head pat fills a quarter of the gauge, so First plays at the first pat, Middle from the
    /// second, and Last when the gauge is full.
    /// </remarks>
    public static float ToRate(this PatVoicePointType self)
    {
        switch (self)
        {
            case PatVoicePointType.First: return 0.25f;
            case PatVoicePointType.Middle: return 0.5f;
            case PatVoicePointType.Last: return 1f;
        }
        // An unlisted point type also gives 1, so it plays only when the gauge is full, like Last.
        return 1f;
    }

    #endregion

    /// <summary>
    /// 列挙値の名前を大文字のスネークケースにする（HighHard12 → HIGH_HARD_12）
    /// </summary>
    private static string ToUpperSnake(Enum value)
    {
        // Enum.ToString gives the member name. A value with no name gives its number, so 7 yields
        // 7 and a key ending in digits. A flags combination yields names joined by a comma and
        // space, which the loop copies through.
        var name = value.ToString();
        // The extra 8 only sizes the initial buffer for the underscores; StringBuilder grows if
        // more are needed.
        var builder = new StringBuilder(name.Length + 8);
        for (int i = 0; i < name.Length; ++i)
        {
            char c = name[i];
            if (0 < i)
            {
                char prev = name[i - 1];
                // A word starts at an upper-case letter that follows a lower-case letter or a
                // digit, so CopperBookmark becomes COPPER_BOOKMARK. A run of capitals stays
                // together, so HPMax would give HPMAX, not HP_MAX.
                bool wordStart = char.IsUpper(c) && (char.IsLower(prev) || char.IsDigit(prev));
                // A digit after a letter starts a new part and the digits after it join that part,
                // so Hard12 gives HARD_12. A capital after a digit starts another word, so
                // Hard12Ex gives HARD_12_EX.
                bool digitStart = char.IsDigit(c) && char.IsLetter(prev);
                if (wordStart || digitStart)
                {
                    builder.Append('_');
                }
            }
            // ToUpperInvariant keeps keys the same whatever culture the device uses.
            builder.Append(char.ToUpperInvariant(c));
        }
        return builder.ToString();
    }
}
