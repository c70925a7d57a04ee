/*
 * Builds home banner VOs from the notification store and keeps only those whose end time is still
 * after now.
 */
using System.Linq;
using System.Collections.Generic;
using Product.DM.Private;


namespace Product.DM
{
	/// <summary>
	/// お知らせバナー取得用の API だー
	/// </summary>
	public static class HomeBannerDM 
	{
		public static List<HomeBannerVO> GetAll ()
		{
			var now = Clock.Now();
			return DataStore.Instance.NotificationData.GetHomeBanners()
				.Select (b => new HomeBannerVO (b))
				.Where (b => now < b.EndAt)
				.ToList();
		}
	}
}
