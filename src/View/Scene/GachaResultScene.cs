/*
 * Hides header and footer and adds the gacha animation screen, passing it a return category, gacha
 * id and execution result taken from the transition data; IsReady turns true once the screen has
 * been added.
 */
using Product.View.Model;
using Product.View.Screen;
using System.Collections.Generic;

namespace Product.View.Scene
{
    /// <summary>
    /// ガチャ結果シーン
    /// </summary>
    public class GachaResultScene : BaseScene
    {
        private static readonly string IdKey = "gacha_id";
        private static readonly string BackCategoryKey = "back_category";
        private static readonly string ResultKey = "result";

        protected override void Awake()
        {
            // The BGM starts in Awake, which runs when the Unity scene activates, before the
            // manager calls OnRegister.
            SoundManager.PlayBgm("gacha_sound|bgm_gacha_001", ResourceCacheKey.Gacha);

            this.IsReady = false;
            base.Awake();
        }

        public override void OnRegister(System.Collections.Generic.Dictionary<string, object> data)
        {
            //ヘッダーを非表示にしておく
            ScreenManager.HideHeader();
            ScreenManager.HideFooter();

            // Defaults when data is null or a key is missing: Money category, id -1, null result.
            var back = GachaCategory.Money;
            if (data != null && data.ContainsKey(BackCategoryKey))
            {
                back = (GachaCategory)data[BackCategoryKey];
            }

            int gachaId = -1;
            if (data != null && data.ContainsKey(IdKey))
            {
                // Unboxing needs the stored type; CreateSceneParam stores an int here, so this
                // cast matches.
                gachaId = (int)data[IdKey];
            }

            GachaExecuteInfo result = null;
            if (data != null && data.ContainsKey(ResultKey))
            {
                result = (GachaExecuteInfo)data[ResultKey];
            }

            //ガチャ結果画面を活性
            var param = new GachaAnimationScreen.Preloader(back, gachaId, result);
            ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/Gacha/GachaAnimationScreen", ResourceCacheKey.Gacha, () =>
            {
                this.IsReady = true;
            });
        }

        public override void OnActive()
        {
            //ガチャ結果スクリーンにかたす
        }

        public override void OnUnregister()
        {
        }

        /// <summary>
        /// Writes all three keys, so OnRegister's defaults apply only to dictionaries built
        /// elsewhere.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> CreateSceneParam(GachaCategory category, int gachaId, GachaExecuteInfo result)
        {
            return new Dictionary<string, object>
            {
                { BackCategoryKey, category },
                { IdKey, gachaId },
                { ResultKey,  result },
            };
        }
    }
}
