/*
 * Presents one unlockable voice line, with its name, spoken text, audio path, lock state and
 * character, built from either dormitory reward data or event reward data. The two sources mark
 * locking differently: the event constructor treats a voice as locked until it has been gained.
 * The pose data is kept and turned into a pose object only when GetPose is called.
 */
namespace Product.View.Model
{
    using Product.DM;

    public class DormitoryVoiceInfo
    {
        #region --- field ---
        private CharacterPoseVO poseVo;
        #endregion

        #region --- property ---

        public string Name { get; private set; }

        public string Serif { get; private set; }

        /// <summary>
        /// 音声再生先
        /// </summary>
        public string AssetPath { get; private set; }

        /// <summary>
        /// ロック状態か
        /// </summary>
        public bool IsLock { get; private set; }

        public CharacterInfo Character { get; private set; }

        #endregion

        public DormitoryVoiceInfo(DormitoryRewardVoiceVO vo)
        {
            Name = vo.Name;
            Serif = vo.Serif;
            AssetPath = vo.VoiceAssetPath;
            IsLock = vo.IsLock;
            Character = new CharacterInfo(vo.CharacterMId);
            poseVo = vo.Pose;
        }

        public DormitoryVoiceInfo(RewardVoiceEventVO vo)
        {
            Name = vo.Name;
            Serif = vo.Serif;
            AssetPath = vo.VoiceAssetPath;
            // Event data stores whether the voice was gained, so the lock state is its opposite.
            IsLock = !vo.IsGained;
            Character = new CharacterInfo(vo.CharacterMId);
            poseVo = vo.Pose;
        }

        public CharacterPoseInfo GetPose(ResourceCacheKey key)
        {
            // Returns null when the voice has no pose data; otherwise each call builds a new pose
            // object with the given cache key.
            if (poseVo == null)
            {
                return null;
            }

            return new CharacterPoseInfo(poseVo, key);
        }
    }
}
