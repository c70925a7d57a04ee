/*
 * Hides header and footer and adds the story screen with an episode type, related id, story index
 * and optional event kind from the transition data, marking the scene ready when the add
 * completes.
 */
using Product.DM;
using Product.View.Screen;

namespace Product.View.Scene
{
    /// <summary>
    /// シナリオシーン
    /// </summary>
    public class StoryScene : BaseScene
    {
        private static readonly string EpisodeTypeKey = "episodeType";
        private static readonly string RelatedIdKey = "relatedId";
        private static readonly string StoryIndexKey = "storyIndex";
        private static readonly string EventKindKey = "eventKind";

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

            // CreateSceneParam stores enums as int, so each is unboxed as int and then converted
            // back. data must be non-null and hold the first three keys; a missing eventKind
            // becomes null.
            var sceneParam = new StoryScreen.Bg(
                (Model.StoryEpisodeType)((int)data[EpisodeTypeKey]),
                 (int)data[RelatedIdKey], (int)data[StoryIndexKey],
                data.ContainsKey(EventKindKey) ? (DM.EventKind)((int)data[EventKindKey]) : (System.Nullable<DM.EventKind>)null);

            //シナリオ画面を活性
            ScreenManager.AddScreen(ScreenRoot.Content, sceneParam, "Screen/StoryScreen", ResourceCacheKey.Story, () =>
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
        /// Writes no eventKind key, so OnRegister passes null for it.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> CreateSceneParam(Model.StoryEpisodeType episodeType, int relatedId, int storyIndex)
        {
            return new System.Collections.Generic.Dictionary<string, object> {
                { EpisodeTypeKey, (int)episodeType },
                { RelatedIdKey, relatedId },
                { StoryIndexKey, storyIndex },
            };
        }

        /// <summary>
        /// eventKind is stored as int, like the episode type.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, object> CreateSceneParam(Model.StoryEpisodeType episodeType, int relatedId, int storyIndex, DM.EventKind eventKind)
        {
            return new System.Collections.Generic.Dictionary<string, object> {
                { EpisodeTypeKey, (int)episodeType },
                { RelatedIdKey, relatedId },
                { StoryIndexKey, storyIndex },
                { EventKindKey, (int)eventKind },
            };
        }
    }
}
