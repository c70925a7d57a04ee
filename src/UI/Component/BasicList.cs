/*
 * A ScrollRect that builds every cell the provider offers at once and leaves their positioning to
 * Unity's layout components. Before the base Awake runs, Awake sets up the content with a
 * ContentSizeFitter plus a Horizontal or Vertical LayoutGroup that matches directionType, and
 * removes the other kind. Populate asks the provider for each index and keeps the cells it
 * returns, and Clear hands them back. Dragging reports whether a drag is in progress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
	[RequireComponent(typeof(RaycastArea))]
	public class BasicList : ScrollRect
	{
		#region Variables
		protected ICellProvider provider;
		
		[SerializeField]
		protected TextAnchor anchor = TextAnchor.MiddleCenter;
		[SerializeField]
		protected RectOffset pad = new RectOffset();
		[SerializeField]
		protected float space = 8f;
		[SerializeField]
		protected DragDirection directionType = DragDirection.Vertical;
		
		protected IList<PopulateListInfo> populatedCell = new List<PopulateListInfo>();
		private bool dragging = false;
		#endregion
		
		#region Properties
		public ICellProvider Provider
		{
			get
			{
				return provider;
			}
			
			set
			{
				// Clearing first sends the old cells back to the old provider. Unlike the
				// fixed-size list, nothing is built until Populate is called.
				Clear();
				provider = value;
			}
		}
		
		public bool Dragging
		{
			get
			{
				return dragging;
			}
		}
		#endregion
		
		#region MonoMethods
		protected override void Awake()
		{
			if (content != null)
			{
				ContentSizeFitter sizeFit = content.GetComponent<ContentSizeFitter>();
				if (sizeFit == null)
				{
					sizeFit = content.gameObject.AddComponent<ContentSizeFitter>();
				}
				if (directionType == DragDirection.Horizontal)
				{
					horizontal = true;
					vertical = false;
					
					VerticalLayoutGroup verticalLayout = content.GetComponent<VerticalLayoutGroup>();
					if (verticalLayout != null)
					{
						// Removed immediately rather than at the end of the frame, because a
						// GameObject holds only one layout group and the AddComponent below would
						// otherwise be blocked.
						DestroyImmediate(verticalLayout);
					}
					
					HorizontalLayoutGroup horizontalLayout = content.GetComponent<HorizontalLayoutGroup>();
					if (horizontalLayout == null)
					{
						horizontalLayout = content.gameObject.AddComponent<HorizontalLayoutGroup>();
					}
					// The layout group only arranges the cells and leaves their sizes alone, while
					// the fitter grows the content along the scroll axis only.
					horizontalLayout.childControlHeight = false;
					horizontalLayout.childControlWidth = false;
					horizontalLayout.childForceExpandHeight = false;
					horizontalLayout.childForceExpandWidth = false;
					horizontalLayout.spacing = space;
					horizontalLayout.padding.top = pad.top;
					horizontalLayout.padding.bottom = pad.bottom;
					horizontalLayout.padding.left = pad.left;
					horizontalLayout.padding.right = pad.right;
					horizontalLayout.childAlignment = anchor;
					
					sizeFit.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
					sizeFit.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
				}
				else if (directionType == DragDirection.Vertical)
				{
					horizontal = false;
					vertical = true;
					
					HorizontalLayoutGroup horizontalLayout = content.GetComponent<HorizontalLayoutGroup>();
					if (horizontalLayout != null)
					{
						DestroyImmediate(horizontalLayout);
					}
					
					VerticalLayoutGroup verticalLayout = content.GetComponent<VerticalLayoutGroup>();
					if (verticalLayout == null)
					{
						verticalLayout = content.gameObject.AddComponent<VerticalLayoutGroup>();
					}
					verticalLayout.childControlHeight = false;
					verticalLayout.childControlWidth = false;
					verticalLayout.childForceExpandHeight = false;
					verticalLayout.childForceExpandWidth = false;
					verticalLayout.spacing = space;
					verticalLayout.padding.top = pad.top;
					verticalLayout.padding.bottom = pad.bottom;
					verticalLayout.padding.left = pad.left;
					verticalLayout.padding.right = pad.right;
					verticalLayout.childAlignment = anchor;
					
					sizeFit.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
					sizeFit.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
				}
			}
		
			base.Awake();
		}

		public override void OnBeginDrag (UnityEngine.EventSystems.PointerEventData eventData)
		{
			base.OnBeginDrag (eventData);
			dragging = true;
		}

		public override void OnEndDrag (UnityEngine.EventSystems.PointerEventData eventData)
		{
			base.OnEndDrag (eventData);
			dragging = false;
		}
		#endregion
		
		#region PublicMethods
		/// <summary>
		/// Builds one cell for every index from 0 to Len - 1, with no viewport culling. Indexes for
		/// which the provider returns no cell are skipped, so populatedCell can be shorter than
		/// Len.
		/// </summary>
		public virtual void Populate()
		{
			Clear();
			
			if (provider == null)
			{
				return;
			}
			
			for (int i = 0; i < provider.Len; ++i)
			{
				PopulateListInfo info = CreateCell(i);
				if (info != null)
				{
					populatedCell.Add(info);
				}
			}
		}
		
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
		}
		#endregion
		
		#region PrivateMethods
		protected virtual PopulateListInfo CreateCell(int index)
		{
			RectTransform target = provider.GetCell(index);
			if (target == null)
			{
				return null;
			}
			
			target.SetParent(content, false);
			target.localScale = Vector3.one;
			target.localRotation = Quaternion.identity;
			// The position is read right after parenting, before the layout group has arranged the
			// cell.
			return new PopulateListInfo(index, target.localPosition, target);
		}
		#endregion
	}
}
