/*
 * One yokai card record: an instance id, its master id, exp, a limit break count, a single quest
 * skill level and a created_at long. The constructor copies the six values in parameter order, and
 * the properties read and write them without checks.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class YokaiCard : ApiParamBase {
    [SerializeField]
    private long id;

    [SerializeField]
    private int yokai_card_m_id;

    [SerializeField]
    private int exp;

    [SerializeField]
    private int limit_break_count;

    /// <summary>
    /// A single quest skill level, where StudentCard holds three.
    /// </summary>
    [SerializeField]
    private int quest_skill_lv;

    [SerializeField]
    private long created_at;


    /// <summary>
    /// exp, limit_break_count and quest_skill_lv are adjacent int parameters, so a swapped argument
    /// would compile and land in the wrong field.
    /// </summary>
    public YokaiCard(long id, int yokai_card_m_id, int exp, int limit_break_count, int quest_skill_lv, long created_at) {
      n = true;
      this.id = id;
      this.yokai_card_m_id = yokai_card_m_id;
      this.exp = exp;
      this.limit_break_count = limit_break_count;
      this.quest_skill_lv = quest_skill_lv;
      this.created_at = created_at;
    }

    public long Id {
      get { return id; }
      set { id = value; }
    }

    public int YokaiCardMId {
      get { return yokai_card_m_id; }
      set { yokai_card_m_id = value; }
    }

    public int Exp {
      get { return exp; }
      set { exp = value; }
    }

    public int LimitBreakCount {
      get { return limit_break_count; }
      set { limit_break_count = value; }
    }

    public int QuestSkillLv {
      get { return quest_skill_lv; }
      set { quest_skill_lv = value; }
    }

    public long CreatedAt {
      get { return created_at; }
      set { created_at = value; }
    }

  }

}
