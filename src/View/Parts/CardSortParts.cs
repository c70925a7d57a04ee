/*
 * Sort panel made of sort-type toggles and an ascending/descending pair. Awake puts each set in
 * its own ToggleGroup, Initialize sets which toggles are on, and SelectedSort and IsAsc read the
 * choice back.
 */
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// カードソートパーツ
    /// </summary>
    public class CardSortParts : MonoBehaviour
    {
        [SerializeField]
        CardSortToggleParts[] sortToggles;

        [SerializeField]
        BasicToggle ascToggle;
        [SerializeField]
        BasicToggle descToggle;

        void Awake()
        {
            // The editor put the sort toggles in one toggle group and ascending/descending in another: one of each is on.
            var sortGroup = gameObject.AddComponent<ToggleGroup>();
            // Passing true includes inactive children, so toggles hidden by Initialize still join
            // the group.
            sortToggles.ForEach(t => t.GetComponentInChildren<BasicToggle>(true).group = sortGroup);
            ascToggle.group = descToggle.group = gameObject.AddComponent<ToggleGroup>();
        }

        public UnitSortInfo.SortType SelectedSort
        {
            get
            {
                // Toggles that are off report None, so the first non-None entry is the selected
                // sort type.
                return sortToggles.FirstOrDefault(s => s.SortType != UnitSortInfo.SortType.None).SortType;
            }
        }

        public bool IsAsc
        {
            get
            {
                return ascToggle.isOn;
            }
        }

        /// <summary>
        /// ソートパーツの初期化
        /// </summary>
        public void Initialize(UnitSortInfo.SortType currentSort, bool isAsc, bool isStudent)
        {
            // The entries at index 8 and 9 are shown only for students. They are still initialized
            // by the loop below.
            sortToggles[8].gameObject.SetActive(isStudent);
            sortToggles[9].gameObject.SetActive(isStudent);

            sortToggles.ForEach(t =>
            {
                t.Initialize(currentSort);
            });
            // Ascending and descending are always set as opposites.
            ascToggle.ForceSetIsOn(isAsc);
            descToggle.ForceSetIsOn(!isAsc);
        }
    }
}
