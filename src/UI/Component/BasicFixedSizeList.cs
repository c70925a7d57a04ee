/*
 * A ScrollRect that lays out equally sized cells along one axis and keeps built only the cells
 * that pass the viewport test, plus one kept cell. A provider supplies the count, the cell size
 * and the cell objects. UpdateContentSize sizes the content from these, CalcAlignmentPosition
 * places each index, and Fill adds cells outward from an index until one falls outside the
 * viewport rectangle, which is computed in content space. Each scroll runs OnValueChanged, which
 * recomputes that rectangle, picks the visible cell nearest the origin point as currentIndex,
 * fills around it and returns cells that left the view. ScrollTo either jumps there or sets a
 * target that LateUpdate eases toward, and all of these steps read and write populatedCell,
 * currentViewportRect and currentIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
	[RequireComponent(typeof(RaycastArea))]
	public class BasicFixedSizeList : ScrollRect
	{
		#region Variables
		/// <summary>
		/// The cell used as the anchor for filling and scrolling; Clear resets it to 0 and
		/// OnValueChanged recalculates it on every scroll.
		/// </summary>
		protected int currentIndex = 0;
		/// <summary>
		/// The viewport rectangle in the content's local space. Fill, ClearOutOfBounds,
		/// CalcOriginPoint and CalcNearPointCellIndex read it, so it must be recomputed before them
		/// whenever the content moves.
		/// </summary>
		protected Rect currentViewportRect;
		protected ICellProvider provider;
		
		[SerializeField]
		protected RectOffset pad = new RectOffset();
		[SerializeField]
		protected float space = 8f;
		[SerializeField]
		protected DragDirection directionType = DragDirection.Vertical;
		[SerializeField]
		protected CellAlignment cellAlignment = CellAlignment.Midle;
		[SerializeField]
		protected CellOrigin cellOrigin = CellOrigin.Center;
		[SerializeField]
		protected bool disableDragIfFits = true;
		
		/// <summary>
		/// The cells that are currently built, each with its index. The list is not sorted, so
		/// lookups search it by Index.
		/// </summary>
		protected IList<PopulateListInfo> populatedCell = new List<PopulateListInfo>();
		/// <summary>
		/// Gates scroll and drag input. Clear sets it to false, and UpdateContentSize sets it again
		/// from the content and viewport sizes.
		/// </summary>
		protected bool draggable = true;
		/// <summary>
		/// Target anchored position for an eased scroll. While isMoving is false, OnValueChanged
		/// keeps it equal to the current position.
		/// </summary>
		private Vector2 realScrollPos;
		/// <summary>
		/// True from a non-immediate ScrollTo until LateUpdate finds the content close enough to
		/// realScrollPos, or until a drag begins.
		/// </summary>
		private bool isMoving;
		#endregion
		
		#region Properties
		public ICellProvider Provider
		{
			get
			{
				return provider;
			}
			
			// The cells already built are cleared before content is resized for the new provider.
			set
			{
				Clear();
				provider = value;
				UpdateContentSize();
			}
		}
		
		public int CurrentIndex
		{
			get
			{
				return currentIndex;
			}
		}
		
		public RectOffset Padding
		{
			get
			{
				return pad;
			}
		}
		
		public IList<PopulateListInfo> PoplatedInfos
		{
			get
			{
				return populatedCell;
			}
		}
		
		/// <summary>
		/// Compares the squared distance, so the threshold of 1.414 squared units means about 1.19
		/// units of real distance.
		/// </summary>
		private bool isNeedMove
		{
			get
			{
				return (content.anchoredPosition - realScrollPos).sqrMagnitude > 1.414f;
			}
		}
		#endregion
		
		#region UnityMethods
		protected override void Awake()
		{
			base.Awake();
			
			Initialize();
		}

		/// <summary>
		/// The base update is skipped entirely while there is no provider, so ScrollRect does no
		/// movement or value-change work for an empty list.
		/// </summary>
		protected override void LateUpdate()
		{
			if (provider == null)
			{
				return;
			}
			
			base.LateUpdate();
			
			if (isMoving && isNeedMove)
			{
				Vector2 zero = Vector2.zero;
				// The velocity is a fresh zero vector on every frame, so no speed carries over
				// between frames; each frame closes part of the remaining gap with the 0.05 s
				// smoothing time.
				Vector2 vector = Vector2.SmoothDamp(content.anchoredPosition,
				                                    realScrollPos,
				                                    ref zero,
				                                    0.05f,
				                                    float.PositiveInfinity,
				                                    Time.deltaTime);
				SetContentAnchoredPosition(vector);
			}
			else
			{
				// Clearing the flag here lets OnValueChanged resume syncing realScrollPos to the
				// actual position.
				isMoving = false;
			}
		}

		public override void OnScroll(UnityEngine.EventSystems.PointerEventData data)
		{
			if (!draggable)
			{
				return;
			}
			
			base.OnScroll(data);
		}
		
		/// <summary>
		/// A user drag cancels any eased scroll and moves the target to the current position, so
		/// LateUpdate does not pull the content back after the drag.
		/// </summary>
		public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (!draggable)
			{
				return;
			}
			
			base.OnBeginDrag(eventData);
			
			isMoving = false;
			realScrollPos = content.anchoredPosition;
		}
		
		public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (!draggable)
			{
				return;
			}
			
			base.OnDrag(eventData);
		}

		public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
		{
			if (!draggable)
			{
				return;
			}
			
			base.OnEndDrag(eventData);
		}
		#endregion
		
		#region PublicMethods
		/// <summary>
		/// If there is no provider or index is at or past Len, the list is left empty. The first
		/// Fill creates the cell at index and extends toward lower indexes. The second finds that
		/// cell already built and extends toward higher ones. ScrollTo then snaps the content so
		/// the cell sits at the origin point.
		/// </summary>
		public virtual void Populate(int index = 0)
		{
			Clear();
			
			if (provider == null || provider.Len <= index)
			{
				return;
			}
			
			UpdateContentSize();
			
			currentViewportRect = CalcViewportRect();
			currentIndex = index;
			
			Fill(index, true);
			Fill(index, false);
			
			ScrollTo(index, true);
		}
		
		/// <summary>
		/// The reference cell is the built cell at currentIndex, not at index. The content is
		/// shifted so that cell lands on the origin point, then moved by whole cell steps for the
		/// index difference. Example, vertical: size.y 100, space 8, currentIndex 2, index 5 gives
		/// an extra 108 * 3 = 324 on content y. If the currentIndex cell is not built, nothing
		/// happens.
		/// </summary>
		public virtual void ScrollTo(int index, bool immediately)
		{
			PopulateListInfo populatedInfo = populatedCell.FirstOrDefault(c => c.Index == currentIndex);
			if (populatedInfo == null)
			{
				return;
			}
			
			Vector2 contentPos = content.anchoredPosition;
			Vector2 newContentPos = CalcOriginPoint(true);
			
			if (directionType == DragDirection.Horizontal)
			{
				// Horizontal cells grow toward +x, so showing a higher index needs the content to
				// move left, hence currentIndex - index. Vertical cells grow toward -y, so the
				// content moves up, hence index - currentIndex.
				newContentPos.x = content.anchoredPosition.x + (newContentPos.x - populatedInfo.Target.localPosition.x) + (provider.Size.x + space) * (currentIndex - index);
				newContentPos.y = content.anchoredPosition.y;
			}
			else if (directionType == DragDirection.Vertical)
			{
				newContentPos.x = content.anchoredPosition.x;
				newContentPos.y = content.anchoredPosition.y + (newContentPos.y - populatedInfo.Target.localPosition.y) + (provider.Size.y + space) * (index - currentIndex);
			}
			
			if (immediately)
			{
				if (provider != null)
				{
					int i = provider.Len - 1;
					// f runs from 1 at the first index to 0 at the last, and is 1 for a single
					// item. Example: Len 5 (i = 4) and index 1 give f = 0.75, and a LeftToRight or
					// TopToBottom bar gets 0.25.
					float f = i == 0 ? 1 : (float)(i - index) / i;
					if (horizontalScrollbar)
					{
						horizontalScrollbar.value = horizontalScrollbar.direction == Scrollbar.Direction.LeftToRight ? 1 - f : f;
					}
					if (verticalScrollbar)
					{
						verticalScrollbar.value = verticalScrollbar.direction == Scrollbar.Direction.TopToBottom ? 1 - f : f;
					}
				}
				
				SetContentAnchoredPosition(newContentPos);
				// Called directly so the cells around the new position are built right away
				// instead of on a later value-change event.
				OnValueChanged(newContentPos);
			}
			else
			{
				isMoving = true;
				
				// LateUpdate eases toward this target, and OnValueChanged leaves it untouched
				// while isMoving is set.
				realScrollPos = newContentPos;
			}
		}
		
		/// <summary>
		/// With no provider, the cells go to the ResourceManager recycle pool instead of
		/// provider.ReturnCell. Dragging stays off until UpdateContentSize runs again.
		/// </summary>
		public virtual void Clear()
		{
			for (int i = 0; i < populatedCell.Count; ++i)
			{
				if (provider == null)
				{
					ResourceManager.ReturnRecyclePool(populatedCell[i].Target.gameObject);
					
					continue;
				}
				
				provider.ReturnCell(populatedCell[i].Target.gameObject);
			}
			populatedCell.Clear();
			
			draggable = false;
			currentIndex = 0;
		}
		#endregion
		
		#region PrivateMethods
		/// <summary>
		/// Registered on onValueChanged by Initialize. The offset argument is ignored, because
		/// everything is recomputed from the viewport rectangle.
		/// </summary>
		protected virtual void OnValueChanged(Vector2 offset)
		{
			currentViewportRect = CalcViewportRect();
			
			if (provider == null || provider.Len == 0)
			{
				return;
			}
			
			currentIndex = CalcNearPointCellIndex();
			Fill(currentIndex, true);
			Fill(currentIndex, false);
			// Out-of-view cells are returned only after both fills, so the new cells exist before
			// the old ones go.
			ClearOutOfBounds();
			
			if (!isMoving)
			{
				realScrollPos = content.anchoredPosition;
			}
		}
		
		/// <summary>
		/// UpdateDirection runs before UpdateContentSize, because the sizing branches on the
		/// horizontal and vertical flags that follow directionType.
		/// </summary>
		protected virtual void Initialize()
		{
			UpdateDirection();
			UpdateContentSize();
			
			currentViewportRect = CalcViewportRect();
			
			onValueChanged.AddListener(OnValueChanged);
			
			realScrollPos = content.anchoredPosition;
		}
		
		/// <summary>
		/// First makes sure the cell at index is built, then steps one index at a time toward lower
		/// (toLeftOrTop) or higher indexes. Built cells that pass the viewport test are stepped
		/// over. The walk stops at a built cell outside the view, at a new position outside the
		/// view, or when the provider returns no cell. No other bound on the index is checked here.
		/// </summary>
		protected virtual void Fill(int index, bool toLeftOrTop)
		{
			if (!populatedCell.Any(c => c.Index == index))
			{
				// If the provider gives no cell for the starting index, no walk is made in this
				// direction.
				PopulateListInfo popultedInfo = CreateCell(CreateVerificationInfo(index));
				if (popultedInfo == null)
				{
					return;
				}
				
				populatedCell.Add(popultedInfo);
			}
		
			while (true)
			{
				index = toLeftOrTop ? index - 1 : index + 1;
				
				PopulateListInfo existCell = populatedCell.FirstOrDefault(c => c.Index == index);
				if (existCell != null)
				{
					if (existCell.Contains(currentViewportRect, directionType))
					{
						continue;
					}
					
					break;
				}
				
				VerificationListInfo newInfo = CreateVerificationInfo(index);
				if (!newInfo.Contains(currentViewportRect, directionType))
				{
					break;
				}
				
				PopulateListInfo newCell = CreateCell(newInfo);
				if (newCell == null)
				{
					break;
				}
					
				populatedCell.Add(newCell);
			}
		}
		
		protected virtual VerificationListInfo CreateVerificationInfo(int index)
		{
			return new VerificationListInfo(index, CalcAlignmentPosition(index), provider.Size);
		}
		
		/// <summary>
		/// The cell is parented without keeping its world position, and its scale and rotation are
		/// reset, so only info.Position decides where it appears in the content.
		/// </summary>
		protected virtual PopulateListInfo CreateCell(VerificationListInfo info)
		{
			RectTransform target = provider.GetCell(info.Index);
			if (target == null)
			{
				return null;
			}
			
			target.SetParent(content, false);
			target.localScale = Vector3.one;
			target.localPosition = info.Position;
			target.localRotation = Quaternion.identity;
			return new PopulateListInfo(info, target);
		}
		
		/// <summary>
		/// Walks backward so that RemoveAt does not shift unvisited entries. A cell that is the
		/// only one left is kept even when outside the view, so scrolling never empties the list.
		/// </summary>
		protected virtual void ClearOutOfBounds()
		{
			for (int i = populatedCell.Count - 1; 0 <= i; --i)
			{
				if (populatedCell[i].Contains(currentViewportRect, directionType))
				{
					continue;
				}
				
				if (populatedCell.Count != 1)
				{
					provider.ReturnCell(populatedCell[i].Target.gameObject);
					
					populatedCell.RemoveAt(i);
				}
			}
		}
		
		protected virtual void UpdateDirection()
		{
			switch (directionType)
			{
				case DragDirection.Horizontal :
				{
					horizontal = true;
					vertical = false;
				}
				break;
				
				case DragDirection.Vertical :
				{
					horizontal = false;
					vertical = true;
				}
				break;
				
				default :
				{
					horizontal = false;
					vertical = false;
				}
				break;
			}
		}
		
		/// <summary>
		/// Content length along the axis is both paddings plus Len cells plus Len - 1 gaps.
		/// Example, vertical: top 10, bottom 10, size.y 100, space 8, Len 5 gives 10 + 108 * 5 - 8
		/// + 10 = 552.
		/// </summary>
		protected virtual void UpdateContentSize()
		{
			if (provider == null || content == null || viewport == null)
			{
				content.localPosition = Vector3.zero;
				content.sizeDelta = Vector2.zero;
				draggable = false;
				
				return;
			}
			
			Vector2 size = provider.Size;
			
			// With the viewport pivot at its bottom-left, CalcViewportRect's converted position is
			// the rectangle's min corner.
			viewport.pivot = Vector2.zero;
			if (directionType == DragDirection.Horizontal)
			{
				content.anchorMin = new Vector2(0, 0);
				content.anchorMax = new Vector2(0, 1);
				content.pivot = new Vector2(0, 0);
				content.offsetMin = new Vector2(0, 0);
				content.offsetMax = new Vector2(0, size.y);
				content.sizeDelta = new Vector2(pad.left + (size.x + space) * provider.Len - space + pad.right, 0);
				content.localPosition = Vector3.zero;
				
				draggable = !disableDragIfFits || content.sizeDelta.x - viewport.rect.size.x > 0f;
			}
			else if (directionType == DragDirection.Vertical)
			{
				// The content is anchored to the top with a top-left pivot, so vertical cell
				// positions are negative going down.
				content.anchorMin = new Vector2(0, 1);
				content.anchorMax = new Vector2(1, 1);
				content.pivot = new Vector2(0, 1);
				content.offsetMin = new Vector2(0, 0);
				content.offsetMax = new Vector2(size.x, 0);
				content.sizeDelta = new Vector2(0, pad.top + (size.y + space) * provider.Len - space + pad.bottom);
				content.localPosition = Vector3.zero;
				
				// When disableDragIfFits is set, dragging is allowed only if the content is longer
				// than the viewport along the scroll axis.
				draggable = !disableDragIfFits || content.sizeDelta.y - viewport.rect.size.y > 0f;
			}
			
			UpdateBounds();
			
			// Resets the scroll position, then records the current state as the baseline
			// ScrollRect compares against.
			normalizedPosition = Vector2.zero;
			UpdatePrevData();
		}
		
		/// <summary>
		/// Returns a cell's center in content space. Along the scroll axis it is padding + half a
		/// cell + index steps; for example, horizontal with pad.left 10, size.x 100, space 8 and
		/// index 2 gives 10 + 50 + 216 = 276. The cross axis is set by cellAlignment, and Midle
		/// centers the cell in the content rect.
		/// </summary>
		protected virtual Vector3 CalcAlignmentPosition(int index)
		{
			Vector3 position = Vector3.zero;
			Vector2 half = provider.Size * 0.5f;
			
			switch (directionType)
			{
				case DragDirection.Horizontal :
				{
					position.x = pad.left + half.x + (provider.Size.x + space) * index;
					
					switch (cellAlignment)
					{
						case CellAlignment.BottomOrRight :
						{
							position.y = pad.bottom + provider.Size.y * 0.5f;
						}
						break;
						
						case CellAlignment.Midle :
						{
							position.y = content.rect.height * 0.5f;
						}
						break;
						
						case CellAlignment.TopOrLeft :
						{
							position.y = content.rect.height - provider.Size.y * 0.5f - pad.top;
						}
						break;
					}
				}
				break;
				
				case DragDirection.Vertical :
				{
					position.y = -(pad.top + half.y + (provider.Size.y + space) * index);
					
					switch (cellAlignment)
					{
						case CellAlignment.TopOrLeft :
						{
							position.x = pad.left + provider.Size.x * 0.5f;
						}
						break;
						
						case CellAlignment.Midle :
						{
							position.x = content.rect.width * 0.5f;
						}
						break;
						
						case CellAlignment.BottomOrRight :
						{
							position.x = content.rect.width - provider.Size.x * 0.5f - pad.right;
						}
						break;
					}
				}
				break;
			}
			
			return position;
		}
		
		/// <summary>
		/// Converts the viewport's world position to a screen point and then into content-local
		/// space, passing a null camera to both calls.
		/// </summary>
		protected virtual Rect CalcViewportRect()
		{
			Vector2 viewportPosition;
			Vector2 viewportScreenPosition = RectTransformUtility.WorldToScreenPoint(null, viewport.position);
			
			RectTransformUtility.ScreenPointToLocalPointInRectangle(content, viewportScreenPosition, null, out viewportPosition);
			
			return new Rect(viewportPosition, viewport.rect.size);
		}
		
		/// <summary>
		/// The spot inside the viewport where the current cell's center should sit: the leading or
		/// trailing edge chosen by cellOrigin, moved inward by padding and half a cell when
		/// withPadding is true. Any other cellOrigin or direction falls back to the viewport
		/// center.
		/// </summary>
		protected virtual Vector2 CalcOriginPoint(bool withPadding)
		{
			switch (cellOrigin)
			{
				case CellOrigin.TopOrLeft :
				{
					if (directionType == DragDirection.Horizontal)
					{
						if (withPadding)
						{
							return new Vector2(currentViewportRect.min.x + pad.left + provider.Size.x * 0.5f, currentViewportRect.min.y);
						}
						
						return currentViewportRect.min;
					}
					else if (directionType == DragDirection.Vertical)
					{
						if (withPadding)
						{
							return new Vector2(currentViewportRect.min.x, currentViewportRect.max.y - pad.top - provider.Size.y * 0.5f);
						}
						
						return new Vector2(currentViewportRect.min.x, currentViewportRect.max.y);
					}
				}
				break;
				
				case CellOrigin.BottomOrRight:
				{
					if (directionType == DragDirection.Horizontal)
					{
						if (withPadding)
						{
							return new Vector2(currentViewportRect.max.x - pad.right - provider.Size.x * 0.5f, currentViewportRect.max.y);
						}
						
						return new Vector2(currentViewportRect.max.x, currentViewportRect.max.y);
					}
					else if (directionType == DragDirection.Vertical)
					{
						if (withPadding)
						{
							return new Vector2(currentViewportRect.max.x, currentViewportRect.min.y + pad.bottom + provider.Size.y * 0.5f);
						}
						
						return new Vector2(currentViewportRect.max.x, currentViewportRect.min.y);
					}
				}
				break;
			}
			
			return currentViewportRect.center;
		}
		
		/// <summary>
		/// Starts from CalcViewpointToIndex's estimate, then picks, among built cells that pass the
		/// viewport test, the one whose center is closest to the origin point. On a tie the earlier
		/// list entry wins, and if no cell qualifies the estimate is returned.
		/// </summary>
		protected virtual int CalcNearPointCellIndex()
		{
			Vector3 originPoint = CalcOriginPoint(true);
			float? leastDistSqrMag = null;
			int nearIndex = CalcViewpointToIndex();
			for (int i = 0; i < populatedCell.Count; ++i)
			{
				if (!populatedCell[i].Contains(currentViewportRect, directionType))
				{
					continue;
				}
				
				float? distSqrMag = (originPoint - populatedCell[i].Target.localPosition).sqrMagnitude;
				if (leastDistSqrMag != null && !(distSqrMag < leastDistSqrMag))
				{
					continue;
				}
				
				nearIndex = populatedCell[i].Index;
				leastDistSqrMag = distSqrMag;
			}
			
			return nearIndex;
		}
		
		/// <summary>
		/// Divides the viewport center's distance past the leading padding by one cell step and
		/// truncates. Example, vertical: center.y -300, pad.top 10, step 108 gives 290 / 108 =
		/// 2.68, so 2.
		/// </summary>
		protected virtual int CalcViewpointToIndex()
		{
			switch (directionType)
			{
				case DragDirection.Horizontal:
				{
					return (int)((currentViewportRect.center.x - pad.left) / (space + provider.Size.x));
				}
				
				case DragDirection.Vertical :
				{
					return (int)((-currentViewportRect.center.y - pad.top) / (space + provider.Size.y));
				}
			}
			
			return 0;
		}
		#endregion
	}
}
