/*
 * Adds the title screen under the Title cache key and marks the scene ready when the add
 * completes, ignoring transition data and leaving header and footer as they are.
 */
using Product.View.Screen;

namespace Product.View.Scene
{
    /// <summary>
    /// タイトルラウンジシーン
    /// </summary>
    public class TitleScene : BaseScene
    {
        protected override void Awake()
        {
            // Cleared before base.Awake registers the scene, so readiness follows the screen add.
            this.IsReady = false;
            base.Awake();
        }

        public override void OnRegister(System.Collections.Generic.Dictionary<string, object> data)
        {
            //タイトル画面を活性
            var screenParam = new TitleScreen.Preload();
            ScreenManager.AddScreen(ScreenRoot.Content, screenParam, "Screen/TitleScreen", ResourceCacheKey.Title, () =>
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
