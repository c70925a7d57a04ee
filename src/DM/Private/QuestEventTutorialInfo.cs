/*
 * Serializable pair of event kind and event id with a presence flag, the same two fields that
 * QuestReadEventTutorialRequest sends.
 */
using System;
using UnityEngine;

namespace Product.DM.Private
{
	[Serializable]
	public class QuestEventTutorialInfo : ApiParamBase
	{
		[SerializeField] private EventKind event_kind;
		[SerializeField] private int event_id;

		public QuestEventTutorialInfo(EventKind event_kind, int event_id)
		{
			// Set true so the record reads as present.
			n = true;
			this.event_kind = event_kind;
			this.event_id = event_id;
		}

		#region Properties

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
