using UnityEngine;


namespace Galtavex.Android {
	/// <summary>
	/// Fox plugin for Unity Android environments
	/// </summary>
	/// <note>
	/// This class cannot be used for activating Fox Unity plugin.
	/// Please use FoxTrackPlugin for activation on Android/iOS multi-platform.
	/// </note>
	public class FoxTrackPluginAndroid {
		/// <summary>
		/// Gets the AndroidJavaObject of Fox Android Java SDK
		/// </summary>
		private static AndroidJavaObject foxTrack = new AndroidJavaObject ("co.cyberz.fox.support.unity.Fox");

		/// <summary>
		/// Activate the Fox SDK
		/// </summary>
		/// <param name="config">Configuration of the Fox SDK</param>
		public static void activate(FoxConfig config) {
			// A new config client is built for every call, so each activate rebuilds and reapplies
			// the Java config.
			new AndroidFoxConfigClient(config).activate();
		}

		/// <summary>
		/// Track the install
		/// </summary>
		public static void trackInstall() {
			foxTrack.CallStatic ("trackInstall");
		}

		/// <summary>
		/// Track the install
		/// </summary>
		/// <param name="option">Option.</param>
		public static void trackInstall(FoxTrackOption option) {
			AndroidJavaObject fOption = new AndroidTrackOptionClient (option).getAndroidTrackOptionClient ();
			foxTrack.CallStatic ("trackInstall", fOption);
		}

		/// <summary>
		/// Track the session
		/// </summary>
		public static void trackSession() {
			foxTrack.CallStatic ("trackSession");
		}

		/// <summary>
		/// Track the event
		/// </summary>
		/// <param name="e">Fox event</param>
		public static void trackEvent(FoxEvent e) {
			AndroidFoxEventClient foxEvent = new AndroidFoxEventClient (e);
			// When the event client rejected the event, a null Java object is what gets passed
			// here.
			foxTrack.CallStatic ("trackEvent", foxEvent.getFoxEventJavaObject());
		}

		/// <summary>
		/// Track the event by browser.
		/// </summary>
		/// <param name="url">URL.</param>
		public static void trackEventByBrowser(string url) {
			foxTrack.CallStatic ("trackEventByBrowser", url);
		}

		/// <summary>
		/// Checks whether conversion is completed or not
		/// </summary>
		/// <returns><c>true</c>, if conversion completed was ised, <c>false</c> otherwise.</returns>
		public static bool isConversionCompleted() {
			return foxTrack.CallStatic <bool> ("isConversionCompleted");
		}

		/// <summary>
		/// Set user custom json data
		/// </summary>
		/// <param name="userInfo">User info.</param>
		public static void setUserInfo(string userInfo) {
			// Null or empty user info is ignored without a call; non-JSON text makes the
			// JSONObject constructor throw.
			if (userInfo != null && 0 < userInfo.Length) {
				AndroidJavaObject uInfo = new AndroidJavaObject ("org.json.JSONObject", userInfo);
				foxTrack.CallStatic ("setUserInfo", uInfo);
			}
		}

		/// <summary>
		/// Get user custom json data
		/// </summary>
		/// <returns>The user info.</returns>
		public static string getUserInfo() {
			AndroidJavaObject info = foxTrack.CallStatic <AndroidJavaObject> ("getUserInfo");
			// Throws if the SDK returns no user info object.
			return info.Call <string> ("toString");
		}

		/// <summary>
		/// Gets device xuniq identifier
		/// </summary>
		/// <returns>The xuniq identifier.</returns>
		public static string getXuniqId() {
			AndroidFoxIdsClient fi = new AndroidFoxIdsClient ();
			string id = fi.getXuniq ();
			return id;
		}
	}
}
