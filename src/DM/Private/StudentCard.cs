/*
 * One student card record: an instance id, its master id, exp, a limit break count, three quest
 * skill levels and a created_at long. The constructor copies all eight values in parameter order,
 * and each property reads or writes its field with no range checks.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class StudentCard : ApiParamBase {
    /// <summary>
    /// A long per-card id, separate from the int master id below.
    /// </summary>
    [SerializeField]
    private long id;

    [SerializeField]
    private int student_card_m_id;

    [SerializeField]
    private int exp;

    [SerializeField]
    private int limit_break_count;

    [SerializeField]
    private int quest_skill1_lv;

    [SerializeField]
    private int quest_skill2_lv;

    [SerializeField]
    private int quest_skill3_lv;

    [SerializeField]
    private long created_at;


    /// <summary>
    /// Parameter order matters. The three skill levels are positional ints, so swapping
    /// quest_skill1_lv and quest_skill3_lv would compile and store them in the wrong fields.
    /// </summary>
    public StudentCard(long id, int student_card_m_id, int exp, int limit_break_count, int quest_skill1_lv, int quest_skill2_lv, int quest_skill3_lv, long created_at) {
      n = true;
      this.id = id;
      this.student_card_m_id = student_card_m_id;
      this.exp = exp;
      this.limit_break_count = limit_break_count;
      this.quest_skill1_lv = quest_skill1_lv;
      this.quest_skill2_lv = quest_skill2_lv;
      this.quest_skill3_lv = quest_skill3_lv;
      this.created_at = created_at;
    }

    public long Id {
      get { return id; }
      set { id = value; }
    }

    public int StudentCardMId {
      get { return student_card_m_id; }
      set { student_card_m_id = value; }
    }

    public int Exp {
      get { return exp; }
      set { exp = value; }
    }

    public int LimitBreakCount {
      get { return limit_break_count; }
      set { limit_break_count = value; }
    }

    public int QuestSkill1Lv {
      get { return quest_skill1_lv; }
      set { quest_skill1_lv = value; }
    }

    public int QuestSkill2Lv {
      get { return quest_skill2_lv; }
      set { quest_skill2_lv = value; }
    }

    public int QuestSkill3Lv {
      get { return quest_skill3_lv; }
      set { quest_skill3_lv = value; }
    }

    public long CreatedAt {
      get { return created_at; }
      set { created_at = value; }
    }

  }

}
