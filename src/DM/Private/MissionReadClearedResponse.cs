/*
 * Holds one array of MissionStatistic entries, the same shape as the statistics part of
 * MissionGainRewardsResponse. Its getter sets to null, in place, every entry that is null or
 * reports ThisIsNotNull false, then returns the stored array.
 */
using System;

using UnityEngine;

#pragma warning disable 219
#pragma warning disable 162

namespace Product.DM.Private
{
    [Serializable]
    public class MissionReadClearedResponse : ApiResponseData
    {
        [SerializeField]
        MissionStatistic[] updated_mission_statistics;
        /// <summary>
        /// Constructor
        /// </summary>
        public MissionReadClearedResponse(MissionStatistic[] updated_mission_statistics)
        {
            n = true;
            this.updated_mission_statistics = updated_mission_statistics;
        }
        /// <summary>
        /// updated_mission_statistics
        /// </summary>
        public MissionStatistic[] UpdatedMissionStatistics
        {
            get {
                // The field must not be null. For {s1, s2} with s2.ThisIsNotNull false, the caller
                // gets {s1, null}, and the field keeps that change.
                for (var i = 0; i < updated_mission_statistics.Length; i++)
                {
                    if(updated_mission_statistics[i] == null || ! updated_mission_statistics[i].ThisIsNotNull)
                        updated_mission_statistics[i] = null;
                }
                return updated_mission_statistics;
            }
            set { this.updated_mission_statistics = value;}
        }
    }
}
