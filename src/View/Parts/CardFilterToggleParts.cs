/*
 * Binds one toggle to one filter flag. It reports that flag only while the toggle is on, and sets
 * its state from a combined flag value.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// カードフィルター用のトグルパーツ
    /// </summary>
    public class CardFilterToggleParts : MonoBehaviour
    {
        [SerializeField]
        UnitFilterInfo.FilterType filterType;
        [SerializeField]
        BasicToggle toggle;

        /// <summary>
        /// フィルタータイプ(Noneは例外的に出し分け)
        /// </summary>
        public UnitFilterInfo.FilterType FilterType
        {
            get
            {
                return toggle.isOn ? filterType : UnitFilterInfo.FilterType.None;
            }
        }


        /// <summary>
        /// フィルターパーツの初期化
        /// 強制的に呼ばれるOnValueChangedを回避している
        /// </summary>
        public void Initialize(UnitFilterInfo.FilterType currentFilter)
        {
            // This is a bit test, so the toggle is on when any bit of filterType is in
            // currentFilter. With current = A|C, a toggle for C is on. A toggle whose filterType
            // is None never turns on.
            var isOn = (currentFilter & filterType) != 0;
            toggle.ForceSetIsOn(isOn);
        }
    }
}
