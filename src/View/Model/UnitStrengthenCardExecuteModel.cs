/*
 * Previews and executes strengthening in which a base card consumes a list of feed cards. Callers
 * build the parameter with CreateParam and pass it either to Dryrun for a synchronous preview or
 * to Execute, which reports asynchronously. The base card's kind decides whether the base and
 * every feed card are looked up by Id as yokai or as students.
 */
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using System;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット強化シーンの強化（カード）ステータス更新Model
    /// </summary>
    public class UnitStrengthenCardExecuteModel : IUnitStrengthenExecuteModel
    {
        /// <summary>
        /// 強化実行用パラメータModel
        /// </summary>
        public class ParameterModel : IUnitStrengthenExecuteParamModel
        {
            /// <summary>
            /// 強化ベースカード
            /// </summary>
            public UnitListInfo BaseCard { get; private set; }
            /// <summary>
            /// 強化マテリアルカード
            /// </summary>
            public List<UnitListInfo> FeedCards { get; private set; }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="baseCard">強化ベースカード</param>
            /// <param name="feedCards">強化マテリアルカード</param>
            public ParameterModel(UnitListInfo baseCard, List<UnitListInfo> feedCards)
            {
                BaseCard = baseCard;
                FeedCards = feedCards;
            }
        }

        /// <summary>
        /// パラメータ作成
        /// </summary>
        /// <param name="baseCard">強化ベースカード</param>
        /// <param name="feedCards">強化マテリアルカード</param>
        /// <returns>パラメータModel</returns>
        public static IUnitStrengthenExecuteParamModel CreateParam(UnitListInfo baseCard, List<UnitListInfo> feedCards)
        {
            return new ParameterModel(baseCard, feedCards);
        }

        /// <summary>
        /// 強化Dryrun
        /// </summary>
        /// <param name="param">パラメータModel</param>
        public IUnitStrengthenResultInfo Dryrun(IUnitStrengthenExecuteParamModel param)
        {
            // The cast yields null for a parameter built by another strengthen model.
            var dryrunParam = param as ParameterModel;
            var baseCard = dryrunParam.BaseCard;
            var feedCards = dryrunParam.FeedCards;

            // A missing base, or a null or empty feed list, returns an empty result, so the
            // preview stays blank until at least one feed card is chosen.
            if (baseCard == null || feedCards == null || feedCards.Count == 0)
            {
                return new UnitStrengthenResultInfo();
            }

            if (baseCard.IsYokai)
            {
                var yokaiBase = CardDM.GetYokai(baseCard.Id);
                // Feed cards are fetched by Id as the same kind as the base card.
                var yokaiMaterial = feedCards.Select(c => CardDM.GetYokai(c.Id)).ToList();
                return new UnitStrengthenResultInfo(baseCard, CardDM.StrengthenYokaiDryrun(yokaiBase, yokaiMaterial));
            }

            var studentBase = CardDM.GetStudent(baseCard.Id);
            var studentMaterial = feedCards.Select(c => CardDM.GetStudent(c.Id)).ToList();
            return new UnitStrengthenResultInfo(baseCard, CardDM.StrengthenStudentDryrun(studentBase, studentMaterial));
        }

        /// <summary>
        /// 強化実行
        /// </summary>
        /// <param name="param">パラメータModel</param>
        /// <param name="callback">実行時のコールバック</param>
        public void Execute(IUnitStrengthenExecuteParamModel param, System.Action<IUnitStrengthenResultInfo> callback)
        {
            // Unlike Dryrun, no null or empty checks are made before calling the card manager.
            var dryrunParam = param as ParameterModel;
            var baseCard = dryrunParam.BaseCard;
            var feedCards = dryrunParam.FeedCards;

            if (baseCard.IsYokai)
            {
                // The feed list is converted at call time, and the result wraps the returned value
                // with the original base card.
                CardDM.StrengthenYokai(CardDM.GetYokai(baseCard.Id), feedCards.Select(c => CardDM.GetYokai(c.Id)).ToList(), (vo) => { callback.SafeInvoke(new UnitStrengthenResultInfo(baseCard, vo)); });
                return;
            }

            CardDM.StrengthenStudent(CardDM.GetStudent(baseCard.Id), feedCards.Select(c => CardDM.GetStudent(c.Id)).ToList(), (vo) => { callback.SafeInvoke(new UnitStrengthenResultInfo(baseCard, vo)); });
        }
    }
}
