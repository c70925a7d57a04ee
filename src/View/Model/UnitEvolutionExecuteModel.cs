/*
 * Previews and executes card evolution for a single base card through the shared strengthen model
 * interface. Callers build a ParameterModel with CreateParam and pass it either to Dryrun for a
 * synchronous preview or to Execute, which reports through a callback. Both methods branch on
 * whether the base card is a yokai or a student and fetch that card again from CardDM by its Id.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット強化シーンの進化ステータス更新Model
    /// </summary>
    public class UnitEvolutionExecuteModel : IUnitStrengthenExecuteModel
    {
        /// <summary>
        /// 進化実行用パラメータModel
        /// </summary>
        public class ParameterModel : IUnitStrengthenExecuteParamModel
        {
            /// <summary>
            /// 強化ベースカード
            /// </summary>
            public UnitListInfo BaseCard { get; private set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="baseCard"></param>
            public ParameterModel(UnitListInfo baseCard)
            {
                BaseCard = baseCard;
            }
        }

        /// <summary>
        /// パラメータ作成
        /// </summary>
        /// <param name="baseCard">強化ベースカード</param>
        /// <returns>パラメータModel</returns>
        public static IUnitStrengthenExecuteParamModel CreateParam(UnitListInfo baseCard)
        {
            return new ParameterModel(baseCard);
        }

        /// <summary>
        /// 進化Dryrun
        /// </summary>
        /// <param name="param">強化ベースカード</param>
        public IUnitStrengthenResultInfo Dryrun(IUnitStrengthenExecuteParamModel param)
        {
            // The parameter is expected to be this class's ParameterModel; a parameter built by
            // another strengthen model's CreateParam gives null here.
            var dryrunParam = param as ParameterModel;
            var baseCard = dryrunParam.BaseCard;

            if (baseCard == null)
            {
                // With no base card, an empty result is returned instead of calling the dryrun.
                return new UnitEvolutionResultInfo();
            }

            if (baseCard.IsYokai)
            {
                // The last argument is true here, whereas Execute passes false for the same result
                // type.
                return new UnitEvolutionResultInfo(baseCard, CardDM.EvolutionYokaiDryrun(CardDM.GetYokai(baseCard.Id)), true);
            }

            return new UnitEvolutionResultInfo(baseCard, CardDM.EvolutionStudentDryrun(CardDM.GetStudent(baseCard.Id)), true);
        }

        /// <summary>
        /// 進化実行
        /// </summary>
        /// <param name="param">強化ベースカード</param>
        /// <param name="callback">実行時のコールバック</param>
        public void Execute(IUnitStrengthenExecuteParamModel param, System.Action<IUnitStrengthenResultInfo> callback)
        {
            var dryrunParam = param as ParameterModel;
            var baseCard = dryrunParam.BaseCard;

            if (baseCard.IsYokai)
            {
                // The result is built only inside the evolution callback, wrapping the returned
                // value with the same base card.
                CardDM.EvolutionYokai(CardDM.GetYokai(baseCard.Id), (vo) => { callback.SafeInvoke(new UnitEvolutionResultInfo(baseCard, vo, false)); });
                return;
            }

            CardDM.EvolutionStudent(CardDM.GetStudent(baseCard.Id), (vo) => { callback.SafeInvoke(new UnitEvolutionResultInfo(baseCard, vo, false)); });
        }
    }
}
