/*
 * Command that changes which character is active, taking the character id from Param1 as an
 * integer. Equality and the hash use only that id.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// キャラのアクティブ変更コマンド
    /// </summary>
    public class StoryCharacterActiveCommand : StoryCommandBase
    {
        public int CharacterMId { get; private set; }

        public StoryCharacterActiveCommand(StoryActionInfo info)
            : base(info)
        {
            // int.Parse throws on a missing or non-numeric Param1, and that exception also stops
            // the whole sequence from being built.
            CharacterMId = int.Parse(info.Param1);
        }

        public override StoryCommandType CommandType
        {
            get { return StoryCommandType.Serif; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var command = obj as StoryCharacterActiveCommand;
            if (command == null) return false;

            return command.CharacterMId == CharacterMId;
        }

        public override int GetHashCode()
        {
            return CharacterMId;
        }
    }
}
