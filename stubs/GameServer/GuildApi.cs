// Stand-in for the game's server: guilds and their chat (World.Guilds, World.GuildChats).
// chat/fetch answers the messages of the player's guild after from_id (none without a guild: the
// footer polls it on every screen).
using System.Linq;
using Product.DM.Private;

namespace GameServer
{
    public static class GuildApi
    {
        public static void Register(Api api)
        {
            api.Add<ChatFetchRequest>(ChatFetch);
        }

        static ApiResponseData ChatFetch(ChatFetchRequest req, Session s)
        {
            var a = s.Account;
            if (a.GuildId == null || !s.World.GuildChats.TryGetValue(a.GuildId.Value, out var chat))
            {
                return new ChatFetchResponse(new ChatMessage[0]);
            }
            var max = s.Master.IntParam("GUILD_CHAT_MAX_COUNT", 50);
            var messages = chat.Where(c => c.Id > req.FromId && !a.BlockUserIds.Contains(c.SendUser?.Id ?? 0)).ToList();
            return new ChatFetchResponse(messages.Skip(System.Math.Max(0, messages.Count - max)).ToArray());
        }
    }
}
