/*
 * The response to using a care item, holding updated care info and the changed user items, with no
 * mission statistics field.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class DormitoryUseCareItemResponse : ApiResponseData {
    [SerializeField]
    private CharacterCareInfo updated_character_care_info;

    [SerializeField]
    private UserItem[] updated_items;


    public DormitoryUseCareItemResponse(CharacterCareInfo updated_character_care_info, UserItem[] updated_items) {
      n = true;
      this.updated_character_care_info = updated_character_care_info;
      this.updated_items = updated_items;
    }

    public CharacterCareInfo UpdatedCharacterCareInfo {
      // Returns null when the stored object's ThisIsNotNull is false; the field itself must be
      // non-null.
      get { return updated_character_care_info.ThisIsNotNull ? updated_character_care_info : null; }
      set { updated_character_care_info = value; }
    }

    public UserItem[] UpdatedItems {
      // Overwrites filtered entries in the stored array, then returns it. A null array is not
      // accepted because Length is read first.
      get { for (int i = 0;i < updated_items.Length;i++) { if (updated_items[i] == null || !updated_items[i].ThisIsNotNull) { updated_items[i] = null; } }
return updated_items; }
      set { updated_items = value; }
    }

  }

}
