/*
 * A grid version of the fixed-size list, where each step along the scroll axis holds gridCount
 * cells across it. A flat index maps to a line (index / gridCount) and a slot within it (index %
 * gridCount). UpdateContentSize computes gridCount from the viewport's cross size, then sizes the
 * content by the number of lines. CalcAlignmentPosition and CalcViewpointToIndex divide by
 * gridCount, so they depend on UpdateContentSize having run for the current provider. Filling,
 * scrolling and recycling are inherited unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
	public class BasicGridList : BasicFixedSizeList
	{
		#region Variables
		/// <summary>
		/// Set by UpdateContentSize through CalcGridCount, which never returns less than 1.
		/// </summary>
		protected int gridCount = 0;         // 그리드 갯수
		#endregion
		
		#region PrivateMethods
		protected override int CalcViewpointToIndex()
		{
			int column = 0;
			switch (directionType)
			{
				case DragDirection.Horizontal:
				{
					column = (int)((currentViewportRect.center.x - pad.left) / (space + provider.Size.x));
				}
				
				break;
				case DragDirection.Vertical :
				{
					column = (int)((-currentViewportRect.center.y - pad.top) / (space + provider.Size.y));
				}
				break;
			}
			
			return column * gridCount;
		}

		protected override void UpdateContentSize ()
		{
			if (provider == null || content == null || viewport == null)
			{
				content.localPosition = Vector3.zero;
				content.sizeDelta = Vector2.zero;
				
				return;
			}
			
			gridCount = CalcGridCount();
			
			Vector2 size = provider.Size;
			// The number of lines, rounded up. Example: Len 10 and gridCount 3 give 4 lines, the
			// last holding one cell.
			int column = Mathf.CeilToInt((float)provider.Len / gridCount);
			
			viewport.pivot = Vector2.zero;
			if (directionType == DragDirection.Horizontal)
			{
				content.anchorMin = new Vector2(0, 0);
				content.anchorMax = new Vector2(0, 1);
				content.pivot = new Vector2(0, 0);
				content.offsetMin = new Vector2(0, 0);
				content.offsetMax = new Vector2(0, 0);
				content.sizeDelta = new Vector2(pad.left + (size.x + space) * column - space + pad.right, 0);
				content.localPosition = Vector3.zero;
				
				draggable = !disableDragIfFits || content.sizeDelta.x - viewport.rect.size.x > 0f;
			}
			else if (directionType == DragDirection.Vertical)
			{
				content.anchorMin = new Vector2(0, 1);
				content.anchorMax = new Vector2(1, 1);
				content.pivot = new Vector2(0, 1);
				content.offsetMin = new Vector2(0, 0);
				content.offsetMax = new Vector2(0, 0);
				content.sizeDelta = new Vector2(0, pad.top + (size.y + space) * column - space + pad.bottom);
				content.localPosition = Vector3.zero;
				
				draggable = !disableDragIfFits || content.sizeDelta.y - viewport.rect.size.y > 0f;
			}
			
			UpdateBounds();
			
			normalizedPosition = Vector2.zero;
			UpdatePrevData();
		}
		
		/// <summary>
		/// Counts how many cells fit across the viewport by subtracting one cell-plus-gap step at a
		/// time. Horizontal counts when at least half a cell remains, vertical when more than half
		/// remains. Example, vertical: width 340, no padding, size.x 100, space 8 gives remainders
		/// 340, 232, 124 and 16, so the count is 3. A result of 0 becomes 1.
		/// </summary>
		protected virtual int CalcGridCount()
		{
			if (provider == null)
			{
				return 1;
			}
			
			int count = 0;
			switch (directionType)
			{
				case DragDirection.Horizontal:
				{
					float remain = (viewport.rect.height - pad.top - pad.bottom);
					float half = provider.Size.y * 0.5f;
					float space = provider.Size.y + this.space;
					while (0 < remain)
					{
						if (half <= remain)
						{
							++count;
						}
						remain -= space;
					}
				}
				
				break;
				
				case DragDirection.Vertical :
				{
					float remain = (viewport.rect.width - pad.left - pad.right);
					float half = provider.Size.x * 0.5f;
					float space = provider.Size.x + this.space;
					
					while (0 < remain)
					{
						if (half < remain)
						{
							++count;
						}
						remain -= space;
					}
				}
				break;
			}
			
			return (count == 0 ? 1 : count);
		}
		
		protected override Vector3 CalcAlignmentPosition(int index)
		{
			Vector3 position = Vector3.zero;
			Vector2 half = provider.Size * 0.5f;
			
			switch (directionType)
			{
				case DragDirection.Horizontal :
				{
					int row = index / gridCount;
					// The slot is reversed, so slot 0 of each line gets the highest y and appears
					// at the top.
					int column = gridCount - index % gridCount - 1;
					
					position.x = pad.left + half.x + (provider.Size.x + space) * row;
					
					switch (cellAlignment)
					{
						case CellAlignment.BottomOrRight :
						{
							position.y = provider.Size.y * 0.5f + (provider.Size.y + space) * column + pad.bottom;
						}
						break;
						
						case CellAlignment.Midle :
						{
							// The leftover height after gridCount cells, their gaps and both
							// paddings. Half of it is added so the block of cells is centered.
							float remainHeight = viewport.rect.height - (provider.Size.y + space) * gridCount + space - pad.bottom - pad.top;
							position.y = pad.bottom + (remainHeight * 0.5f) + provider.Size.y * 0.5f + (provider.Size.y + space) * column;
						}
						break;
						
						case CellAlignment.TopOrLeft :
						{
							float remainHeight = viewport.rect.height - (provider.Size.y + space) * gridCount + space;
							position.y = remainHeight + provider.Size.y * 0.5f + (provider.Size.y + space) * column - pad.top;
						}
						break;
					}
				}
				break;
				
				case DragDirection.Vertical :
				{
					int row = index / gridCount;
					// Vertically scrolling grids fill slots from left to right in index order.
					int column = index % gridCount;
					
					position.y = -(pad.top + half.y + (provider.Size.y + space) * row);
					
					switch (cellAlignment)
					{
						case CellAlignment.BottomOrRight :
						{
							// The leftover width after gridCount cells and gaps, so the block is
							// pushed against the right edge minus pad.right.
							float remainWidth = viewport.rect.width - (provider.Size.x + space) * gridCount + space;
							position.x = remainWidth + provider.Size.x * 0.5f + (provider.Size.x + space) * column - pad.right;
						}
						break;
						
						case CellAlignment.Midle :
						{
							float remainWidth = viewport.rect.width - (provider.Size.x + space) * gridCount + space - pad.left - pad.right;
							position.x = pad.left + (remainWidth * 0.5f) + provider.Size.x * 0.5f + (provider.Size.x + space) * column;
						}
						break;
						
						case CellAlignment.TopOrLeft :
						{
							position.x = pad.left + provider.Size.x * 0.5f + (provider.Size.x + space) * column;
						}
						break;
					}
				}
				break;
			}
			
			return position;
		}
		#endregion
	}
}
