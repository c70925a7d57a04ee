/*
 * Caches the present list and the paged present history. The present list is refetched only after
 * AppParameter.PresentBoxUpdateInterval has passed since UpdatePresentItems last set
 * presentItemsLastUpdateAt, and ResetLastUpdateAt sets that time to zero to force a refetch.
 * History pages stay cached by page number until ClearHistoryCache.
 */
using System.Collections.Generic;
using System.Linq;

namespace Product.DM.Private
{
	/// <summary>
	/// プレゼントボックスデータ
	/// </summary>
	public class PresentBoxData
	{
		/// <summary>
		/// プレゼント情報を更新するか
		/// </summary>
		public bool IsNeedPresentItemsUpdate
		{
			get
			{
				// When the update time is 0, before any update or after ResetLastUpdateAt, this is
				// true once Clock.Now() reaches the interval.
				return Clock.Now() - this.presentItemsLastUpdateAt >= AppParameter.PresentBoxUpdateInterval;
			}
		}

		/// <summary>
		/// プレゼント情報
		/// </summary>
		public List<PresentItemVO> PresentItems { get; private set; }

		/// <summary>
		/// すべてのプレゼントID
		/// </summary>
		public long[] AllPresentIds { get; private set; }

		/// <summary>
		/// プレゼントヒストリ情報
		/// </summary>
		private readonly Dictionary<int, List<PresentItemVO>> historyItems;

		/// <summary>
		/// プレゼント情報を取得した時間
		/// </summary>
		private long presentItemsLastUpdateAt;

		public PresentBoxData()
		{
			this.historyItems = new Dictionary<int, List<PresentItemVO>>();
			this.PresentItems = new List<PresentItemVO>();
		}

		/// <summary>
		/// プレゼント情報を更新
		/// </summary>
		public void UpdatePresentItems(PresentItem[] presentItems)
		{
			// AllPresentIds stays null until this method first runs.
			this.AllPresentIds = presentItems.Select(p => p.Id).ToArray();
			this.PresentItems = presentItems.Select(p => new PresentItemVO(p)).ToList();
			this.presentItemsLastUpdateAt = Clock.Now();
		}

		/// <summary>
		/// プレゼントヒストリ情報を更新
		/// </summary>
		public void UpdateHistroyItems(int pageNo, PresentItem[] historyItems)
		{
			// Dictionary.Add throws on a page number that is already cached, so call
			// ClearHistoryCache before loading pages again.
			this.historyItems.Add(pageNo, historyItems.Select(p => new PresentItemVO(p)).ToList());
		}

		/// <summary>
		/// プレゼントヒストリ
		/// </summary>
		public List<PresentItemVO> GetHistroyPageItems(int pageNo)
		{
			List<PresentItemVO> presentItems;

			if (historyItems.TryGetValue(pageNo, out presentItems))
			{
				return presentItems;
			}

			// null means the page is not cached.
			return null;
		}

		/// <summary>
		/// プレゼントヒストリのキャッシュクリア
		/// </summary>
		public void ClearHistoryCache()
		{
			historyItems.Clear();
		}

		/// <summary>
		/// プレゼント一覧情報更新日時リセット
		/// </summary>
		public void ResetLastUpdateAt()
		{
			presentItemsLastUpdateAt = 0;
		}
	}
}
