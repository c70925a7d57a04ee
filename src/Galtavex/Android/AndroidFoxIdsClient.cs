using UnityEngine;

namespace Galtavex.Android {
	
	/// <summary>
	/// Androidfox: Device ID manager/client
	/// </summary>
	public class AndroidFoxIdsClient {
		
		/// <summary>
		/// Static fields are built when the class is first used, so the first getXuniq call also
		/// pays the JNI lookup.
		/// </summary>
		private static AndroidJavaObject currentActivity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");

		private static AndroidJavaObject foxIds = new AndroidJavaObject ("co.cyberz.fox.extra.Ids");

		/// <summary>
		/// Key for retrieving / reading Xuniq ID
		/// </summary>
		private const string KEY_XUNIQ = "xuniq";

		/// <summary>
		/// Gets Xuniq ID (the SDK's own device ID)
		/// </summary>
		/// <returns></returns>
		/// <example>
		/// C#
		///<code>
		/// AndroidFoxIdsClient fi = new AndroidFoxIdsClient();
		/// Debug.Log (fi.getXuniq());
		/// </code>
		/// </example>
		public string getXuniq() {
			// The id is looked up through Ids.get with the current activity and the "xuniq" key.
			return foxIds.CallStatic<string> ("get", currentActivity, KEY_XUNIQ);
		}
	}
}
