/*
 * Request data for the "easy_tutorial/end_easy_tutorial" path, carrying one EasyTutorialType
 * value. IsRequireAuth is true, and the value is copied as given.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class EndEasyTutorialRequest : ApiRequestData {
    [SerializeField]
    private EasyTutorialType easy_tutorial_type;


    public EndEasyTutorialRequest(EasyTutorialType easy_tutorial_type) {
      n = true;
      this.easy_tutorial_type = easy_tutorial_type;
    }

    public override string Path {
      get { return "easy_tutorial/end_easy_tutorial"; }
    }

    public override bool IsRequireAuth {
      get { return true; }
    }

    public EasyTutorialType EasyTutorialType {
      get { return easy_tutorial_type; }
      set { easy_tutorial_type = value; }
    }

  }

}
