/*
 * Exposes the character master's profile strings. Each property reads the master held by
 * CharacterVO on every access, so nothing is copied.
 */
namespace Product.DM {
  // キャラクタプロフィールVO
  public class CharacterProfileVO : CharacterVO {


    // よみがな
    public string Kana { get { return master.Kana; } }

    // 声優名
    public string Cv { get { return master.Cv; } }

    // テーマ
    public string Theme { get { return master.Theme; } }

    // 身長
    public string Height { get { return master.Height; } }

    // 得意技
    public string Talent { get { return master.Talent; } }

    // 説明
    public string Description { get { return master.Description; } }

    // 居室番号
    public string RoomNo { get { return master.RoomNo; } }

    // 学年
    public string Grade { get { return master.Grade; } }

    // 生年月日
    public string Birthday { get { return master.Birthday; } }

    // 妖怪(cs_type)
    public string YokaiType { get { return master.YokaiType; } }

    // 好きなもの
    public string Favorite { get { return master.Favorite; } }

    // ルーティン
    public string Routine { get { return master.Routine; } }

    /// <summary>
    /// The base constructor loads the master by id.
    /// </summary>
    public CharacterProfileVO(int characterMId) : base(characterMId) {}
  }
}
