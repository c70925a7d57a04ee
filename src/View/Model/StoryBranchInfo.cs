/*
 * Holds one choice as its shown text plus the sequence index to jump to, built by
 * StoryBranchCommand from each param pair whose text is non-empty.
 */
namespace Product.View.Model
{
    /// <summary>
    /// 選択肢1つ分の情報
    /// </summary>
    public class StoryBranchInfo
    {
        /// <summary>
        /// 選択肢の文言
        /// </summary>
        public string Text { get; private set; }
        /// <summary>
        /// 選んだ時に進むシーケンス番号
        /// </summary>
        public int JumpIndex { get; private set; }

        /// <summary>
        /// Stores both values as given: the text arrives already localized with the user name
        /// filled in, and the index is not range-checked here.
        /// </summary>
        public StoryBranchInfo(string text, int jumpIndex)
        {
            Text = text;
            JumpIndex = jumpIndex;
        }
    }
}
