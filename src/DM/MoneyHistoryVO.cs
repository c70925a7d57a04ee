/*
 * A money history record. Free money is kept separate, while the AppleMoney and GoogleMoney
 * balances are summed into PurchasedMoney, so 100 and 50 give 150. The reason ids and timestamp
 * are copied as they are.
 */
using Product.DM.Private;

namespace Product.DM
{
	public class MoneyHistoryVO
	{
		public int FreeMoney { get; private set; }
		public int PurchasedMoney { get; private set; }
		public MoneyHistoryReason Reason { get; private set; }
		
		public long ReasonId { get; private set; }

		public long ReasonSubId { get; private set; }

		public long CreatedAt { get; private set; }

		public MoneyHistoryVO(UserMoneyHistory res)
		{
			FreeMoney = res.FreeMoney;
			PurchasedMoney = res.AppleMoney + res.GoogleMoney;
			Reason = res.MoneyHistoryReason;
			ReasonId = res.MoneyHistoryReasonId;
			ReasonSubId = res.MoneyHistoryReasonSubId;
			CreatedAt = res.CreatedAt;
		}
	}
}
