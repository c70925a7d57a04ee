/*
 * Strip-shaped card thumbnail with its own empty image. It also has an obsolete rounded-corner
 * mask. The first SetRadiusMask call swaps the thumbnail material for a private copy of a
 * radius-mask material, and later calls only update its parameters. OnDestroy destroys that copy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// キャラカードがレビュー用に細切れになったアイコン
    /// </summary>
    public class CardStripParts : CardThumbnailParts
    {
        /// <summary>
        /// 角マスクの位置
        /// </summary>
        [System.Flags]
        public enum RadiusMaskCorner
        {
            /// <summary>
            /// Corner values are bit flags and can be combined with |.
            /// </summary>
            None = 0,
            LeftTop = 1 << 0,
            RightTop = 1 << 1,
            RightBottom = 1 << 2,
            LeftBottom = 1 << 3,
        }

        /// <summary>
        /// This turns true once the private material copy exists. It tells OnDestroy that there is
        /// a copy to destroy.
        /// </summary>
        bool isChangedMaterial;

        protected override string EmptyImagePath
        {
            get
            {
                return "ui_common|card_strip_empty";
            }
        }

        /// <summary>
        /// 角を丸くする
        /// </summary>
        [System.Obsolete("Radius Mask is not use anymore")]
        public void SetRadiusMask(RadiusMaskCorner targetCorner, float radius = 20f)
        {
            if (!isChangedMaterial)
            {
                // Instantiate makes a per-object copy, so corner settings do not change the
                // material loaded from the current screen's cache.
                thumbnail.material = Instantiate(ResourceManager.GetSync<Material>("Material/UI_RadiusMask", View.ScreenManager.CurrentScreen.CacheKey));
                isChangedMaterial = true;
            }

            // Each corner maps to one component: x is LeftTop, y is RightTop, z is RightBottom and
            // w is LeftBottom. A value of 1 marks a rounded corner. Example: LeftTop|LeftBottom
            // gives (1, 0, 0, 1).
            Vector4 cornerFlag = Vector4.zero;
            if ((targetCorner & RadiusMaskCorner.LeftTop) != 0)
            {
                cornerFlag.x = 1.0f;
            }
            if ((targetCorner & RadiusMaskCorner.RightTop) != 0)
            {
                cornerFlag.y = 1.0f;
            }
            if ((targetCorner & RadiusMaskCorner.RightBottom) != 0)
            {
                cornerFlag.z = 1.0f;
            }
            if ((targetCorner & RadiusMaskCorner.LeftBottom) != 0)
            {
                cornerFlag.w = 1.0f;
            }

            thumbnail.material.SetVector("_Rect", thumbnail.GetSpriteUv());
            thumbnail.material.SetVector("_RadiusFlag", cornerFlag);
            thumbnail.material.SetFloat("_Radius", radius);
        }

        void OnDestroy()
        {
            // Without a copy, the thumbnail still uses a material this object did not create, so
            // nothing is destroyed.
            if (!isChangedMaterial)
            {
                return;
            }
            Destroy(thumbnail.material);
            thumbnail.material = null;
        }
    }
}
