namespace Product.View.Model
{
    /// <summary>
    /// キャラクターの妖穴のオーラを消すコマンド
    /// </summary>
    /// <remarks>
    /// Param1 is the character id; it acts on that character's portrait.
    /// </remarks>
    public class StoryCharacterYoketsuOutCommand : StoryCharacterCommandBase
    {
        public StoryCharacterYoketsuOutCommand(StoryActionInfo info)
            : base(info)
        {
        }
    }
}
