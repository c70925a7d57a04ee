using Galtavex.Android;
using Galtavex.Common;
using UnityEngine;

namespace Galtavex {
	
	/// <summary>
	/// Fox 
	/// </summary>
	public class Fox {

		/// <summary>
		/// Activate the Fox SDK
		/// </summary>
		/// <param name="config">Configuration of the Fox SDK</param>
		public static void activate(FoxConfig config) {
			// Every call forwards to the Android bridge only on Android; on other platforms these
			// wrappers fall back to the no-op defaults.
			if (Application.platform == RuntimePlatform.Android)
				FoxTrackPluginAndroid.activate(config);

			Debug.Log ("FOX-LIB activate");

		}

		/// <summary>
		/// Track the install
		/// </summary>
		public static void trackInstall() {
			// Same install tracking with no option object, so no buid, redirect URL, opt-out or
			// completion listener is passed.
			if (Application.platform == RuntimePlatform.Android)
				FoxTrackPluginAndroid.trackInstall ();

			Debug.Log ("FOX-LIB onLaunch");

		}

		/// <summary>
		/// Track the install
		/// </summary>
		/// <param name="option">Option.</param>
		public static void trackInstall(FoxTrackOption option) {
			if (Application.platform == RuntimePlatform.Android)
				FoxTrackPluginAndroid.trackInstall (option);
			Debug.Log ("FOX-LIB onLaunch with options");

		}

		/// <summary>
		/// Track the session
		/// </summary>
		public static void trackSession() {
			if (Application.platform == RuntimePlatform.Android)
				FoxTrackPluginAndroid.trackSession ();

			Debug.Log ("FOX-LIB session");
		}

		/// <summary>
		/// Track the event
		/// </summary>
		/// <param name="foxEvent">Fox event.</param>
		public static void trackEvent(FoxEvent foxEvent) {
			// An event whose name is null or empty, or whose ltvPointId is negative, reaches the
			// SDK as a null Java object.
			if (Application.platform == RuntimePlatform.Android)
				FoxTrackPluginAndroid.trackEvent (foxEvent);

			Debug.Log ("FOX-LIB sendEvent");
		}

		/// <summary>
		/// Track the event by browser
		/// </summary>
		/// <param name="url">URL.</param>
		public static void trackEventByBrowser(string url) {
			if (Application.platform == RuntimePlatform.Android)
				FoxTrackPluginAndroid.trackEventByBrowser(url);

			Debug.Log ("FOX-LIB launch external browser");
		}

		/// <summary>
		/// Checks whether conversion is completed or not
		/// </summary>
		/// <returns>The conversion completed.</returns>
		public static bool isConversionCompleted() {
			// Asked of the SDK on every call; nothing is cached on this side.
			return Application.platform == RuntimePlatform.Android ? FoxTrackPluginAndroid.isConversionCompleted () : false;
		}

		/// <summary>
		/// Set user custom json data
		/// </summary>
		/// <param name="userInfo">User info.</param>
		public static void setUserInfo(string userInfo) {
			if (Application.platform == RuntimePlatform.Android)
				FoxTrackPluginAndroid.setUserInfo (userInfo);

			Debug.Log ("FOX-LIB set user info");

		}

		/// <summary>
		/// Get user custom json data
		/// </summary>
		/// <returns>The user info.</returns>
		public static string getUserInfo() {
			Debug.Log ("FOX-LIB get user info");
			// Logs before the call, so the message appears even if the bridge call throws.
			return Application.platform == RuntimePlatform.Android ? FoxTrackPluginAndroid.getUserInfo () : null;
		}

		/// <summary>
		/// Gets device xuniq identifier
		/// </summary>
		/// <returns>The xuniq identifier.</returns>
		public static string getXuniqId() {
			Debug.Log ("FOX-LIB get xuniq id");
			return Application.platform == RuntimePlatform.Android ? FoxTrackPluginAndroid.getXuniqId () : null;
		}

	}

	/// <summary>
	/// Fox Track Configuration.
	/// </summary>
	/// <note>
	/// Due to limitations with Unity's serialization system on a multi-platform environment, some properties are platform-depedent.
	/// </note>
	public class FoxConfig {
		
		/// <summary>
		/// Your iOS application ID
		/// </summary>
		public int iOSAppId;
		
		/// <summary>
		/// Your iOS application KEY
		/// </summary>
		public string iOSAppKey;

		/// <summary>
		/// Your iOS application SALT
		/// </summary>
		public string iOSAppSalt;

		/// <summary>
		/// Enable or disable WebView behaviors processing
		/// </summary>
		public bool iOSWebViewTrackingEnabled;

		/// <summary>
		/// Enable or disable user agent override
		/// </summary>
		/// <note>If you WebView behaviour is malfunctioning, you may want to disable this option</note>
		/// <seealso cref="iOSWebViewTrackingEnabled"/>
		public bool iOSCustomizedUserAgentEnabled;

		/// <summary>
		/// Your Android application ID
		/// </summary>
		public int androidAppId;

		/// <summary>
		/// Your Android application KEY
		/// </summary>
		public string androidAppKey;

		/// <summary>
		/// Your Android application SALT
		/// </summary>
		public string androidAppSalt;

		/// <summary>
		/// [Optional] Set Redirect URL
		/// </summary>
		public string serverUrl;

		/// <summary>
		/// [Optional] Set Analytics URL
		/// </summary>
		public string analyticsServerUrl;

		/// <summary>
		/// [Optional] Set to TRUE for debug logging
		/// </summary>
		public bool isDebug;
	}

	/// <summary>
	/// Fox Event.
	/// </summary>
	public class FoxEvent {
		
		/// <summary>
		/// [Optional][App specific] 
		/// </summary>
		public int ltvPointId;

		/// <summary>
		/// Event price / amount
		/// </summary>
		public double price;

		/// <summary>
		/// Item ID
		/// </summary>
		public string sku;

		/// <summary>
		/// Currency code of the transaction in ISO 4217 (https://en.wikipedia.org/wiki/ISO_4217)
		/// </summary>
		public string currency;

		/// <summary>
		/// [Optional] User ID
		/// </summary>
		public string buid;

		/// <summary>
		/// [Optional] Event name
		/// </summary>
		public string eventName;

		/// <summary>
		/// [Optional]
		/// </summary>
		public int value;

		/// <summary>
		/// [Optional] Transaction ID
		/// </summary>
		public string orderId;

		/// <summary>
		/// [Optional] Item name
		/// </summary>
		public string itemName;

		/// <summary>
		/// [Optional] Item count / amount
		/// </summary>
		public int quantity;

		/// <summary>
		/// [Optional] User custom info
		/// </summary>
		public string eventInfo;

		/// <summary>
		/// Stays null until the first accepted addParam, so getParams returns null for an event
		/// with no parameters.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, string> eventParams;

		/// <summary>
		/// Initializes a new instance of the <see cref="Galtavex.FoxEvent"/> class.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		public FoxEvent(string eventName) {
			this.eventName = eventName;
			// Zero marks "no LTV point"; the Android client then builds the event from its name
			// alone.
			ltvPointId = 0;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Galtavex.FoxEvent"/> class.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		/// <param name="ltvPointId">Ltv point identifier.</param>
		public FoxEvent(string eventName, int ltvPointId) {
			this.eventName = eventName;
			this.ltvPointId = ltvPointId;
		}

		/// <summary>
		/// Builds a purchase event; sku, orderId and quantity are left for the caller to fill in.
		/// </summary>
		public static FoxEvent makePurchase(string eventName, int ltvPointId, double price, string currency) {
			FoxEvent foxEvent = new FoxEvent (eventName, ltvPointId);
			foxEvent.price = price;
			foxEvent.currency = currency;
			return foxEvent;
		}
			


		public FoxEvent addParam(string key, string value) {
			// Pairs with a null or empty key or value are silently dropped and the call still
			// returns this for chaining.
			if (key != null && 0 < key.Length && value != null && 0 < value.Length) {
				if (eventParams == null) {
					eventParams = new System.Collections.Generic.Dictionary<string, string> ();
				}
				// Dictionary.Add throws ArgumentException when the same key is added twice.
				eventParams.Add (key, value);
			}
			return this;
		}

		public System.Collections.Generic.Dictionary<string, string> getParams() {
			return this.eventParams;
		}
	}

	/// <summary>
	/// Fox Track Option.
	/// </summary>
	public class FoxTrackOption : IFoxTrackListener {

		/// <summary>
		/// [Optional] User ID
		/// </summary>
		public string buid;

		/// <summary>
		/// [Optional] Redirect URL
		/// </summary>
		public string redirectURL;

		/// <summary>
		/// [Optional] Opt out of tracking
		/// </summary>
		public bool optout;

		/// <summary>
		/// Raised when the tracking is completed
		/// </summary>
		public event System.EventHandler<System.EventArgs> onTrackComplete = (sender, args) => {};

		/// <summary>
		/// Raised from the Java listener proxy; the empty default handler keeps the event non-null
		/// so no null check is needed.
		/// </summary>
		void IFoxTrackListener.LoadTrackComplete() {
			onTrackComplete (this, System.EventArgs.Empty);
		}
	}

	#pragma warning disable 1591
	/// <summary>
	/// Marker attribute only; the constructor ignores its type argument.
	/// </summary>
	public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
		public MonoPInvokeCallbackAttribute (System.Type type) {}
	}
	#pragma warning restore 1591

}
