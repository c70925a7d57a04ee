/*
 * Formats the purchased and free currency balances once, at construction, with the localized
 * amount format. It then fills Histories from ShopMoneyDM asynchronously.
 */
namespace Product.View.Model
{
	using System.Collections.Generic;
	using Product.DM;

	public class MoneyHistoryModel
	{
		public MoneyHistoryModel()
		{
			var format = Localizer.Localize(ResourceType.Money.ToAmountFormatDicKey());
			PurchasedMoney = string.Format(format, UserDM.PurchasedMoney);
			FreeMoney = string.Format(format, UserDM.FreeMoney);
		}			

		public string PurchasedMoney { get; private set; }
		public string FreeMoney { get; private set; }
		/// <summary>
		/// Stays null until the GetMoneyHistory callback has run.
		/// </summary>
		public List<MoneyHistoryInfo> Histories { get; private set; }

		public void GetMoneyHistory(System.Action callback)
		{
			ShopMoneyDM.GetMoneyHistory(voList => 
		    {
				Histories = voList.Select(vo => new MoneyHistoryInfo(vo)).ToList();
				callback.SafeInvoke();
			});
		}
	}
}
