namespace Product.View.Model
{
    /// <summary>
    /// キャラクターのフェードアウトコマンド
    /// </summary>
    /// <remarks>
    /// Param1 is the character id; it acts on that character's portrait.
    /// </remarks>
    public class StoryCharacterFadeOutCommand : StoryCharacterCommandBase
    {
        public StoryCharacterFadeOutCommand(StoryActionInfo info)
            : base(info)
        {
        }
    }
}
