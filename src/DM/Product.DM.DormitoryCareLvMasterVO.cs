/*
 * One care-level row from the student or yokai care-level master, chosen by character type. The
 * common constructor finds the highest level whose point threshold is at or below the given
 * points, together with the table's top level. NextLv fetches level + 1, and CreateList returns
 * the levels crossed between two point totals. The constructor and NextLv treat every non-Student
 * type as yokai.
 */
using Product.DM.Private;
using System.Collections.Generic;
using System.Linq;

namespace Product.DM {

  // 寮可愛がりレベルマスタ
  public class DormitoryCareLvMasterVO {

    // 可愛がりレベル
    public int Lv { get; private set; }

    // 可愛がりポイント(前の可愛がりレベルの可愛がりポイント含む）
    public int Point { get; private set; }

    // 可愛がりアイテムID(Nullableは最終レベルが素材なしだから、サーバーからのNullableスタイルを引き継いでる)
    public int? ItemMId { get; private set; }

    // 可愛がりアイテムの数(Nullableは最終レベルが素材なしだから、サーバーからのNullableスタイルを引き継いでる)
    public int? ItemAmount { get; private set; }

    // 最大 可愛がりレベル
    public int MaxLv { get; private set; }

    // 可愛がり種別
    public CharacterType CharacterType { get { return characterType; } private set { characterType = value; } }
    /// <summary>
    /// Defaults to Other until a constructor assigns the type.
    /// </summary>
    private CharacterType characterType = CharacterType.Other;

    // 次の可愛がりレベル
    public DormitoryCareLvMasterVO NextLv {
      get {
        // Returns null when no level + 1 row exists, which means this is the last level.
        if (characterType == CharacterType.Student) {
          StudentCareLvMaster nextMaster = StudentCareLvMaster.Get(Lv + 1);
          return nextMaster == null ? null : new DormitoryCareLvMasterVO(nextMaster);
        }
        else {
          YokaiCareLvMaster nextMaster = YokaiCareLvMaster.Get(Lv + 1);
          return nextMaster == null ? null : new DormitoryCareLvMasterVO(nextMaster);
        }
      }
    }

    // 生徒用コンストラクタ
    public DormitoryCareLvMasterVO(StudentCareLvMaster master) :
      this(CharacterType.Student, master.Point) {}

    // 妖怪用コンストラクタ
    public DormitoryCareLvMasterVO(YokaiCareLvMaster master) :
      this(CharacterType.Yokai, master.Point) {}

    // 共通コンストラクタ
    public DormitoryCareLvMasterVO(CharacterType characterType, int point) {
      CharacterType = characterType;
      // Picks the highest level whose point threshold is at or below the given points. For
      // example, with thresholds 0, 100 and 250, 180 points selects the 100-point level.
      var query = string.Format("WHERE point <= {0} ORDER BY lv DESC LIMIT 1", point);
      if (characterType == CharacterType.Student) {
        // The result is used without a null check, so the table needs a row at or below the given
        // points.
        var master = StudentCareLvMaster.GetList(query).FirstOrDefault();
        Lv = master.Lv;
        Point = master.Point;
        ItemMId = master.ItemMId;
        ItemAmount = master.ItemAmount;
        // MaxLv is the highest lv in the same table.
        MaxLv = StudentCareLvMaster.GetList("ORDER BY lv DESC LIMIT 1").FirstOrDefault().Lv;
      }
      else {
        var master = YokaiCareLvMaster.GetList(query).FirstOrDefault();
        Lv = master.Lv;
        Point = master.Point;
        ItemMId = master.ItemMId;
        ItemAmount = master.ItemAmount;
        MaxLv = YokaiCareLvMaster.GetList("ORDER BY lv DESC LIMIT 1").FirstOrDefault().Lv;
      }
    }


    // リストを生成
    public static IEnumerable<DormitoryCareLvMasterVO> CreateList(DormitoryCharacterVO character, CharacterCareInfo info) {
      // Lower bound exclusive, upper bound inclusive, so only newly reached levels are returned.
      // For example, going from 90 to 260 points with thresholds 100 and 250 yields both levels.
      var query = string.Format("WHERE {0} < point AND point <= {1}", character.CareInfo.TotalPoint, info.Point);
      IEnumerable<DormitoryCareLvMasterVO> list = null;
      if (character.CharacterType == CharacterType.Student) {
        // Select is deferred, so a new VO is created per row each time the result is enumerated.
        list = StudentCareLvMaster.GetList(query).Select(m => new DormitoryCareLvMasterVO(m));
      }
      else if (character.CharacterType == CharacterType.Yokai) {
        list = YokaiCareLvMaster.GetList(query).Select(m => new DormitoryCareLvMasterVO(m));
      }
      // Null when the character is neither Student nor Yokai.
      return list;
    }
  }



}
