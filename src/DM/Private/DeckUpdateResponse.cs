/*
 * The response to a deck update, carrying the mission statistics that changed.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DeckUpdateResponse : ApiResponseData {
    [SerializeField]
    private MissionStatistic[] updated_mission_statistics;


    public DeckUpdateResponse(MissionStatistic[] updated_mission_statistics) {
      n = true;
      this.updated_mission_statistics = updated_mission_statistics;
    }

    public MissionStatistic[] UpdatedMissionStatistics {
      // Nulls, in place, each entry that is null or has ThisIsNotNull false, and returns the same
      // array, which must itself be non-null.
      get { for (int i = 0;i < updated_mission_statistics.Length;i++) { if (updated_mission_statistics[i] == null || !updated_mission_statistics[i].ThisIsNotNull) { updated_mission_statistics[i] = null; } }
return updated_mission_statistics; }
      set { updated_mission_statistics = value; }
    }

  }

}
