/*
 * Base for sound commands that play an asset, adding the asset path read from Param1 to the sound
 * command base.
 */
namespace Product.View.Model
{
    /// <summary>
    /// サウンド再生コマンドの基底クラス
    /// </summary>
    public abstract class StoryPlaySoundCommand : StorySoundCommand
    {
        public string AssetPath { get; private set; }

        protected StoryPlaySoundCommand(StoryActionInfo info)
            : base(info)
        {
            AssetPath = info.Param1;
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

            // base.Equals also compares ActionType, so a BGM play and an SE play with the same
            // asset path are not equal.
            return command.AssetPath == AssetPath && base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return AssetPath.GetHashCode() ^ base.GetHashCode();
        }
    }
}
