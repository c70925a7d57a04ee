/*
 * Holds a pat count and a last_pat_at value stored as a long. The constructor copies both, and the
 * properties read and write them without checks.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class PatInfo : ApiParamBase {
    [SerializeField]
    private int pat_count;

    [SerializeField]
    private long last_pat_at;


    public PatInfo(int pat_count, long last_pat_at) {
      n = true;
      this.pat_count = pat_count;
      this.last_pat_at = last_pat_at;
    }

    public int PatCount {
      get { return pat_count; }
      set { pat_count = value; }
    }

    public long LastPatAt {
      get { return last_pat_at; }
      set { last_pat_at = value; }
    }

  }

}
