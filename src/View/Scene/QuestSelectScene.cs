/*
 * Shows header and footer and adds the quest select screen with a category and stage id read from
 * the transition data, marking the scene ready once the add completes.
 */
using Product.DM;
using Product.View.Screen;

namespace Product.View.Scene
{
    /// <summary>
    /// クエスト選択シーン
    /// </summary>
    public class QuestSelectScene : BaseScene
    {
        private const string CategoryParamKey = "category";
        private const string StageIdParamKey = "stageId";

        protected override void Awake()
        {
            this.IsReady = false;
            base.Awake();
        }

        public override void OnRegister(System.Collections.Generic.Dictionary<string, object> data)
        {
            ScreenManager.ShowHeader();
            ScreenManager.ShowFooter();

            //クエスト情報を用意しておく
            var category = (data != null && data.ContainsKey(CategoryParamKey)) ? (QuestCategory)data[CategoryParamKey] : QuestCategory.Strengthen;
            // Null data or missing keys give Strengthen and -1, so unlike QuestScene this scene
            // can be entered with no data at all.
            var stageId = (data != null && data.ContainsKey(StageIdParamKey)) ? (int)data[StageIdParamKey] : -1;

            //クエスト選択スクリーン画面を活性
            var param = new QuestSelectScreen.Preload(category, stageId);
            ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/QuestSelect/QuestSelectScreen", ResourceCacheKey.QuestSelect, () =>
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

        /// <summary>
        /// 遷移データの生成
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> CreateParam(QuestCategory category)
        {
            // Omits stageId, so OnRegister uses -1.
            return new System.Collections.Generic.Dictionary<string, object> {
                { CategoryParamKey, category },
            };
        }

        /// <summary>
        /// 遷移データの生成
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> CreateParam(QuestCategory category, int stageId)
        {
            // Values are boxed as QuestCategory and int, the types OnRegister unboxes.
            return new System.Collections.Generic.Dictionary<string, object> {
                { CategoryParamKey, category },
                { StageIdParamKey, stageId },
            };
        }
    }
}
