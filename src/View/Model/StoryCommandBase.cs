/*
 * Base of the story commands: it copies the action type and turn from the action info, and each
 * subclass states which command category the view runs it as.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// コマンドの基底クラス。
    /// DMから取得したコマンド情報からViewが実行するコマンドを生成して返す。
    /// </summary>
    public abstract class StoryCommandBase : IStoryCommand
    {
        public StoryActionType ActionType { get; private set; }
        public int Turn { get; private set; }

        protected StoryCommandBase(StoryActionInfo info)
        {
            ActionType = info.ActionType;
            Turn = info.Turn;
        }

        public abstract StoryCommandType CommandType { get; }
    }
}
