/*
 * Runs the quest battle HUD: it builds the student and ejected-card parts, passes button clicks to
 * callbacks given to Create, and returns Go tween flows that callers play to switch between the
 * normal, attack-select and attack views. Nested serializable classes hold inspector-wired widgets
 * for the luck counters, the cross-point gauge and on-line markers, and the attack-button sweep,
 * and the outer class forwards to them. Create runs first, then UpdateStudents and UpdateEjecteds
 * fill studentParts and cardParts, which Show, the mode flows and ShowSelectedCard(true) read.
 * Clear empties both lists and returns the object to the recycle pool.
 */
using System;
using System.Collections.Generic;
using Product.DM;
using Product.UI.Component;
using Product.View.Model;
using UnityEngine;
using UnityEngine.UI;

namespace Product.View.Parts
{
    public class QuestHudParts : MonoBehaviour
    {
        /// <summary>
        /// Groups the header widgets so the outer class can reach the wave text, both luck
        /// counters, the menu button transform and the cross-point gauge through one serialized
        /// field.
        /// </summary>
        [Serializable]
        private class HeaderObject
        {
            public BasicText WaveText;
            public RelatedLuckObject LuckCountObj;
            public RelatedLuckObject AddtionalLuckCountObj;
            public Transform MenuButton;
            public CrossPointObject CrossPointObj;
        }

        /// <summary>
        /// One luck counter plus its count-up effect: icons rise from below, bob, converge onto the
        /// counter, and then the text, a fading duplicate icon and two twinkles play. The header
        /// holds two independent instances.
        /// </summary>
        [Serializable]
        private class RelatedLuckObject
        {
            [SerializeField]
            private BasicText luckText = null;
            [SerializeField]
            private RectTransform effectRoot = null;
            [SerializeField]
            private HorizontalLayoutGroup effectLayoutGroup = null;
            /// <summary>
            /// Must hold at least as many entries as the largest addAmount passed to
            /// AddCountUpEffect, because that method activates effectIcons[0..addAmount-1] by
            /// index.
            /// </summary>
            [SerializeField]
            private Image[] effectIcons = null;
            /// <summary>
            /// AddCountUpEffect reads effectTwinkles[0] and [1], so at least two entries are
            /// needed.
            /// </summary>
            [SerializeField]
            private Image[] effectTwinkles = null;
            [SerializeField]
            private float effectDeltaX = 0.0f;
            [SerializeField]
            private Vector3 effectRotate = Vector3.zero;
            [SerializeField]
            private string sePath = string.Empty;

            /// <summary>
            /// The effect root starts 360 units below its resting anchor and ends on it; the
            /// bobbing phase sits halfway, at y = -180.
            /// </summary>
            private static readonly Vector3 AnchoredStartPosition = new Vector3(0.0f, -360.0f, 0.0f);
            private static readonly Vector3 AnchoredEndPosition = new Vector3(0.0f, 0.0f, 0.0f);
            private static readonly Color White = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            private static readonly Color ClearWhite = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            /// <summary>
            /// The duplicate icon starts at 65% alpha and fades to ClearWhite, so it briefly echoes
            /// the icons that just merged.
            /// </summary>
            private static readonly Color DuplicateIconStartColor = new Color(1.0f, 1.0f, 1.0f, 0.65f);

            private static readonly Vector3 OneCache = Vector3.one;
            /// <summary>
            /// Amplitude in UI units of the sine bob applied to the root during the stay phase.
            /// </summary>
            private const float StayMoveY = 10.0f;

            /// <summary>
            /// The converging icons shrink to DuplicateIconStartScale, which is also where the
            /// duplicate icon begins, so the two are the same size at the hand-off.
            /// </summary>
            private static readonly Vector3 DuplicateIconStartScale = new Vector3(0.53f, 0.53f, 1.0f);
            private static readonly Vector3 DuplicateIconEndScale = new Vector3(0.7f, 0.7f, 1.0f);

            /// <summary>
            /// The counter text pops to 1.5x when its new value is written and eases back to 1x.
            /// </summary>
            private static readonly Vector3 TextUpdateStartScale = new Vector3(1.5f, 1.5f, 1.0f);
            private static readonly Vector3 TextUpdateEndScale = new Vector3(1.0f, 1.0f, 1.0f);

            /// <summary>
            /// Layout spacing runs from 30 to -75 during the descent, so the icons overlap as they
            /// gather onto the counter.
            /// </summary>
            private const float StartSpacing = 30.0f;
            private const float EndSpacing = -75.0f;
            private const float DuplicateIconDuration = 0.5f;

            /// <summary>
            /// Puts every icon and twinkle back to hidden, transparent and unscaled, moves the root
            /// to its start position and restores the start spacing, so each effect starts from the
            /// same layout.
            /// </summary>
            public void ResetView()
            {
                effectIcons.ForEach((icon) => {
                    icon.color = ClearWhite;
                    icon.transform.localScale = OneCache;
                    icon.gameObject.SetActive(false);
                });
                effectTwinkles.ForEach((icon) => {
                    icon.color = ClearWhite;
                    icon.transform.localScale = OneCache;
                    icon.gameObject.SetActive(false);
                });
                effectRoot.anchoredPosition = AnchoredStartPosition;
                effectLayoutGroup.spacing = StartSpacing;
            }

            public void UpdateText(string text)
            {
                luckText.text = text;
            }

            /// <summary>
            /// Builds one flow: the root tween starts at delaySec and lasts 0.85 s, and the text,
            /// duplicate icon and first twinkle start when it ends. With delaySec = 0.2 they start
            /// at 1.05 and the second twinkle at 1.30, ending at 1.80. callback is attached to the
            /// flow's completion.
            /// </summary>
            public AbstractGoTween AddCountUpEffect(string text, int addAmount, float delaySec, System.Action callback)
            {
                // Resetting first clears leftovers from an earlier or interrupted run before icons
                // are activated again.
                this.ResetView();

                // Only the first addAmount icons take part; the copied array is captured by the
                // root tween's closures so they animate just those.
                Image[] icons = new Image[addAmount];
                for (int i = 0; i < addAmount; i++)
                {
                    this.effectIcons[i].gameObject.SetActive(true);
                    icons[i] = this.effectIcons[i];
                }
                // 0.85 matches the root tween's fixed length, so the follow-up tweens start
                // exactly when the icons finish converging.
                float durationSec = delaySec + 0.85f;
                GoTweenCollectionConfig conf = new GoTweenCollectionConfig()
                                            .setId(1)
                                            .onComplete((tw) => callback.SafeInvoke());
                return new GoTweenFlow(conf)
                    .insert(delaySec, CreateRootPositionTween(this.effectRoot, icons, this.effectLayoutGroup, this.effectDeltaX, this.effectRotate, this.sePath))
                    .insert(durationSec, CreateUpdateText(this.luckText, text))
                    .insert(durationSec, CreateDuplicateIcon(this.effectIcons[0]))
                    .insert(durationSec, CreateTwinkle(this.effectTwinkles[0]))
                    .insert(durationSec + 0.25f, CreateTwinkle(this.effectTwinkles[1]));
            }

            /// <summary>
            /// Drives one 0.85 s tween through three phases chosen by elapsed time: a quart-out
            /// rise with fade-in (0–0.25 s), a sine bob with partial rotation (0.25–0.6 s), and a
            /// quart-out move to the offset end position with full rotation, shrinking and tighter
            /// spacing (0.6–0.85 s).
            /// </summary>
            private static AbstractGoTween CreateRootPositionTween(RectTransform root, Image[] icons, HorizontalLayoutGroup layoutGroup, float deltaXPos, Vector3 deltaRotate, string sePath)
            {
                const float SpeedUpSec = 0.25f;
                const float StayMoveSec = 0.35f;
                const float SpeedDownSec = 0.25f;

                // Midpoint of start and end anchors; with the constants above this is (0, -180,
                // 0).
                Vector3 stayPos = (AnchoredStartPosition + AnchoredEndPosition) * 0.5f;
                // The end keeps the resting y and z but shifts x by deltaXPos, so each counter
                // instance can land its icons at its own horizontal offset.
                Vector3 endPos = new Vector3(AnchoredEndPosition.x + deltaXPos, AnchoredEndPosition.y, AnchoredEndPosition.z);
                Vector3 halfRotate = deltaRotate * 0.5f;
                // Captured per call, so each tween plays its sound effect once, on the first frame
                // of the stay phase.
                bool alreadyPlaySe = false;
                GoTweenConfig conf = new GoTweenConfig()
                    .setId(1)
                    .onUpdate((tw) =>
                    {
                        // The phase boundaries are cumulative: 0.25 s for the rise, then 0.25 +
                        // 0.35 = 0.6 s for the end of the stay.
                        if (tw.totalElapsedTime <= SpeedUpSec)
                        {
                            //速度アップ区間
                            float moveT = QuartOutEaseFunc(tw.totalElapsedTime, 0.0f, 1.0f, SpeedUpSec);
                            root.anchoredPosition = Vector3.Lerp(AnchoredStartPosition, stayPos, moveT);

                            // Alpha goes linearly from 0 to 1 across the rise, and every
                            // participating icon gets the same colour.
                            float fadeT = LinearEaseFunc(tw.totalElapsedTime, 0.0f, 1.0f, SpeedUpSec);
                            Color color = Color.Lerp(ClearWhite, White, fadeT);
                            for(int i = 0; i < icons.Length; i++) {
                                icons[i].color = color;
                            }
                        }
                        else if (tw.totalElapsedTime <= SpeedUpSec + StayMoveSec)
                        {
                            //停留区間
                            if (!alreadyPlaySe) {
                                SoundManager.PlaySe(sePath, ScreenManager.CurrentScreen.CacheKey, false);
                                alreadyPlaySe = true;
                            }

                            float t = LinearEaseFunc(tw.totalElapsedTime - SpeedUpSec, 0.0f, 1.0f, SpeedUpSec);
                            float twoPI = t * 2.0f * Mathf.PI;
                            // One sine period moves the root up to 10 units above and below
                            // stayPos while it waits.
                            float y = StayMoveY * Mathf.Sin(twoPI);
                            root.anchoredPosition = new Vector3(stayPos.x, stayPos.y + y, stayPos.z);

                            // The stay applies rotation scaled from halfRotate; the descent then
                            // continues from 0.5 toward the full deltaRotate.
                            Quaternion rotate = Quaternion.Euler(halfRotate * t);
                            for (int i = 0; i < icons.Length; i++)
                            {
                                icons[i].transform.localRotation = rotate;
                            }
                        }
                        else
                        {
                            //速度ダウン区間
                            float t = tw.totalElapsedTime  - StayMoveSec - SpeedDownSec;
                            // Here t is time since the 0.6 s mark, which runs from 0 to 0.25
                            // across the descent.
                            float moveT = QuartOutEaseFunc(t, 0.0f, 1.0f, SpeedDownSec);
                            // rotateT goes from 0.5 to 1.0 across the descent, carrying on from
                            // the half rotation used in the stay.
                            float rotateT = 0.5f + LinearEaseFunc(t, 0.0f, 0.5f, SpeedDownSec);

                            root.anchoredPosition = Vector3.Lerp(stayPos, endPos, moveT);

                            Quaternion rotate = Quaternion.Euler(deltaRotate * rotateT);
                            // The same moveT drives position, scale and spacing, so the icons
                            // shrink and close up in step with the move.
                            Vector3 scale = Vector3.Lerp(OneCache, DuplicateIconStartScale, moveT);
                            for (int i = 0; i < icons.Length; i++)
                            {
                                icons[i].transform.localRotation = rotate;
                                icons[i].transform.localScale = scale;
                            }

                            layoutGroup.spacing = Mathf.Lerp(StartSpacing, EndSpacing, moveT);
                        }
                    })
                    .onComplete((tw) =>
                    {
                        // The icons are hidden at the end because the duplicate icon and twinkles
                        // take over the visual from this point.
                        for (int i = 0; i < icons.Length; i++)
                        {
                            icons[i].color = ClearWhite;
                            icons[i].gameObject.SetActive(false);
                        }
                    });

                // Fixed length of 0.85 s; AddCountUpEffect's durationSec depends on this value.
                return new GoTween(root, 0.85f, conf);
            }

            /// <summary>
            /// On begin, writes compText and pops the scale to 1.5, then eases it back to 1 with
            /// quart-out over 0.5 s, and onComplete forces the exact end scale.
            /// </summary>
            private static AbstractGoTween CreateUpdateText(BasicText text, string compText)
            {
                GoTweenConfig conf = new GoTweenConfig()
                    .setId(1)
                    .onBegin((tw) =>
                    {
                        text.transform.localScale = TextUpdateStartScale;
                        text.text = compText;
                    })
                    .onUpdate((tw) => {
                        // QuartOut with begin 0 and change 1 over the full duration gives a 0–1
                        // factor that rises quickly and then slows.
                        float t = QuartOutEaseFunc(tw.totalElapsedTime, 0.0f, 1.0f, tw.totalDuration);
                        text.transform.localScale = Vector3.Lerp(TextUpdateStartScale, TextUpdateEndScale, t);
                    })
                    .onComplete((tw) => {
                        text.transform.localScale = TextUpdateEndScale;
                    });

                return new GoTween(text, 0.5f, conf);
            }

            /// <summary>
            /// Shows effectIcons[0] at 65% alpha and 0.53 scale, then over 0.5 s fades it to
            /// transparent while it grows to 0.7, and deactivates it at the end.
            /// </summary>
            private static AbstractGoTween CreateDuplicateIcon(Image duplicateIcon)
            {
                GoTweenConfig conf = new GoTweenConfig()
                    .setId(1)
                    .onBegin((tw) =>
                    {
                        duplicateIcon.gameObject.SetActive(true);
                        duplicateIcon.color = DuplicateIconStartColor;
                        duplicateIcon.transform.localScale = DuplicateIconStartScale;
                    })
                    .onUpdate((tw) => {
                        float t = QuartOutEaseFunc(tw.totalElapsedTime, 0.0f, 1.0f, tw.totalDuration);

                        // Colour and scale share one eased factor, so the icon is fully
                        // transparent just as it reaches 0.7 scale.
                        duplicateIcon.color = Color.Lerp(DuplicateIconStartColor, ClearWhite, t);
                        duplicateIcon.transform.localScale = Vector3.Lerp(DuplicateIconStartScale, DuplicateIconEndScale, t);
                    })
                    .onComplete((tw) => {
                        duplicateIcon.gameObject.SetActive(false);
                    });

                return new GoTween(duplicateIcon, DuplicateIconDuration, conf);
            }

            /// <summary>
            /// Twinkle whose alpha follows sin(π·t) over 0.5 s: 0 at the start, 1 at 0.25 s, 0 at
            /// the end; other colour channels are kept.
            /// </summary>
            private static AbstractGoTween CreateTwinkle(Image twinkle)
            {
                GoTweenConfig conf = new GoTweenConfig()
                    .setId(1)
                    .onBegin((tw) =>
                    {
                        twinkle.gameObject.SetActive(true);
                    })
                    .onUpdate((tw) => {
                        Color c = twinkle.color;
                        // Only alpha is overwritten so any tint set on the image is kept.
                        c.a = Mathf.Sin(Mathf.PI * LinearEaseFunc(tw.totalElapsedTime, 0.0f, 1.0f, tw.totalDuration));
                        twinkle.color = c;
                    })
                    .onComplete((tw) => {
                        twinkle.color = ClearWhite;
                        twinkle.gameObject.SetActive(false);
                    });

                return new GoTween(twinkle, DuplicateIconDuration, conf);
            }
        }

        /// <summary>
        /// Cross-point gauge in the header plus the markers drawn where two students' lines cross.
        /// Icons count as lit when their colour equals White, and AddCrossPoint uses that to decide
        /// which icons to animate.
        /// </summary>
        [Serializable]
        private class CrossPointObject
        {
            [SerializeField]
            private Image[] crossPointIcons;
            [SerializeField]
            private Image[] crossPointIconsOnLine;
            /// <summary>
            /// AddCrossPoint reads effectTwinkles[0], [1] and [2], so at least three entries are
            /// needed.
            /// </summary>
            [SerializeField]
            private Image[] effectTwinkles;
            /// <summary>
            /// Keyed by the pair index passed to AddCrossPointOnLineTween; each entry is the group
            /// of twinkle images scattered around that marker.
            /// </summary>
            [SerializeField]
            private TwinklesOnLine crossPointOnLineTwinkles;
            /// <summary>
            /// Indexed by pair index, so it needs an entry for each line crossing shown at once, as
            /// do crossPointIconsOnLine and the twinkle table.
            /// </summary>
            [SerializeField]
            private Image[] effectCircles;

            [Serializable]
            private class TwinklesOnLine : SerializableDictionary<int, Image[], Twinkles>
            {
            }
            [Serializable]
            private class Twinkles : KeyAndValue<int, Image[]>
            {
                public Twinkles(int key, Image[] value) : base(key, value)
                {
                }
            }

            private static readonly Color White = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            private static readonly Color ClearWhite = new Color(1.0f, 1.0f, 1.0f, 0.0f);

            private static readonly Vector3 OneCache = Vector3.one;

            /// <summary>
            /// Local positions of the last twinkle group animated, carried between calls to
            /// AddCrossPointOnLineTween.
            /// </summary>
            private Vector3[] cachedCurrentPosition;

            /// <summary>
            /// Sets the gauge immediately: hides all on-line markers, lights the first
            /// currentCrossPoint icons, and hides the twinkles. With 5 icons and currentCrossPoint
            /// = 2, icons 0 and 1 are White and 2–4 are clear.
            /// </summary>
            public void UpdateCrossPoint(int currentCrossPoint)
            {
                for(int i = 0; i < this.crossPointIconsOnLine.Length; i++)
                {
                    this.crossPointIconsOnLine[i].color = ClearWhite;
                }
                for(int i = 0; i < this.crossPointIcons.Length; i++)
                {
                    this.crossPointIcons[i].color = i < currentCrossPoint ? White : ClearWhite;
                }

                for(int i = 0; i < this.effectTwinkles.Length; i++)
                {
                    this.effectTwinkles[i].color = ClearWhite;
                    this.effectTwinkles[i].transform.localScale = OneCache;
                    this.effectTwinkles[i].gameObject.SetActive(false);
                }
            }

            /// <summary>
            /// Lights up to addCrossPoint more icons one after another, each with three staggered
            /// twinkles, and calls endCallback when the flow completes. It returns null for zero,
            /// and endCallback is then never invoked.
            /// </summary>
            public AbstractGoTween AddCrossPoint(int addCrossPoint, System.Action endCallback)
            {
                if (addCrossPoint == 0) {
                    return null;
                }

                GoTweenCollectionConfig conf = new GoTweenCollectionConfig()
                                            .setId(1)
                                            .onComplete((tw) => endCallback.SafeInvoke());
                GoTweenFlow flow = new GoTweenFlow(conf);

                // counter counts down the icons still to light; the loop stops at the end of the
                // array even if some remain.
                for (int i = 0, counter = addCrossPoint; i < this.crossPointIcons.Length && 0 < counter; i++)
                {
                    // Already lit icons are skipped, so the new ones start after those lit by
                    // UpdateCrossPoint. With [lit, clear, clear], adding 2 animates icons 1 and 2.
                    if(this.crossPointIcons[i].color == White)
                    {
                        continue;
                    }
                    // The stagger grows with each icon lit: with addCrossPoint = 3 the icons start
                    // at 0.35, 0.52 and 0.69 s.
                    float deltaDuration = ((addCrossPoint - counter) * 0.17f) + 0.35f;
                    flow.insert(deltaDuration, this.crossPointIcons[i].ColorFromTo(ClearWhite, White, 0.35f, 0f, GoEaseType.CubicOut, null));
                    // The same three twinkle images are reused at every step, offset by 0 s, 0.12
                    // s and 0.25 s, so each lit icon gets its own burst.
                    flow.insert(deltaDuration, CreateTwinkle(this.effectTwinkles[0]));
                    flow.insert(deltaDuration + 0.12f, CreateTwinkle(this.effectTwinkles[1]));
                    flow.insert(deltaDuration + 0.25f, CreateTwinkle(this.effectTwinkles[2]));
                    counter--;
                }

                return flow;
            }

            public void HideCrossPointOnLine()
            {
                for (int i = 0; i < this.crossPointIconsOnLine.Length; i++)
                {
                    this.crossPointIconsOnLine[i].color = ClearWhite;
                }
            }

            /// <summary>
            /// Adds one crossing marker to the caller's flow, started index × 0.17 s in (index 2
            /// starts at 0.34 s). The marker pops from 1.6 to 1.0 scale and fades in, its twinkle
            /// group bursts outward, and a ring expands and fades.
            /// </summary>
            public void AddCrossPointOnLineTween(GoTweenFlow flow, int index, QuestLineParts fromParts, QuestLineParts toParts)
            {
                // Places the marker at the intersection of the two students' line segments;
                // endpoints are passed end-then-begin.
                this.crossPointIconsOnLine[index].transform.localPosition = CalcCrossPoint(fromParts.EndPos, fromParts.BeginPos, toParts.EndPos, toParts.BeginPos);
                // Moving it to the last sibling makes Unity UI draw it above the other children of
                // the same parent.
                this.crossPointIconsOnLine[index].transform.SetAsLastSibling();

                float deltaDuration = index * 0.17f;

                flow.insert(deltaDuration, this.crossPointIconsOnLine[index].transform.LocalScaleFromTo(new Vector3(1.6f, 1.6f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.35f, GoEaseType.CubicOut));
                // The fade-in lasts 0.105 s and its completion plays the sound effect, so the
                // sound lands as the marker becomes fully visible.
                flow.insert(deltaDuration, this.crossPointIconsOnLine[index].ColorFromTo(ClearWhite, White, 0.105f, 0f, GoEaseType.CubicOut, _ =>
                {
                    SoundManager.PlaySe(ViewConst.GetAssetBundlePath("quest_sound", "se_quest_004"), ScreenManager.CurrentScreen.CacheKey, false);
                }));

                //見た目の位置保持のために遷移演出中以外の位置に補正をかける
                Image[] twinkles = this.crossPointOnLineTwinkles.GetTable()[index];
                // Before caching, copies the positions recorded on the previous call onto this
                // group's twinkles, element by element, skipping any positions this group has no
                // image for.
                if (this.cachedCurrentPosition != null)
                {
                    for (int i = 0; i < cachedCurrentPosition.Length; i++)
                    {
                        if (twinkles.Length <= i)
                        {
                            continue;
                        }
                        twinkles[i].transform.localPosition = this.cachedCurrentPosition[i];
                    }
                }
                // Records this group's positions for the next call; each twinkle's onComplete also
                // moves it back to the position read at setup.
                this.cachedCurrentPosition = twinkles.Select(t => t.transform.localPosition).ToArray();

                Vector3 start = Vector3.zero;
                float endRadian = 2.0f * 3 * Mathf.PI; //3回周期

                for (int i = 0; i < twinkles.Length; i++)
                {
                    Vector3 current = twinkles[i].transform.localPosition;
                    // Each twinkle targets a point 50 units farther out along the line from the
                    // local origin through its current position; a twinkle sitting at the origin
                    // gets a zero direction and stays put.
                    Vector3 end = current + ((current - start).normalized * 50.0f);

                    Image twinkle = twinkles[i];

                    GoTweenConfig conf = new GoTweenConfig()
                        .setId(1)
                        .onUpdate((tw) =>
                        {
                            // Movement finishes 0.15 s early: with the 0.5 s tween, elapsed time
                            // is clamped to 0.35 s and eased over 0.35 s, so the twinkle holds
                            // still for the last 0.15 s.
                            float t = QuartOutEaseFunc(Mathf.Clamp(tw.totalElapsedTime, 0.0f, tw.totalDuration - 0.15f), 0.0f, 1.0f, tw.totalDuration - 0.15f);
                            twinkle.transform.localPosition = Vector3.Lerp(current, end, Mathf.Clamp01(t));

                            t = LinearEaseFunc(tw.totalElapsedTime, 0.0f, 1.0f, tw.totalDuration);
                            // The absolute value of sine over three periods gives six alpha
                            // pulses, each peaking at 0.8.
                            twinkle.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Abs(Mathf.Sin(t * endRadian) * 0.8f));
                        })
                        .onComplete((tw) =>
                        {
                            twinkle.transform.localPosition = current;
                            twinkle.color = ClearWhite;
                        });

                    flow.insert(deltaDuration, new GoTween(twinkle, 0.5f, conf));
                }

                // The ring runs in its own nested flow: it scales from 0 to 1 over 0.35 s, fades
                // to 0.7 alpha in 0.1 s, then fades back to 0 from 0.2 s to 0.35 s.
                Image circle = this.effectCircles[index];

                GoTweenCollectionConfig collectionConf = new GoTweenCollectionConfig().setId(1);
                GoTweenFlow innerFlow = new GoTweenFlow(collectionConf)
                    .insert(0.0f, circle.transform.LocalScaleFromTo(new Vector3(0.0f, 0.0f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), 0.35f, GoEaseType.QuartOut))
                    .insert(0.0f, circle.FadeFromTo(0.0f, 0.7f, 0.1f, GoEaseType.QuartOut))
                    .insert(0.2f, circle.FadeFromTo(0.7f, 0.0f, 0.15f, GoEaseType.QuartOut));
                flow.insert(deltaDuration, innerFlow);
            }

            /// <summary>
            /// Returns start1 + par·ab with z forced to 0, where par = s / (s + t) from
            /// MathExtensions.Vector2Cross of cd with ac and with ad, giving the crossing's
            /// fraction along the first segment.
            /// </summary>
            private static Vector3 CalcCrossPoint(Vector3 start1, Vector3 end1, Vector3 start2, Vector3 end2)
            {
                Vector3 ab = (end1 - start1);
                Vector3 cd = (end2 - start2);
                Vector3 ac = (start2 - start1);
                Vector3 ad = (end1 - start2);

                float s = MathExtensions.Vector2Cross(cd, ac);
                float t = MathExtensions.Vector2Cross(cd, ad);
                float div = s + t;

                float par = s / div;
                Vector3 cross = new Vector3(start1.x + (par * ab.x), start1.y + (par * ab.y), 0.0f);//dist->source直線とcross->end直線の交点
                return cross;
            }

            /// <summary>
            /// Same sin(π·t) alpha twinkle as the luck counter's, duplicated because each nested
            /// class keeps its own static helpers.
            /// </summary>
            private static AbstractGoTween CreateTwinkle(Image twinkle)
            {
                GoTweenConfig conf = new GoTweenConfig()
                    .setId(1)
                    .onBegin((tw) =>
                    {
                        twinkle.gameObject.SetActive(true);
                    })
                    .onUpdate((tw) => {
                        Color c = twinkle.color;
                        c.a = Mathf.Sin(Mathf.PI * LinearEaseFunc(tw.totalElapsedTime, 0.0f, 1.0f, tw.totalDuration));
                        twinkle.color = c;
                    })
                    .onComplete((tw) => {
                        twinkle.color = ClearWhite;
                        twinkle.gameObject.SetActive(false);
                    });

                return new GoTween(twinkle, 0.5f, conf);
            }
        }

        /// <summary>
        /// Attack and back buttons plus the looping highlight sweep on the attack button. The sweep
        /// tween is kept so it can be completed and destroyed before a new one starts or on reset.
        /// </summary>
        [Serializable]
        private class ButttonObject
        {
            [SerializeField]
            private Transform attackButton;
            [SerializeField]
            private BasicButton attackButtonComponent;
            [SerializeField]
            private RectTransform effectAttackButton;
            [SerializeField]
            private GameObject backButton;

            /// <summary>
            /// Show and hide positions differ only in x, 232 versus 410, so hiding slides the
            /// button sideways.
            /// </summary>
            private static readonly Vector3 AttackButtonShowPos = new Vector3(232.0f, 101.0f, 0.0f);
            private static readonly Vector3 AttackButtonHidePos = new Vector3(410.0f, 101.0f, 0.0f);

            /// <summary>
            /// The sweep moves both anchorMin and anchorMax from (0, 1) to (1, 0), carrying the
            /// effect rect diagonally across the button.
            /// </summary>
            private static readonly Vector2 AttackButtonEffectStartMinMax = new Vector2(0.0f, 1.0f);
            private static readonly Vector2 AttackButtonEffectEndMinMax = new Vector2(1.0f, 0.0f);

            private AbstractGoTween attackEffectTween;

            public void AddAttackListener(UnityEngine.Events.UnityAction action) { this.attackButtonComponent.ClickHandler.AddListener(action); }

            public void SetActiveBackButton(bool isActive)
            {
                this.backButton.SetActive(isActive);
            }

            public void SetEnableAttackButton(bool isEnable)
            {
                this.attackButtonComponent.IsEnabled = isEnable;
            }

            /// <summary>
            /// Slides the button in 0.5 s and only starts or stops the sweep when the move
            /// completes, so the sweep never runs while the button is moving.
            /// </summary>
            public AbstractGoTween ToggleMoveAttackButton(bool isShow)
            {
                return isShow
                    ? this.attackButton.LocalMoveTo(AttackButtonShowPos, 0.5f, GoEaseType.QuartInOut, _ => this.ToggleAttackButtonEffect(true))
                    : this.attackButton.LocalMoveTo(AttackButtonHidePos, 0.5f, GoEaseType.QuartInOut, _ => this.ToggleAttackButtonEffect(false));
            }

            /// <summary>
            /// Snaps the button to its shown position and shows the back button without tweening,
            /// kills any running sweep and returns the sweep anchors to the start corner.
            /// </summary>
            public void ResetView()
            {
                attackButton.localPosition = AttackButtonShowPos;
                this.backButton.SetActive(true);

                if(this.attackEffectTween != null)
                {
                    this.attackEffectTween.CompleteImmediate();
                    this.attackEffectTween.SafeDestroy();
                    this.attackEffectTween = null;
                }
                this.effectAttackButton.anchorMax = AttackButtonEffectStartMinMax;
                this.effectAttackButton.anchorMin = AttackButtonEffectStartMinMax;
            }

            /// <summary>
            /// Always stops an existing sweep and resets its anchors first, so at most one looping
            /// sweep runs; passing false leaves it stopped.
            /// </summary>
            private void ToggleAttackButtonEffect(bool isShow)
            {
                if(this.attackEffectTween != null)
                {
                    this.attackEffectTween.CompleteImmediate();
                    this.attackEffectTween.SafeDestroy();
                    this.attackEffectTween = null;
                    this.effectAttackButton.anchorMax = AttackButtonEffectStartMinMax;
                    this.effectAttackButton.anchorMin = AttackButtonEffectStartMinMax;
                }

                if (isShow)
                {
                    GoTweenConfig goTweenConfig = new GoTweenConfig().setId(1);
                    // Iteration count -1 makes the flow loop forever, restarting from the
                    // beginning each time.
                    GoTweenCollectionConfig goTweenCollectionConfig = new GoTweenCollectionConfig()
                        .setIterations(-1, GoLoopType.RestartFromBeginning)
                        .setId(1);

                    // The anchor sweep takes 0.8 s and an empty 1.5 s tween is inserted after it,
                    // so each loop lasts 2.3 s with a pause after the sweep.
                    GoTweenFlow innerFlow = new GoTweenFlow(goTweenCollectionConfig)
                        .insert(0.0f, this.effectAttackButton.AnchorMaxFromTo(AttackButtonEffectStartMinMax, AttackButtonEffectEndMinMax, 0.8f, GoEaseType.CubicIn, null))
                        .insert(0.0f, this.effectAttackButton.AnchorMinFromTo(AttackButtonEffectStartMinMax, AttackButtonEffectEndMinMax, 0.8f, GoEaseType.CubicIn, null))
                        .insert(0.8f, new GoTween(this.effectAttackButton, 1.5f, goTweenConfig));

                    // Played directly rather than returned, since it outlives the move flow that
                    // triggers it.
                    innerFlow.play();
                    this.attackEffectTween = innerFlow;
                }
            }
        }

        [SerializeField]
        private HeaderObject headerObj;
        [SerializeField]
        private Transform studentParent;
        [SerializeField]
        private Transform cardParent;
        [SerializeField]
        private Transform lineParent;
        [SerializeField]
        private ButttonObject buttonObj;
        [SerializeField]
        private CanvasGroup blackCoverImager;
        [SerializeField]
        private BasicButton menuButton;
        [SerializeField]
        private BasicButton backButton;

        // The editor wired the attack, menu and back buttons to their OnClick handlers.
        private void Awake()
        {
            // Each click goes to an OnClick method, which forwards to the action stored by Create.
            this.buttonObj.AddAttackListener(this.OnClickAttack);
            this.menuButton.ClickHandler.AddListener(this.OnClickMenu);
            this.backButton.ClickHandler.AddListener(this.OnClickBack);
        }

        private const float SwinkleDuration = 0.5f;

        private static readonly Vector3 MenuButtonShowPos = new Vector3(320.0f, 0.0f, 0.0f);
        private static readonly Vector3 MenuButtonHidePos = new Vector3(421.0f, 0.0f, 0.0f);

        /// <summary>
        /// Ease functions take (elapsed, begin, change, duration); the nested classes call them
        /// with begin 0 and change 1 to get 0–1 factors.
        /// </summary>
        private static readonly System.Func<float, float, float, float, float> LinearEaseFunc = GoTweenUtils.easeFunctionForType(GoEaseType.Linear);
        private static readonly System.Func<float, float, float, float, float> QuartOutEaseFunc = GoTweenUtils.easeFunctionForType(GoEaseType.QuartOut);

        /// <summary>
        /// Voice path last played for each student, so UnselectYokai can stop that student's voice.
        /// </summary>
        private IDictionary<StudentCardInfo, string> currentPlayingVoice = new Dictionary<StudentCardInfo, string>();

        public QuestStudentParts this[StudentCardInfo info] { get { return this[info.Id]; } }
        /// <summary>
        /// Searches non-empty student slots for a matching Info.Id and returns null when none
        /// matches.
        /// </summary>
        public QuestStudentParts this[long id] { get { return studentParts.FirstOrDefault(s => !s.IsEmpty && s.Info.Id == id); } }
        public QuestEjectedCardParts this[YokaiCardInfo info] { get { return this[info.Index]; } }
        /// <summary>
        /// Matches by Info.Index, not list position, and returns null when no card has that index.
        /// </summary>
        public QuestEjectedCardParts this[int index] { get { return cardParts.FirstOrDefault(s => s.Info.Index == index); } }
        private IList<QuestStudentParts> studentParts;
        private IList<QuestEjectedCardParts> cardParts;

        private System.Action menuClickAction;
        private System.Action attackClickAction;
        private System.Action backClickAction;
        private System.Action<StudentCardInfo> studentLongTapAction;
        private System.Action<StudentCardInfo, SkillInfo> skillClickAction;
        private System.Action<YokaiCardInfo> ejectCardClickAction;

        public void OnClickMenu()
        {
            this.menuClickAction.SafeInvoke();
        }
        public void OnClickAttack()
        {
            this.attackClickAction.SafeInvoke();
        }
        public void OnClickBack()
        {
            this.backClickAction.SafeInvoke();
        }

        /// <summary>
        /// Loads the HUD prefab into the HUD root through ScreenManager, stores all six callbacks,
        /// hides the back button and resets both luck counters so the first count-up effect starts
        /// from the initial layout.
        /// </summary>
        public static QuestHudParts Create(System.Action menuClickAction, System.Action attackClickAction, System.Action backClickAction, System.Action<StudentCardInfo> studentLongTapAction, System.Action<StudentCardInfo, SkillInfo> skillClickAction, System.Action<YokaiCardInfo> ejectCardClickAction)
        {
            QuestHudParts quest = ScreenManager.AddParts<QuestHudParts>(ScreenRoot.Hud, "Parts/QuestHudParts", ScreenManager.CurrentScreen.CacheKey);
            quest.menuClickAction = menuClickAction;
            quest.attackClickAction = attackClickAction;
            quest.backClickAction = backClickAction;
            quest.studentLongTapAction = studentLongTapAction;
            quest.skillClickAction = skillClickAction;
            quest.ejectCardClickAction = ejectCardClickAction;
            quest.buttonObj.SetActiveBackButton(false);
            quest.headerObj.LuckCountObj.ResetView();
            quest.headerObj.AddtionalLuckCountObj.ResetView();
            return quest;
        }

        /// <summary>
        /// 取り出したカードを生徒カードに紐づける
        /// </summary>
        public void SelectYokai(StudentCardInfo studentInfo, YokaiCardInfo yokaiInfo, System.Action callback)
        {
            // If either lookup fails, the method logs and returns without linking, without playing
            // a voice and without calling callback.
            QuestStudentParts selected = this[studentInfo.Id];
            QuestEjectedCardParts unselected = this[yokaiInfo.Index];
            if (selected == null || unselected == null)
            {
                MyLogger.LogError("unselected is null or yokai is null?? " + unselected);
                return;
            }

            QuestStudentParts nextParts = null;

            // The closure reads nextParts when it runs; nextParts is assigned after Select is
            // called, so the closure sees that value only if Select calls back later.
            selected.Select(this.lineParent, unselected, () => {
                // The highlight moves to nextParts only if no earlier non-empty student is still
                // unselected; otherwise the earlier student keeps the selection order.
                if (nextParts != null && !studentParts.Any(s => !s.IsEmpty && s.Index < nextParts.Index && !s.IsSelected)) {
                    nextParts.ToggleCurrentSelect(true);
                }
                callback.SafeInvoke();
            });

            // First non-empty student still unselected, in list order.
            nextParts = studentParts.FirstOrDefault(s => !s.IsEmpty && !s.IsSelected);

            // Re-selecting for a student who already has a voice entry replaces the stored path,
            // so UnselectYokai stops the most recent voice.
            if (!this.currentPlayingVoice.ContainsKey(studentInfo))
            {
                this.currentPlayingVoice.Add(studentInfo, yokaiInfo.DecideYoketsuVoicePath());
            }
            else
            {
                this.currentPlayingVoice[studentInfo] = yokaiInfo.DecideYoketsuVoicePath();
            }
            SoundManager.PlayVoice(this.currentPlayingVoice[studentInfo], ScreenManager.CurrentScreen.CacheKey);
        }

        /// <summary>
        /// 紐づけたカードを生徒カードから外す
        /// </summary>
        public void UnselectYokai(StudentCardInfo studentInfo)
        {
            QuestStudentParts selected = this[studentInfo];
            if (selected == null)
            {
                MyLogger.LogError("selected is null is null?? ");
                return;
            }

            // After unlinking, the current-selection highlight is recomputed over all students.
            selected.Unselect();

            // Only the first non-empty unselected student is highlighted and later ones are
            // cleared. With [selected, empty, C, D], C gets true and D gets false; selected and
            // empty slots are left alone.
            bool isExists = false;
            foreach (QuestStudentParts student in this.studentParts)
            {
                if (student.IsEmpty || student.IsSelected)
                {
                    continue;
                }

                if (isExists)
                {
                    student.ToggleCurrentSelect(false);
                }
                else
                {
                    student.ToggleCurrentSelect(true);
                    isExists = true;
                }
            }

            // The voice is stopped and forgotten only if one was recorded by SelectYokai.
            if (this.currentPlayingVoice.ContainsKey(studentInfo))
            {
                SoundManager.StopVoice(this.currentPlayingVoice[studentInfo], true);
                this.currentPlayingVoice.Remove(studentInfo);
            }
        }

        public void UpdateCrossPoint(int currentCrossPoint)
        {
            this.headerObj.CrossPointObj.UpdateCrossPoint(currentCrossPoint);
        }

        public void UpdateWave(string text)
        {
            this.headerObj.WaveText.text = text;
        }

        public void UpdateNormalLuckCount(string text)
        {
            this.headerObj.LuckCountObj.UpdateText(text);
        }

        public void UpdateAddtionalLuckCount(string text)
        {
            this.headerObj.AddtionalLuckCountObj.UpdateText(text);
        }
        /// <summary>
        /// 生徒を更新する
        /// Hud生成時に実行
        /// </summary>
        public void UpdateStudents(IEnumerable<StudentCardInfo> students)
        {
            // The first call creates one part per info, with its list position as index, and hides
            // all selected-card views. Later calls reuse the existing parts.
            if (this.studentParts == null)
            {
                this.studentParts = new List<QuestStudentParts>();
                foreach(var info in students)
                {
                    QuestStudentParts parts = QuestStudentParts.Create(this.studentParts.Count, this.studentParent, this.studentLongTapAction, this.skillClickAction, info);
                    this.studentParts.Add(parts);
                }
                // isShow is false, so ShowSelectedCard does not read cardParts, which may still be
                // null at this point.
                ShowSelectedCard(false, null);
                return;
            }

            // Later calls update parts in order, so the sequence must not have more entries than
            // the parts first created.
            int startIndex = 0;
            foreach(var info in students)
            {
                this.studentParts[startIndex].UpdateView(startIndex++, info);
            }
        }

        /// <summary>
        /// cardの次の生成
        /// </summary>
        public void UpdateEjecteds(IEnumerable<YokaiCardInfo> ejecteds, bool firstHide)
        {
            // Each call starts a new list, so the indexers and Show see only the cards from the
            // latest call.
            this.cardParts = new List<QuestEjectedCardParts>();
            QuestEjectedCardParts parts;
            foreach (var info in ejecteds)
            {
                parts = QuestEjectedCardParts.Create(this.cardParent, info, firstHide, this.ejectCardClickAction);
                this.cardParts.Add(parts);
            }
        }

        /// <summary>
        /// Walks the non-empty students in order. When showing, each one takes the next entry of
        /// yokaiInfos, so yokaiInfos needs one entry per non-empty student.
        /// </summary>
        public void ShowSelectedCard(bool isShow, YokaiCardInfo[] yokaiInfos = null)
        {
            int counter = 0;
            foreach (QuestStudentParts studentP in this.studentParts)
            {
                if (studentP.IsEmpty)
                {
                    continue;
                }
                // The card is fetched by list position equal to its Info.Index. With students [S0,
                // empty, S2] and infos with indices [3, 1], S0 shows cardParts[3] and S2 shows
                // cardParts[1].
                QuestEjectedCardParts yokaiP = isShow ? this.cardParts[yokaiInfos[counter++].Index] : null;
                // When hiding, no card is passed and the defaults are a null sprite, rarity 0, not
                // evolved and the Power attack type.
                studentP.ShowSelectedCard(isShow, yokaiP != null ? yokaiP.YokaiSprite : null, yokaiP != null ? yokaiP.Info.Rarity : 0, yokaiP != null ? yokaiP.Info.IsEvolution : false, yokaiP != null ? yokaiP.Info.AttackType : BattleYokaiAttackType.Power);
            }
        }

        public void ClearCardParts()
        {
            this.cardParts = null;
        }

        public void Clear()
        {
            // studentParts must have been filled by UpdateStudents before Clear; each part is
            // unselected before it is cleared.
            for (int i = 0; i < this.studentParts.Count; i++) {
                this.studentParts[i].Unselect();
                this.studentParts[i].Clear();
            }
            // Nulling the list makes the next UpdateStudents create fresh parts.
            this.studentParts = null;

            if(this.cardParts != null)
            {
                for (int i = 0; i < this.cardParts.Count; i++)
                {
                    this.cardParts[i].Clear();
                }
                this.cardParts = null;
            }

            // Header and button widgets are reset because the pooled object can be reused by a
            // later Create.
            this.headerObj.LuckCountObj.ResetView();
            this.headerObj.AddtionalLuckCountObj.ResetView();

            this.buttonObj.ResetView();
            this.menuClickAction = null;
            this.attackClickAction = null;

            // Returns the whole HUD object to the recycle pool rather than destroying it.
            ResourceManager.ReturnRecyclePool(this.gameObject);
        }

        /// <summary>
        /// 戦闘終了後
        /// </summary>
        public void MoveToScreenOutStudents(System.Action callback)
        {
            const float MoveDuration = 0.1f;
            float delay = 2.5f;

            // Moving the student parent to an x equal to the HUD width pushes it off screen to the
            // right.
            float width = (this.transform as RectTransform).rect.width;
            RectTransform rtf = this.studentParent as RectTransform;
            // Added to Go directly, so it runs without the caller playing anything; after a 2.5 s
            // delay the move takes 0.1 s, and callback fires when it completes.
            Go.addTween(rtf.AnchoredMoveTo(new Vector2(width, rtf.anchoredPosition.y), MoveDuration, delay, GoEaseType.Linear, _ => callback.SafeInvoke()));
        }

        public void SetEnableAttackButton(bool isEnable)
        {
            this.buttonObj.SetEnableAttackButton(isEnable);
        }

        public void LockSkillButton()
        {
            foreach (QuestStudentParts part in this.studentParts)
            {
                part.LockSkillButton();
            }
        }

        /// <summary>
        /// Builds the flow back to the normal view. Cards show, the attack and menu buttons slide
        /// in and students leave select mode, all starting at 0; cover and counters reset at once.
        /// cardParts must not be null.
        /// </summary>
        public AbstractGoTween Show()
        {
            // Selected-card views are hidden immediately, before the flow plays.
            ShowSelectedCard(false, null);

            GoTweenCollectionConfig conf = new GoTweenCollectionConfig().setId(1);

            GoTweenFlow flow = new GoTweenFlow(conf);

            for (int i = 0; i < this.cardParts.Count; i++)
            {
                flow.insert(0.0f, this.cardParts[i].Show());
            }
            
            this.buttonObj.SetActiveBackButton(false);
            flow.insert(0.0f, this.buttonObj.ToggleMoveAttackButton(true));
            flow.insert(0.0f, this.headerObj.MenuButton.LocalMoveTo(MenuButtonShowPos, 0.5f, GoEaseType.QuartInOut));

            for (int i = 0; i < this.studentParts.Count; i++)
            {
                this.studentParts[i].Unselect();
                flow.insert(0.0f, this.studentParts[i].ToggleMode(false));
            }

            // Resetting the counters here means a later count-up effect starts from the hidden
            // initial layout.
            this.headerObj.LuckCountObj.ResetView();
            this.headerObj.AddtionalLuckCountObj.ResetView();

            // The dim cover is cleared and deactivated without fading.
            this.blackCoverImager.alpha = 0.0f;
            this.blackCoverImager.gameObject.SetActive(false);

            return flow;
        }

        /// <summary>
        /// Applies the state Show ends in, without tweens: menu snapped to its shown x, back button
        /// hidden, students unselected, counters and cover reset.
        /// </summary>
        public void Refresh()
        {
            ShowSelectedCard(false, null);
            this.buttonObj.SetActiveBackButton(false);
            this.headerObj.MenuButton.localPosition = MenuButtonShowPos;

            for (int i = 0; i < this.studentParts.Count; i++)
            {
                this.studentParts[i].Unselect();
            }
            
            this.headerObj.LuckCountObj.ResetView();
            this.headerObj.AddtionalLuckCountObj.ResetView();

            this.blackCoverImager.alpha = 0.0f;
            this.blackCoverImager.gameObject.SetActive(false);
        }

        //----アニメーション----

        public AbstractGoTween MoveAttackSelectMode(System.Action callback)
        {
            // Enters attack-select mode. When the flow completes, the first non-empty unselected
            // student is highlighted, later non-empty students get ToggleSelectedColor(false), and
            // earlier ones are left as they are.
            GoTweenCollectionConfig conf = new GoTweenCollectionConfig()
                .setId(1)
                .onComplete((tw) => {
                    bool isCurrentSelect = false;
                    this.studentParts.ForEach((s) => {
                        if (s.IsEmpty) {
                            return;
                        }
                        if (isCurrentSelect) {
                            s.ToggleSelectedColor(false);
                        }else if(!isCurrentSelect && !s.IsSelected)
                        {
                            isCurrentSelect = true;
                            s.ToggleCurrentSelect(isCurrentSelect);
                        }
                    });
                    callback.SafeInvoke();
                });
            GoTweenFlow flow = new GoTweenFlow(conf);

            // The back button appears at once, while the attack button slides out in the flow.
            this.buttonObj.SetActiveBackButton(true);
            flow.insert(0.0f, this.buttonObj.ToggleMoveAttackButton(false));

            for (int i = 0; i < this.studentParts.Count; i++)
            {
                this.studentParts[i].Unselect();
                flow.insert(0.0f, this.studentParts[i].ToggleMode(true));
            }

            for(int i = 0; i < this.cardParts.Count; i++)
            {
                flow.insert(0.0f, this.cardParts[i].ToggleMode(true));
            }

            // The sound plays when the flow is built, not when the caller plays it.
            SoundManager.PlaySe(ViewConst.GetAssetBundlePath("quest_sound", "se_quest_002"), ScreenManager.CurrentScreen.CacheKey, false);

            return flow;
        }

        /// <summary>
        /// Reverses attack-select mode: the attack button slides back, students and cards leave
        /// select mode, and every student has its selected colour restored and its active tween
        /// switched off.
        /// </summary>
        public AbstractGoTween BackAttackMode()
        {
            GoTweenCollectionConfig conf = new GoTweenCollectionConfig().setId(1);
            GoTweenFlow flow = new GoTweenFlow(conf);

            //ボタン
            this.buttonObj.SetActiveBackButton(false);
            flow.insert(0.0f, this.buttonObj.ToggleMoveAttackButton(true));

            //カード以外不透明化
            for (int i = 0; i < this.studentParts.Count; i++)
            {
                this.studentParts[i].Unselect();
                flow.insert(0.0f, this.studentParts[i].ToggleMode(false));
            }
            for (int i = 0; i < this.cardParts.Count; i++)
            {
                flow.insert(0.0f, this.cardParts[i].ToggleMode(false));
            }

            this.studentParts.ForEach((s) => {
                s.ToggleSelectedColor(true);
                s.ToggleActiveTween(false);
            });
            return flow;
        }

        /// <summary>
        /// Enters the attack view: hides crossing markers, slides the menu to x = 421, puts
        /// students in normal mode, hides the cards and fades the dim cover to 0.5 alpha over 0.5
        /// s; endCallback runs on completion.
        /// </summary>
        public AbstractGoTween MoveAttackMode(System.Action endCallback)
        {
            GoTweenCollectionConfig conf = new GoTweenCollectionConfig()
                .setId(1)
                .onComplete((tw) =>
                {
                    endCallback.SafeInvoke();
                });
            GoTweenFlow flow = new GoTweenFlow(conf);

            this.headerObj.CrossPointObj.HideCrossPointOnLine();

            //ボタン
            this.buttonObj.SetActiveBackButton(false);

            //ヘッダー
            flow.insert(0.0f, this.headerObj.MenuButton.LocalMoveTo(MenuButtonHidePos, 0.5f, GoEaseType.QuartInOut));

            //カード達
            for (int i = 0; i < this.studentParts.Count; i++)
            {
                this.studentParts[i].Unselect();
                flow.insert(0.0f, this.studentParts[i].ToggleMode(false));
            }
            for (int i = 0; i < this.cardParts.Count; i++)
            {
                flow.insert(0.0f, this.cardParts[i].Hide());
            }

            //背景
            this.blackCoverImager.gameObject.SetActive(true);
            // The cover is activated before the fade so the fade is visible from its first frame.
            flow.insert(0.0f, this.blackCoverImager.FadeTo(0.5f, 0.5f, GoEaseType.Linear));
            return flow;
        }

        /// <summary>
        /// Leaves the attack view: students return to normal mode and the cover fades to 0 over 0.5
        /// s. The cover is deactivated only when that fade finishes, and endCallback runs when the
        /// flow completes.
        /// </summary>
        public AbstractGoTween MoveAfterAttackMode(System.Action endCallback)
        {
            GoTweenCollectionConfig conf = new GoTweenCollectionConfig()
                .setId(1)
                .onComplete((tw) =>
                {
                    endCallback.SafeInvoke();
                });
            GoTweenFlow flow = new GoTweenFlow(conf);

            //ボタン
            this.buttonObj.SetActiveBackButton(false);

            //生徒
            for (int i = 0; i < this.studentParts.Count; i++)
            {
                this.studentParts[i].Unselect();
                flow.insert(0.0f, this.studentParts[i].ToggleMode(false));
            }

            this.headerObj.CrossPointObj.HideCrossPointOnLine();

            //背景
            flow.insert(0.0f, this.blackCoverImager.FadeTo(0.0f, 0.5f, GoEaseType.Linear, tw =>
            {
                this.blackCoverImager.gameObject.SetActive(false);
            }));

            return flow;
        }

        public AbstractGoTween AddCrossPoint(int addCrossPoint, System.Action endCallback)
        {
            return this.headerObj.CrossPointObj.AddCrossPoint(addCrossPoint, endCallback);
        }

        /// <summary>
        /// Pairs fromStudents[i] with toStudents[i] and adds one crossing marker per pair.
        /// toStudents needs at least as many entries, and both students in each pair must be found
        /// by the indexer.
        /// </summary>
        public AbstractGoTween AddCrossPointOnLine(IList<StudentCardInfo> fromStudents, IList<StudentCardInfo> toStudents, System.Action endCallback)
        {
            // An empty list returns null, and endCallback is never invoked.
            if(fromStudents.Count == 0)
            {
                return null;
            }

            GoTweenCollectionConfig conf = new GoTweenCollectionConfig()
                                        .setId(1)
                                        .onComplete((tw) => endCallback.SafeInvoke());

            GoTweenFlow flow = new GoTweenFlow(conf);

            QuestLineParts fromParts = null;
            QuestLineParts toParts = null;
            for (int i = 0; i < fromStudents.Count; i++)
            {
                fromParts = this[fromStudents[i]].LineParts;
                toParts = this[toStudents[i]].LineParts;
                // The pair index sets the marker's stagger and selects its on-line icon, twinkle
                // group and ring.
                this.headerObj.CrossPointObj.AddCrossPointOnLineTween(flow, i, fromParts, toParts);
            }

            // A do-nothing 0.35 s tween after the last stagger keeps the flow running until the
            // last marker settles. With 3 pairs it starts at 0.51 s and the flow ends at 0.86 s.
            flow.insert(fromStudents.Count * 0.17f, new GoTween(this, 0.35f, new GoTweenConfig()));

            return flow;
        }

        /// <summary>
        /// One rising icon per added luck point, so the amount must not exceed that counter's
        /// effectIcons length.
        /// </summary>
        public AbstractGoTween AddNormalLuckCount(string text, int addNormalLuckAmount, float delay, System.Action callback)
        {
            return this.headerObj.LuckCountObj.AddCountUpEffect(text, addNormalLuckAmount, delay, callback);
        }

        public AbstractGoTween AddAdditionalLuckCount(string text, float delay, System.Action callback)
        {
            // The additional counter always animates exactly one icon.
            return this.headerObj.AddtionalLuckCountObj.AddCountUpEffect(text, 1, delay, callback);
        }

        /// <summary>
        /// Plays the Dead animation for each slot whose replaceCards entry is non-null. Entries
        /// beyond the student count are ignored; if all are null the flow is empty and completes
        /// with no child tweens.
        /// </summary>
        public AbstractGoTween ReplaceStudents(IList<StudentCardInfo> replaceCards, System.Action callback)
        {
            GoTweenCollectionConfig conf = new GoTweenCollectionConfig()
                                        .setId(1)
                                        .onComplete((tw) => callback.SafeInvoke());
            GoTweenFlow flow = new GoTweenFlow(conf);

            int counter = 0;
            int livingCount = 0;
            for (; counter < replaceCards.Count; counter++)
            {
                if (counter < this.studentParts.Count && replaceCards[counter] != null)
                {
                    // The stagger counts only animated slots, not slot positions. With [null, A,
                    // null, B], slot 1 starts at 0.0 s and slot 3 at 0.2 s.
                    var delay = 0.2f * livingCount++;
                    flow.insert(delay, this.studentParts[counter].Dead(replaceCards[counter], null));
                }
            }

            return flow;
        }
    }
}
