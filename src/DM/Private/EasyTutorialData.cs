/*
 * Keeps the latest progress for each EasyTutorialType. Update inserts or overwrites one entry per
 * type, so when one type appears twice in an array the later element wins, and types missing from
 * the array stay as they were.
 */
using System.Collections.Generic;

namespace Product.DM.Private
{
	/// <summary>
	/// かんたんチュートリアルデータ
	/// </summary>
	public class EasyTutorialData
	{
		/// <summary>
		/// かんたんチュートリアルの進行状況
		/// </summary>
		public Dictionary<EasyTutorialType, EasyTutorialProgress> Progresses { get; private set; }

		public EasyTutorialData()
		{
			Progresses = new Dictionary<EasyTutorialType, EasyTutorialProgress>();
		}

		/// <summary>
		/// データを更新
		/// </summary>
		public void Update(EasyTutorialProgress[] datas)
		{
			foreach (EasyTutorialProgress p in datas)
			{
				if (Progresses.ContainsKey(p.EasyTutorialType))
				{
					Progresses[p.EasyTutorialType] = p;
				}
				else
				{
					Progresses.Add(p.EasyTutorialType, p);
				}
			}
		}
	}
}
