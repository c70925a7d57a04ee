namespace Product.View.Model
{
    /// <summary>
    /// キャラクターのスライドアウトコマンド（移動後に消える）
    /// </summary>
    /// <remarks>
    /// Param1 is the character id, Param2 the position to move to.
    /// </remarks>
    public class StoryCharacterSlideOutCommand : StoryCharacterCommandBase
    {
        public StoryCharacterPosition ToPosition { get; private set; }

        public StoryCharacterSlideOutCommand(StoryActionInfo info)
            : base(info)
        {
            ToPosition = ParsePosition(info.Param2);
        }
    }
}
