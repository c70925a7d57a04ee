using System;
using System.Collections.Generic;
using Product.View.Model;
using Product.View.Parts;

namespace Product.View.Screen
{
    /// <summary>
    /// 育成画面のユニットリストを開く
    /// </summary>
    /// <remarks>
    /// UnitStrengthenScreen hands its ShowUnitList to the strengthen contents, which call it to
    /// open the card list for choosing a base card or feed cards; the opened list is returned so
    /// the caller can update its info text while it is open.
    /// </remarks>
    /// <param name="isBaseCard">ベースカードを選択するか、素材を選択するか</param>
    /// <param name="currentSelectCards">選択状態にするカード</param>
    /// <param name="onSelectedCards">カードが選択されるたびに呼ばれるコールバック</param>
    /// <param name="onValidate">検証用コールバック</param>
    /// <param name="onDecide">決定時に呼ばれるコールバック</param>
    /// <param name="onClosed">閉じる際に呼ばれるコールバック</param>
    /// <returns>開いたユニットリスト</returns>
    public delegate UnitListParts ShowStrengthenUnitList(bool isBaseCard, List<UnitListInfo> currentSelectCards,
        Action<List<UnitListInfo>> onSelectedCards, Predicate<List<UnitListInfo>> onValidate, Action onDecide, Action onClosed = null);
}
