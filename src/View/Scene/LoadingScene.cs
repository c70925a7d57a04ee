/*
 * Adds the loading screen under the Loading cache key and marks the scene ready when the add
 * completes; transition data is ignored.
 */
using Product.View.Screen;

namespace Product.View.Scene
{
    /// <summary>
    /// ローディングシーン
    /// </summary>
    public class LoadingScene : BaseScene
    {
        protected override void Awake()
        {
            // Cleared before base.Awake registers the scene, so the manager waits for the screen
            // add.
            this.IsReady = false;
            base.Awake();
        }

        public override void OnRegister(System.Collections.Generic.Dictionary<string, object> data)
        {
            //ローディングの活性
            var param = new LoadingScreen.Preloader();
            ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/LoadingScreen", ResourceCacheKey.Loading, () =>
            {
                this.IsReady = true;
            });
        }

        public override void OnActive()
        {
        }

        public override void OnUnregister()
        {
        }
    }
}
