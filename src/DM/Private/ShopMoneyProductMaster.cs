/*
 * Reads rows of m_shop_money_product into immutable records of purchasable currency packs. Each
 * record holds the purchased and free amounts, a store product id, a yen price, optional tier
 * values, a sort order, an optional buy limit, an optional sale id and start and end values. Get
 * formats a query for one id and returns null when no row matches. GetList maps every row,
 * filtered by an optional clause appended verbatim.
 */
using System;
using System.Collections.Generic;

namespace Product.DM.Private
{
    public class ShopMoneyProductMaster
    {
        public int Id { get; private set; }
        /// <summary>
        /// Raw key; Name localizes it on every access.
        /// </summary>
        public string name { get; private set; }
        public string Name { get { return Localizer.Localize(name); } }
        /// <summary>
        /// Purchased and free amounts are held separately as read; nothing in this class adds them
        /// together.
        /// </summary>
        public int PurchasedMoneyAmount { get; private set; }
        public int FreeMoneyAmount { get; private set; }
        public string StoreProductId { get; private set; }
        public int YenPrice { get; private set; }
        /// <summary>
        /// Tier, AlternateTier, BuyLimit and ShopMoneySaleMId are null when their columns come back
        /// as null; every other integer column must be present.
        /// </summary>
        public int? Tier { get; private set; }
        public int? AlternateTier { get; private set; }
        public int Order { get; private set; }
        public int? BuyLimit { get; private set; }
        public int? ShopMoneySaleMId { get; private set; }
        /// <summary>
        /// Read directly as long with no narrowing to int.
        /// </summary>
        public long StartDateAt { get; private set; }
        public long EndDateAt { get; private set; }

        public ShopMoneyProductMaster(int id, string name, int purchasedMoneyAmount, int freeMoneyAmount, string storeProductId, int yenPrice, int? tier, int? alternateTier, int order, int? buyLimit, int? shopMoneySaleMId, long startDateAt, long endDateAt)
        {
            Id = id;
            this.name = name;
            PurchasedMoneyAmount = purchasedMoneyAmount;
            FreeMoneyAmount = freeMoneyAmount;
            StoreProductId = storeProductId;
            YenPrice = yenPrice;
            Tier = tier;
            AlternateTier = alternateTier;
            Order = order;
            BuyLimit = buyLimit;
            ShopMoneySaleMId = shopMoneySaleMId;
            StartDateAt = startDateAt;
            EndDateAt = endDateAt;
        }

        public static ShopMoneyProductMaster Get(int id)
        {
            var query = "SELECT * FROM m_shop_money_product WHERE id = {0}";
            // Example: id 4 gives SELECT * FROM m_shop_money_product WHERE id = 4.
            query = String.Format(query, id);

            var result = SqliteDB.Get("default").ExecuteQuery(query);
            if (result.Count == 0)
            {
                return null;
            }
            else
            {
                Dictionary<string, object> values = result[0];
                // Integers are unboxed as long before narrowing, and store_product_id is cast to
                // string, so a null there gives null.
                return new ShopMoneyProductMaster((int)(long)values["id"], (string)values["name"], (int)(long)values["purchased_money_amount"], (int)(long)values["free_money_amount"], (string)values["store_product_id"], (int)(long)values["yen_price"], (int?)(long?)values["tier"], (int?)(long?)values["alternate_tier"], (int)(long)values["order"], (int?)(long?)values["buy_limit"], (int?)(long?)values["shop_money_sale_m_id"], (long)values["start_date_at"], (long)values["end_date_at"]);
            }
        }

        public static List<ShopMoneyProductMaster> GetList(string condition = null)
        {
            var query = string.Empty;
            if (String.IsNullOrEmpty(condition))
            {
                query = "SELECT * FROM m_shop_money_product";
            }
            else
            {
                // Example: WHERE shop_money_sale_m_id IS NOT NULL keeps only rows that carry a
                // sale id.
                query = String.Format("SELECT * FROM m_shop_money_product {0}", condition);
            }

            var result = SqliteDB.Get("default").ExecuteQuery(query);

            var resultList = new List<ShopMoneyProductMaster>();
            for (int i = 0, imax = result.Count; i < imax; i++)
            {
                var values = result[i];
                // Mirrors the mapping in Get; keep both in step when columns change.
                resultList.Add(new ShopMoneyProductMaster((int)(long)values["id"], (string)values["name"], (int)(long)values["purchased_money_amount"], (int)(long)values["free_money_amount"], (string)values["store_product_id"], (int)(long)values["yen_price"], (int?)(long?)values["tier"], (int?)(long?)values["alternate_tier"], (int)(long)values["order"], (int?)(long?)values["buy_limit"], (int?)(long?)values["shop_money_sale_m_id"], (long)values["start_date_at"], (long)values["end_date_at"]));
            }

            return resultList;
        }
    }
}
