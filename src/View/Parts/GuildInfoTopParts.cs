/*
 * Shows the top of a guild's info screen: member count, days since creation, board text with an
 * edit button shown only with leader authority, and a carousel of member cells with a status line
 * for the centred member. InitHandler must run before ResetView, because ResetView hands the
 * detail callback to a new CellProvider. ResetView also creates a fresh selection value. Each cell
 * the provider hands out subscribes to that value, and OnCenterCarousel writes the centred index
 * into it. At the end of that frame the board text is resized and the carousel scrolls to the
 * viewer's own member.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class GuildInfoTopParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
	{
		[SerializeField] private DraggableCarousel carousel;
		[SerializeField] private BasicText statusText;

		[SerializeField] private BasicText memberCountText;
		[SerializeField] private BasicText dayAfterCreatedText;
		[SerializeField] private BasicText bbsText;
		[SerializeField] private GameObject bbsButton;

		private GuildInfo info;

		private static readonly WaitForEndOfFrame CachedWaitForEndOfFrame = new WaitForEndOfFrame();

		private System.Action<GuildUserInfo> detailAction = null;
		private System.Action<GuildSettingInfo> editBbsAction = null;
		private BindableObject<int> currentSelectIndex;

		private void Awake()
		{
			// The editor wired the carousel's centring to OnCenterCarousel.
			carousel.CenterHandler.AddListener(OnCenterCarousel);
		}

		/// <summary>The editor wired the board's edit button to OnClickEditBbs.</summary>
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
		{
			// Pointer clicks on this part arrive here, but only a press whose pressed object is
			// the board button opens the board editor.
			if (eventData.pointerPress == bbsButton) { OnClickEditBbs(); }
		}

		public void OnClickEditBbs()
		{
			var bbsBemplate = info.Setting.Clone();
			editBbsAction.SafeInvoke(bbsBemplate);
		}

		public void OnCenterCarousel(int centerIndex)
		{
			// Setting Value notifies each subscribed cell's SetActive, and only the cell whose own
			// index equals centerIndex highlights itself.
			this.currentSelectIndex.Value = centerIndex;
			this.statusText.text = info == null || info.Members[centerIndex] == null ? string.Empty :
				info.Members[centerIndex].TotalName + " " + info.Members[centerIndex].LevelText;
		}

		public void InitHandler(System.Action<GuildUserInfo> detailAction, System.Action<GuildSettingInfo> editBbsAction)
		{
			this.detailAction = detailAction;
			this.editBbsAction = editBbsAction;
		}

		public void ResetView(GuildInfo info)
		{
			this.info = info;
			// A new value on each reset, so the cells made below subscribe to this one. The start
			// value -1 matches no cell until OnCenterCarousel(0) runs further down.
			currentSelectIndex = new BindableObject<int>(-1);
			carousel.Provider = new CellProvider(info, currentSelectIndex, detailAction);
			carousel.Populate(0);
			memberCountText.text = info.MemberCountText;
			dayAfterCreatedText.text = info.DayAfterCreated;
			bbsText.text = info.Setting.Bbs;
			bbsButton.SetActive(info.IsHasLeaderAuthority);

			OnCenterCarousel(0);

			StartCoroutine(WaitNextFrame(() =>
				{
					ResizeBbs();
					ScrollMemberCarousel();
				}
			));
		}

		private IEnumerator WaitNextFrame(Action callback)
		{
			// ResizeBbs reads preferredHeight of the text set in ResetView, so the callback is
			// deferred to the end of that frame instead of running inline.
			yield return CachedWaitForEndOfFrame;
			callback.SafeInvoke();
		}

		private void ResizeBbs()
		{
			// A width delta of 0 keeps the anchored width. The height is the preferred text height
			// plus one font size, so a preferred height of 120 with font size 24 gives 144.
			bbsText.rectTransform.sizeDelta = new Vector2(0, bbsText.preferredHeight + bbsText.fontSize);
		}

		private void ScrollMemberCarousel()
		{
			var index = info.Members.FindIndex(m => m != null && m.IsMe);
			// -1 means no member is flagged as me, and 0 needs no scroll after Populate(0). If
			// IsMe is at index 3, the carousel scrolls straight to 3.
			if (index <= 0)
			{
				return;
			}
			carousel.ScrollTo(index, false);
		}

		private class CellProvider : ICarouselProvider
		{
			private const string ResourcePath = "Parts/Guild/GuildMemberCarouselParts";
			private static readonly Vector2 CellSize = new Vector2(116f, 260f);

			private readonly List<GuildUserInfo> members;
			private readonly BindableObject<int> selectedIndex;
			private readonly System.Action<GuildUserInfo> detailAction;

			public CellProvider(GuildInfo info, BindableObject<int> selectedUserId, System.Action<GuildUserInfo> detailAction)
			{
				members = info.Members;
				this.selectedIndex = selectedUserId;
				this.detailAction = detailAction;
			}

			public int Len
			{
				get
				{
					return members.Count;
				}
			}

			public Vector2 Size
			{
				get { return CellSize; }
			}

			public CanvasGroup GetCell(int index)
			{
				if (index < 0 || Len <= index)
				{
					return null;
				}

				var cell = ResourceManager.GetSync<GameObject>(ResourcePath, ScreenManager.CurrentScreen.CacheKey)
					.GetComponent<GuildMemberCarouselParts>();
				cell.ResetView(index, members[index], detailAction);
				// Each handed-out cell listens to the shared selection, so it re-highlights
				// whenever the centred index changes.
				selectedIndex.AddHandler(cell.SetActive, false);
				return cell.CachedCanvasGroup;
			}

			public void ReturnCell(GameObject cell)
			{
				// Unsubscribe before pooling, so a recycled cell stops reacting to this carousel's
				// selection.
				selectedIndex.RemoveHandler(cell.GetComponent<GuildMemberCarouselParts>().SetActive);
				ResourceManager.ReturnRecyclePool(cell);
			}

		}
	}
}
