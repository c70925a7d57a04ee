namespace Product.View.Model
{
    /// <summary>
    /// キャラクターに妖穴のオーラを掛けるコマンド
    /// </summary>
    /// <remarks>
    /// Param1 is the character id; it acts on that character's portrait.
    /// </remarks>
    public class StoryCharacterYoketsuInCommand : StoryCharacterCommandBase
    {
        public StoryCharacterYoketsuInCommand(StoryActionInfo info)
            : base(info)
        {
        }
    }
}
