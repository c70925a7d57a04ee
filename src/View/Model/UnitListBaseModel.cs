/*
 * Shared base for unit list screens. It holds whether the list shows yokai or students, the
 * current filter and sort conditions for a request type, and the empty-slot card. Subclasses pass
 * the kind and the request type to the constructor, which loads the saved conditions. They also
 * implement GetCardList, which in UnitListModel first calls SaveCardListRequest to store the
 * conditions after converting the UI filter and sort enums to the card manager's types. The count,
 * the limit and the empty card all follow the isYokai flag.
 */
using System.Collections.Generic;
using Product.DM;
using System;

namespace Product.View.Model
{
    /// <summary>
    /// ユニットリスト(個体選択)機能対応シーン　共通のModel
    /// </summary>
    public abstract class UnitListBaseModel : EasyTutorialModel
    {
        /// <summary>
        /// ユニット選択情報
        /// </summary>
        public UnitSelectConditionInfo SelectConditionInfo { get; private set; }

        /// <summary>
        /// 空枠カード
        /// </summary>
        public CardStatusInfo EmptyCard { get; private set; }

        /// <summary>
        /// 現在のカード所持数
        /// </summary>
        public int CardCount
        {
            // Picks between the yokai and student counters on each read, so it follows whatever
            // UpdateIsYokai last set.
            get { return isYokai ? CardDM.MyYokaiCardCount : CardDM.MyStudentCardCount; }
        }

        /// <summary>
        /// カード所持上限数
        /// </summary>
        public int CardLimit
        {
            get { return isYokai ? CardDM.MyYokaiCardLimit : CardDM.MyStudentCardLimit; }
        }

        /// <summary>
        /// カード数
        /// </summary>
        public string UnitCount
        {
            // The count is passed as the first format argument and the limit as the second.
            get { return string.Format(Localize("UI_TITLE_UNIT_COUNT_FORMAT"), CardCount, CardLimit); }
        }
        /// <summary>
        /// 選択可能な最大数
        /// </summary>
        virtual public int MaxSelectElementCount
        {
            // Defaults to single selection; UnitListModel overrides this when selling.
            get { return 1; }
        }

        /// <summary>
        /// 妖怪かどうか
        /// </summary>
        protected bool isYokai;

        /// <summary>
        /// カードリストリクエストタイプ
        /// </summary>
        protected BindableObject<CardListRequestType> cardListRequestType;

        /// <summary>
        /// ローカライズされたテキスト取得
        /// </summary>
        /// <param name="dicKey">辞書キー</param>
        /// <returns>ローカライズされたテキスト</returns>
        public string Localize(string dicKey)
        {
            return Localizer.Localize(dicKey);
        }

        /// <summary>
        /// ステータスの判定用フラグ更新
        /// </summary>
        /// <param name="isYokai">妖怪か</param>
        protected void UpdateIsYokai(bool isYokai)
        {
            this.isYokai = isYokai;
            // The empty-slot card is rebuilt together with the flag, so it matches the current
            // character type.
            EmptyCard = CardStatusInfo.GetEmpty(isYokai ? CharacterType.Yokai : CharacterType.Student);
        }

        /// <summary>
        /// リクエスト保存
        /// </summary>
        protected void SaveCardListRequest()
        {
            // Needs SelectConditionInfo, which the constructor sets. The filter and sort are
            // converted to card-manager types and stored under the current request type, together
            // with the card master ID and the excluded IDs.
            CardDM.SaveCardListRequest(
                cardListRequestType.Value,
                ConvertToCardFilterType(SelectConditionInfo.FilterInfo.Filter),
                ConvertToCardSortType(SelectConditionInfo.SortInfo.Sort),
                SelectConditionInfo.SortInfo.IsAsc,
                SelectConditionInfo.CardMId,
                SelectConditionInfo.ExcludeCardIds);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="isYokai">妖怪か</param>
        /// <param name="cardListRequestType">カードリストリクエストタイプ</param>
        protected UnitListBaseModel(bool isYokai, CardListRequestType cardListRequestType)
        {
            UpdateIsYokai(isYokai);
            this.cardListRequestType = new BindableObject<CardListRequestType>(cardListRequestType);
            // The handler reloads the conditions whenever the bound request type changes; the
            // direct call below loads them once for the initial type.
            this.cardListRequestType.AddHandler(UpdateRequestType, false);
            UpdateRequestType(cardListRequestType);
        }

        /// <summary>
        /// カードリスト取得
        /// </summary>
        /// <returns></returns>
        abstract public List<UnitListInfo> GetCardList();

        /// <summary>
        /// 抽出条件のタイプ変換
        /// </summary>
        /// <param name="filterType">抽出条件のタイプ</param>
        /// <returns>抽出条件のタイプ</returns>
        private CardFilterType ConvertToCardFilterType(UnitFilterInfo.FilterType filterType)
        {
            var type = CardFilterType.None;
            // Each UI flag is tested on its own and copied to the matching card filter flag. For
            // example, Rare1 combined with Evolution yields CardFilterType.Rare1 | Evolution, and
            // UI flags not listed here are dropped.
            type |= ((filterType & UnitFilterInfo.FilterType.Rare1) != 0 ? CardFilterType.Rare1 : CardFilterType.None);
            type |= ((filterType & UnitFilterInfo.FilterType.Rare2) != 0 ? CardFilterType.Rare2 : CardFilterType.None);
            type |= ((filterType & UnitFilterInfo.FilterType.Rare3) != 0 ? CardFilterType.Rare3 : CardFilterType.None);
            type |= ((filterType & UnitFilterInfo.FilterType.Rare4) != 0 ? CardFilterType.Rare4 : CardFilterType.None);
            type |= ((filterType & UnitFilterInfo.FilterType.Rare5) != 0 ? CardFilterType.Rare5 : CardFilterType.None);
            type |= ((filterType & UnitFilterInfo.FilterType.Evolution) != 0 ? CardFilterType.Evolution : CardFilterType.None);
            type |= ((filterType & UnitFilterInfo.FilterType.OnlyLv1) != 0 ? CardFilterType.OnlyLv1 : CardFilterType.None);
            type |= ((filterType & UnitFilterInfo.FilterType.OnlySkillLv1) != 0 ? CardFilterType.OnlySkillLv1 : CardFilterType.None);
            return type;
        }

        /// <summary>
        /// 並び替え条件のタイプ変換
        /// </summary>
        /// <param name="sortType">並び替えのタイプ</param>
        /// <returns>並び替えのタイプ</returns>
        private CardSortType ConvertToCardSortType(UnitSortInfo.SortType sortType)
        {
            // Unmatched sort values fall back to CreatedAt.
            CardSortType type = CardSortType.CreatedAt;
            switch (sortType)
            {
                case UnitSortInfo.SortType.CreatedAt:
                    type = CardSortType.CreatedAt;
                    break;
                case UnitSortInfo.SortType.Hp:
                    // Hp sorting applies only to students; for yokai the CreatedAt default is
                    // kept.
                    if (!isYokai) type = CardSortType.Hp;
                    break;
                case UnitSortInfo.SortType.Offense:
                    type = CardSortType.Offense;
                    break;
                case UnitSortInfo.SortType.Defence:
                    type = CardSortType.Defence;
                    break;
                case UnitSortInfo.SortType.Rare:
                    type = CardSortType.Rare;
                    break;
                case UnitSortInfo.SortType.Cost:
                    type = CardSortType.Cost;
                    break;
                case UnitSortInfo.SortType.Lv:
                    type = CardSortType.Lv;
                    break;
                case UnitSortInfo.SortType.LimitBreak:
                    type = CardSortType.LimitBreak;
                    break;
                case UnitSortInfo.SortType.Intimacy:
                    // Intimacy sorting is student-only as well, so a yokai list asking for
                    // Intimacy sorts by creation time.
                    if (!isYokai) type = CardSortType.Intimacy;
                    break;
                case UnitSortInfo.SortType.CharacterId:
                    type = CardSortType.CharacterId;
                    break;
            }
            return type;
        }

        /// <summary>
        /// リクエストタイプ更新
        /// </summary>
        /// <param name="requestType">リクエストタイプ</param>
        private void UpdateRequestType(CardListRequestType requestType)
        {
            // Replaces the whole condition object with one built from the request saved for that
            // type, discarding any filter or sort changes that were not saved.
            SelectConditionInfo = new UnitSelectConditionInfo(CardDM.GetCardListRequest(requestType));
        }
    }
}
