// Stand-in for the game's server: the shop. shop_money/pre_purchase (checks the money product of
// m_shop_money_product and hands out a developer payload), shop_money/google_purchase (verifies the
// store's receipt against that payload, grants the product's gems once per transaction and counts the
// month's spending), shop_money/money_history (the player's gems gained and spent, newest first) and
// shop_item/buy (m_shop_item_product: takes the price in gems, gacha points or guild points, gives the
// item, counts the purchases).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Product.DM;
using Product.DM.Private;

namespace GameServer
{
    public static class ShopApi
    {
        public static void Register(Api api)
        {
            api.Add<PrePurchaseRequest>(PrePurchase);
            api.Add<GooglePurchaseRequest>(GooglePurchase);
            api.Add<MoneyHistoryRequest>((req, s) => new MoneyHistoryResponse(Enumerable.Reverse(s.Account.MoneyHistories).ToArray()));
            api.Add<ShopItemBuyRequest>(BuyItem);
        }

        // ---------------------------------------------------------------- money shop

        static Row MoneyProduct(Session s, int id) => s.Master.Table("m_shop_money_product").FirstOrDefault(r => r.Int("id") == id);

        static ApiResponseData PrePurchase(PrePurchaseRequest req, Session s)
        {
            var a = s.Account;
            var product = MoneyProduct(s, req.ShopMoneyProductMId);
            if (product == null || !MasterData.IsOpen(product, s.Now, "start_date_at", "end_date_at") || IsSoldOut(product, a.ShopMoneySummaries.TryGetValue(product.Int("id"), out var sum) ? sum.BoughtAmount : 0))
            {
                throw new ApiException(ApplicationError.ShopMoneyInvalidProduct);
            }
            var payload = Guid.NewGuid().ToString("N");
            a.PurchasePayloads[payload] = product.Int("id");
            return new PrePurchaseResponse(payload);
        }

        static bool IsSoldOut(Row product, int bought) => product.IntOrNull("buy_limit") is int limit && bought >= limit;

        static ApiResponseData GooglePurchase(GooglePurchaseRequest req, Session s)
        {
            var a = s.Account;
            // The purchase as the store signed it: its product, order, token and the payload given at pre_purchase.
            JObject purchase;
            try { purchase = JObject.Parse(req.Receipt ?? ""); }
            catch (Newtonsoft.Json.JsonException) { throw new ApiException(ApplicationError.PurchaseVerify); }
            var storeProductId = (string)purchase["productId"];
            var orderId = (string)purchase["orderId"];
            var token = (string)purchase["purchaseToken"];
            var payload = (string)purchase["developerPayload"] ?? "";
            var product = s.Master.Table("m_shop_money_product").FirstOrDefault(r => r.Str("store_product_id") == storeProductId);
            if (product == null || string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(token) || token != req.ReceiptId || string.IsNullOrEmpty(req.Signature)
                || (int?)purchase["purchaseState"] != 0)
            {
                throw new ApiException(ApplicationError.PurchaseVerify);
            }
            // A payload, when the purchase carries one, must be one this player was given for this product
            // (a purchase the store re-delivers after a restart comes without the app's copy of it).
            if (payload != "" && (!a.PurchasePayloads.TryGetValue(payload, out var payloadProduct) || payloadProduct != product.Int("id")
                || (!string.IsNullOrEmpty(req.DeveloperPayload) && req.DeveloperPayload != payload)))
            {
                throw new ApiException(ApplicationError.PurchaseVerify);
            }

            var id = product.Int("id");
            // Each order is granted once: a repeat (the app confirming again) gets the state as it is.
            if (s.World.GrantedOrders.Add(orderId))
            {
                a.PurchasePayloads.Remove(payload);
                a.GoogleMoney += product.Int("purchased_money_amount");
                a.FreeMoney += product.Int("free_money_amount");
                a.MoneyHistories.Add(new UserMoneyHistory(product.Int("free_money_amount"), 0, product.Int("purchased_money_amount"), MoneyHistoryReason.ShopMoney, id, 0, s.Now));
                a.ShopMoneySummaries.TryGetValue(id, out var old);
                a.ShopMoneySummaries[id] = new UserShopMoneySummary(id, (old?.BoughtAmount ?? 0) + 1, s.Now);
                var sameMonth = a.PurchaseInfo != null && a.PurchaseInfo.LastPurchasedAt > 0 && Month(a.PurchaseInfo.LastPurchasedAt) == Month(s.Now);
                a.PurchaseInfo = new UserPurchasedInfo(s.Now, (sameMonth ? a.PurchaseInfo.TotalPurchasedAmountAtMonth : 0) + product.Int("yen_price"));
            }
            return new GooglePurchaseResponse(a.Status(), a.ShopMoneySummaries.Values.ToArray(), a.PurchaseInfo);
        }

        /// <summary>The month (year*12+month) of a time in the app's time zone.</summary>
        static int Month(long time)
        {
            var d = DateTimeOffset.FromUnixTimeSeconds(time).ToOffset(TimeSpan.FromHours(AppConst.AppTzOffset));
            return d.Year * 12 + d.Month;
        }

        // ---------------------------------------------------------------- item shop

        /// <summary>The item that pays for a resource type (gems are the status's money).</summary>
        static int? PriceItem(Session s, ResourceType type)
        {
            ItemType itemType;
            switch (type)
            {
                case ResourceType.Money: itemType = ItemType.Money; break;
                case ResourceType.GachaPoint: itemType = ItemType.GachaPoint; break;
                case ResourceType.EnishiPoint: itemType = ItemType.EnishiPoint; break;
                case ResourceType.GvgPoint: itemType = ItemType.GvgPoint; break;
                default: return null;
            }
            return s.Master.Table("m_item").FirstOrDefault(r => r.Int("item_type") == (int)itemType)?.Int("id");
        }

        static ApiResponseData BuyItem(ShopItemBuyRequest req, Session s)
        {
            var a = s.Account;
            var product = s.Master.Table("m_shop_item_product").FirstOrDefault(r => r.Int("id") == req.ShopItemProductMId);
            if (product == null || !MasterData.IsOpen(product, s.Now, "start_date_at", "end_date_at"))
            {
                throw new ApiException(ApplicationError.ShopItemOutOfTerm);
            }
            var id = product.Int("id");
            a.ShopItemSummaries.TryGetValue(id, out var summary);
            var priceItem = PriceItem(s, (ResourceType)product.Int("resource_type"));
            var price = product.Int("consume_amount");
            var itemMId = product.Int("item_m_id");
            var amount = product.Int("sell_amount");

            var result = (ItemProductResultType)0;
            if (IsSoldOut(product, summary?.BoughtAmount ?? 0)) { result |= ItemProductResultType.AlreadyBuyLimit; }
            if (priceItem == null || Inventory.Held(a, s.Master, priceItem.Value) < price) { result |= ItemProductResultType.NotEnough; }
            if (!Inventory.CanGive(a, s.Master, itemMId, amount)) { result |= ItemProductResultType.AlreadyMaxItemAmount; }

            var changes = new Changes();
            if (result == 0)
            {
                Inventory.Take(s.World, a, priceItem.Value, price, changes, MoneyHistoryReason.ShopItem, id);
                Inventory.Give(s.World, a, itemMId, amount, changes);
                summary = new UserShopItemSummary(id, (summary?.BoughtAmount ?? 0) + 1, s.Now);
                a.ShopItemSummaries[id] = summary;
                result = ItemProductResultType.Ok;
            }
            return new ShopItemBuyResponse(result, a.Status(), changes.ItemArray, changes.Students.ToArray(), changes.StudentAlbumArray,
                changes.Yokais.ToArray(), changes.YokaiAlbumArray, summary);
        }
    }
}
