namespace Product.View.Model
{
    /// <summary>
    /// 画面フラッシュコマンド
    /// </summary>
    /// <remarks>
    /// Param1 the flash type, Param2 its colour, both as integers.
    /// </remarks>
    public class StoryScreenFlashCommand : StoryCommandBase
    {
        public StoryScreenFlashType Type { get; private set; }
        public StoryScreenFlashColor Color { get; private set; }

        public StoryScreenFlashCommand(StoryActionInfo info)
            : base(info)
        {
            Type = (StoryScreenFlashType)int.Parse(info.Param1);
            Color = (StoryScreenFlashColor)int.Parse(info.Param2);
        }

        public override StoryCommandType CommandType
        {
            get { return StoryCommandType.ScreenEffect; }
        }
    }
}
