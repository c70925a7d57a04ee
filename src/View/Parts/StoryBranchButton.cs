/*
 * Shows a pressed look on a branch button while it is held: on pointer down it activates the tap
 * object, hides the untap object and turns the label white. Pointer up, pointer exit and a view
 * refresh all put back the resting look, with the untap object shown and deep black text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Product.UI.Component;

namespace Product.View.Parts
{
	public class StoryBranchButton : BasicButton
	{
		[SerializeField]
		private BasicText buttonText;

		[SerializeField]
		private GameObject onTapObj;
		[SerializeField]
		private GameObject onUntapObj;
        
		public override void OnPointerDown (PointerEventData eventData)
		{
            base.OnPointerDown(eventData);
            onTapObj.SetActive(true);
            onUntapObj.SetActive(false);
            buttonText.ColorType = FontColorType.White;
		}
        
		public override void OnPointerUp (PointerEventData eventData)
		{
            base.OnPointerUp(eventData);
            onTapObj.SetActive(false);
            onUntapObj.SetActive(true);
            buttonText.ColorType = FontColorType.DeepBlack;
		}

		/// <summary>
		/// Dragging off the button restores the resting look even if pointer up never arrives over
		/// it.
		/// </summary>
		public override void OnPointerExit (PointerEventData eventData)
		{
			base.OnPointerExit(eventData);
            onTapObj.SetActive(false);
            onUntapObj.SetActive(true);
            buttonText.ColorType = FontColorType.DeepBlack;
		}

		/// <summary>
		/// After the base refresh, the button is forced back to its resting look so it never starts
		/// out looking pressed.
		/// </summary>
		protected override void UpdateView ()
		{
			base.UpdateView();
			onTapObj.SetActive(false);
			onUntapObj.SetActive(true);
			buttonText.ColorType = FontColorType.DeepBlack;
		}
	}
}
