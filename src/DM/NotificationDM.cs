/*
 * Serves notifications from the notification store. The server is called only when the store says
 * an update is needed, or when a single notification is not held locally.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Product.DM.Private;

namespace Product.DM
{
	/// <summary>
	/// お知らせのデータアクセスシステム
	/// </summary>
	public static class NotificationDM
	{
		/// <summary>
		/// 有効なお知らせの情報を全て取得する（ない場合は空のリスト）
		/// </summary>
		public static void GetAll(Action<List<NotificationVO>, bool> callback, bool isRequiredBanner = false)
		{
			var dataStore = DataStore.Instance.NotificationData;
			if (!dataStore.NeedUpdate) {
				callback.Invoke( dataStore.GetNotifications().Select( n => new NotificationVO(n) ).ToList(), dataStore.IsNew);
				return;
			}


			// Called before the request is sent, so it takes effect even before the response
			// arrives.
			dataStore.DisableUpdate();
			ProductServerConnection.ApiCall( new GetNotificationRequest(-1, isRequiredBanner), (GetNotificationResponse res) => {
				// Home banners are passed to the store only when they were requested; otherwise
				// null is passed.
				dataStore.Update (res.Notifications, isRequiredBanner ? res.HomeBanners : null);
				callback.Invoke( dataStore.GetNotifications().Select( n => new NotificationVO(n) ).ToList(), dataStore.IsNew);
			});
		}

		/// <summary>
		/// お知らせを指定して詳細を取得（ない場合はnull）
		/// </summary>
		public static void Get(int notificationId, Action<NotificationVO> callback)
		{
			var n = DataStore.Instance.NotificationData.GetNotification(notificationId);
			if (n != null)
			{
				callback.Invoke( new NotificationVO(n) );
				return;
			}

			ProductServerConnection.ApiCall( new GetNotificationRequest(notificationId, false), 
				(GetNotificationResponse res) => {

					var notifications = res.Notifications;
					// An empty result or a null first entry gives the callback null.
					callback(notifications.Length == 0 || notifications[0] == null ? null : new NotificationVO(notifications[0]));
			});
		}
	}
}
