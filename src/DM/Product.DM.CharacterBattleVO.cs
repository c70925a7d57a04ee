/*
 * Adds the master's jump flag to the base character view for battle use.
 */
namespace Product.DM {
  public class CharacterBattleVO : CharacterVO {
    public CharacterBattleVO(int characterMId) : base(characterMId) {}

    // 跳ねることができるか
    public bool IsJump { get { return master.IsJump; } }
  }
}
