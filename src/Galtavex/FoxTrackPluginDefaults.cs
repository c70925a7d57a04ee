namespace Galtavex {
	/// <summary>
	/// Fox plugin for Unity Editor 
	/// </summary>
	/// <note>
	/// This class is to be used in environment where a platform-dependent interface is not available.
	/// Use of this class is optional. To activate the Fox Unity plugin,
	/// please make use of FoxTrackPlugin class instead.
	/// </note>
	public class FoxTrackPluginDefaults  {

		/// <summary>
		/// Every member is a no-op returning false or null, for use where the Android bridge cannot
		/// run.
		/// </summary>
		public static void activate(FoxConfig config) {}

		public static void trackInstall() {}

		public static void trackInstall(FoxTrackOption option) {}

		public static void trackSession() {}

		public static void trackEvent(FoxEvent foxEvent) {}

		public static void trackEventByBrowser(string url) {}

		public static bool isConversionCompleted () {
			return false;
		}

		public static void setUserInfo(string userInfo) {}

		public static string getUserInfo() {
			// Returns null rather than an empty string, so callers must handle null.
			return null;
		}

		public static string getXuniqId() {
			return null;
		}
	}
}
