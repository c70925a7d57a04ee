/*
 * Wraps one character pose record for display. The constructor converts the pose center, face
 * center and detail scale from hundredths to floats. The two sprite properties load the pose or
 * face image synchronously under the cache key given at construction.
 */
using UnityEngine;
using Product.DM;

namespace Product.View
{
    /// <summary>
    /// ポーズ情報.
    /// </summary>
    public class CharacterPoseInfo
    {

        /// <summary>
        /// The vo.
        /// </summary>
        private CharacterPoseVO vo;

        /// <summary>
        /// The cache key.
        /// </summary>
        private ResourceCacheKey cacheKey;

        /// <summary>
        /// キャラクターポーズ情報.
        /// </summary>
        public CharacterPoseInfo(CharacterPoseVO vo, ResourceCacheKey cacheKey)
        {
            this.vo = vo;
            this.cacheKey = cacheKey;

            PoseType = vo.PoseType;
            // Master values are in hundredths. For example, PoseCenterX 150 and PoseCenterY -25
            // give the offset (1.5, -0.25, 0), and a DetailScale of 80 becomes 0.8.
            PoseOffset = new Vector3(vo.PoseCenterX / 100f, vo.PoseCenterY / 100f);
            FaceOffset = new Vector3(vo.FaceCenterX / 100f, vo.FaceCenterY / 100f);
            DetailScale = vo.DetailScale / 100f;
        }

        /// <summary>
        /// キャラクターポーズ画像.
        /// </summary>
        public Sprite PoseTex
        {
            get
            {
                // Every read calls LoadSync before GetSync, so the sprite is loaded into the cache
                // entry under cacheKey before it is fetched.
                ResourceManager.LoadSync<Sprite>(vo.PoseAssetPath, cacheKey);
                return ResourceManager.GetSync<Sprite>(vo.PoseAssetPath, cacheKey);
            }
        }

        /// <summary>
        /// キャラクター顔画像.
        /// </summary>
        public Sprite FaceTex
        {
            get
            {
                ResourceManager.LoadSync<Sprite>(vo.FaceAssetPath, cacheKey);
                return ResourceManager.GetSync<Sprite>(vo.FaceAssetPath, cacheKey);
            }
        }

        /// <summary>
        /// キャラクターポーズのオフセット.
        /// </summary>
        public Vector3 PoseOffset { get; private set; }

        /// <summary>
        /// キャラクター顔のオフセット.
        /// </summary>
        public Vector3 FaceOffset { get; private set; }

        /// <summary>
        /// 詳細スケール.
        /// </summary>
        public float DetailScale { get; private set; }

        /// <summary>
        /// ポーズタイプ.
        /// </summary>
        public CharacterPoseType PoseType { get; private set; }
    }
}
