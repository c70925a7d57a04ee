/*
 * Caches notifications and home banners and decides when to refetch them and whether a
 * notification is new. Update stores both lists and sets nextGetTime 60 ahead of Clock.Now(), so
 * NeedUpdate stays false until that time, or while DisableUpdate is in effect. GetNotifications
 * compares the first started notification's id with the last seen id kept in PlayerPrefs to set
 * IsNew. GetHomeBanners sorts the banners and filters them by their time window.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// お知らせデータ
	/// </summary>
	public class NotificationData
	{
		/// <summary>
		/// 次に取得する時間
		/// </summary>
		private long nextGetTime;

		/// <summary>
		/// 更新できるか
		/// </summary>
		private bool enableUpdate;

		/// <summary>
		/// お知らせ
		/// </summary>
		private IList<Notification> notifications;

		/// <summary>
		/// ホームの情報
		/// </summary>
		private List<HomeBanner> homeBanners;

		/// <summary>
		/// すでに知っているお知らせID
		/// </summary>
		private int lastId;

		public NotificationData()
		{
			// With the -1 default, any id of 0 or more counts as new on the first run.
			lastId = PlayerPrefs.GetInt(PlayerPrefsKeys.ReadNotificationId, -1);
			// -1 makes NeedUpdate true right after construction.
			nextGetTime = -1;
			notifications = new Notification[0];
			homeBanners = new List<HomeBanner>(255);
			enableUpdate = true;
		}

		/// <summary>
		/// 更新が必要か
		/// </summary>
		public bool NeedUpdate
		{
			get
			{
				return nextGetTime <= Clock.Now() && enableUpdate;
			}
		}

		/// <summary>
		/// 最新のお知らせがあるか
		/// </summary>
		public bool IsNew { get; private set; }

		/// <summary>
		/// お知らせが空かどうか
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return notifications.Count == 0;
			}
		}

		/// <summary>
		/// 更新できなく
		/// </summary>
		public void DisableUpdate()
		{
			enableUpdate = false;
		}

		/// <summary>
		/// お知らせを取得
		/// </summary>
		public IList<Notification> GetNotifications()
		{
			if (this.IsEmpty)
			{
				this.IsNew = false;
				this.lastId = PlayerPrefs.GetInt(PlayerPrefsKeys.ReadNotificationId, this.lastId);
				return this.notifications;
			}

			var now = Clock.Now();
			var latests = this.notifications.Where(n => n.StartAt <= now).ToArray();
			if (latests.Length == 0)
			{
				this.IsNew = false;
				return latests;
			}
			// The first started entry is taken as the newest, so the order of the list decides
			// which id is compared.
			var latestId = latests[0].Id;
			this.IsNew = lastId < latestId;
			if (this.IsNew)
			{
				PlayerPrefs.SetInt(PlayerPrefsKeys.ReadNotificationId, latestId);
				PlayerPrefs.Save();
			}
			this.lastId = latestId;

			return latests;
		}

		/// <summary>
		/// ホームバナーを取得
		/// </summary>
		public IList<HomeBanner> GetHomeBanners()
		{
			if (this.homeBanners.Count == 0) return this.homeBanners;

			var now = Clock.Now();
			this.homeBanners.Sort((a,b) =>
			{
				var cmp = a.OrderIndex.CompareTo(b.OrderIndex);
				if(cmp != 0)
					return cmp;
				// Sorts by ascending OrderIndex, then by higher Id first: order/id pairs (1,5),
				// (1,7), (0,2) sort to (0,2), (1,7), (1,5).
				return b.Id.CompareTo(a.Id);
			});
			// Keeps the banners whose window contains now, with StartAt inclusive and EndAt
			// exclusive.
			return this.homeBanners.Where(b => b.StartAt <= now && b.EndAt > now).ToList();
		}

		/// <summary>
		/// お知らせを取得
		/// </summary>
		public Notification GetNotification(int notificationId)
		{
			return IsEmpty ? null : this.notifications.FirstOrDefault(n => n.Id == notificationId);
		}

		/// <summary>
		/// データを更新
		/// </summary>
		public void Update(IList<Notification> notifications, IList<HomeBanner> homeBanners)
		{
			this.nextGetTime = Clock.Now() + 60 * 1;
			this.enableUpdate = true;
			this.notifications = notifications;
			// A null banner list keeps the current banners, while an empty list clears them.
			if (homeBanners != null)
			{
				this.homeBanners.Clear();
				if (homeBanners.Count > 0)
				{
					this.homeBanners.AddRange(homeBanners);
				}
			}
		}

		/// <summary>
		/// お知らせのクリア
		/// </summary>
		public void Clear()
		{
			this.notifications = new Notification[0];
		}
	}
}
