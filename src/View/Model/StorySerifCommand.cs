/*
 * Dialogue line command. The speaker name and text are localized from Param1 and Param2 with the
 * user name filled in, Param3 is the asset path, and Param4 is an integer font size type.
 */
using Product.DM;
using Product.UI.Component;

namespace Product.View.Model
{
    /// <summary>
    /// セリフ表示コマンド
    /// </summary>
    public class StorySerifCommand : StoryCommandBase
    {
        public string Name { get; private set; }
        public string Serif { get; private set; }
        public string AssetPath { get; private set; }
        public FontSizeType SizeType { get; private set; } // 文字サイズ

        public StorySerifCommand(StoryActionInfo info)
            : base(info)
        {
            Name = Localizer.Localize(info.Param1).ReplaceUserName();
            Serif = Localizer.Localize(info.Param2).ReplaceUserName();
            AssetPath = info.Param3;
            // int.Parse throws on a missing or non-numeric Param4.
            SizeType = (FontSizeType)int.Parse(info.Param4);
        }

        public override StoryCommandType CommandType
        {
            get { return StoryCommandType.Serif; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var command = obj as StorySerifCommand;
            if (command == null) return false;

            // Compares the localized texts, so two lines with different keys but the same output
            // text are equal.
            return command.Name == Name && command.Serif == Serif && command.AssetPath == AssetPath && command.SizeType == SizeType;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode() ^ Serif.GetHashCode() ^ AssetPath.GetHashCode() ^ SizeType.GetHashCode();
        }
    }
}
