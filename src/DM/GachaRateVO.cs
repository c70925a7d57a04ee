using System;
using System.Collections.Generic;
using System.Linq;

namespace Product.DM
{
    /// <summary>
    /// ガチャ確率VOクラスです。
    /// </summary>
    public class GachaRateVO : IComparable<GachaRateVO>
    {
        /// <summary>
        /// カードレア度
        /// </summary>
        public int Rare { get; private set; }
        
        /// <summary>
        /// 排出確率
        /// </summary>
        public float Rate { get; private set; }
        
        /// <summary>
        /// カードリスト
        /// </summary>
        public IList<GachaEmissionVO> Cards { get; private set; }
        
        /// <summary>
        /// 同一レア度のカードリスト、重みの合計を受け取ってガチャ確率VOを初期化します
        /// </summary>
        /// <param name="rare"></param>
        /// <param name="cards"></param>
        /// <param name="totalWeight"></param>
        public GachaRateVO(int rare, int totalWeight, IList<GachaEmissionVO> cards)
        {
            this.Rare = rare;
            // The rate is a percentage of this rarity's combined weight. For example, weights of
            // 30 and 20 out of a total of 1000 give 5.0. A totalWeight of zero yields infinity or
            // NaN, not an exception.
            this.Rate = ((float)cards.Select(vo => vo.Weight).Sum() / totalWeight) * 100;
            this.Cards = cards;
        }
        
        /// <summary>
        /// 比較用
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(GachaRateVO other)
        {
            // A null entry sorts before every non null one.
            if (other == null)
            {
                return 1;
            }
            //降順で返す
            return other.Rare.CompareTo(this.Rare);
        }
    }
}
