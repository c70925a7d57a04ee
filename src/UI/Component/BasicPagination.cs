/*
 * Lays out equally sized page cells in a single row or column inside contentRoot, showing one
 * screenful (a "grid") at a time and tracking which page is selected. Populate picks the grid that
 * holds a page index. PopulateGrid returns the old cells through ClearGrid, recomputes how many
 * cells fit with UpdateContentSize, asks the provider for each cell in CreatePage and places it
 * with CalcPosition. Flicks and NextGrid/PrevGrid step between grids. A click on a cell goes
 * through PopulatePageInfo to OnPageClick, which refreshes the active cell and raises
 * onChangePage, and ButtonControllablePagination shows or hides prev/next buttons to match the
 * grid bounds.
 */
namespace Product.UI.Component
{
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.Events;
    using System.Collections.Generic;

    [RequireComponent(typeof(RectTransform))]
    public class BasicPagination : FlickableBaheviour
    {
        [SerializeField]
        protected RectTransform contentRoot;

        [SerializeField]
        protected PagePutDirection direction;

        [SerializeField]
        protected HorizontalAlignment horizontalAlignment = HorizontalAlignment.Center;

        [SerializeField]
        protected VerticalAlignment verticalAlignment = VerticalAlignment.Middle;

        [SerializeField]
        protected OnChangePage onChangePage;

        [SerializeField]
        protected bool flickable = true;

        [SerializeField]
        protected float space = 8f;

        /// <summary>
        /// Supplies the page count (Len), cell size (Size), cells (GetPage) and takes them back
        /// (ReturnCell). It is null after Awake until assigned through Provider, and most methods
        /// return early while it is null.
        /// </summary>
        protected IPaginationProvider provider;

        /// <summary>
        /// Cells shown for the current grid. Each holds a click listener that ClearGrid removes
        /// before the cell is handed back.
        /// </summary>
        protected IList<PopulatePageInfo> populatedPage = new List<PopulatePageInfo>();
        
        /// <summary>
        /// Selected page index across all pages, not the slot within the grid. It is -1 after Awake
        /// and 0 after Clear.
        /// </summary>
        protected int currentPage;

        /// <summary>
        /// Index of the grid on screen. It is -1 until the first PopulateGrid, so MovablePrevGrid
        /// is false and MovableNextGrid is true whenever maxGridIndex is 0 or more.
        /// </summary>
        protected int currentGrid;

        /// <summary>
        /// Number of cells that fit along the layout axis, set by UpdateContentSize. It stays 0
        /// until a provider is set.
        /// </summary>
        protected int pagePerGrid;

        /// <summary>
        /// Last valid grid index, ceil(Len / pagePerGrid) - 1. For example, 7 pages at 3 per grid
        /// gives grids 0 to 2.
        /// </summary>
        protected int maxGridIndex;

        public IPaginationProvider Provider
        {
            get
            {
                return this.provider;
            }
            set
            {
                // The current grid is cleared with the old provider; grid sizes are then recomputed
                // so the next populate uses the new provider.
                this.Clear();
                this.provider = value;
                this.UpdateContentSize();
            }
        }

        public int CurrentActivePage
        {
            get
            {
                return this.currentPage;
            }
        }

        public int PagePerGrid
        {
            get
            {
                return this.pagePerGrid;
            }
        }

        public bool MovableNextGrid
        {
            get
            {
                return this.currentGrid < this.maxGridIndex;
            }
        }

        public bool MovablePrevGrid
        {
            get
            {
                return 0 < this.currentGrid;
            }
        }

        public OnChangePage ChangePageHandler
        {
            get
            {
                return this.onChangePage;
            }
        }

        /// <summary>
        /// Resets the paging state, then makes sure the object has a Graphic with raycastTarget on.
        /// If none exists, a transparent RaycastArea is added, so the whole rect, including empty
        /// space between cells, can receive pointer events.
        /// </summary>
        protected virtual void Awake()
        {
            this.provider = null;
            this.currentPage = -1;
            this.currentGrid = -1;
            this.pagePerGrid = 0;
            this.maxGridIndex = 0;

            Graphic graphic = this.gameObject.GetComponent<Graphic>();
            if (graphic == null) graphic = this.gameObject.AddComponent<RaycastArea>();
            graphic.raycastTarget = true;
        }

        /// <summary>
        /// Maps the sign of the drag to a grid step for the layout direction. For left-to-right, a
        /// leftward drag (negative x) goes to the next grid, and right-to-left reverses this. The
        /// vertical layouts test the y sign the same way, and a distance of exactly zero falls into
        /// each else branch.
        /// </summary>
        protected override void OnFlick(InputInfo info)
        {
            base.OnFlick(info);

            if (!this.flickable) return;

            if (this.direction == PagePutDirection.HorizontalLeftToRight)
            {
                if (info.DragDistance.x < 0) this.NextGrid();
                else this.PrevGrid();
            }
            else if (this.direction == PagePutDirection.HorizontalRightToLeft)
            {
                if (info.DragDistance.x < 0) this.PrevGrid();
                else this.NextGrid();
            }
            else if (this.direction == PagePutDirection.VerticalBottomToTop)
            {
                if (info.DragDistance.y < 0) this.NextGrid();
                else this.PrevGrid();
            }
            else if (this.direction == PagePutDirection.VerticalTopToBottom)
            {
                if (info.DragDistance.y < 0) this.PrevGrid();
                else this.NextGrid();
            }
        }

        /// <summary>
        /// Selects a page and shows the grid containing it, ignoring indices at or beyond Len. The
        /// grid index uses pagePerGrid from the previous UpdateContentSize, because PopulateGrid
        /// recomputes it only afterwards. With 3 pages per grid, index 7 selects grid 7 / 3 = 2.
        /// </summary>
        public void Populate(int index)
        {
            if (this.provider == null || this.provider.Len <= index) return;
            this.currentPage = index;
            this.PopulateGrid(this.CalcGridIndexFromPageIndex(index));
        }

        /// <summary>
        /// Removes the shown cells and resets the selection to page 0. currentGrid, pagePerGrid and
        /// maxGridIndex keep their values.
        /// </summary>
        public void Clear()
        {
            this.ClearGrid();
            this.currentPage = 0;
        }

        /// <summary>
        /// Moves to the following grid without changing currentPage. The selected page appears
        /// active only if it lies in the new grid, since CreatePage compares each index with
        /// currentPage.
        /// </summary>
        public void NextGrid()
        {
            if (this.provider == null || !this.MovableNextGrid) return;
            
            this.PopulateGrid(this.currentGrid + 1);
        }

        public void PrevGrid()
        {
            if (this.provider == null || !this.MovablePrevGrid) return;

            this.PopulateGrid(this.currentGrid - 1);
        }

        /// <summary>
        /// Cells are always cleared and sizes recomputed first. An index past maxGridIndex
        /// therefore leaves the view empty while currentGrid keeps its previous value.
        /// </summary>
        protected virtual void PopulateGrid(int gridIndex)
        {
            this.ClearGrid();
            this.UpdateContentSize();

            if (gridIndex > this.maxGridIndex) return;

            this.currentGrid = gridIndex;
            // The last grid may be partial. With 7 pages and 3 per grid, grid 2 holds 7 - 3 * 2 =
            // 1 page and the others hold 3. CalcPosition uses this count to work out the free
            // space for alignment.
            var maxPageNum = gridIndex == this.maxGridIndex ? this.provider.Len - (this.pagePerGrid * this.maxGridIndex) : this.pagePerGrid;

            // Walks the grid's full slot range even when the grid is partial, and stops at the
            // first null from CreatePage.
            for (int i = this.pagePerGrid * gridIndex, max = this.pagePerGrid * (gridIndex + 1); i < max; i++)
            {
                var pageInfo = this.CreatePage(i, maxPageNum);
                if (pageInfo == null) break;

                this.populatedPage.Add(pageInfo);
            }
        }

        /// <summary>
        /// Removes each cell's click listener before returning the cell. Cells go to the provider
        /// when one is set; otherwise their GameObject goes to ResourceManager's recycle pool.
        /// </summary>
        protected virtual void ClearGrid()
        {
            for (int i = 0; i < this.populatedPage.Count; i++)
            {
                this.populatedPage[i].Dispose();

                if (this.provider == null) ResourceManager.ReturnRecyclePool(this.populatedPage[i].Target.RectTransform.gameObject);
                else this.provider.ReturnCell(this.populatedPage[i].Target);
            }

            this.populatedPage.Clear();
        }

        /// <summary>
        /// Counts the cells that fit along the axis, with one spacing per gap: floor((extent +
        /// space) / (cellSize + space)). A width of 500, cell width 150 and space 8 give floor(508
        /// / 158) = 3. With 10 pages, maxGridIndex becomes ceil(3.33) - 1 = 3.
        /// </summary>
        protected void UpdateContentSize()
        {
            if (this.provider == null) return;

            var origin = this.provider.Size;
            var root = this.contentRoot.rect;

            if (this.direction == PagePutDirection.HorizontalLeftToRight || this.direction == PagePutDirection.HorizontalRightToLeft)
            {
                this.pagePerGrid = Mathf.FloorToInt((root.width + this.space) / (origin.x + this.space));
            }
            else if (this.direction == PagePutDirection.VerticalBottomToTop || this.direction == PagePutDirection.VerticalTopToBottom)
            {
                this.pagePerGrid = Mathf.FloorToInt((root.height + this.space) / (origin.y + this.space));
            }

            this.maxGridIndex = Mathf.CeilToInt((float)this.provider.Len / (float)this.pagePerGrid) - 1;
        }

        /// <summary>
        /// Gets the cell for page index from the provider, telling it whether this is the selected
        /// page, and places it under contentRoot at its slot in the grid. A null from the provider
        /// is passed back and ends the populate loop.
        /// </summary>
        private PopulatePageInfo CreatePage(int index, int currentGridMaxPage)
        {
            if (this.provider == null) return null;

            var target = this.provider.GetPage(index, index == this.currentPage);

            if (target == null)
            {
                // error!!            
                return null;
            }

            // false keeps the cell's local values rather than its world position. Scale, position
            // and rotation are then set explicitly.
            target.RectTransform.SetParent(this.contentRoot, false);
            target.RectTransform.localScale = Vector3.one;
            target.RectTransform.localPosition = CalcPosition(index % this.pagePerGrid, currentGridMaxPage);
            target.RectTransform.localRotation = Quaternion.identity;

            return new PopulatePageInfo(index, target, OnPageClick);
        }

        /// <summary>
        /// Called through PopulatePageInfo when a cell is clicked. Clicking the page that is
        /// already selected does nothing. Otherwise every shown cell's active state is refreshed,
        /// so only the clicked one is active, and onChangePage receives the page index.
        /// </summary>
        private void OnPageClick(int index)
        {
            if (this.currentPage == index) return;

            this.currentPage = index;
            this.populatedPage.ForEach(p => p.Target.UpdateActive(p.Index == index));
            this.onChangePage.SafeInvoke(index);
        }

        /// <summary>
        /// Integer division: with 3 per grid, pages 0 to 2 map to grid 0 and pages 3 to 5 to grid
        /// 1. Without a provider it returns 0.
        /// </summary>
        private int CalcGridIndexFromPageIndex(int index)
        {
            if (this.provider == null) return 0;
            return index / this.pagePerGrid;
        }

        /// <summary>
        /// Returns the local centre for the cell in slot indexInGrid. Cells start at one edge of
        /// contentRoot's rect (left, right, top or bottom, depending on direction) and step by cell
        /// size plus space. The cross axis starts at the rect's centre, and both axes are then
        /// shifted by the alignment offset.
        /// </summary>
        private Vector3 CalcPosition(int indexInGrid, int currentGridMaxPage)
        {
            // A slot beyond the grid is placed at the origin.
            if (this.pagePerGrid <= indexInGrid) return Vector3.zero;

            var half = this.provider.Size * 0.5f;
            var root = this.contentRoot.rect;

            var remainRoot = Vector2.zero;

            if (this.direction == PagePutDirection.HorizontalLeftToRight || this.direction == PagePutDirection.HorizontalRightToLeft)
            {
                // Free space left in the rect. Along the layout axis it is what remains after n
                // cells and n - 1 gaps; across it, what remains beside one cell. Two cells of 150
                // with space 8 in a width of 500 leave 500 - (2 * 158 - 8) = 192.
                remainRoot = new Vector2(root.width - ((currentGridMaxPage * (this.provider.Size.x + this.space)) - this.space), root.height - this.provider.Size.y);
            }
            else if (this.direction == PagePutDirection.VerticalBottomToTop || this.direction == PagePutDirection.VerticalTopToBottom)
            {
                remainRoot = new Vector2(root.width - this.provider.Size.x, root.height - ((currentGridMaxPage * (this.provider.Size.y + this.space)) - this.space));
            }

            var offsetX = 0f;
            var offsetY = 0f;

            switch (this.direction)
            {
                case PagePutDirection.HorizontalLeftToRight:
                    // Cells start at the left edge, so Left needs no shift, Center shifts by half
                    // the free width and Right by all of it. Vertically, Top and Bottom move half
                    // the free height up or down from the centre.
                    switch (this.horizontalAlignment)
                    {
                        case HorizontalAlignment.Left:
                            offsetX = 0f;
                            break;

                        case HorizontalAlignment.Center:
                            offsetX = remainRoot.x * 0.5f;
                            break;

                        case HorizontalAlignment.Right:
                            offsetX = remainRoot.x;
                            break;
                    }

                    switch (this.verticalAlignment)
                    {
                        case VerticalAlignment.Top:
                            offsetY = remainRoot.y * 0.5f;
                            break;

                        case VerticalAlignment.Middle:
                            offsetY = 0f;
                            break;

                        case VerticalAlignment.Bottom:
                            offsetY = -remainRoot.y * 0.5f;
                            break;
                    }

                    return new Vector3(
                        (root.xMin + half.x + ((this.provider.Size.x + this.space) * indexInGrid)) + offsetX,
                        ((root.yMax + root.yMin) * 0.5f) + offsetY,
                        0);

                // Cells start at the right edge, so the shifts are mirrored. Right needs none, and
                // Left moves the whole free width toward negative x.
                case PagePutDirection.HorizontalRightToLeft:
                    switch (this.horizontalAlignment)
                    {
                        case HorizontalAlignment.Left:
                            offsetX = -remainRoot.x;
                            break;

                        case HorizontalAlignment.Center:
                            offsetX = -remainRoot.x * 0.5f;
                            break;

                        case HorizontalAlignment.Right:
                            offsetX = 0f;
                            break;
                    }

                    switch (this.verticalAlignment)
                    {
                        case VerticalAlignment.Top:
                            offsetY = remainRoot.y * 0.5f;
                            break;

                        case VerticalAlignment.Middle:
                            offsetY = 0f;
                            break;

                        case VerticalAlignment.Bottom:
                            offsetY = -remainRoot.y * 0.5f;
                            break;
                    }

                    return new Vector3(
                        (root.xMax - half.x - ((this.provider.Size.x + this.space) * indexInGrid)) + offsetX,
                        ((root.yMax + root.yMin) * 0.5f) + offsetY,
                        0);

                // Cells start at the top, so Top needs no shift and Bottom moves down by all the
                // free height. Horizontally, Left and Right move half the free width from the
                // centre.
                case PagePutDirection.VerticalTopToBottom:
                    switch (this.horizontalAlignment)
                    {
                        case HorizontalAlignment.Left:
                            offsetX = -remainRoot.x * 0.5f;
                            break;

                        case HorizontalAlignment.Center:
                            offsetX = 0f;
                            break;

                        case HorizontalAlignment.Right:
                            offsetX = remainRoot.x * 0.5f;
                            break;
                    }

                    switch (this.verticalAlignment)
                    {
                        case VerticalAlignment.Top:
                            offsetY = 0f;
                            break;

                        case VerticalAlignment.Middle:
                            offsetY = -remainRoot.y * 0.5f;
                            break;

                        case VerticalAlignment.Bottom:
                            offsetY = -remainRoot.y;
                            break;
                    }

                    return new Vector3(
                        ((root.xMax + root.xMin) * 0.5f) + offsetX,
                        (root.yMax - half.y - ((this.provider.Size.y + this.space) * indexInGrid)) + offsetY,
                        0);

                // Cells start at the bottom, so Bottom needs no shift and Top moves up by all the
                // free height.
                case PagePutDirection.VerticalBottomToTop:
                    switch (this.horizontalAlignment)
                    {
                        case HorizontalAlignment.Left:
                            offsetX = -remainRoot.x * 0.5f;
                            break;

                        case HorizontalAlignment.Center:
                            offsetX = 0f;
                            break;

                        case HorizontalAlignment.Right:
                            offsetX = remainRoot.x * 0.5f;
                            break;
                    }

                    switch (this.verticalAlignment)
                    {
                        case VerticalAlignment.Top:
                            offsetY = remainRoot.y;
                            break;

                        case VerticalAlignment.Middle:
                            offsetY = remainRoot.y * 0.5f;
                            break;

                        case VerticalAlignment.Bottom:
                            offsetY = 0f;
                            break;
                    }

                    return new Vector3(
                        ((root.xMax + root.xMin) * 0.5f) + offsetX,
                        (root.yMin + half.y + ((this.provider.Size.y + this.space) * indexInGrid)) + offsetY,
                        0);
            }

            // Reached only for a direction value outside the four handled cases.
            return Vector3.zero;
        }

        /// <summary>
        /// Pairs a shown cell with its page index and forwards the cell's clicks as a call with
        /// that index. Dispose must run before the cell is handed back, so that the listener added
        /// here is removed.
        /// </summary>
        protected class PopulatePageInfo
        {
            private System.Action<int> onPageClick;
            public PopulatePageInfo(int index, IPage target, System.Action<int> onPageClick)
            {
                this.Index = index;
                this.Target = target;
                this.onPageClick = onPageClick;

                this.Target.ClickHandler.AddListener(this.OnPageClick);
            }

            public int Index { get; private set; }

            public IPage Target { get; private set; }

            public void Dispose()
            {
                this.Target.ClickHandler.RemoveListener(this.OnPageClick);
            }

            private void OnPageClick()
            {
                this.onPageClick.SafeInvoke(this.Index);
            }
        }
    }

    /// <summary>
    /// page를 버튼으로 조작할 수 있는 형태
    /// </summary>
    public class ButtonControllablePagination : BasicPagination
    {
        [SerializeField]
        protected BasicButton prev;

        [SerializeField]
        protected BasicButton next;

        /// <summary>
        /// Wires the buttons to PrevGrid and NextGrid and hides both until a grid is shown.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            this.prev.ClickHandler.AddListener(this.PrevGrid);
            this.next.ClickHandler.AddListener(this.NextGrid);

            this.prev.gameObject.SetActive(false);
            this.next.gameObject.SetActive(false);
        }

        /// <summary>
        /// The buttons follow the grid reached. On grid 0 prev hides, and on the last grid next
        /// hides.
        /// </summary>
        protected override void PopulateGrid(int gridIndex)
        {
            base.PopulateGrid(gridIndex);

            this.prev.gameObject.SetActive(this.MovablePrevGrid);
            this.next.gameObject.SetActive(this.MovableNextGrid);
        }

        /// <summary>
        /// Hides both buttons on every clear, including the clear at the start of PopulateGrid,
        /// which shows them again afterwards.
        /// </summary>
        protected override void ClearGrid()
        {
            base.ClearGrid();
            this.prev.gameObject.SetActive(false);
            this.next.gameObject.SetActive(false);
        }
    }
}
