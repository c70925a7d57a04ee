using UnityEngine;
using UnityEngine.EventSystems;
using Product.UI.Exclusive;
using Product.View;

namespace Product.UI.Component
{
	/// <summary>
	/// Basic button.
	/// 使用する場合は、RequireComponentの記載を元にComponentを配置して下さい。
	/// このSceriptをAttachしてOnClickに関数を登録するだけで利用可能です。<br/>
	/// なお、Graphicへの参照は「Raycast Target」を利用するが第一義。<br/>
	/// それが出来ない場合は「Component初期化」や「Disabled時に異なる色が参照されること」がありえる。
	/// </summary>
	[DisallowMultipleComponent]
	[RequireComponent(typeof(GraphicColorGroup), typeof(RaycastArea))]
	public class BasicButton : MonoBehaviour, IPointerClickHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
	{
		/// <summary>
		/// Raycast target.
		/// </summary>
		[SerializeField]
		protected RaycastArea raycastArea;

		/// <summary>
		/// Graphic color group.
		/// </summary>
		[SerializeField]
		protected GraphicColorGroup graphicColorGroup;

		/// <summary>
		/// On button click.
		/// </summary>
		[SerializeField]
		protected OnClick onClick;

		/// <summary>The on long tap.</summary>
		[SerializeField]
		protected OnLongTap onLongTap;

		/// <summary>
		/// Raycast targetを利用して検知を行うのでisEnabledが基本利用出来ない。<br/>
		/// <c>prefabのenabledをoffにすると実行時にエラーが出る場合がある。activeをoffにするとOK</c>
		/// </summary>
		[SerializeField]
		protected bool isEnabled = true;

        /// <summary>The sound type.</summary>
        [SerializeField]
        protected ButtonSoundType soundType;

        /// <summary>
		/// 排他制御を制御するオブジェクト。<br/>
		/// サブクラスで利用する場合は初期化中に設定する。
		/// </summary>
		[SerializeField]
		protected ExclusiveInfo exclusiveInfo = new ExclusiveInfo();

		/// <summary>
		/// Disabled時に変更を加える色。
		/// 利用時は「CachedGraphicColorGroup」のプロパティを利用して下さい。
		/// </summary>
		[SerializeField]
		protected Color disabledEffectColor = new Color(0.7f, 0.7f, 0.7f, 1f);

		// ボタンの変化
		[SerializeField]
		protected BaseButtonTransition transition;

		/// <summary>
		/// Grey only changes the look; clicks still fire while IsEnabled is true.
		/// </summary>
		[SerializeField]
		protected bool isGray;

		protected bool isTapping;
		protected float elapsedTime;
	
		RectTransform cachedRectTransform;

		/// <summary>
		/// Whether this <see cref="Product.UI.Component.BasicButton"/> handles clicks.
		/// </summary>
		public bool IsEnabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				// Only the flag changes, and Behaviour.enabled is left untouched. Input is then
				// ignored by the checks in the pointer handlers.
				isEnabled = value;
				//内部処理にエラーが起きるので enabledをoffにしない
			}
		}

		public bool IsGray {
			get {
				return isGray;
			}
			set {
				if (isGray == value) {
					return;
				}
				isGray = value;
				UpdateView();
			}
		}

        /// <summary>Gets or sets the type of the sound.</summary>
        /// <value>The type of the sound.</value>
        public ButtonSoundType SoundType {
            get {
                return soundType;
            }
            set {
                soundType = value;
            }
        }

		/// <summary>
		/// Gets the click handler.
		/// </summary>
		/// <value>The handler.</value>
		public OnClick ClickHandler {
			get {
				return onClick;
			}
		}

		/// <summary>
		/// Gets the on long tap.
		/// </summary>
		/// <value>The on long tap.</value>
		public OnLongTap LongTapHandler {
			get {
				return onLongTap;
			}
		}

		/// <summary>
		/// Gets the cached graphic color group.
		/// </summary>
		/// <value>The color group.</value>
		public GraphicColorGroup CachedGraphicColorGroup {
			get {
				return graphicColorGroup;
			}
		}

		/// <summary>
		/// Gets the cached RectTransform.
		/// </summary>
		/// <value>The rect transform.</value>
		public RectTransform CachedRectTransform {
			get {
				return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform);
			}
		}
		
		protected virtual void Awake ()
		{
			if (raycastArea == null) {
				raycastArea = GetComponent<RaycastArea>();
			}
			if (graphicColorGroup == null) {
				graphicColorGroup = GetComponent<GraphicColorGroup>();
			}
			if (transition == null) {
				transition = GetComponent<BaseButtonTransition>();
			}
		}

		protected virtual void OnEnable ()
		{
			UpdateView();
		}

		protected virtual void Update ()
		{
			// A negative elapsedTime means the long tap has already fired, so it fires only once
			// per press.
			if (!isTapping || elapsedTime < 0f) {
				return;
			}
			elapsedTime -= Time.deltaTime;
			// Exclusive locking keeps the long tap from firing while another exclusive action
			// holds the lock.
			if (elapsedTime <= 0f && isEnabled && exclusiveInfo.Lock()) {
				onLongTap.SafeInvoke();
			}
		}

		#region ExternalEvents
		
		/// <summary>
		/// Raises the pointer down event.
		/// Called on OnMouseDownAsButton
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public virtual void OnPointerDown (PointerEventData eventData)
		{
			if (isEnabled && transition != null) {
				transition.Down();
			}
			isTapping = true;
			// Long tap fires after 0.5 seconds of holding. The same timer also lets OnPointerClick
			// tell a short tap from a long one.
			elapsedTime = 0.5f; // hard code
		}

		/// <summary>
		/// Raises the pointer click event.
		/// Called on OnMouseUpAsButton
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public virtual void OnPointerClick (PointerEventData eventData)
		{
			// Exit後
			if (elapsedTime <= 0f) {
				return;
			}
			// タップ時
			if (isEnabled && exclusiveInfo.Lock()) {
                SoundManager.PlaySe(soundType.GetSoundPath(), ResourceCacheKey.Common, false);
				onClick.SafeInvoke();
			}
			isTapping = false;
		}

		/// <summary>
		/// Raises the pointer up event.
		/// Called on OnMouseUpAsButton
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public virtual void OnPointerUp (PointerEventData eventData)
		{
			// The up animation runs even when disabled; Down skipped the animation in that case,
			// so this only returns to the rest scale.
			if (transition != null) {
				transition.Up();
			}
			isTapping = false;
		}

		/// <summary>
		/// Raises the pointer exit event.
		/// * Pointer up because Pointer is gone from button range even if finger is on button.
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public virtual void OnPointerExit (PointerEventData eventData)
		{
			if (transition != null) {
				transition.Up();
			}
			isTapping = false;
		}

		#endregion
		
		/// <summary>
		/// Updates the visible UI.
		/// </summary>
		protected virtual void UpdateView ()
		{
			if (graphicColorGroup != null) {
                // The grey tint goes through the colour group, and white leaves the graphics
                // unchanged.
                graphicColorGroup.EffectColor = isGray ? disabledEffectColor : Color.white;
			}
		}
	}
}
