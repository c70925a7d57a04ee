namespace Product.View.Model
{
    /// <summary>
    /// キャラクターのスライドイン表示コマンド
    /// </summary>
    /// <remarks>
    /// Shown at Param3's position (usually off screen), then slides to Param5's position.
    /// </remarks>
    public class StoryCharacterSlideInCommand : StoryCharacterShowCommand
    {
        public StoryCharacterPosition ToPosition { get; private set; }

        public StoryCharacterSlideInCommand(StoryActionInfo info)
            : base(info)
        {
            ToPosition = ParsePosition(info.Param5);
        }
    }
}
