// Stand-in for the game's server: the gacha. gacha/execute (one or ten draws from an open gacha of
// m_gacha: the cost taken from the gacha's resource, each card drawn by weight from the gacha's
// m_gacha_emission rows, given to the player, or put in the present box when the card list is
// full, and kept in the draw history) and gacha/get_history (the last GACHA_HISTORY_LIMIT draws).
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class GachaApi
    {
        public static void Register(Api api)
        {
            api.Add<GachaExecuteRequest>(Execute);
            api.Add<GachaHistoryRequest>(History);
        }

        static ApiResponseData Execute(GachaExecuteRequest req, Session s)
        {
            var a = s.Account;
            var w = s.World;
            var gacha = s.Master.Table("m_gacha").FirstOrDefault(r => r.Int("id") == req.GachaMId);
            if (gacha == null || !MasterData.IsOpen(gacha, s.Now, "open_date_start_at", "open_date_end_at"))
            {
                throw new ApiException(ApplicationError.GachaNotOpen);
            }
            if (req.Count != 1 && req.Count != 10)
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            var emissions = s.Master.Table("m_gacha_emission").Where(r => r.Int("gacha_m_id") == req.GachaMId && r.Int("weight") > 0)
                .OrderBy(r => r.Int("order_num")).ToList();
            var resourceItem = ResourceItem(s.Master, gacha);
            if (emissions.Count == 0 || resourceItem == null)
            {
                throw new ApiException(ApplicationError.GachaNotOpen);
            }

            var changes = new Changes();
            if (!Inventory.Take(w, a, resourceItem.Value, gacha.Int("resource_amount") * req.Count, changes, MoneyHistoryReason.Gacha, req.GachaMId, req.Count))
            {
                throw new ApiException(ApplicationError.NotEnoughResource);
            }

            // The ten-fold draw gives additional_count more cards.
            var draws = req.Count == 10 ? req.Count + System.Math.Max(0, gacha.Int("additional_count")) : req.Count;
            var total = emissions.Sum(r => r.Long("weight"));
            var acquired = new GachaAcquired[draws];
            var toPresentBox = false;
            for (var i = 0; i < draws; i++)
            {
                var pick = (long)(w.GachaRandom.NextDouble() * total);
                var row = emissions.First(r => (pick -= r.Long("weight")) < 0);
                var itemMId = row.Int("item_m_id");
                var isNew = IsNewCard(a, s.Master, itemMId);
                if (!Inventory.Give(w, a, itemMId, 1, changes))
                {
                    w.AddPresent(a, itemMId, 1, ItemHistoryReason.Gacha, req.GachaMId);
                    toPresentBox = true;
                }
                acquired[i] = new GachaAcquired(itemMId, isNew);
                a.GachaHistories.Add(new GachaHistory(req.GachaMId, itemMId, s.Now));
            }

            return new GachaExecuteResponse(acquired, 0, toPresentBox, a.Status(), changes.ItemArray,
                changes.Students.ToArray(), changes.StudentAlbumArray, changes.Yokais.ToArray(), changes.YokaiAlbumArray,
                (ResourceType)gacha.Int("resource_type") == ResourceType.GachaPoint ? MissionApi.Count(s, a, MissionType.GachaPointExecCount).ToArray() : new MissionStatistic[0]);
        }

        /// <summary>The item a draw of the gacha costs: gems, gacha points, or the gacha's own ticket (bookmark).</summary>
        static int? ResourceItem(MasterData master, Row gacha)
        {
            ItemType type;
            switch ((ResourceType)gacha.Int("resource_type"))
            {
                case ResourceType.Money: type = ItemType.Money; break;
                case ResourceType.GachaPoint: type = ItemType.GachaPoint; break;
                case ResourceType.CopperBookmark:
                case ResourceType.SilverBookmark:
                case ResourceType.GoldBookmark:
                case ResourceType.RainbowBookmark:
                case ResourceType.Event1Bookmark:
                case ResourceType.Event2Bookmark:
                case ResourceType.Event3Bookmark:
                    return master.Table("m_item").FirstOrDefault(r => r.Int("item_type") == (int)ItemType.GachaTicket && r.IntOrNull("target_value") == gacha.Int("id"))?.Int("id");
                default: return null;
            }
            return master.Table("m_item").FirstOrDefault(r => r.Int("item_type") == (int)type)?.Int("id");
        }

        /// <summary>Whether the item is a card the player has never had (none in the album yet).</summary>
        static bool IsNewCard(Account a, MasterData master, int itemMId)
        {
            var item = master.Item(itemMId);
            switch ((ItemType)item.Int("item_type"))
            {
                case ItemType.StudentCard: return !a.StudentAlbums.ContainsKey(item.Int("target_value"));
                case ItemType.YokaiCard: return !a.YokaiAlbums.ContainsKey(item.Int("target_value"));
                default: return false;
            }
        }

        static ApiResponseData History(GachaHistoryRequest req, Session s)
        {
            var limit = s.Master.IntParam("GACHA_HISTORY_LIMIT", 50);
            return new GachaHistoryResponse(Enumerable.Reverse(s.Account.GachaHistories).Take(limit).ToArray());
        }
    }
}
