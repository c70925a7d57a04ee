using System;
using UnityEngine;
using UnityEngine.UI;
using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// 寮部屋ケアメニューのケア1件のボタン
    /// </summary>
    /// <remarks>
    /// A cell of the care list: the care's image and name; a tap hands the care to the menu's
    /// callback. Cells come from the recycle pool and are rebound by ResetView.
    /// </remarks>
    public class DormitoryCareParts : MonoBehaviour
    {
        [SerializeField]
        private BasicButton button;

        [SerializeField]
        private Image careImage;

        [SerializeField]
        private BasicText nameText;

        private DormitoryCareInfo info;
        private Action<DormitoryCareInfo> onClickCare;
        private RectTransform cachedRectTransform;

        public RectTransform CachedRectTransform
        {
            get
            {
                return this.cachedRectTransform ?? (this.cachedRectTransform = this.GetComponent<RectTransform>());
            }
        }

        /// <summary>
        /// ビューの反映
        /// </summary>
        public void ResetView(DormitoryCareInfo info, Action<DormitoryCareInfo> onClickCare)
        {
            this.info = info;
            this.onClickCare = onClickCare;

            this.nameText.text = info.Name;
            ResourceManager.GetAsync<Sprite>(info.ImageAssetPath, ScreenManager.CurrentScreen.CacheKey, sprite =>
            {
                this.careImage.sprite = sprite;
            });

            // A reused cell drops the listener of its previous care.
            this.button.ClickHandler.RemoveAllListeners();
            this.button.ClickHandler.AddListener(this.OnClick);
        }

        /// <summary>
        /// ケアボタン押下時
        /// </summary>
        public void OnClick()
        {
            this.onClickCare.SafeInvoke(this.info);
        }
    }
}
