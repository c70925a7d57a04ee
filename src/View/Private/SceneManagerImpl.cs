/*
 * Drives scene transitions around a queue whose head is the current scene and, during a move,
 * holds the incoming scene behind it. TryMoveScene refuses overlapping moves and runs the current
 * scene's leave step; MoveScene optionally wraps the load in a loading overlay; WaitLoadScene
 * frees resources, loads the Unity scene, waits for the new scene's Awake to enqueue it, swaps
 * registration and waits for IsReady. The first scene after launch or restart instead waits for
 * app initialization and a common resource. isLeaving, currentLoading and currentRoutine together
 * mark a move in flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Product.View.Parts;

namespace Product.View.Private
{
    /// <summary>
    /// シーン管理クラス
    /// </summary>
    public class SceneManagerImpl : MonoBehaviour
    {
        private static SceneManagerImpl instance = null;

        /// <summary>
        /// インスタンス
        /// </summary>
        public static SceneManagerImpl Instance
        {
            get
            {
                // Created lazily on a new GameObject that survives scene loads, so the queue and
                // popup count outlive each Unity scene.
                if (instance == null)
                {
                    var goResources = new GameObject("SceneManager");
                    DontDestroyOnLoad(goResources);
                    instance = goResources.AddComponent<SceneManagerImpl>();
                }
                return instance;
            }
        }

        //シーンキュー
        private Queue<BaseScene> sceneQueue = new Queue<BaseScene>(2);

        /// <summary>
        /// 現在のシーン
        /// </summary>
        public BaseScene CurrentScene
        {
            // The queue is sized for two: the current scene plus the incoming one during a load.
            // This keeps returning the outgoing scene until WaitLoadScene dequeues it, and is null
            // only before the first registration or after RestartGame.
            get { return 0 < this.sceneQueue.Count ? this.sceneQueue.Peek() : null; }
        }

        /// <summary>
        /// 一つ前のシーンのタイプ
        /// </summary>
        public System.Type PrevSceneType
        {
            // Set from the dequeued scene in WaitLoadScene; null until the first completed move
            // and after RestartGame.
            get;
            private set;
        }

        //遷移データ
        private Dictionary<string, object> nextData = null;

        //ロード画面
        private SceneLoadingParts currentLoading = null;

        //チェック用のルーチン
        private Coroutine currentRoutine = null;

        //退場処理の完了待ち
        private bool isLeaving = false;

        //ポップアップをいくつ出しているか
        private static int popupCount = 0;
        /// <summary>
        /// Backed by a static field shared across instances; it is set back to zero on every scene
        /// load and on restart.
        /// </summary>
        public int PopupCount { get { return popupCount; } }

        /// <summary>
        /// シーンの登録
        /// </summary>
        public void RegisterScene(BaseScene scene)
        {
            // An empty queue means the first scene since launch or RestartGame: it is enqueued
            // only after AppInitializer finishes and a common-cache resource loads, then
            // registered with null data and activated once ready.
            if (this.sceneQueue.Count == 0)
            {
                AppInitializer.Initialize(() =>
                {
                    //コモンの読み込みが終了
                    ResourceManager.LoadAsync("font|FOT-SEURATPRO-B", ResourceCacheKey.Common, (path) =>
                    {
                        this.sceneQueue.Enqueue(scene);
                        scene.OnRegister(null);
                        //終了を待つ
                        var iter = this.WaitCurrentReady(() =>
                        {
                            this.currentRoutine = null;

                            scene.OnActive();
                        });
                        // Holding the routine makes TryMoveScene refuse moves until the first
                        // scene is active.
                        this.currentRoutine = this.StartCoroutine(iter);
                    });
                });
            }
            else
            {
                //シーン準備
                this.sceneQueue.Enqueue(scene);
            }
        }

        /// <summary>
        /// シーンの遷移を試みる
        /// </summary>
        public void TryMoveScene(SceneName sceneName, Dictionary<string, object> data, bool showLoading)
        {
            //遷移要求は、シーンキューが空でない場合、かつローディングが走ってない場合のみ受け付ける
            if (this.sceneQueue.Count == 0)
            {
                throw new System.Exception("scene count is empty. plz register first.");
            }

            // Any of these set means a transition is in flight; a second request would start a
            // second load over the same queue.
            if (this.isLeaving || this.currentLoading != null || this.currentRoutine != null)
            {
                throw new System.Exception("scene manager in move.");
            }

            // The head of the queue is the scene being left.
            var current = this.sceneQueue.Peek();

            // Set before OnLeaveScene so a request made while the leave step runs is rejected.
            this.isLeaving = true;
            //シーンの退場処理
            current.OnLeaveScene(() =>
            {
                // Cleared just before MoveScene, which synchronously sets currentLoading or
                // currentRoutine, so the guard stays closed.
                this.isLeaving = false;
                this.MoveScene(sceneName, data, showLoading);
            });
        }

        /// <summary>
        /// ポップアップの数を増やす
        /// </summary>
        public void IncrementPopupCount()
        {
            // Pairs with DecrementPopupCount; apart from these two, the count is changed only by
            // the resets in WaitLoadScene and RestartGame.
            ++SceneManagerImpl.popupCount;
        }

        /// <summary>
        /// ポップアップの数を減らす
        /// </summary>
        public void DecrementPopupCount()
        {
            --SceneManagerImpl.popupCount;
        }

        /// <summary>
        /// Tears down all transition state, clears the other managers and the game, then loads the
        /// Opening scene; because the queue is now empty, that scene's registration takes the
        /// first-scene path through AppInitializer again.
        /// </summary>
        public void RestartGame()
        {
            if (this.currentRoutine != null)
            {
                this.StopCoroutine(this.currentRoutine);
                this.currentRoutine = null;
            }

            if (this.currentLoading != null)
            {
                ResourceManager.ReturnRecyclePool(this.currentLoading.gameObject);
                this.currentLoading = null;
            }

            // Emptying the queue is what routes the next RegisterScene to the first-scene path.
            this.sceneQueue.Clear();

            this.PrevSceneType = null;
            this.isLeaving = false;
            this.nextData = null;

            SoundManagerImpl.Instance.Clear();
            ScreenManagerImpl.Instance.Clear();

            PathUtil.Reset();
            Game.Instance.Restart();
            AppInitializer.Restart();

            UnityEngine.SceneManagement.SceneManager.LoadScene(SceneName.Opening.ToString());

            // Unlike a normal move, this unloads every cache including Common and destroys tween
            // groups 1 and 2, not only 1.
            ResourceManager.UnloadCache(ResourceCacheKey.All);

            DestroyTargetGroupTween(1);
            DestroyTargetGroupTween(2);

            popupCount = 0;
            System.GC.Collect();
        }

        /// <summary>
        /// シーンの遷移を行う
        /// </summary>
        private void MoveScene(SceneName sceneName, Dictionary<string, object> data, bool showLoading)
        {
            //次のデータを記録しておく
            this.nextData = data;

            IEnumerator iter;

            //ローディングを含めたシーンの遷移
            if (showLoading)
            {
                iter = this.WaitLoadScene(sceneName, () =>
                {
                    //ローディングを非表示にする
                    this.currentLoading.Hide(() =>
                    {
                        // Both fields are cleared only in Hide's callback, so a new move cannot
                        // start while the overlay is still hiding.
                        this.currentLoading = null;
                        this.currentRoutine = null;

                        //次のシーンを活性
                        this.sceneQueue.Peek().OnActive();
                    });
                });

                //準備が終わったら表示コールバックが来る
                this.currentLoading = SceneLoadingParts.Create();
                // currentRoutine stays null until Show completes, but currentLoading is already
                // set, which keeps TryMoveScene rejecting moves meanwhile.
                this.currentLoading.Show(() =>
                {
                    this.currentRoutine = this.StartCoroutine(iter);
                });
            }
            //ローディングを経由しないシーンの遷移
            else
            {
                // Without the overlay the load starts at once and the new scene is activated as
                // soon as it is ready.
                iter = this.WaitLoadScene(sceneName, () =>
                {
                    this.currentRoutine = null;

                    //次のシーンを活性
                    this.sceneQueue.Peek().OnActive();
                });
                this.currentRoutine = this.StartCoroutine(iter);
            }
        }

        /// <summary>
        /// シーンの更新待ち
        /// </summary>
        private IEnumerator WaitCurrentReady(System.Action callback)
        {
            // Polls the queue head once per frame; used only for the first scene, which is then
            // the sole entry.
            var nextScene = this.sceneQueue.Peek();
            while (!nextScene.IsReady)
            {
                yield return null;
            }
            callback.SafeInvoke();
        }

        /// <summary>
        /// Shared by both MoveScene paths; the callback runs only after the new scene reports
        /// IsReady.
        /// </summary>
        private IEnumerator WaitLoadScene(SceneName sceneName, System.Action callback)
        {
            //ScreenManager解除処理
            ScreenManagerImpl.Instance.ClearScene();

            //データを一度クリアする
            popupCount = 0;

            //画像の開放
            ResourceManager.UnloadCache(ResourceCacheKey.All & ~ResourceCacheKey.Common);
            // Group 1 is destroyed on every move; RestartGame also destroys group 2.
            DestroyTargetGroupTween(1);

            //GCしておく
            System.GC.Collect();

            //シーンを読み込んでおく
            var operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName.ToString());
            operation.allowSceneActivation = false;
            // Unity holds an async load at 0.9 progress while activation is disallowed, so this
            // loop waits for loading to finish before activation is allowed.
            while (operation.progress < 0.9f)
            {
                yield return null;
            }
            operation.allowSceneActivation = true;

            //次のシーンの登録待ち
            while (this.sceneQueue.Count < 2)
            {
                yield return null;
            }
            // Activation runs the new scene's Awake, which calls RegisterScene; with a non-empty
            // queue that only enqueues, bringing the count to 2. The old head is then dequeued and
            // the new scene becomes current.
            var currentScene = this.sceneQueue.Dequeue();
            var nextScene = this.sceneQueue.Peek();

            // Recorded before OnUnregister and OnRegister, so IsPrevScene already answers for the
            // new scene during its registration.
            this.PrevSceneType = currentScene.GetType();

            //現在のシーンの解除処理
            currentScene.OnUnregister();

            //次のシーンの登録処理
            nextScene.OnRegister(this.nextData);
            // Cleared so data from this move cannot reach a later one.
            this.nextData = null;

            //更新待ち
            while (!nextScene.IsReady)
            {
                yield return null;
            }

            //完了通知
            callback.SafeInvoke();
        }

        /// <summary>
        /// 指定のチェーンの破壊
        /// </summary>
        private void DestroyTargetGroupTween(int groupId)
        {
            // Nothing is destroyed when this returns null.
            var tweens = Go.tweensWithId(groupId);
            if (tweens != null)
            {
                tweens.ForEach(tw => tw.destroy());
            }
        }
    }
}
