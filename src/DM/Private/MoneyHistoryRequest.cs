/*
 * Builds the authenticated shop_money/money_history call, which has no fields of its own.
 */
using System;

namespace Product.DM.Private
{
    [Serializable]
    public class MoneyHistoryRequest : ApiRequestData
    {
        public MoneyHistoryRequest()
        {
            n = true;
        }

        public override string Path => "shop_money/money_history";

        public override bool IsRequireAuth => true;
    }
}
