/*
 * Fills one voice list cell from a DormitoryVoiceInfo and binds its click callback. A tap passes
 * that stored info back to the callback.
 */
using System;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;

namespace Product.View.Parts
{
	public class DormitoryVoiceParts : MonoBehaviour
	{
		[SerializeField]
		private BasicButton voiceButton;

		[SerializeField]
		private BasicText voiceName;

		[SerializeField]
		private BasicText serifText;

		[SerializeField]
		private GameObject voiceIcon;

		[SerializeField]
		private GameObject lockIcon;

		private DormitoryVoiceInfo serifInfo;

		private RectTransform cachedRectTransform;

		private Action<DormitoryVoiceInfo> onClick;

		// The editor wired the voice button to OnClick.
		private void Awake() { voiceButton.ClickHandler.AddListener(OnClick); }

		public RectTransform CachedRectTransform => cachedRectTransform ?? (cachedRectTransform = base.transform as RectTransform);

		public void ResetView(DormitoryVoiceInfo info, Action<DormitoryVoiceInfo> onClick)
		{
			serifInfo = info;
			voiceName.text = info.Name;
			serifText.text = info.Serif;
			// IsLock drives four views together: the lock icon on, the voice icon off, the button
			// disabled and the button gray.
			lockIcon.SetActive(info.IsLock);
			voiceIcon.SetActive(!info.IsLock);
			voiceButton.IsEnabled = !info.IsLock;
			voiceButton.IsGray = info.IsLock;
			// A reused cell replaces any earlier callback here.
			this.onClick = onClick;
		}

		public void OnClick()
		{
			onClick.SafeInvoke(serifInfo);
		}
	}
}
