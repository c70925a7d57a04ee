/*
 * Converts a card list request into the screen's own filter and sort settings. The request type
 * decides whether the list is student-only, and that decides whether HP and intimacy sorts are
 * honored. The card-filter flags are copied bit by bit into a local flag enum. CardMId and the
 * excluded ids are kept as given and, like the filter and sort values, can be changed afterwards.
 */
using Product.DM;
using System.Collections.Generic;

namespace Product.View.Model
{
    /// <summary>
    /// ユニット一覧の条件指定情報クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class UnitSelectConditionInfo
    {
        /// <summary>
        /// フィルター情報
        /// </summary>
        public UnitFilterInfo FilterInfo { get; private set; }
        /// <summary>
        /// ソート情報
        /// </summary>
        public UnitSortInfo SortInfo { get; private set; }
        /// <summary>
        /// キャラクターマスターID
        /// </summary>
        public int? CardMId { get; set; }
        /// <summary>
        /// 除外カードIDの一覧
        /// </summary>
        public List<long> ExcludeCardIds { get; set; }
        /// <summary>
        /// カード一覧取得リクエスト種別
        /// </summary>
        private readonly CardListRequestType requestType;
        /// <summary>
        /// 生徒に制限
        /// </summary>
        private bool IsStudent
        {
            get
            {
                // True for the six student request types listed; every other request type gives
                // false.
                return requestType == CardListRequestType.StudentDeck ||
                    requestType == CardListRequestType.StudentList ||
                    requestType == CardListRequestType.StudentSell ||
                    requestType == CardListRequestType.StudentLimitBreak ||
                    requestType == CardListRequestType.StudentStrengthen ||
                    requestType == CardListRequestType.StudentEvolution;
            }
        }

        /// <summary>
        /// ユニット一覧の条件指定情報クラスのコンストラクタ
        /// </summary>
        /// <param name="vo">カード一覧リクエスト情報</param>
        public UnitSelectConditionInfo(CardListRequestVO vo)
        {
            // requestType is assigned first because IsStudent, which is read when SortInfo is
            // built, depends on it.
            requestType = vo.RequestType;
            // Filter conversion reads only the request's filter type and does not depend on the
            // request type.
            FilterInfo = new UnitFilterInfo(vo.FilterType);
            // IsStudent is also stored on SortInfo, so later code can check it without the request
            // type.
            SortInfo = new UnitSortInfo(vo.SortType, vo.IsAsc, IsStudent);
            CardMId = vo.CardMId;
            // Holds the same list instance as the request VO, so a change made through either one
            // is seen by both.
            ExcludeCardIds = vo.ExcludeCardIds;
        }
    }

    /// <summary>
    /// ユニット一覧の条件指定のフィルター情報クラス
    /// </summary>
    public class UnitFilterInfo
    {
        /// <summary>
        /// フィルター指定
        /// </summary>
        [System.FlagsAttribute]
        public enum FilterType
        {
            /// <summary>
            /// Each member is a distinct power of two, so members combine as flags; None means no
            /// filter bit is set.
            /// </summary>
            None = 0x0,
            Rare1 = 0x1,
            Rare2 = 0x2,
            Rare3 = 0x4,
            Rare4 = 0x8,
            Rare5 = 0x10,
            Evolution = 0x20,
            OnlyLv1 = 0x40,
            OnlySkillLv1 = 0x80,
        }

        /// <summary>
        /// ユニット一覧の条件指定のフィルター情報クラスのコンストラクタ
        /// </summary>
        /// <param name="filterType">カード一覧リクエスト情報のカードフィルター種別</param>
        public UnitFilterInfo(CardFilterType filterType)
        {
            // Maps each of the eight CardFilterType flags to the matching local flag; bits outside
            // those eight are dropped. Example: a request with Rare2 and Evolution gives Rare2 |
            // Evolution, value 0x22.
            Filter = FilterType.None;
            Filter |= ((filterType & CardFilterType.Rare1) != 0) ? FilterType.Rare1 : FilterType.None;
            Filter |= ((filterType & CardFilterType.Rare2) != 0) ? FilterType.Rare2 : FilterType.None;
            Filter |= ((filterType & CardFilterType.Rare3) != 0) ? FilterType.Rare3 : FilterType.None;
            Filter |= ((filterType & CardFilterType.Rare4) != 0) ? FilterType.Rare4 : FilterType.None;
            Filter |= ((filterType & CardFilterType.Rare5) != 0) ? FilterType.Rare5 : FilterType.None;
            Filter |= ((filterType & CardFilterType.Evolution) != 0) ? FilterType.Evolution : FilterType.None;
            Filter |= ((filterType & CardFilterType.OnlyLv1) != 0) ? FilterType.OnlyLv1 : FilterType.None;
            Filter |= ((filterType & CardFilterType.OnlySkillLv1) != 0) ? FilterType.OnlySkillLv1 : FilterType.None;
        }

        /// <summary>
        /// フィルター指定を取得/設定
        /// </summary>
        public FilterType Filter { get; set; }
    }

    /// <summary>
    /// ユニット一覧の条件指定のソート情報クラス
    /// </summary>
    public class UnitSortInfo
    {
        /// <summary>
        /// ソート指定
        /// </summary>
        public enum SortType
        {
            /// <summary>
            /// None is the first member, so it is the default value Sort keeps when the
            /// constructor's switch assigns nothing.
            /// </summary>
            None,
            CreatedAt,
            Hp,
            Offense,
            Defence,
            Rare,
            Cost,
            Lv,
            LimitBreak,
            Intimacy,
            CharacterId,
        }

        /// <summary>
        /// ユニット一覧の条件指定のソート情報クラスのコンストラクタ
        /// </summary>
        /// <param name="sortType">カード一覧リクエスト情報のソート種別</param>
        /// <param name="isAsc">カード一覧リクエスト情報の昇順降順指定フラグ</param>
        /// <param name="isStudent">生徒フラグ</param>
        public UnitSortInfo(CardSortType sortType, bool isAsc, bool isStudent)
        {
            IsStudent = isStudent;
            // Any CardSortType value without a case here leaves Sort at None.
            switch (sortType)
            {
                case CardSortType.CreatedAt:
                    Sort = SortType.CreatedAt;
                    break;
                case CardSortType.Hp:
                    // HP sort is honored only for student lists; for any other list, the break
                    // leaves Sort at None.
                    if (!isStudent)
                    {
                        break;
                    }
                    Sort = SortType.Hp;
                    break;
                case CardSortType.Offense:
                    Sort = SortType.Offense;
                    break;
                case CardSortType.Defence:
                    Sort = SortType.Defence;
                    break;
                case CardSortType.Rare:
                    Sort = SortType.Rare;
                    break;
                case CardSortType.Cost:
                    Sort = SortType.Cost;
                    break;
                case CardSortType.Lv:
                    Sort = SortType.Lv;
                    break;
                case CardSortType.LimitBreak:
                    Sort = SortType.LimitBreak;
                    break;
                case CardSortType.Intimacy:
                    // Same rule as HP: the intimacy sort applies to students only.
                    if (!isStudent)
                    {
                        break;
                    }
                    Sort = SortType.Intimacy;
                    break;
                case CardSortType.CharacterId:
                    Sort = SortType.CharacterId;
                    break;
            }
            // The direction is kept even when the sort falls back to None.
            IsAsc = isAsc;
        }

        /// <summary>
        /// ソート指定を取得/設定
        /// </summary>
        public SortType Sort { get; set; }
        /// <summary>
        /// 昇順降順指定フラグを取得/設定
        /// </summary>
        public bool IsAsc { get; set; }
        /// <summary>
        /// 学生かどうか
        /// </summary>
        public bool IsStudent { get; private set; }
    }
}
