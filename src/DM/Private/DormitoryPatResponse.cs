/*
 * The response to a pat action, holding updated care info, updated pat info, the changed user
 * items and the changed mission statistics. Both single-object getters return null when the stored
 * object's ThisIsNotNull is false. Both array getters null out such entries in the stored array
 * before returning it.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DormitoryPatResponse : ApiResponseData {
    [SerializeField]
    private CharacterCareInfo updated_character_care_info;

    [SerializeField]
    private PatInfo updated_pat_info;

    [SerializeField]
    private UserItem[] updated_items;

    [SerializeField]
    private MissionStatistic[] updated_mission_statistics;


    public DormitoryPatResponse(CharacterCareInfo updated_character_care_info, PatInfo updated_pat_info, UserItem[] updated_items, MissionStatistic[] updated_mission_statistics) {
      n = true;
      this.updated_character_care_info = updated_character_care_info;
      this.updated_pat_info = updated_pat_info;
      this.updated_items = updated_items;
      this.updated_mission_statistics = updated_mission_statistics;
    }

    public CharacterCareInfo UpdatedCharacterCareInfo {
      get { return updated_character_care_info.ThisIsNotNull ? updated_character_care_info : null; }
      set { updated_character_care_info = value; }
    }

    public PatInfo UpdatedPatInfo {
      // Like UpdatedCharacterCareInfo, this reads ThisIsNotNull on the stored reference directly,
      // so the field must be non-null.
      get { return updated_pat_info.ThisIsNotNull ? updated_pat_info : null; }
      set { updated_pat_info = value; }
    }

    public UserItem[] UpdatedItems {
      // The loop writes into the field's own array, and later reads return the same array with the
      // same entries nulled. The array must not be null, since Length is read first.
      get { for (int i = 0;i < updated_items.Length;i++) { if (updated_items[i] == null || !updated_items[i].ThisIsNotNull) { updated_items[i] = null; } }
return updated_items; }
      set { updated_items = value; }
    }

    public MissionStatistic[] UpdatedMissionStatistics {
      get { for (int i = 0;i < updated_mission_statistics.Length;i++) { if (updated_mission_statistics[i] == null || !updated_mission_statistics[i].ThisIsNotNull) { updated_mission_statistics[i] = null; } }
return updated_mission_statistics; }
      set { updated_mission_statistics = value; }
    }

  }

}
