using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 手紙表示コマンド
    /// </summary>
    /// <remarks>
    /// Param1 the text key of the letter, Param2 the signature image, Param3 "1" to show the
    /// signature (any other value hides it).
    /// </remarks>
    public class StoryLetterShowCommand : StoryCommandBase
    {
        public string Content { get; private set; }
        public string AssetPath { get; private set; }
        public bool IsNeedShowSign { get; private set; }

        public StoryLetterShowCommand(StoryActionInfo info)
            : base(info)
        {
            Content = Localizer.Localize(info.Param1).ReplaceUserName();
            AssetPath = info.Param2;
            IsNeedShowSign = info.Param3 == "1";
        }

        public override StoryCommandType CommandType
        {
            get { return StoryCommandType.Letter; }
        }
    }
}
