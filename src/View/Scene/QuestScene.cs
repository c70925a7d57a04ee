/*
 * Hides header and footer and adds the quest screen with battle data, quest category and stage id
 * from the transition data; the scene becomes ready when the add completes.
 */
using Product.DM;
using Product.View.Screen;

namespace Product.View.Scene
{
    /// <summary>
    /// クエストシーン
    /// </summary>
    public class QuestScene : BaseScene
    {
        private const string CategoryParamKey = "category";
        private const string StageIdParamKey = "stageId";
        private const string BattleDataParamKey = "vo";

        protected override void Awake()
        {
            this.IsReady = false;
            base.Awake();
        }

        public override void OnRegister(System.Collections.Generic.Dictionary<string, object> data)
        {
            //ヘッダーを非表示にしておく
            ScreenManager.HideHeader();
            ScreenManager.HideFooter();

            //クエスト情報を用意しておく
            var vo = data[BattleDataParamKey] as BattleVO;
            // data must be non-null and hold the "vo" key, because the line above reads it through
            // the indexer unchecked; a value of another type becomes null through as. Category
            // falls back to Strengthen and stageId to -1.
            var category = data.ContainsKey(CategoryParamKey) ? (QuestCategory)data[CategoryParamKey] : QuestCategory.Strengthen;
            var stageId = data.ContainsKey(StageIdParamKey) ? (int)data[StageIdParamKey] : -1;

            //クエスト画面を活性
            var param = new QuestScreen.QuestPreload(vo, category, stageId);
            ScreenManager.AddScreen(ScreenRoot.Content, param, "Screen/QuestScreen", ResourceCacheKey.Quest, () =>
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
        /// Carries only the battle data, so OnRegister uses Strengthen and -1.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> CreateParam(BattleVO vo)
        {
            return new System.Collections.Generic.Dictionary<string, object> {
                { BattleDataParamKey, vo },
            };
        }

        /// <summary>
        /// stageId is boxed as int, matching the unboxing cast in OnRegister.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> CreateParam(QuestCategory category, int stageId, BattleVO vo)
        {
            return new System.Collections.Generic.Dictionary<string, object> {
                { CategoryParamKey, category },
                { StageIdParamKey, stageId },
                { BattleDataParamKey, vo },
            };
        }
    }
}
