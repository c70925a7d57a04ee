/*
 * Holds a carousel cell's Bounds and tests whether the cell is visible within a rect along the
 * drag axis. The verification subclass carries the raw index, its LoopIndex form and a predicted
 * position, all computed before any cell is fetched.
 */
using UnityEngine;

namespace Product.UI.Component{
	public abstract class CarouselInfo{

		public Bounds Bounds{
			get;
			protected set;
		}

		protected CarouselInfo(){

		}

		/// <summary>
		/// A cell counts as visible if either end of its center line along the axis lies inside
		/// rect. A cell wider than rect, with both ends outside it, therefore reports false. Any
		/// other direction gives false.
		/// </summary>
		public bool Contains( Rect rect ,DragDirection direction ){
			if( direction == DragDirection.Horizontal ){
				// 평선을 기준으로 검사
				Vector3 left = new Vector3( Bounds.min.x, Bounds.center.y );
				Vector3 right = new Vector3( Bounds.max.x, Bounds.center.y );

				return rect.Contains( left ) || rect.Contains( right );
			}else if( direction == DragDirection.Vertical ){
				// 수직을 기준으로 검사
				Vector3 top = new Vector3( Bounds.center.x, Bounds.min.y );
				Vector3 bottom = new Vector3( Bounds.center.x, Bounds.max.y );

				return rect.Contains( top ) || rect.Contains( bottom );
			}

			return false;
		}
	}

	// load 하기전 단계
	public class VerificationCarouselInfo : CarouselInfo{

		public int Index{
			get;
			private set;
		}

		public int LoopIndex{
			get;
			private set;
		}

		public Vector3 Position{
			get;
			private set;
		}

		public VerificationCarouselInfo( int index, int loopIndex ,Vector3 pos, Vector2 size ){
			Index = index;
			LoopIndex = loopIndex;
			Position = pos;

			Bounds = new Bounds( pos, size );
		}
	
	}
}
