/*
 * Polls every 60 seconds. After the base poll, it clears the notification store when the store
 * needs an update and is not empty.
 */
using Product.DM.Private;

namespace Product.DM
{
	public class NotificationPoller : DMPoller
	{
		public NotificationPoller()
		{
		}

		/// <summary>
		/// お知らせを定期取得する秒数
		/// </summary>
		public override int PollingInterval { get { return 60; } }

		/// <summary>
		/// お知らせの仕様
		/// 一般的なお知らせ(NewWork等を含む)はキャッシュ（ローカルストレージに保存）を使用。
		/// トラブルシューティングやアプリ最終更新等は定期ポーリングで取得し、バナー表示用に未取得なら機能側が取るようにする
		/// </summary>
		public override void Poll ()
		{
			base.Poll ();

			var dataStore = DataStore.Instance.NotificationData;
			if(dataStore.NeedUpdate && !dataStore.IsEmpty) {
				dataStore.Clear();
			}
		}
	}
}
