/*
 * Turns pointer input into a flick callback for subclasses. A pointer-down starts a fresh
 * InputInfo and empties the trace. Each Update then reads the touch or mouse position into that
 * InputInfo and appends it to a queue holding the last ten positions. On pointer-up or end-drag,
 * the direction across the whole trace is compared with the direction of its last step, and
 * OnFlick runs when they nearly agree. currentInputInfo is then set to null, so Update and a
 * repeated release do nothing until the next pointer-down or begin-drag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Product.UI {
	public class FlickableBaheviour : MonoBehaviour,
		IBeginDragHandler, IDragHandler, IEndDragHandler,
		IPointerDownHandler, IPointerUpHandler {

		// 判定に使う情報
		// 直近入力情報、ドラッグ開始情報を管理
		public class InputInfo {
			/// <summary>
			/// fingerId of the followed touch. CurrentTouch matches against it and replaces it when
			/// a first touch begins.
			/// </summary>
			public int TouchId {
				get; set;
			}

			// 位置
			public Vector3 ScreenPosition {
				get; set;
			}

			// 前フレーム座標から見たベクトル
			public Vector3 DeltaPosition {
				get; set;
			}

			// 経過時間
			public float DeltaTime {
				get; set;
			}

			// ドラッグ開始からのベクトル
			public Vector3 DragDistance {
				// Last trace position minus the oldest one kept, so it spans at most the last ten
				// recorded frames rather than the whole drag.
				get; set;
			}
		}

		/// <summary>
		/// Shared by Update and the pointer handlers. It is null between a release and the next
		/// pointer-down, which stops Update from recording.
		/// </summary>
		InputInfo currentInputInfo = new InputInfo();
		/// <summary>
		/// Oldest position at the head. Update caps it at traceFrameCount entries.
		/// </summary>
		Queue<Vector3> traceInputQueue = new Queue<Vector3>();

		// リリースで入力引数を算出するために必要
		const int traceFrameCount = 10;

		// タッチプラットフォームか
		private bool IsTouchPlatform {
			get {
				// Only Android and iOS players read Input.touches; every other platform, the
				// editor included, takes the mouse path.
				switch (Application.platform) {
					case RuntimePlatform.Android:
					case RuntimePlatform.IPhonePlayer:
						return true;
					default:
						return false;
				}
			}
		}

		// 現在のタッチ情報取得
		private Touch? CurrentTouch {
			get {
				// 入力が空なら
				if(Input.touchCount <= 0) {
					return null;
				}

				// 固定IDで探す
				for(int i = 0; i < Input.touchCount; i++) {
					// IDが一致
					if(currentInputInfo.TouchId == Input.touches[i].fingerId) {
						// A new InputInfo has TouchId 0, so a touch with fingerId 0 is matched
						// here even without a Began phase.
						return Input.touches[i];
					}
				}

				// Beginがあればタッチしてくるフレーム
				if(Input.touches[0].phase == TouchPhase.Began) {
					// Only the first touch in the list can be adopted, and only in the frame it
					// begins; another finger, or a touch already moving, gives null.
					currentInputInfo.TouchId = Input.touches[0].fingerId;
					return Input.touches[0];
				}

				return null;
			}
		}

		/// <summary>
		/// Hook for subclasses, called from OnPointerUp with the released InputInfo, whose
		/// DragDistance already includes the final recorded frame.
		/// </summary>
		protected virtual void OnFlick(InputInfo info) {
		}

		protected virtual void Update() {
			// do/while(false) lets the early checks break to the end of the method.
			do {
				if(currentInputInfo == null) {
					break;
				}

				var info = currentInputInfo;
				// info is the same object as currentInputInfo and neither method reassigns it, so
				// both write straight into the shared state.
				var result = IsTouchPlatform ? InputForTouch(ref info) : InputForMouse(ref info);
				if (!result) {
					break;
				}

				traceInputQueue.Enqueue(currentInputInfo.ScreenPosition);
				// Keeps at most traceFrameCount (10) entries: the eleventh enqueue drops the
				// oldest position.
				if (traceFrameCount < traceInputQueue.Count) {
					traceInputQueue.Dequeue();
				}
				currentInputInfo.DragDistance = GetTraceVectorDiff(0, 0);

			} while (false);
		}

		public virtual void OnPointerDown(PointerEventData eventData) {
			// A new object resets TouchId to 0 and ScreenPosition to zero before the next Update
			// reads input.
			currentInputInfo = new InputInfo();
			traceInputQueue.Clear();

			currentInputInfo.DeltaTime = 0f;
			currentInputInfo.DragDistance = Vector3.zero;
		}

		public virtual void OnPointerUp(PointerEventData eventData) {
			do {
				// Beginしてない場合はドラッグしてない場合
				if (currentInputInfo == null) {
					break;
				}

				// ドラッグ終了を含めて計算する必要がある
				currentInputInfo.DragDistance = GetTraceVectorDiff(0, 0);

				// トレースの最終と末尾の方向を比較して判定
				var pos = GetTraceVectorDiff(0, 0);
				// With Count - 2 as start and 0 as end, this is the last entry minus the one
				// before it, the final step. With fewer than two entries it is zero, the dot
				// product is 0 and no flick fires.
				var oldPos = GetTraceVectorDiff(traceInputQueue.Count - 2, 0);

				// 進んだ方向がほぼ同じならフリック
				var dot = Vector3.Dot(pos.normalized, oldPos.normalized);
				// 0.9 is the cosine of about 25.8 degrees, so the final step must point within
				// that angle of the whole trace's direction.
				if (0.9f < dot) {
					OnFlick(currentInputInfo);
				}

				// Clearing here makes the OnPointerUp reached through OnEndDrag return at once
				// when both events arrive for one release.
				currentInputInfo = null;

			} while (false);
		}

		public virtual void OnBeginDrag(PointerEventData eventData) {
			// If a release has already cleared the state, a new drag restarts as a pointer-down
			// instead of reading input.
			if (currentInputInfo == null) {
				OnPointerDown(eventData);
				return;
			}

			var info = currentInputInfo;
			if (IsTouchPlatform) {
				// Refreshes position and delta only; nothing is added to the trace here.
				InputForTouch(ref info);
			}
			else {
				InputForMouse(ref info);
			}
		}

		public virtual void OnDrag(PointerEventData eventData) {
		}

		public virtual void OnEndDrag(PointerEventData eventData) {
			// Ends the gesture the same way as a pointer release.
			OnPointerUp(eventData);
		}

		// index2つから算出する
		Vector3 GetTraceVectorDiff(int start, int end) {
			// The array runs oldest first. start counts from the head and end counts back from the
			// tail, both clamped to valid indices, and the later entry minus the earlier one is
			// returned. With 10 entries, (0, 0) gives array[9] - array[0] and (8, 0) gives
			// array[9] - array[8].
			var array = traceInputQueue.ToArray();
			if (array.Length <= 0) {
				return Vector3.zero;
			}

			// フレームおおきすぎか
			if (start < 0) {
				start = 0;
			}
			else {
				if (array.Length <= start) {
					start = array.Length - 1;
				}
			}

			// フレームおおきすぎか
			end = array.Length - 1 - end;
			if (array.Length <= end) {
				end = array.Length - 1;
			}
			else {
				if (end < 0) {
					end = 0;
				}
			}

			// 反転してる
			if (start > end) {
				return array[start] - array[end];
			}

			return array[end] - array[start];
		}

		// 入力からデータの準備
		bool InputForTouch(ref InputInfo info) {
			var touch = CurrentTouch;
			if (!touch.HasValue) {
				return false;
			}

			// The stored position is the one from the previous read, which the delta below is
			// measured against.
			var oldScreenPosition = info.ScreenPosition;
			info.ScreenPosition = touch.Value.position;

			// 入力開始したら、前フレームの情報はないので算出できない
			if (touch.Value.phase != TouchPhase.Began) {
				info.DeltaPosition = info.ScreenPosition - oldScreenPosition;
			}
			else {
				// At Began the stored position belongs to an earlier touch or to a fresh
				// InputInfo, so no delta is taken.
				info.DeltaPosition = default(Vector3);
			}

			return true;
		}

		// 入力からデータの準備
		bool InputForMouse(ref InputInfo info) {
			// In the press frame GetMouseButton(0) is also true, so the held branch below runs too
			// and yields a zero delta, because the position was just set.
			if (Input.GetMouseButtonDown(0)) {
				info.DeltaPosition = Vector3.zero;
				info.ScreenPosition = Input.mousePosition;
			}

			if (Input.GetMouseButtonUp(0)) {
				info.DeltaPosition = Input.mousePosition - info.ScreenPosition;
				info.ScreenPosition = Input.mousePosition;
			}

			if (Input.GetMouseButton(0)) {
				info.DeltaPosition = Input.mousePosition - info.ScreenPosition;
				info.ScreenPosition = Input.mousePosition;
			}

			// Returns true whether or not a button is down, so Update records the current
			// ScreenPosition every frame while the state exists.
			return true;
		}
	}
}
