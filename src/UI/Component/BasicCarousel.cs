/*
 * Shows one page at a time from an ICarouselProvider inside the content rect, and changes page on
 * a flick, on a timer, or through Next, Prev and ChangePage. The cells on screen live in the
 * populatedInfo queue. ChangePage either swaps the single cell outright, cross-fades the old cell
 * into the new one, or enqueues every cell between the current page and the target page and slides
 * them all across together. Cells that are passed over go back to the provider as their tweens
 * end. The provider must be set before Populate, because setting it clears everything. Pressing
 * the pointer pauses the auto timer until it is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Product.UI.Component{
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(RaycastArea))]
	public class BasicCarousel : FlickableBaheviour{

		[SerializeField] protected BasicCaroucelDots dots;
		[SerializeField] protected RectTransform content;
		// center 이벤트 핸들러
		[SerializeField] protected OnCenter onCenter;

		// Component 외부에서 할당 해줘야함
		protected ICarouselProvider provider;
		// 런타인 시 센터 페이지
		protected int currentIndex;


		[SerializeField] protected VerticalAlignment vertical = VerticalAlignment.Middle;
		[SerializeField] protected HorizontalAlignment horizontal = HorizontalAlignment.Center;

		// 자동스윗칭
		[SerializeField] protected bool isAuto = true;
		// 자동스윗칭 시간
		[SerializeField] protected float switchTime = 5f;
		/// <summary>
		/// Counts down in Update. It is reset to switchTime on every page change, on Clear and on
		/// setting Auto, so a manual switch always restarts the full interval.
		/// </summary>
		private float elapsedAutoTime;

		// 애니메이션 종류 
		[SerializeField] protected CarouselAnimationType animationType = CarouselAnimationType.Slide;
		// 애니메이션 플레이 시간
		[SerializeField] protected float animationTime = 1f;
		// 받아온 페이지를 담음( FIFO )
		protected Queue<PopulateCarouselInfo> populatedInfo = new Queue<PopulateCarouselInfo>();

		/// <summary>
		/// Slot 0 holds the outgoing fade or the whole slide flow, and slot 1 holds the incoming
		/// fade. ClearTween finishes both before the next switch starts, so cells begin each switch
		/// from settled positions.
		/// </summary>
		private AbstractGoTween[] tween = new AbstractGoTween[2];

		/// <summary>
		/// True between pointer down and pointer up. It pauses the auto timer without changing
		/// isAuto.
		/// </summary>
		private bool isAutoStop;

		private PointerEventData beginData;

		/// <summary>
		/// 외부에서 provider 값을 주입 된 시점부터 캐러셀을 사용한 것으로 간주
		/// 그렇기에 초기화 작업이 필요하다.
		/// </summary>
		public ICarouselProvider Provider{
			get{
				return provider;
			}
			set{
				provider = value;
				// Clear runs after the assignment, so any cells still shown are handed to the
				// newly assigned provider.
				Clear();
			}
		}

		/// <summary>
		/// 화면에 center에 놓인 페이지를 알려주는 핸들러
		/// </summary>
		public OnCenter CenterHandler{
			get{
				return onCenter;
			}
		}

		public bool Auto{
			get{
				return isAuto;
			}
			set{
				isAuto = value;
				// Restarting the countdown at switchTime means that turning Auto on waits a full
				// interval before the first switch.
				elapsedAutoTime = switchTime;
			}
		}
	
		protected virtual void Awake(){		
			// 크기 기준점을 왼쪽 하단으로 설정
			content.pivot = Vector2.zero;
	
			if( isAuto ){
				elapsedAutoTime = switchTime;
			}
		}

		protected virtual void OnDisable(){		
			ClearTween();
		}

		protected override void Update(){
			base.Update();
	
			if( !isAuto || isAutoStop ){
				return;
			}
	
			// With no provider, a single page, or nothing populated yet there is nothing to rotate
			// to, so the timer is frozen rather than counting down.
			if( provider == null || provider.Len == 1 || populatedInfo.Count == 0 ){
				return;
			}
	
			elapsedAutoTime -= Time.deltaTime;
			if( elapsedAutoTime <= 0 ){
				Next();
				elapsedAutoTime = switchTime;
			}
		}
	
		public override void OnPointerUp( PointerEventData eventData ){
			base.OnPointerUp( eventData );
			isAutoStop = false;
		}
	
		public override void OnPointerDown( PointerEventData eventData ){
			base.OnPointerDown( eventData );
	
			isAutoStop = true;
		}

		protected override void OnFlick( InputInfo info ){
			// A leftward drag (negative x) advances. Any other flick, including one with zero x,
			// goes back.
			if( info.DragDistance.x < 0 ){
				Next();
			}else{
				Prev();
			}
		}

		public virtual void Populate( int index ){
			Clear();
	
			if( provider == null || provider.Len <= index ){
				return;
			}
	
			ChangePage( index );
	
			// dots
			if( dots != null ){
				dots.Set( provider, index );
			}
		}

		public virtual void ChangePage( int index ){	
			// init or none animation type
			if( populatedInfo.Count == 0 || animationType == CarouselAnimationType.None ){
			
				// In the None mode the one existing cell is returned before its replacement is
				// created, which keeps the queue at a single entry.
				if( populatedInfo.Count > 0 ){
					provider.ReturnCell( populatedInfo.Dequeue().Group.gameObject );
				}
			
				populatedInfo.Enqueue( CreateCell( index,  Vector2.zero ) );
				// 중앙 페이지 핸들러 호출
				onCenter.SafeInvoke( MathExtensions.LoopIndex( index, 0, provider.Len ) );
			}else if( animationType == CarouselAnimationType.Fade ){
				
				SwitchWithFade( index );
				
			}else if( animationType == CarouselAnimationType.Slide ){
				
				SwitchWithSlide( index );
			}
		
			// Stored only after the switch has been built, because SwitchWithSlide compares the
			// requested index with the previous currentIndex to choose the direction and the
			// number of cells.
			currentIndex = MathExtensions.LoopIndex( index, 0, provider.Len );
			elapsedAutoTime = switchTime;
		
			// dots
			if( dots != null ){
				dots.Active( currentIndex );
			}
		}
	
		public virtual void Next(){
			ChangePage( currentIndex + 1 );
		}
	
		public virtual void Prev(){
			ChangePage( currentIndex - 1 );
		}
	
		/// <summary>
		/// Returns every queued cell to the provider, or to ResourceManager's recycle pool when no
		/// provider is set. It then resets the index, the timer and the dots.
		/// </summary>
		public virtual void Clear(){
			if( populatedInfo != null ){
				while( populatedInfo.Count > 0 ){
					
					if( provider == null ){
						ResourceManager.ReturnRecyclePool( populatedInfo.Dequeue().Target.gameObject );
					}else{
						provider.ReturnCell( populatedInfo.Dequeue().Target.gameObject );
					}
				}
			
				populatedInfo = new Queue<PopulateCarouselInfo>();
			}

			currentIndex = 0;
			elapsedAutoTime = switchTime;

			// dots
			if( dots != null ){
				dots.Clear();
			}
		}
	
		/// <summary>
		/// Asks the provider for the cell at the raw index, places it first among content's
		/// children, and offsets it from the aligned origin by diff. The info records both the raw
		/// index and its LoopIndex value. Returns null if the provider supplies no cell.
		/// </summary>
		protected virtual PopulateCarouselInfo CreateCell( int index, Vector2 diff ){
			CanvasGroup go = provider.GetCell( index );
			if( go == null ){
				return null;
			}
		
			go.transform.SetParentSimplyFirstSib( content );
			go.transform.localPosition = CalcOriginPoint() + diff;
		
			return new PopulateCarouselInfo( index, MathExtensions.LoopIndex( index, 0, provider.Len ), go );
		}
	
		/// <summary>
		/// Fades the current cell from 1 to 0 and returns it to the provider when that tween ends.
		/// Meanwhile a new cell fades from 0 to 1 in the same spot, and the center handler fires
		/// only when the fade-in finishes.
		/// </summary>
		private void SwitchWithFade( int index ){
			ClearTween();
		
			// The index is looped before CreateCell, so the incoming cell and the center callback
			// both receive the in-range index.
			index = MathExtensions.LoopIndex( index, 0, provider.Len );
		
			if( populatedInfo.Count > 0 ){
				PopulateCarouselInfo target = populatedInfo.Dequeue();
				tween[0] = target.Group.FadeFromTo( 1f, 0f, animationTime, GoEaseType.CubicOut, (AbstractGoTween tw)=>{ provider.ReturnCell( target.Group.gameObject ); } );
				Go.addTween( tween[0] );
			}
		
			PopulateCarouselInfo newCell = CreateCell( index,  Vector2.zero );
			populatedInfo.Enqueue( newCell );
		
			tween[1] = newCell.Group.FadeFromTo( 0f, 1f, animationTime, GoEaseType.CubicOut, (AbstractGoTween tw)=>{ onCenter.SafeInvoke( index ); } );
			Go.addTween( tween[1] );
		}
	
		/// <summary>
		/// Builds a strip of cells spaced one content width apart on the side of travel. It then
		/// moves every queued cell, old and new, by the offset of the furthest one in a single
		/// flow, so the target page lands on the origin.
		/// </summary>
		private void SwitchWithSlide( int index ){
			ClearTween();
		
			PopulateCarouselInfo last = null;
			Vector3	pivot = Vector3.zero;
			// Example: with currentIndex 2 and index 4, cells for pages 3 and 4 are enqueued at +1
			// and +2 content widths. pivot ends at 2 widths, which is the shift applied to every
			// cell.
			if( currentIndex < index ){
			
				int diff = index - currentIndex;
				for( int i = 1;i <= diff;++i ){
					pivot.x = content.rect.size.x * i;
					last = CreateCell( MathExtensions.LoopIndex( currentIndex + i, 0, provider.Len ), pivot);
					populatedInfo.Enqueue( last );
				}
			}else if( index < currentIndex ){
			
				int diff = currentIndex - index;
				for( int i = 1;i <= diff;++i ){
					pivot.x = -content.rect.size.x * i;
					last = CreateCell( MathExtensions.LoopIndex( currentIndex - i, 0, provider.Len ), pivot );
					populatedInfo.Enqueue( last );
				}
			}
		
			// Equal indexes add no cells, so last stays null and no animation plays.
			if( last == null ){
				MyLogger.LogError( "info is null. " + index + " , " + currentIndex);
				return;
			}
		
			GoTweenFlow flow = new GoTweenFlow();
		
			AbstractGoTween t;
			// Runs once per queued cell. Each pass dequeues except the final one, which is only
			// peeked, so the target cell remains as the sole entry in the queue.
			int length = populatedInfo.Count - 1;
			for( int i = length;i >= 0;--i ){
				bool s = populatedInfo.Count == 1;
				PopulateCarouselInfo target = s ? populatedInfo.Peek() : populatedInfo.Dequeue();
			
				// pivot still holds the furthest cell's offset, so subtracting it moves the last
				// cell to where the first cell sat.
				Vector3 movePoint = target.Target.localPosition - pivot;
				if( s ){
					t = target.Target.LocalMoveTo( movePoint, animationTime, GoEaseType.CubicOut, (tw)=>{ onCenter.SafeInvoke( MathExtensions.LoopIndex( index, 0, provider.Len ) ); } );
				}else{
					t = target.Target.LocalMoveTo( movePoint, animationTime, GoEaseType.CubicOut, (tw)=>{ provider.ReturnCell( target.Group.gameObject ); } );
				}
				// Inserting every tween at time 0 makes all the cells move together.
				flow.insert( 0f, t );
			}
		
			tween[0] = flow;
			tween[0].play();
		}

		/// <summary>
		/// Completes each pending tween, destroys it and clears its slot, so the next switch starts
		/// from final positions.
		/// </summary>
		private void ClearTween(){
			for( int i = 0;i < tween.Length;++i ){
				if( tween[i] == null ){
					continue;
				}
			
				tween[i].complete();
				tween[i].destroy();
				tween[i] = null;
			}
		}
	
		private Vector2 CalcOriginPoint(){
			return new Vector2( CalcHorizontalPoint(), CalcVerticalPoint() );			
		}
	
		/// <summary>
		/// Left and Right align the cell's edge with the content edge by moving half the provider
		/// cell width inward. Center uses the rect center. All values are in content's local space.
		/// </summary>
		private float CalcHorizontalPoint(){	
			switch( horizontal ){
			case HorizontalAlignment.Left:
				return content.rect.min.x + provider.Size.x * 0.5f;
			case HorizontalAlignment.Center:
				return content.rect.center.x;
			case HorizontalAlignment.Right:
				return content.rect.max.x - provider.Size.x * 0.5f;
			}
		
			return 0f;
		}
	
		/// <summary>
		/// Follows the same rule vertically: Top and Bottom inset by half the cell height, and
		/// Middle takes the rect center. Any other value falls back to 0.
		/// </summary>
		private float CalcVerticalPoint(){
			switch( vertical ){
			case VerticalAlignment.Top:
				return content.rect.max.y - provider.Size.y * 0.5f;
			case VerticalAlignment.Middle:
				return content.rect.center.y;
			case VerticalAlignment.Bottom:
				return content.rect.min.y + provider.Size.y * 0.5f;
			}
		
			return 0f;
		}
	}
}
