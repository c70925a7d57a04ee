/*
 * Sound play command for background music. The asset path, equality and command type come from
 * StoryPlaySoundCommand; only SoundType is set here.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// BGM再生コマンド
    /// </summary>
    public class StoryPlayBgmCommand : StoryPlaySoundCommand
    {
        public StoryPlayBgmCommand(StoryActionInfo info)
            : base(info)
        {
        }

        public override StorySoundType SoundType
        {
            get { return StorySoundType.Bgm; }
        }
    }
}
