/*
 * Shows header and footer and adds the story list screen with a category, an id to focus and a
 * letter flag read from the transition data; IsReady turns true when the add completes. Three
 * static overloads build the data with every key filled.
 */
using Product.View.Screen;
using Product.View.Model;

namespace Product.View.Scene
{
    /// <summary>
    /// シナリオ一覧シーン
    /// </summary>
    public class StoryListScene : BaseScene
    {
        /// <summary>
        /// Keys shared by OnRegister and all CreateSceneParam overloads.
        /// </summary>
        private static readonly string CategoryKey = "category";
        private static readonly string FirstSelectIdKey = "firstSelectId";
        private static readonly string IsLetterKey = "isLetter";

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

            //シナリオのカテゴリ
            var category = StoryCategory.Main;
            // Each key is optional with defaults Main, -1 and false, so null data gives the same
            // screen as CreateSceneParam(StoryCategory.Main).
            if (data != null && data.ContainsKey(CategoryKey))
            {
                category = (StoryCategory)data[CategoryKey];
            }

            //先頭にフォーカスを当てるシナリオID
            var firstSelectedId = -1;
            if (data != null && data.ContainsKey(FirstSelectIdKey))
            {
                // The boxed value must be an int; the overloads store -1 or the caller's int.
                firstSelectedId = (int)data[FirstSelectIdKey];
            }

            //レター遷移かどうか
            bool isLetter = false;
            if (data != null && data.ContainsKey(IsLetterKey))
            {
                isLetter = (bool)data[IsLetterKey];
            }

            //シナリオ一覧画面を活性
            var param = new StoryListScreen.bf(category, firstSelectedId, isLetter);
            ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/StoryListScreen", ResourceCacheKey.StoryList, () =>
            {
                this.IsReady = true;
            });
        }

        public override void OnActive()
        {
            //シナリオ一覧がかたす
        }

        public override void OnUnregister()
        {
        }

        /// <summary>
        /// Same as the two-argument overload with firstSelectedId -1.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> CreateSceneParam(StoryCategory category)
        {
            return new System.Collections.Generic.Dictionary<string, object> {
                { CategoryKey, category },
                { FirstSelectIdKey, -1 },
                { IsLetterKey, false }
            };
        }

        /// <summary>
        /// Same as the three-argument overload with isLetter false.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> CreateSceneParam(StoryCategory category, int firstSelectedId)
        {
            return new System.Collections.Generic.Dictionary<string, object> {
                { CategoryKey, category },
                { FirstSelectIdKey, firstSelectedId },
                { IsLetterKey, false }
            };
        }

        /// <summary>
        /// Only this overload can set the letter flag to true.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> CreateSceneParam(StoryCategory category, int firstSelectedId, bool isLetter)
        {
            return new System.Collections.Generic.Dictionary<string, object> {
                { CategoryKey, category },
                { FirstSelectIdKey, firstSelectedId },
                { IsLetterKey, isLetter }
            };
        }
    }
}
