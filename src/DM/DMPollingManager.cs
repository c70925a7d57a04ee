/*
 * Drives periodic polling from the Unity frame loop. The first static access creates the single
 * manager on a GameObject kept across scene loads, Initialize registers the guild chat and
 * notification pollers, and each Update polls every poller that is due, except in the test
 * environment. Calling Initialize again without Reset adds duplicate pollers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Product.DM
{
	public class DMPollingManager : MonoBehaviour {

		private static DMPollingManager _instance;
		private static DMPollingManager instance {
			get {
				if (_instance == null) {
					var go = new GameObject("DMPollingManager");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<DMPollingManager>();
				}

				return _instance;
			}
		}
		
		private readonly List<DMPoller> pollers = new List<DMPoller> ();
		
		public static void Initialize () {
			instance.pollers.Add (GuildChatDM.CreatePoller ());
			instance.pollers.Add (new NotificationPoller ());
		}

		public static void Reset () {
			instance.pollers.Clear ();
		}

		private void Update () {
			if(AppConfig.Env == AppConfig.EnvEnum.test){
				return;
			}
			pollers.Where (p => p.ShouldPoll).ForEach (p => p.Poll ());
		}
	}

	public abstract class DMPoller {
		public long LastPollAt { get; private set; }

		public abstract int PollingInterval { get; }

		public bool ShouldPoll {
			get {
				// LastPollAt starts at 0. For example, a last poll at 100 with an interval of 5 is
				// due once Clock.Now reaches 105.
				return LastPollAt + PollingInterval <= Clock.Now ();
			}
		}

		/// <summary>
		/// Overrides must call this base method, or LastPollAt never advances and the poller runs
		/// every frame.
		/// </summary>
		public virtual void Poll () {
			LastPollAt = Clock.Now ();
		}
	}
}
