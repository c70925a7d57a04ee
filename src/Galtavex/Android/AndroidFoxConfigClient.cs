using UnityEngine;

namespace Galtavex.Android {
	/// <summary>
	/// Androidfox: SDK config client
	/// </summary>
	public class AndroidFoxConfigClient {
		
		private AndroidJavaObject currentActivity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");

		private AndroidJavaObject foxConfig;

		/// <summary>
		/// Initializes a new instance of the <see cref="AndroidFoxConfigClient"/> class.
		/// </summary>
		/// <param name="config">Config.</param>
		public AndroidFoxConfigClient(FoxConfig config) {
			
			// With a non-positive ID or a null key or salt no Java config is built, and activate
			// later does nothing.
			if (0 < config.androidAppId && config.androidAppKey != null && config.androidAppSalt != null) {
				foxConfig = new AndroidJavaObject ("co.cyberz.fox.FoxConfig", currentActivity, config.androidAppId, config.androidAppKey, config.androidAppSalt);
				// Options are set on the Java config after construction and before activate is
				// called.
				createFoxConfig (config);
			}
		}

		/// <summary>
		/// Activate this instance.
		/// </summary>
		public void activate () {
			if (foxConfig != null) {
				foxConfig.Call ("activate");
			}
		}

		/// <summary>
		/// Creates the configuration.
		/// </summary>
		/// <param name="config">Config.</param>
		private void createFoxConfig(FoxConfig config) {
			// Optional URLs are set only when given, so the Java side keeps its own values
			// otherwise.
			if (config.serverUrl != null) {
				foxConfig.Set ("serverUrl", config.serverUrl);
			}

			if (config.analyticsServerUrl != null) {
				foxConfig.Set ("aServerUrl", config.analyticsServerUrl);
			}

			// Always written, so an unset isDebug explicitly sends false.
			foxConfig.Set ("isDebug", config.isDebug);

		}
	}
}
