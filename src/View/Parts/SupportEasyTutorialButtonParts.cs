/*
 * One button in the support tutorial list. Setup stores the tutorial info and shows its title. A
 * click shows the loading indicator and loads every asset path of that tutorial asynchronously.
 * Once the per-asset callback has fired as many times as there are paths, it hides the indicator
 * and opens the tutorial popup with the tutorial's pages and no close callback.
 */
using UnityEngine;
using UnityEngine.UI;

using Product.UI.Component;
using Product.View.Model;

namespace Product.View.Parts
{
    public class SupportEasyTutorialButtonParts : MonoBehaviour
    {
        [SerializeField]
        private BasicText title;

        [SerializeField]
        private BasicButton button;

        // The editor wired the button to OnClick.
        void Awake() { button.ClickHandler.AddListener(OnClick); }

        private SupportEasyTutorialInfo viewInfo;
        private RectTransform cachedRectTransform;

        public RectTransform CachedRectTransform
        {
            get { return this.cachedRectTransform ?? (this.cachedRectTransform = transform as RectTransform); }
        }

        public void Setup(SupportEasyTutorialInfo info)
        {
            this.viewInfo = info;
            this.title.text = info.Title;
        }

        public void OnClick()
        {
            ScreenManager.ShowLoadingIndicator(true);
            // Completions are counted against the number of paths; with 3 paths, the popup opens
            // on the third callback.
            int total = viewInfo.AssetPaths.Length;
            int count = 0;

            ResourceManager.LoadAsync(viewInfo.AssetPaths, ScreenManager.CurrentScreen.CacheKey, path =>
            {
                count++;

                if (count == total)
                {
                    ScreenManager.HideLoadingIndicator();

                    EasyTutorialParts.Create(viewInfo.Tutorials, null);
                }
            });
        }
    }
}
