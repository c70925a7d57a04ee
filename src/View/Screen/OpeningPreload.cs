/*
 * Starts seven asset loads for the opening: the popup prefabs, the common sound and UI, and the
 * loading animation go into the common cache, and the caution background goes into the opening
 * cache. Each completion callback adds one to count, and Done turns true once count reaches the
 * total of 7, which is set before any load starts.
 */
using UnityEngine;

namespace Product.View.Screen {
  public class OpeningPreload : IPreload {
    private int total;
    private int count;

    #region from IPreload

    public bool Done {
      get { return total == count; }
    }

    public void Load() {
      total = 7;
      count = 0;
      ResourceManager.LoadAsync("Common/PopupParts/PopupBaseParts", ResourceCacheKey.Common, path => { count++; });
      ResourceManager.LoadAsync("Common/PopupParts/PopupContentBaseParts", ResourceCacheKey.Common, path => { count++; });
      ResourceManager.LoadAsync("Common/PopupParts/SimplePopupParts", ResourceCacheKey.Common, path => { count++; });
      ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, path => { count++; });
      ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, path => { count++; });
      // The move to Title shows the scene loading overlay, which takes its animation from here.
      ResourceManager.LoadAsync<GameObject>("anim_loading|LoadingAnimation", ResourceCacheKey.Common, path => { count++; });
      ResourceManager.LoadAsync("bg_opening|caution_bg", ResourceCacheKey.Opening, path => { count++; });
    }

    #endregion
  }
}
