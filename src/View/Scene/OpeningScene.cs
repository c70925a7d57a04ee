/*
 * Adds the opening screen and marks the scene ready when the add completes, ignoring transition
 * data; RestartGame loads this scene, so its registration rebuilds the manager's queue after a
 * restart.
 */
using Product.View.Screen;

namespace Product.View.Scene
{
    /// <summary>
    /// オープニングシーン
    /// </summary>
    public class OpeningScene : BaseScene
    {
        protected override void Awake()
        {
            this.IsReady = false;
            base.Awake();
        }

        public override void OnRegister(System.Collections.Generic.Dictionary<string, object> data)
        {
            //オープニング画面のロード
            var param = new OpeningPreload();
            ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/OpeningScreen", ResourceCacheKey.Opening, () =>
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
