// Stand-in for the game's server: the guild chat (World.GuildChats, oldest first). chat/send adds a
// text or a stamp and, like chat/fetch, answers the messages of the player's guild after from_id,
// newest first as the client keeps them (none without a guild: the footer polls fetch on every
// screen), leaving out blocked senders.
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class ChatApi
    {
        public static void Register(Api api)
        {
            api.Add<ChatFetchRequest>(ChatFetch);
            api.Add<ChatSendRequest>(ChatSend);
        }

        static ApiResponseData ChatFetch(ChatFetchRequest req, Session s)
        {
            var a = s.Account;
            if (a.GuildId == null || !s.World.GuildChats.TryGetValue(a.GuildId.Value, out var chat))
            {
                return new ChatFetchResponse(new ChatMessage[0]);
            }
            return new ChatFetchResponse(After(s, chat, req.FromId));
        }

        static ApiResponseData ChatSend(ChatSendRequest req, Session s)
        {
            var w = s.World;
            var g = GuildApi.Joined(s);
            var isStamp = req.StampType != StampType.None;
            if (!isStamp && (string.IsNullOrWhiteSpace(req.Message) || AccountApi.HasNgWord(s.Master, req.Message)))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            if (!w.GuildChats.TryGetValue(g.Id, out var chat)) { w.GuildChats[g.Id] = chat = new List<ChatMessage>(); }
            chat.Add(new ChatMessage(w.NextChatId++, GuildRecord.User(w, s.Account, g), isStamp ? "" : req.Message, req.StampType, isStamp ? req.StampMId : 0, s.Now));
            return new ChatSendResponse(After(s, chat, req.FromId));
        }

        /// <summary>The messages after fromId, GUILD_CHAT_MAX_COUNT at most (the newest), newest first, without blocked senders.</summary>
        static ChatMessage[] After(Session s, List<ChatMessage> chat, long fromId)
        {
            var max = s.Master.IntParam("GUILD_CHAT_MAX_COUNT", 50);
            return chat.Where(c => c.Id > fromId && !s.Account.BlockUserIds.Contains(c.SendUser?.Id ?? 0)).OrderByDescending(c => c.Id).Take(max).ToArray();
        }
    }
}
