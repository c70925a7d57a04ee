/*
 * Runs the limit-break step of unit strengthening behind the shared execute-model interface.
 * Callers build a ParameterModel through CreateParam and pass it to Dryrun for a preview or to
 * Execute for the real operation. The parameter holds the base card and the cards fed into it.
 * Both methods choose yokai or student data by the base card's IsYokai flag and look up each card
 * by Id through CardDM. They wrap CardDM's result in a UnitLimitBreakResultInfo tied to the base
 * card.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>強化モデル - 基礎限界突破</summary>
    public class UnitStrengthenLimitBreakExecuteModel : IUnitStrengthenExecuteModel
    {
        /// <summary>パラメータモデル</summary>
        public class ParameterModel : IUnitStrengthenExecuteParamModel
        {
            public UnitListInfo BaseCard { get; private set; }
            public List<UnitListInfo> FeedCards { get; private set; }
            public ParameterModel(UnitListInfo baseCard, List<UnitListInfo> feedCards)
            {
                BaseCard = baseCard;
                FeedCards = feedCards;
            }
        }

        /// <summary>パラメータ生成</summary>
        public static IUnitStrengthenExecuteParamModel CreateParam(UnitListInfo baseCard, List<UnitListInfo> feedCards) 
            => new ParameterModel(baseCard, feedCards);

        /// <summary>ドライラン</summary>
        public IUnitStrengthenResultInfo Dryrun(IUnitStrengthenExecuteParamModel param)
        {
            // Only a ParameterModel made by CreateParam carries the base and feed cards this
            // method reads.
            var paramModel = param as ParameterModel;

            var baseCard = paramModel.BaseCard;
            var feedCards = paramModel.FeedCards;

            // A missing base card or a null or empty feed list skips the data lookup and returns
            // an empty result, so choosing only a base card gives a preview with no limit-break
            // figures.
            if (baseCard == null || feedCards == null || feedCards.Count == 0)
            {
                return new UnitLimitBreakResultInfo();
            }

            if (baseCard.IsYokai)
            {
                var dataBaseCard = CardDM.GetYokai(baseCard.Id);
                // Feed cards are resolved in list order as the same kind as the base card; the
                // base card's flag decides the kind for all of them.
                var dataFeedCards = feedCards.Select(c => CardDM.GetYokai(c.Id)).ToList();
                return new UnitLimitBreakResultInfo(baseCard, CardDM.LimitBreakYokaiDryrun(dataBaseCard, dataFeedCards));
            }
            else
            {
                var dataBaseCard = CardDM.GetStudent(baseCard.Id);
                var dataFeedCards = feedCards.Select(c => CardDM.GetStudent(c.Id)).ToList();
                return new UnitLimitBreakResultInfo(baseCard, CardDM.LimitBreakStudentDryrun(dataBaseCard, dataFeedCards));
            }
        }

        /// <summary>実行</summary>
        public void Execute(IUnitStrengthenExecuteParamModel param, Action<IUnitStrengthenResultInfo> callback)
        {
            var paramModel = param as ParameterModel;

            var baseCard = paramModel.BaseCard;
            var feedCards = paramModel.FeedCards;

            if (baseCard.IsYokai)
            {
                var dataBaseCard = CardDM.GetYokai(baseCard.Id);
                var dataFeedCards = feedCards.Select(c => CardDM.GetYokai(c.Id)).ToList();
                // CardDM reports the result through its own callback, which pairs it with the base
                // card and passes it on through SafeInvoke.
                CardDM.LimitBreakYokai(dataBaseCard, dataFeedCards, (vo) => callback.SafeInvoke(new UnitLimitBreakResultInfo(baseCard, vo)));
            }
            else
            {
                var dataBaseCard = CardDM.GetStudent(baseCard.Id);
                var dataFeedCards = feedCards.Select(c => CardDM.GetStudent(c.Id)).ToList();
                CardDM.LimitBreakStudent(dataBaseCard, dataFeedCards, (vo) => callback.SafeInvoke(new UnitLimitBreakResultInfo(baseCard, vo)));
            }
        }
    }
}
