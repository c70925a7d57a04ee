namespace Product.View.Model
{
    /// <summary>
    /// キャラクターの移動コマンド
    /// </summary>
    /// <remarks>
    /// Param1 is the character id, Param2 the position to move to.
    /// </remarks>
    public class StoryCharacterSlideCommand : StoryCharacterCommandBase
    {
        public StoryCharacterPosition ToPosition { get; private set; }

        public StoryCharacterSlideCommand(StoryActionInfo info)
            : base(info)
        {
            ToPosition = ParsePosition(info.Param2);
        }
    }
}
