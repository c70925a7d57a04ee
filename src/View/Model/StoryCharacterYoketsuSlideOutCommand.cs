namespace Product.View.Model
{
    /// <summary>
    /// キャラクターが妖穴から出てくる表示コマンド
    /// </summary>
    /// <remarks>
    /// Shown at Param3's position, then slides to Param5's position while the yoketsu tint fades away.
    /// </remarks>
    public class StoryCharacterYoketsuSlideOutCommand : StoryCharacterShowCommand
    {
        public StoryCharacterPosition ToPosition { get; private set; }

        public StoryCharacterYoketsuSlideOutCommand(StoryActionInfo info)
            : base(info)
        {
            ToPosition = ParsePosition(info.Param5);
        }
    }
}
