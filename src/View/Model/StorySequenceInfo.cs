/*
 * Wraps one master sequence row and its actions for the view. StoryModel sorts these by Index and
 * links them through NextIndex when it builds the commands.
 */
using System.Linq;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのシーケンス情報（マスタのシーケンス1行とそのアクション）
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public class StorySequenceInfo
    {
        /// <summary>
        /// シーケンス番号
        /// </summary>
        public int Index { get; private set; }
        /// <summary>
        /// タップで演出を飛ばせるか
        /// </summary>
        public bool Skippable { get; private set; }
        /// <summary>
        /// 次に進むシーケンス番号（該当するシーケンスが無ければストーリー終了）
        /// </summary>
        public int NextIndex { get; private set; }
        /// <summary>
        /// アクション（ターン、番号の順）
        /// </summary>
        public StoryActionInfo[] Actions { get; private set; }

        public StorySequenceInfo(StorySequenceVO vo)
        {
            Index = vo.SequenceIndex;
            Skippable = vo.Skippable;
            // The row's JumpIndex is the default next sequence; branch targets come from the
            // actions instead.
            NextIndex = vo.JumpIndex;
            // Actions keep the order in which the VO supplies them.
            Actions = vo.Actions.Select(a => new StoryActionInfo(a)).ToArray();
        }
    }
}
