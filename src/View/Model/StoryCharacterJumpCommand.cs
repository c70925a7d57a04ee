using System.Globalization;

namespace Product.View.Model
{
    /// <summary>
    /// キャラクターのジャンプコマンド
    /// </summary>
    /// <remarks>
    /// Param1 character id, Param2 number of jumps, Param3 jump height, Param4 seconds for each
    /// half of a jump.
    /// </remarks>
    public class StoryCharacterJumpCommand : StoryCharacterCommandBase
    {
        public int Count { get; private set; }
        public float Height { get; private set; }
        public float Speed { get; private set; }

        public StoryCharacterJumpCommand(StoryActionInfo info)
            : base(info)
        {
            Count = int.Parse(info.Param2);
            Height = float.Parse(info.Param3, CultureInfo.InvariantCulture);
            Speed = float.Parse(info.Param4, CultureInfo.InvariantCulture);
        }
    }
}
