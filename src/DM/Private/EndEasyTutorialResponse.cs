/*
 * The response to ending an easy tutorial, carrying an array of EasyTutorialProgress entries.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class EndEasyTutorialResponse : ApiResponseData {
    [SerializeField]
    private EasyTutorialProgress[] easy_tutorial_progresses;


    public EndEasyTutorialResponse(EasyTutorialProgress[] easy_tutorial_progresses) {
      n = true;
      this.easy_tutorial_progresses = easy_tutorial_progresses;
    }

    public EasyTutorialProgress[] EasyTutorialProgresses {
      // Replaces with null, inside the stored array, each entry that is null or has ThisIsNotNull
      // false, and returns that array, which must be non-null.
      get { for (int i = 0;i < easy_tutorial_progresses.Length;i++) { if (easy_tutorial_progresses[i] == null || !easy_tutorial_progresses[i].ThisIsNotNull) { easy_tutorial_progresses[i] = null; } }
return easy_tutorial_progresses; }
      set { easy_tutorial_progresses = value; }
    }

  }

}
