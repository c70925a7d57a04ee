/*
 * Extends BasicFixedSizeList so that a drag ends with the list snapping to an item. Once the fling
 * slows to a stop, the cell chosen by CalcNearPointCellIndex becomes currentIndex, and the content
 * eases to a position that centres that cell, clamped to the scroll range. LateUpdate drives this
 * through three flags: needChkMoveEnd (a drag happened and the fling is still slowing),
 * chkedMoveEnd (a target is set and easing is under way) and dragging. Optional next and prev
 * buttons step currentIndex by one and turn grey when the last or first item is fully in view.
 * Dragging and the buttons are enabled only when the item count exceeds scrollableThreshold.
 */
namespace Product.UI.Component
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    public sealed class FixedSizeFitList : BasicFixedSizeList
    {
        [SerializeField]
        private BasicButton nextButton;

        [SerializeField]
        private BasicButton prevButton;

        [SerializeField]
        private int scrollableThreshold = 3;

        /// <summary>
        /// Snap target. Outside a snap it follows the content, so isMovingToCenter stays false.
        /// </summary>
        private Vector2 centerScrollPos;

        /// <summary>
        /// Set when a drag begins, and cleared once the velocity reaches zero and MoveEnd has run.
        /// </summary>
        private bool needChkMoveEnd;

        /// <summary>
        /// True while the content is easing toward centerScrollPos after MoveEnd.
        /// </summary>
        private bool chkedMoveEnd;

        private bool dragging;

        public int ScrollableThreshold
        {
            get
            {
                return this.scrollableThreshold;
            }
        }

        private bool isMovingToCenter
        {
            get
            {
                // Compares squared distance, which avoids a square root.
                return (this.content.anchoredPosition - this.centerScrollPos).sqrMagnitude > 1.414f;
            }
        }

        /// <summary>
        /// The first branch eases the content toward the snap target. The second runs after a drag:
        /// it cuts any speed below 100 on the scroll axis to zero (80 becomes 0, while 150 is
        /// kept), and once the velocity is zero, MoveEnd picks the target. Otherwise chkedMoveEnd
        /// is reset, which also ends a snap that has arrived.
        /// </summary>
        protected override void LateUpdate()
        {
            if (this.chkedMoveEnd && this.isMovingToCenter) {
                var v = Vector2.zero;
                // v is new each frame, so every step starts SmoothDamp from zero velocity, with a
                // 0.05 second smooth time.
                var p = Vector2.SmoothDamp(this.content.anchoredPosition, this.centerScrollPos, ref v, 0.05f, float.PositiveInfinity, Time.deltaTime);
                this.SetContentAnchoredPosition(p);
            }
            else if (this.needChkMoveEnd && !this.dragging)
            {
                var velocity = this.velocity;

                if (this.directionType == DragDirection.Horizontal)
                {
                    if (Mathf.Abs(this.velocity.x) < 100)
                    {
                        velocity.x = 0;
                    }
                }
                else if (this.directionType == DragDirection.Vertical)
                {
                    if (Mathf.Abs(this.velocity.y) < 100)
                    {
                        velocity.y = 0;
                    }
                }

                this.velocity = velocity;

                if (this.velocity == Vector2.zero)
                {
                    this.needChkMoveEnd = false;
                    this.MoveEnd();
                }
            }
            else
            {
                this.chkedMoveEnd = false;
            }

            base.LateUpdate();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Clears dragging so that a drag cut short by disabling does not block later ScrollTo
            // calls.
            this.dragging = false;
        }

        /// <summary>
        /// A new drag cancels any snap under way and starts the end-of-fling check.
        /// </summary>
        public override void OnBeginDrag(PointerEventData eventData)
        {
            if (!this.draggable) return;
            base.OnBeginDrag(eventData);
            this.dragging = true;
            this.needChkMoveEnd = true;
            this.chkedMoveEnd = false;
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            this.dragging = false;
        }

        /// <summary>
        /// Outside a snap, the target follows the content so LateUpdate does not pull it back. The
        /// method then finds the highest and lowest indices among cells wholly inside the viewport.
        /// Next is greyed when the highest is the last item, and prev when the lowest is index 0.
        /// </summary>
        protected override void OnValueChanged(Vector2 offset)
        {
            base.OnValueChanged(offset);

            if (!this.chkedMoveEnd)
            {
                this.centerScrollPos = this.content.anchoredPosition;
            }

            if (this.nextButton != null)
            {
                var maxPoint = this.populatedCell.Where(c => c.ContainsPerfect(this.currentViewportRect, this.directionType)).MaxBy(c => c != null ? c.Index : 0);

                if (maxPoint != null)
                {
                    var atLast = this.provider.Len - 1 <= maxPoint.Index;
                    this.nextButton.IsGray = atLast;
                    this.nextButton.IsEnabled = !atLast;
                }
            }

            if (this.prevButton != null)
            {
                var minPoint = this.populatedCell.Where(c => c.ContainsPerfect(this.currentViewportRect, this.directionType)).MinBy(c => c != null ? c.Index : 0);

                if (minPoint != null)
                {
                    var atFirst = minPoint.Index - 1 < 0;
                    this.prevButton.IsGray = atFirst;
                    this.prevButton.IsEnabled = !atFirst;
                }
            }
        }

        public void Next()
        {
            if (this.provider != null && this.provider.Len < this.currentIndex + 1) return;
            this.ScrollTo(this.currentIndex + 1, false);
        }

        public void Prev()
        {
            if (this.provider != null && this.currentIndex - 1 < 0) return;
            this.ScrollTo(this.currentIndex - 1, false);
        }

        /// <summary>
        /// Ignored while dragging. An immediate jump moves the snap target along with the content.
        /// An animated scroll leaves the target in place, and clearing chkedMoveEnd stops the
        /// easing so it does not fight the scroll.
        /// </summary>
        public override void ScrollTo(int index, bool immediately = true)
        {
            if (this.dragging) return;
            base.ScrollTo(index, immediately);

            if (immediately)
            {
                this.centerScrollPos = this.content.anchoredPosition;
            }
            
            this.chkedMoveEnd = false;
        }

        protected override void Initialize()
        {
            base.Initialize();

            if (this.nextButton != null)
            {
                this.nextButton.ClickHandler.AddListener(Next);
            }

            if (this.prevButton != null)
            {
                this.prevButton.ClickHandler.AddListener(Prev);
            }
        }

        protected override void UpdateContentSize()
        {
            base.UpdateContentSize();

            // The base has just set dragging afresh; here it stays allowed only while the item
            // count also exceeds scrollableThreshold, e.g. threshold 3 with 4 items.
            this.draggable = this.draggable ? this.scrollableThreshold < this.provider.Len : this.draggable;

            if (this.nextButton != null)
            {
                this.nextButton.gameObject.SetActive(this.draggable);
            }

            if (this.prevButton != null)
            {
                this.prevButton.gameObject.SetActive(this.draggable);
            }
        }

        /// <summary>
        /// Moves the content by the gap between the chosen cell's local position and the point from
        /// CalcOriginPoint(true), then clamps. Horizontally, x stays between viewport width -
        /// content width and 0; content 1000 with viewport 400 gives -600 to 0. Vertically, y runs
        /// from 0 up to content height - viewport height. If the chosen cell is not populated, the
        /// target is unchanged but chkedMoveEnd is still set.
        /// </summary>
        private void MoveEnd()
        {
            this.chkedMoveEnd = true;
            this.currentIndex = this.CalcNearPointCellIndex();

            var currentCell = this.populatedCell.FirstOrDefault(c => c.Index == this.currentIndex);
            if (currentCell == null) return;

            var pos = this.content.anchoredPosition;
            var midPos = this.CalcOriginPoint(true);

            if (this.directionType == DragDirection.Horizontal) // chk X
            {
                pos.x += midPos.x - currentCell.Target.localPosition.x;

                if (pos.x > 0)
                {
                    pos.x = 0;
                }
                else
                {
                    if (this.content.rect.size.x - this.viewport.rect.size.x + pos.x <= 0)
                    {
                        pos.x = this.viewport.rect.size.x - this.content.rect.size.x;
                    }
                }
            }
            else
            {
                pos.y += midPos.y - currentCell.Target.localPosition.y;

                if (pos.y < 0)
                {
                    pos.y = 0;
                }
                else
                {
                    if (this.content.rect.size.y - this.viewport.rect.size.y - pos.y <= 0)
                    {
                        pos.y = this.content.rect.size.y - this.viewport.rect.size.y;
                    }
                }
            }

            this.centerScrollPos = pos;
        }
    }
}
