/*
 * Base of the sound commands: it fixes the command type to Sound, leaves SoundType to subclasses,
 * and bases equality and the hash on ActionType alone.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// サウンドコマンドの基底クラス
    /// </summary>
    public abstract class StorySoundCommand : StoryCommandBase
    {
        public abstract StorySoundType SoundType { get; }

        protected StorySoundCommand(StoryActionInfo info)
            : base(info)
        {
        }

        public override StoryCommandType CommandType
        {
            get { return StoryCommandType.Sound; }
        }
        
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var command = obj as StoryPlaySoundCommand;
            if (command == null) return false;

            // Two PlayBgm commands match here whatever their assets; StoryPlaySoundCommand adds
            // the asset check on top.
            return command.ActionType == ActionType;
        }

        public override int GetHashCode()
        {
            return ActionType.GetHashCode();
        }
    }
}
