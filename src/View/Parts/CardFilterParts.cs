/*
 * Combines a row of filter toggles into one flag value. Initialize passes the current filter to
 * each toggle, and SelectedFilter ORs together the type reported by each toggle.
 */
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// カードフィルターパーツ
    /// </summary>
    public class CardFilterParts : MonoBehaviour
    {
        [SerializeField]
        CardFilterToggleParts[] filterToggles;

        public UnitFilterInfo.FilterType SelectedFilter
        {
            get
            {
                // Toggles that are off report None, which is zero, so ORing them changes nothing.
                // Example: A on and B off gives A.
                var selectedFilter = UnitFilterInfo.FilterType.None;
                filterToggles.ForEach(t =>
                {
                    selectedFilter = selectedFilter | t.FilterType;
                });
                return selectedFilter;
            }
        }

        /// <summary>
        /// フィルターパーツの初期化
        /// </summary>
        public void Initialize(UnitFilterInfo.FilterType currentFilter)
        {
            filterToggles.ForEach(t =>
            {
                t.Initialize(currentFilter);
            });
        }
    }
}
