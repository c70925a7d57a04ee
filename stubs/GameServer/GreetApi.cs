// Stand-in for the game's server: members' pages. greet/get_guild_user (users by id), greetings
// left on a player's page (Account.Greets: get_greet, greet, delete_greet; greetings from the page
// owner's guild apart from the others, blocked senders left out) and the block list.
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class GreetApi
    {
        public static void Register(Api api)
        {
            api.Add<GetGuildUserRequest>((req, s) => new GetGuildUserResponse(Users(s, req.UserIds)));
            api.Add<GetGreetRequest>((req, s) => Greets(s, Owner(s, req.UserId), (g, o) => new GetGreetResponse(g, o)));
            api.Add<GreetRequest>(Greet);
            api.Add<DeleteGreetRequest>(DeleteGreet);
            api.Add<AddBlockListRequest>(AddBlock);
            api.Add<DeleteBlockListRequest>(DeleteBlock);
        }

        static GuildUser[] Users(Session s, int[] ids)
        {
            return (ids ?? new int[0]).Select(id => s.World.FindAccount(id)).Where(a => a != null).Select(a => GuildRecord.User(s.World, a)).ToArray();
        }

        static Account Owner(Session s, int userId)
        {
            return s.World.FindAccount(userId) ?? throw new ApiException(ApplicationError.GuildMemberAlreadyLeaved);
        }

        /// <summary>The greetings on <paramref name="owner"/>'s page as the caller sees them, newest first. On the caller's own
        /// page (in a guild): those from the guild apart from the others (the page's two tabs); on another player's page
        /// (one list, the client's "other" mode) or without a guild: all in the others, the guild's null.</summary>
        static T Greets<T>(Session s, Account owner, System.Func<Greet[], Greet[], T> answer)
        {
            var seen = owner.Greets.Where(g => !s.Account.BlockUserIds.Contains(g.SendUser?.Id ?? 0)).OrderByDescending(g => g.SendAt).ThenByDescending(g => g.Id).ToList();
            var split = owner.UserId == s.Account.UserId && owner.GuildId.HasValue;
            bool FromGuild(Greet g) => split && s.World.FindAccount(g.SendUser.Id)?.GuildId == owner.GuildId;
            return answer(split ? seen.Where(FromGuild).ToArray() : null, seen.Where(g => !FromGuild(g)).ToArray());
        }

        static ApiResponseData Greet(GreetRequest req, Session s)
        {
            var w = s.World;
            var me = s.Account;
            if (string.IsNullOrWhiteSpace(req.Message) || AccountApi.HasNgWord(s.Master, req.Message))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            var owners = (req.UserIds ?? new int[0]).Select(id => Owner(s, id)).ToList();
            var sender = GuildRecord.User(w, me);
            foreach (var owner in owners.Where(o => o.UserId != me.UserId))
            {
                owner.Greets.Add(new Greet(owner.UserId, w.NextGreetId++, sender, req.Message, s.Now));
            }
            return req.IsNeedGreets && owners.Count > 0
                ? Greets(s, owners[0], (g, o) => new GreetResponse(g, o))
                : new GreetResponse(null, new Greet[0]);
        }

        /// <summary>The page's owner or the greeting's sender takes it away.</summary>
        static ApiResponseData DeleteGreet(DeleteGreetRequest req, Session s)
        {
            var owner = Owner(s, req.UserId);
            var greet = owner.Greets.FirstOrDefault(g => g.Id == req.Id && (owner.UserId == s.Account.UserId || g.SendUser?.Id == s.Account.UserId));
            if (greet == null)
            {
                throw new ApiException(ApplicationError.GreetAlreadyDeleted, Greets(s, owner, (g, o) => new GreetsError(g, o)));
            }
            owner.Greets.Remove(greet);
            return Greets(s, owner, (g, o) => new DeleteGreetResponse(g, o, null));
        }

        static ApiResponseData AddBlock(AddBlockListRequest req, Session s)
        {
            var a = s.Account;
            if (s.World.FindAccount(req.UserId) == null || req.UserId == a.UserId) { throw new ApiException(ApplicationError.InvalidInputData); }
            if (!a.BlockUserIds.Contains(req.UserId))
            {
                if (a.BlockUserIds.Count >= s.Master.IntParam("GUILD_MAX_BLOCK_NUM", 50)) { throw new ApiException(ApplicationError.InvalidInputData); }
                a.BlockUserIds.Add(req.UserId);
            }
            return new AddBlockListResponse(Users(s, a.BlockUserIds.ToArray()));
        }

        static ApiResponseData DeleteBlock(DeleteBlockListRequest req, Session s)
        {
            var a = s.Account;
            a.BlockUserIds.Remove(req.UserId);
            var users = Users(s, a.BlockUserIds.ToArray());
            return req.IsNeedGreets
                ? Greets(s, a, (g, o) => new DeleteBlockListResponse(users, g, o))
                : new DeleteBlockListResponse(users, null, new Greet[0]);
        }
    }
}
