using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// キャラクターコマンドの基底クラス
    /// </summary>
    /// <remarks>
    /// Param1 is the character id. Two character commands are equal when they name the same
    /// character, which is how a command finds the portrait it acts on.
    /// </remarks>
    public abstract class StoryCharacterCommandBase : StoryCommandBase
    {
        public int CharacterMId { get; private set; }

        protected StoryCharacterCommandBase(StoryActionInfo info)
            : base(info)
        {
            // Param1 must be an integer character id or parsing throws.
            CharacterMId = int.Parse(info.Param1);
        }

        public override StoryCommandType CommandType
        {
            get { return StoryCommandType.Character; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var command = obj as StoryCharacterCommandBase;
            if (command == null) return false;

            return command.CharacterMId == CharacterMId;
        }

        public override int GetHashCode()
        {
            return CharacterMId;
        }

        /// <summary>
        /// 立ち位置の値を読む
        /// </summary>
        protected static StoryCharacterPosition ParsePosition(string param)
        {
            return (StoryCharacterPosition)int.Parse(param);
        }
    }
}
