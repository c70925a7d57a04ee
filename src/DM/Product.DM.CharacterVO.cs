/*
 * Wraps a character master and exposes its id, name, type and belong type. Subclasses read further
 * fields through the protected master.
 */
using Product.DM.Private;

namespace Product.DM {

  // キャラクタVO
  public class CharacterVO {
    public CharacterVO(int characterMId)
      : this(CharacterMaster.Get(characterMId)) {}
    public CharacterVO(CharacterMaster master) {
      this.master = master;
    }

    // ID
    public int Id { get { return master.Id; } }

    // 名前
    public string Name { get { return master.Name; } }

    // キャラクタタイプ
    public CharacterType CharacterType { get { return master.CharacterType; } }

    // キャラクタ帰属タイプ
    public CharacterBelongType BelongType { get { return master.BelongType; } }
    /// <summary>
    /// Shared with subclasses, which read extra master fields from it.
    /// </summary>
    protected CharacterMaster master;
  }
}
