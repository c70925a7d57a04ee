/*
 * Request payload for quest/read_event_tutorial, naming one event by kind and id; it needs the
 * access token and, by default, the master version check.
 */
using System;
using Product.DM.Private;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class QuestReadEventTutorialRequest : ApiRequestData
	{
		[SerializeField] private EventKind event_kind;
		[SerializeField] private int event_id;

		public QuestReadEventTutorialRequest(EventKind event_kind, int event_id)
		{
			// JsonUtility writes n along with the other fields, so the server receives the
			// presence flag as true.
			n = true;
			this.event_kind = event_kind;
			this.event_id = event_id;
		}

		#region RequestParam

		public override string Path => "quest/read_event_tutorial";
		public override bool IsRequireAuth => true;

		/// <summary>イベント種別（１：夜姫、２：百物語）</summary>
		public EventKind EventKind
		{
			get => event_kind;
			set => event_kind = value;
		}

		/// <summary>イベントID</summary>
		public int EventId
		{
			get => event_id;
			set => event_id = value;
		}

		#endregion
	}
}
