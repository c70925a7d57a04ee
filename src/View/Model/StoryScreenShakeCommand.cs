using System.Globalization;

namespace Product.View.Model
{
    /// <summary>
    /// 画面揺れコマンド
    /// </summary>
    /// <remarks>
    /// Param1 the target, Param2 how long it shakes, in seconds.
    /// </remarks>
    public class StoryScreenShakeCommand : StoryCommandBase
    {
        public StoryScreenShakeTarget Target { get; private set; }
        public float Time { get; private set; }

        public StoryScreenShakeCommand(StoryActionInfo info)
            : base(info)
        {
            Target = (StoryScreenShakeTarget)int.Parse(info.Param1);
            Time = float.Parse(info.Param2, CultureInfo.InvariantCulture);
        }

        public override StoryCommandType CommandType
        {
            get { return StoryCommandType.ScreenEffect; }
        }
    }
}
