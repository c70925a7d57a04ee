/*
 * Shows page indicator dots for a carousel. Set builds one pooled "Common/DotParts" object per
 * provider.Len entry and highlights defaultActive. Active, Next and Prev move the Selected color
 * from one dot to another, and Clear returns every dot to the pool.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
	/// <summary>
	/// カルーセル丸UI基本クラス。
	/// </summary>
	[RequireComponent(typeof(HorizontalLayoutGroup))]
	public class BasicCaroucelDots : MonoBehaviour
	{
		static readonly Color Normal = new Color(0.564f, 0.6431f, 0.682f);
		static readonly Color Selected = new Color(0.98f, 0.274f, 0.196f);

		int len;
		int currentIndex;
		GraphicColorGroup[] dots;

		#region Initialize

		public virtual void Set (ICarouselProvider provider, int defaultActive)
		{
			Clear();
			
			len = provider.Len;
			dots = new GraphicColorGroup[len];
			
			SetDots();
			Active(defaultActive);
		}

		public virtual void Clear ()
		{
			if (dots == null) {
				return;
			}
			for (int i = 0; i < dots.Length; i++) {
				// Pooled dots are reused, so the color is reset before the dot is returned.
				dots[i].EffectColor = Normal;
				ResourceManager.ReturnRecyclePool(dots[i].gameObject);
			}
			dots = null;
		}

		#endregion

		#region Behaviours

		/// <summary>
		/// 指定箇所の丸を色付けする。
		/// 事前の色設定は無い。
		/// </summary>
		/// <param name="index">Index.</param>
		public virtual void Active (int index)
		{
			if (dots == null) {
				return;
			}
			// Only the upper bound is checked, so an index at or beyond the dot count changes no
			// color but is still stored.
			if (currentIndex < dots.Length) {
                dots[currentIndex].EffectColor = Normal;
			}
			if (index < dots.Length) {
                dots[index].EffectColor = Selected;
			}
			currentIndex = index;
		}

		public void Next ()
		{
			var target = currentIndex;
			// Wraps forward: with len 3 and currentIndex 2, target becomes 3 and then 0.
			if (len <= ++target) {
				target -= len;
			}
			Active(target);
		}

		public void Prev ()
		{
			var target = currentIndex;
			// Wraps backward: with len 3 and currentIndex 0, target becomes -1 and then 2.
			if (--target < 0) {
				target = len + target;
			}
			Active(target);
		}

		#endregion
		
		#region Privates

		/// <summary>
		/// 丸を設定する。
		/// </summary>
		protected virtual void SetDots ()
		{
			for (int i = 0; i < len; i++) {
				var go = ResourceManager.GetSync<GameObject>("Common/DotParts", ResourceCacheKey.Common);
				// Passing false keeps the layout group's placement instead of the object's world
				// position.
				go.transform.SetParent(transform, false);
				go.transform.SetAsLastSibling();
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				
				dots[i] = go.GetComponent<GraphicColorGroup>();
				dots[i].EffectColor = Normal;
			}
		}
		
		#endregion
		
	}
}
