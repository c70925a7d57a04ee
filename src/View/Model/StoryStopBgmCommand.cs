/*
 * Command that stops background music. It carries no asset, and its command type, equality and
 * hash come from StorySoundCommand, with SoundType Bgm.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// BGM再生停止コマンド
    /// </summary>
    public class StoryStopBgmCommand : StorySoundCommand
    {
        public StoryStopBgmCommand(StoryActionInfo info)
            : base(info)
        {
        }

        public override StorySoundType SoundType
        {
            get { return StorySoundType.Bgm; }
        }
    }
}
