/*
 * Command for the story action that shows an item; all of its behaviour comes from
 * StoryItemCommandBase.
 */
namespace Product.View.Model
{
    /// <summary>
    /// アイテム表示コマンド
    /// </summary>
    public class StoryItemShowCommand : StoryItemCommandBase
    {
        public StoryItemShowCommand(StoryActionInfo info)
            : base(info)
        {
        }
    }
}
