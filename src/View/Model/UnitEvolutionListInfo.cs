/*
 * List entry for evolution screens: a unit list entry with index 0, plus a flag taken from an
 * evolution dry run on the card.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット一覧からの強化ベースカード情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class UnitEvolutionListInfo : UnitListInfo
    {
        /// <summary>
        /// 進化可能か
        /// </summary>
        public bool IsValidEvolution { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="vo">生徒カード情報</param>
        public UnitEvolutionListInfo(MyStudentCardVO vo) : base(vo, 0)
        {
            // A dry run is requested for each card at construction time.
            var resultVO = CardDM.EvolutionStudentDryrun(vo);
            // Equality, not a flag test: a status holding Ok together with another flag gives
            // false.
            IsValidEvolution = resultVO.Status == EvolutionStatusType.Ok;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="vo">妖怪カード情報</param>
        public UnitEvolutionListInfo(MyYokaiCardVO vo) : base(vo, 0)
        {
            var resultVO = CardDM.EvolutionYokaiDryrun(vo);
            IsValidEvolution = resultVO.Status == EvolutionStatusType.Ok;
        }
    }
}
