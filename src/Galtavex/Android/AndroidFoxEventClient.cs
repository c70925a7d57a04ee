/*
 * Builds the Java-side FoxEvent for the Android SDK from a C# FoxEvent, copying its fields and
 * then its event info and extra params. FoxTrackPluginAndroid.trackEvent hands
 * getFoxEventJavaObject to the SDK.
 */
using UnityEngine;


namespace Galtavex.Android {
	public class AndroidFoxEventClient {

		private AndroidJavaObject foxEvent;

		public AndroidFoxEventClient(FoxEvent e) {
			// A positive ltvPointId uses the two-argument constructor and zero uses the name-only
			// one. A negative id, or a null or empty name, leaves foxEvent null and skips every
			// setter, so getFoxEventJavaObject then returns null.
			if (0 < e.ltvPointId && e.eventName != null && 0 < e.eventName.Length) {
				foxEvent = new AndroidJavaObject ("co.cyberz.fox.service.FoxEvent", e.eventName, e.ltvPointId);
			} else if (e.ltvPointId == 0 && e.eventName != null && 0 < e.eventName.Length) {
				foxEvent = new AndroidJavaObject ("co.cyberz.fox.service.FoxEvent", e.eventName);
			} else {
				return;
			}

			createFoxEvent (e);
		}

		public AndroidJavaObject getFoxEventJavaObject() {
			return this.foxEvent;
		}

		private void createFoxEvent(FoxEvent e) {
			// Non-positive price, value and quantity are all sent as 0; writing 0d keeps price a
			// double on the Java side.
			if (0 < e.price) {
				foxEvent.Set ("price", e.price);
			} else {
				foxEvent.Set ("price", 0d);
			}

			if (e.sku != null) {
				foxEvent.Set ("sku", e.sku);
			}

			if (e.currency != null) {
				foxEvent.Set ("currency", e.currency);
			}

			if (e.buid != null) {
				foxEvent.Set ("buid", e.buid);
			}

			if (0 < e.value) {
				foxEvent.Set ("value", e.value);
			} else {
				foxEvent.Set ("value", 0);
			}

			if (e.orderId != null) {
				foxEvent.Set ("orderId", e.orderId);
			}

			if (e.itemName != null) {
				foxEvent.Set ("itemName", e.itemName);
			}

			if (0 < e.quantity) {
				foxEvent.Set ("quantity", e.quantity);
			} else {
				foxEvent.Set ("quantity", 0);
			}

			this.addEventInfo (e);
			this.addParams (e);
		}



		private void addEventInfo(FoxEvent e) {
			if (e.eventInfo != null && 0 < e.eventInfo.Length) {
				// eventInfo is passed to the org.json.JSONObject constructor, so it is parsed as
				// JSON text.
				AndroidJavaObject eventInfoObj = new AndroidJavaObject ("org.json.JSONObject", e.eventInfo);
				foxEvent.Set<AndroidJavaObject> ("eventInfo", eventInfoObj);
			}
		}

		private void addParams(FoxEvent e) {
			System.Collections.Generic.Dictionary<string, string> extra = e.getParams ();
			if (extra == null) {
				return;
			}

			foreach (string key in extra.Keys) {
				foxEvent.Call<AndroidJavaObject> ("addExtraInfo", key, extra[key]);
			}
		}

	}
}
