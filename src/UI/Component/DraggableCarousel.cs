/*
 * Scrolls a strip of provider cells along one axis by dragging, by buttons or through ScrollTo,
 * with optional inertia, looping and rubber-banding. currentScrollValue is the single offset from
 * which every cell position is derived. Every change passes through OnValueChanged, which wraps
 * the offset when looping, repositions the cells, recomputes the centered index, fills visible
 * gaps on both sides and returns cells that have left the rect. LateUpdate drives inertia and then
 * eases currentScrollValue toward centerScrollValue, the snap target set by MoveEnd or ScrollTo,
 * firing onCenter once it arrives. The provider must be set before Populate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Product.UI.Component{
	/// <summary>
	/// 캐러셀을 위한 드래그 스크롤 컴포넌트
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	[RequireComponent(typeof(RaycastArea))]
	public class DraggableCarousel : UIBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler{
		[SerializeField] protected BasicButton nextButton;
		[SerializeField] protected BasicButton prevButton;
		[SerializeField] protected BasicCaroucelDots dots;
		[SerializeField] protected RectTransform content;
		// center 이벤트 핸들러
		[SerializeField] protected OnCenter onCenter;
		[SerializeField] protected bool disableDragIfFits;

		// 사용자 입력 방향
		[SerializeField] protected DragDirection directionType = DragDirection.Vertical;
		// 화면 셀 배치
		[SerializeField] protected CellAlignment cellAlignment = CellAlignment.Midle;
		// 셀 간격
		[SerializeField] protected float space = 8;
		// 페이징 반복 여부 
		[SerializeField] protected bool loop = true;
		// 손 띄었을 시 관성 적용 여부
		[SerializeField] protected bool inertia = true;
		// 손 띄었을 시 감소되는 힘
		[SerializeField] protected float decelerationRate = 0.05f;

		/// <summary>
		/// Holds only the cells that overlap the content rect, plus at least one. Each cell keeps
		/// the unwrapped index used to place it.
		/// </summary>
		protected IList<PopulateCarouselInfo> populatedCell = new List<PopulateCarouselInfo>();

		/// <summary>
		/// Holds the raw index, which can be negative or beyond Len while looping. CurrentIndex
		/// returns the wrapped form.
		/// </summary>
		protected int currentIndex;
		// 캐러셀 Provider
		protected ICarouselProvider provider;
		// 콘텐츠 위치 컨트롤
		protected float currentScrollValue;
		// content 타입방향 사이즈
		protected float contentSize;


		/// <summary>
		/// Holds the previous frame's offset during a drag, which LateUpdate uses to derive
		/// velocity.
		/// </summary>
		private float preScrollValue;
		private bool isDragging;
		private float velocity;
		/// <summary>
		/// The snap target. It equals currentScrollValue whenever nothing is easing.
		/// </summary>
		private float centerScrollValue;
		private Vector2 prevLocalCursor;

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
				// content length
				if( directionType == DragDirection.Horizontal ){
					// The trailing space is subtracted because gaps lie only between cells. For
					// example, Len 5, Size.x 200 and space 8 give 208*5-8 = 1032.
					contentSize = ( provider.Size.x + space ) * provider.Len - space;
				}else if( directionType == DragDirection.Vertical ){
					contentSize = ( provider.Size.y + space ) * provider.Len - space;
				}

				Clear();
			}
		}

		/// <summary>
		/// The getter wraps with LoopIndex when looping. The setter stores the raw value and,
		/// without loop, grays out and disables Next at the last page and Prev at the first; with
		/// loop both buttons stay enabled.
		/// </summary>
		public int CurrentIndex{
			get{
				if( provider == null ){
					return 0;
				}
				return loop ? MathExtensions.LoopIndex( currentIndex, 0, provider.Len ) : currentIndex;
			}
			protected set{
				currentIndex = value;

				if( provider == null ){
					return;
				}

				if( nextButton != null ){
					bool aa = loop ? false : provider.Len <= currentIndex + 1;

					nextButton.IsGray = aa;
					nextButton.IsEnabled = !aa;
				}

				if( prevButton != null ){
					bool aa = loop ? false : currentIndex - 1 < 0;

					prevButton.IsGray = aa;
					prevButton.IsEnabled = !aa;
				}
			}
		}

		public OnCenter CenterHandler{
			get{
				return onCenter;
			}
		}
		private bool isInertia{
			get{
				// Inertia lasts only while velocity is non-zero. LateUpdate zeroes any speed under
				// 100 units per second, which ends it.
				return inertia && ( velocity != 0f );
			}
		}

		private bool isMovingToCenter{
			get{
				// The 0.001 tolerance keeps float noise from counting as an unfinished snap.
				return Mathf.Abs( currentScrollValue - centerScrollValue ) > 0.001f;
			}
		}

		protected override void Awake(){
			base.Awake();

			// Stretched anchors and a bottom-left pivot make content.rect span from 0 to its size
			// in local space, which is the frame that cell placement and the center checks use.
			content.anchorMin = Vector2.zero;
			content.anchorMax = Vector2.one;
			content.pivot = Vector2.zero;

			if( nextButton != null ){
				nextButton.ClickHandler.AddListener( Next );
			}

			if( prevButton != null ){
				prevButton.ClickHandler.AddListener( Prev );
			}
		}
		protected virtual void LateUpdate(){
		
			if( provider == null || populatedCell.Count == 0 ){
				return;
			}
		
			// Unscaled time keeps scrolling working while Time.timeScale is 0.
			float ddt = Time.unscaledDeltaTime;
			if( isDragging ){
			
				// 드레그 속도
				velocity = ( currentScrollValue - preScrollValue ) / ddt;
				preScrollValue = currentScrollValue;
			
				return;
			}
		
			if( !isInertia && !isMovingToCenter ){
				return;
			}
		
			// 관성 좀 더 자연스럽게?
			if( isInertia ){
				// decelerationRate is the fraction of speed kept per second. At 0.05, one second
				// of frames leaves 5% of the speed whatever the frame rate.
				velocity *= Mathf.Pow( decelerationRate, ddt );
				// 아주 낮은 속도 무시
				if( Mathf.Abs( velocity ) < 100f){
					velocity = 0;
				}
			
				currentScrollValue += velocity * ddt;
				preScrollValue = currentScrollValue;
				// Keeping the target on the moving offset stops the snap below from competing with
				// inertia until MoveEnd sets a real target.
				centerScrollValue = currentScrollValue;
			
				OnValueChanged();
			
				// 관성 끝남
				if( velocity == 0f ){
					// MoveEnd picks the cell nearest the center and sets the snap target, so the
					// block below starts easing in this same frame.
					MoveEnd();
				}
			}
		
			// 중앙 이동
			if( isMovingToCenter ){
				float currentVelocity = 0f;
				// currentVelocity restarts at 0 every frame, so each call is a fresh SmoothDamp
				// step with a 0.05 s smooth time.
				currentScrollValue = Mathf.SmoothDamp( currentScrollValue, centerScrollValue, ref currentVelocity, 0.05f, float.PositiveInfinity, ddt );
				// Within 3 units the offset jumps to the target so the approach ends, and onCenter
				// then fires once.
				if( Mathf.Abs( currentScrollValue - centerScrollValue ) < 3f ){
					// 애니메이션 끝난것으로 간주
					currentScrollValue = centerScrollValue;
				}
			
				OnValueChanged();
			
				if( !isMovingToCenter ){
					onCenter.SafeInvoke( CurrentIndex );
				}
			}
		}

		protected override void OnDisable(){
			base.OnDisable();
			velocity = 0;
		}

		public virtual void OnBeginDrag( PointerEventData eventData ){
			// With disableDragIfFits set and a single page, all three drag handlers ignore input.
			if( disableDragIfFits && provider.Len == 1 ){
				return;
			}
		
			// The cursor is tracked in content's local space so drag deltas are in the same units
			// as cell positions.
			RectTransformUtility.ScreenPointToLocalPointInRectangle( content, eventData.position, eventData.pressEventCamera, out prevLocalCursor );
		
			velocity = 0f;
			// Starting a drag cancels any snap in progress by moving the target onto the current
			// offset.
			centerScrollValue = currentScrollValue;
			preScrollValue = currentScrollValue;
			isDragging = true;
		}

		public virtual void OnDrag( PointerEventData eventData ){
			if( disableDragIfFits && provider.Len == 1 ){
				return;
			}

			Vector2 localCursor;
			if( !RectTransformUtility.ScreenPointToLocalPointInRectangle( content, eventData.position, eventData.pressEventCamera, out localCursor ) ){
				return;
			}

			Vector2 diff = localCursor - prevLocalCursor;
			prevLocalCursor = localCursor;
		
			if( directionType == DragDirection.Horizontal ){
				// Without loop, overStretching is how far the offset would go past the strip's
				// ends, and CalcRubberDelta takes back part of the move to resist it.
				float rubberDelta = 0f;
				if( !loop ){
					// 위치가 범위를 벗어나면 고무줄 효과
					float diffX = currentScrollValue + eventData.delta.x - content.rect.center.x;
				
					float overStretching = 0f;
					// Horizontal offsets fall as later pages come in, so the allowed range runs
					// from -contentSize to 0 relative to the rect center.
					if( 0 < diffX ){
						overStretching = diffX;
					}else if( diffX < -contentSize ){
						overStretching = diffX + contentSize;
					}
				
					rubberDelta = CalcRubberDelta( overStretching, contentSize );
				}
				currentScrollValue += diff.x - rubberDelta;
			}else if( directionType == DragDirection.Vertical ){
				float rubberDelta = 0f;
				if( !loop ){
					// 위치가 범위를 벗어나면 고무줄 효과
					float diffY = currentScrollValue + eventData.delta.y - content.rect.center.y;
				
					float overStretching = 0f;
					// Vertical offsets rise for later pages, so the allowed range runs from 0 to
					// contentSize.
					if( contentSize < diffY ){
						overStretching = diffY - contentSize;
					}else if( diffY < 0 ){
						overStretching = diffY;
					}
				
					rubberDelta = CalcRubberDelta( overStretching, contentSize );
				}				
				currentScrollValue += diff.y - rubberDelta;
			}
		
			// The target follows the finger so LateUpdate does not snap during a drag.
			centerScrollValue = currentScrollValue;
		
			OnValueChanged();
		}

		public virtual void OnEndDrag( PointerEventData eventData ){
			if( disableDragIfFits && provider.Len == 1 ){
				return;
			}

			isDragging = false;

			// 관성비활성이거나 속도가 느린 경우 
			// 체크는 LateUpdate 에서 처리
			if( !isInertia ){
				MoveEnd();
			}
		}

		/// <summary>
		/// 첫 생성 
		/// index = 로드 할 페이지 인덱스
		/// </summary>
		public virtual void Populate( int index ){
			Clear();

			if( provider == null || provider.Len <= index ){
				return;
			}

			// dots
			if( dots != null ){
				dots.Set( provider, index );
			}

			// 스크롤 컨트롤 초기화
			if( directionType == DragDirection.Horizontal ){
				// The starting offset puts page 0's center on the content center. Horizontally a
				// cell sits at half its width plus the offset, so subtracting half a width lines
				// it up.
				currentScrollValue = content.rect.center.x - provider.Size.x * 0.5f;
			}else if( directionType == DragDirection.Vertical ){
				currentScrollValue = content.rect.center.y + provider.Size.y * 0.5f;
			}

			// CurrentIndex must be 0 first, because UpdateScrollValueByIndex shifts by the
			// distance from the current index. For example, Size.x 200, space 8 and index 3 shift
			// the offset by -624.
			CurrentIndex = 0;

			// index 에 해당하는 페이지가 중앙에 오도록 위치 보정
			UpdateScrollValueByIndex( index );

			// Filling in both directions from index creates every cell overlapping the rect before
			// the first layout.
			Fill( index, true );
			Fill( index, false );

			CurrentIndex = index;

			// The immediate path adds zero here because CurrentIndex already equals index. Its
			// OnValueChanged then lays out the cells and sets the dots.
			ScrollTo( index, true );
		}

		public virtual void Next(){
			// Without loop Next stops at the last page. With loop currentIndex may pass Len, and
			// OnValueChanged later wraps the offset.
			if( !loop && provider != null && provider.Len <= currentIndex + 1){
				return;
			}

			ScrollTo( currentIndex + 1, false );
		}

		public virtual void Prev(){
			if( !loop && provider != null && currentIndex - 1 < 0){
				return;
			}

			ScrollTo( currentIndex - 1, false );
		}

		/// <summary>
		/// 해당 인덱스로 표시되는 페이지를 변경 시킴
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="imediate">화면 좌표 즉각 변경 여부</param>
		public virtual void ScrollTo( int index, bool imediate ){
			// 페이징 반복 사용 안 함
			if( !loop ){
				// Without loop the target passes through LoopIndex over 0..Len. With loop the raw
				// value is used.
				index = MathExtensions.LoopIndex( index, 0, provider.Len );
			}

			if( imediate ){
				UpdateScrollValueByIndex( index );

				if( dots != null ){
					dots.Active( index );
				}

				CurrentIndex = index;

				OnValueChanged();
			}else{
				// 현재 움직이는 중인 컨탠츠를 강제로 멈추고 
				MoveEnd();

				if( directionType == DragDirection.Horizontal ){
					// The animated path only moves the snap target, and LateUpdate eases toward
					// it. One page is Size plus space, for example 208 for Size 200 and space 8;
					// horizontal offsets fall as the index rises and vertical ones rise.
					centerScrollValue += ( provider.Size.x + space ) * ( currentIndex - index );
				}else if( directionType == DragDirection.Vertical ){
					centerScrollValue += ( provider.Size.y + space ) * ( index - currentIndex );
				}
			}
		}

		/// <summary>
		/// Clear this instance.
		/// </summary>
		public virtual void Clear(){
		
			// Cells go back to the provider, or to ResourceManager's recycle pool when no provider
			// is set. CurrentIndex is reset through its setter so the button states refresh.
			for( int i = 0;i < populatedCell.Count;++i ){
				if( provider == null ){
					ResourceManager.ReturnRecyclePool( populatedCell[i].Target.gameObject );
				}else{
					provider.ReturnCell( populatedCell[i].Target.gameObject );
				}
			}
		
			populatedCell.Clear();

			CurrentIndex = 0;
			currentScrollValue = 0f;
			preScrollValue = 0f;
			centerScrollValue = 0f;
			velocity = 0f;

			if( dots != null ){
				dots.Clear();
			}
		}

		/// <summary>
		/// The order matters: wrapping must re-index the cells before MoveCell places them, and the
		/// centered index must be known before Fill grows outward from it.
		/// </summary>
		protected virtual void OnValueChanged(){
			if( provider == null || provider.Len == 0 ){
				return;
			}

			// 반복 되면 값 갱신
			UpdateLoopScrollValueIfNeed();
			MoveCell();
			CurrentIndex = CalcNearPointCellIndex();
			Fill( currentIndex, true );
			Fill( currentIndex, false );
			ClearOutOfBounds();

			if( dots != null ){
				dots.Active( CurrentIndex );
			}
		}

		/// <summary>
		/// Makes sure the cell at index exists, then walks outward one index at a time. It creates
		/// cells while their predicted bounds touch the rect and stops at the first one that does
		/// not, or when the provider returns null. Existing visible cells are stepped over.
		/// </summary>
		protected virtual void Fill( int index, bool toLeftOrTop ){
			if( !populatedCell.Any( c => c.Index == index ) ){
				PopulateCarouselInfo firstC = CreateCell( CreateVerificationInfo( index ) );
				if( firstC == null ){
					return;
				}
			
				populatedCell.Add( firstC );
			}
		
			while( true ){
				index = toLeftOrTop ? --index : ++index;
			
				PopulateCarouselInfo info = populatedCell.FirstOrDefault( c=> c.Index == index );
				if( info != null ){
					if( !info.Contains( content.rect, directionType ) ){
						break;
					}
					continue;
				}
			
				VerificationCarouselInfo verficationInfo = CreateVerificationInfo( index );
				if( !verficationInfo.Contains( content.rect, directionType ) ){
					break;
				}
			
				PopulateCarouselInfo c = CreateCell( verficationInfo );
				if( c == null ){
					break;
				}
			
				populatedCell.Add( c );
			}
		}

		protected virtual VerificationCarouselInfo CreateVerificationInfo( int index ){
			// Bounds use the predicted position and provider.Size, so visibility can be tested
			// before any GameObject is fetched.
			return new VerificationCarouselInfo( index, MathExtensions.LoopIndex( index, -provider.Len, provider.Len), CalcAlignmentPosition( index ), provider.Size );
		}

		protected virtual PopulateCarouselInfo CreateCell( VerificationCarouselInfo info ){
			// With loop, the raw index is wrapped to pick the provider page, while info keeps the
			// raw index for placement.
			int realIndex = loop ? MathExtensions.LoopIndex( info.Index, 0, provider.Len ) : info.Index;
		
			CanvasGroup go = provider.GetCell( realIndex );
			if( go == null ){
				return null;
			}
		
			// 위치, 정렬 조정
			go.transform.SetParent( content, false );
			// SetParent 에서 Scale 을 .... 
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = info.Position;
			go.transform.localRotation = Quaternion.identity;

			return new PopulateCarouselInfo( info, go );
		}

		protected virtual void ClearOutOfBounds(){
			// Walks backwards so that RemoveAt does not shift indexes still to be visited.
			for( int i = populatedCell.Count - 1;0 <= i;--i ){

				if( populatedCell[i].Contains( content.rect, directionType ) ){
					continue;
				}

				// Canvas 에서 재계산 방지를 위하여 최소 1개는 유지
				if( populatedCell.Count != 1 ){
					provider.ReturnCell( populatedCell[i].Target.gameObject );
					populatedCell.RemoveAt( i );
				}
			}
		}

		private void UpdateScrollValueByIndex( int index ){		
			if( directionType == DragDirection.Horizontal ){
				currentScrollValue += ( provider.Size.x + space ) * ( CurrentIndex - index );
			}else if( directionType == DragDirection.Vertical ){
				currentScrollValue += ( provider.Size.y + space ) * ( index - CurrentIndex );
			}

			// Syncs both values so that neither inertia nor snapping reacts to the jump.
			preScrollValue = currentScrollValue;
			centerScrollValue = currentScrollValue;
		}

		/// <summary>
		/// When looping and the offset has drifted past ±contentSize, LoopValue wraps it back and
		/// each placed cell's index is rewritten through LoopIndex with the bounds chosen below. A
		/// snap in progress has its target wrapped too, with a space correction; otherwise the
		/// target follows the new offset.
		/// </summary>
		private void UpdateLoopScrollValueIfNeed(){
			if( !loop || ( -contentSize <= currentScrollValue && currentScrollValue <= contentSize ) ){
				return;
			}

			bool isMoving = isMovingToCenter;

			int additional = 0;
			int subtract = 0;

			if( contentSize < currentScrollValue ){
				currentScrollValue = currentScrollValue.LoopValue( 0, contentSize );
				centerScrollValue = isMoving ? centerScrollValue.LoopValue( 0, contentSize ) - space : currentScrollValue;

				additional = 0;
				subtract = provider.Len;
			}else if( currentScrollValue < -contentSize ){
				currentScrollValue = currentScrollValue.LoopValue( -contentSize, 0 );
				centerScrollValue = isMoving ? centerScrollValue.LoopValue( -contentSize, 0 ) + space : currentScrollValue;

				additional = -provider.Len;
				subtract = 0;
			}

			// 현재 배치된 페이지 index 보정
			preScrollValue = currentScrollValue;
			for( int i = 0;i < populatedCell.Count;++i ){
				populatedCell[i].UpdateIndex( populatedCell[i].Index.LoopIndex( additional, subtract ) );
			}
		}

		/// <summary>
		/// Positions derive only from each cell's index and currentScrollValue. Bounds are
		/// refreshed so that later Contains checks see the new place.
		/// </summary>
		private void MoveCell(){
			for( int i = 0;i < populatedCell.Count;++i ){
				populatedCell[i].Target.transform.localPosition = CalcAlignmentPosition( populatedCell[i].Index );
				populatedCell[i].UpdateBounds();
			}
		}

		// 드레그 이벤트 업데이트가 멈춘 시점에 호출
		private void MoveEnd(){
			// 화면 중앙에 위치한 페이지로 값 보정
			CurrentIndex = CalcNearPointCellIndex();
			PopulateCarouselInfo nearInfo = populatedCell.FirstOrDefault( c=> c.Index == currentIndex );
			// If no populated cell has that index, the target is left unchanged.
			if( nearInfo == null ){
				return;
			}

			// The target is the current offset plus the gap from the nearest cell to the rect
			// center. For example, center.x 500 and a cell at 440 give a target 60 above the
			// current offset.
			float diff = directionType == DragDirection.Horizontal ? content.rect.center.x - nearInfo.Target.localPosition.x : content.rect.center.y - nearInfo.Target.localPosition.y;
			centerScrollValue = currentScrollValue + diff;
		}

		/// <summary>
		/// Horizontal cells run rightward from half a width; vertical cells run downward from the
		/// offset, hence the minus. On the cross axis, TopOrLeft and BottomOrRight mean top and
		/// bottom for horizontal strips and left and right for vertical ones. For example, Size.x
		/// 200, space 8, index 2 and offset -416 give x = 100 + 416 - 416 = 100.
		/// </summary>
		private Vector3 CalcAlignmentPosition( int index ){
			Vector3 pos = Vector3.zero;

			// 셀 포지션 계산
			Vector2 sizeHalf = provider.Size * 0.5f;
			switch( directionType ){
			case DragDirection.Horizontal:
				pos.x = sizeHalf.x + ( provider.Size.x + space ) * index + currentScrollValue;
				switch( cellAlignment ){
				case CellAlignment.BottomOrRight:
					pos.y = provider.Size.y * 0.5f;
					break;
				case CellAlignment.Midle:
					pos.y = content.rect.height * 0.5f;
					break;
				case CellAlignment.TopOrLeft:
					pos.y = content.rect.height - provider.Size.y * 0.5f;
					break;
				}
				break;
			case DragDirection.Vertical:
				pos.y = -( sizeHalf.y + ( provider.Size.y + space ) * index ) + currentScrollValue;
				switch( cellAlignment ){
				case CellAlignment.BottomOrRight:
					pos.x = content.rect.width - provider.Size.x * 0.5f;
					break;
				case CellAlignment.Midle:
					pos.x = content.rect.width * 0.5f;
					break;
				case CellAlignment.TopOrLeft:
					pos.x = provider.Size.x * 0.5f;
					break;
				}
				break;
			}
			return pos;
		}

		/// <summary>
		/// 캐러셀 화면 중앙에 배치시켜야할 셀(셀의 원래 인덱스) 을 찾는다.
		/// </summary>
		/// <returns>Index.</returns>
		private int CalcNearPointCellIndex(){
			// Starts from the index estimated from the offset alone, then takes the index of the
			// on-screen cell closest to the rect center by squared distance.
			Vector3 pos = content.rect.center;

			float? currentNearDistance = null;
			float? calcDistance;
			int correctNearIndex = CalcViewpointToIndex();
			for( int i = 0;i < populatedCell.Count;++i ){		
				// 화면 밖에 있는 페이지는 패스
				if( !populatedCell[i].Contains( content.rect, directionType ) ){
					continue;
				}

				// 센터포일트에서 가장 가까운 셀을 찾아서 해당되는 셀의 인덱스를 사용
				calcDistance = ( pos - populatedCell[i].Target.localPosition).sqrMagnitude;
				if( currentNearDistance != null ){
					// Only a strictly smaller distance wins, so ties keep the first cell found.
					if( !( calcDistance < currentNearDistance ) ){
						continue;
					}
				}
			
				correctNearIndex = populatedCell[i].Index;
				currentNearDistance = calcDistance;
			}
		
			return correctNearIndex;
		}

		/// <summary>
		/// 뷰포인트(캐러셀 중심) 에 가장 가까운 셀 인덱스를  구함
		/// </summary>
		/// <returns>The viewpoint to index.</returns>
		private int CalcViewpointToIndex(){
			switch( directionType ){
			case DragDirection.Horizontal:
				{
					// Without loop the offset is clamped to the strip so the estimate stays within
					// the pages. For example, center.x 500, offset 84, Size.x 200 and space 8 give
					// (500-84)/208 = 2, with the cast truncating toward zero.
					float resultScrollValue = loop ? currentScrollValue : Mathf.Clamp( currentScrollValue, -contentSize + content.rect.center.x, content.rect.center.x);
					return (int)( ( content.rect.center.x - resultScrollValue ) / ( space + provider.Size.x ) );
				}
			case DragDirection.Vertical:
				{
					float resultScrollValue = loop ? currentScrollValue : Mathf.Clamp( currentScrollValue, -content.rect.center.y, contentSize - content.rect.center.y);
					return (int)( ( resultScrollValue - content.rect.center.y ) / ( space + provider.Size.y ) );
				}
			}
		
			return 0;
		}

		/// <summary>
		/// Grows with the overstretch but stays below viewSize. It is 0 at zero overstretch and
		/// half of viewSize when the overstretch equals viewSize/0.55, and its sign follows
		/// overStretching.
		/// </summary>
		private static float CalcRubberDelta( float overStretching, float viewSize ){
			return ( 1 - ( 1 / ( ( Mathf.Abs( overStretching ) * 0.55f ) / viewSize + 1 ) ) ) * viewSize * Mathf.Sign( overStretching );
		}
	}
}
