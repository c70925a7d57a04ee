// Stand-in for the game's server: the dormitory. dormitory/read (marks characters seen),
// dormitory/care (care points once per DORMITORY_NEXT_CARE_INTERVAL; DORMITORY_FEVER_CARE_POINT
// during a m_dormitory_care_fever window, else DORMITORY_CARE_POINT1), dormitory/use_care_item (a
// care ticket of the character's kind ends the wait), dormitory/gift (gift items taken, their
// effect_value a piece added as points) and dormitory/pat (DORMITORY_PAT_COUNT pats a day, days
// changing at DORMITORY_PAT_RESET_HOUR, DORMITORY_PAT_POINT each). Care level-up items of
// m_student_care_lv / m_yokai_care_lv go to the present box.
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class DormitoryApi
    {
        public static void Register(Api api)
        {
            api.Add<DormitoryReadRequest>(Read);
            api.Add<DormitoryCareRequest>(Care);
            api.Add<DormitoryUseCareItemRequest>(UseCareItem);
            api.Add<DormitoryGiftRequest>(Gift);
            api.Add<DormitoryPatRequest>(Pat);
        }

        static Row CharacterRow(Session s, int id)
        {
            var row = s.Master.Table("m_character").FirstOrDefault(r => r.Int("id") == id);
            if (row == null) { throw new ApiException(ApplicationError.InvalidInputData); }
            return row;
        }

        static CharacterCareInfo CareInfo(Account a, int id)
        {
            return a.CareInfos.TryGetValue(id, out var info) ? info : new CharacterCareInfo(id, 0, 0);
        }

        static ApiResponseData Read(DormitoryReadRequest req, Session s)
        {
            var a = s.Account;
            foreach (var id in (req.CharacterMIds ?? new int[0]).Distinct())
            {
                CharacterRow(s, id);
                a.Characters[id] = new Character(id, true);
            }
            return new DormitoryReadResponse(a.Characters.Values.ToArray());
        }

        /// <summary>Whether <paramref name="now"/> falls in a care fever window (hhmm in the app's time zone; a window may cross midnight).</summary>
        public static bool IsFever(MasterData m, long now)
        {
            var local = ((now + AppConst.AppTzOffset * 3600L) % 86400 + 86400) % 86400 / 60;
            foreach (var r in m.Table("m_dormitory_care_fever").Where(r => r.Long("start_date_at") <= now && now < r.Long("end_date_at")))
            {
                int start = int.Parse(r.Str("start_time_at").Substring(0, 2)) * 60 + int.Parse(r.Str("start_time_at").Substring(2, 2));
                int end = int.Parse(r.Str("end_time_at").Substring(0, 2)) * 60 + int.Parse(r.Str("end_time_at").Substring(2, 2));
                if (start < end ? start <= local && local < end : end < start && (start <= local || local < end)) { return true; }
            }
            return false;
        }

        /// <summary>Adds points, sends the items of every care level crossed to the present box, and stores the result.</summary>
        static CharacterCareInfo AddPoints(Session s, Account a, int id, int points, long lastCareAt)
        {
            var before = CareInfo(a, id);
            var table = CharacterRow(s, id).Int("character_type") == (int)CharacterType.Student ? "m_student_care_lv" : "m_yokai_care_lv";
            var after = new CharacterCareInfo(id, before.Point + points, lastCareAt);
            foreach (var lv in s.Master.Table(table).Where(r => before.Point < r.Int("point") && r.Int("point") <= after.Point && r["item_m_id"] != null))
            {
                s.World.AddPresent(a, lv.Int("item_m_id"), lv.Int("item_amount"), ItemHistoryReason.DormitoryCareLvUp, id, lv.Int("lv"));
            }
            a.CareInfos[id] = after;
            return after;
        }

        static ApiResponseData Care(DormitoryCareRequest req, Session s)
        {
            var a = s.Account;
            var before = CareInfo(a, req.CharacterMId);
            CharacterRow(s, req.CharacterMId);
            if (s.Now < before.LastCareAt + s.Master.IntParam("DORMITORY_NEXT_CARE_INTERVAL"))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            var points = IsFever(s.Master, s.Now) ? s.Master.IntParam("DORMITORY_FEVER_CARE_POINT") : s.Master.IntParam("DORMITORY_CARE_POINT1");
            return new DormitoryCareResponse(AddPoints(s, a, req.CharacterMId, points, s.Now), new UserItem[0], new MissionStatistic[0]);
        }

        static ApiResponseData UseCareItem(DormitoryUseCareItemRequest req, Session s)
        {
            var a = s.Account;
            var before = CareInfo(a, req.CharacterMId);
            var type = CharacterRow(s, req.CharacterMId).Int("character_type") == (int)CharacterType.Student ? ItemType.CareStudentTicket : ItemType.CareYokaiTicket;
            if (before.LastCareAt + s.Master.IntParam("DORMITORY_NEXT_CARE_INTERVAL") <= s.Now)
            {
                throw new ApiException(ApplicationError.AlreadyCanCare);
            }
            var ticket = s.Master.Table("m_item").Where(r => r.Int("item_type") == (int)type).Select(r => r.Int("id"))
                .FirstOrDefault(id => Inventory.Held(a, s.Master, id) > 0);
            var changes = new Changes();
            if (ticket == 0 || !Inventory.Take(s.World, a, ticket, 1, changes))
            {
                throw new ApiException(ApplicationError.NotEnoughResource);
            }
            var after = new CharacterCareInfo(req.CharacterMId, before.Point, 0);
            a.CareInfos[req.CharacterMId] = after;
            return new DormitoryUseCareItemResponse(after, changes.ItemArray);
        }

        static ApiResponseData Gift(DormitoryGiftRequest req, Session s)
        {
            var a = s.Account;
            CharacterRow(s, req.CharacterMId);
            var item = s.Master.Item(req.ItemMId);
            var type = item == null ? 0 : (ItemType)item.Int("item_type");
            if (req.ItemAmount <= 0 || !(type == ItemType.GiftCommon || (type == ItemType.GiftExclusive && item.IntOrNull("target_value") == req.CharacterMId)))
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }
            var changes = new Changes();
            if (!Inventory.Take(s.World, a, req.ItemMId, req.ItemAmount, changes))
            {
                throw new ApiException(ApplicationError.NotEnoughResource);
            }
            var before = CareInfo(a, req.CharacterMId);
            var after = AddPoints(s, a, req.CharacterMId, item.Int("effect_value") * req.ItemAmount, before.LastCareAt);
            return new DormitoryGiftResponse(after, changes.ItemArray, new MissionStatistic[0]);
        }

        static ApiResponseData Pat(DormitoryPatRequest req, Session s)
        {
            var a = s.Account;
            CharacterRow(s, req.CharacterMId);
            var reset = s.Master.IntParam("DORMITORY_PAT_RESET_HOUR");
            var day = System.Math.Floor((a.PatInfo.LastPatAt + (AppConst.AppTzOffset - reset) * 3600.0) / 86400);
            var today = System.Math.Floor((s.Now + (AppConst.AppTzOffset - reset) * 3600.0) / 86400);
            var count = a.PatInfo.LastPatAt == 0 || day < today ? 0 : a.PatInfo.PatCount;
            if (count >= s.Master.IntParam("DORMITORY_PAT_COUNT"))
            {
                throw new ApiException(ApplicationError.DormitoryPatCountLimit);
            }
            a.PatInfo = new PatInfo(count + 1, s.Now);
            var before = CareInfo(a, req.CharacterMId);
            var after = AddPoints(s, a, req.CharacterMId, s.Master.IntParam("DORMITORY_PAT_POINT"), before.LastCareAt);
            return new DormitoryPatResponse(after, a.PatInfo, new UserItem[0], new MissionStatistic[0]);
        }
    }
}
