/*
 * Keeps the player's owned student and yokai cards in order for list screens, works out sell
 * prices and flags, and runs the sell calls to the server. Count and limit properties read the
 * shared DataStore singleton. A static dictionary remembers the last filter and sort request for
 * each list type; GetStudents and GetYokais write to it and GetCardListRequest reads from it.
 * Sorting goes through a chain of comparers: SortStudent, then SortCard, then
 * SortStandardCondition. Each one applies the ascending or descending flag on its own. Selling has
 * two steps: SellDryrun prices a selection on the client and checks whether it can be sold, and
 * Sell asks the server to do it and then updates the local store.
 */
using System;
using System.Collections.Generic;
using Product.DM.Private;

using UnityEngine;

namespace Product.DM
{
    public static partial class CardDM
    {
        /// <summary>
        /// Order matters here: after None, the entry at index i is the Rare filter for rarity i,
        /// for i from 1 to 5.
        /// </summary>
        public static readonly CardFilterType[] RareFilters = new CardFilterType[]
        {
            CardFilterType.None,
            CardFilterType.Rare1,
            CardFilterType.Rare2,
            CardFilterType.Rare3,
            CardFilterType.Rare4,
            CardFilterType.Rare5
        };

        public static int MyStudentCardCount
        {
            get
            {
                return DataStore.Instance.CharacterData.Students.Count;
            }
        }

        /// <summary>
        /// Each purchased expansion adds a fixed step to the default. For example, a default of
        /// 100, two expansions and a step of 10 give 120.
        /// </summary>
        public static int MyStudentCardLimit
        {
            get
            {
                return AppParameter.DefaultCardLimit + DataStore.Instance.UserData.Status.StudentCardLimitByCount * AppParameter.AddCardLimit;
            }
        }

        public static int MyYokaiCardCount
        {
            get
            {
                return DataStore.Instance.CharacterData.Yokais.Count;
            }
        }

        public static int MyYokaiCardLimit
        {
            get
            {
                return AppParameter.DefaultCardLimit + DataStore.Instance.UserData.Status.YokaiCardLimitByCount * AppParameter.AddCardLimit;
            }
        }

        /// <summary>
        /// Uses less-or-equal, so this is already true when the count exactly equals the limit, not
        /// only when it goes past it.
        /// </summary>
        public static bool OverStudentCardLimit { get { return MyStudentCardLimit <= MyStudentCardCount; } }

        public static bool OverYokaiCardLimit { get { return MyYokaiCardLimit <= MyYokaiCardCount; } }

        /// <summary>
        /// Static, so remembered requests last for the life of the process. Student and yokai lists
        /// share this one dictionary, and each request type keys its own entry.
        /// </summary>
        static Dictionary<CardListRequestType, CardListRequestVO> cardListRequests = new Dictionary<CardListRequestType, CardListRequestVO>();

        /// <summary>
        /// When a type has never been stored, this returns a new default request without adding it.
        /// Only SaveCardListRequest, GetStudents or GetYokais store it.
        /// </summary>
        public static CardListRequestVO GetCardListRequest(CardListRequestType requestType)
        {
            return cardListRequests.ContainsKey(requestType) ? cardListRequests[requestType] : new CardListRequestVO(requestType);
        }

        /// <summary>
        /// Starts from the stored request, or a fresh one, and overwrites every setting. It then
        /// always writes the result back, so the dictionary holds these values for this type from
        /// now on.
        /// </summary>
        public static void SaveCardListRequest(CardListRequestType requestType, CardFilterType filterType, CardSortType sortType, bool isAsc, int? cardMids, List<long> excludeCardIds)
        {
            var vo = GetCardListRequest(requestType);
            vo.FilterType = filterType;
            vo.SortType = sortType;
            vo.IsAsc = isAsc;
            vo.CardMId = cardMids;
            vo.ExcludeCardIds = excludeCardIds;

            cardListRequests[requestType] = vo;
        }

        public static MyStudentCardVO GetStudent(long id)
        {
            return MyStudentCardVO.Create(id);
        }

        public static MyYokaiCardVO GetYokai(long id)
        {
            return MyYokaiCardVO.Create(id);
        }

        /// <summary>
        /// Storing the request first means a later GetCardListRequest for the same type gives back
        /// exactly this request. That is how a screen gets its last filter and sort back.
        /// </summary>
        public static List<MyStudentCardVO> GetStudents(CardListRequestVO request)
        {
            if (cardListRequests.ContainsKey(request.RequestType))
            {
                cardListRequests[request.RequestType] = request;
            }
            else
            {
                cardListRequests.Add(request.RequestType, request);
            }

            // Builds a new view object for every owned student, keeps the ones that match the
            // request, and returns a new list on each call.
            var list = DataStore.Instance.CharacterData.Students.Values.Select(s => new MyStudentCardVO(s)).Where(s => s.IsMatch(request)).ToList();

            list.Sort((a, b) => { return SortStudent(a, b, request); });

            return list;
        }

        /// <summary>
        /// Same flow as GetStudents, run over the yokai collection with the yokai comparer.
        /// </summary>
        public static List<MyYokaiCardVO> GetYokais(CardListRequestVO request)
        {
            if (cardListRequests.ContainsKey(request.RequestType))
            {
                cardListRequests[request.RequestType] = request;
            }
            else
            {
                cardListRequests.Add(request.RequestType, request);
            }

            var list = DataStore.Instance.CharacterData.Yokais.Values.Select(y => new MyYokaiCardVO(y)).Where(y => y.IsMatch(request)).ToList();

            list.Sort((a, b) => { return SortYokai(a, b, request); });

            return list;
        }

        public static int GetRareMaxLv(int rare)
        {
            var master = RareMaster.Get(rare);
            return master.MaxLv;
        }

        public static SellCardResultVO SellDryrun(List<MyStudentCardVO> cards)
        {
            // Status is a set of flags and starts empty. The count-over flag is set by plain
            // assignment, and that is harmless because nothing has been set yet.
            var status = (SellCardStatusType)0;
            var amount = 0;
            var isStudentInDeck = false;

            if (AppParameter.MaxSellCardCount < cards.Count)
            {
                status = SellCardStatusType.MaxSelectCountOver;
            }

            // The amount is summed and the high-rarity flag is collected even when too many cards
            // are selected, so the client can still show a total.
            for (int i = 0; i < cards.Count; i++)
            {
                amount += CalcStudentSellAmount(cards[i]);
                isStudentInDeck |= cards[i].IsInDeck;

                if (cards[i].IsHighRareForSell)
                {
                    status |= SellCardStatusType.IncludeHighRare;
                }
            }

            // Ok is added only when the count limit holds, no chosen card is in a deck, and at
            // least one card is chosen. An empty list returns status 0 and amount 0.
            if ((status & SellCardStatusType.MaxSelectCountOver) == 0 && !isStudentInDeck && cards.Count > 0)
            {
                status |= SellCardStatusType.Ok;
            }

            var result = new SellCardResultVO(status, amount);

            return result;
        }

        /// <summary>
        /// Any rarity other than 4 or 5 uses the rarity 3 base.
        /// </summary>
        static int CalcStudentSellAmount(MyStudentCardVO vo)
        {
            var rare = vo.Rare;
            var cost = vo.Cost;
            var lv = vo.Lv;
            var baseGain = AppParameter.StudentSellBaseRarity3;

            if (rare == 4)
            {
                baseGain = AppParameter.StudentSellBaseRarity4;
            }
            else if (rare == 5)
            {
                baseGain = AppParameter.StudentSellBaseRarity5;
            }

            // The price is (base + cost × cost rate) × ((level offset + level) × ratio / 100),
            // rounded down. Dividing by 100f keeps the ratio as a fraction. Integer division would
            // turn, say, 50/100 into 0. Example with base 100, cost 10, cost rate 5, offset 9,
            // level 1 and ratio 50: (100 + 50) × (10 × 0.5) = 750.
            return Mathf.FloorToInt((baseGain + cost * AppParameter.SellBaseCost) * ((AppParameter.SellBaseLevel + lv) * (AppParameter.SellRatioLevel / 100f)));
        }
        
        public static SellCardResultVO SellDryrun(List<MyYokaiCardVO> cards)
        {
            var status = (SellCardStatusType)0;
            var amount = 0;
            var isYokaiIndeck = false;

            if (AppParameter.MaxSellCardCount < cards.Count)
            {
                status = SellCardStatusType.MaxSelectCountOver;
            }

            for (int i = 0; i < cards.Count; i++)
            {
                amount += CalcYokaiSellAmount(cards[i]);
                isYokaiIndeck |= cards[i].IsInDeck;

                if (cards[i].IsHighRareForSell)
                {
                    status |= SellCardStatusType.IncludeHighRare;
                }
            }

            if ((status & SellCardStatusType.MaxSelectCountOver) == 0 && !isYokaiIndeck && cards.Count > 0)
            {
                status |= SellCardStatusType.Ok;
            }

            var result = new SellCardResultVO(status, amount);

            return result;
        }

        /// <summary>
        /// Rarities 1 to 4 each have their own base. Every other value, including 0 or anything
        /// above 5, falls into the default and uses the rarity 5 base.
        /// </summary>
        static int CalcYokaiSellAmount(MyYokaiCardVO vo)
        {
            var rare = vo.Rare;
            var cost = vo.Cost;
            var lv = vo.Lv;
            var baseGain = 0;

            switch (rare)
            {
                case 1:
                    baseGain = AppParameter.YokaiSellBaseRarity1;
                    break;

                case 2:
                    baseGain = AppParameter.YokaiSellBaseRarity2;
                    break;

                case 3:
                    baseGain = AppParameter.YokaiSellBaseRarity3;
                    break;

                case 4:
                    baseGain = AppParameter.YokaiSellBaseRarity4;
                    break;

                default:
                    baseGain = AppParameter.YokaiSellBaseRarity5;
                    break;
            }
            
            return Mathf.FloorToInt((baseGain + cost * AppParameter.SellBaseCost) * ((AppParameter.SellBaseLevel + lv) * (AppParameter.SellRatioLevel / 100f)));
        }

        /// <summary>
        /// The callback removes the ids listed in the server's response, which may differ from the
        /// ids sent. It then adds the server-reported amount to the local coin total. This keeps
        /// local state matching the server's result rather than the client's dry-run price.
        /// </summary>
        public static void Sell(List<MyStudentCardVO> cards, Action<SellCardResultVO> callback)
        {
            var ids = cards.Select(vo => vo.Id).ToArray();

            ProductServerConnection.ApiCall<StudentSellRequest, StudentSellResponse>
            (
                new StudentSellRequest(ids),
                res =>
                {
                    DataStore.Instance.CharacterData.RemoveStudents(res.StudentIds);
                    DataStore.Instance.UserData.Status.Coin += res.Amount;
                    callback.SafeInvoke(new SellCardResultVO(res.Status, res.Amount));
                }
            );
        }

        public static void Sell(List<MyYokaiCardVO> cards, Action<SellCardResultVO> callback)
        {
            var ids = cards.Select(vo => vo.Id).ToArray();

            ProductServerConnection.ApiCall<YokaiSellRequest, YokaiSellResponse>
            (
                new YokaiSellRequest(ids),
                res =>
                {
                    DataStore.Instance.CharacterData.RemoveYokais(res.YokaiIds);
                    DataStore.Instance.UserData.Status.Coin += res.Amount;
                    callback.SafeInvoke(new SellCardResultVO(res.Status, res.Amount));
                }
            );
        }

        /// <summary>
        /// When the order is descending, the two cards swap places before comparing, so a plain
        /// CompareTo gives the reverse order. Ties are passed to SortCard with the original a and
        /// b, because SortCard applies the direction again on its own.
        /// </summary>
        static int SortStudent(MyStudentCardVO a, MyStudentCardVO b, CardListRequestVO request)
        {
            var aa = request.IsAsc ? a : b;
            var bb = request.IsAsc ? b : a;

            switch (request.SortType)
            {
                case CardSortType.Intimacy:
                    // Intimacy and Hp match no case in SortCard, so their ties fall straight
                    // through to the standard rarity, master id, creation time and id order.
                    return aa.Intimacy != bb.Intimacy ? aa.Intimacy.CompareTo(bb.Intimacy) : SortCard(a, a.Id, b, b.Id, request);

                case CardSortType.Hp:
                    return aa.MaxHp != bb.MaxHp ? aa.MaxHp.CompareTo(bb.MaxHp) : SortCard(a, a.Id, b, b.Id, request);

                default:
                    return SortCard(a, a.Id, b, b.Id, request);
            }
        }

        /// <summary>
        /// Yokai have no sort keys of their own, so the shared card keys decide everything.
        /// </summary>
        static int SortYokai(MyYokaiCardVO a, MyYokaiCardVO b, CardListRequestVO request)
        {
            return SortCard(a, a.Id, b, b.Id, request);
        }

        /// <summary>
        /// Each case returns only when its key differs. A tie, or a sort type not listed here,
        /// breaks out of the switch and goes on to the standard order.
        /// </summary>
        static int SortCard(CardBaseVO a, long aId, CardBaseVO b, long bId, CardListRequestVO request)
        {
            var aa = request.IsAsc ? a : b;
            var bb = request.IsAsc ? b : a;

            switch (request.SortType)
            {
                case CardSortType.CreatedAt:
                    if (aa.CreatedAt != bb.CreatedAt)
                    {
                        return aa.CreatedAt.CompareTo(bb.CreatedAt);
                    }

                    break;

                case CardSortType.Cost:
                    if (aa.Cost != bb.Cost)
                    {
                        return aa.Cost.CompareTo(bb.Cost);
                    }

                    break;

                case CardSortType.Lv:
                    if (aa.Lv != bb.Lv)
                    {
                        return aa.Lv.CompareTo(bb.Lv);
                    }

                    break;

                case CardSortType.Offense:
                    if (aa.Offense != bb.Offense)
                    {
                        return aa.Offense.CompareTo(bb.Offense);
                    }

                    break;

                case CardSortType.Defence:
                    if (aa.Defence != bb.Defence)
                    {
                        return aa.Defence.CompareTo(bb.Defence);
                    }

                    break;

                case CardSortType.LimitBreak:
                    if (aa.LimitBreakCount != bb.LimitBreakCount)
                    {
                        return aa.LimitBreakCount.CompareTo(bb.LimitBreakCount);
                    }

                    break;

                case CardSortType.CharacterId:
                    if (aa.CharacterMId != bb.CharacterMId)
                    {
                        return aa.CharacterMId.CompareTo(bb.CharacterMId);
                    }

                    break;
            }

            return SortStandardCondition(a, aId, b, bId, request);
        }

        /// <summary>
        /// Tie-breaks in a fixed order: rarity, then card master id, then creation time, then id.
        /// All of them follow the request's direction. The final id step keeps the order stable
        /// when cards have distinct ids.
        /// </summary>
        static int SortStandardCondition(CardBaseVO a, long aId, CardBaseVO b, long bId, CardListRequestVO request)
        {
            var aa = request.IsAsc ? a : b;
            var bb = request.IsAsc ? b : a;

            if (aa.Rare != bb.Rare)
            {
                return aa.Rare.CompareTo(bb.Rare);
            }

            if (aa.CardMId != bb.CardMId)
            {
                return aa.CardMId.CompareTo(bb.CardMId);
            }

            if (aa.CreatedAt != bb.CreatedAt)
            {
                return aa.CreatedAt.CompareTo(bb.CreatedAt);
            }

            // The ids are passed in separately from the cards, so the direction is applied to them
            // with a separate swap.
            var alts = request.IsAsc ? aId : bId;
            var blts = request.IsAsc ? bId : aId;

            return alts.CompareTo(blts);
        }

        public static int CalcGainedIntimacyPointByRarity(int rarity)
        {
            switch (rarity)
            {
                case 3:
                    return AppParameter.Rare3IntimacyPoint;

                case 4:
                    return AppParameter.Rare4IntimacyPoint;

                case 5:
                    return AppParameter.Rare5IntimacyPoint;
            }

            // Only rarities 3, 4 and 5 are supported. Any other value throws instead of returning
            // a default.
            throw new NotImplementedException(string.Format("student rarity {0} not implements calc intimacy point", rarity));
        }
    }
}
