/*
 * Editable deck with three main student slots, two support student slots and five yokai slots. A
 * deck is built from a serialized Deck, edited through the Change overloads or slot setters, and
 * written back by ToSerializableObject as card ids, with null for empty slots. The allCards
 * closures read the slots at call time, so Cost, Offense and Defence always reflect the latest
 * assignments and skip empty slots. IsEnable requires every slot except the two support slots to
 * be filled, and the cost to be within UserDM.MaxCost.
 */
using Product.DM.Private;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Product.DM {
  public class DeckVO {
    /// <summary>
    /// The default name uses index + 1, so index 0 is shown as 1.
    /// </summary>
    public DeckVO(int index) {
      Index = index;
      IsMainDeck = false;
      Name = string.Format(Localizer.Localize("DEFAULT_UNIT_NAME"), index + 1);
      // Closures are used rather than card values, so slot changes made later are still seen. The
      // order matches Students followed by Yokais.
      allCards = new List<Func<CardBaseVO>>() {
        () => Student1,
        () => Student2,
        () => Student3,
        () => SubStudent1,
        () => SubStudent2,
        () => Yokai1,
        () => Yokai2,
        () => Yokai3,
        () => Yokai4,
        () => Yokai5,
      };
    }

    /// <summary>
    /// Chains to the index constructor to build allCards and a default name, then overwrites the
    /// name and flag from the stored deck.
    /// </summary>
    public DeckVO(Deck deck) : this(deck.Index) {
      IsMainDeck = deck.IsMainDeck;
      Name = deck.Name;
      UpdateCards(deck);
    }
		
    // インデックス
    public int Index { get; private set; }

    // メインデッキか
    public bool IsMainDeck { get; private set; }

    // デッキが使えるか
    public bool IsEnable { get { return Student1 != null && Student2 != null && Student3 != null && Yokai1 != null && Yokai2 != null && Yokai3 != null && Yokai4 != null && Yokai5 != null && Cost <= UserDM.MaxCost; } }

    // 名前
    public string Name { get; private set; }

    // デッキが使うコスト
    public int Cost { get { return allCards.Where(c => c() != null).Select(c => c().Cost).Sum(); } }

    // デッキの攻撃力合計
    public int Offense { get { return allCards.Where(c => c() != null).Select(c => c().Offense).Sum(); } }

    // デッキの防御力合計
    public int Defence { get { return allCards.Where(c => c() != null).Select(c => c().Defence).Sum(); } }
		
    // 学生1枚目
    public MyStudentCardVO Student1 { get; set; }
		
    // 学生2枚目
    public MyStudentCardVO Student2 { get; set; }
		
    // 学生3枚目
    public MyStudentCardVO Student3 { get; set; }
		
    // 学生のサポート枠1枚目
    public MyStudentCardVO SubStudent1 { get; set; }
		
    // 学生のサポート枠2枚目
    public MyStudentCardVO SubStudent2 { get; set; }
		
    // 妖怪1枚目
    public MyYokaiCardVO Yokai1 { get; set; }
		
    // 妖怪2枚目
    public MyYokaiCardVO Yokai2 { get; set; }
		
    // 妖怪3枚目
    public MyYokaiCardVO Yokai3 { get; set; }
		
    // 妖怪4枚目
    public MyYokaiCardVO Yokai4 { get; set; }
		
    // 妖怪5枚目
    public MyYokaiCardVO Yokai5 { get; set; }
		
    // 学生のリスト
    public List<MyStudentCardVO> Students { get { return new List<MyStudentCardVO>() { Student1, Student2, Student3, SubStudent1, SubStudent2 }; } }
		
    // 妖怪のリスト
    public List<MyYokaiCardVO> Yokais { get { return new List<MyYokaiCardVO>() { Yokai1, Yokai2, Yokai3, Yokai4, Yokai5 }; } }

    // 入れ替える
    public void Change(CardBaseVO from, CardBaseVO to) {
      // Both cards must share a runtime type, so mixing a student with a yokai throws before any
      // cast.
      if (from.GetType() != to.GetType())
        throw new Exception("to type is different from type !!");

      // Dispatches to the student or yokai overload by type.
      if (from is MyStudentCardVO) {
        Change((MyStudentCardVO)from, (MyStudentCardVO)to);
      }
      else {
        Change((MyYokaiCardVO)from, (MyYokaiCardVO)to);
      }
    }

    public void Change(MyStudentCardVO from, MyStudentCardVO to) {
      // Student1–3 are dereferenced without null checks, so they must be filled, while support
      // slots may be empty. Only the first slot whose id matches is replaced; if none matches, the
      // deck is unchanged.
      if (Student1.Id == from.Id)
        Student1 = to;
      else if (Student2.Id == from.Id)
        Student2 = to;
      else if (Student3.Id == from.Id)
        Student3 = to;
      else if (SubStudent1 != null && SubStudent1.Id == from.Id)
        SubStudent1 = to;
      else if (SubStudent2 != null && SubStudent2.Id == from.Id)
        SubStudent2 = to;
    }

    /// <summary>
    /// Indexes 0–2 are main slots and 3–4 are support slots; anything else throws.
    /// </summary>
    public void Change(int fromIndex, MyStudentCardVO to) {
      switch (fromIndex) {
      case 0: Student1 = to; break;
      case 1: Student2 = to; break;
      case 2: Student3 = to; break;
      case 3: SubStudent1 = to; break;
      case 4: SubStudent2 = to; break;
      default: throw new Exception("invalid Index >" + fromIndex);
      }
    }

    public void Change(MyYokaiCardVO from, MyYokaiCardVO to) {
      // All five yokai slots are dereferenced without null checks, so they must be filled. Only
      // the first matching slot is replaced.
      if (Yokai1.Id == from.Id)
        Yokai1 = to;
      else if (Yokai2.Id == from.Id)
        Yokai2 = to;
      else if (Yokai3.Id == from.Id)
        Yokai3 = to;
      else if (Yokai4.Id == from.Id)
        Yokai4 = to;
      else if (Yokai5.Id == from.Id)
        Yokai5 = to;
    }

    public void Change(int fromIndex, MyYokaiCardVO to) {
      // Indexes 0–4 map to Yokai1–Yokai5; anything else throws.
      switch (fromIndex) {
      case 0: Yokai1 = to; break;
      case 1: Yokai2 = to; break;
      case 2: Yokai3 = to; break;
      case 3: Yokai4 = to; break;
      case 4: Yokai5 = to; break;
      default: throw new Exception("invalid Index >" + fromIndex);
      }
    }

    // このデータをコピーしたものを返す
    public DeckVO Copy() {
      // The copy shares the same card objects, but the index constructor gives it its own allCards
      // closures, which read the copy's slots.
      return new DeckVO(Index) {
        Name = Name,
        IsMainDeck = IsMainDeck,
        Student1 = Student1,
        Student2 = Student2,
        Student3 = Student3,
        SubStudent1 = SubStudent1,
        SubStudent2 = SubStudent2,
        Yokai1 = Yokai1,
        Yokai2 = Yokai2,
        Yokai3 = Yokai3,
        Yokai4 = Yokai4,
        Yokai5 = Yokai5,
      };
    }

    /// <summary>
    /// Replaces all ten slots from the stored deck's card data.
    /// </summary>
    public void UpdateCards(Deck deck) {
      Student1 = MyStudentCardVO.Create(deck.StudentCard1);
      Student2 = MyStudentCardVO.Create(deck.StudentCard2);
      Student3 = MyStudentCardVO.Create(deck.StudentCard3);
      SubStudent1 = MyStudentCardVO.Create(deck.SubStudentCard1);
      SubStudent2 = MyStudentCardVO.Create(deck.SubStudentCard2);
      Yokai1 = MyYokaiCardVO.Create(deck.YokaiCard1);
      Yokai2 = MyYokaiCardVO.Create(deck.YokaiCard2);
      Yokai3 = MyYokaiCardVO.Create(deck.YokaiCard3);
      Yokai4 = MyYokaiCardVO.Create(deck.YokaiCard4);
      Yokai5 = MyYokaiCardVO.Create(deck.YokaiCard5);
    }

    public Deck ToSerializableObject() {
      // Each empty slot becomes a null id; filled slots store their card Id.
      return new Deck(
        Index,
        IsMainDeck,
        Name,
        Student1 == null ? null : (long?)Student1.Id,
        Student2 == null ? null : (long?)Student2.Id,
        Student3 == null ? null : (long?)Student3.Id,
        SubStudent1 == null ? null : (long?)SubStudent1.Id,
        SubStudent2 == null ? null : (long?)SubStudent2.Id,
        Yokai1 == null ? null : (long?)Yokai1.Id,
        Yokai2 == null ? null : (long?)Yokai2.Id,
        Yokai3 == null ? null : (long?)Yokai3.Id,
        Yokai4 == null ? null : (long?)Yokai4.Id,
        Yokai5 == null ? null : (long?)Yokai5.Id);
    }

    /// <summary>
    /// Built once per instance; read by Cost, Offense and Defence.
    /// </summary>
    private readonly List<Func<CardBaseVO>> allCards;
  }
}
