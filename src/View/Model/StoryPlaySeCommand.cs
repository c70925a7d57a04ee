/*
 * Sound play command for sound effects. The asset path, equality and command type come from
 * StoryPlaySoundCommand; only SoundType is set here.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// SE再生コマンド
    /// </summary>
    public class StoryPlaySeCommand : StoryPlaySoundCommand
    {
        public StoryPlaySeCommand(StoryActionInfo info)
            : base(info)
        {
        }

        public override StorySoundType SoundType
        {
            get { return StorySoundType.Se; }
        }
    }
}
