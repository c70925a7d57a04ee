/*
 * Drives one student card in the quest HUD: a pooled prefab showing the student portrait, animated
 * HP and TP bars, skill icons, buff and debuff icons, a danger alert and an intimacy popup. Create
 * takes an instance from the resource pool and calls InitializeView, which rebuilds every sub-view
 * from a StudentCardInfo; UpdateView and Dead reuse that same path for another student. Heal,
 * Damage, RepairTp and UseTp return tweens that only set a target value when they begin, and
 * Update eases each bar toward its target every frame. Select and Unselect pair the card with an
 * ejected card through a line marker, and Clear hands the object back to the pool.
 */
using System;
using System.Collections.Generic;
using Product.DM;
using Product.UI;
using Product.UI.Component;
using Product.View;
using Product.View.Model;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Product.View.Parts
{
    /// <summary>
    /// The card is in its empty state while info is null; OnLongTap, OnSkillClick and
    /// ToggleSelectedColor check for that state and do nothing in it.
    /// </summary>
    public class QuestStudentParts : MonoBehaviour
    {
        /// <summary>
        /// White with zero alpha: DangerObject.Reset applies it so the alert image disappears while
        /// its colour channels stay white for the next blink.
        /// </summary>
        private static readonly Color ClearColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);

        [SerializeField]
        private CanvasGroup rootCanvasGroup;
        [SerializeField]
        private Image studentImage;
        [SerializeField]
        private GameObject cardSelected;
        [SerializeField]
        private BasicButton cardButton;
        [SerializeField]
        private Image activeEffectImage;
        [SerializeField]
        private BarObject hpBarObj;
        [SerializeField]
        private BarObject tpBarObj;
        [SerializeField]
        private SkillObject skillObj;
        [SerializeField]
        private CanvasGroup addIntimacyRoot;
        [SerializeField]
        private BasicText addIntimacyText;
        [SerializeField]
        private SelectedCardObject selectedCardObj;
        [SerializeField]
        private DangerObject dangerObj;

        /// <summary>
        /// Filled on first use by CachedRectTransform rather than in Awake.
        /// </summary>
        private RectTransform cachedRectTransform;
        private IList<QuestSkillEffectIconParts> skillEffectIconParts;
        /// <summary>
        /// A is the line marker and B is the ejected card it points to; null means not selected.
        /// Select sets it and Unselect sets it back to null.
        /// </summary>
        private Tuple<QuestLineParts, QuestEjectedCardParts> selected;
        private StudentCardInfo info;
        private int index;
        /// <summary>
        /// Target HP for the bar. The slider's own value lags behind it and catches up in Update;
        /// hpElapsedTime restarts at 0 for each new target. currentTp and tpElapsedTime work the
        /// same way for TP.
        /// </summary>
        private int currentHp;
        private float hpElapsedTime;
        private int currentTp;
        private float tpElapsedTime;
        private AbstractGoTween activeEffectTween;
        private Action<StudentCardInfo> longTapAction;
        private Action<StudentCardInfo, SkillInfo> skillClickAction;

        /// <summary>
        /// Bottom offset given to the select-mode frame while a selected card is shown, which
        /// extends the frame 180 units downward; ShowSelectedCard sets it back to 0 when the card
        /// is hidden.
        /// </summary>
        private const int ShowSelectedCardHeight = -180;

        public RectTransform CachedRectTransform
        {
            // Casts transform only once and keeps the result. If the transform is not a
            // RectTransform, the cached value stays null and the cast is retried on every call.
            get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
        }

        public StudentCardInfo Info
        {
            get { return info; }
        }

        public QuestLineParts LineParts
        {
            // Valid only after Select. While IsSelected is false, selected is null and reading
            // this property throws.
            get { return selected.A; }
        }

        public int Index
        {
            get { return index; }
        }
        
        public bool IsEmpty
        {
            get { return info == null; }
        }

        public bool IsSelected
        {
            get { return selected != null; }
        }


        #region Unity lifecycle

        private void Awake()
        {
            // The list exists before any InitializeView, so effect icons can be tracked from the
            // start. Clear sets it to null, and InitializeView creates it again when the pooled
            // object is reused.
            skillEffectIconParts = new List<QuestSkillEffectIconParts>();
            // The editor wired the HP and TP bars' value changes to OnChangeValueHp and OnChangeValueTp.
            hpBarObj.AddValueChangedListener(OnChangeValueHp); tpBarObj.AddValueChangedListener(OnChangeValueTp);
        }

        private void Update()
        {
            // Eases the slider toward currentHp over 0.5 s. Example: the slider is at 100, the
            // target is 50, and 0.1 s has passed, so the rate is 0.2 and the value becomes
            // Lerp(100, 50, 0.2) = 90. Each frame lerps again from the new value with a larger
            // rate. At 0.5 s the rate reaches 1, the slider lands exactly on 50, and the condition
            // stops matching.
            if (hpBarObj.CurrentValue != currentHp)
            {
                hpElapsedTime += Time.deltaTime;
                hpBarObj.UpdateBarRate(currentHp, Mathf.Clamp01(hpElapsedTime / 0.5f));
                // Danger is judged from the target currentHp, not from the value shown on the bar,
                // so the alert switches on as soon as the damage animation begins.
                dangerObj.Update(info != null && currentHp <= info.DangerHp);
            }
            if (tpBarObj.CurrentValue != currentTp)
            {
                tpElapsedTime += Time.deltaTime;
                tpBarObj.UpdateBarRate(currentTp, Mathf.Clamp01(tpElapsedTime / 0.5f));
            }
        }
        
        #endregion


        #region Click Actions

        /// <summary>
        /// Bound to the card button's long tap by InitializeView and by ToggleMode in skill mode;
        /// attack mode removes that binding.
        /// </summary>
        public void OnLongTap()
        {
            if (info == null)
            {
                // Empty状態の場合
                return;
            }

            longTapAction.SafeInvoke(info);
        }

        public void OnSkillClick(SkillInfo skillInfo)
        {
            if (info == null)
            {
                // Empty状態の場合
                return;
            }

            skillClickAction.SafeInvoke(info, skillInfo);
        }
        
        /// <summary>
        /// Called by the slider on each value change, so the label follows the animated value as a
        /// whole number (72.6 shows as "73").
        /// </summary>
        public void OnChangeValueHp(float hp)
        {
            hpBarObj.UpdateBarText(Mathf.Round(hp).ToString());
        }

        public void OnChangeValueTp(float tp)
        {
            tpBarObj.UpdateBarText(Mathf.Round(tp).ToString());
        }

        #endregion


        /// <summary>
        /// Takes an instance synchronously under the current screen's cache key and resets its
        /// local transform, so the parent decides where it sits. index and both callbacks are set
        /// before InitializeView because InitializeView uses index for the skill icon layout and
        /// background.
        /// </summary>
        public static QuestStudentParts Create(int index, Transform parent, Action<StudentCardInfo> longTapAction, Action<StudentCardInfo, SkillInfo> skillClickAction, StudentCardInfo info)
        {
            var instObj = ResourceManager.GetSync<GameObject>("Parts/QuestStudentParts", ScreenManager.CurrentScreen.CacheKey);
            instObj.transform.SetParent(parent);
            instObj.transform.SetAsLastSibling();
            instObj.transform.localScale = Vector3.one;
            instObj.transform.localRotation = Quaternion.identity;
            instObj.transform.localPosition = Vector3.zero;

            var parts = instObj.GetComponent<QuestStudentParts>();
            parts.index = index;
            parts.longTapAction = longTapAction;
            parts.skillClickAction = skillClickAction;
            parts.InitializeView(info, false);
            return parts;
        }

        /// <summary>
        /// Moves the card to another slot or student and keeps the existing callbacks; since
        /// isReplace is false, the bars jump straight to the new Hp and Sp.
        /// </summary>
        public void UpdateView(int index, StudentCardInfo info)
        {
            this.index = index;
            InitializeView(info, false);
        }

        /// <summary>
        /// Marks this card as the acting one: the frame sprite, the portrait tint and the blinking
        /// highlight all follow currentSelect.
        /// </summary>
        public void ToggleCurrentSelect(bool currentSelect)
        {
            skillObj.UpdateSelectModeFrame(currentSelect);
            ToggleSelectedColor(currentSelect);
            ToggleActiveTween(currentSelect);
        }

        public void ToggleSelectedColor(bool isSelected)
        {
            if (IsEmpty)
            {
                return;
            }

            // Selected cards show the portrait at full colour, and all others are tinted with
            // ViewConst.GrayOutColor.
            studentImage.color = isSelected ? Color.white : ViewConst.GrayOutColor;
        }

        /// <summary>
        /// On, shows the highlight image and starts a blink tween registered with Go. Off acts only
        /// when a tween is held: it completes the tween, destroys it, drops the reference and hides
        /// the image.
        /// </summary>
        public void ToggleActiveTween(bool currentSelect)
        {
            if (currentSelect)
            {
                activeEffectImage.gameObject.SetActive(true);
                activeEffectTween = UIAnimationExtentions.Blink(activeEffectImage, 0.15f, 1f, 0.5f, 0f, GoEaseType.SineInOut);
                activeEffectTween.play();
                Go.addTween(activeEffectTween);
            }
            else
            {
                if (activeEffectTween != null)
                {   
                    activeEffectTween.CompleteImmediate();
                    activeEffectTween.SafeDestroy();
                    activeEffectTween = null;
                    activeEffectImage.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// selected is assigned before the line plays because the completion closure reads
        /// selected.B. Once the line reaches yokaiParts, the blink stops, the selected frame and
        /// marker appear, the ejected card is flagged, the callback runs and a sound effect plays.
        /// </summary>
        public void Select(Transform parent, QuestEjectedCardParts yokaiParts, Action callback)
        {
            // マーカーの生成、yokaiPartsにラインの終端情報を指定
            selected = Tuple<QuestLineParts, QuestEjectedCardParts>.Get(QuestLineParts.Create(parent), yokaiParts);
            selected.A.Play(transform, yokaiParts.transform, () =>
            {
                ToggleActiveTween(false);
                skillObj.UpdateSelectModeFrame(true);
                cardSelected.SetActive(true);
                selected.B.ToggleSelected(true);
                callback.SafeInvoke();
                SoundManager.PlaySe("quest_sound|se_quest_003", ScreenManager.CurrentScreen.CacheKey, false);
            });
        }

        /// <summary>
        /// Does nothing when the card is not selected. Otherwise it undoes what Select set up: it
        /// clears the line, unflags the ejected card, drops the pair, and hides the marker and the
        /// blink.
        /// </summary>
        public void Unselect()
        {
            if (selected == null)
            {
                return;
            }

            selected.A.Clear();
            selected.B.ToggleSelected(false);
            selected = null;
            cardSelected.SetActive(false);
            ToggleActiveTween(false);
        }

        /// <summary>
        /// Tears down the skill icons and effect icons, stops the danger blink and returns the
        /// object to the pool. skillEffectIconParts is left null, and InitializeView rebuilds it;
        /// Create assigns both callbacks again on reuse.
        /// </summary>
        public void Clear()
        {
            skillObj.ClearSkillParts();
            if (skillEffectIconParts != null && skillEffectIconParts != null)
            {
                for (var i = 0; i < skillEffectIconParts.Count; i++)
                {
                    skillEffectIconParts[i].Clear();
                }
                skillEffectIconParts.Clear();
            }
            skillEffectIconParts = null;
            dangerObj.Reset();
            longTapAction = null;
            ResourceManager.ReturnRecyclePool(gameObject);
        }

        /// <summary>
        /// Showing the card moves the frame's bottom edge to ShowSelectedCardHeight so the frame
        /// also covers the card, and hiding it moves the edge back to 0.
        /// </summary>
        public void ShowSelectedCard(bool isShow, Sprite card, int rarity, bool isEvolution, BattleYokaiAttackType attackType)
        {
            var offsetMin = skillObj.SelectModeFrame.offsetMin;
            offsetMin.y = isShow ? ShowSelectedCardHeight : 0;
            skillObj.SelectModeFrame.offsetMin = offsetMin;
            selectedCardObj.Update(isShow, card, rarity, isEvolution, attackType);
        }

        /// <summary>
        /// Locks each skill icon that exists. It does nothing when no skills are built, because
        /// ClearSkillParts leaves SkillParts null.
        /// </summary>
        public void LockSkillButton()
        {
            if (skillObj.SkillParts == null)
            {
                return;
            }
            foreach (var skillPart in skillObj.SkillParts)
            {
                if (skillPart == null)
                {
                    continue;
                }
                skillPart.Lock();
            }
        }
        
        /// <summary>
        /// 攻撃／スキルモードを切り替える
        /// </summary>
        public AbstractGoTween ToggleMode(bool attackMode)
        {
            // Both sizes start from the current size and only the height changes: 260 in attack
            // mode and 500 in skill mode, animated over 0.3 s. Attack mode removes every long-tap
            // listener; skill mode adds OnLongTap back and resets the frame to its normal sprite.
            var cSize = CachedRectTransform.sizeDelta;
            var tSize = CachedRectTransform.sizeDelta;
            if (attackMode)
            {
                cardButton.LongTapHandler.RemoveAllListeners();
                tSize.y = 260f;
            }
            else
            {
                cardButton.LongTapHandler.RemoveAllListeners();
                cardButton.LongTapHandler.AddListener(OnLongTap);
                skillObj.UpdateSelectModeFrame(false);
                tSize.y = 500f;
            }

            return CachedRectTransform.SizeDeltaFromTo(cSize, tSize, 0.3f, GoEaseType.QuartInOut);
        }

        /// <summary>
        /// The single 0.5 s GoTween carries no property tweens, so it acts only as a timer. onBegin
        /// sets the new target, clamped to the bar maximum (HP 80, heal 50, max 100 gives 100), and
        /// resets hpElapsedTime so Update's 0.5 s easing restarts. The callback fires when the
        /// timer ends, about when the bar arrives.
        /// </summary>
        public AbstractGoTween Heal(int heal, Action callback)
        {
            var config = new GoTweenCollectionConfig().setId(1);
            var tween = new GoTweenFlow(config);
            
            var conf1 = new GoTweenConfig().setId(1)
                .onBegin(tw =>
                {
                    currentHp = Mathf.Min(currentHp + heal, (int)hpBarObj.CurrentMaxValue);
                    hpElapsedTime = 0;
                })
                .onComplete(tw =>
                {
                    callback.SafeInvoke();
                });
            tween.insert(0, new GoTween(this, 0.5f, conf1));

            return tween;
        }

        /// <summary>
        /// Same timer pattern as Heal, clamped at the bar minimum, which InitializeView sets to 0:
        /// HP 30 and damage 50 give a target of 0.
        /// </summary>
        public AbstractGoTween Damage(int damage, Action callback)
        {
            var config = new GoTweenCollectionConfig().setId(1).setIterations(1);
            var tween = new GoTweenFlow(config);

            var conf1 = new GoTweenConfig().setId(1)
                .onBegin(tw =>
                {
                    currentHp = Mathf.Max(currentHp - damage, (int)hpBarObj.CurrentMinValue);
                    hpElapsedTime = 0;
                })
                .onComplete(tw =>
                {
                    callback.SafeInvoke();
                });
            tween.insert(0, new GoTween(this, 0.5f, conf1));

            return tween;
        }
        
        /// <summary>
        /// TP version of Heal, clamped to the TP bar's maximum, which InitializeView sets from
        /// info.MaxSP.
        /// </summary>
        public AbstractGoTween RepairTp(int repair, Action callback)
        {
            var config = new GoTweenCollectionConfig().setId(1).setIterations(1);
            var tween = new GoTweenFlow(config);

            var conf1 = new GoTweenConfig().setId(1)
                .onBegin(tw =>
                {
                    currentTp = Mathf.Min(currentTp + repair, (int) tpBarObj.CurrentMaxValue);
                    tpElapsedTime = 0;
                })
                .onComplete(tw =>
                {
                    callback.SafeInvoke();
                });
            tween.insert(0, new GoTween(this, 0.5f, conf1));

            return tween;
        }

        /// <summary>
        /// TP version of Damage, clamped to the TP bar's minimum of 0.
        /// </summary>
        public AbstractGoTween UseTp(int useTp, Action callback)
        {
            var config = new GoTweenCollectionConfig().setId(1).setIterations(1);
            var tween = new GoTweenFlow(config);

            var conf1 = new GoTweenConfig().setId(1)
                .onBegin(tw =>
                {
                    currentTp = Mathf.Max(currentTp - useTp, (int) tpBarObj.CurrentMinValue);
                    tpElapsedTime = 0;
                })
                .onComplete(tw =>
                {
                    callback.SafeInvoke();
                });
            tween.insert(0, new GoTween(this, 0.5f, conf1));

            return tween;
        }

        /// <summary>
        /// Plays Hide, rebuilds the card for nextCharaInfo with isReplace true, then plays Show.
        /// With isReplace, the HP slider starts at info.Hp while the target is MaxHp, so Update
        /// fills the bar (Hp 40, MaxHp 120 rises to 120). The new student's skills are locked. A
        /// null nextCharaInfo leaves the card empty.
        /// </summary>
        public AbstractGoTween Dead(StudentCardInfo nextCharaInfo, Action callback)
        {
            var conf0 = new GoTweenCollectionConfig().setId(1).onBegin(tw =>
            {
                info = nextCharaInfo; // アニメーション後数値が変わるのでここで更新する
            });
            var tween = new GoTweenChain(conf0);
            // Show and Hide are both built here, before anything moves, so both read the resting
            // position: Hide slides down by ChangeDeltaPos and Show slides back up from that same
            // point.
            tween.append(Hide(() =>
            {
                InitializeView(nextCharaInfo, true);
                LockSkillButton();
            }));
            tween.append(Show(callback));
            return tween;
        }

        /// <summary>
        /// Returns null without calling callback when an icon of the same type is already shown, so
        /// callers must handle a null tween. Otherwise it creates a HUD-sized icon under the effect
        /// icon parent, tracks it and returns its Show tween.
        /// </summary>
        public AbstractGoTween AddSkillEffect(QuestSkillEffectResultType effectType, bool isBuff, int remainTurn, Action callback)
        {
            var iconType = effectType.ToIconType(isBuff);
            if (skillEffectIconParts.Any(c => c.IsIconType(iconType)))
            {
                return null;
            }
            
            var iconParts = QuestSkillEffectIconParts.Create(skillObj.EffectIconParent, iconType, QuestSkillEffectIconSize.Hud, remainTurn);
            skillEffectIconParts.Add(iconParts);
            return iconParts.Show(callback);
        }

        /// <summary>
        /// Maps the effect and buff flag to an icon type, then removes the icon through the shared
        /// path.
        /// </summary>
        public AbstractGoTween RemoveSkillEffect(QuestSkillEffectResultType effectType, bool isBuff, Action callback)
        {
            return GetRemoveSkillEffect(effectType.ToIconType(isBuff), callback);
        }

        /// <summary>
        /// Same shared removal path, keyed by a battle buff type instead.
        /// </summary>
        public AbstractGoTween RemoveSkillEffect(BattleBuffType buffType, Action callback)
        {
            return GetRemoveSkillEffect(buffType.ToEffectIconWrapType(), callback);
        }

        /// <summary>
        /// Positions lie along ViewConst.QuestHudAnimation.AddIntimacyDeltaPos (D): begin−D,
        /// begin−0.1D, begin+0.1D, begin+D. From 0 to 0.25 s the popup fades in and moves quickly
        /// to −0.1D, from 0.25 to 0.6 s it drifts slowly to +0.1D, and from 0.6 to 0.95 s it moves
        /// to +D while fading out during 0.6 to 0.85 s.
        /// </summary>
        public AbstractGoTween AddIntimacy(string intimacyText, Action callback)
        {
            addIntimacyText.text = intimacyText;
            var beginPos = addIntimacyRoot.transform.localPosition;
            var pos1 = beginPos - ViewConst.QuestHudAnimation.AddIntimacyDeltaPos;
            var pos2 = beginPos - ViewConst.QuestHudAnimation.AddIntimacyDeltaPos * 0.1f;
            var pos3 = beginPos + ViewConst.QuestHudAnimation.AddIntimacyDeltaPos * 0.1f;
            var pos4 = beginPos + ViewConst.QuestHudAnimation.AddIntimacyDeltaPos;
            var config = new GoTweenCollectionConfig().setId(1)
                .onBegin(tw =>
                {
                    // SE再生
                    SoundManager.PlaySe(ViewConst.GetAssetBundlePath("quest_sound", "se_quest_010"), ScreenManager.CurrentScreen.CacheKey, false);
                })
                .onComplete(tw =>
                {
                    // リセット
                    addIntimacyRoot.transform.localPosition = beginPos;
                    // Putting the root back at beginPos lets the next call compute its path from
                    // the same origin.
                    callback.SafeInvoke();
                });

            var tween = new GoTweenFlow(config);
            tween.insert(0, addIntimacyRoot.FadeFromTo(0, 1f, 0.25f, GoEaseType.CubicOut));
            tween.insert(0, addIntimacyRoot.transform.LocalMoveFromTo(pos1, pos2, 0.25f, GoEaseType.CubicOut));
            tween.insert(0.25f, addIntimacyRoot.transform.LocalMoveFromTo(pos2, pos3, 0.35f, GoEaseType.Linear));
            tween.insert(0.6f, addIntimacyRoot.transform.LocalMoveFromTo(pos3, pos4, 0.35f, GoEaseType.CubicOut));
            tween.insert(0.6f, addIntimacyRoot.FadeFromTo(1, 0, 0.25f, GoEaseType.CubicOut));
            return tween;
        }

        /// <summary>
        /// Fades the root in while sliding from ChangeDeltaPos below the current position back to
        /// the current position over 0.3 s.
        /// </summary>
        private AbstractGoTween Show(Action callback)
        {
            var beginPos = transform.localPosition - ViewConst.QuestHudAnimation.ChangeDeltaPos;
            var config = new GoTweenCollectionConfig().setId(1).onComplete(tw =>
            {
                callback.SafeInvoke();
            });
            var tween = new GoTweenFlow(config);
            tween.insert(0, CachedRectTransform.LocalMoveFromTo(beginPos, transform.localPosition, 0.3f, GoEaseType.CubicOut));
            tween.insert(0, rootCanvasGroup.FadeTo(1.0f, 0.3f, GoEaseType.CubicOut));
            return tween;
        }

        /// <summary>
        /// Mirror of Show: slides down by ChangeDeltaPos and fades to transparent over 0.3 s.
        /// </summary>
        private AbstractGoTween Hide(Action callback)
        {
            var endPos = transform.localPosition - ViewConst.QuestHudAnimation.ChangeDeltaPos;
            var config = new GoTweenCollectionConfig().setId(1).onComplete(tw =>
            {
                callback.SafeInvoke();
            });
            var tween = new GoTweenFlow(config);
            tween.insert(0, CachedRectTransform.LocalMoveTo(endPos, 0.3f, GoEaseType.CubicOut));
            tween.insert(0, rootCanvasGroup.FadeTo(0.0f, 0.3f, GoEaseType.CubicOut));
            return tween;
        }

        /// <summary>
        /// Finds the first tracked icon of this type and plays its Hide. When that finishes, the
        /// icon is cleared and removed from the list before the callback runs.
        /// </summary>
        private AbstractGoTween GetRemoveSkillEffect(QuestSkillEffectIcon iconType, Action callback)
        {
            var parts = skillEffectIconParts.FirstOrDefault(p => p.IsIconType(iconType));

            return parts.Hide(() =>
            {
                parts.Clear();
                skillEffectIconParts.Remove(parts);
                callback.SafeInvoke();
            });
        }

        /// <summary>
        /// Full rebuild of the card from info. A null info gives the empty look: no sprite, a
        /// transparent portrait, the selected card hidden, the bars hidden and no skills. Listeners
        /// are removed before being added, so repeated calls never stack long-tap handlers, and
        /// click handlers end up empty.
        /// </summary>
        private void InitializeView(StudentCardInfo info, bool isReplace)
        {
            this.info = info;
            if (info == null)
            {
                studentImage.sprite = null;
                studentImage.color = Color.clear;
                
                ShowSelectedCard(false, null, 0, false, BattleYokaiAttackType.Power);
            }
            else
            {
                studentImage.sprite = ResourceManager.GetSync<Sprite>(info.AssetPath, ScreenManager.CurrentScreen.CacheKey);
                studentImage.color = Color.white;
            }

            // click event setup
            cardButton.LongTapHandler.RemoveAllListeners();
            cardButton.LongTapHandler.AddListener(OnLongTap);
            cardButton.ClickHandler.RemoveAllListeners();
            activeEffectImage.gameObject.SetActive(false);

            var active = info != null;
            if (active)
            {
                // Setting the slider directly means no animation here; the label is written from
                // Hp after the value is set, so it shows the exact number.
                hpBarObj.Initialize(0f,
                    info.MaxHp,
                    info.Hp,
                    info.Hp.ToString());
                // A replacement student starts its HP target at MaxHp, so Update animates the bar
                // up from Hp; otherwise the target equals the value just shown and nothing moves.
                currentHp = isReplace ? info.MaxHp : info.Hp;
                hpElapsedTime = 0;
                
                tpBarObj.Initialize(0f, 
                    info.MaxSP,
                    info.Sp,
                    info.Sp.ToString());
                currentTp = info.Sp;
                tpElapsedTime = 0;
            }
            hpBarObj.SetActive(active);
            tpBarObj.SetActive(active);

            // effect icon
            if (skillEffectIconParts == null)
            {
                skillEffectIconParts = new List<QuestSkillEffectIconParts>();
            }
            // Icons flagged Hidding are not cleared here, but the list is emptied anyway, so every
            // icon stops being tracked.
            if (skillEffectIconParts != null && skillEffectIconParts.Count > 0)
            {
                for (var i = 0; i < skillEffectIconParts.Count; i++)
                {
                    if (skillEffectIconParts[i] == null || skillEffectIconParts[i].Hidding)
                    {
                        continue;
                    }
                    skillEffectIconParts[i].Clear();
                }
                skillEffectIconParts.Clear();
            }

            // skill clear
            skillObj.ClearSkillParts();
            if (info != null)
            {
                // Passes index so skill icon layout and background alternate between even and odd
                // slots, and IsUseSkillInTurn to decide each icon's initial flag.
                skillObj.CreateSkillParts(index, info.Skills, info.IsUseSkillInTurn, OnSkillClick);
            }
            skillObj.UpdateSelectModeFrame(false);
            cardSelected.SetActive(false);
            addIntimacyRoot.alpha = 0;
            addIntimacyText.ClearText();

            // Icons are rebuilt from info.BuffTypes after the list was emptied above.
            SyncSkillEffectIcon();
            
            // Starting danger state comes from info.IsDanger; afterwards Update judges it from
            // currentHp against info.DangerHp.
            dangerObj.Update(info != null && info.IsDanger);
        }

        /// <summary>
        /// Keeps the icons matched to info.BuffTypes in order, reusing existing icons. Example:
        /// with 2 icons and 3 buffs, the first two are updated and a third is created. With 4 icons
        /// and 2 buffs, the first two are updated and the icons at indexes 3 and 2 are cleared and
        /// removed. A null info clears them all.
        /// </summary>
        private void SyncSkillEffectIcon()
        {
            if (info == null)
            {
                for (var i = 0; i < skillEffectIconParts.Count; i++)
                {
                    skillEffectIconParts[i].Clear();
                }
                skillEffectIconParts.Clear();
            }
            else
            {
                var buffTypes = info.BuffTypes;
                if (skillEffectIconParts.Count <= buffTypes.Count)
                {
                    var index = 0;
                    foreach (var type in buffTypes)
                    {
                        if (index < skillEffectIconParts.Count)
                        {
                            skillEffectIconParts[index].UpdateView(type.Key.ToEffectIconType(type.Value.IsBuff), type.Value.RemainingTurn);
                        }
                        else
                        {
                            skillEffectIconParts.Add(QuestSkillEffectIconParts.Create(skillObj.EffectIconParent, type.Key.ToEffectIconType(type.Value.IsBuff), QuestSkillEffectIconSize.Hud, type.Value.RemainingTurn));
                        }
                        ++index;
                    }
                }
                else // effectの状態異常がbuffより多い場合、次のbuff更新の際に古い状態異常を削除してしまうため順番を考慮する
                {
                    var index = 0;
                    foreach (var type in buffTypes)
                    {
                        skillEffectIconParts[index].UpdateView(type.Key.ToEffectIconType(type.Value.IsBuff), type.Value.RemainingTurn);
                        ++index;
                    }
                    // Removes from the end so RemoveAt never shifts an entry the loop has yet to
                    // visit.
                    for (var i = skillEffectIconParts.Count - 1; i >= index; i--)
                    {
                        skillEffectIconParts[i].Clear();
                        skillEffectIconParts.RemoveAt(i);
                    }
                }
            }
        }


        /// <summary>
        /// Groups one bar's root object, slider and label so HP and TP share the same handling.
        /// </summary>
        [Serializable]
        private class BarObject
        {
            [SerializeField]
            private GameObject root;
            [SerializeField]
            private BasicSlider bar;
            [SerializeField]
            private BasicText text;
            
            public float CurrentValue
            {
                get { return bar.value; }
            }

            public void AddValueChangedListener(UnityEngine.Events.UnityAction<float> action) { bar.onValueChanged.AddListener(action); }

            public float CurrentMaxValue
            {
                get { return bar.maxValue; }
            }

            public float CurrentMinValue
            {
                get { return bar.minValue; }
            }
            
            /// <summary>
            /// The label is written after the value so barText replaces whatever the value-changed
            /// listener wrote.
            /// </summary>
            public void Initialize(float min, float max, float current, string barText)
            {
                bar.minValue = min;
                bar.maxValue = max;
                bar.value = current;
                text.text = barText;
            }
            
            /// <summary>
            /// Lerps from the slider's present value rather than a fixed start, so a rate of 1
            /// snaps to current and smaller rates move only part of the remaining gap.
            /// </summary>
            public void UpdateBarRate(float current, float rate)
            {
                bar.value = Mathf.Lerp(bar.value, current, rate);
            }
            
            public void UpdateBarText(string barText)
            {
                text.text = barText;
            }
            
            public void SetActive(bool isActive)
            {
                root.SetActive(isActive);
            }
        }

        [Serializable]
        private class SkillObject
        {
            [SerializeField]
            private Image selectModeFrame;
            [SerializeField]
            private Transform parent;
            [SerializeField]
            private Image background;
            [SerializeField]
            private Transform effectIconParent;
            
            private QuestSkillIconParts[] skillParts;
            
            public Transform EffectIconParent
            {
                get { return effectIconParent; }
            }

            public RectTransform SelectModeFrame
            {
                get { return selectModeFrame.rectTransform; }
            }

            public QuestSkillIconParts[] SkillParts
            {
                get { return skillParts; }
            }

            /// <summary>
            /// Builds one icon per skill. The parity flag is j even for even student slots and j
            /// odd for odd ones, so student 1 flags skills 1 and 3. The last argument is true when
            /// onCheckUseInTurn returns false for that skill. The background sprite also alternates
            /// by student parity.
            /// </summary>
            public void CreateSkillParts(int studentIndex, SkillInfo[] skills, Func<SkillInfo, bool> onCheckUseInTurn, Action<SkillInfo> onClickSkill)
            {
                skillParts = new QuestSkillIconParts[skills.Length];
                for (var j = 0; j < skills.Length; j++)
                {
                    skillParts[j] = QuestSkillIconParts.Create(j, (studentIndex % 2 == 0 ? j % 2 == 0 : j % 2 == 1), parent, onClickSkill, skills[j], !onCheckUseInTurn(skills[j]));
                }

                background.sprite = ResourceManager.GetSync<Sprite>(studentIndex % 2 == 0 ? "ui_quest|skills_bg01" : "ui_quest|skills_bg02", ScreenManager.CurrentScreen.CacheKey);
            }
            
            /// <summary>
            /// Skips null entries, then drops the array so SkillParts reads null until
            /// CreateSkillParts runs again.
            /// </summary>
            public void ClearSkillParts()
            {
                if (skillParts != null)
                {
                    for (var j = 0; j < skillParts.Length; j++)
                    {
                        if (skillParts[j] == null)
                        {
                            continue;
                        }
                        skillParts[j].Clear();
                    }
                }
                skillParts = null;
            }

            /// <summary>
            /// Switches the frame between its selected and normal sprites, both loaded under the
            /// current screen's cache key.
            /// </summary>
            public void UpdateSelectModeFrame(bool selected)
            {
                selectModeFrame.sprite = selected ? ResourceManager.GetSync<Sprite>("ui_quest|s_cd_frame_sel", ScreenManager.CurrentScreen.CacheKey) : ResourceManager.GetSync<Sprite>("ui_quest|s_cd_frame_n", ScreenManager.CurrentScreen.CacheKey);
            }
        }
        
        [Serializable]
        private class SelectedCardObject
        {
            [SerializeField]
            private GameObject root;
            [SerializeField]
            private Image selectedCard;
            [SerializeField]
            private Image attributeFrame;
            [SerializeField]
            private GameObject[] selectedCardRarities;
            [SerializeField]
            private Image evolutionIcon;
            
            /// <summary>
            /// The first rarity star objects are shown: rarity 3 with five objects turns on indexes
            /// 0 to 2. The evolution icon is made transparent until its sprite loads asynchronously
            /// from the common cache, then made opaque, so a stale sprite never shows. eColor is a
            /// copied struct captured by the callback.
            /// </summary>
            public void Update(bool isShow, Sprite card, int rarity, bool isEvolution, BattleYokaiAttackType attackType)
            {
                root.SetActive(isShow);
                selectedCard.sprite = card;
                for (var i = 0; i < selectedCardRarities.Length; i++)
                {
                    selectedCardRarities[i].SetActive(i < rarity);
                }
                attributeFrame.color = attackType.GetFrameColor();
                evolutionIcon.gameObject.SetActive(isEvolution);
                if (isEvolution)
                {
                    var eColor = evolutionIcon.color;
                    eColor.a = 0f;
                    evolutionIcon.color = eColor;
                    var imagePath = PathUtil.GetSmallEvolutionIconPath(rarity, false);
                    ResourceManager.GetAsync<Sprite>(imagePath, ResourceCacheKey.Common, res =>
                    {
                        evolutionIcon.sprite = res;
                        eColor.a = 1f;
                        evolutionIcon.color = eColor;
                    });
                }
            }
        }

        [Serializable]
        private class DangerObject
        {
            [SerializeField]
            private Image dangerAlertImage;
            [SerializeField]
            private Image hpBarImage;
            private AbstractGoTween dangerTween;
            
            /// <summary>
            /// Acts only on a change of state. Entering danger starts the blink and swaps in the
            /// danger bar sprite; leaving it resets and restores the normal sprite. This keeps the
            /// per-frame calls from Update cheap.
            /// </summary>
            public void Update(bool isDanger)
            {
                if (isDanger)
                {
                    if (dangerTween == null)
                    {
                        dangerTween = dangerAlertImage.Blink(1f, 0f, 1f, 0.25f, GoEaseType.Linear);
                        dangerTween.play();
                        Go.addTween(dangerTween);
                        hpBarImage.sprite = ResourceManager.GetSync<Sprite>("ui_quest|hp_gage_bar_r", ScreenManager.CurrentScreen.CacheKey);
                    }
                }
                else
                {
                    if (dangerTween != null)
                    {
                        Reset();
                        hpBarImage.sprite = ResourceManager.GetSync<Sprite>("ui_quest|hp_gage_bar", ScreenManager.CurrentScreen.CacheKey);
                    }
                }
            }

            /// <summary>
            /// Completes and destroys the blink, then makes the alert image fully transparent.
            /// Clear calls it even when no blink is running.
            /// </summary>
            public void Reset()
            {
                if (dangerTween != null)
                {
                    dangerTween.CompleteImmediate();
                    dangerTween.SafeDestroy();
                    dangerTween = null;
                }
                dangerAlertImage.color = ClearColor;
            }
        }
    }
}
