/*
 * Picks the background for a received login bonus by cycling the total received days over that
 * bonus's background rows, which are ordered by day.
 */
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
	public class LoginBonusVO
	{
		public int Id { get; private set; }

		public int ReceivedDay { get; private set; }

		public string BackgroundAssetPath { get; private set; }

		public LoginBonusVO(LoginBonus receivedLoginBonus)
		{
			Id = receivedLoginBonus.Id;
			ReceivedDay = receivedLoginBonus.Day;
			List<LoginBonusBackgroundMaster> backgroundMasters = LoginBonusBackgroundMaster.GetList(string.Format("WHERE login_bonus_m_id={0} ORDER BY day", Id));
			// Past the row count, the day wraps around. With 7 rows, 16 days gives day 2, and 14
			// days gives 7 rather than 0.
			int dayCount = receivedLoginBonus.TotalReceivedDay;
			if (dayCount > backgroundMasters.Count)
			{
				dayCount = receivedLoginBonus.TotalReceivedDay % backgroundMasters.Count;
				if (dayCount == 0)
				{
					dayCount = backgroundMasters.Count;
				}
			}
			BackgroundAssetPath = backgroundMasters.FirstOrDefault((LoginBonusBackgroundMaster b) => b.Day == dayCount).BackgroundAssetPath;
		}
	}
}
