/*
 * Holds one deck: an index, a main-deck flag, a name and ten card slots (three student, two sub
 * student and five yokai). Each slot is stored as a Long wrapper around a nullable long. The
 * constructor and every slot setter wrap their long? argument in a new Long. Every slot getter
 * unwraps it back to long?, returning null when the wrapper is missing or reports ThisIsNotNull
 * false. Index, IsMainDeck and Name read and write their fields directly.
 */
using System;
using UnityEngine;

namespace Product.DM.Private {
  [Serializable]
  public class Deck : ApiParamBase {
    [SerializeField]
    private int index;

    /// <summary>
    /// is_main_deck is a plain flag on this object; nothing here keeps it exclusive across decks.
    /// </summary>
    [SerializeField]
    private bool is_main_deck;

    [SerializeField]
    private string name;

    /// <summary>
    /// Each slot field is a Long wrapper that the constructor and the setters replace with a new
    /// wrapper rather than modify.
    /// </summary>
    [SerializeField]
    private Long student_card1;

    [SerializeField]
    private Long student_card2;

    [SerializeField]
    private Long student_card3;

    [SerializeField]
    private Long sub_student_card1;

    [SerializeField]
    private Long sub_student_card2;

    [SerializeField]
    private Long yokai_card1;

    [SerializeField]
    private Long yokai_card2;

    [SerializeField]
    private Long yokai_card3;

    [SerializeField]
    private Long yokai_card4;

    [SerializeField]
    private Long yokai_card5;


    /// <summary>
    /// Takes the ten slot values in the same order as the fields: student 1 to 3, sub student 1 to
    /// 2, then yokai 1 to 5. A null argument is still wrapped in a new Long rather than left as a
    /// null field.
    /// </summary>
    public Deck(int index, bool is_main_deck, string name, long? student_card1, long? student_card2, long? student_card3, long? sub_student_card1, long? sub_student_card2, long? yokai_card1, long? yokai_card2, long? yokai_card3, long? yokai_card4, long? yokai_card5) {
      n = true;
      this.index = index;
      this.is_main_deck = is_main_deck;
      this.name = name;
      this.student_card1 = new Long(student_card1);
      this.student_card2 = new Long(student_card2);
      this.student_card3 = new Long(student_card3);
      this.sub_student_card1 = new Long(sub_student_card1);
      this.sub_student_card2 = new Long(sub_student_card2);
      this.yokai_card1 = new Long(yokai_card1);
      this.yokai_card2 = new Long(yokai_card2);
      this.yokai_card3 = new Long(yokai_card3);
      this.yokai_card4 = new Long(yokai_card4);
      this.yokai_card5 = new Long(yokai_card5);
    }

    public int Index {
      get { return index; }
      set { index = value; }
    }

    public bool IsMainDeck {
      get { return is_main_deck; }
      set { is_main_deck = value; }
    }

    public string Name {
      get { return name; }
      set { name = value; }
    }

    public long? StudentCard1 {
      // Returns null if the field is null or its ThisIsNotNull is false; otherwise it returns the
      // wrapped Value as long?. For example, a wrapper whose Value is 42 and whose ThisIsNotNull
      // is true yields 42.
      get { return student_card1 == null || !student_card1.ThisIsNotNull ? ((long?) null) : (long?) student_card1.Value; }
      set { student_card1 = new Long(value); }
    }

    public long? StudentCard2 {
      get { return student_card2 == null || !student_card2.ThisIsNotNull ? ((long?) null) : (long?) student_card2.Value; }
      set { student_card2 = new Long(value); }
    }

    public long? StudentCard3 {
      get { return student_card3 == null || !student_card3.ThisIsNotNull ? ((long?) null) : (long?) student_card3.Value; }
      set { student_card3 = new Long(value); }
    }

    public long? SubStudentCard1 {
      get { return sub_student_card1 == null || !sub_student_card1.ThisIsNotNull ? ((long?) null) : (long?) sub_student_card1.Value; }
      set { sub_student_card1 = new Long(value); }
    }

    public long? SubStudentCard2 {
      get { return sub_student_card2 == null || !sub_student_card2.ThisIsNotNull ? ((long?) null) : (long?) sub_student_card2.Value; }
      set { sub_student_card2 = new Long(value); }
    }

    /// <summary>
    /// The yokai slots follow the same unwrap rule as the student slots above.
    /// </summary>
    public long? YokaiCard1 {
      get { return yokai_card1 == null || !yokai_card1.ThisIsNotNull ? ((long?) null) : (long?) yokai_card1.Value; }
      set { yokai_card1 = new Long(value); }
    }

    public long? YokaiCard2 {
      get { return yokai_card2 == null || !yokai_card2.ThisIsNotNull ? ((long?) null) : (long?) yokai_card2.Value; }
      set { yokai_card2 = new Long(value); }
    }

    public long? YokaiCard3 {
      get { return yokai_card3 == null || !yokai_card3.ThisIsNotNull ? ((long?) null) : (long?) yokai_card3.Value; }
      set { yokai_card3 = new Long(value); }
    }

    public long? YokaiCard4 {
      get { return yokai_card4 == null || !yokai_card4.ThisIsNotNull ? ((long?) null) : (long?) yokai_card4.Value; }
      set { yokai_card4 = new Long(value); }
    }

    public long? YokaiCard5 {
      get { return yokai_card5 == null || !yokai_card5.ThisIsNotNull ? ((long?) null) : (long?) yokai_card5.Value; }
      set { yokai_card5 = new Long(value); }
    }

  }

}
