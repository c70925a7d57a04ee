/*
 * Collects a user ID and a device link code, both limited to digits, and hands them to a
 * caller-supplied action when the link button is pressed. The back button returns to the previous
 * screen. Initialize must run before a link press, because it builds the stored action and
 * installs the digit filter on both inputs.
 */
using UnityEngine;
using System;
using Product.UI;
using Product.UI.Component;
using Product.DM;

namespace Product.View.Parts
{
	public class DeviceLinkParts : MonoBehaviour
	{
		[SerializeField]
		private BasicInput deviceLinkCodeInput;
		[SerializeField]
		private BasicInput userIdInput;
		[SerializeField]
		private BasicButton linkDeviceButton, backButton;
		private Action onLinkDevice;

		// The editor wired the link button to OnClickLinkDevice and the back button to OnClickBack.
		void Awake() { linkDeviceButton.ClickHandler.AddListener(OnClickLinkDevice); backButton.ClickHandler.AddListener(OnClickBack); }

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize(Action<string, string> onLinkDevice)
		{
			// The lambda reads both input texts when the button is pressed, not when Initialize
			// runs. The user ID is passed first and the code second.
			this.onLinkDevice = () => onLinkDevice.SafeInvoke(this.userIdInput.text, deviceLinkCodeInput.text);
			
			var inputValidation1 = this.deviceLinkCodeInput.Validation;
			// Clearing first keeps repeated Initialize calls from stacking the same validator.
			inputValidation1.Clear();
			inputValidation1.Add(ValidateInput);

			var inputValidation2 = this.userIdInput.Validation;
			inputValidation2.Clear();
			inputValidation2.Add(ValidateInput);
		}


		/// <summary>
		/// デバイスを連携する押し時
		/// </summary>
		public void OnClickLinkDevice()
		{
			this.onLinkDevice.SafeInvoke();
		}


		/// <summary>
		/// 入力チェック
		/// </summary>
		private char ValidateInput(string text, int charIndex, char addedChar)
		{
			// Digits pass through unchanged and any other character comes back as '\0'. For
			// example, '7' returns '7' and 'a' returns '\0'.
			return ('0' <= addedChar && addedChar <= '9') ? addedChar : '\0';
		}


		/// <summary>
		/// 戻る
		/// </summary>
		public void OnClickBack()
		{
			ScreenManager.BackScreen();
		}
	}
}
