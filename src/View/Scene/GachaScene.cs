/*
 * Shows header and footer and adds the gacha top screen with a category and gacha id read from the
 * transition data, marking the scene ready when the add completes.
 */
using Product.View.Model;
using Product.View.Screen;
using System.Collections.Generic;

namespace Product.View.Scene
{
    /// <summary>
    /// ガチャシーン
    /// </summary>
    public class GachaScene : BaseScene
    {
        private static readonly string CategoryKey = "category";
        private static readonly string IdKey = "gacha_id";

        protected override void Awake()
        {
            this.IsReady = false;
            base.Awake();
        }

        public override void OnRegister(System.Collections.Generic.Dictionary<string, object> data)
        {
            //ヘッダーを表示にしておく
            ScreenManager.ShowHeader();
            ScreenManager.ShowFooter();

            //ガチャトップ画面
            var category = GachaCategory.Money;
            // With null data the screen opens on Money with id -1.
            if (data != null && data.ContainsKey(CategoryKey))
            {
                category = (GachaCategory)data[CategoryKey];
            }

            var gachaId = -1;
            if (data != null && data.ContainsKey(IdKey))
            {
                gachaId = (int)data[IdKey];
            }

            var param = new GachaScreen.ParameterContainer(category, gachaId);
            ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/Gacha/GachaScreen", ResourceCacheKey.Gacha, () =>
            {
                this.IsReady = true;
            });
        }

        public override void OnActive()
        {
            //ガチャスクリーンにかたす
        }

        public override void OnUnregister()
        {
        }

        /// <summary>
        /// gachaId defaults to -1, the same value OnRegister uses when the key is absent, so
        /// leaving it out and passing no id behave alike.
        /// </summary>
        public static Dictionary<string, object> CreateSceneParam(GachaCategory category, int gachaId = -1)
        {
            return new Dictionary<string, object> {
                { CategoryKey, category },
                { IdKey, gachaId },
            };
        }
    }
}
