/*
 * Fixed view-side copy of one battle buff, read from a BattleBuffVO with private setters so
 * nothing changes after construction. EnemyInfo wraps each of its buff entries in one of these.
 */
using Product.DM;

namespace Product.View.Model
{
    public class BuffInfo
    {
        #region プロパティ

        /// <summary>
        /// バフタイプ
        /// </summary>
        public BattleBuffType BuffType { get; private set; }

        /// <summary>
        /// エフェクト値
        /// </summary>
        public int EffectValue { get; private set; }

        /// <summary>
        /// 残りターン数
        /// </summary>
        public int RemainingTurn { get; private set; }

        /// <summary>
        /// Buff
        /// </summary>
        public bool IsBuff { get; private set; }

        #endregion

        #region コンストラクタ

        public BuffInfo(BattleBuffVO vo)
        {
            BuffType = vo.BuffType;
            EffectValue = vo.EffectValue;
            RemainingTurn = vo.RemainingTurn;
            IsBuff = vo.IsBuff;
        }
        #endregion
    }
}
