/*
 * Compares one student card before and after battle to show its level gauge change and intimacy
 * gain. The after card supplies the image, and both cards go through the same CalcExpRate.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// クエスト結果画面・生徒一人分のEXPと親愛度の変化
    /// </summary>
    public class QuestResultStudentInfo
    {
        /// <summary>
        /// 戦闘前と戦闘後の同じカードから作る
        /// </summary>
        public QuestResultStudentInfo(MyStudentCardVO before, MyStudentCardVO after)
        {
            // The strip image is taken from the after card.
            AssetPath = PathUtil.GetStripCardPath(after);
            BeforeLevel = before.Lv;
            AfterLevel = after.Lv;
            BeforeExpRate = CalcExpRate(before);
            AfterExpRate = CalcExpRate(after);

            // For example, intimacy 40 before and 55 after gives 15 and a formatted text. No gain,
            // or a drop, leaves the text empty.
            var gainedIntimacy = after.Intimacy - before.Intimacy;
            HasGainedIntimacy = 0 < gainedIntimacy;
            GainedIntimacyText = HasGainedIntimacy ? string.Format(Localizer.Localize("UI_PARAM_TRUST_FORMAT"), gainedIntimacy) : string.Empty;
        }

        /// <summary>結果カード（帯付き）のアセットパス</summary>
        public string AssetPath { get; private set; }

        /// <summary>戦闘前のレベル</summary>
        public int BeforeLevel { get; private set; }

        /// <summary>戦闘後のレベル</summary>
        public int AfterLevel { get; private set; }

        /// <summary>戦闘前の経験値の割合（0～1、最大レベルは0）</summary>
        public float BeforeExpRate { get; private set; }

        /// <summary>戦闘後の経験値の割合（0～1、最大レベルは0）</summary>
        public float AfterExpRate { get; private set; }

        /// <summary>親愛度が上がったか</summary>
        public bool HasGainedIntimacy { get; private set; }

        /// <summary>上がった親愛度のテキスト</summary>
        public string GainedIntimacyText { get; private set; }

        /// <summary>
        /// 現在のレベル内での経験値の割合
        /// </summary>
        private static float CalcExpRate(CardBaseVO card)
        {
            // Max level or a non-positive NextExp gives 0, an empty gauge, unlike the user rank
            // gauge, which shows full. For example, Exp 30 of 120 gives 0.25.
            return card.IsLvMax || card.NextExp <= 0 ? 0f : (float)card.Exp / (float)card.NextExp;
        }
    }
}
