/*
 * Adds no behaviour to the show command; it only gives fade-in actions their own type.
 */
namespace Product.View.Model
{
    /// <summary>
    /// キャラクターのフェードイン表示コマンド
    /// </summary>
    public class StoryCharacterFadeInCommand : StoryCharacterShowCommand
    {
        public StoryCharacterFadeInCommand(StoryActionInfo info)
            : base(info)
        {
        }
    }
}
