using System;
using Toast.LogNCrash;

namespace Product.DM
{
	/// <summary>
	/// Crash/Log Reporting の設定、クラッシュ&ログ情報の送信設定、送信などを行います。
	/// </summary>
	public static class ToastPluginDM
	{
		/// <summary>
		/// 初期化.
		/// </summary>
		public static void Initialize()
		{
			// Only environments other than prod and test count as development, so reporting
			// is never set up in those two.
			bool isDev = AppConfig.Env != AppConfig.EnvEnum.prod && AppConfig.Env != AppConfig.EnvEnum.test;
			
			if(!isDev)
			{
				// Skipping initialization leaves LogNCrash.isInitialized false, which turns every
				// other method in this class into a no-op.
				return;
			}
			Toast.LogNCrash.Result result = LogNCrash.Initialize(AppConfig.CrashAndLogUrl, AppConfig.CrashAndLogAppKey, AppConst.AppVersion, 80, true);
			if (result.IsSuccessful)
			{
				// isDev is always true at this point, because non-development builds have already
				// returned.
				LogNCrash.SetError(isDev); // 開発バージョンのみ送信
				// Warnings are sent only from alpha.
				LogNCrash.SetWarning(isDev && AppConfig.Env == AppConfig.EnvEnum.alpha); // alpha以外ERRORに統一
				LogNCrash.SetDebugError(isDev && AppConfig.Env == AppConfig.EnvEnum.supportVer); // supportVer以外送信しない
				LogNCrash.SetDebugWarning(false); // DEBUGを送信しない
				LogNCrash.SetDebugPrint(false); // DEBUGを送信しない
				// The environment name is sent upper-cased, so reports from each build environment
				// can be told apart.
				LogNCrash.AddCustomField("Env", AppConfig.Env.ToString().ToUpper());
				LogNCrash.SetDeduplicate(true); // 重複を除外
				LogNCrash.StartSendThread();
			}
		}
		/// <summary>
		/// 会員IDを本プラグインに送信し設定.
		/// </summary>
		/// <param name="userId"></param>
		public static void SetUserId(int userId) {
			if (!LogNCrash.isInitialized) {
				return;
			}
			LogNCrash.SetUserId(userId.ToString());
		}
		/// <summary>
		/// クラッシュが時の情報項目を追加.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="val">Value.</param>
		public static void AddCustomFieldToCrashAndLog(string key, string val) {
			if (!LogNCrash.isInitialized) {
				return;
			}
			LogNCrash.AddCustomField(key, val);
		}

		/// <summary>
		/// クラッシュが時の情報項目を削除.
		/// </summary>
		/// <param name="key">Key.</param>
		public static void RemoveCustomFieldToCrashAndLog(string key) {
			if (!LogNCrash.isInitialized) {
				return;
			}
			LogNCrash.RemoveCustomField(key);
		}

		/// <summary>
		/// クラッシュが時の情報を削除.
		/// </summary>
		public static void RemoveAllCustomFieldsToCrashAndLog() {
			if (!LogNCrash.isInitialized) {
				return;
			}
			LogNCrash.RemoveAllCustomFields();
		}
	}
}
