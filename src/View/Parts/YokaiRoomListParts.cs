/*
 * Shows one yokai cell in a room list. ResetView sets up the character part and shows absence text
 * when the yokai is not present. It also shows a cool-time image and, for a new yokai that is
 * present, a blinking alert badge. A tap passes the character id to the stored callback. The blink
 * tween is finished and destroyed when the object is disabled.
 */
using System;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
	public class YokaiRoomListParts : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
	{
		[SerializeField]
		private CharacterPartParts partParts;

		[SerializeField]
		private GameObject absenceObj;

		[SerializeField]
		private BasicText absenceText;

		[SerializeField]
		private GameObject alertObj;

		[SerializeField]
		private Graphic alertImage;

		[SerializeField]
		private GameObject coolTimeImage;

		private int characerId;

		private RectTransform cachedRectTransform;

		private Action<int> onClickYokai;

		private AbstractGoTween alertTween;

		public RectTransform CachedRectTransform => cachedRectTransform ?? (cachedRectTransform = base.transform as RectTransform);

		private void OnDisable()
		{
			// The tween is completed before it is destroyed, and the field is cleared so a later
			// ResetView starts afresh.
			if (alertTween != null)
			{
				alertTween.CompleteImmediate();
				alertTween.SafeDestroy();
			}
			alertTween = null;
		}

		public void ResetView(DormitoryYokaiInfo info, Action<int> onClickYokai)
		{
			characerId = info.CharacterId;
			this.onClickYokai = onClickYokai;
			partParts.Setup(info);
			absenceObj.SetActive(!info.IsExist);
			if (absenceObj.activeSelf)
			{
				absenceText.text = info.AbsenceText;
			}
			// Example: IsNew true with IsExist false keeps the badge hidden, so no blink tween is
			// made.
			alertObj.gameObject.SetActive(info.IsNew && info.IsExist);
			coolTimeImage.SetActive(info.IsInCoolTime);
			if (alertObj.activeSelf)
			{
				// A new blink tween is created and registered with Go each time the badge is
				// shown.
				alertTween = alertImage.BadgeBlink();
				alertTween.play();
				Go.addTween(alertTween);
			}
		}

		// The editor wired a tap on the cell to OnClick.
		public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { OnClick(); }

		public void OnClick()
		{
			onClickYokai.SafeInvoke(characerId);
		}
	}
}
