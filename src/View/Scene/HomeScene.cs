/*
 * Adds the home screen and, only once it is added, shows header and footer and marks the scene
 * ready; transition data is ignored.
 */
using Product.View.Screen;

namespace Product.View.Scene
{
    /// <summary>
    /// ホームシーン
    /// </summary>
    public class HomeScene : BaseScene
    {
        protected override void Awake()
        {
            this.IsReady = false;
            base.Awake();
        }

        public override void OnRegister(System.Collections.Generic.Dictionary<string, object> data)
        {
            //ホーム画面を活性
            var param = new HomeScreen.Preloader();
            ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/HomeScreen", ResourceCacheKey.Home, () =>
            {
                // Unlike most scenes, the bars appear only after the screen is in place.
                ScreenManager.ShowHeader();
                ScreenManager.ShowFooter();

                this.IsReady = true;
            });
        }

        public override void OnActive()
        {
            //ホーム画面にかたす
        }

        public override void OnUnregister()
        {
        }
    }
}
