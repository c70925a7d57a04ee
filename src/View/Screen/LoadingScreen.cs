/*
 * Shows asset download progress. The Preloader loads the background texture, and OnPreactive sizes
 * the bar to the number of assets to download. OnActive keeps the device awake and starts a
 * coroutine that, after half a second, either finishes at once if the model reports completion or
 * starts the downloader with progress and completion callbacks. Completion ends the download in
 * the model and moves to the next tutorial scene or to the home scene.
 */
using Product.UI.Component;
using Product.View.Model;
using Product.View.Parts;
using System.Collections;
using UnityEngine;
using Product.DM;

namespace Product.View.Screen
{
    /// <summary>
    /// ロード画面クラスです。
    /// </summary>
    public class LoadingScreen : BaseScreen
    {
        [SerializeField] private BasicText numText;
        [SerializeField] private BasicSlider downloadBar;
        [SerializeField] private Transform animationRoot;
        private LoadingModel model;
		private LoadingAnimationParts loadingAnimation;
        private const string NumFormat = "{0} / {1}";

        public class Preloader : IPreload
        {
            private int count;
            /// <summary>
            /// total starts at 1 because Load queues a single texture.
            /// </summary>
            private int total = 1;
            public Preloader()
            {
                this.Model = new LoadingModel();
            }

            public LoadingModel Model
            {
                get;
                private set;
            }

            public bool Done
            {
                get
                {
                    return this.total == this.count;
                }
            }

            public void Load()
            {
                ResourceManager.LoadAsync<Texture2D>("bg001|bg_blur", ResourceCacheKey.Loading, (path) => {
                    this.count++;
                });
            }
        }

        public override void OnPreactive()
        {
            base.OnPreactive();
            var loadingModel = this.Preload as Preloader;
            this.model = loadingModel.Model;
            var downloader = this.model.Downloader;
            this.downloadBar.minValue = 0;
            // The bar's range is the number of assets to download, and its value is the completed
            // count.
            this.downloadBar.maxValue = downloader.DownloadAssetList.Count;
            this.downloadBar.value = 0;
            // Shows 0 over the asset count, for example "0 / 120".
            this.numText.text = string.Format(NumFormat, 0, this.downloadBar.maxValue);
            ScreenManager.AddBackground("bg001|bg_blur", this.CacheKey);
            this.loadingAnimation = new LoadingAnimationParts(this.animationRoot, false);
        }

        public override void OnActive()
        {
            // Keeps the screen from sleeping during the download; OnDisactive restores the system
            // setting.
            UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
            StartCoroutine(StartDownload());
        }

        public override void OnDisactive()
        {
            UnityEngine.Screen.sleepTimeout = SleepTimeout.SystemSetting;
            this.loadingAnimation.Destroy();
            this.loadingAnimation = null;
        }

        private void UpdateProgress(int complete, int total)
        {
            this.numText.text = string.Format(NumFormat, complete, total);
            this.downloadBar.value = complete;
        }

        private void Complete()
        {
            this.model.DownloadEnd();
            if (this.model.IsInTutorial)
            {
                MoveNextSceneInTutorial();
            } else {
                SceneManager.MoveScene(SceneName.Home);
            }
        }

        private void Update()
        {
            if(this.loadingAnimation == null)
            {
                return;
            }
            // The loading animation advances only through this per-frame call and stops once
            // OnDisactive nulls it.
            this.loadingAnimation.OnUpdate();
        }

		/// <summary>
		/// ダウンロード処理です。
		/// </summary>
		/// <returns>The download.</returns>
		private IEnumerator StartDownload()
        {
            yield return new WaitForSeconds(0.5f);
            // When nothing is left to download, completion runs without starting the downloader.
            if (this.model.IsComplete)
            {
                this.Complete();
                yield break;
            }
            this.model.Downloader.Start(this.UpdateProgress, this.Complete);
        }
    }
}
