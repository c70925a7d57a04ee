/*
 * Caches guild chat messages newest-first and tracks how far the player has read. Update merges
 * only messages newer than the current head, trims the list to AppParameter.GuildChatMaxCount and
 * records the head id in LastReceivedChatId. ReadChatId is kept in PlayerPrefs so it survives
 * restarts, and ClearCache empties the room and resets the saved read id to 0.
 */
using System.Collections.Generic;
using System.Linq;

namespace Product.DM.Private
{
	/// <summary>
	/// チャットデータ
	/// </summary>
	public class ChatData
	{
		/// <summary>
		/// Only ChatRoomType.Guild is registered, here and in Messages, so Update and ClearCache
		/// expect that room type.
		/// </summary>
		public Dictionary<ChatRoomType, long> LastReceivedChatId { get; private set; }

		public Dictionary<ChatRoomType, List<ChatMessage>> Messages { get; private set; }

		public long ReadChatId;

		public ChatData()
		{
			LastReceivedChatId = new Dictionary<ChatRoomType, long>
			{
				{ ChatRoomType.Guild, 0 },
			};

			Messages = new Dictionary<ChatRoomType, List<ChatMessage>>
			{
				{ ChatRoomType.Guild, new List<ChatMessage>() },
			};

			ReadChatId = long.Parse(PlayerPrefs.GetString(PlayerPrefsKeys.ReadGuildChatId, "0"));
		}

		/// <summary>
		/// チャットメッセージを更新
		/// </summary>
		public void Update(ChatRoomType roomType, ChatMessage[] updateMessages)
		{
			if (updateMessages.Length == 0) return;

			var messages = Messages[roomType];

			// Index 0 holds the newest message: with head id 10 and incoming ids 12, 11, 9, only
			// 12 and 11 are inserted, in that order, giving 12, 11, 10.
			var lastMessageId = messages.Count == 0 ? 0 : messages[0].Id;
			messages.InsertRange(0, updateMessages.Where(m => lastMessageId < m.Id));

			if (AppParameter.GuildChatMaxCount < messages.Count)
			{
				// Removing from the tail drops the oldest messages first.
				messages.RemoveRange(AppParameter.GuildChatMaxCount, messages.Count - AppParameter.GuildChatMaxCount);
			}

			LastReceivedChatId[roomType] = messages[0].Id;
		}

		public void UpdateReadChatId(long id)
		{
			// The read id only moves forward: from 10, passing 8 does nothing, while 12 stores and
			// saves "12".
			if(id <= ReadChatId) return;
			ReadChatId = id;
			PlayerPrefs.SetString(PlayerPrefsKeys.ReadGuildChatId, ReadChatId.ToString());
			PlayerPrefs.Save();
		}
		/// <summary>
		/// 指定したチャットルームのキャッシュを削除する
		/// </summary>
		public void ClearCache(ChatRoomType roomType)
		{
			LastReceivedChatId[roomType] = 0;
			Messages[roomType].Clear();

			ReadChatId = 0;
			PlayerPrefs.SetString(PlayerPrefsKeys.ReadGuildChatId, ReadChatId.ToString());
			PlayerPrefs.Save();
		}
	}
}
