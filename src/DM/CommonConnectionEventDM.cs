/*
 * Forwards connection errors to the handler given to Setup: callers invoke ConnectionErrorEvent,
 * which the static constructor points at InvokeEvent, and InvokeEvent removes the guild chat
 * receive handlers before calling that handler.
 */
using System;

namespace Product.DM
{
	public static class CommonConnectionEventDM
	{
		static CommonConnectionEventDM()
		{
			ConnectionErrorEvent = InvokeEvent;
		}

		public static Action<ConnectError, string> ConnectionErrorEvent { get; private set; }

		public static void Setup(Action<ConnectError, string, bool> connectionErrorEvent)
		{
			CommonConnectionEventDM.connectionErrorEvent = connectionErrorEvent;
		}
		
		private static void InvokeEvent(ConnectError errorType, string option)
		{
			GuildChatDM.RemoveReceiveEvent(GuildChatDM.ReceiveEventType.Chat);
			GuildChatDM.RemoveReceiveEvent(GuildChatDM.ReceiveEventType.Footer);
			// Setup must have run first, since the handler field starts as null; the third
			// argument reports whether SqliteDB is open.
			connectionErrorEvent(errorType, option, Product.DM.Private.SqliteDB.IsOpen());
		}

		private static Action<ConnectError, string, bool> connectionErrorEvent = null;
	}
}
