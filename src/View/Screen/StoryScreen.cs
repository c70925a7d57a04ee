/*
 * Plays one story episode as a series of sequences, each split by Turn number into groups of
 * tweens. PrepareSequence builds one tween list per turn and queues it, and DecideNextTurnAndPlay
 * starts one queued turn each time every counted tween of the previous turn has called back. Taps,
 * auto mode, skip and branch choices move the model forward through NextSequence and SkipSequence,
 * while isPlaying, isEnd and the action queue are shared between them. At the end the screen waits
 * for the BGM to stop, plays the clear effect, waits for a tap, calls the end API and changes
 * scene. The nested Bg preloader builds the model and counts asset loads before Start runs the
 * model's sequence loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Product.DM;
using Product.View.Model;
using Product.View.Parts;
using Product.View.Scene;
using Product.UI.Component;
using Product.UI.Effect;
using Product.UI.Exclusive;

namespace Product.View.Screen
{
    /// <summary>
    /// ストーリー表示画面
    /// </summary>
    public class StoryScreen : BaseScreen, IStoryCommandParts, IPointerClickHandler
    {
        /// <summary>
        /// The shake command whose tweens are running. StopShake treats a non-null value as "a
        /// shake has begun" and uses its Target to find the same parts again; only ClearShake
        /// resets it.
        /// </summary>
        private StoryScreenShakeCommand info;
        /// <summary>
        /// Shake tweens started in the wrapper tween's onBegin; StopShake completes, destroys and
        /// clears them.
        /// </summary>
        private IList<AbstractGoTween> tweens;

        [SerializeField] private Transform characterRoot; //キャラクターのイメージ画像を置くプレハブ
        [SerializeField] private Transform itemRoot; //アイテムのイメージ画像を置くプレハブ
        [SerializeField] private StorySerifParts serifParts; // セリフパーツ
        [SerializeField] private StoryLetterParts letterParts; //手紙パーツ
        [SerializeField] private StoryMenuParts menuParts; //左上メニューパーツ
        [SerializeField] private StoryBranchParts branchParts; //選択肢パーツ

        /// <summary>
        /// Built in Start from the branch, menu and serif parts only, so hide mode leaves letter,
        /// character, item and background parts on screen.
        /// </summary>
        private IStoryAppearanceParts[] appearanceParts; //表示非表示できるパーツまとめ

        /// <summary>
        /// Parts are pooled: a show command reuses the first cleared part before creating a new
        /// one, so the list only grows. All are disposed in OnDisactive.
        /// </summary>
        private IList<StoryCharacterParts> charaParts; //現在出ているStorySequenceにあるキャラクターパーツ
        private IList<StoryItemParts> itemParts; //現在出ているStorySequenceにあるアイテムパーツ
        private StoryBackgroundParts backgroundParts;
        private StoryScreenFlashParts flashParts;

        private StoryModel model { get; set; } //ストーリーモデル

        private ExclusiveInfo tapExclusiveInfo = null;
        private ExclusiveInfo exclusiveInfo = null;

        /// <summary>
        /// One entry per turn, in turn order. PrepareSequence enqueues every turn of a sequence at
        /// once; DecideNextTurnAndPlay dequeues a single entry per call.
        /// </summary>
        private Queue<IList<AbstractGoTween>> actionQueue; //キャラクターやBGMの再生アクションのキュー

        /// <summary>
        /// 現在再生中のアクションのリスト
        /// アクションキューにエントリーされていて、まだ再生されてないアクションは含まない。
        /// </summary>
        private IList<AbstractGoTween> currentPlayingActions;

        /// <summary>
        /// Holds either the title effect from OnPreactive or the clear effect from
        /// PlayStoryEndEffect; Update advances it only after throughUpdateTime has run down.
        /// </summary>
        private AnimationEffect animEffect = null; //画面遷移時の演出

        // オート
        private float autoInterval;

        /// <summary>
        /// Set to 0.1 when a tap starts the end animation, so Update holds back animEffect.Update
        /// for roughly 0.1 seconds of frames.
        /// </summary>
        private float throughUpdateTime = 0f; //操作可能になってから演出再生を進めはじめるまでのタイム

        /// <summary>
        /// True from DecideNextTurnAndPlay until SequenceEnd finds the queue empty; OnScreenTap
        /// uses it to choose between skipping the running sequence and advancing to the next one.
        /// </summary>
        private bool isPlaying; //再生中かどうかのフラグ
        private bool isHideMode; //非表示モードかどうかのフラグ
        private bool isEnd; //ストーリー終了かどうか
        /// <summary>
        /// Set by StoryEnd; Update polls the BGM every frame and starts the clear effect once it
        /// has stopped.
        /// </summary>
        private bool isWaitEndBgm; //BGM再生終了待機

        /// <summary>
        /// シェイク対象のパーツを取得します
        /// </summary>
        private IStoryShakeParts[] GetShakeTarget(StoryScreenShakeTarget targetType)
        {
            // Serif shakes only the serif parts; All shakes every entry in charaParts followed by
            // the serif parts; any other target throws below.
            if (targetType == StoryScreenShakeTarget.Serif)
            {
                return new IStoryShakeParts[]{ serifParts };
            }
            else if(targetType == StoryScreenShakeTarget.All)
            {
                var targetList = new List<IStoryShakeParts>();

                for (int i = 0; i < charaParts.Count; i++)
                    targetList.Add(charaParts[i]);
                
                targetList.Add(serifParts);

                return targetList.ToArray();
            }

            throw new NotImplementedException(string.Format("shake target type {0} is not implements.", targetType));
        }

        /// <summary>
        /// 次のコマンドを行います
        /// </summary>
        /// <param name="command"></param>
        public AbstractGoTween CreateNextCommand(IStoryCommand command, bool isInSkip, Action callback)
        {
            // The command is cast straight to StoryScreenShakeCommand. The shake tweens are
            // created here but started only in onBegin, so the shake starts when its turn plays,
            // not when the sequence is prepared.
            var shakeInfo = command as StoryScreenShakeCommand;
            var shakeTweens = GetShakeTarget(shakeInfo.Target).Select(target => target.Shake(shakeInfo)).ToList();

            GoTweenConfig goTweenConfig = new GoTweenConfig().setId(1)
                                                             .onBegin(tw =>
            {
                // Overwriting info and tweens here means StopShake only sees the shake that began
                // most recently.
                info = shakeInfo;
                tweens = shakeTweens;
                for (int i = 0; i < tweens.Count; ++i)
                {
                    tweens[i].play();
                    Go.addTween(tweens[i]);
                }
            });

            // The wrapper always lasts one second, whatever the length of the shake tweens; the
            // lambda passed to it runs the callback.
            return new GoTween(this, 1f, goTweenConfig, tw =>
            {
                callback.SafeInvoke();
            });
        }

        #region 切り替わるいろいろ

        /// <summary>
        /// シェイク等の停止 こちらは即時停止になります
        /// </summary>
        protected void StopShake()
        {
            // Nothing to stop until a shake has begun. info is not cleared here, so later calls
            // reach the loop again with an empty tweens list.
            if (this.info == null)
                return;

            // Each tween is driven to its end state before it is destroyed, so the parts are left
            // where the tween finishes.
            for (int i = 0; i < tweens.Count; ++i)
            {
                tweens[i].CompleteImmediate();
                tweens[i].SafeDestroy();
            }
            tweens.Clear();

            // The targets are computed again from info.Target, so with All the character parts
            // present now are the ones told to stop.
            var target = this.GetShakeTarget(info.Target);
            for (int i = 0; i < target.Length; i++)
            {
                target[i].StopShake();
            }
        }

        private void ClearShake()
        {
            this.info = null;
        }
        #endregion

        protected override void Start()
        {
            // The order of this array is the order in which ToggleHideMode calls Disappear and
            // Appear.
            this.appearanceParts = new IStoryAppearanceParts[]
            {
                branchParts,
                menuParts,
                serifParts,
            };
            // The menu's buttons are wired to this screen's OnClick handlers.
            menuParts.AddClickListeners(this);

            // データロード
            Bg loader = this.Preload as Bg;
            // Preload is expected to be a Bg. IsReady becomes true only in the completion callback
            // of the model's LoadSequence coroutine.
            this.StartCoroutine(loader.Model.LoadSequence(() => {
                this.IsReady = true;
            }));
        }

        private void Update()
        {
            // オート時
            if (this.model != null && this.model.IsAutoMode.Value)
            {
                // 再生完了
                if (!isPlaying || this.model.CurrentSequenceCommand.IsExistBranch)
                {
                    // かつ ボイスを再生していない
                    if (!SoundManager.IsPlayingVoice)
                    {
                        if (isEnd || this.model.CurrentSequenceCommand.IsExistBranch)
                        {
                            // Auto mode turns itself off at the end of the story or on a branch,
                            // because both need a tap or a choice.
                            this.model.IsAutoMode.Value = false;
                        }
                        else if ((this.autoInterval -= Time.deltaTime) <= 0)
                        {
                            // Example: with AutoModeInterval 2, about two seconds of idle,
                            // voice-free frames pass between sequences. OnClickAuto sets the
                            // counter to 0, so the first advance happens on the next eligible
                            // frame.
                            this.autoInterval = this.model.AutoModeInterval;
                            this.NextSequence();
                        }

                        // While auto mode is waiting, the frame returns early, so the BGM wait and
                        // the effect update below are skipped.
                        return;
                    }
                }
            }

            // Set by StoryEnd. While it is set, nothing below runs, so the clear effect is built
            // only after the BGM has stopped.
            if (this.isWaitEndBgm)
            {
                if (!SoundManager.IsPlayingBgm)
                {
                    this.isWaitEndBgm = false;

                    this.PlayStoryEndEffect();
                }
                return;
            }

            //通常動作。アニメーション等を進める
            if (this.throughUpdateTime > 0f)
            {
                // The countdown can go below zero; the else branch then runs from the next frame
                // on.
                this.throughUpdateTime -= Time.deltaTime;
            }
            else
            {
                if (this.animEffect != null)
                {
                    // Drives the title or clear effect by hand each frame.
                    this.animEffect.Update();
                }
            }
        }

        //Event
        public void OnPointerClick(PointerEventData eventData)
        {
            // Taps are dropped before Initialize and after OnDisactive, when the lock is null, and
            // whenever Lock returns false. The tap lock shares ExclusiveGroup._1 with
            // exclusiveInfo, which is force-locked during the title, menu toggles and the end
            // wait.
            if (this.tapExclusiveInfo == null || !this.tapExclusiveInfo.Lock())
                return;

            OnScreenTap();
        }

        //ライフサイクルメソッドなど
        #region Life Cycle Methods

        public override void OnPreactive()
        {
            base.OnPreactive();

            // Must run first: it sets model, the queues, the part lists and both locks that the
            // lines below use.
            Initialize();

            // The first sequence is only queued here. Its first turn starts in the title effect's
            // end callback.
            this.PrepareSequence(this.model.CurrentSequenceCommand, false);

            this.animEffect = new AnimationEffect("anim_story|Title", this.CacheKey);

            // When the title ends: dispose the effect, show the menu, start the first turn,
            // release the lock taken in OnActive, then tell the model the sequence has started.
            this.animEffect.OnceEndCallback = () =>
            {
                this.animEffect.Dispose();
                this.animEffect = null;

                this.menuParts.Appear();
                this.DecideNextTurnAndPlay();

                this.exclusiveInfo.Unlock();

                //ストーリー初回時用処理。
                this.model.StartSequence();
            };
            this.animEffect.Initialize(this.transform);

            // The title prefab's StoryTitleParts gets chapter, episode and title text, and a flag
            // for letter episodes.
            StoryTitleParts titleParts = this.animEffect.Target.GetComponent<StoryTitleParts>();
            titleParts.Initialize(this.model.ChapterName, this.model.EpisodeName, this.model.EpisodeTitle, this.model.EpisodeType == StoryEpisodeType.Letter);
        }

        public override void OnActive()
        {
            base.OnActive();

            // The lock is forced together with the title animation, so taps stay blocked until the
            // title's end callback unlocks it.
            animEffect.Play(AnimationEffect.Category.Start.ToString());
            this.exclusiveInfo.LockForce();
        }

        public override void OnDisactive()
        {
            base.OnDisactive();

            // Removes every auto-mode handler, including ToggleAutoMode, so model changes no
            // longer reach this screen's menu.
            this.model.IsAutoMode.RemoveAllHandler();

            if (animEffect != null)
            {
                animEffect.Dispose();
                animEffect = null;
            }

            // Character and item parts are disposed and their lists set to null; Initialize must
            // build new lists before the screen is used again.
            charaParts.ForEach(p => p.Dispose());
            charaParts = null;

            itemParts.ForEach(p => p.Dispose());
            itemParts = null;

            letterParts.Clear();
            menuParts.Clear();
            serifParts.Clear();
            branchParts.Clear();
            flashParts.Clear();
            flashParts = null;

            backgroundParts.Clear();
            backgroundParts = null;

            // Only resets info; the tweens list itself is not touched here.
            ClearShake();

            // Both locks are released before being dropped, so group _1 is not left held by this
            // screen.
            this.exclusiveInfo.Unlock();
            this.exclusiveInfo = null;
            this.tapExclusiveInfo.Unlock();
            this.tapExclusiveInfo = null;
        }

        #endregion //Life Cycle Methods

        //ボタンイベント
        /// <summary>
        /// 画面押下
        /// </summary>
        public void OnScreenTap(  )
        {
            // Taps are ignored while auto mode is on; the auto button or another menu action has
            // to turn it off first.
            if (this.model.IsAutoMode.Value)
                return;

            if (this.isEnd)
            {
                // After the story ends, a tap counts only once the clear effect has finished and
                // is still kept (IsAutoDisposeOnEnd false). Setting it to true below makes the
                // condition fail, so a second tap cannot start the end animation again.
                if (this.animEffect != null && !this.animEffect.IsAutoDisposeOnEnd && this.animEffect.IsEnd)
                {
                    this.throughUpdateTime = 0.1f;
                    this.animEffect.Play(AnimationEffect.Category.End.ToString());
                    this.animEffect.IsAutoDisposeOnEnd = true;                    
                    this.animEffect.OnceEndCallback = () =>
                    {
                        // The end API is sent only after the End animation has finished playing.
                        this.SendEndApi();
                        this.animEffect = null;
                    };
                }
                return;
            }

            // The tap sound plays for every tap that gets this far, whichever branch follows.
            SoundManager.PlaySe(ViewConst.GetAssetBundlePath("common_sound", "se_common_001"), ResourceCacheKey.Common, false);
            
            // A tap first leaves hide mode, then finishes a running sequence, and only when idle
            // moves to the next sequence.
            if (this.isHideMode)
            {
                this.ToggleHideMode(false);
            }
            else if (this.isPlaying)
            {
                this.SkipSequence();
            }
            else
            {
                this.NextSequence();
            }
        }
        /// <summary>
        /// メニューボタン押下
        /// </summary>
        public void OnClickMenu()
        {
            // Taps are blocked until the menu toggle animation reports completion.
            this.exclusiveInfo.LockForce();

            this.menuParts.ToggleShow( () => {
                this.exclusiveInfo.Unlock();
            });
        }

        /// <summary>
        /// オプションボタン押下
        /// </summary>
        public void OnClickOption()
        {
            this.model.IsAutoMode.Value = false;
            // Auto mode is stopped before the options popup opens. Changed settings are saved to
            // the model and the text speed is applied to the serif parts at once.
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new IPopup[] { new StoryMenuOptionContent(this.model.MenuInfo, info => {
                this.model.MenuInfo = info;
                this.serifParts.UpdateTextSpeed(info);
            })});
        }

        /// <summary>
        /// 非表示ボタン押下
        /// </summary>
        public void OnClickHide()
        {
            this.model.IsAutoMode.Value = false;
            this.ToggleHideMode(true);
        }

        /// <summary>
        /// ログボタン押下
        /// </summary>
        public void OnClickLog()
        {
            this.model.IsAutoMode.Value = false;
            // Auto mode is stopped before the log opens; the log lists the model's read sequences.
            StoryLogParts.Create(this.model.ReadSequences);
        }

        /// <summary>
        /// スキップボタン押下
        /// </summary>
        public void OnClickSkip()
        {
            // ストーリー再生終了時はスキップを禁止にする
            if (this.model.IsStoryEnd) { return; }

            // Auto mode is stopped so Update cannot advance sequences while the popup is open.
            this.model.IsAutoMode.Value = false;

            PopupBaseParts.CreateSimple(
                ScreenRoot.Popup,
                "UI_TITLE_STORY_SKIP",
                "UI_DES_STORY_SKIP",
                PopupContentButton.Negative,
                "UI_BUTTON_CANCEL",
                ButtonSoundType.Cancel,
                null,
                PopupContentButton.Positive,
                "UI_BUTTON_OK",
                ButtonSoundType.Ok,
                () => {
                    // A current sequence holding a branch or a letter cannot be skipped; the alert
                    // is shown and nothing moves.
                    bool isBranch = this.model.CurrentSequenceCommand.IsExistBranch || this.model.CurrentSequenceCommand.IsExistShowLetter;

                    // 次のシーケンスに分岐が含まれていたら何もしない。
                    if (isBranch)
                    {
                        PopupBaseParts.CreateSimpleAlert(
                            ScreenRoot.Popup,
                            "UI_TITLE_STORY_SKIP",
                            "UI_DES_NOT_STORY_SKIP");

                        return;
                    }

                    // 分岐にあたるまでか終了まで次のシーケンスに進めて即時処理
                    while (!this.model.IsStoryEnd && !isBranch)
                    {
                        // Example: current A, then B, C and D, where D has a branch. The loop
                        // prepares and finishes B and C, then prepares D; SkipSequence returns
                        // early for D, so D plays normally and the loop stops. isInSkip true
                        // suppresses SE for all of them.
                        this.NextSequence(true);
                        this.SkipSequence(true);

                        // The null check covers the case where the model has run out of sequences
                        // inside the loop.
                        isBranch = this.model.CurrentSequenceCommand != null && (this.model.CurrentSequenceCommand.IsExistBranch || this.model.CurrentSequenceCommand.IsExistShowLetter);
                    }
                });
        }

        /// <summary>
        /// オートボタン押下
        /// </summary>
        public void OnClickAuto()
        {
            // Resetting the countdown makes the first auto advance happen on the next eligible
            // frame instead of after a full interval.
            this.autoInterval = 0;
            this.model.IsAutoMode.Value = !this.model.IsAutoMode.Value;
        }

        #region private methods

        private void Initialize()
        {
            // ストーリー開始時の初期化処理
            this.model = (this.Preload as Bg).Model;
            // ToggleAutoMode now follows the model's auto flag until OnDisactive removes the
            // handler.
            this.model.IsAutoMode.AddHandler(ToggleAutoMode, false);
            // New queues on every activation, so nothing from an earlier run is replayed.
            this.actionQueue = new Queue<IList<AbstractGoTween>>();
            this.currentPlayingActions = new List<AbstractGoTween>();

            this.isHideMode = false;
            this.isPlaying = false;
            this.isEnd = false;

            this.charaParts = new List<StoryCharacterParts>();
            this.itemParts = new List<StoryItemParts>();
            this.flashParts = StoryScreenFlashParts.Create();

            // The background is built from the first ShowBg command of the current sequence;
            // Create receives null when there is none.
            var bgCommand = this.model.CurrentSequenceCommand.Commands.FirstOrDefault((c) => c.ActionType == StoryActionType.ShowBg) as StoryBackgroundCommand;
            this.backgroundParts = StoryBackgroundParts.Create(bgCommand);

            // レターパーツの初期化
            this.letterParts.Clear();

            // セリフパーツの初期化
            this.serifParts.SetAddLogAction(model.Read);
            this.serifParts.UpdateTextSpeed(model.MenuInfo);

            // 枝選択パーツの初期化
            this.branchParts.SetSelectBranchAction(this.SelectBranch);

            // メニュー
            this.menuParts.Disappear();

            // The screen-wide lock, force-locked during the title, menu toggles and the end wait.
            this.exclusiveInfo = new ExclusiveInfo(this);
            this.exclusiveInfo.TargetGroup = ExclusiveGroup._1;
            this.exclusiveInfo.LockTime = -1;

            // The tap lock uses the same group, so it fails while the screen-wide lock is held.
            this.tapExclusiveInfo = new ExclusiveInfo(this);
            this.tapExclusiveInfo.TargetGroup = ExclusiveGroup._1;

            // モード
            this.isHideMode = false;
            // Brings the auto button's look in line with the model's current flag.
            this.ToggleAutoMode(this.model.IsAutoMode.Value);
        }

        /// <summary>
        /// シーケンスを即時処理する
        /// </summary>
        /// <param name="force">強制で次のシーケンスを表示する</param>
        private void SkipSequence(bool force = false)
        {
            // ストーリーが終わっているか停止中なら何もしない
            if (this.model.IsStoryEnd || !this.isPlaying)
                return;

            // スキップ禁止なら何もしない
            if (!force && !this.model.CurrentSequenceCommand.Skippable)
                return;

            // 現在のシーケンスが分岐か手紙を含んでいたら何もしない
            if (this.model.CurrentSequenceCommand.IsExistBranch || this.model.CurrentSequenceCommand.IsExistShowLetter)
                return;

            // ストーリーを継続するときに全アニメーションが終了していない状態(アクションキューにまだ残っている)だった場合、
            // アクションキューを全て完了するまでアニメーションをPlayした状態に持っていく。
            // Play状態にすることでSEコマンドによって再生されたSEは即時再生される(再生してからDestroyするまで最低1frame削除遅延がある為)
            while(this.actionQueue.Count > 0)
            {
                // Every turn still queued is started here with update(0), so its onBegin runs
                // (BGM, SE, shake start) before the loop below completes it. After this the queue
                // is empty.
                var currentActions = this.actionQueue.Dequeue();
                for(int i = 0; i < currentActions.Count; ++i)
                {
                    this.currentPlayingActions.Add(currentActions[i]);
                    currentActions[i].play();
                    Go.addTween(currentActions[i]);
                    currentActions[i].update(0);
                }
            }

            // 進行中のアニメーションを即時完了させる (Playした状態のアニメーションにCompleteを発行、完了しているアニメーションは今回の処理の影響を受けない)
            for (int i = 0; i < this.currentPlayingActions.Count; ++i)
            {
                // When completing a turn's last counted tween runs its callback,
                // DecideNextTurnAndPlay finds the queue empty and calls SequenceEnd, which clears
                // isPlaying.
                this.currentPlayingActions[i].CompleteImmediate();
            }

            // セリフを全て見た状態にして終了
            this.serifParts.TextAnimEnd();
        }

        private void NextSequence(bool isInSkip = false)
        {
            // SEが再生中なら停止する
            SoundManager.StopAllSe();
            // Any playing SE is stopped first. model.Next returns null once no sequence is left,
            // and that ends the story.
            var currentSequence = this.model.Next();
            // そのまま表示するものがなくなったのでストーリー終了
            if (currentSequence == null)
            {
                this.StoryEnd();
            }
            else
            {
                // The new sequence's turns are queued, then its first turn is started at once.
                this.PrepareSequence(currentSequence, isInSkip);
                this.DecideNextTurnAndPlay();
            }
        }

        private void DecideNextTurnAndPlay()
        {
            // エンドだったら何もしない
            if (this.isEnd) { return; }

            // The end icon is hidden while a turn is playing and shown again by SequenceEnd.
            this.serifParts.HideEndIcon();
            this.isPlaying = true;

            //次のターン用の動作のキューがあれば、それを実行させる
            if (actionQueue.Count > 0)
            {
                // Only one turn starts per call. The next one starts when this turn's callback has
                // been called as many times as it counted tweens.
                var currentActions = actionQueue.Dequeue();

                for (int i = 0; i < currentActions.Count; ++i)
                {
                    this.currentPlayingActions.Add(currentActions[i]);
                    currentActions[i].play();
                    Go.addTween(currentActions[i]);
                    // update(0) moves the tween into its running state right away, so onBegin runs
                    // this frame.
                    currentActions[i].update(0);
                }
            }
            else
            {
                // No turn left: the sequence is finished and the screen waits for the next tap or
                // auto advance.
                SequenceEnd();
            }
        }

        private void PrepareSequence(StorySequenceCommand command, bool isInSkip)
        {
            // Tweens from the previous sequence are completed and destroyed before any new ones
            // are built.
            this.ClearCurrentAnimation();

            // Turns are read from 1 upward, and the scan stops at the first number with no
            // commands. With turns 1, 2 and 4, only 1 and 2 are queued.
            var currentActionTurn = 1;
            var currentActions = command.Commands.Where(c => c.Turn == currentActionTurn).ToArray();
            while (currentActions != null && currentActions.Length > 0)
            {
                // Each turn gets its own count and total through the closure. Example: serif,
                // background and sound give total 3; the third callback starts the next turn, and
                // any later calls do nothing because count has passed total.
                var count = 0;
                var total = 0;

                Action callback = () => 
                {
                    count++;

                    if (count != total)
                        return;

                    this.DecideNextTurnAndPlay();
                };

                var animActions = new List<AbstractGoTween>();

                for (int i = 0; i < currentActions.Length; i++)
                {
                    var type = currentActions[i].CommandType;

                    switch (type)
                    {
                    case StoryCommandType.Sound:
                        {
                            // soundPlayAction is null for a sound command that is not a play
                            // command; for BGM that means stopping the current BGM.
                            StoryPlaySoundCommand soundPlayAction = currentActions[i] as StoryPlaySoundCommand;
                            var soundType = (currentActions[i] as StorySoundCommand).SoundType;

                            GoTweenConfig goTweenConfig = new GoTweenConfig().setId(1).onBegin(tw =>
                            {
                                if (soundType == StorySoundType.Bgm)
                                {
                                    if (soundPlayAction == null)
                                    {
                                        SoundManager.StopCurrentBgm(false);
                                    }
                                    else
                                    {
                                        // BGM is played even during a skip, so the music matches
                                        // the sequence that is reached.
                                        SoundManager.PlayBgm(soundPlayAction.AssetPath, this.CacheKey);
                                    }
                                }
                                else
                                {
                                    // SE is left out while skipping.
                                    if (!isInSkip)
                                    {
                                        SoundManager.PlaySe(soundPlayAction.AssetPath, this.CacheKey, false);
                                    }
                                }
                            }).onComplete(tw =>
                            {
                                callback.Invoke();
                            });
                            // A 0.1-second tween only starts the sound on begin and counts toward
                            // the turn on complete.
                            animActions.Add(new GoTween(this, 0.1f, goTweenConfig, null));
                            total++;
                        }
                        break;
                    case StoryCommandType.Background:
                        animActions.Add(backgroundParts.CreateNextCommand(currentActions[i], isInSkip, callback));
                        total++;
                        break;
                    case StoryCommandType.Serif:
                        // Serif commands with other action types add no tween and are not counted.
                        if (currentActions[i].ActionType == StoryActionType.Serif)
                        {
                            animActions.Add(this.serifParts.CreateNextCommand(currentActions[i], isInSkip, callback));
                            total++;
                        }
                        else if (currentActions[i].ActionType == StoryActionType.CharaActive)
                        {
                            // Every visible character counts toward the turn: the one matching
                            // CharacterMId is shown as active, all the others as inactive.
                            var activeCommand = currentActions[i] as StoryCharacterActiveCommand;
                            for (int j = 0; j < charaParts.Count; j++ )
                            {
                                if (charaParts[j].IsClear)
                                    continue;

                                if (charaParts[j].Info.CharacterMId == activeCommand.CharacterMId)
                                    animActions.Add(charaParts[j].ActiveView(callback));
                                else
                                    animActions.Add(charaParts[j].UnactiveView(callback));

                                total++;
                            }
                        }
                        break;
                    case StoryCommandType.Branch:
                        {
                            animActions.Add(this.branchParts.CreateNextCommand(currentActions[i], isInSkip, callback));
                            total++;
                        }
                        break;
                    case StoryCommandType.Character:
                        {
                            StoryCharacterParts storyCharacterParts = null;
                            // A show command takes the first cleared part or creates a new one
                            // under characterRoot. Other commands need a visible part whose Info
                            // Equals the command; with no match they add nothing and are not
                            // counted.
                            if (currentActions[i] is StoryCharacterShowCommand)
                            {
                                storyCharacterParts = charaParts.FirstOrDefault(parts => parts.IsClear);

                                if (storyCharacterParts == null)
                                {
                                    storyCharacterParts = StoryCharacterParts.Create(this.characterRoot);
                                    charaParts.Add(storyCharacterParts);
                                }
                            }
                            else
                            {
                                storyCharacterParts = charaParts.FirstOrDefault(parts => !parts.IsClear && currentActions[i].Equals(parts.Info));
                                if (storyCharacterParts == null)
                                    break;
                            }
                            
                            animActions.Add(storyCharacterParts.CreateNextCommand(currentActions[i], isInSkip, callback));
                            total++;
                        }
                        break;
                    case StoryCommandType.Item:
                        {
                            StoryItemParts storyItemParts = null;
                            // Exact type comparison: only StoryItemShowCommand itself allocates a
                            // part; every other item command looks for a visible part whose Info
                            // matches.
                            var type2 = currentActions[i].GetType();
                            if (type2 == typeof(StoryItemShowCommand))
                            {
                                storyItemParts = itemParts.FirstOrDefault(parts => parts.IsClear);
                                if (storyItemParts == null)
                                {
                                    storyItemParts = StoryItemParts.Create(this.itemRoot, this.CacheKey);
                                    itemParts.Add(storyItemParts);
                                }
                            }
                            else
                            {
                                storyItemParts = itemParts.FirstOrDefault(parts => !parts.IsClear && currentActions[i].Equals(parts.Info));
                                if (storyItemParts == null)
                                    break;
                            }
                            
                            animActions.Add(storyItemParts.CreateNextCommand(currentActions[i], isInSkip, callback));
                            total++;
                        }
                        break;
                    case StoryCommandType.Letter:
                        {
                            animActions.Add(this.letterParts.CreateNextCommand(currentActions[i], isInSkip, callback));
                            total++;
                        }
                        break;
                    case StoryCommandType.ScreenEffect:
                        {
                            if (currentActions[i].ActionType == StoryActionType.Shake)
                            {
                                // Shake is left out of total, so a turn never waits for its shake
                                // to finish; it advances the turn only when nothing else is counted.
                                animActions.Add(this.CreateNextCommand(currentActions[i], isInSkip, () =>
                                {
                                    if (total == 0)
                                        this.DecideNextTurnAndPlay();
                                }));
                            }
                            else if (currentActions[i].ActionType == StoryActionType.Flash)
                            {
                                animActions.Add(flashParts.CreateNextCommand(currentActions[i], isInSkip, callback));
                                total++;
                            }
                            else
                            {
                                // Any screen effect other than shake or flash throws while the
                                // sequence is prepared.
                                throw new System.NotImplementedException("not implement actionType " + currentActions[i].ActionType);
                            }
                        }
                        break;
                    default:
                        // Unknown command types stop preparation with an exception.
                        throw new System.NotImplementedException("not implement command type. " + currentActions[i].CommandType);
                    }
                }

                // ここでキューに追加しておかないと、連続して現れるターンのコマンドが全部同時に実行されてしまう
                this.actionQueue.Enqueue(animActions);
                // The next turn number is tried; the loop ends when no command has it.
                currentActionTurn++;
                currentActions = command.Commands.Where(c => c.Turn == currentActionTurn).ToArray();
            }
        }

        private void ClearCurrentAnimation()
        {
            // アニメーションを終了状態にする
            for(int i=0, end = this.currentPlayingActions.Count; i < end; i++)
            {
                // Completing may run turn callbacks before each tween is destroyed.
                this.currentPlayingActions[i].CompleteImmediate();
                this.currentPlayingActions[i].SafeDestroy();
            }
            this.currentPlayingActions.Clear();

            // 表示中のキャラクターの位置を戻す
            this.charaParts.Where(c => !c.IsClear).ForEach(c => c.ResetPosition());
            // Voice is stopped with the animations, so a line's voice does not run into the next
            // sequence.
            SoundManager.StopCurrentVoice();

            // Running shakes end and their targets reset before the new sequence is built.
            StopShake();
        }

        /// <summary>
        /// 選択肢選択時
        /// </summary>
        /// <param name="branchInfo"></param>
        private void SelectBranch(StoryBranchInfo branchInfo)
        {
            // The choice goes to the model first; NextSequence then asks the model for the
            // following sequence.
            this.model.SelectBranch(branchInfo);

            this.SkipSequence(true);
            // Moves on without waiting for a tap.
            this.NextSequence();
        }

        /// <summary>
        /// シーケンス終了
        /// </summary>
        private void SequenceEnd()
        {
            // Guard: only the first call after a turn starts shows the icon.
            if (!this.isPlaying)
            {
                return;
            }

            this.serifParts.ShowEndIcon();
            this.isPlaying = false;
        }

        /// <summary>
        /// ストーリー終了
        /// </summary>
        private void StoryEnd()
        {
            // Guard so that a repeated NextSequence after the end does not stop the BGM or take
            // the lock twice.
            if (this.isEnd) { return; }
            this.isEnd = true;

            // The BGM is stopped and Update waits until IsPlayingBgm is false before playing the
            // clear effect.
            SoundManager.StopCurrentBgm(false);
            this.isWaitEndBgm = true;

            // Taps are blocked until PlayStoryEndEffect unlocks.
            exclusiveInfo.LockForce();
        }

        /// <summary>
        /// ストーリー終了時演出
        /// </summary>
        private void PlayStoryEndEffect()
        {
            // クリア演出
            this.animEffect = new AnimationEffect("anim_story|Clear", this.CacheKey);
            // Keeps the effect after it finishes, so OnScreenTap can see IsEnd and play the End
            // category.
            this.animEffect.IsAutoDisposeOnEnd = false;
            this.animEffect.Initialize(this.transform);

            if (this.model.EpisodeType == StoryEpisodeType.Letter)
            {
                // テキスト変更
                BasicText basicText = this.animEffect.Target.GetComponentInChildren<BasicText>(true);
                // Letter episodes show a different clear text on the same prefab.
                basicText.DicKey = "UI_TITLE_LETTER_CLEAR_STAGING";
            }

            animEffect.Play(AnimationEffect.Category.Start.ToString());
            // From here taps reach OnScreenTap again, which waits for this animation's end.
            this.exclusiveInfo.Unlock();
        }

        /// <summary>
        /// API(ストーリー終了APIを叩き、終了したら前画面に戻る)
        /// </summary>
        private void SendEndApi()
        {
            // The loading indicator is shown for the time the model's End call takes and hidden in
            // its callback.
            ScreenManager.ShowLoadingIndicator();
            this.model.End((res) => {
                ScreenManager.HideLoadingIndicator();

                // A null response moves on at once with no reward popup.
                if (res == null) { MoveToScene(); return; }

                // 報酬獲得時ポップアップ表示
                // ストーリーが終わって場面遷移を行う際、ここがCloseしたら実行する関数を渡しています
                PopupBaseParts.CreateSimpleAlert(
                    ScreenRoot.Popup,
                    this.model.EpisodeType == StoryEpisodeType.Letter ? "UI_TITLE_LETTER_CLEAR" : "UI_TITLE_STORY_CLEAR",
                    res.RewardInformation,
                    MoveToScene,
                    true,
                    true);
            });
        }

        /// <summary>
        /// シーンに戻る
        /// </summary>
        private void MoveToScene()
        {
            // チュートリアル中でしたら次のシーンに遷移
            if(this.model.IsInTutorial)
            {
                // During the tutorial the screen moves on to the next tutorial scene instead of
                // the story list.
                this.MoveNextSceneInTutorial();
            }
            else
            {
                // The story list gets the category of this episode, its related id and whether it
                // was a letter.
                SoundManager.PlayBgm("common_sound|bgm_common_title_001", ResourceCacheKey.StoryList);
                SceneManager.MoveScene(SceneName.StoryList, StoryListScene.CreateSceneParam(Convert2Category(this.model.EpisodeType), this.model.RelatedId, this.model.EpisodeType == StoryEpisodeType.Letter), true);
            }
        }

        /// <summary>
        /// 非表示モードの切り替え
        /// </summary>
        /// <param name="hide"></param>
        private void ToggleHideMode(bool hide)
        {
            if (hide)
            {
                // 非表示
                this.appearanceParts.ForEach(p => p.Disappear());
            }
            else
            {
                // 表示
                this.appearanceParts.ForEach(p => p.Appear());
            }
            // The flag is set after the parts have been called, and OnScreenTap reads it to undo
            // hide mode on the next tap.
            this.isHideMode = hide;
        }

        /// <summary>
        /// オートモードの切り替え
        /// </summary>
        /// <param name="auto"></param>
        private void ToggleAutoMode(bool auto)
        {
            // The auto button's look follows the flag whichever way it changes.
            this.menuParts.ToggleAutoButtonVisual(auto);

            // Turning auto on also hides the menu; turning it off leaves the menu as it is.
            if (auto)
                this.menuParts.Hide(null);
        }

        /// <summary>
        /// ストーリー会話タイプをカテゴリに変換
        /// </summary>
        /// <param name="episodeType">ストーリー会話タイプ</param>
        /// <returns>カテゴリ</returns>
        private static StoryCategory Convert2Category(StoryEpisodeType episodeType)
        {
            // Character and Letter episodes both map to Chara. Any other unlisted type throws.
            switch (episodeType)
            {
                case StoryEpisodeType.Main:
                    return StoryCategory.Main;
                case StoryEpisodeType.Character:
                case StoryEpisodeType.Letter:
                    return StoryCategory.Chara;
                case StoryEpisodeType.Event:
                    return StoryCategory.Event;
                default:
                    throw new System.NotImplementedException("not implements " + episodeType);
            }
        }

        #endregion //private methods

        // プリロード用
        public class Bg : IPreload
        {
            /// <summary>
            /// The model is built in the constructor, before Load, because Load asks it for its
            /// asset paths.
            /// </summary>
            public StoryModel Model { get; private set; }
            private int total;
            private int count;

            public Bg(StoryEpisodeType episodeType, int storyChapterMId, int storyIndex, EventKind? eventKind)
            {
                var play = new StoryModel.StoryPlayData(episodeType, storyChapterMId, storyIndex, eventKind);
                this.Model = new StoryModel(play);
            }

            /// <summary>
            /// Finished when every load that was counted into total has reported back through its
            /// callback.
            /// </summary>
            public bool Done { get { return total == count; } }

            public void Load()
            {
                // The seven fixed loads below: five bundles and two animation prefabs.
                total = 7;
                count = 0;

                // 最低限使うアイコンのみ事前読み込み
                ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, (path) => { ++this.count; });
                ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, (path) => { ++this.count; });
                ResourceManager.LoadAsync("ui_story", ResourceCacheKey.Story, (path) => { ++this.count; });
                ResourceManager.LoadAsync("story_se", ResourceCacheKey.Story, (path) => { ++this.count; });
                ResourceManager.LoadAsync("mat_story", ResourceCacheKey.Story, (path) => { ++this.count; });

                // アニメーション
                ResourceManager.LoadAsync<GameObject>("anim_story|Title", ResourceCacheKey.Story, (path) => { ++this.count; });
                ResourceManager.LoadAsync<GameObject>("anim_story|Clear", ResourceCacheKey.Story, (path) => { ++this.count; });

                // オーラ
                ISet<string> aurataKeys = new HashSet<string>();
                // One aura path per pose type, always with 1 as the first argument. The set
                // removes duplicates, so total grows by the number of distinct paths.
                foreach (CharacterPoseType poseType in Enum.GetValues(typeof(CharacterPoseType))) {
                    aurataKeys.Add(PathUtil.GetAuraAssetPath(1, poseType));
                }
                this.total += aurataKeys.Count;
                ResourceManager.LoadAsync(aurataKeys.ToArray(), ResourceCacheKey.Story, (path) => { this.count++; });

                var m = this.Model.GetUseAssetPaths();
                // Example: 7 fixed plus 3 auras plus 10 sprites, 2 textures and 4 clips give a
                // total of 26; Done turns true once 26 callbacks have run.
                this.total += m.A.Length + m.B.Length + m.C.Length;
                ResourceManager.LoadAsync<UnityEngine.Sprite>(m.A, ResourceCacheKey.Story, (path) => { this.count++; });
                ResourceManager.LoadAsync<Texture2D>(m.B, ResourceCacheKey.Story, (path) => { ++this.count; });
                ResourceManager.LoadAsync<AudioClip>(m.C, ResourceCacheKey.Story, (path) => { ++this.count; });
            }
        }
    }
}
