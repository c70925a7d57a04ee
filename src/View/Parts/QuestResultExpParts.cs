/*
 * Drives the EXP page of the quest result screen: the player's rank gauge, per-student and
 * per-yokai gauges, and then a chain of notice popups. Setup fills the texts and slider from a
 * QuestResultExpInfo, sets up the card parts, and pushes the three panels off-screen to the left.
 * Open then slides the panels back in and, when that finishes, starts the gauges.
 * StartExpAnimation merges the rank gauge and every card gauge into one flow held in currentTween,
 * and a tap while it runs jumps it to the end. ShowLevelUpInfo then starts a fixed popup order:
 * rank-up, main story, max intimacy, character story, group release, where each step passes
 * straight to the next when its flag is off.
 */
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Product.View.Parts
{
	/// <summary>
    /// クエスト結果画面・獲得EXPの表示画面
    /// </summary>
    public class QuestResultExpParts : QuestResultParts
    {
		[SerializeField]
		private RectTransform userExpRoot = null;
		[SerializeField]
		private BasicText userRank = null;
		[SerializeField]
		private BasicText gainExp = null;
		[SerializeField]
		private BasicText remainExp = null;
		[SerializeField]
		private BasicSlider userExpSlider = null;
		[SerializeField]
		private RectTransform userRankUpIcon = null;

		[SerializeField]
		private RectTransform bonusInfoRoot = null;
		[SerializeField]
		private BasicText[] bonusTexts = null;

		[SerializeField]
		private RectTransform cardInfoRoot = null;
		[SerializeField]
		private QuestResultStudentParts[] studentComponents = null;
		[SerializeField]
		private QuestResultYokaiParts[] yokaiComponents = null;

		/// <summary>
		/// Set once StartExpAnimation has started the gauges. Until then OnClicked ignores taps, so
		/// the slide-in flow cannot be cut short.
		/// </summary>
		private bool isStartAnimationEnd = false;

        /// <summary>
        /// Static so that the static CreateExpGaugeAnimation can read them in its begin handler.
        /// Setup fills them and OnClosed clears them, so gauge callbacks must run between those two
        /// calls.
        /// </summary>
        private static string remainExpFormat = null;
        private static string maxRankFormat = null;

        /// <summary>
        /// True when the bonus list is not empty. Open slides the bonus panel in only then;
        /// otherwise it stays where InitializeView put it, off-screen.
        /// </summary>
        private bool existBonus = false;

        private QuestResultExpInfo expInfo = null;

        public override void Open()
        {
            // Create sets alpha to 0. This part skips a fade-in and shows its content at once,
            // letting the panels slide in instead.
            contentRoot.alpha = 1.0f;
            isStartAnimationEnd = false;

            var flow = new GoTweenFlow(new GoTweenCollectionConfig().setId((int)DefaultTweenFlowId.ViewControl));
            // Runs after the last panel arrives. It enables the tap button, which starts the
            // blink, starts the gauges, and calls OnOpened so that Close becomes allowed.
            flow.setOnCompleteHandler(_ =>
            {
                currentTween.SafeDestroy();
                currentTween = null;
                EnableTapButton = true;
                StartExpAnimation();
                OnOpened();
            });

            // Timeline: the user panel moves at 0.5s and the card panel at 0.9s. The bonus panel
            // moves at 1.3s only if bonuses exist. Each move takes 0.1s and ends at x = 0, keeping
            // y.
            var time = 0.5f;
            flow.insert(time, userExpRoot.AnchoredMoveTo(new Vector2(0, userExpRoot.anchoredPosition.y), 0.1f, 0));
            time += 0.4f;
            flow.insert(time, cardInfoRoot.AnchoredMoveTo(new Vector2(0, cardInfoRoot.anchoredPosition.y), 0.1f, 0));
            if (existBonus)
            {
                time += 0.4f;
                flow.insert(time, bonusInfoRoot.AnchoredMoveTo(new Vector2(0, bonusInfoRoot.anchoredPosition.y), 0.1f, 0));
            }

            currentTween = flow;
            currentTween.play();
        }

		/// <summary>
		/// Builds a flow that fills the slider from its current value to full once per level
		/// gained, 0.25s each, and then fills from 0 to currentExpRate. Each full fill reports the
		/// next level through onUpdateLevel. Example: slider at 0.6, upCount 2, rate 0.3: at 0s it
		/// fills 0.6→1 (level+1), at 0.25s 0→1 (level+2), at 0.5s 0→0.3. With upCount 0 there is a
		/// single tween from 0.6 to the rate, which may move down.
		/// </summary>
		public static GoTweenFlow CreateExpGaugeAnimation(BasicSlider targetSlider, int startLevel, int upCount, float currentExpRate, RectTransform levelUpIcon, Action<int> onUpdateLevel, Action onUpdateLevelOnce = null, BasicText nextExpLabel = null, bool isAfterMaxRank = false, int nextExp = 0)
        {
            var flow = new GoTweenFlow(new GoTweenCollectionConfig().setId((int)DefaultTweenFlowId.ViewControl));

            var time = 0.0f;
            var startExpRate = targetSlider.value;
            for (var i = 0; i < upCount; i++)
            {
				flow.insert(time, UIAnimationExtentions.ValueFromTo(targetSlider, startExpRate, 1.0f, 0.25f, 0f,
					val => { targetSlider.value = val; },
					GoEaseType.Linear,
					_ =>
					{
						// startLevel is captured by the closure, so each fill's completion adds
						// one to the value left by the one before, and levels are reported in
						// order.
						onUpdateLevel(++startLevel);

						// StartRankUpIconAnimation activates the icon, so only the first fill that
						// finds it hidden shows it and calls onUpdateLevelOnce. This depends on
						// the icon starting inactive, which InitializeView ensures for the
						// player's icon.
						if (!levelUpIcon.gameObject.activeSelf)
						{
							QuestResultExpParts.StartRankUpIconAnimation(levelUpIcon);
							onUpdateLevelOnce.SafeInvoke();
						}
					}));

                // Only the first fill starts from the slider's current value; every later fill
                // starts from empty.
                startExpRate = 0.0f;
                time += 0.25f;
            }

            var tw = UIAnimationExtentions.ValueFromTo(targetSlider, startExpRate, currentExpRate, 0.25f, 0f,
				val => { targetSlider.value = val; },
				GoEaseType.Linear,
				(Action<AbstractGoTween>)null);
            if (nextExpLabel != null)
            {
                // The remaining-EXP label changes when the final partial fill begins, and not at
                // the start of the flow, using the static formats that Setup loaded.
                tw.setOnBeginHandler(_ =>
                {
                    var expText = isAfterMaxRank ? maxRankFormat : string.Format(remainExpFormat, nextExp);
                    nextExpLabel.text = expText;
                });
			}
			flow.insert(time, tw);

            return flow;
        }

		protected override void Setup(IQuestResultInfo info)
        {
            // If info is not a QuestResultExpInfo, the as-cast yields null and the next line
            // throws.
            this.expInfo = info as QuestResultExpInfo;
            userRank.text = expInfo.BeforeRank.ToString();
            gainExp.text = expInfo.GainedExp;
            // A player already at max rank sees a full gauge, and StartExpAnimation later gives
            // that gauge no animation.
            userExpSlider.value = expInfo.IsBeforeMaxRank ? userExpSlider.maxValue : expInfo.BeforeExpRate;

            maxRankFormat = Localizer.Localize("UI_DES_RANK_MAX");
            remainExpFormat = Localizer.Localize("UI_PARAM_NEXT_EXP_FORMAT");
            if (expInfo.IsBeforeMaxRank)
            {
                remainExp.text = maxRankFormat;
			}
            else
            {
                // ExpToNextRank is shown directly only when the rank does not change. Otherwise 0
                // is shown until the gauge's final fill or ShowLevelUpInfo rewrites the label.
                var exp = (expInfo.BeforeRank == expInfo.AfterRank) ? expInfo.ExpToNextRank : 0;
                remainExp.text = string.Format(remainExpFormat, exp);
            }

            var bonusCount = expInfo.BonusList.Count;
            existBonus = (bonusCount > 0);
            // Slots past the bonus count hide their parent object. Bonuses beyond the number of
            // slots are not shown.
            for (var i = 0; i < bonusTexts.Length; i++)
            {
                var exist = (i < bonusCount);
                bonusTexts[i].transform.parent.gameObject.SetActive(exist);
                if (exist)
                {
                    bonusTexts[i].text = expInfo.BonusList[i];
                }
            }

            // The card lists are matched to component slots by index. A list longer than its
            // component array throws, and slots past the list length are left as they were.
            SetupStudents(expInfo.Students);
            SetupYokais(expInfo.Yokais);

			InitializeView();
        }

		protected override void OnClosed()
		{
			// The base cleanup runs first, then the shared static formats are cleared so no stale
			// text carries over to the next page.
			base.OnClosed();

			maxRankFormat = null;
            remainExpFormat = null;
		}

        protected override void OnClicked()
        {
            // Taps are ignored before the gauges have started and while the fade-out runs.
            if (!isStartAnimationEnd || isClosing)
            {
                return;
            }

            // The first tap during the gauges jumps them to their end state and moves on to the
            // popups. A tap after currentTween has been cleared closes the page through the base
            // class.
            if (currentTween != null)
            {
                currentTween.complete();
                ShowLevelUpInfo();
            }
            else
            {
                base.OnClicked();
            }
        }

        private void SetupStudents(List<QuestResultStudentInfo> students)
        {
			for (var i = 0; i < students.Count; i++)
			{
				this.studentComponents[i].Setup(students[i]);
			}
        }

        private void SetupYokais(List<QuestResultYokaiInfo> yokais)
        {
            for (var i = 0; i < yokais.Count; i++)
            {
                this.yokaiComponents[i].Setup(yokais[i]);
			}
        }

		private void InitializeView()
		{
			// Hidden so that the first full fill of the player's gauge triggers the rank-up icon
			// and the voice.
			this.userRankUpIcon.gameObject.SetActive(false);

			// Panels are moved left by this part's full width, which places them off-screen until
			// Open slides them to x = 0.
			var width = ((RectTransform)transform).rect.width;
			SetInitializePosition(width, userExpRoot);
			SetInitializePosition(width, bonusInfoRoot);
			SetInitializePosition(width, cardInfoRoot);
		}

		private void SetInitializePosition(float screenWidth, RectTransform target)
		{
			var pos = target.anchoredPosition;
			pos.x = -screenWidth;
			target.anchoredPosition = pos;
		}

		/// <summary>
		/// If the player was already at max rank, the flow starts empty and only card gauges play.
		/// Every card gauge is inserted at time 0, so all gauges run in parallel, and the flow's
		/// completion leads into ShowLevelUpInfo.
		/// </summary>
		private void StartExpAnimation()
		{
			// EXPゲージアニメーション
			var flow = this.expInfo.IsBeforeMaxRank ?
				new GoTweenFlow(new GoTweenCollectionConfig().setId((int)DefaultTweenFlowId.ViewControl)) :
				CreateExpGaugeAnimation(this.userExpSlider, this.expInfo.BeforeRank, this.expInfo.AfterRank - this.expInfo.BeforeRank, this.expInfo.AfterExpRate, this.userRankUpIcon, lv =>
				{
					this.userRank.text = lv.ToString();
				}, PlayRankUpVoice, this.remainExp, this.expInfo.IsAfterMaxRank, this.expInfo.ExpToNextRank);
			flow.setOnCompleteHandler(_ => ShowLevelUpInfo());

			// キャラ・妖怪ゲージアニメーション
			for (var i = 0; i < studentComponents.Length; i++)
			{
				var component = studentComponents[i];
				var expAnim = component.CreateExpAnimation();
				if (expAnim != null)
				{
					flow.insert(0, expAnim);
				}
			}

            for (var i = 0; i < yokaiComponents.Length; i++)
			{
				var component = yokaiComponents[i];
				var expAnim = component.CreateExpAnimation();
				if (expAnim != null)
				{
					flow.insert(0, expAnim);
				}
			}

            currentTween = flow;
			currentTween.play();

			// Set after play so that taps are accepted from this point and reach the running flow.
			isStartAnimationEnd = true;
		}

		/// <summary>
		/// Drops the icon 50 units below its resting y, shows it, then moves it back up over 0.25s.
		/// The tween is added to Go on its own, so it runs independently of the gauge flow that
		/// triggered it.
		/// </summary>
		private static void StartRankUpIconAnimation(RectTransform levelUpIcon)
        {
            var pos = levelUpIcon.anchoredPosition;
            var nowY = pos.y;
            pos.y -= 50;
            levelUpIcon.anchoredPosition = pos;
            levelUpIcon.gameObject.SetActive(true);

            // Declared before assignment so that the completion lambda can reference its own
            // tween.
            AbstractGoTween rankUpIconTween = null;
            rankUpIconTween = levelUpIcon.AnchoredMoveTo(new Vector2(pos.x, nowY), 0.25f, 0f, GoEaseType.Linear, tw =>
            {
                rankUpIconTween.complete();
                rankUpIconTween.destroy();
                rankUpIconTween = null;
            });
            Go.addTween(rankUpIconTween);
        }

		/// <summary>
		/// Reached from either the flow's completion or a tap, so it first destroys and clears
		/// currentTween. That null value is what lets the next tap close the page.
		/// </summary>
		private void ShowLevelUpInfo()
		{
			this.currentTween.SafeDestroy();
			this.currentTween = null;
            var expText = expInfo.IsAfterMaxRank ? maxRankFormat : string.Format(remainExpFormat, expInfo.ExpToNextRank);
            remainExp.text = expText;

            // レベルが上がっていない場合はスキップ
            if (expInfo.IsBeforeMaxRank || (expInfo.BeforeRank == expInfo.AfterRank))
            {
                // Without a rank change the rank-up popup and sound are skipped, and the chain
                // continues at the main-story step.
                ShowUnlockMainStoryDialog();
                return;
            }

            SoundManager.PlaySe(ViewConst.GetAssetBundlePath("quest_sound", "se_quest_020"), ScreenManager.CurrentScreen.CacheKey, false);

            // The rank-up popup receives ShowUnlockMainStoryDialog as its continuation, so the
            // chain resumes after that popup.
            WithAnimPopupParts.Create(ScreenRoot.Popup, 
                CommonPopupAttr.ShowCloseButton | CommonPopupAttr.HideFrame, 
                38.0f, 
                1.0f,
                "anim_rankup|Rankup", 
                0.0f, 
                ScreenManager.CurrentScreen.CacheKey,
                new QuestResultStatusContent(expInfo, ShowUnlockMainStoryDialog));
		}

		private void ShowUnlockMainStoryDialog()
		{
			// メインクエスト開放演出
			if (!expInfo.OpenNewMainStory)
			{
				this.ShowExistMaxIntimacyStudentDialog();
				return;
			}

			// The alert's callback continues the chain with the intimacy step.
			PopupBaseParts.CreateSimpleAlert(
				ScreenRoot.Popup, 
				"UI_TITLE_RANK_UP",
				"UI_DES_OPEN_MAIN",
				this.ShowExistMaxIntimacyStudentDialog, true, true);
		}

        private void ShowExistMaxIntimacyStudentDialog()
        {
            // 親愛度マックス開放時の演出
            if (!expInfo.IsExistMaxIntimacyStudent)
            {
                ShowUnlockStudentStoryDialog();
                return;
            }

            // Shows one alert per text by passing this same callback to each alert. Example with
            // two texts: alert 0, then alert 1, then ShowUnlockStudentStoryDialog. An empty array
            // goes straight to the next step.
            var currentIndex = 0;
            // Declared as null first so that the lambda can refer to itself as each alert's
            // callback.
            Action popupCallback = null;
            popupCallback = () =>
            {
                if (currentIndex < expInfo.ExistMaxIntimacyStudentTexts.Length)
                {
                    PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup,
                        "UI_TITLE_TRUST_MAX_NOTICE", 
                        this.expInfo.ExistMaxIntimacyStudentTexts[currentIndex], 
                        popupCallback, true, true);
                    // The index advances after the alert is created, so the callback's next run
                    // reads the following text.
                    currentIndex++;
                    return;
                }
                ShowUnlockStudentStoryDialog();
            };
            popupCallback();
        }

        private void ShowUnlockStudentStoryDialog()
        {
            // 親愛度ストーリー開放演出
            if (!expInfo.OpenNewCharacterStory)
            {
                ShowOpenGroupDialog();
                return;
            }

            // Same self-referencing pattern as the intimacy step: one alert per story text, then
            // the group step.
            var currentIndex = 0;
            Action popupCallback = null;
            popupCallback = () =>
            {
                if (currentIndex < expInfo.OpenNewCharacterStoryTexts.Length)
                {   
                    PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup,
                        "UI_TITLE_OPEN_CHARA", 
                        this.expInfo.OpenNewCharacterStoryTexts[currentIndex], 
                        popupCallback, true, true);
                    currentIndex++;
                    return;
                }
                ShowOpenGroupDialog();
            };
            popupCallback();
        }

        /// <summary>
        /// Last step of the chain: nothing follows, and the group alert gets no callback.
        /// </summary>
        private void ShowOpenGroupDialog()
        {
            // グループ開放演出
            if (!expInfo.IsReleaseGroup)
            {
                return;
            }

            PopupBaseParts.CreateSimpleAlert(ScreenRoot.Popup, 
                "UI_TITLE_RANK_UP", 
                "UI_DES_GROUP_RELEASE", null, true, true);
        }

        /// <summary>
        /// Passed as onUpdateLevelOnce, so it plays at most once, when the rank-up icon first
        /// appears, and only if a voice path is set.
        /// </summary>
        private void PlayRankUpVoice()
        {
            if (string.IsNullOrEmpty(expInfo.RankUpVoicePath))
            {
                return;
            }

            SoundManager.PlayVoice(expInfo.RankUpVoicePath, ScreenManager.CurrentScreen.CacheKey);
        }
	}
}
