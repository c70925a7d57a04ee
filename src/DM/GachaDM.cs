/*
 * Wraps the gacha master data and the gacha server calls for UI code. Gacha lists come from
 * GachaMaster rows, filtered by resource type and then by each GachaVO's open state. Emission
 * rates are grouped by rarity against a single total weight. Pulls and history are asynchronous
 * server calls that answer through callbacks, and a successful pull updates the shared DataStore
 * caches before the caller's callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM.Private;

namespace Product.DM
{
	/// <summary>
	/// ガチャデータクラス
	/// </summary>
	public static class GachaDM
	{
		/// <summary>
		/// ガチャ種別
		/// </summary>
		public enum GachaType
		{
			/// <summary>
			/// Each value maps to a resource_type filter in GetGachaMasterCondition: Money to one
			/// type, Bookmark to seven, Point to StarGrail.
			/// </summary>
			Money,
			Bookmark,
			Point,
		}

		/// <summary>
		/// 指定したガチャを取得する
		/// </summary>
		/// <param name="id">ガチャID</param>
		/// <returns>ガチャ情報</returns>
		public static GachaVO GetGacha(int id)
		{
			// A missing master yields null rather than an exception, so callers must null-check
			// the result.
			var master = GachaMaster.Get(id);
			return master == null ? null : new GachaVO(master);
		}

		/// <summary>
		/// 開催しているガチャ情報一覧取得
		/// </summary>
		/// <param name="gachaType">ガチャ種別</param>
		/// <returns>ガチャ情報一覧</returns>
		public static GachaVO[] GetOpenGacha(GachaType gachaType)
		{
			// The condition already orders rows by order_num, and Where keeps that order. The
			// open-period check is done on the VO after conversion, not in the query.
			return GachaMaster.GetList(GetGachaMasterCondition(gachaType))
				.Select(m => new GachaVO(m))
				.Where(vo => vo.IsOpen)
				.ToArray();
		}

		/// <summary>
		/// 指定したガチャの排出率情報取得
		/// </summary>
		/// <param name="gachaId">ガチャID</param>
		/// <returns>排出率情報</returns>
		public static GachaRateVO[] GetEmissionRates(int gachaId)
		{
			var masterList = GachaEmissionMaster.GetList( "WHERE gacha_m_id={0} ORDER BY order_num ASC".F( gachaId ) );

			// A single total across every rarity is passed to every group. For example, weights 2
			// and 3 for one rarity and 5 for another give both groups a totalWeight of 10.
			var totalWeight = 0;
			var dictionary = new Dictionary<int, IList<GachaEmissionVO>>();
			GachaEmissionVO vo = null;

			for (int i = 0; i < masterList.Count; i++)
			{
				totalWeight += masterList[i].Weight;
				vo = new GachaEmissionVO(masterList[i]);
				// Groups entries by rarity and keeps the order_num order inside each group.
				if (!dictionary.ContainsKey(vo.Rare)) dictionary.Add(vo.Rare, new List<GachaEmissionVO>());
				dictionary[vo.Rare].Add(vo);
			}

			var rateList = dictionary.Select(kv => new GachaRateVO(kv.Key, totalWeight, kv.Value)).ToList();
			// Dictionary enumeration order is not relied on, so the final order comes from
			// GachaRateVO's own comparison.
			rateList.Sort();
			return rateList.ToArray();
		}

		/// <summary>
		/// 指定したガチャを1回回す
		/// </summary>
		/// <param name="gachaMId">ガチャマスタID</param>
		/// <param name="callback">ガチャ実行時レスポンス</param>
		/// <param name="onGachaNotOpen">ガチャが期間外だった時</param>
		/// <param name="onNotEnoughResource">ガチャに必要なリソースが不足していた時</param>
		public static void ExecuteOne(int gachaMId, Action<GachaExecuteVO> callback, Action onGachaNotOpen, Action onNotEnoughResource)
		{
			Execute(gachaMId, 1, callback, onGachaNotOpen, onNotEnoughResource);
		}

		/// <summary>
		/// 指定したガチャを10回回す
		/// </summary>
		/// <param name="gachaMId">ガチャマスタID</param>
		/// <param name="callback">ガチャ実行時レスポンス</param>
		/// <param name="onGachaNotOpen">ガチャが期間外だった時</param>
		/// <param name="onNotEnoughResource">ガチャに必要なリソースが不足していた時</param>
		public static void ExecuteTen(int gachaMId, Action<GachaExecuteVO> callback, Action onGachaNotOpen, Action onNotEnoughResource)
		{
			Execute(gachaMId, 10, callback, onGachaNotOpen, onNotEnoughResource);
		}

		/// <summary>
		/// ガチャ履歴取得
		/// </summary>
		/// <param name="callback">ガチャ履歴取得後の処理</param>
		public static void GetHistory(Action<GachaHistoryVO[]> callback)
		{
			var request = new GachaHistoryRequest();
			// Each history entry is converted one to one and handed over as an array.
			ProductServerConnection.ApiCall<GachaHistoryRequest, GachaHistoryResponse>(request,
				(res) =>
				{
					callback.SafeInvoke(res.Histories.Select(d => new GachaHistoryVO(d)).ToArray());
				});
		}

		/// <summary>
		/// Builds the WHERE/ORDER clause passed to GachaMaster.GetList for each GachaType.
		/// </summary>
		private static string GetGachaMasterCondition(GachaType type)
		{
			switch (type)
			{
				case GachaType.Money:       return "WHERE resource_type={0} ORDER BY order_num".F((int)GachaResourceType.Money);
				case GachaType.Bookmark:    return "WHERE resource_type={0} OR resource_type={1} OR resource_type={2} OR resource_type={3} OR resource_type={4} OR resource_type={5} OR resource_type={6} ORDER BY order_num".F((int)GachaResourceType.Star, (int)GachaResourceType.Coin, (int)GachaResourceType.StarCoin, (int)GachaResourceType.GuildPoint, (int)GachaResourceType.PlayPoint, (int)GachaResourceType.TrialPoint, (int)GachaResourceType.StarNeo);
				case GachaType.Point:       return "WHERE resource_type={0} ORDER BY order_num".F((int)GachaResourceType.StarGrail);
				default: break;
			}

			// A GachaType added without a case here fails at runtime with this exception.
			throw new NotImplementedException("gacha type {0} is not implements.".F(type));
		}

		/// <summary>
		/// ガチャを引く
		/// </summary>
		/// <param name="gachaMId">ガチャマスタID</param>
		/// <param name="count">実施回数</param>
		/// <param name="callback">ガチャ実行時レスポンス</param>
		/// <param name="onGachaNotOpen">ガチャが期間外だった時</param>
		/// <param name="onNotEnoughResource">ガチャに必要なリソースが不足していた時</param>
		private static void Execute(int gachaMId, int count, Action<GachaExecuteVO> callback, Action onGachaNotOpen, Action onNotEnoughResource)
		{
			// count is 1 or 10, since only ExecuteOne and ExecuteTen call this.
			var request = new GachaExecuteRequest(gachaMId, count);
			ProductServerConnection.ApiCall<GachaExecuteRequest, GachaExecuteResponse>(request,
				(res) =>
				{
					// The cached user, item, character and mission data are updated before the
					// callback, so the callback already sees the post-pull state.
					DataStore.Instance.UserData.Update(res.UpdatedUserStatus);
					DataStore.Instance.ItemData.Update(res.UpdatedItems);
					DataStore.Instance.CharacterData.Update(res.UpdatedStudents);
					DataStore.Instance.CharacterData.Update(res.UpdatedStudentAlbums);
					DataStore.Instance.CharacterData.Update(res.UpdatedYokais);
					DataStore.Instance.CharacterData.Update(res.UpdatedYokaiAlbums);
					DataStore.Instance.MissionData.Update(res.UpdatedMissionStatistics);
					if (res.ExistMoveToPresentBox)
					{
						// The present box is only flagged by resetting its last-update time; its
						// contents are not refetched here.
						DataStore.Instance.PresentBoxData.ResetLastUpdateAt();
					}
					callback.SafeInvoke(new GachaExecuteVO(res));
				},
				new Dictionary<ApplicationError, Action<GachaExecuteResponse>>()
				{
					{ApplicationError.GachaNotOpen, (res) => { onGachaNotOpen(); }},
					{ApplicationError.NotEnoughResource, (res) => { onNotEnoughResource(); }},
				});
		}
	}
}
