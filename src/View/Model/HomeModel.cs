/*
 * Backs the home screen. Character, pose, background and sale data are read through to UserDM and
 * ShopMoneyDM on each property access. The reward and mission badges (HasNewReward,
 * HasUngainedMission, HasUnreadMissions) change only when their update or fetch methods run.
 * Notifications form a stack: FetchNotification pushes a new batch and GetNotifications pops the
 * latest, so check IsNewNotification before popping. GetResourcePaths gathers a deduplicated set
 * of background, voice and pose asset paths for the current characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Product.DM;
using UnityEngine;

namespace Product.View.Model
{
    /// <summary>
    /// ホーム画面のModel
    /// </summary>
    public class HomeModel : EasyTutorialModel
    {
        public BannerInfo[] EventBanners { get; private set; }

        public string BackgroundPath { get { return UserDM.BackgroundPath; } }

        /// <summary>
        /// Returns null when no first character is set, and otherwise a new CharacterInfo on every
        /// access.
        /// </summary>
        public CharacterInfo Character1 {
            get
            {
                if (!Character1MId.HasValue)
                {
                    return null;
                }

                return new CharacterInfo(Character1MId.Value);
            }
        }

        public CharacterPoseInfo CharacterPose1
        {
            get
            {
                var characterPose = UserDM.CharacterPose1;

                if (characterPose == null) { return null; }

                // Poses are built with ResourceCacheKey.Home, so their resources are tied to the
                // home cache key.
                return new CharacterPoseInfo(characterPose, ResourceCacheKey.Home);
            }
        }

        public int? Character1MId { get { return UserDM.Character1MId; } }

        public CharacterInfo Character2 { 
            get
            {
                if (!Character2MId.HasValue)
                {
                    return null;
                }

                return new CharacterInfo(Character2MId.Value);
            }
        }

        public CharacterPoseInfo CharacterPose2 {
            get
            {
                var characterPose = UserDM.CharacterPose2;

                if (characterPose == null) { return null; }

                return new CharacterPoseInfo(characterPose, ResourceCacheKey.Home);
            }
        }

        public int? Character2MId { get { return UserDM.Character2MId; } }

        public bool HasNewReward { get; private set; }

        public bool HasUngainedMission { get; private set; }

        /// <summary>
        /// The guild bonus counts only when strictly above 100. A value of 100 does not set the
        /// flag, while 101 does.
        /// </summary>
        public bool HasNewQuest { get { return QuestDM.HasNewStrengthen || QuestDM.HasNewEvent || (QuestDM.GuildBonusPar > 100); } }

        /// <summary>
        /// Filled by FetchLoginBonus, and null until that has completed.
        /// </summary>
        public Queue<LoginBonusInfo> LoginBonuses { get; private set; }

        /// <summary>
        /// Converted from the current story text speed option on every access.
        /// </summary>
        public float SerifSpeed { get { return OptionDM.GetStoryOption().TextSpeed.ConvertAppearanceSpeed(); } }

        /// <summary>
        /// Each entry is one fetched batch. Because it is a stack, the most recent batch is
        /// returned first.
        /// </summary>
        Stack<IList<NotificationInfo>> notifications;
        public bool IsNewNotification { get { return notifications.Count > 0; } }

        public bool HasUnreadMissions { get; private set; }

        public float LeftPeriod { get { return AppParameter.HomeLeftPeriod; } }

        public string ShopMoneyCampaignText
        {
            get
            {
                var sale = ShopMoneyDM.GetSale();
                // Null when there is no active sale.
                return null == sale ? null : sale.HomeBadgeText;
            }
        }

        public HomeModel()
        {
            this.notifications = new Stack<IList<NotificationInfo>>();
        }

        /// <summary>
        /// ミッション情報を更新する
        /// </summary>
        public void UpdateMissionFlags()
        {
            this.HasUngainedMission = MissionDM.ExistGainableMission;
            this.HasUnreadMissions = MissionDM.ExistNotReadClearedMissions;
        }

        /// <summary>
        /// ホームのセリフを取得する
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SerifVoiceInfo> GetSerfVoice()
        {
            // A null result from VoiceDM is passed through as null, not as an empty sequence.
            var voices = VoiceDM.GetHomeSerifVoice(UserDM.Character1MId, UserDM.Character2MId);
            if (voices == null)
            {
                return null;
            }

            // Kept lazy, so each enumeration creates new SerifVoiceInfo objects from the voices.
            var infoVoices = voices.Select(vo => new SerifVoiceInfo(vo));

            return infoVoices;
        }

        /// <summary>
        /// 左下ボタンのセリフを取得する
        /// </summary>
        public SerifVoiceInfo GetLeftVoice()
        {
            // Capacity 2, one slot for each home character.
            var voices = new List<SerifVoiceVO>(2);
            if (UserDM.Character1MId.HasValue)
            {
                voices.Add(VoiceDM.GetVoice(UserDM.Character1MId.Value, VoiceType.HomeLeft));
            }

            if (UserDM.Character2MId.HasValue)
            {
                voices.Add(VoiceDM.GetVoice(UserDM.Character2MId.Value, VoiceType.HomeLeft));
            }

            // Returns null only when neither character is set. If both are set but both lookups
            // return null, the list holds two nulls, the Where below removes them, and
            // FirstOrDefault returns null.
            if (voices.Count == 0)
            {
                return null;
            }

            // When both characters have a voice, Shuffle picks one of the two at random.
            var infoVoice = voices.Where(vo => vo != null).Shuffle().Select(vo => new SerifVoiceInfo(vo)).FirstOrDefault();
            return infoVoice;
        }

        /// <summary>
        /// バナーを更新する
        /// </summary>
        public void RefreshBanner()
        {
            // Replaces the whole banner array with one built from every banner HomeBannerDM
            // returns.
            EventBanners = HomeBannerDM.GetAll().Select(b => new BannerInfo(b.AssetPath, b.Notification, b.EndAt)).ToArray();
        }

        public void InitializeMoneyShop(Action defaultCallback)
        {
            ShopMoneyDM.Initialize(defaultCallback);
        }

        /// <summary>
        /// プレゼント件数を取得
        /// プレゼント件数がゼロより大きければNewアイコン表示
        /// </summary>
        public void GetRewardCount(Action<int> callback)
        {
            PresentBoxDM.GetPresentCount((presentCount) =>
            {
                // The flag is set before the callback runs, so the callback already sees the
                // updated badge.
                HasNewReward = presentCount > 0;
                callback.SafeInvoke(presentCount);
            });
        }

        public void UpdateHasNewReward()
        {
            // Checks the present ids already held by PresentBoxDM, with no request.
            HasNewReward = PresentBoxDM.AllPresentIds.Length > 0;
        }

        public void FetchLoginBonus(Action<string[], string[]> callback)
        {
            LoginBonusDM.Fetch(bonuses =>
            {
                // loginBonuses is a lazy query that is enumerated twice, so the objects in the
                // queue are not the same instances as those walked below.
                var loginBonuses = bonuses.Select(b => new LoginBonusInfo(b));
                LoginBonuses = new Queue<LoginBonusInfo>(loginBonuses);

                HashSet<string> thumbnailAssetPaths = new HashSet<string>();
                foreach (var loginBonus in loginBonuses)
                {
                    foreach (var item in loginBonus.Items)
                    {
                        // The HashSet removes thumbnail paths shared across bonuses, but
                        // background paths are passed on per bonus in order without deduplication.
                        thumbnailAssetPaths.Add(item.ThumbnailAssetPath);
                    }
                }

                callback.SafeInvoke(bonuses.Select(b => b.BackgroundAssetPath).ToArray(), thumbnailAssetPaths.ToArray());
            });
        }

        /// <summary>
        /// 本日のお知らせを取得する
        /// </summary>
        /// <param name="callback"></param>
        public void FetchNotification(Action callback)
        {
            NotificationDM.GetAll((voList, isNew) =>
            {
                if (isNew)
                {
                    // Only a batch flagged as new is pushed. Otherwise the stack is unchanged, but
                    // the callback still runs.
                    notifications.Push(voList.Select(vo => new NotificationInfo(vo, true)).ToList());
                }

                callback.SafeInvoke();

            }, true);
        }

        public IList<NotificationInfo> GetNotifications()
        {
            // Pops the latest batch, removing it from the model. Stack.Pop throws
            // InvalidOperationException when the stack is empty, so check IsNewNotification first.
            return notifications.Pop();
        }

        /// <summary>
        /// 未読ミッションを既読にする
        /// </summary>
        /// <param name="callback"></param>
        public void ReadMission(Action callback)
        {
            // Marks as read the ids that are unread at the moment of the call.
            MissionDM.ReadClearedMissions(MissionDM.GetNotReadClearedMissionIdList(), callback);
        }

        /// <summary>
        /// 必要なリソースのパスの一覧を取得する
        /// </summary>
        public string[] GetResourcePaths()
        {
            // A set, so assets shared by both characters are listed once. The order of the
            // returned array is not defined.
            HashSet<string> paths = new HashSet<string>();

            paths.Add(BackgroundPath);
            var voices = VoiceDM.GetHomeSerifVoices(UserDM.Character1MId, UserDM.Character2MId);
            if (voices != null)
            {
                foreach (var voice in voices)
                {
                    paths.Add(voice.AssetPath);

                    // Some home voices have no pose, and only those that do add face and pose
                    // paths.
                    if (voice.Pose != null)
                    {
                        paths.Add(voice.Pose.FaceAssetPath);
                        paths.Add(voice.Pose.PoseAssetPath);
                    }
                }
            }

            // Gathers every HomeLeft voice of each character, not only the one GetLeftVoice picks,
            // so any random choice is already loaded.
            if (UserDM.Character1MId.HasValue)
            {
                var voiceVos = VoiceDM.GetVoices(UserDM.Character1MId.Value, VoiceType.HomeLeft);
                foreach (var voiceVo in voiceVos)
                {
                    paths.Add(voiceVo.AssetPath);
                }
            }

            if (UserDM.Character2MId.HasValue)
            {
                var voices2Vos = VoiceDM.GetVoices(UserDM.Character2MId.Value, VoiceType.HomeLeft);
                foreach (var voiceVo in voices2Vos)
                {
                    paths.Add(voiceVo.AssetPath);
                }
            }

            if (UserDM.CharacterPose1 != null)
            {
                paths.Add(UserDM.CharacterPose1.FaceAssetPath);
                paths.Add(UserDM.CharacterPose1.PoseAssetPath);
            }

            if (UserDM.CharacterPose2 != null)
            {
                paths.Add(UserDM.CharacterPose2.FaceAssetPath);
                paths.Add(UserDM.CharacterPose2.PoseAssetPath);
            }

            return paths.ToArray();
        }
    }
}
