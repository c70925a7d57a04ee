using System;
using UnityEngine;
using Product.DM;
using Product.View.Model;
using Product.View.Parts;
using Product.View.Scene;

namespace Product.View
{
    /// <summary>
    /// スクリーンベースクラス
    /// </summary>
    /// <remarks>
    /// A screen is a prefab that ScreenManager loads under one of its roots. The manager hands it
    /// the preload it was opened with, waits until IsReady, and then drives it through
    /// OnPreactive and OnActive; when another screen covers it, or it is closed, it gets
    /// OnPredisactive and OnDisactive. Instances come from the recycle pool, so one object may be
    /// activated many times and each OnPreactive should set the screen up from scratch.
    /// </remarks>
    [DisallowMultipleComponent]
    public abstract class BaseScreen : MonoBehaviour
    {
        /// <summary>
        /// 準備が完了しているか
        /// </summary>
        /// <remarks>
        /// Start sets it, so a new screen is ready on the frame after it is instantiated. A screen
        /// that loads more in Start overrides it and sets this itself when done.
        /// </remarks>
        public bool IsReady { get; protected set; }

        /// <summary>
        /// 画面を開いた時に渡された事前読み込み（引数）
        /// </summary>
        public IPreload Preload { get; private set; }

        /// <summary>
        /// この画面のリソースキャッシュキー
        /// </summary>
        /// <remarks>
        /// The key the screen was opened with; its parts, sounds and popups load under it, so they
        /// are freed together when the scene changes.
        /// </remarks>
        public ResourceCacheKey CacheKey { get; private set; }

        /// <summary>
        /// この画面を置いた画面階層
        /// </summary>
        public ScreenRoot ScreenRoot { get; private set; }

        /// <summary>
        /// ScreenManagerから配置時に呼ばれる
        /// </summary>
        internal void Setup(ScreenRoot root, IPreload preload, ResourceCacheKey cacheKey)
        {
            this.ScreenRoot = root;
            this.Preload = preload;
            this.CacheKey = cacheKey;
        }

        /// <summary>
        /// Unity calls this once, before the first Update; by then Setup has run, so an override
        /// may read Preload.
        /// </summary>
        protected virtual void Start()
        {
            this.IsReady = true;
        }

        /// <summary>
        /// 活性前処理（表示直前）
        /// </summary>
        public virtual void OnPreactive()
        {
        }

        /// <summary>
        /// 活性時処理
        /// </summary>
        public virtual void OnActive()
        {
        }

        /// <summary>
        /// 非活性前処理
        /// </summary>
        public virtual void OnPredisactive()
        {
        }

        /// <summary>
        /// 非活性時処理
        /// </summary>
        public virtual void OnDisactive()
        {
        }

        /// <summary>
        /// シーン退場処理
        /// </summary>
        /// <remarks>
        /// Called on the current screen when a scene move is asked for; the move goes ahead only
        /// when moveSceneAction is called. The default calls it at once; a screen that must save
        /// or confirm first calls it later.
        /// </remarks>
        public virtual void OnLeaveScene(Action moveSceneAction)
        {
            moveSceneAction.SafeInvoke();
        }

        /// <summary>
        /// 画面退場処理
        /// </summary>
        /// <remarks>
        /// Same as OnLeaveScene, for a move to another screen of the same scene (AddScreen or
        /// BackScreen).
        /// </remarks>
        public virtual void OnLeaveScreen(Action moveScreenAction)
        {
            moveScreenAction.SafeInvoke();
        }

        /// <summary>
        /// チュートリアルの次のシーンへ遷移する
        /// </summary>
        /// <remarks>
        /// The next step is worked out from what the player has done so far (TutorialModel): the
        /// three tutorial stories, the tutorial quest between the second and third, then the name
        /// entry, and the home scene once the tutorial has ended.
        /// </remarks>
        protected void MoveNextSceneInTutorial()
        {
            var model = new TutorialModel();
            switch (model.TutorialProgress)
            {
                case TutorialProgress.Story1:
                    MoveStoryScene(model.GetTutorialStory1());
                    break;

                case TutorialProgress.Story2:
                    MoveStoryScene(model.GetTutorialStory2());
                    break;

                case TutorialProgress.Quest:
                    ScreenManager.ShowLoadingIndicator(true);
                    model.StartTutorialQuest(
                        vo =>
                        {
                            ScreenManager.HideLoadingIndicator();
                            SceneManager.MoveScene(SceneName.Quest, QuestScene.CreateParam(vo));
                        },
                        ScreenManager.HideLoadingIndicator);
                    break;

                case TutorialProgress.Story3:
                    MoveStoryScene(model.GetTutorialStory3());
                    break;

                case TutorialProgress.InputUserName:
                    ShowInputUserName(model);
                    break;

                default:
                    SceneManager.MoveScene(SceneName.Home, null);
                    break;
            }
        }

        /// <summary>
        /// チュートリアルのストーリーへ
        /// </summary>
        private static void MoveStoryScene(StoryMainEpisodeInfo info)
        {
            SceneManager.MoveScene(SceneName.Story, StoryScene.CreateSceneParam(info.EpisodeType, info.RelatedChapterID, info.Index));
        }

        /// <summary>
        /// 名前入力。ユーザー名とストーリー名を一つのポップアップで入力し、保存できたらホームへ
        /// </summary>
        private void ShowInputUserName(TutorialModel model)
        {
            var userNameContent = new TutorialUserNameContent();
            var storyNameContent = new TutorialStoryNameContent();
            // The save button belongs to the story name form; it passes the popup's close action,
            // which is called only once the server has taken the names.
            storyNameContent.SetSaveAction(close =>
            {
                ScreenManager.ShowLoadingIndicator(true);
                model.EndTutorial(
                    userNameContent.UserName,
                    storyNameContent.FirstName,
                    storyNameContent.LastName,
                    () =>
                    {
                        ScreenManager.HideLoadingIndicator();
                        close.SafeInvoke();
                        SceneManager.MoveScene(SceneName.Home, null);
                    },
                    error =>
                    {
                        ScreenManager.HideLoadingIndicator();
                        PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, error.ErrorMessage);
                    });
            });
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.None, userNameContent, storyNameContent);
        }
    }
}
