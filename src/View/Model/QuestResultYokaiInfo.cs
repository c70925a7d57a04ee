/*
 * Compares one yokai card before and after battle to show its level and gauge change. The after
 * card supplies the thumbnail and rarity.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// クエスト結果画面・妖怪一体分のEXPの変化
    /// </summary>
    public class QuestResultYokaiInfo
    {
        /// <summary>
        /// 戦闘前と戦闘後の同じカードから作る
        /// </summary>
        public QuestResultYokaiInfo(MyYokaiCardVO before, MyYokaiCardVO after)
        {
            // Thumbnail and rarity both come from the after card.
            AssetPath = PathUtil.GetCardThumbPath(after);
            Rarity = after.Rare;
            BeforeLevel = before.Lv;
            AfterLevel = after.Lv;
            // Both cards use the same CalcExpRate, so the gauges before and after are on the same
            // scale.
            BeforeExpRate = CalcExpRate(before);
            AfterExpRate = CalcExpRate(after);
        }

        /// <summary>サムネイルのアセットパス</summary>
        public string AssetPath { get; private set; }

        /// <summary>レア度</summary>
        public int Rarity { get; private set; }

        /// <summary>戦闘前のレベル</summary>
        public int BeforeLevel { get; private set; }

        /// <summary>戦闘後のレベル</summary>
        public int AfterLevel { get; private set; }

        /// <summary>戦闘前の経験値の割合（0～1、最大レベルは0）</summary>
        public float BeforeExpRate { get; private set; }

        /// <summary>戦闘後の経験値の割合（0～1、最大レベルは0）</summary>
        public float AfterExpRate { get; private set; }

        /// <summary>
        /// 現在のレベル内での経験値の割合
        /// </summary>
        private static float CalcExpRate(CardBaseVO card)
        {
            // Same rule as for students: max level or a non-positive NextExp gives 0. For example,
            // Exp 45 of 90 gives 0.5.
            return card.IsLvMax || card.NextExp <= 0 ? 0f : (float)card.Exp / (float)card.NextExp;
        }
    }
}
