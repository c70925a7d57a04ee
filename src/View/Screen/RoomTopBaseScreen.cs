/*
 * Base for dormitory room top screens. It plays the dormitory BGM while the screen is shown, stops
 * it and any voice as the screen leaves, and then restores the common title BGM. It also runs an
 * idle timer that calls OnLeftScreen after PlayLeftCallPeriod seconds with no touch and no popup.
 * The lifecycle overrides are sealed, so subclasses supply the period and BackgroundPath and hook
 * in through OnPreactiveEvent, OnDisactiveEvent and OnLeftScreen. It also slides topMenuArea
 * between two x positions with a Go tween, and OnShowRoom shows the room background with the timer
 * paused until a ScreenManager intercept restores it.
 */
using System;
using System.Collections.Generic;
using Product.DM;
using Product.UI.Component;
using Product.UI.Exclusive;
using Product.View.Model;
using Product.View.Parts;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Screen
{
    public abstract class RoomTopBaseScreen : BaseScreen
    {
        [SerializeField]
        protected BasicText roomPlateName;

        [SerializeField]
        protected RectTransform characterParent;

        [SerializeField]
        protected RectTransform topMenuArea;

        [SerializeField]
        protected RectTransform menuButtonArea;

        [SerializeField]
        protected GameObject wordRoot;

        [SerializeField]
        protected Image characterWordThumb;

        [SerializeField]
        protected BasicText characterNameText;

        [SerializeField]
        protected BasicText characterWordText;

        [SerializeField]
        protected RectTransform subMenuRoot;

        protected Product.View.Parts.DormitoryCharacterPoseParts characterPoseParts;

        protected Queue<SerifVoiceInfo> currentSerifQueue;

        protected const float HideTabPosX = 50f;

        /// <summary>
        /// x of topMenuArea when the menu is pulled in; the slide methods use the same -53 and -192
        /// as literals.
        /// </summary>
        protected const float HideMenuPosX = -53f;

        protected const float ShowMenuPosX = -192f;

        /// <summary>
        /// Holds the running slide tween. Each completion handler destroys it and sets it back to
        /// null, and starting any slide or PlayAnimation overwrites it.
        /// </summary>
        protected GoTweenFlow menuTween;

        protected DormitoryRoomInfoMenuParts infoMenuParts;

        protected DormitoryRoomVoiceMenuParts voiceMenuParts;

        protected DormitoryRoomStampMenuParts stampMenuParts;

        /// <summary>
        /// Seconds left before OnLeftScreen fires; a value of zero or less means the timer is
        /// stopped.
        /// </summary>
        private float elaspedLeftTime;

        protected abstract float PlayLeftCallPeriod { get; }

        protected abstract string BackgroundPath { get; }

        protected virtual void Update()
        {
            // Only a running timer, one above zero, counts down. After it fires or ClearLeft runs,
            // Update does nothing until ResetLeft starts it again.
            if (!(elaspedLeftTime <= 0f))
            {
                elaspedLeftTime -= Time.deltaTime;
                // Any touch, or any open popup, restarts the full period, so OnLeftScreen needs
                // PlayLeftCallPeriod seconds with neither. With a period of 30, a touch 29.5 s in
                // puts the timer back to 30.
                if (Input.touchCount > 0)
                {
                    ResetLeft();
                }
                else if (SceneManager.PopupCount > 0)
                {
                    ResetLeft();
                }
                else if (elaspedLeftTime <= 0f)
                {
                    // Fires once per countdown, because the timer is now at or below zero and the
                    // outer check stops further ticks.
                    OnLeftScreen();
                }
            }
        }

        public sealed override void OnPreactive()
        {
            // OnPreactiveEvent runs after base activation and after the dormitory BGM has started.
            base.OnPreactive();
            SoundManager.PlayBgm("dormitory_sound|bgm_dormitory_001", CacheKey);
            OnPreactiveEvent();
        }

        public sealed override void OnPredisactive()
        {
            base.OnPredisactive();
            // Stops the dormitory BGM and any playing voice before deactivation; OnDisactive then
            // switches to the common title track before OnDisactiveEvent runs.
            SoundManager.StopCurrentBgm("dormitory_sound|bgm_dormitory_001", false);
            SoundManager.StopCurrentVoice(false);
        }

        public sealed override void OnDisactive()
        {
            base.OnDisactive();
            SoundManager.PlayBgm("common_sound|bgm_common_title_001", ResourceCacheKey.Common);
            OnDisactiveEvent();
        }

        public void OnShowRoom()
        {
            // The room background is shown on the HUD root and updated at once. The timer is
            // cleared so OnLeftScreen cannot fire while this view is up.
            BackgroundParts bp = BackgroundParts.Show(BackgroundPath, CacheKey, ScreenRoot.Hud);
            bp.UpdateImmediately();
            ClearLeft();
            // When the intercepted delegate runs, the idle timer restarts and the captured
            // background object bp, the same instance shown here, goes back to the recycle pool.
            ScreenManager.InterceptOnce(delegate
            {
                ResetLeft();
                ResourceManager.ReturnRecyclePool(bp.gameObject);
            }, ExclusiveGroup._1);
        }

        protected virtual void OnPreactiveEvent()
        {
        }

        protected virtual void OnDisactiveEvent()
        {
        }

        protected virtual void OnLeftScreen()
        {
        }

        protected void PlaySlideMenu(bool isSlideIn, Action onComplete)
        {
            if (isSlideIn)
            {
                PlaySlideInMenu(onComplete);
            }
            else
            {
                PlaySlideOutMenu(onComplete);
            }
        }

        protected void PlayAnimation(RectTransform target, Vector2 start, Vector2 end, float time, Action onComplete = null)
        {
            // Replaces menuTween with a new flow tagged id 1. The move is inserted at time 0, so
            // it starts at once and runs linearly for time seconds from start to end.
            menuTween = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
            menuTween.insert(0f, UIAnimationExtentions.AnchoredMoveFromTo(target, start, end, time, 0f, GoEaseType.Linear));
            menuTween.setOnCompleteHandler(delegate (AbstractGoTween _)
            {
                // onComplete runs after the tween is torn down, and SafeInvoke lets it be null.
                menuTween.complete();
                menuTween.destroy();
                menuTween = null;
                onComplete.SafeInvoke();
            });
            menuTween.play();
        }

        protected void ResetLeft()
        {
            // Restarts the idle countdown from the subclass's period; a period of zero or less
            // leaves the timer stopped.
            elaspedLeftTime = PlayLeftCallPeriod;
        }

        protected void ClearLeft()
        {
            elaspedLeftTime = 0f;
        }

        /// <summary>
        /// Slides topMenuArea from x -53 to x -192 over 0.3 s, keeping its current y and always
        /// starting at -53 whatever x it had. onComplete is invoked directly here, so it must be
        /// non-null.
        /// </summary>
        private void PlaySlideInMenu(Action onComplete)
        {
            menuTween = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
            Vector2 anchoredPosition = topMenuArea.anchoredPosition;
            float hideMenuPosX = -53f;
            anchoredPosition.x = hideMenuPosX;
            menuTween.insert(0f, UIAnimationExtentions.AnchoredMoveFromTo(topMenuArea, anchoredPosition, new Vector2(-192f, anchoredPosition.y), 0.3f, 0f, GoEaseType.Linear));
            menuTween.setOnCompleteHandler(delegate
            {
                menuTween.complete();
                menuTween.destroy();
                menuTween = null;
                onComplete();
            });
            menuTween.play();
        }

        /// <summary>
        /// Reverse of PlaySlideInMenu: it always starts at x -192, ends at -53 after 0.3 s, and
        /// also needs a non-null onComplete.
        /// </summary>
        private void PlaySlideOutMenu(Action onComplete)
        {
            menuTween = new GoTweenFlow(new GoTweenCollectionConfig().setId(1));
            Vector2 anchoredPosition = topMenuArea.anchoredPosition;
            float showMenuPosX = -192f;
            anchoredPosition.x = showMenuPosX;
            menuTween.insert(0f, UIAnimationExtentions.AnchoredMoveFromTo(topMenuArea, anchoredPosition, new Vector2(-53f, anchoredPosition.y), 0.3f, 0f, GoEaseType.Linear));
            menuTween.setOnCompleteHandler(delegate
            {
                menuTween.complete();
                menuTween.destroy();
                menuTween = null;
                onComplete();
            });
            menuTween.play();
        }
    }
}
