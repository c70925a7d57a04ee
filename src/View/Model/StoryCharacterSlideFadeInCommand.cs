namespace Product.View.Model
{
    /// <summary>
    /// キャラクターのフェードしながらスライドイン表示コマンド
    /// </summary>
    /// <remarks>
    /// Shown at Param3's position, then slides to Param5's position while fading in.
    /// </remarks>
    public class StoryCharacterSlideFadeInCommand : StoryCharacterShowCommand
    {
        public StoryCharacterPosition ToPosition { get; private set; }

        public StoryCharacterSlideFadeInCommand(StoryActionInfo info)
            : base(info)
        {
            ToPosition = ParsePosition(info.Param5);
        }
    }
}
