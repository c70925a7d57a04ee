/*
 * Builds a CountSelectModel for maxCount and fills a fixed-size list with one pooled
 * CountSelectCellParts per model entry. A tap on a cell goes to OnSelectedCount. That method lets
 * the model mark the entry selected, and the cells redraw through their change handlers. It then
 * reports the entry's Count to the caller. Cells the list hands back are unbound before they
 * return to the recycle pool.
 */
using System;
using System.Collections.Generic;
using Product.View.Model;
using UnityEngine;
using Product.UI.Component;

namespace Product.View.Parts
{
    /// <summary>数量選択</summary>
    public class CountSelectParts : MonoBehaviour
    {

	    [SerializeField]
	    private BasicFixedSizeList countList;

        private CountSelectModel model;

        Action<int> onSelectedCount;

        public void Initialize(int maxCount, Action<int> onSelectedCount)
        {
            model = new CountSelectModel(maxCount);
            this.onSelectedCount = onSelectedCount;

            countList.Provider	= new CellProvider(model.InfoList, OnSelectedCount);
		    countList.Populate();
        }

        void OnSelectedCount(CountSelectInfo countInfo)
        {
            model.SelectCount(countInfo);
            // Runs after SelectCount, so the model's selection is already updated when the caller
            // is told. The callback is invoked directly, so Initialize needs a non-null one.
            onSelectedCount(countInfo.Count);
        }

	    private class CellProvider : ICellProvider
        {
            private static readonly Vector2 CellSize = new Vector2(400, 52);

            private readonly List<CountSelectInfo> infoList;

            private readonly Action<CountSelectInfo> onSelectedCount;

		    public CellProvider(List<CountSelectInfo> infoList, Action<CountSelectInfo> onSelectedCount)
		    {
			    // Len is fixed when the provider is built; entries added to the list afterwards
			    // are not shown.
			    Len				= infoList.Count;
                this.infoList = infoList;
                this.onSelectedCount = onSelectedCount;
            }

		    public int	Len		{ get; private set; }

		    public Vector2	Size	{ get { return CellSize; } }


            public RectTransform GetCell(int index)
		    {
			    // Out-of-range indices return null rather than throwing.
			    if (index < 0 || Len <= index) 
			    {
				    return null;
			    }
                
				// Each cell is taken under the current screen's cache key and rebound to the entry
				// at index, so a recycled cell shows the right count.
				var cell	= ResourceManager.GetSync<GameObject>("Parts/Common/CountSelectCellParts", ScreenManager.CurrentScreen.CacheKey);
                var cellComponent = cell.GetComponent<CountSelectCellParts>();

                cellComponent.ResetView(infoList[index], onSelectedCount);

                return cellComponent.CachedRectTransform;
		    }

            public void ReturnCell(GameObject cell)
            {
                // Clear runs first, so the pooled cell no longer reacts to this entry's selection
                // changes.
                cell.GetComponent<CountSelectCellParts>().Clear();
                ResourceManager.ReturnRecyclePool(cell);
            }
	    }
    }
}
