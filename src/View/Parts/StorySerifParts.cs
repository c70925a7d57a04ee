/*
 * Displays the speaker name and dialogue line of a story script and turns each dialogue command
 * into a short tween. CreateNextCommand compares the command with the last one shown: an empty
 * line hides the box, a different command types out at the current text speed and plays its voice,
 * and the same command is shown at once without animation. For a typed line, the command's
 * callback waits in endCallback until TextAnimEnd runs, which the text effect's end event or a
 * serif shake triggers. Shake shakes either only the letters or the whole box, and Clear resets
 * everything to hidden.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


using Product.View.Model;
using Product.UI.Effect;
using Product.UI.Component;

namespace Product.View.Parts
{
    public class StorySerifParts : MonoBehaviour, IStoryCommandParts, IStoryAppearanceParts, IStoryShakeParts
    {
        [SerializeField]
        private RectTransform root;
        [SerializeField]
        private BasicText nameText;
        [SerializeField]
        private BasicText serifText;
        [SerializeField]
        private Image endIcon;

        // The editor wired the end of the line's typing (its NovelEffect's OnEnd) to TextAnimEnd.
        void Start() { serifText.NovelEffect.OnEnd.AddListener(e => TextAnimEnd()); }


        /// <summary>
        /// Last speed from UpdateTextSpeed; converted again for each typed line and when a shake
        /// stops.
        /// </summary>
        private TextSpeed textSpeed;
        private AbstractGoTween blinkTween;

        /// <summary>
        /// Command currently displayed; the next command is compared with it by Equals.
        /// </summary>
        private StorySerifCommand info;
        private Action<StorySerifCommand> addLogCallback;
        /// <summary>
        /// Callback of the line being typed. It runs once, when typing ends, and is then cleared.
        /// </summary>
        private Action endCallback;

        public void SetAddLogAction(Action<StorySerifCommand> addLogCallback)
        {
            this.addLogCallback = addLogCallback;
        }

        /// <summary>
        /// テキストスピード更新
        /// </summary>
        /// <param name="info"></param>
        public void UpdateTextSpeed(StoryMenuInfo info)
        {
            textSpeed = info.TextSpeed;
            serifText.NovelEffect.AppearanceSpeed = textSpeed.ConvertAppearanceSpeed();
        }

        /// <summary>
        /// 次へアイコン表示
        /// </summary>
        public void ShowEndIcon()
        {
            endIcon.gameObject.SetActive(true);
            // A new blink is created on each call and stored so that HideEndIcon can end it.
            blinkTween = endIcon.BadgeBlink();
            blinkTween.play();
            Go.addTween(blinkTween);
        }

        /// <summary>
        /// 次へアイコン非表示
        /// </summary>
        public void HideEndIcon()
        {
            if (blinkTween != null)
            {
                // The blink is completed, destroyed and forgotten, so a second HideEndIcon only
                // hides the icon.
                blinkTween.complete();
                blinkTween.destroy();
                blinkTween = null;
            }

            endIcon.gameObject.SetActive(false);
        }

        /// <summary>
        /// アニメーション終了
        /// </summary>
        public void TextAnimEnd()
        {
            // Stops the text animation first, then runs the pending callback once.
            SerifComplete();

            if(endCallback == null)
            {
                return;
            }
            // Cleared after running, so later end events from the text effect do not repeat it.
            endCallback();
            endCallback = null;
        }

        public void Clear()
        {
            this.info = null;
            this.endCallback = null;
            serifText.ClearText();
            nameText.ClearText();
            // Restores the default typing animation, so the next line types out normally even if a
            // shake left RandomShake set.
            serifText.NovelEffect.AnimationType = NovelAnimationType.TypeWriterFade;
            serifText.NovelEffect.Stop();
            HideEndIcon();
            root.gameObject.SetActive(false);
        }

        /// <summary>
        /// 次の命令情報を生成
        /// </summary>
        /// <param name="command">命令</param>
        /// <param name="callback">終了コールバック</param>
        /// <returns>トゥイーン情報</returns>
        public AbstractGoTween CreateNextCommand(IStoryCommand command, bool isInSkip, Action callback)
        {
            var serifCommand = command as StorySerifCommand;
            // A null or empty line means the box is hidden.
            bool isHide = string.IsNullOrEmpty(serifCommand.Serif);
            bool isUpdate = !serifCommand.Equals(this.info);

            this.info = serifCommand;
            // A pending callback from the previous line is dropped without being called.
            this.endCallback = null;

            var config = new GoTweenConfig()
                .setId((int)StoryCommandType.Serif)
                .onBegin(tw =>
                {
                    // Every serif command, including hidden and repeated ones, goes to the log
                    // callback.
                    this.addLogCallback.SafeInvoke(serifCommand);

                    if (isHide)
                    {
                        this.root.gameObject.SetActive(false);
                        this.nameText.ClearText();
                        this.serifText.ClearText();

                        // A hidden line finishes at once: its callback runs immediately.
                        if(callback != null)
                        {
                            callback();
                            callback = null;
                        }
                    }
                    else if(isUpdate)
                    {
                        this.root.gameObject.SetActive(true);
                        this.nameText.text = serifCommand.Name;
                        this.serifText.text = serifCommand.Serif;
                        this.serifText.SizeType = serifCommand.SizeType;

                        this.serifText.NovelEffect.AnimationType = NovelAnimationType.TypeWriterFade;
                        this.serifText.NovelEffect.AppearanceSpeed = textSpeed.ConvertAppearanceSpeed();
                        this.serifText.NovelEffect.Play();

                        //フラッシュバック中以外はボイス再生
                        if (!isInSkip)
                        {
                            // Stops the current voice before this line's voice starts; both calls
                            // are skipped while isInSkip is set.
                            SoundManager.StopCurrentVoice(true);

                            string voiceAssetPath = serifCommand.AssetPath;
                            SoundManager.PlayVoice(voiceAssetPath, ScreenManager.CurrentScreen.CacheKey);
                        }

                        // The caller's callback waits for TextAnimEnd, so the 0.1 second tween
                        // ends while the line may still be typing.
                        this.endCallback = callback;
                    }
                    else
                    {
                        this.root.gameObject.SetActive(true);
                        // Same command again: the line is shown without typing animation and its
                        // callback runs immediately.
                        this.serifText.NovelEffect.AnimationType = NovelAnimationType.None;

                        if(callback != null)
                        {
                            callback();
                            callback = null;
                        }
                    }


                });

            // The tween targets this component for 0.1 seconds and changes no properties; it
            // carries only the onBegin action, and its id marks it as a serif command.
            return new GoTween(this, 0.1f, config);
        }

        /// <summary>
        /// 震え情報を生成
        /// </summary>
        /// <returns></returns>
        public AbstractGoTween Shake(StoryScreenShakeCommand command)
        {
            //文字だけ揺れる場合
            if (command.Target == StoryScreenShakeTarget.Serif)
            {
                var config = new GoTweenConfig()
                .setId((int)StoryCommandType.Serif)
                .onBegin(tw =>
                {
                    // Ends any typing in progress first, which also runs a pending line callback.
                    // The text is then replayed with RandomShake, using command.Time as the
                    // appearance speed.
                    this.TextAnimEnd();
                    this.serifText.NovelEffect.AppearanceSpeed = command.Time;
                    this.serifText.NovelEffect.AnimationType = NovelAnimationType.RandomShake;
                    this.serifText.NovelEffect.Play();

                });
                return new GoTween(this, 0.1f, config);
            }
            else
            {
                // Whole-box shake: delegates to root.Shake with the shared shake magnitude,
                // position shaking and command.Time.
                return root.Shake(ViewConst.StoryAnimParam.ShakeMagnitude
                    , GoShakeType.Position
                    , 1
                    , true
                    , command.Time
                    , GoEaseType.Linear
                    , null);
            }
        }

        /// <summary>
        /// 震え停止
        /// </summary>
        public void StopShake()
        {
            // Acts only if a serif shake left RandomShake set; it restores the speed from
            // textSpeed and stops the effect.
            if(serifText.NovelEffect.AnimationType == NovelAnimationType.RandomShake)
            {
                serifText.NovelEffect.AppearanceSpeed = textSpeed.ConvertAppearanceSpeed();
                serifText.NovelEffect.AnimationType = NovelAnimationType.None;
                serifText.NovelEffect.Stop();
            }
        }

        #region IStoryAppearanceParts
        public void Appear()
        {
            this.gameObject.SetActive(true);
        }

        public void Disappear()
        {
            this.gameObject.SetActive(false);
        }
        #endregion

        private void SerifComplete()
        {
            //テキストを表示している時、アニメーション終了処理
            if (root.gameObject.activeSelf)
            {
                serifText.NovelEffect.AnimationType = NovelAnimationType.None;
            }
            else//非表示中の場合Nameをクリア
            {
                nameText.ClearText();
                serifText.ClearText();
            }

            serifText.NovelEffect.Stop();
        }
    }
}
