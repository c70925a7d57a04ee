/*
 * Extends Unity's InputField so that each typed character passes through a chain of validator
 * functions, and any surrogate character is then rejected. When editing ends, the text is rebuilt
 * to keep only control characters and characters the font can draw with a positive advance, and
 * the result is trimmed. IsEnabled and IsGray both feed UpdateView, which sets read-only and
 * interactable state and tints an attached GraphicColorGroup. Select and deselect events are
 * forwarded to an optional BaseInputTransition. A pointer click reaches the base field only when
 * exclusiveInfo.Lock() succeeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Product.UI.Exclusive;

namespace Product.UI.Component {
[DisallowMultipleComponent]
public class BasicInput : InputField {

	/// <summary>
	/// Zero alpha makes the selection highlight invisible once Awake assigns it.
	/// </summary>
	private static readonly Color DefaultSelectionColor = new Color(1f, 1f, 1f, 0f);

	[SerializeField]
	protected BaseInputTransition inputTransition;

	[SerializeField]
	protected GraphicColorGroup graphicColorGroup;

	[SerializeField]
	protected bool isGray;

	/// <summary>
	/// Each validator gets the current text, the insert index and the candidate character, and
	/// returns the character to use next; Validation creates the list on first access.
	/// </summary>
	protected List<Func<string, int, char, char>> validation;

	[SerializeField]
	protected ExclusiveInfo exclusiveInfo = new ExclusiveInfo();

	[SerializeField]
	protected bool isEnabled = true;

	/// <summary>
	/// UpdateView uses this as the group's effect color while isGray is set, and white otherwise.
	/// </summary>
	[SerializeField]
	protected Color disabledEffectColor = new Color(0.7f, 0.7f, 0.7f, 1f);


	public List<Func<string, int, char, char>> Validation {
		get {
			if (validation == null) {
				validation = new List<Func<string, int, char, char>>();
			}
			return validation;
		}
	}

	public bool IsEnabled {
		get { return isEnabled; }
		set {
			// The equality guard skips UpdateView when the same value is assigned again.
			if (isEnabled == value) {return;}
			isEnabled = value;
			UpdateView();
		}
	}

	public bool IsGray {
		get { return isGray; }
		set {
			if (isGray == value) {return;}
			isGray = value;
			UpdateView();
		}
	}

	public GraphicColorGroup CachedGraphicColorGroup {
		get { return graphicColorGroup; }
	}


	#region Override Method

	protected override void Awake() {
		if (graphicColorGroup == null) {
			graphicColorGroup = GetComponent<GraphicColorGroup>();
		}

		// These inspector settings are forced before base.Awake so they apply from the first
		// frame.
		this.transition = Selectable.Transition.None;
		this.customCaretColor = false;
		this.shouldHideMobileInput = false;
		this.selectionColor = DefaultSelectionColor;

		if (this.textComponent != null) {
			this.textComponent.supportRichText = false;
		}
		
		// Hooks the validator chain into InputField's per-character callback.
		this.onValidateInput += ValidateInput;

		base.Awake();
	}

	/// <summary>
	/// Shared buffer that ValidateAndUpdateText empties after each use, so it starts empty on every
	/// call.
	/// </summary>
	private readonly System.Text.StringBuilder sb = new System.Text.StringBuilder();

	protected override void Start() {

		// Persistent onEndEdit listeners taking a string are switched off and added again after
		// ValidateAndUpdateText, so they run after the text has been cleaned.
		int count = this.onEndEdit.GetPersistentEventCount();

		var con = new UnityAction<string>[count];

		for (int i = 0; i < count; i++) {
			var target		= this.onEndEdit.GetPersistentTarget(i);
			var methodName	= this.onEndEdit.GetPersistentMethodName(i);

			// GetValidMethodInfo returns null when no method takes a string; such a listener is
			// left on as it is.
			var info		= UnityEvent.GetValidMethodInfo(target, methodName, new Type[] { typeof(string) });
			if (info == null) { continue; }
			// The closure captures this iteration's target and method and calls them through
			// reflection.
			var action		= new UnityAction<string>((t) => info.Invoke(target, new object[] { t }));

			// Skipped indices stay null, so the second loop re-adds only the rerouted listeners,
			// in their original order.
			con[i] = action;

			this.onEndEdit.SetPersistentListenerState(i, UnityEventCallState.Off);
		}
		this.onEndEdit.AddListener(ValidateAndUpdateText);

		for (int i = 0; i < count; i++) {
			if (con[i] != null) { this.onEndEdit.AddListener(con[i]); }
		}

		base.Start();
	}


	protected override void OnEnable() {
		UpdateView();
		base.OnEnable();
	}

	public override void OnSelect(BaseEventData eventData) {
		base.OnSelect(eventData);
	
		if (inputTransition != null) {
			inputTransition.OnFocus();
		}
	}

	public override void OnDeselect(BaseEventData eventData) {
		base.OnDeselect(eventData);
		if (inputTransition != null) {
			inputTransition.OnDeselect();
		}
	}

	
	public override void OnPointerClick(PointerEventData eventData) {

		// A click is dropped entirely when the lock fails, so the field is not activated.
		if (!exclusiveInfo.Lock()) {return;}

		base.OnPointerClick(eventData);
	}


	#endregion

	protected virtual void UpdateView() {
		if (graphicColorGroup != null) {
			// Gray uses disabledEffectColor and otherwise white; IsApplyMe is true only when the
			// group's own object has a Graphic.
			graphicColorGroup.EffectColor = (isGray)? disabledEffectColor : Color.white;
			graphicColorGroup.IsApplyMe = (graphicColorGroup.GetComponent<Graphic>() != null);
		}
		
		// A disabled field becomes both read-only and non-interactable.
		this.readOnly = !isEnabled;
		this.interactable = isEnabled;
	}

	protected virtual char ValidateInput(string text, int charIndex, char addedChar) {
		
		if (Validation != null && Validation.Count > 0) {
			for (int i = 0; i < Validation.Count; i++) {
				// Each validator sees the character returned by the one before it, e.g. if the
				// first maps 'a' to 'A', the second receives 'A'.
				addedChar = Validation[i].SafeInvoke(text, charIndex, addedChar);
			}
		}

		// Returning char 0 makes InputField drop the character, so any surrogate half, such as
		// part of an emoji, is rejected.
		return (char.IsSurrogate(addedChar)) ? (char)0 : addedChar;		
	}

	protected virtual void ValidateAndUpdateText(string text) {
		
		// Requests glyphs for the whole text first, so GetCharacterInfo below can find them in a
		// dynamic font.
		this.textComponent.font.RequestCharactersInTexture(text, this.textComponent.fontSize, this.textComponent.fontStyle);
		for (int i = 0; i < text.Length; i++) {

			if (char.IsSurrogate(text[i])) { continue; }

			// Control characters such as newlines are kept without a glyph check.
			if (char.IsControl(text[i])) {
				sb.Append(text[i]);
				continue;
			}

			CharacterInfo characterInfo;

			// A character is kept only if the font returns info for it at this size and style and
			// its advance is above zero.
			if (this.textComponent.font.GetCharacterInfo(text[i], out characterInfo, this.textComponent.fontSize, this.textComponent.fontStyle) && (0 < characterInfo.advance)) {
				sb.Append(text[i]);
			}
		}

		// Trim strips leading and trailing whitespace, e.g. "  ab\n" becomes "ab"; the buffer is
		// then cleared for the next call.
		this.text = sb.ToString().Trim();
		sb.Length = 0;
	}
}
}
