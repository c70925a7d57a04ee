// Stand-in for the game's server: the present box. present_box/present_list (what is waiting,
// newest first, MAX_PRESENT_RECEIVABLE_DAY days at most), present_box/receive (gives each present
// that fits its item's limit; the others stay) and present_box/history_list (what was received).
using System.Linq;
using Product.DM.Private;

namespace GameServer
{
    /// <summary>
    /// Box keeps the account's presents created no more than the configured number of days (default
    /// 30, at 86400 seconds each) before s.Now, sorted by time and then id, both descending.
    /// Receive looks up each distinct requested id in that list, so an expired or unknown id is
    /// skipped.
    /// </summary>
    public static class PresentBoxApi
    {
        public static void Register(Api api)
        {
            api.Add<PresentListRequest>((req, s) => new PresentListResponse(Box(s, s.Account)));
            api.Add<PresentReceiveRequest>(Receive);
            api.Add<PresentHistoryListRequest>(HistoryList);
        }

        /// <summary>The presents waiting in the box now, newest first.</summary>
        public static PresentItem[] Box(Session s, Account a)
        {
            var since = s.Now - s.Master.IntParam("MAX_PRESENT_RECEIVABLE_DAY", 30) * 86400L;
            return a.PresentBox.Where(p => p.CreatedAt >= since).OrderByDescending(p => p.CreatedAt).ThenByDescending(p => p.Id).ToArray();
        }

        static ApiResponseData Receive(PresentReceiveRequest req, Session s)
        {
            var a = s.Account;
            var box = Box(s, a);
            var changes = new Changes();
            var received = new System.Collections.Generic.List<long>();
            foreach (var id in (req.ReceivePresentIds ?? new long[0]).Distinct())
            {
                var present = box.FirstOrDefault(p => p.Id == id);
                if (present != null && Inventory.Give(s.World, a, present.ItemMId, present.Amount, changes))
                {
                    present.ReceivedAt = s.Now;
                    received.Add(id);
                }
            }
            return new PresentReceiveResponse(received.ToArray(), Box(s, a), a.Status(), changes.ItemArray,
                changes.Students.ToArray(), changes.StudentAlbumArray, changes.Yokais.ToArray(), changes.YokaiAlbumArray);
        }

        static ApiResponseData HistoryList(PresentHistoryListRequest req, Session s)
        {
            var limit = req.Limit <= 0 ? 20 : req.Limit;
            var page = req.PageNo < 1 ? 1 : req.PageNo;
            var history = s.Account.Presents.Where(p => p.ReceivedAt != null)
                .OrderByDescending(p => p.ReceivedAt).ThenByDescending(p => p.Id)
                .Skip((page - 1) * limit).Take(limit).ToArray();
            return new PresentHistoryListResponse(history);
        }
    }
}
