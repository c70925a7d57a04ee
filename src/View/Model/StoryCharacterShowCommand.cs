using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// キャラクターを登場させるコマンドの基底クラス
    /// 表示中のキャラクターの情報（ポーズ、立ち位置、サイズ）もこれが持つ。
    /// </summary>
    /// <remarks>
    /// Param1 character id, Param2 pose type, Param3 position, Param4 size. The portrait keeps
    /// this command as its state, so later commands change its pose and position in place.
    /// </remarks>
    public abstract class StoryCharacterShowCommand : StoryCharacterCommandBase
    {
        public CharacterPoseType PoseType { get; private set; }
        public CharacterPoseInfo PoseInfo { get; private set; }
        public StoryCharacterPosition PositionType { get; private set; }
        public StoryCharacterSize SizeType { get; private set; }

        protected StoryCharacterShowCommand(StoryActionInfo info)
            : base(info)
        {
            PoseType = (CharacterPoseType)int.Parse(info.Param2);
            PoseInfo = new CharacterPoseInfo(new CharacterPoseVO(CharacterMId, PoseType), ResourceCacheKey.Story);
            PositionType = ParsePosition(info.Param3);
            SizeType = (StoryCharacterSize)int.Parse(info.Param4);
        }

        /// <summary>
        /// ポーズ変更コマンドの内容を反映する
        /// </summary>
        public void ChangeProperties(StoryCharacterChangePoseCommand command)
        {
            PoseType = command.PoseType;
            PoseInfo = command.PoseInfo;
        }

        /// <summary>
        /// 立ち位置を変更する
        /// </summary>
        public void ChangePositionProperties(StoryCharacterPosition position)
        {
            PositionType = position;
        }

        /// <summary>
        /// Against another show command, the pose counts as well, so the same character in a new
        /// pose is shown again; against any other character command only the character counts.
        /// </summary>
        public override bool Equals(object obj)
        {
            var command = obj as StoryCharacterShowCommand;
            if (command == null) return base.Equals(obj);

            return command.CharacterMId == CharacterMId && command.PoseType == PoseType;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
