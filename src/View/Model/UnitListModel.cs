/*
 * Concrete unit list model for browsing or selling either yokai or student cards. The kind and the
 * sell flag choose the card list request type and the selection limit. GetCardList stores the
 * current conditions and reads the cards back through that request. Selling runs as a synchronous
 * dryrun preview followed by an asynchronous sell call that reports through a callback.
 */
using Product.DM;
using System.Linq;
using System.Collections.Generic;
using System;

namespace Product.View.Model
{
    /// <summary>
    /// ユニットリストシーンModel
    /// </summary>
    public class UnitListModel : UnitListBaseModel
    {
        /// <summary>
        /// 一度に選択可能な最大カード数
        /// </summary>
        private readonly int maxSelectCardCount;

        /// <summary>
        /// 選択可能な最大数
        /// </summary>
        override public int MaxSelectElementCount
        {
            get { return maxSelectCardCount; }
        }

        /// <summary>
        /// カードリクエストタイプ取得
        /// </summary>
        /// <param name="isYokai">妖怪か。</param>
        /// <param name="isSell">売却かどうか</param>
        /// <returns>カードリストリクエストタイプ</returns>
        private static CardListRequestType GetCardListRequestType(bool isYokai, bool isSell)
        {
            // The initial value is overwritten in both branches: selling maps to YokaiSell or
            // StudentSell, and browsing maps to YokaiList or StudentList.
            CardListRequestType type = CardListRequestType.StudentList;
            if (isSell)
            {
                type = isYokai ? CardListRequestType.YokaiSell : CardListRequestType.StudentSell;
            }
            else
            {
                type = isYokai ? CardListRequestType.YokaiList : CardListRequestType.StudentList;
            }
            return type;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>

        /// <param name="isYokai">妖怪かどうか</param>
        /// <param name="isSell">売却かどうか</param>
        public UnitListModel(bool isYokai, bool isSell) : base (isYokai, GetCardListRequestType(isYokai, isSell))
        {
            // Selling allows up to AppParameter.MaxSellCardCount cards at once; browsing keeps the
            // single selection of the base model.
            maxSelectCardCount = isSell ? AppParameter.MaxSellCardCount : 1;
        }

        /// <summary>
        /// 一度に選択カードが上限を超えた際のテキスト
        /// </summary>
        public string OverMaxSelectElementText
        {
            // The localized template receives the current limit, so the text follows the sell or
            // browse mode.
            get { return string.Format(Localizer.Localize("UI_TITLE_UNIT_OVER_MAX_SELECT_COUNT"), MaxSelectElementCount); }
        }

        /// <summary>
        /// カードリスト取得
        /// </summary>
        /// <returns></returns>
        override public List<UnitListInfo> GetCardList()
        {
            // Conditions are saved first so that the request read back below carries the current
            // filter and sort.
            SaveCardListRequest();

            CardListRequestVO request = CardDM.GetCardListRequest(cardListRequestType.Value);
            // Every card is wrapped with 0 as the second UnitListInfo argument.
            return isYokai ?
                CardDM.GetYokais(request).Select(y => new UnitListInfo(y, 0)).ToList() :
                CardDM.GetStudents(request).Select(s => new UnitListInfo(s, 0)).ToList();
        }

        /// <summary>
        /// カードを売却時のDryrun結果取得
        /// </summary>
        /// <param name="selectedUnits">売却選択したユニット</param>
        public UnitSellDryrunInfo ExecuteSellDryrun(List<UnitListInfo> selectedUnits)
        {
            // Dispatches on isYokai, which the base constructor set.
            return isYokai ? ExecuteSellYokaiDryrun(selectedUnits) : ExecuteSellStudentDryrun(selectedUnits);
        }
        
        /// <summary>
        /// カードを売却時
        /// </summary>
        /// <param name="selectedUnits">売却選択したユニット</param>
        public void ExecuteSell(List<UnitListInfo> selectedUnits, System.Action<UnitSellResultInfo> callback)
        {
            if (isYokai)
            {
                ExecuteSellYokai(selectedUnits, callback);
            }
            else
            {
                ExecuteSellStudent(selectedUnits, callback);
            }
        }

        /// <summary>
        /// カードを売却時のDryrun結果取得（生徒）
        /// </summary>
        /// <param name="selectedUnits">売却選択したユニット</param>
        private static UnitSellDryrunInfo ExecuteSellStudentDryrun(List<UnitListInfo> selectedUnits)
        {
            // A null selection yields an empty dryrun result, while an empty list still goes to
            // the factory method.
            if (selectedUnits == null)
            {
                return new UnitSellDryrunInfo();
            }

            return UnitSellDryrunInfo.CreateDryrunInfoForStudent(selectedUnits);
        }
        
        /// <summary>
        /// カードを売却時のDryrun結果取得（妖怪）
        /// </summary>
        /// <param name="selectedUnits">売却選択したユニット</param>
        private static UnitSellDryrunInfo ExecuteSellYokaiDryrun(List<UnitListInfo> selectedUnits)
        {
            if (selectedUnits == null)
            {
                return new UnitSellDryrunInfo();
            }

            return UnitSellDryrunInfo.CreateDryrunInfoForYokai(selectedUnits);
        }
        
        /// <summary>
        /// カードを売却時（生徒）
        /// </summary>
        /// <param name="selectedUnits">売却選択したユニット</param>
        private static void ExecuteSellStudent(List<UnitListInfo> selectedUnits, System.Action<UnitSellResultInfo> callback)
        {
            // Each selected unit is fetched again by its Id as a student card before being handed
            // to CardDM.Sell. The callback receives the sell response wrapped in a
            // UnitSellResultInfo.
            var sellList = selectedUnits.Select(u => CardDM.GetStudent(u.Id)).ToList();
            CardDM.Sell(sellList, res => callback.SafeInvoke(new UnitSellResultInfo(res)));
        }

        /// <summary>
        /// カードを売却時（妖怪）
        /// </summary>
        /// <param name="selectedUnits">売却選択したユニット</param>
        private static void ExecuteSellYokai(List<UnitListInfo> selectedUnits, System.Action<UnitSellResultInfo> callback)
        {
            // Same as the student path, except that each Id is looked up as a yokai card.
            var sellList = selectedUnits.Select(u => CardDM.GetYokai(u.Id)).ToList();
            CardDM.Sell(sellList, res => callback.SafeInvoke(new UnitSellResultInfo(res)));
        }
    }
}
