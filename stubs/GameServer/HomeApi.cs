// Stand-in for the game's server: what Home asks for. login_bonus/fetch (the open login bonuses of
// m_login_bonus, one day a login bonus day, their items into the present box),
// notification/get (the notices and Home banners kept in World) and
// easy_tutorial/end_easy_tutorial.
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class HomeApi
    {
        public static void Register(Api api)
        {
            api.Add<FetchLoginBonusRequest>(FetchLoginBonus);
            api.Add<GetNotificationRequest>(GetNotification);
            api.Add<EndEasyTutorialRequest>(EndEasyTutorial);
        }

        static ApiResponseData FetchLoginBonus(FetchLoginBonusRequest req, Session s)
        {
            var a = s.Account;
            var m = s.Master;
            var today = World.BonusDay(s.Now);
            var open = m.Table("m_login_bonus").Where(r => MasterData.IsOpen(r, s.Now)).OrderBy(r => r.Int("priority")).ThenBy(r => r.Int("id")).ToList();
            if (open.Count == 0)
            {
                throw new ApiException(ApplicationError.LoginBonusOutOfTerm);
            }

            var received = new List<LoginBonus>();
            foreach (var bonus in open)
            {
                var id = bonus.Int("id");
                if (!a.LoginBonuses.TryGetValue(id, out var progress))
                {
                    progress = new LoginBonusProgress();
                    a.LoginBonuses[id] = progress;
                }
                var items = m.Table("m_login_bonus_item").Where(r => r.Int("login_bonus_m_id") == id).ToList();
                var lastDay = items.Count == 0 ? 0 : items.Max(r => r.Int("day"));
                var total = progress.TotalReceivedDay + 1;
                if (progress.LastReceivedDay == today || lastDay == 0 || (bonus.Int("is_loop") == 0 && total > lastDay))
                {
                    continue;
                }
                var day = (total - 1) % lastDay + 1;
                progress.TotalReceivedDay = total;
                progress.LastReceivedDay = today;
                foreach (var item in items.Where(r => r.Int("day") == day))
                {
                    s.World.AddPresent(a, item.Int("item_m_id"), item.Int("amount"), ItemHistoryReason.LoginBonus, id, day);
                }
                received.Add(new LoginBonus(id, day, total));
            }
            return new FetchLoginBonusResponse(received.ToArray(), World.BonusDayStart(today + 1), PresentBoxApi.Box(s, a), new MissionStatistic[0]);
        }

        static ApiResponseData GetNotification(GetNotificationRequest req, Session s)
        {
            var w = s.World;
            var now = s.Now;
            var notices = req.NotificationId < 0
                ? w.Notifications.Where(n => n.StartAt <= now && now < n.EndAt).OrderByDescending(n => n.StartAt).ThenByDescending(n => n.Id)
                : w.Notifications.Where(n => n.Id == req.NotificationId);
            var banners = req.IsRequiredBanner
                ? w.HomeBanners.Where(b => b.StartAt <= now && now < b.EndAt).OrderBy(b => b.OrderIndex)
                : Enumerable.Empty<HomeBanner>();
            return new GetNotificationResponse(notices.ToArray(), banners.ToArray());
        }

        static ApiResponseData EndEasyTutorial(EndEasyTutorialRequest req, Session s)
        {
            var a = s.Account;
            a.EasyTutorials.Add(req.EasyTutorialType);
            return new EndEasyTutorialResponse(a.EasyTutorials.Select(t => new EasyTutorialProgress(t)).ToArray());
        }
    }
}
