/*
 * Binds one toggle to one sort type. It reports that type only while the toggle is on, and turns
 * on only for an exact match.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// カードソート用のトグルパーツ
    /// </summary>
    public class CardSortToggleParts : MonoBehaviour
    {
        [SerializeField]
        UnitSortInfo.SortType sortType;
        [SerializeField]
        BasicToggle toggle;

        /// <summary>
        /// ソートタイプ(Noneは例外的に出し分け)
        /// </summary>
        public UnitSortInfo.SortType SortType
        {
            get
            {
                return toggle.isOn ? sortType : UnitSortInfo.SortType.None;
            }
        }


        /// <summary>
        /// ソートパーツの初期化
        /// 強制的に呼ばれるOnValueChangedを回避している
        /// </summary>
        public void Initialize(UnitSortInfo.SortType currentSort)
        {
            // This uses equality rather than a bit test, unlike the filter toggles, so at most the
            // toggle for currentSort is turned on.
            var isOn = currentSort == sortType;
            toggle.ForceSetIsOn(isOn);
        }
    }
}
