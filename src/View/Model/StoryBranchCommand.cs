using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 選択肢表示コマンド
    /// </summary>
    /// <remarks>
    /// Up to three choices, each a pair of params: the text key and the sequence index it jumps
    /// to (Param1/Param2, Param3/Param4, Param5/Param6). A pair with an empty text is left out.
    /// </remarks>
    public class StoryBranchCommand : StoryCommandBase
    {
        public StoryBranchInfo[] Branchs { get; private set; }

        public StoryBranchCommand(StoryActionInfo info)
            : base(info)
        {
            var branchs = new List<StoryBranchInfo>();
            AddBranch(branchs, info.Param1, info.Param2);
            AddBranch(branchs, info.Param3, info.Param4);
            AddBranch(branchs, info.Param5, info.Param6);
            Branchs = branchs.ToArray();
        }

        public override StoryCommandType CommandType
        {
            get { return StoryCommandType.Branch; }
        }

        private static void AddBranch(List<StoryBranchInfo> branchs, string textKey, string jumpIndex)
        {
            if (string.IsNullOrEmpty(textKey))
            {
                return;
            }
            // The jump index must be an integer string or parsing throws while the sequence is
            // built.
            branchs.Add(new StoryBranchInfo(Localizer.Localize(textKey).ReplaceUserName(), int.Parse(jumpIndex)));
        }
    }
}
