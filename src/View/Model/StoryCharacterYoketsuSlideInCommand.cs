namespace Product.View.Model
{
    /// <summary>
    /// キャラクターが妖穴に吸い込まれて消えるコマンド
    /// </summary>
    /// <remarks>
    /// Param1 is the character id, Param2 the position to move to.
    /// </remarks>
    public class StoryCharacterYoketsuSlideInCommand : StoryCharacterCommandBase
    {
        public StoryCharacterPosition ToPosition { get; private set; }

        public StoryCharacterYoketsuSlideInCommand(StoryActionInfo info)
            : base(info)
        {
            ToPosition = ParsePosition(info.Param2);
        }
    }
}
