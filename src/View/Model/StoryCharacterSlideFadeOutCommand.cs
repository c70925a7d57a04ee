namespace Product.View.Model
{
    /// <summary>
    /// キャラクターのフェードしながらスライドアウトコマンド
    /// </summary>
    /// <remarks>
    /// Param1 is the character id, Param2 the position to move to.
    /// </remarks>
    public class StoryCharacterSlideFadeOutCommand : StoryCharacterCommandBase
    {
        public StoryCharacterPosition ToPosition { get; private set; }

        public StoryCharacterSlideFadeOutCommand(StoryActionInfo info)
            : base(info)
        {
            ToPosition = ParsePosition(info.Param2);
        }
    }
}
