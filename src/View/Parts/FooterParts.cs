/*
 * Drives the footer bar of six buttons: home, dormitory, unit, story, gacha and guild. UpdateView
 * reads a FooterInfo, marks the selected button active, and grays out the guild button while guild
 * is not open. Each tap moves to its scene. The exception is a guild tap while guild is closed,
 * which shows the open condition in an alert instead. While enabled, the footer listens for guild
 * chat and blinks a badge when the info reports new chat. Disabling the footer unsubscribes and
 * stops the blink. CreateFadeAnimation fades the whole bar and switches tap blocking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Product.View.Model;
using Product.UI.Component;
using Product.DM;

namespace Product.View.Parts
{
    [AddComponentMenu("")]
    public class FooterParts : MonoBehaviour
    {
        [Serializable]
        private class ButtonObject
        {
            /// <summary>
            /// Label stroke colors: active buttons get the second color, all others the first.
            /// </summary>
            private static readonly Color NormalStrokeColor = new Color(14 / 255f, 123 / 255f, 175 / 255f, 89 / 255f);
            private static readonly Color ActiveStrokeColor = new Color(240 / 255f, 83 / 255f, 80 / 255f, 89 / 255f);

            [SerializeField]
            private BasicButton button;

            [SerializeField]
            private GameObject normalImage;
            
            [SerializeField]
            private GameObject activeImage;
            
            [SerializeField]
            private BasicText text;

            /// <summary>
            /// Shows either the normal or the active image, grays the button out on request, and
            /// picks the label stroke color to match.
            /// </summary>
            public void SetButtonActive(bool isActive, bool isGray = false)
            {
                normalImage.SetActive(!isActive);
                activeImage.SetActive(isActive);
                button.IsGray = isGray;
                text.EffectColor = isActive ? ActiveStrokeColor : NormalStrokeColor;
            }

            public void AddListener(UnityEngine.Events.UnityAction handler) { button.ClickHandler.AddListener(handler); }
        }

        [SerializeField]
        private ButtonObject homeObj;

        [SerializeField]
        private ButtonObject dormitoryObj;

        [SerializeField]
        private ButtonObject unitObj;

        [SerializeField]
        private ButtonObject storyObj;

        [SerializeField]
        private ButtonObject gachaObj;

        [SerializeField]
        private ButtonObject guildObj;

        [SerializeField]
        private Image guildNewBadge;

        [SerializeField]
        private CanvasGroup canvasGroup;

        /// <summary>
        /// Created lazily by OnEnable, OnDisable or UpdateView, whichever runs first.
        /// </summary>
        private FooterInfo info;
        /// <summary>
        /// Holds the running badge blink, so it is started at most once and can be stopped.
        /// </summary>
        private AbstractGoTween guildNewBadgeTween;

        void Awake()
        {
            // The editor wired each button to its OnClick handler.
            homeObj.AddListener(OnClickHome); dormitoryObj.AddListener(OnClickDomitory); unitObj.AddListener(OnClickUnit);
            storyObj.AddListener(OnClickStory); gachaObj.AddListener(OnClickGacha); guildObj.AddListener(OnClickGuild);
        }

        void OnEnable()
        {
            // Any blink left from before is stopped and the badge hidden before subscribing. The
            // badge reappears only when chat arrives with new chat reported, or when UpdateView
            // finds new chat.
            RemoveGuildNewTween();
            if (info == null)
            {
                info = new FooterInfo();
            }
            // The handler receives the arriving chats but decides only from info.IsNewChat.
            info.SetGuildChatReceived(UpdateGuildNewBadge);
        }

        void OnDisable()
        {
            RemoveGuildNewTween();
            if (info == null)
            {
                info = new FooterInfo();
            }
            // Unsubscribed here, so chat arrivals don't reach a disabled footer.
            info.RemoveGuildChatReceived();
        }

        public static FooterParts Create()
        {
            return ScreenManager.AddParts<FooterParts>(ScreenRoot.Footer, "Common/FooterParts", ResourceCacheKey.Common);
        }

        public void UpdateView()
        {
            if (info == null)
            {
                info = new FooterInfo();
            }
            homeObj.SetButtonActive(info.IsHomeSelected);
            dormitoryObj.SetButtonActive(info.IsDormitorySelected);
            unitObj.SetButtonActive(info.IsUnitSelected);
            storyObj.SetButtonActive(info.IsStorySelected);
            gachaObj.SetButtonActive(info.IsGachaSelected);

            // Guild shows as active only when it is both open and selected. While it is closed,
            // the button is gray and never active. For example, closed and selected gives active
            // false and gray true.
            guildObj.SetButtonActive(info.IsGuildOpen && info.IsGuildSelected, !info.IsGuildOpen);

            RemoveGuildNewTween();
            // Passing null works because the handler ignores its chat list.
            UpdateGuildNewBadge(null);
        }

        public AbstractGoTween CreateFadeAnimation(float start, float end, float duration)
        {
            // 非表示アニメ後に通常のボタンがタップできてしまうため直接止める
            canvasGroup.blocksRaycasts = end > 0;
            // Tap blocking is switched when the fade is created, not when it ends. For end 0, taps
            // are blocked off for the whole fade-out; for any end above 0, they are on from the
            // start.
            return canvasGroup.FadeFromTo(start, end, duration, 0, GoEaseType.Linear, null);
        }

        #region ButtonAction

        public void OnClickHome()
        {
            SceneManager.MoveScene(SceneName.Home);
        }

        public void OnClickDomitory()
        {
            SceneManager.MoveScene(SceneName.Dormitory);
        }

        public void OnClickUnit()
        {
            SceneManager.MoveScene(SceneName.Unit);
        }

        public void OnClickStory()
        {
            SceneManager.MoveScene(SceneName.StoryList);
        }

        public void OnClickGacha()
        {
            SceneManager.MoveScene(SceneName.Gacha);
        }

        public void OnClickGuild()
        {
            // While guild is closed, the tap only explains the open condition and stays in the
            // current scene.
            if (!info.IsGuildOpen)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, info.GetGuildOpenConditionText(), true);
                return;
            }

            SceneManager.MoveScene(SceneName.Guild);
        }

        #endregion

        #region GuildNewBadge

        private void UpdateGuildNewBadge(List<ChatVO> chats)
        {
            // The badge state is derived from the info on every call, so repeated chat events give
            // the same result.
            if (info.IsNewChat)
            {
                AddGuildNewTween();
            }
            else
            {
                RemoveGuildNewTween();
            }
        }

        private void AddGuildNewTween()
        {
            guildNewBadge.gameObject.SetActive(true);
            // The null check keeps repeated new-chat events from stacking blink tweens.
            if (guildNewBadgeTween == null)
            {
                guildNewBadgeTween = UIAnimationExtentions.BadgeBlink(guildNewBadge);
                guildNewBadgeTween.play();
                Go.addTween(guildNewBadgeTween);
            }
        }

        private void RemoveGuildNewTween()
        {
            if (guildNewBadgeTween != null)
            {
                // The tween is completed before it is destroyed. The badge is then hidden whether
                // or not a tween existed.
                UIAnimationExtentions.CompleteImmediate(guildNewBadgeTween);
                UIAnimationExtentions.SafeDestroy(guildNewBadgeTween);
                guildNewBadgeTween = null;
            }
            guildNewBadge.gameObject.SetActive(false);
        }

        #endregion
    }
}
