/*
 * Runs the home screen. A Preloader fetches the model and its assets. Each activation then places
 * two character poses, refreshes the reward, mission, quest and shop campaign badges, and fills
 * the event banner carousel. The first arrival from the title or loading scene fades in from black
 * first; after the fade, or at once otherwise, a fixed chain runs: the home tutorial if it is not
 * cleared, then login bonuses, notifications, the unread mission notice, and finally the
 * character's lines. Character lines sit in one queue shared by taps, that chain and the idle
 * timer in Update, and each SetCharacterWord call shows and voices one entry. Badge blink tweens
 * live in a four-slot array and are completed and destroyed on deactivation.
 */
using Product.UI;
using Product.UI.Component;
using Product.UI.Exclusive;
using Product.View.Model;
using Product.View.Parts;
using Product.View.Scene;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Product.DM;

namespace Product.View.Screen
{
    /// <summary>
    /// ホーム画面クラスです。
    /// </summary>
	public class HomeScreen : BaseScreen
    {
		[SerializeField] private RectTransform characterParent;															// キャラクター親
		[SerializeField] private BasicCarousel carousel;																	// カルーセル
        [SerializeField] private Graphic rewardBadge;                                                                       // リワードバッジ
        [SerializeField] private Graphic missionBadge;                                                                      // ミッションバッジ
        [SerializeField] private Graphic questBadge;                                                                        // クエストバッジ
        [SerializeField] private BasicButton questButton;                                                                   // クエストボタン
        [SerializeField] private BasicButton rewardButton;                                                                  // リワードボタン
        [SerializeField] private BasicButton missionButton;                                                                 // ミッションボタン
        [SerializeField] private BasicButton characterButton;                                                               // キャラクタータップ領域
        [SerializeField] private GameObject characterWordRoot;                                                              // キャラクターワードルート
        [SerializeField] private BasicText characterName;                                                                   // キャラクター名
        [SerializeField] private BasicText characterWord;                                                                   // キャラクターワード
        [SerializeField] private RectTransform shopMoneyCampaignBadge;                                                      // キャンペーン文言バッジ
        [SerializeField] private BasicText shopMoneyCampaignLabel;                                                          // キャンペーン文言ラベル
		private FlashScreenParts flashParts;                                                                                // 暗転パーツ
		private HomeModel model;                                                                                            // モデル
        /// <summary>
        /// Lines still to show in the current conversation. When it is null or empty, the next tap
        /// asks the model for a new set instead of advancing.
        /// </summary>
        private Queue<SerifVoiceInfo> currentSerifVoiceQueue;                                                               // 現在のSerif
        /// <summary>
        /// Exclusive lock on group _1, held from the start of a tapped conversation's voice loading
        /// until every voice asset has arrived.
        /// </summary>
        private ExclusiveInfo lockInfo;                                                                                     // 排他ロック情報
        private const float Character1PosX = -140f;                                                                         // キャラクター位置x
        private const float Character2PosX = 140f;                                                                          // キャラクター位置x

        /// <summary>
        /// Index 0 sits at Character1PosX and matches the model's Character1; index 1 sits at
        /// Character2PosX and matches Character2. SetCharacterWord relies on this pairing.
        /// </summary>
        private CharacterPoseParts[] characters = new CharacterPoseParts[2];                                                // キャラクターのポーズパーツ
        /// <summary>
        /// Seconds left before an idle line plays. Zero or less stops the countdown in Update,
        /// which is why OnPredisactive sets it to 0.
        /// </summary>
        private float elaspedLeftTime;                                                                                      // 時間
        /// <summary>
        /// Voice of the last shown line, kept so the next line can stop it before playing its own.
        /// </summary>
        private string currentVoicePath;                                                                                    // ボイスパス
        /// <summary>
        /// Blink and slide tweens by slot: 0 reward badge, 1 quest badge, 2 shop campaign badge, 3
        /// mission badge.
        /// </summary>
        private AbstractGoTween[] tweens = new AbstractGoTween[4];                                                          // トウィーン

        private void Awake()
        {
            // The editor wired the quest, reward, mission and character buttons to their OnClick handlers.
            this.questButton.ClickHandler.AddListener(this.OnClickQuest);
            this.rewardButton.ClickHandler.AddListener(this.OnClickReward);
            this.missionButton.ClickHandler.AddListener(this.OnClickMission);
            this.characterButton.ClickHandler.AddListener(this.OnClickCharacter);
            // The lock targets exclusive group _1 and is taken and released around the voice
            // loading in LoadCharacterWordIfNeed.
            this.lockInfo = new ExclusiveInfo(this);
            this.lockInfo.TargetGroup = ExclusiveGroup._1;
            this.lockInfo.LockTime = -1;
            // The fade only runs when coming from the title or loading scene. The black-to-clear
            // overlay is played later by OnActive, and its completion callback starts the
            // tutorial/login chain and releases the overlay.
            if (SceneManager.IsPrevScene<TitleScene>() || SceneManager.IsPrevScene<LoadingScene>())
            {
				this.flashParts = FlashScreenParts.Show(this.CacheKey, new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f), 0.35f, GoEaseType.QuartOut, () =>
				{
                    this.PlayEasyTutorialIfNeed();
					this.flashParts.Clear();
					this.flashParts = null;
				}, 2, ScreenRoot.Hud);
            }
        }
			
        private void Update()
        {
            // A countdown of zero or less means the idle voice is off, either because the screen
            // was never activated or because it is leaving.
            if (this.elaspedLeftTime <= 0)
            {
                return;
            }
            elaspedLeftTime -= Time.deltaTime;
            // 時間リセットを挟むか判定入れる
            if (Input.touchCount > 0)
            {
                // Any touch restarts the full period, so the idle line needs LeftPeriod seconds
                // with no touch and no popup. For example, with LeftPeriod 10, a touch at 9.5 s
                // pushes the line back to 10 s after that touch.
                this.elaspedLeftTime = this.model.LeftPeriod;
                return;
            }
            if (SceneManager.PopupCount > 0)
            {
                this.elaspedLeftTime = this.model.LeftPeriod;
                return;
            }
            // When the countdown expires, a one-line queue replaces any unfinished conversation.
            // The period restarts whether or not the model returned a line.
            if (this.elaspedLeftTime <= 0)
            {
                var voiceInfo = this.model.GetLeftVoice();
                if (voiceInfo != null)
                {
                    this.currentSerifVoiceQueue = new Queue<SerifVoiceInfo>();
                    this.currentSerifVoiceQueue.Enqueue(voiceInfo);
                    this.SetCharacterWord();
                }
                this.elaspedLeftTime = this.model.LeftPeriod;
            }
        }

        public override void OnPreactive()
        {
            base.OnPreactive();
            this.Initialize();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Shop money setup gets ScreenManager.UpdateHeader as its callback, so the header
            // refreshes from the shop data.
            this.model.InitializeMoneyShop(ScreenManager.UpdateHeader);
            this.RefreshRewardBadge();
            this.RefreshMissionBadge();
            this.RefreshQuestBadge();
            this.RefreshShopMoneyCampaignBadge();
            // With a pending fade, the chain starts when the fade ends; without one, it starts
            // immediately.
            if (this.flashParts != null)
            {
                this.flashParts.Play();
            }
            else
            {
                this.PlayEasyTutorialIfNeed();
            }
            // Starts the idle voice countdown for this activation.
            this.elaspedLeftTime = this.model.LeftPeriod;
        }

        public override void OnPredisactive()
        {
            // Stopping the countdown first keeps Update from playing an idle line while the screen
            // leaves. The running voice is then stopped and the banners cleared.
            this.elaspedLeftTime = 0;
            SoundManager.StopCurrentVoice();
            this.carousel.Clear();
            base.OnPredisactive();
        }

        public override void OnDisactive()
        {
            base.OnDisactive();
            // Tweens are completed before ResetVisual returns the character objects to the pool.
            this.ResetTweens();
            this.ResetVisual();
        }

		/// <summary>
		/// リワードボタンタップ処理です。
		/// </summary>
		public void OnClickReward()
		{
			// After the present box closes, the reward flag is re-queried so the badge and its
			// blink match the new state.
			PresentBoxParts.Show(() => {
				this.model.UpdateHasNewReward();
				this.RefreshRewardBadge();
			});
		}

		/// <summary>
		/// ミッションボタンタップ処理です。
		/// </summary>
		public void OnClickMission()
		{
			// Same pattern for missions: refresh the flags and the badge after the list closes.
			MissionListParts.Show(() => {
				this.model.UpdateMissionFlags();
				this.RefreshMissionBadge();
			});
		}

        public void OnClickQuest()
        {
            SceneManager.MoveScene(SceneName.QuestSelect);
        }

        public void OnClickCharacter()
        {
            // Taps are ignored while any popup is open.
            if (SceneManager.PopupCount > 0)
            {
                return;
            }
            this.LoadCharacterWordIfNeed();
        }
    
		/// <summary>
		/// 初期化処理です。
		/// </summary>
		private void Initialize()
		{
            // Preload must be this screen's Preloader with its Load finished; the model comes from
            // there.
            var preload = this.Preload as Preloader;
			this.model = preload.Model;
			ScreenManager.AddBackground(this.model.BackgroundPath, this.CacheKey);
            // Two fresh pose objects are created on every activation. ResetVisual returns them to
            // the recycle pool on deactivation.
            this.characters[0] = CharacterPoseParts.Create(this.characterParent, CacheKey, new Vector3(Character1PosX, 0));
            this.characters[0].Show(this.model.CharacterPose1);
            this.characters[1] = CharacterPoseParts.Create(this.characterParent, CacheKey, new Vector3(Character2PosX, 0));
            this.characters[1].Show(this.model.CharacterPose2);
            // Clearing the voice path and queue makes the first tap after reactivation start a new
            // conversation.
            this.currentVoicePath = null;
            this.currentSerifVoiceQueue = null;
            this.ShowEventBanner();
		}

        private void LoadCharacterWordIfNeed()
        {
            // Only runs while the home screen is current, so a chain callback that arrives after
            // leaving does nothing.
            var screen = ScreenManager.CurrentScreen as HomeScreen;
            if (screen == null)
            {
                return;
            }
            // A new conversation is fetched only once the queue is used up; otherwise the tap
            // shows the next queued line.
            if(this.currentSerifVoiceQueue == null || this.currentSerifVoiceQueue.Count == 0)
            {
                // A null result falls through to SetCharacterWord, which hides the speech area
                // because the queue is empty.
                var target = this.model.GetSerfVoice();
                if(target != null)
                {
                    // Input in the locked group is blocked while every line's voice loads. The
                    // counter unlocks and shows the first line only on the last callback; for
                    // example, with three lines, the third callback does it.
                    this.lockInfo.Lock();
                    this.currentSerifVoiceQueue = new Queue<SerifVoiceInfo>(target);
                    int total = this.currentSerifVoiceQueue.Count;
                    int cnt = 0;
                    ResourceManager.LoadAsync(this.currentSerifVoiceQueue.Select(info => info.AssetPath).ToArray(), CacheKey, path => {
                        if(total == ++cnt)
                        {
                            this.lockInfo.Unlock();
                            this.SetCharacterWord();
                        }
                    });
                    return;
                }
            }
            this.SetCharacterWord();
        }

        private void SetCharacterWord()
        {
            var screen = ScreenManager.CurrentScreen as HomeScreen;
            if (screen == null)
            {
                return;
            }
            // An empty queue closes the speech area, so a tap after the last line hides the
            // bubble.
            if(this.currentSerifVoiceQueue == null || this.currentSerifVoiceQueue.Count == 0)
            {
                this.characterName.ClearText();
                this.characterWord.ClearText();
                this.characterWordRoot.SetActive(false);
                return;
            }

            this.characterWordRoot.SetActive(true);
            // Exactly one line is consumed per call.
            var currentSerifVoice = this.currentSerifVoiceQueue.Dequeue();
            // Stays -1 when the speaker matches neither on-screen character. The end of this
            // method indexes the array with it only when it is set.
            int targetCharacterIndex = -1;
            var serifName = string.Empty;
            // The speaker is matched against Character1MId first, then Character2MId. A matched
            // character has its pose replaced only when the line supplies one.
            if (this.model.Character1MId.HasValue && this.model.Character1MId.Value == currentSerifVoice.Character.Id)
            {
                targetCharacterIndex = 0;
                serifName = this.model.Character1.Name;
                var pose = currentSerifVoice.GetPose(this.CacheKey);
                if(pose != null)
                {
                    this.characters[0].Clear();
                    this.characters[0].Show(pose);
                }
            }
            else if (this.model.Character2MId.HasValue && this.model.Character2MId.Value == currentSerifVoice.Character.Id)
            {
                targetCharacterIndex = 1;
                serifName = this.model.Character2.Name;
                var pose = currentSerifVoice.GetPose(this.CacheKey);
                if (pose != null)
                {
                    this.characters[1].Clear();
                    this.characters[1].Show(pose);
                }
            }

            // For an unmatched speaker, serifName stays empty, so the name label is blank.
            this.characterName.text = serifName;
            this.characterWord.text = currentSerifVoice.Serif;
            if(this.characterWord.NovelEffect != null)
            {
                this.characterWord.NovelEffect.AppearanceSpeed = this.model.SerifSpeed;
            }
            this.characterWord.TryPlayEffect();
            // The previous voice is stopped so that consecutive lines never overlap.
            if(this.currentVoicePath != null)
            {
                SoundManager.StopVoice(this.currentVoicePath);
            }
            SoundManager.PlayVoice(currentSerifVoice.AssetPath, ResourceCacheKey.Home);
            this.currentVoicePath = currentSerifVoice.AssetPath;
            if (targetCharacterIndex >= 0)
            {
                // Moving the speaker to last sibling draws it above the other character.
                this.characters[targetCharacterIndex].transform.SetAsLastSibling();
            }
        }

		/// <summary>
		/// 画面リセット処理です。
		/// </summary>
		private void ResetVisual()
		{
			// The flash overlay is released here in case the screen leaves before the fade
			// completes.
			if (this.flashParts != null)
			{
				this.flashParts.Clear();
				this.flashParts = null;
			}
            for(int i=0; i<this.characters.Length; i++)
            {
                if(this.characters[i] == null) 
                {
                    continue;
                }
                this.characters[i].Clear();
                // Each slot is returned to the pool and nulled, so a later pass skips it.
                ResourceManager.ReturnRecyclePool(this.characters[i].gameObject);
                this.characters[i] = null;
            }
            this.carousel.Clear();
		}

        private void ResetTweens()
        {
            for(int i=0; i<this.tweens.Length; i++)
            {
                if(this.tweens[i] == null)
                {
                    continue;
                }
                // Each tween is completed before it is destroyed, leaving its target in the final
                // state.
                this.tweens[i].CompleteImmediate();
                this.tweens[i].SafeDestroy();
                this.tweens[i] = null;
            }
        }

        private void RefreshRewardBadge()
        {
            // When visibility already matches the flag, only a missing blink is recreated for a
            // shown badge, which covers reactivation after ResetTweens emptied slot 0. Otherwise
            // the old blink is stopped, visibility is switched, and a new blink starts if the
            // badge is now shown. For example, hidden with HasNewReward true takes the second path
            // and starts a blink.
            if(this.rewardBadge.gameObject.activeSelf == this.model.HasNewReward)
            {                
                if(this.tweens[0] == null && this.model.HasNewReward)
                {
                    this.tweens[0] = this.rewardBadge.BadgeBlink();
                    this.tweens[0].play();
                    Go.addTween(this.tweens[0]);
                }
                return;
            }
            if(this.tweens[0] != null)
            {
                this.tweens[0].CompleteImmediate();
                this.tweens[0].SafeDestroy();
                this.tweens[0] = null;
            }
            this.rewardBadge.gameObject.SetActive(this.model.HasNewReward);
            if(this.model.HasNewReward)
            {
                this.tweens[0] = this.rewardBadge.BadgeBlink();
                this.tweens[0].play();
                Go.addTween(this.tweens[0]);
            }
        }

        private void RefreshMissionBadge()
        {
            // Same logic as RefreshRewardBadge, using slot 3 and HasUngainedMission.
            if (this.missionBadge.gameObject.activeSelf == this.model.HasUngainedMission)
            {
                if (this.tweens[3] == null && this.model.HasUngainedMission)
                {
                    this.tweens[3] = this.missionBadge.BadgeBlink();
                    this.tweens[3].play();
                    Go.addTween(this.tweens[3]);
                }
                return;
            }
            if (this.tweens[3] != null)
            {
                this.tweens[3].CompleteImmediate();
                this.tweens[3].SafeDestroy();
                this.tweens[3] = null;
            }
            this.missionBadge.gameObject.SetActive(this.model.HasUngainedMission);
            if (this.model.HasUngainedMission)
            {
                this.tweens[3] = this.missionBadge.BadgeBlink();
                this.tweens[3].play();
                Go.addTween(this.tweens[3]);
            }
        }

        private void RefreshQuestBadge()
        {
            // Each call with HasNewQuest true starts a new blink and stores it in slot 1.
            this.questBadge.gameObject.SetActive(this.model.HasNewQuest);
            if(this.model.HasNewQuest)
            {
                this.tweens[1] = this.questBadge.BadgeBlink();
                this.tweens[1].play();
                Go.addTween(this.tweens[1]);
            }
        }

        private void RefreshShopMoneyCampaignBadge()
        {
            var campaignText = this.model.ShopMoneyCampaignText;
            // The badge's parent is toggled, so the whole campaign area is hidden when the model
            // has no text.
            this.shopMoneyCampaignBadge.parent.gameObject.SetActive(campaignText != null);
            if(campaignText == null)
            {
                return;
            }
            this.shopMoneyCampaignLabel.text = campaignText;
            // Any previous slide chain is destroyed before a new one is built.
            if(this.tweens[2] != null)
            {
                this.tweens[2].destroy();
                this.tweens[2] = null;
            }
            // Iterations -1 repeats the chain indefinitely. Each parameter adds a move out to
            // MovePos and a move from MovePos back to StartPos, and each loop ends with a 1.5 s
            // pause. For example, two parameters give four moves and then the pause.
            var tween = new GoTweenChain(new GoTweenCollectionConfig().setId(1).setIterations(-1));
            foreach(var param in ViewConst.HomeSaleAnimation.Params)
            {
                tween = tween.append(this.shopMoneyCampaignBadge.AnchoredMoveTo(param.MovePos, param.MoveOutDuration, 0, param.OutEasing))
                            .append(this.shopMoneyCampaignBadge.AnchoredMoveFromTo(param.MovePos, ViewConst.HomeSaleAnimation.StartPos, param.MoveInDuration, 0));
            }
            tween = tween.appendDelay(1.5f);
            this.tweens[2] = tween;
            tween.play();
        }

        private void PlayEasyTutorialIfNeed()
        {
            // A cleared tutorial skips straight to login bonuses. Otherwise, when the tutorial
            // finishes, the clear is sent to the model behind a loading indicator and login
            // bonuses follow its callback.
            if (this.model.IsClearEasyTutorial(EasyTutorialType.Home))
            {
                this.ShowLoginBonus();
                return;
            }
            EasyTutorialParts.Create(this.model.GetEasyTutorial(EasyTutorialType.Home), () => {
                ScreenManager.ShowLoadingIndicator(true);
                this.model.EasyTutorialClear(EasyTutorialType.Home, () => {
                    ScreenManager.HideLoadingIndicator();
                    this.ShowLoginBonus();
                });
            });
        }

        private void ShowLoginBonus()
        {
            // With no bonuses, the chain moves on to notifications; otherwise ShowAll gets
            // ShowNotification as its continuation.
            if(this.model.LoginBonuses.Count == 0)
            {
                this.ShowNotification();
                return;
            }
            LoginBonusParts.ShowAll(this.model.LoginBonuses, this.ShowNotification);
        }

        private void ShowNotification()
        {
            if (!this.model.IsNewNotification)
            {
                this.ShowMissionNotification();
                return;
            }
            // A forced close ends the chain there, so the mission notice and character lines are
            // skipped.
            NotificationListParts.Show(this.model.GetNotifications(), (isForceClosed)=> {
                if(isForceClosed)
                {
                    return;
                }
                this.ShowMissionNotification();
            });
        }

        private void ShowMissionNotification()
        {
            // With nothing unread, the chain ends by starting the character's lines.
            if (!this.model.HasUnreadMissions)
            {
                this.LoadCharacterWordIfNeed();
                return;
            }
            ScreenManager.ShowLoadingIndicator(true);
            // isMissionOpen tells the two ways out apart. The Go button opens the mission list,
            // whose close refreshes the badge and starts the lines; the popup's own close callback
            // then returns early. A plain close starts the lines directly. Either way,
            // LoadCharacterWordIfNeed runs once.
            this.model.ReadMission(()=> {
                ScreenManager.HideLoadingIndicator();
                var isMissionOpen = false;
                PopupBaseParts.CreateSimple(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton, new SimplePopupContent("UI_TITLE_MISSION", "UI_DES_UNREAD_CLEAR_MISSION",
                        PopupContentColor.Red, PopupContentButton.Positive, PopupContentButtonSize.Middle, "UI_BUTTON_GO_TO_MISSION", ButtonSoundType.Ok, () => {
                            isMissionOpen = true;
                            MissionListParts.Show(()=> {
                                this.model.UpdateMissionFlags();
                                this.RefreshMissionBadge();
                                this.LoadCharacterWordIfNeed();
                            });
                }, true, false, () => {
                    if(isMissionOpen)
                    {
                        return;
                    }
                    this.LoadCharacterWordIfNeed();
                }, true));
            });
        }

        private void ShowEventBanner()
        {
            // With no banners, the carousel is cleared, left without a provider and hidden.
            this.model.RefreshBanner();
            if(this.model.EventBanners.Length == 0)
            {
                this.carousel.Clear();
                this.carousel.Provider = null;
                this.carousel.gameObject.SetActive(false);
                return;
            }

            var paths = this.model.EventBanners.Select(b => b.AssetPath).ToArray();
            var count = 0;
            var len = paths.Length;
            // The carousel is shown and populated only after the last sprite callback; for
            // example, with three banners, the third callback does it. Tapping a banner opens a
            // popup only if it carries a notification.
            ResourceManager.LoadAsync<Sprite>(paths, CacheKey, (a) => {
                if (++count < len)
                {
                    return;
                }
                this.carousel.gameObject.SetActive(true);
                this.carousel.Provider = new HomeBannerCarousel(this.model.EventBanners, (bannerInfo) => {
                    if (bannerInfo.Notification != null)
                    {
                        this.ShowNotificationPopup(bannerInfo);
                    }
                });
                this.carousel.Populate(0);
            });
        }

        private void ShowNotificationPopup(BannerInfo bannerInfo)
        {
            // For a banner no longer open, an alert is shown and the carousel is rebuilt from a
            // refreshed banner list.
            if (!bannerInfo.IsOpen)
            {
                PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, "UI_DES_TIME_OVER_NOT_JUMP", true, true);
                this.ShowEventBanner();
                return;
            }
            if (bannerInfo.Notification == null)
            {
                return;
            }
            PopupBaseParts.Create(ScreenRoot.Popup, CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, new NotificationContent(bannerInfo.Notification));
        }

        /// <summary>
        /// Done is true when count reaches total. total grows as each load is queued, so it must
        /// always be raised before the matching count can arrive.
        /// </summary>
        public class Preloader : IPreload
        {
            private int total;
            private int count;
            private Sprite[] banners;

            public Preloader()
            {
                this.Model = new HomeModel();
            }

            public bool Done
            {
                get
                {
                    return this.total == this.count;
                }
            }

            public HomeModel Model
            {
                get;
                private set;
            }

            public void Load()
            {
                // The two common bundles come first; the home paths and, only if the tutorial is
                // not cleared, its assets are added to total next.
                this.total = 2;
                this.count = 0;
                ResourceManager.LoadAsync("common_sound", ResourceCacheKey.Common, (path) => {
                    this.count++;
                });
                ResourceManager.LoadAsync("ui_common", ResourceCacheKey.Common, (path) => {
                    this.count++;
                });
                var paths = this.Model.GetResourcePaths();
                this.total += paths.Length;
                ResourceManager.LoadAsync(paths, ResourceCacheKey.Home, (path) => {
                    this.count++;
                });
                if (!this.Model.IsClearEasyTutorial(EasyTutorialType.Home))
                {
                    var tutorialPaths = this.Model.GetEasyTutorialAssetPaths(EasyTutorialType.Home);
                    this.total += tutorialPaths.Length;
                    ResourceManager.LoadAsync(tutorialPaths, ResourceCacheKey.Home, (path) => {
                        this.count++;
                    });
                }

                // Raising total before the fetch keeps Done false until its callback runs. Inside,
                // total rises for the reward count before count rises for the fetch itself, so
                // count never catches total early.
                this.total++;
                this.Model.FetchLoginBonus((backgroundPaths, assetPaths) => {
                    this.total++;
                    this.Model.GetRewardCount((cnt) => {
                        this.count++;
                    });
                    this.Model.UpdateMissionFlags();
                    this.count++;
                    // With no login bonus backgrounds or assets, nothing more is waited on beyond
                    // the reward count and notifications.
                    if (backgroundPaths.Length == 0 && assetPaths.Length == 0)
                    {
                        return;
                    }
                    if (backgroundPaths.Length > 0)
                    {
                        this.total += backgroundPaths.Length;
                        ResourceManager.LoadAsync(backgroundPaths, ResourceCacheKey.LoginBonus, (_) => {
                            this.count++;
                        });
                    }
                    if (assetPaths.Length > 0)
                    {
                        this.total += assetPaths.Length;
                        ResourceManager.LoadAsync(assetPaths, ResourceCacheKey.LoginBonus, (_) => {
                            this.count++;
                        });
                    }
                });

                // The notification fetch adds one more step, counted when its callback runs.
                this.total++;
                this.Model.FetchNotification(() => {
                    this.count++;
                });
            }
        }

        /// <summary>
        /// Feeds the banner carousel with fixed 240×60 cells. Each cell forwards its banner to the
        /// click handler from ShowEventBanner.
        /// </summary>
        private class HomeBannerCarousel : ICarouselProvider
        {
            private readonly BannerInfo[] bannerInfo;
            private readonly System.Action<BannerInfo> onClick;

            public HomeBannerCarousel(BannerInfo[] bannerInfo, System.Action<BannerInfo> onClick)
            {
                this.bannerInfo = bannerInfo;
                this.onClick = onClick;
                this.Size = new Vector2(240, 60);
            }

            public int Len { get { return this.bannerInfo.Length; } }
            public Vector2 Size { private set; get; }

            public CanvasGroup GetCell(int index)
            {
                // Returns null for an index outside the banner array.
                if (index < 0 || this.Len <= index)
                {
                    return null;
                }
                var prefab = ResourceManager.GetSync<GameObject>("Common/SimpleBannerParts", ResourceCacheKey.Home);
                var parts = prefab.GetComponent<SimpleBannerParts>();
                var info = this.bannerInfo[index];
                // The banner image is loaded under the current screen's cache key, and a tap
                // passes that cell's banner to onClick.
                parts.Set(info.AssetPath, ScreenManager.CurrentScreen.CacheKey, this.Size, () => {
                    this.onClick(info);
                });
                return parts.Group;
            }

            public void ReturnCell(GameObject cell)
            {
                ResourceManager.ReturnRecyclePool(cell);
            }
        }
    }
}
