/*
 * Grows a multi-line BasicInput inside a ScrollRect to fit its text. Awake anchors the input to
 * the top edge and stretches the text and placeholder within the padding. Each value change or end
 * of edit then schedules Resize for the end of the frame. Resize sets the input height to the
 * larger of the scroll view height and the text's preferred height plus padding and one font size.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Product.UI.Component {
public class ResizableInputMod : UIBehaviour {

	static readonly WaitForEndOfFrame CachedWaitForEndOfFrame = new WaitForEndOfFrame();

	[SerializeField]
    protected ScrollRect scrollRect;

	[SerializeField]
	protected BasicInput input;

	RectTransform cachedInputRectTransform;
	RectTransform cachedScrollRectRectTransform;

	[SerializeField]
	protected RectOffset pad = new RectOffset();


	protected override void Awake() {
		base.Awake();

		cachedInputRectTransform = input.transform as RectTransform;
		cachedScrollRectRectTransform = scrollRect.transform as RectTransform;

		// Top-stretch anchors with a top pivot make height changes grow downward, and a zero width
		// delta matches the parent's width.
		cachedInputRectTransform.anchorMin = new Vector2(0.0f, 1f);
		cachedInputRectTransform.anchorMax = new Vector2(1f, 1f);
		cachedInputRectTransform.pivot = new Vector2(0.5f, 1f);

		input.lineType = InputField.LineType.MultiLineNewline;
		input.onValueChanged.AddListener(OnChangeInputText);
		input.onEndEdit.AddListener(OnChangeInputText);

		input.textComponent.rectTransform.anchorMin = new Vector2(0, 0);
		input.textComponent.rectTransform.anchorMax = new Vector2(1, 1);
		input.textComponent.rectTransform.offsetMin = new Vector2(pad.left, pad.bottom);
		input.textComponent.rectTransform.offsetMax = new Vector2(-pad.right, -pad.top);
		// Overflow lets the text lay out past its rect, so the measured height covers every line.
		input.textComponent.verticalOverflow = VerticalWrapMode.Overflow;

		if (input.placeholder != null) {
			input.placeholder.rectTransform.anchorMin = new Vector2(0, 0);
			input.placeholder.rectTransform.anchorMax = new Vector2(1, 1);
			input.placeholder.rectTransform.offsetMin = new Vector2(pad.left, pad.bottom);
			input.placeholder.rectTransform.offsetMax = new Vector2(-pad.right, -pad.top);
		}

		// An empty field is sized immediately; other text waits for a change event.
		if (string.IsNullOrEmpty(input.text)) {
			Resize();
		}
	}

	void OnChangeInputText(string rawText) {
		// Waiting for the end of the frame lets the text component rebuild with the new text
		// first; each change starts its own coroutine.
		StartCoroutine(WaitNextFrame(Resize));
	}

	void Resize() {

		var pixelsPerUnit 	= input.textComponent.pixelsPerUnit;
		var cachedTextArea	= input.textComponent.GetPixelAdjustedRect().size;
		// A zero height with the current width measures wrapped text at that width without a
		// height limit.
		var s 				= input.textComponent.GetGenerationSettings(new Vector2(cachedTextArea.x, 0));

		// Example: scroll height 300 and a preferred height of 400 at pixelsPerUnit 1, with
		// padding 10 + 10 and font size 20, gives 440.
		float height = Mathf.Max(
			cachedScrollRectRectTransform.rect.height,
			input.textComponent.cachedTextGeneratorForLayout.GetPreferredHeight(input.text, s) / pixelsPerUnit
			+ pad.top
			+ pad.bottom
			+ input.textComponent.fontSize
		);

		cachedInputRectTransform.sizeDelta = new Vector2(0f, height);
		input.ForceLabelUpdate();
	}

	IEnumerator WaitNextFrame(System.Action callback) {
		yield return CachedWaitForEndOfFrame;
		callback.SafeInvoke();
	}
}
}
