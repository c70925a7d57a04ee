/*
 * Fetches login bonuses. The server is called only when a login bonus master is active now and the
 * store still needs a fetch; otherwise the callback gets an empty list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Product.DM.Private;

using UnityEngine;

namespace Product.DM
{
	/// <summary>
	/// ログインボーナスのマスタ取得とサーバー接続
	/// </summary>
	public static class LoginBonusDM
	{
		/// <summary>
		/// クライアント側でマスタを見て取れるだけのログインボーナスを取得し、
		/// サーバーに対して、マスタ情報を元にチェックし受取、マスタ更新の要求をだー
		/// </summary>
		public static void Fetch (Action<List<LoginBonusVO>> callback)
		{
			// True when no master row satisfies start_at <= now < end_at.
			var hasItemMaster = LoginBonusMaster.GetList(string.Format("WHERE start_at <= {0} and {0} < end_at", Clock.Now())).Count == 0;

			var dataStore = DataStore.Instance.LoginBonusData;
			if (hasItemMaster || !dataStore.NeedFetchLoginBonus) {
				OnNoLoginBonus (callback, hasItemMaster);
			}
			else {
				ProductServerConnection.ApiCall( new FetchLoginBonusRequest(), 
					( (FetchLoginBonusResponse res) => {
						// Stores the next time and applies presents and statistics before the
						// callback receives the granted bonuses.
						dataStore.Update (res.NextTime);
						DataStore.Instance.PresentBoxData.UpdatePresentItems (res.Presents);
						DataStore.Instance.MissionData.Update (res.UpdatedStatistics);

						callback.SafeInvoke (res.ReceivedLoginBonuses.Select (r => new LoginBonusVO(r)).ToList ());
					}),
					new Dictionary<ApplicationError, Action<FetchLoginBonusResponse>>
					{
						{ ApplicationError.LoginBonusOutOfTerm, ( (FetchLoginBonusResponse _) => {
							// An out-of-term error is handled the same way as having no active
							// master.
							OnNoLoginBonus(callback, true);
						})}
					} );
			}
		}


		private static void OnNoLoginBonus(Action<List<LoginBonusVO>> callback, bool isOutOfTerm)
		{
			// The callback runs before the store's next time is reset to 0.
			callback.SafeInvoke (new List<LoginBonusVO>());

			if (isOutOfTerm) {
				DataStore.Instance.LoginBonusData.Update (0);
			}
		}
	}
}
