using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Product.UI.Exclusive;
using Product.View;

namespace Product.UI.Component
{
	/// <summary>
	/// Basic toggle.
	/// 見た目の切り替えは BaseToggleTransition に任せ、グレー表示は GraphicColorGroup で行う。
	/// BasicButton / BasicInput と同じく IsEnabled / IsGray を持つ。
	/// </summary>
	[DisallowMultipleComponent]
	[RequireComponent(typeof(GraphicColorGroup))]
	public class BasicToggle : Toggle
	{
		/// <summary>
		/// On / Off の見た目の変化
		/// </summary>
		[SerializeField]
		protected BaseToggleTransition stateTransition;

		/// <summary>
		/// Graphic color group.
		/// </summary>
		[SerializeField]
		protected GraphicColorGroup graphicColorGroup;

		/// <summary>
		/// false の間はタップで切り替わらない
		/// </summary>
		[SerializeField]
		protected bool isEnabled = true;

		/// <summary>
		/// 見た目だけのグレー表示
		/// </summary>
		[SerializeField]
		protected bool isGray;

		/// <summary>
		/// Disabled時に変更を加える色。
		/// </summary>
		[SerializeField]
		protected Color disabledEffectColor = new Color(0.7f, 0.7f, 0.7f, 1f);

		/// <summary>The sound type.</summary>
		[SerializeField]
		protected ButtonSoundType soundType;

		/// <summary>
		/// 排他制御を制御するオブジェクト。
		/// </summary>
		[SerializeField]
		protected ExclusiveInfo exclusiveInfo = new ExclusiveInfo();

		/// <summary>
		/// Whether a tap switches this toggle.
		/// </summary>
		public bool IsEnabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				UpdateView();
			}
		}

		public bool IsGray {
			get { return isGray; }
			set {
				if (isGray == value) {
					return;
				}
				isGray = value;
				UpdateView();
			}
		}

		/// <summary>
		/// Gets the cached graphic color group.
		/// </summary>
		public GraphicColorGroup CachedGraphicColorGroup {
			get { return graphicColorGroup; }
		}

		/// <summary>
		/// onValueChanged を呼ばずに状態を設定する。
		/// 見た目は現在の状態に合わせ直す。
		/// </summary>
		public void ForceSetIsOn(bool isOn)
		{
			ToggleEvent callback = onValueChanged;
			onValueChanged = new ToggleEvent();
			this.isOn = isOn;
			onValueChanged = callback;

			ApplyTransition(this.isOn);
		}

		#region Override Method

		protected override void Awake()
		{
			if (graphicColorGroup == null) {
				graphicColorGroup = GetComponent<GraphicColorGroup>();
			}
			if (stateTransition == null) {
				stateTransition = GetComponent<BaseToggleTransition>();
			}

			// Colour changes come from GraphicColorGroup, so the Selectable colour transition is
			// switched off.
			this.transition = Selectable.Transition.None;

			onValueChanged.AddListener(ApplyTransition);

			base.Awake();
		}

		protected override void OnEnable()
		{
			UpdateView();
			ApplyTransition(isOn);
			base.OnEnable();
		}

		/// <summary>
		/// The click is dropped while disabled, or when the exclusive lock cannot be taken.
		/// </summary>
		public override void OnPointerClick(PointerEventData eventData)
		{
			if (!isEnabled || !IsActive() || !IsInteractable()) {
				return;
			}
			if (!exclusiveInfo.Lock()) {
				return;
			}

			SoundManager.PlaySe(soundType.GetSoundPath(), ResourceCacheKey.Common, false);
			base.OnPointerClick(eventData);
		}

		#endregion

		protected virtual void ApplyTransition(bool isOn)
		{
			if (stateTransition != null) {
				stateTransition.OnValueChange(isOn);
			}
		}

		/// <summary>
		/// Updates the visible UI.
		/// </summary>
		protected virtual void UpdateView()
		{
			if (graphicColorGroup != null) {
				graphicColorGroup.EffectColor = isGray ? disabledEffectColor : Color.white;
			}
		}
	}
}
