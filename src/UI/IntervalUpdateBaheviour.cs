/*
 * Base component that adds up frame time and calls the subclass's IntervalUpdate once the total
 * exceeds UpdateInterval seconds.
 */
using UnityEngine;

namespace Product.UI {
	/// <summary>
	/// 一定時間ごとにコールバックを呼び出すベースクラス
	/// </summary>
	public abstract class IntervalUpdateBaheviour : MonoBehaviour {
		/// <summary>
		/// ウェイト：秒
		/// </summary>
		protected float UpdateInterval = 1.0f;
		/// <summary><see cref="IntervalUpdate"/>を呼び出してからの経過時間</summary>
		private float elapsedTime = 0;

		/// <summary>
		/// 一定時間ごとに呼ばれて欲しいコールバック
		/// </summary>
		protected abstract void IntervalUpdate();

		protected virtual void Update() {
			elapsedTime += Time.deltaTime;
			if (UpdateInterval < elapsedTime) {
				IntervalUpdate();
				// Resetting to zero drops the overshoot: with a 1.0 interval and 0.3 s frames,
				// calls come at 1.2 s and 2.4 s.
				elapsedTime = 0;
			}
		}
	}
}
