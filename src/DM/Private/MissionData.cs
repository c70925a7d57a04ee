/*
 * Caches mission statistics keyed by MissionMId. The array Update passes each element to the
 * single-item Update, which inserts new ids and overwrites existing ones, so a later duplicate in
 * one array wins and this class removes nothing.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// ミッションデータ
	/// </summary>
	public class MissionData
	{
		public Dictionary<int, MissionStatistic> Statistics { get; private set; }

		public MissionData()
		{
			Statistics = new Dictionary<int, MissionStatistic>();
		}

		/// <summary>
		/// データを更新
		/// </summary>
		public void Update(MissionStatistic[] data)
		{
			foreach (MissionStatistic m in data)
			{
				Update(m);
			}
		}

		/// <summary>
		/// データを更新
		/// </summary>
		public void Update(MissionStatistic data)
		{
			if (Statistics.ContainsKey(data.MissionMId))
			{
				Statistics[data.MissionMId] = data;
			}
			else
			{
				Statistics.Add(data.MissionMId, data);
			}
		}
	}
}
