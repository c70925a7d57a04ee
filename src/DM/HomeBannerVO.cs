/*
 * Builds a home banner view from its asset path, an optional notification and an end time chosen
 * by condition type.
 */
using Product.DM.Private;

namespace Product.DM
{
	public class HomeBannerVO
	{
		public string AssetPath { get; private set; }

		public NotificationVO Notification { get; private set; }

		public long EndAt { get; private set; }

		public HomeBannerVO(HomeBanner homeBanner)
		{
			AssetPath = homeBanner.AssetPath;
			Notification = ((homeBanner.Notification != null) ? new NotificationVO(homeBanner.Notification) : null);
			// A condition type not listed here leaves EndAt at 0.
			switch (homeBanner.ConditionType)
			{
			case HomeBannerConditionType.None:
				EndAt = homeBanner.EndAt;
				break;
			// The end time is counted in days from account creation; a param of "7" gives
			// CreatedAt plus 604800 seconds. A param that does not parse counts as 0 days.
			case HomeBannerConditionType.FromAccountCreatedAt:
				int day;
				if (!int.TryParse(homeBanner.ConditionParam, out day))
				{
					day = 0;
				}
				EndAt = DataStore.Instance.UserData.Status.CreatedAt + day * 86400;
				break;
			}
		}
	}
}
