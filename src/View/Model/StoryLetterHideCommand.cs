/*
 * Command for the story action that hides a letter; unlike the item commands, it builds directly
 * on StoryCommandBase and reports the Letter command type.
 */
namespace Product.View.Model
{
    /// <summary>
    /// 手紙非表示コマンド
    /// </summary>
    public class StoryLetterHideCommand : StoryCommandBase
    {
        public StoryLetterHideCommand(StoryActionInfo info)
            : base(info)
        {
        }

        public override StoryCommandType CommandType
        {
            // Both the show and hide actions for a letter report the same Letter type.
            get { return StoryCommandType.Letter; }
        }
    }
}
