/*
 * Parses a story action into a pose change: the pose enum from Param2, the pose info for that
 * character, and the matching aura image path.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// キャラクターのポーズ変更コマンド
    /// </summary>
    /// <remarks>
    /// Param1 character id, Param2 the new pose type.
    /// </remarks>
    public class StoryCharacterChangePoseCommand : StoryCharacterCommandBase
    {
        /// <summary>
        /// Parsed from Param2 in the constructor.
        /// </summary>
        public CharacterPoseType PoseType { get; private set; }
        /// <summary>
        /// Pose data built for the story resource cache.
        /// </summary>
        public CharacterPoseInfo PoseInfo { get; private set; }
        /// <summary>
        /// 新しいポーズに合うオーラ画像（オーラ表示中だけ使う）
        /// </summary>
        public string AuraAssetPath { get; private set; }

        /// <summary>
        /// The base constructor runs first and takes the same action info.
        /// </summary>
        public StoryCharacterChangePoseCommand(StoryActionInfo info)
            : base(info)
        {
            // Param2 must be an integer string, or int.Parse throws. The number is cast to the
            // enum without a range check.
            PoseType = (CharacterPoseType)int.Parse(info.Param2);
            // CharacterMId is inherited from the base command, whose constructor has already run.
            PoseInfo = new CharacterPoseInfo(new CharacterPoseVO(CharacterMId, PoseType), ResourceCacheKey.Story);
            AuraAssetPath = PathUtil.GetAuraAssetPath(CharacterMId, PoseType);
        }
    }
}
