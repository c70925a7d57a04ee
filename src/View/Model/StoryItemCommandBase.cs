namespace Product.View.Model
{
    /// <summary>
    /// アイテム表示コマンドの基底クラス
    /// </summary>
    /// <remarks>
    /// Param1 is the item image. Two item commands are equal when they name the same image, which
    /// is how a hide command finds the item it hides.
    /// </remarks>
    public abstract class StoryItemCommandBase : StoryCommandBase
    {
        public string AssetPath { get; private set; }

        protected StoryItemCommandBase(StoryActionInfo info)
            : base(info)
        {
            AssetPath = info.Param1;
        }

        public override StoryCommandType CommandType
        {
            get { return StoryCommandType.Item; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var command = obj as StoryItemCommandBase;
            if (command == null) return false;

            return command.AssetPath == AssetPath;
        }

        public override int GetHashCode()
        {
            return AssetPath == null ? 0 : AssetPath.GetHashCode();
        }
    }
}
