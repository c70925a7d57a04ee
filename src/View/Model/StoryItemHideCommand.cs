/*
 * Command for the story action that hides an item; all of its behaviour comes from
 * StoryItemCommandBase.
 */
namespace Product.View.Model
{
    /// <summary>
    /// アイテム非表示コマンド
    /// </summary>
    public class StoryItemHideCommand : StoryItemCommandBase
    {
        public StoryItemHideCommand(StoryActionInfo info)
            : base(info)
        {
        }
    }
}
