// Stand-in for the game's server: the player's profile. user/update_profile stores what the
// profile screen sends (texts with a word of m_ng_word are refused as a fatal request, the
// client checks them first), user/update_icon the icon card (one the player has collected),
// user/read_tag the time the player last looked at the tags. Setting a favourite, the home
// characters, the background or the icon counts for the missions of those kinds.
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class ProfileApi
    {
        public static void Register(Api api)
        {
            api.Add<UserUpdateProfileRequest>(UpdateProfile);
            api.Add<UserUpdateIconRequest>(UpdateIcon);
            api.Add<UserReadTagRequest>(ReadTag);
        }

        static ApiResponseData UpdateProfile(UserUpdateProfileRequest req, Session s)
        {
            var a = s.Account;
            var p = req.Profile ?? throw new ApiException(ConnectError.Fatal);
            var ng = s.Master.Table("m_ng_word").Select(r => r.Str("word")).Where(w => !string.IsNullOrEmpty(w)).ToList();
            var texts = new[] { p.NameAfterAt, p.Message, p.StoryFirstName, p.StoryLastName };
            if (string.IsNullOrEmpty(p.StoryFirstName) || string.IsNullOrEmpty(p.StoryLastName)
                || texts.Any(t => t != null && ng.Any(w => t.Contains(w))))
            {
                throw new ApiException(ConnectError.Fatal, "ng word");
            }
            if (p.TagItemMId is int tag && Inventory.Held(a, s.Master, tag) <= 0)
            {
                throw new ApiException(ConnectError.Fatal, "tag not held");
            }

            var updated = new List<MissionStatistic>();
            if (p.FavoriteCharacterMId != a.FavoriteCharacterMId) { updated.AddRange(MissionApi.Count(s, a, MissionType.UserSetFavorite)); }
            if (p.HomeCharacterMId1 != a.HomeCharacterMId1 || p.HomeCharacterMId2 != a.HomeCharacterMId2) { updated.AddRange(MissionApi.Count(s, a, MissionType.UserSetHome)); }
            if (p.BackgroundType != a.BackgroundType || p.BackgroundMId != a.BackgroundMId) { updated.AddRange(MissionApi.Count(s, a, MissionType.UserSetBackground)); }

            a.NameAfterAt = p.NameAfterAt ?? "";
            a.Message = p.Message ?? "";
            a.TagItemMId = p.TagItemMId;
            a.StoryFirstName = p.StoryFirstName;
            a.StoryLastName = p.StoryLastName;
            a.FavoriteCharacterMId = p.FavoriteCharacterMId;
            a.HomeCharacterMId1 = p.HomeCharacterMId1;
            a.HomeCharacterMId2 = p.HomeCharacterMId2;
            a.BackgroundType = p.BackgroundType;
            a.BackgroundMId = p.BackgroundMId;
            return new UserUpdateProfileResponse(updated.ToArray());
        }

        static ApiResponseData UpdateIcon(UserUpdateIconRequest req, Session s)
        {
            var a = s.Account;
            var collected = req.ProfileCharacterType == CharacterType.Yokai
                ? a.YokaiAlbums.ContainsKey(req.ProfileCardMId)
                : a.StudentAlbums.ContainsKey(req.ProfileCardMId);
            if (!collected)
            {
                throw new ApiException(ConnectError.Fatal, "card not collected");
            }
            a.ProfileCharacterType = req.ProfileCharacterType;
            a.ProfileCardMId = req.ProfileCardMId;
            return new UserUpdateIconResponse(MissionApi.Count(s, a, MissionType.UserSetIcon).ToArray());
        }

        static ApiResponseData ReadTag(UserReadTagRequest req, Session s)
        {
            s.Account.TagLastReadAt = (int)s.Now;
            return new UserReadTagResponse(s.Account.TagLastReadAt);
        }
    }
}
