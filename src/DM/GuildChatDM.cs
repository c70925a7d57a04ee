/*
 * Keeps the guild chat cache current and tells registered screens about new messages. The static
 * GuildChatDM holds one receive callback for each ReceiveEventType and one shared GuildChatPoller.
 * Registering or removing a callback changes the poller's interval, and each poll fetches messages
 * newer than the last received id. Fetch and send responses both go through
 * UpdateCacheAndNotification, which stores the messages in DataStore and passes each callback the
 * messages newer than a given id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
	/// <summary>
	/// ギルドチャットポーラー
	/// </summary>
	public class GuildChatPoller : DMPoller
	{
		private int interval;
		public GuildChatPoller()
		{
			// A poller starts at the footer interval until AddReceiveEvent changes it.
			SetInterval(AppParameter.FooterChatPollingInterval);
		}

		public override int PollingInterval
		{
			get { return interval; }
		}

		public void SetInterval(int interval)
		{
			this.interval = interval;
		}

		public override void Poll()
		{
			// After the base poll, this fetches for every registered callback. With no callbacks
			// registered, no request is made.
			base.Poll();
			GuildChatDM.Fetch();
		}
	}

	/// <summary>
	/// ギルドチャットDM
	/// </summary>
	public static class GuildChatDM
	{
		public enum ReceiveEventType
		{
			Footer,
			Chat,
		}

		/// <summary>
		/// Holds at most one callback per type. Registering the same type again replaces the
		/// previous callback.
		/// </summary>
		private static readonly Dictionary<ReceiveEventType, Action<List<ChatVO>>> OnReceiveChatEvents = new Dictionary<ReceiveEventType, Action<List<ChatVO>>>();

		/// <summary>
		/// 新着チャットがあるかどうか
		/// </summary>
		public static bool IsNewChat
		{
			get
			{
				var messages = DataStore.Instance.ChatData.Messages[ChatRoomType.Guild];
				// Index 0 is treated as the newest message. For example, with ReadChatId 40 and a
				// newest id of 45 this returns true. An empty room returns false.
				return 0 < messages.Count && DataStore.Instance.ChatData.ReadChatId < messages[0].Id;
			}
		}

		/// <summary>
		/// Stays null until CreatePoller runs. AddReceiveEvent and RemoveReceiveEvent dereference
		/// it, so CreatePoller must be called first.
		/// </summary>
		private static GuildChatPoller poller = null;
		/// <summary>
		/// ギルドチャットポーラー生成
		/// </summary>
		/// <returns>ギルドチャットポーラー</returns>
		public static DMPoller CreatePoller()
		{
			poller = new GuildChatPoller();
			return poller;
		}

		/// <summary>
		/// 受信時のイベントを追加
		/// </summary>
		/// <param name="type">受信起動タイプ</param>
		/// <param name="e">イベント</param>
		public static void AddReceiveEvent(ReceiveEventType type, Action<List<ChatVO>> e)
		{
			if (OnReceiveChatEvents.ContainsKey(type))
			{
				OnReceiveChatEvents[type] = e;
			}
			else
			{
				OnReceiveChatEvents.Add(type, e);
			}
			// The most recent registration decides the interval: Chat polls at the guild chat rate
			// and Footer at the footer rate.
			poller.SetInterval(type == ReceiveEventType.Footer ? AppParameter.FooterChatPollingInterval : AppParameter.GuildChatPollingInterval);
			// Only the new callback is fetched for, and with receiveAll it gets every cached
			// message, not just the unseen ones.
			Fetch(new Action<List<ChatVO>>[] { e }, true);
		}

		/// <summary>
		/// 受信時のイベントを解除
		/// </summary>
		/// <param name="type">受信起動タイプ</param>
		public static void RemoveReceiveEvent(ReceiveEventType type)
		{
			if (!OnReceiveChatEvents.ContainsKey(type))
			{
				return;
			}
			// Removing either type resets the interval to the footer rate.
			poller.SetInterval(AppParameter.FooterChatPollingInterval);
			OnReceiveChatEvents.Remove(type);
		}

		/// <summary>
		/// 定期実行に向けてのポーリング
		/// </summary>
		public static void Fetch()
		{
			Fetch(OnReceiveChatEvents.Values, false);
		}

		/// <summary>
		/// チャット履歴更新
		/// </summary>
		public static void Fetch(IEnumerable<Action<List<ChatVO>>> onReceiveCallbacks, bool receiveAll)
		{
			// With no callbacks there is nobody to notify, so no request is sent.
			if (onReceiveCallbacks.Count() <= 0)
			{
				return;
			}

			var request = new ChatFetchRequest(ChatRoomType.Guild, DataStore.Instance.ChatData.LastReceivedChatId[ChatRoomType.Guild]);
			ProductServerConnection.ApiCall<ChatFetchRequest, ChatFetchResponse>(request,
				(res) =>
				{
					// The id is read before the cache update, so only messages above it count as
					// new. For example, last id 100 with 101 and 102 returned delivers those two.
					// receiveAll uses 0, which delivers every cached message.
					UpdateCacheAndNotification(res.ChatMessages, receiveAll ? 0 : DataStore.Instance.ChatData.LastReceivedChatId[ChatRoomType.Guild], onReceiveCallbacks);
				});
		}

		/// <summary>
		/// メッセージ送信
		/// </summary>
		/// <param name="chat">メッセージ内容</param>
		/// <param name="callback">メッセージ送信完了時の処理</param>
		/// <param name="onNgWordErrorCallback">NGワードが含まれていたエラー時の処理</param>
		/// <param name="notJoinGuildCallback">ギルド所属していないときの処理</param>
		public static void Send(string chat, Action callback, Action<UserInputType> onNgWordErrorCallback, Action notJoinGuildCallback)
		{
			UserInputType inputType = UserInputType.None;

			if (!NgWordDM.Validate(chat))
			{
				// A failed NG-word check sets the GuildChat flag, and the message is not sent.
				inputType |= UserInputType.GuildChat;
			}

			if (inputType != UserInputType.None)
			{
				onNgWordErrorCallback.SafeInvoke(inputType);
				return;
			}

			// A text message carries StampType.None and stamp id 0.
			var request = new ChatSendRequest(ChatRoomType.Guild, DataStore.Instance.ChatData.LastReceivedChatId[ChatRoomType.Guild], chat, StampType.None, 0);
			Send(request, callback, notJoinGuildCallback);
		}

		/// <summary>
		/// スタンプ送信
		/// </summary>
		/// <param name="stampType">スタンプ種別</param>
		/// <param name="stampId">スタンプID</param>
		/// <param name="callback">スタンプ送信終了時の処理</param>
		/// <param name="notJoinGuildCallback">ギルド所属していないときの処理</param>
		public static void Send(StampType stampType, int stampId, Action callback, Action notJoinGuildCallback)
		{
			// A stamp message carries null text.
			var request = new ChatSendRequest(ChatRoomType.Guild, DataStore.Instance.ChatData.LastReceivedChatId[ChatRoomType.Guild], null, stampType, stampId);
			Send(request, callback, notJoinGuildCallback);
		}

		private static void Send(ChatSendRequest chatRequest, Action callback, Action notJoinGuildCallback)
		{
			ProductServerConnection.ApiCall<ChatSendRequest, ChatSendResponse>(chatRequest,
				(res) =>
				{
					// The response also returns messages. Every registered callback gets those
					// newer than the last received id, not only the sender's screen.
					UpdateCacheAndNotification(res.ChatMessages, DataStore.Instance.ChatData.LastReceivedChatId[ChatRoomType.Guild], OnReceiveChatEvents.Values);
					callback.SafeInvoke();
				},
				new Dictionary<ApplicationError, Action<ChatSendResponse>>()
				{
					{ApplicationError.GuildNotFound, (res) =>
						{
							// GuildNotFound means the user is no longer in a guild, so the guild
							// data is cleared before the caller is told.
							DataStore.Instance.GuildData.Update(null, null);
							notJoinGuildCallback.SafeInvoke();
						}
					},
				});
		}

		private static void UpdateCacheAndNotification(ChatMessage[] chatMessages, long fromId, IEnumerable<Action<List<ChatVO>>> onReceiveCallbacks)
		{
			DataStore.Instance.ChatData.Update(ChatRoomType.Guild, chatMessages);
			var messages = DataStore.Instance.ChatData.Messages[ChatRoomType.Guild];
			var newChats = messages.Where(m => fromId < m.Id).Select(m => new ChatVO(m)).ToList();
			// The cached list is newest-first, so reversing hands callbacks the new messages
			// oldest-first.
			newChats.Reverse();
			// Iterates over a copy, so a callback that adds or removes receive events does not
			// break the enumeration.
			foreach (var f in new List<Action<List<ChatVO>>>(onReceiveCallbacks))
			{
				f(newChats);
			}
		}

		/// <summary>
		/// 既読処理
		/// </summary>
		/// <param name="callback">既読処理終了時の処理</param>
		public static void ReadNewChat(Action callback)
		{
			var messages = DataStore.Instance.ChatData.Messages[ChatRoomType.Guild];
			if (messages.Count != 0)
			{
				// Marks everything read by storing the newest id. An empty room leaves ReadChatId
				// unchanged, but the callback still runs.
				DataStore.Instance.ChatData.UpdateReadChatId(messages[0].Id);
			}
			callback.SafeInvoke();
		}
	}
}
