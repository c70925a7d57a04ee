// Stand-in for the game's server: what the shop asks of the player's status.
// user/repair_stamina (gems: REPAIR_STAMINA_MONEY_CONSUME_AMOUNT for a full stamina bar on top of
// what is left; an AddStamina item: REPAIR_STAMINA_ITEM_CONSUME_AMOUNT of it for effect_value % of the
// bar) and user/card_limit_expand (ADD_CARD_LIMIT_CONSUME_AMOUNT gems for ADD_CARD_LIMIT more student
// or yokai cards, up to MAX_CARD_LIMIT).
using System.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class ShopUserApi
    {
        public static void Register(Api api)
        {
            api.Add<UserRepairStaminaRequest>(RepairStamina);
            api.Add<UserCardLimitExpandRequest>(CardLimitExpand);
        }

        /// <summary>The id of the gems item (m_item of type Money).</summary>
        static int MoneyItem(MasterData m) => m.Table("m_item").First(r => r.Int("item_type") == (int)ItemType.Money).Int("id");

        static ApiResponseData RepairStamina(UserRepairStaminaRequest req, Session s)
        {
            var a = s.Account;
            var m = s.Master;
            var before = a.CurrentStamina(m, s.Now);
            var max = m.MaxStamina(a.Level);
            if (before >= max)
            {
                throw new ApiException(ApplicationError.AlreadyMaxStamina);
            }

            int payItem, price, repair;
            if (req.RepairStaminaType == RepairStaminaType.Money)
            {
                payItem = MoneyItem(m);
                price = m.IntParam("REPAIR_STAMINA_MONEY_CONSUME_AMOUNT");
                repair = max;
            }
            else
            {
                var item = m.Item(req.ItemMId);
                if (req.RepairStaminaType != RepairStaminaType.Item || item == null || item.Int("item_type") != (int)ItemType.RepairStamina)
                {
                    throw new ApiException(ApplicationError.InvalidInputData);
                }
                payItem = req.ItemMId;
                price = m.IntParam("REPAIR_STAMINA_ITEM_CONSUME_AMOUNT");
                repair = max * item.Int("effect_value") / 100;
            }
            // The client shows the price it read from the same master: another one is a stale client.
            if (req.ConsumeAmount != price)
            {
                throw new ApiException(ApplicationError.InvalidInputData);
            }

            var changes = new Changes();
            if (!Inventory.Take(s.World, a, payItem, price, changes, MoneyHistoryReason.RepairStamina))
            {
                return new UserRepairStaminaResponse(RepairStaminaResultStatus.NotEnough, before, a.Status(), null);
            }
            // What time had already given back is kept in the stored stamina; the clock restarts now.
            a.Stamina = before + repair;
            a.StaminaUpdatedAt = s.Now;
            changes.Items.TryGetValue(payItem, out var updated);
            return new UserRepairStaminaResponse(RepairStaminaResultStatus.Ok, before, a.Status(), updated);
        }

        static ApiResponseData CardLimitExpand(UserCardLimitExpandRequest req, Session s)
        {
            var a = s.Account;
            var m = s.Master;
            var before = req.IsStudent ? a.StudentCardLimitByCount : a.YokaiCardLimitByCount;
            var status = (CardLimitExpandResultStatus)0;
            if (Inventory.CardLimit(m, before) >= m.IntParam("MAX_CARD_LIMIT", int.MaxValue)) { status |= CardLimitExpandResultStatus.AlreadyMaxCardLimit; }
            if (Inventory.Held(a, m, MoneyItem(m)) < m.IntParam("ADD_CARD_LIMIT_CONSUME_AMOUNT")) { status |= CardLimitExpandResultStatus.NotEnough; }
            if (status == 0)
            {
                Inventory.Take(s.World, a, MoneyItem(m), m.IntParam("ADD_CARD_LIMIT_CONSUME_AMOUNT"), null, MoneyHistoryReason.CardLimitExpand, req.IsStudent ? 1 : 2);
                if (req.IsStudent) { a.StudentCardLimitByCount++; } else { a.YokaiCardLimitByCount++; }
                status = CardLimitExpandResultStatus.Ok;
            }
            return new UserCardLimitExpandResponse(status, before, a.Status());
        }
    }
}
