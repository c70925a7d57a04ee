using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 台詞音声情報。
    /// </summary>
    public class SerifVoiceInfo
    {
        /// <summary>
        /// 台詞音声情報の初期化。
        /// </summary>
        /// <param name="vo">台詞音声</param>
        public SerifVoiceInfo(SerifVoiceVO vo)
        {
            this.Character = new CharacterInfo(vo.CharacterMId);
            this.Serif = vo.Serif;
            this.AssetPath = vo.AssetPath;
            this.poseVo = vo.Pose;
        }

        /// <summary>
        /// プロフィール情報。
        /// </summary>
        public CharacterInfo Character { get; private set; }

        /// <summary>
        /// 台詞文。
        /// </summary>
        public string Serif { get; private set; }

        /// <summary>
        /// アセットパス。
        /// </summary>
        public string AssetPath { get; private set; }

        /// <summary>
        /// 台詞のキャラクターポーズ情報。
        /// </summary>
        /// <param name="key">リソースキャッシュキー</param>
        /// <returns>キャラクターポーズ情報</returns>
        public CharacterPoseInfo GetPose(ResourceCacheKey key)
        {
            // A voice line may have no pose; callers get null instead of an empty pose.
            if (this.poseVo == null)
            {
                return null;
            }
            // A new pose info is built on every call, tied to the cache key given.
            return new CharacterPoseInfo(this.poseVo, key);
        }

        /// <summary>
        /// ポーズ情報VO。
        /// </summary>
        private CharacterPoseVO poseVo;
    }

    /// <summary>
    /// なでなで音声情報。
    /// </summary>
    public class PatSerifVoiceInfo : SerifVoiceInfo
    {
        /// <summary>
        /// なでなで音声情報の初期化。
        /// </summary>
        /// <param name="vo">なでなで音声</param>
        public PatSerifVoiceInfo(PatSerifVoiceVO vo) : base(vo)
        {
            this.PatPointRate = vo.PatPointRate;
        }

        /// <summary>
        /// なでなでポイント倍率。
        /// </summary>
        public float PatPointRate { get; private set; }
    }
}
