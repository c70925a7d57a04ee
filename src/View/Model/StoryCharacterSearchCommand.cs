namespace Product.View.Model
{
    /// <summary>
    /// キャラクターが移動して辺りを見回すコマンド（止めるまで繰り返す）
    /// </summary>
    /// <remarks>
    /// Param1 is the character id, Param2 the position to move to.
    /// </remarks>
    public class StoryCharacterSearchCommand : StoryCharacterCommandBase
    {
        public StoryCharacterPosition ToPosition { get; private set; }

        public StoryCharacterSearchCommand(StoryActionInfo info)
            : base(info)
        {
            ToPosition = ParsePosition(info.Param2);
        }
    }
}
