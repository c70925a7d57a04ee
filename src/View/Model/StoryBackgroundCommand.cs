/*
 * Background change command built from an action: Param1 is the asset path and Param2 an integer
 * parsed into the change color.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 背景表示コマンド
    /// </summary>
    public class StoryBackgroundCommand : StoryCommandBase
    {
        public string AssetPath { get; private set; }
        public StoryBackgroundChangeColor ChangeColor { get; private set; }

        public StoryBackgroundCommand(StoryActionInfo info) : base(info)
        {
            AssetPath = info.Param1;
            // int.Parse throws on a missing or non-numeric Param2.
            ChangeColor = (StoryBackgroundChangeColor)int.Parse(info.Param2);
        }

        public override StoryCommandType CommandType
        {
            get { return StoryCommandType.Background; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var command = obj as StoryBackgroundCommand;
            if (command == null) return false;

            // Only the asset path counts for equality, so two commands with the same image but
            // different ChangeColor are equal; GetHashCode matches this.
            return command.AssetPath == AssetPath;
        }

        public override int GetHashCode()
        {
            return AssetPath.GetHashCode();
        }
    }
}
