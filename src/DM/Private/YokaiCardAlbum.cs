/*
 * Holds only a yokai card master id, with no intimacy value unlike StudentCardAlbum. The
 * constructor sets n to true and copies the id.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class YokaiCardAlbum : ApiParamBase {
    [SerializeField]
    private int yokai_card_m_id;


    public YokaiCardAlbum(int yokai_card_m_id) {
      n = true;
      this.yokai_card_m_id = yokai_card_m_id;
    }

    public int YokaiCardMId {
      get { return yokai_card_m_id; }
      set { yokai_card_m_id = value; }
    }

  }

}
