/*
 * Shows header and footer and, from an optional DirectMoveScreen value in the transition data,
 * adds either the unit top screen or a screen entered directly: student or yokai strengthen, or
 * quest deck editing. IsReady is set in the chosen add's callback.
 */
using Product.View.Screen;
using System.Collections.Generic;

namespace Product.View.Scene
{
    /// <summary>
    /// ユニットトップシーン
    /// </summary>
    public class UnitScene : BaseScene
    {
        /// <summary>
        /// Selects which screen OnRegister opens; None is also used when data is null or has no
        /// value.
        /// </summary>
        public enum DirectMoveScreen
        {
            None, //遷移しない場合に使用
            StudentStrengthen,
            YokaiStrengthen,
            QuestDeck,
        }

        private const string DirectMoveScreenParamKey = "directMoveScreen";

        protected override void Awake()
        {
            this.IsReady = false;
            base.Awake();
        }

        public override void OnRegister(System.Collections.Generic.Dictionary<string, object> data)
        {
            ScreenManager.ShowHeader();
            ScreenManager.ShowFooter();

            // The stored value must be a boxed DirectMoveScreen, as CreateParam produces.
            var directMoveScreen = (data != null && data.ContainsKey(DirectMoveScreenParamKey))
                ? (DirectMoveScreen)data[DirectMoveScreenParamKey]
                : DirectMoveScreen.None;
            // A value outside the listed members matches no case, so no screen is added and
            // IsReady stays false.
            switch (directMoveScreen)
            {
                case DirectMoveScreen.None:
                    var param = new UnitTopScreen.Preloader();
                    ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/UnitTopScreen", ResourceCacheKey.Unit, () =>
                    {
                        this.IsReady = true;
                    });
                    break;
                case DirectMoveScreen.StudentStrengthen:
                    // Both strengthen entries share one prefab; isYokai picks student or yokai,
                    // and isDirectMove is always true on direct entry.
                    var paramStuG = new UnitStrengthenScreen.Preload(isYokai: false, isDirectMove: true);
                    ScreenManager.AddScreen(ScreenRoot.Content, paramStuG, "Screen/UnitStrengthenScreen", ResourceCacheKey.Unit, () =>
                    {
                        this.IsReady = true;
                    });
                    break;
                case DirectMoveScreen.YokaiStrengthen:
                    var paramYokG = new UnitStrengthenScreen.Preload(isYokai: true, isDirectMove: true);
                    ScreenManager.AddScreen(ScreenRoot.Content, paramYokG, "Screen/UnitStrengthenScreen", ResourceCacheKey.Unit, () =>
                    {
                        this.IsReady = true;
                    });
                    break;
                case DirectMoveScreen.QuestDeck:
                    // Deck editing loads under the Deck cache key, while the other three branches
                    // use Unit.
                    var paramQue = new DeckEditTopScreen.Preloader(isDirectMove: true);
                    ScreenManager.AddScreen(ScreenRoot.Content, paramQue, "Screen/DeckEditTopScreen", ResourceCacheKey.Deck, () =>
                    {
                        this.IsReady = true;
                    });
                    break;
            }
        }

        public override void OnActive()
        {
        }

        public override void OnUnregister()
        {
        }

        /// <summary>
        /// Passing None opens the same screen as passing no data.
        /// </summary>
        public static Dictionary<string, object> CreateParam(DirectMoveScreen moveScreen)
        {
            return new Dictionary<string, object>{
                { DirectMoveScreenParamKey, moveScreen }
                };
        }
    }
}
