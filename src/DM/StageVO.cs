/*
 * Stage display data with an optional drop-rate bonus and a countdown to a given end time. The
 * bonus counts only while Clock falls inside both its date range and its daily time window.
 */
using Product.DM.Private;
using UnityEngine;

namespace Product.DM
{
	public class StageVO
	{
	    private readonly long endTime;
		private StageMaster master;
	    private QuestBonusMaster questBonusMaster;

	    public StageVO(StageMaster master, QuestBonusMaster questBonusMaster, long endTime)
		{
			this.master = master;
		    this.questBonusMaster = questBonusMaster;
	        this.endTime = endTime;
		}

		public int Id
		{
			get { return master.Id; }
		}

		public string Name
		{
			get { return master.Name; }
		}

		public string Description
		{
			get { return master.Description; }
		}

		public string AssetPath
		{
			get { return master.AssetPath; }
		}

		/// <summary>
		/// False without a bonus master. Otherwise now must lie inside the bonus's half-open date
		/// range and pass Clock.IsBetweenTime for its daily StartAt and EndAt.
		/// </summary>
		public bool DropRateUp
		{
			get
			{
			    if (questBonusMaster == null)
				{
					return false;
				}
				
				var now = Clock.Now();
				return questBonusMaster.StartDateAt <= now && now < questBonusMaster.EndDateAt &&
				       Clock.IsBetweenTime(now, questBonusMaster.StartAt, questBonusMaster.EndAt);
			}
		}

		/// <summary>
		/// Time left until endTime, clamped at zero. An end 90 units ahead gives 90, and a past end
		/// gives 0.
		/// </summary>
		public long RemainTime
		{
			get { return Mathf.Max((int) (endTime - Clock.Now()), 0); }
		}
	}
}
