/*
 * Shows a texture as a background that fills its parent while keeping the texture's aspect ratio.
 * The static Show methods place the prefab and pass a texture path to SetBackgroup. SetBackgroup
 * only stores the texture and raises isUpdate. The work happens on the next Update, or on
 * UpdateImmediately, once a parent RectTransform is found. That step assigns the texture, makes it
 * opaque, and sizes the rect by the larger of the width and height ratios, so the image covers the
 * parent and any overflow spills past one pair of edges. ResetBackground cancels a pending texture
 * and makes the image transparent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    public class BackgroundParts : RawImage
    {
        /// <summary>
        /// This is the parent rect whose pixel size the texture is scaled to cover. It is looked up
        /// lazily in Update and kept afterwards.
        /// </summary>
        private RectTransform baseTransform;

        private Texture2D tex;

        /// <summary>
        /// SetBackgroup raises this flag, and it drops once the texture is applied or
        /// ResetBackground runs. As a result, the sizing runs once per texture rather than every
        /// frame.
        /// </summary>
        private bool isUpdate;

        private void Update()
        {
            if (!this.isUpdate)
            {
                return;
            }
            if (this.baseTransform == null)
            {
                // GetComponentInParent starts at the parent object itself, so this finds the
                // nearest RectTransform at or above the parent.
                this.baseTransform = base.transform.parent.GetComponentInParent<RectTransform>();
            }

            // If the rect or the texture is missing, isUpdate stays true and the apply is retried
            // on later frames.
            if (this.baseTransform == null || this.tex == null)
            {
                return;
            }

            this.SetBackgroup();
        }

        /// <summary>
        /// バックグラウンドを表示
        /// </summary>
        /// <param name="texturePath">テクスチャパス</param>
        /// <param name="key">テクスチャキャッシュキー</param>
        /// <param name="parent">親オブジェクト</param>
        public static BackgroundParts Show(string texturePath, ResourceCacheKey key, Transform parent)
        {
            const string prefabPath = "Common/BackgroundParts";
            var obj = ResourceManager.GetSync<GameObject>(prefabPath, ResourceCacheKey.Common);
            obj.transform.FitParentRectAnchor(parent);
            var background = obj.GetComponent<BackgroundParts>();
            background.SetBackgroup(texturePath, key);
            return background;
        }

        /// <summary>
        /// バックグラウンドを表示
        /// </summary>
        /// <param name="texturePath">テクスチャパス</param>
        /// <param name="key">テクスチャキャッシュキー</param>
        /// <param name="root">親</param>
        public static BackgroundParts Show(string texturePath, ResourceCacheKey key, ScreenRoot root)
        {
            const string prefabPath = "Common/BackgroundParts";
            var parts = ScreenManager.AddParts<BackgroundParts>(root, prefabPath, ResourceCacheKey.Common);
            parts.SetBackgroup(texturePath, key);
            return parts;
        }

        /// <summary>
        /// バックグラウンドを表示
        /// </summary>
        /// <param name="texturePath">テクスチャパス</param>
        /// <param name="key">テクスチャキャッシュキー</param>
        public static BackgroundParts ShowAsBackground(string texturePath, ResourceCacheKey key)
        {
            const string prefabPath = "Common/BackgroundParts";
            var parts = ScreenManager.AddParts<BackgroundParts>(ScreenRoot.Background, prefabPath, ResourceCacheKey.Common);
            parts.SetBackgroup(texturePath, key);
            return parts;
        }

        public void SetBackgroup(string path, ResourceCacheKey key)
        {
            // The texture is loaded synchronously under the caller's cache key, so the cache that
            // holds it is chosen by the caller.
            SetBackgroup(ResourceManager.GetSync<Texture2D>(path, key));
        }

        public void SetBackgroup(Texture2D tex)
        {
            this.tex = tex;
            isUpdate = true;
        }

        public void ResetBackground()
        {
            isUpdate = false;
            // isUpdate is cleared first so that a texture still pending is not applied on a later
            // frame.
            this.texture = null;
            this.color = Color.clear;
        }

        public void UpdateImmediately()
        {
            // This runs the same checks as the per-frame Update, so it does nothing when no
            // texture is pending or the parent rect is still missing.
            Update();
        }

        private void SetBackgroup()
        {
            isUpdate = false;
            this.texture = tex;
            this.color = Color.white;
            UpdateScale(new Vector2(tex.width, tex.height));
        }

        /// <summary>
        /// スケールの更新
        /// </summary>
        private void UpdateScale(Vector2 textureSize)
        {
            // This is the parent rect's size in pixels, snapped to the canvas pixel grid.
            var rect = RectTransformUtility.PixelAdjustRect(baseTransform, canvas);

            var widthRatio = rect.width / textureSize.x;
            var heightRatio = rect.height / textureSize.y;

            // RectTransformのAnchorを中央に
            rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0.5f, 0.5f);

            // Example: the parent is 1920x1080 and the texture is 1024x1024. widthRatio is 1.875
            // and heightRatio is about 1.055. Taking 1.875 gives 1920x1920, which matches the
            // width and overflows the height.
            var scaleRatio = widthRatio > heightRatio ? widthRatio : heightRatio;

            rectTransform.sizeDelta = new Vector2(textureSize.x * scaleRatio, textureSize.y * scaleRatio);
        }
    }
}
