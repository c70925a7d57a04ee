/*
 * Builds the Android SDK's FoxTrackOption from a C# FoxTrackOption, adding buid and the redirect
 * URL only when they are non-empty and opting out when optout is set.
 */
using Galtavex.Common;
using UnityEngine;

namespace Galtavex.Android {
	
	internal class AndroidTrackOptionClient {

		private AndroidJavaObject option;

		public AndroidTrackOptionClient (FoxTrackOption tOption)
		{
			option = new AndroidJavaObject ("co.cyberz.fox.FoxTrackOption");

			if (!isEmpty (tOption.buid)) {
				addBuid (tOption.buid);
			}

			if (!isEmpty (tOption.redirectURL)) {
				addRedirectUrl (tOption.redirectURL);
			}

			if (tOption.optout) {
				doOptOut ();
			}

			if (tOption != null) {
				// The option itself is the listener: FoxTrackOption implements IFoxTrackListener,
				// and TrackingStateListener forwards the SDK's onComplete to LoadTrackComplete,
				// which raises onTrackComplete.
				setTrackingStateListener (tOption);
			}
		}

		public AndroidJavaObject getAndroidTrackOptionClient() {
			return option;
		}

		private bool isEmpty(string str) {
			if (str != null && 0 < str.Length) {
				return false;
			}
			return true;
		}


		private void addRedirectUrl(string redirectUrl) {
			option.Call<AndroidJavaObject>("addRedirectUrl", redirectUrl);
		}

		private void addBuid(string buid) {
			option.Call<AndroidJavaObject>("addBuid", buid);
		}

		private void doOptOut() {
			option.Call<AndroidJavaObject>("addOptOut", true);
		}

		private void setTrackingStateListener(IFoxTrackListener listener) {
			option.Call<AndroidJavaObject>("setTrackingStateListener", new TrackingStateListener(listener));
		}
	}

	/// <summary>
	/// AndroidJavaProxy routes calls on the Java interface named in the base constructor to C#
	/// methods with the same name, so onComplete must keep that name.
	/// </summary>
	class TrackingStateListener : AndroidJavaProxy {
		
		private IFoxTrackListener listener;

		internal TrackingStateListener(IFoxTrackListener listener) : base("co.cyberz.fox.FoxTrackOption$TrackingStateListener") {
			this.listener = listener;
		}

		void onComplete() {
			listener.LoadTrackComplete();
		}


	}

}
