using System;
using UnityEngine;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// バナー情報.
    /// </summary>
    public class BannerInfo
    {
        /// <summary>
        /// The transition end at.
        /// </summary>
        readonly long transitionEndAt;

        /// <summary>
        /// Initializes a new instance of the <see cref="Product.View.Model.BannerInfo"/> class.
        /// </summary>
        /// <param name="assetPath">Asset path.</param>
        public BannerInfo(string assetPath, BannerTransitionType transitionType, long transitionEndAt)
        {
            AssetPath = assetPath;
            TransitionType = transitionType;
            this.transitionEndAt = transitionEndAt;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Product.View.Model.BannerInfo"/> class.
        /// </summary>
        /// <param name="assetPath">Asset path.</param>
        public BannerInfo(string assetPath, NotificationVO notification, long transitionEndAt)
        {
            AssetPath = assetPath;
            // The notification constructor leaves TransitionType at its default value.
            Notification = (notification != null) ? new NotificationInfo(notification, true) : null;
            this.transitionEndAt = transitionEndAt;
        }

        /// <summary>
        /// アセットパス.
        /// </summary>
        /// <value>The asset path.</value>
        public string AssetPath { get; private set; }

        /// <summary>
        /// Gets or sets the notification identifier.
        /// </summary>
        /// <value>The notification identifier.</value>
        public int NotificationId { get; private set; }

        /// <summary>
        /// Gets or sets the notification.
        /// </summary>
        /// <value>The notification.</value>
        public NotificationInfo Notification { get; private set; }

        /// <summary>
        /// Gets the type of the transition.
        /// </summary>
        /// <value>The type of the transition.</value>
        public BannerTransitionType TransitionType { get; private set; }

        /// <summary>
        /// Gets the quest type.
        /// </summary>
        /// <value>The quest type.</value>
        public QuestCategory QuestCategory
        {
            // Only the three quest transition types map to a category; any other type throws, so
            // check TransitionType first.
            get
            {
                switch (TransitionType)
                {
                    case BannerTransitionType.QuestSelectTop: return QuestCategory.Strengthen;
                    case BannerTransitionType.ChallengeQuestSelectTop: return QuestCategory.Challenge;
                    case BannerTransitionType.EventQuestSelectTop: return QuestCategory.ItemCollectEvent;
                }

                throw new Exception("Can't convert !! Invalid TransitionType !!");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is setting transition.
        /// </summary>
        /// <value><c>true</c> if this instance is setting transition; otherwise, <c>false</c>.</value>
        public bool IsSettingTransition
        {
            get
            {
                return TransitionType != BannerTransitionType.None;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Product.View.Model.BannerInfo"/> enable transition.
        /// </summary>
        /// <value><c>true</c> if enable transition; otherwise, <c>false</c>.</value>
        public bool EnableTransition
        {
            get
            {
                // Also false when the quest screen it targets has no challenge or event available.
                return IsOpen &&
                    !(TransitionType == BannerTransitionType.ChallengeQuestSelectTop && !QuestDM.HasChallenge) &&
                    !(TransitionType == BannerTransitionType.EventQuestSelectTop && !QuestDM.HasEvent);
            }
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The error message.</value>
        public string ErrorMessage
        {
            get
            {
                // Checks run in the same order as EnableTransition, so the message matches the
                // first failing condition; returns empty when the transition is allowed.
                if (IsOpen == false)
                {
                    return "UI_DES_TIME_OVER_NOT_JUMP";
                }
                if (TransitionType == BannerTransitionType.ChallengeQuestSelectTop && !QuestDM.HasChallenge)
                {
                    return "UI_DES_NOTHING_CHALLENGE";
                }
                if (TransitionType == BannerTransitionType.EventQuestSelectTop && !QuestDM.HasEvent)
                {
                    return "UI_DES_NOTHING_EVENT";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is open.
        /// </summary>
        /// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
        public bool IsOpen
        {
            get
            {
                // Closed exactly at transitionEndAt; the comparison is strict.
                return Clock.Now() < transitionEndAt;
            }
        }
    }

}
