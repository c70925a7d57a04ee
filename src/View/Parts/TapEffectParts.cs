/*
 * Plays tap particle effects at touch points, using a fixed pool of two default effects plus at
 * most one extra effect added by path. Update must be called every frame: it refreshes a static
 * touch snapshot and stops any playing effects when nothing is pressed. Otherwise it matches each
 * touch to an effect by finger id, moving effects that already follow a finger and starting free
 * ones for new fingers. Effects that no touch claimed that frame are stopped and parked off
 * screen. Destroy returns every effect object to the recycle pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Product.DM;
using Product.UI.Component;
using UnityEngine;

namespace Product.View.Parts
{
    public class TapEffectParts
    {
        private class TapEffect
        {
            /// <summary>
            /// Converts touch positions in screen pixels to anchored positions on the effect
            /// canvas.
            /// </summary>
            private readonly float pixelFactor;
            private RectTransform transform;

            private ParticleSystem[] tapEffects;
            private ParticleSystem longTapEffect;

            private const string SingleTapObjectName = "SingleTap";
            private const string LongTapObjectName = "LongTap";

            public TapEffect(Transform parent, float pixelFactor) : this("anim_tap_effect|TapEffect", parent, pixelFactor,
                ResourceCacheKey.Common)
            {
            }

            public TapEffect(string effectPath, Transform parent, float pixelFactor, ResourceCacheKey cacheKey)
            {
                EffectPath = effectPath;
                this.pixelFactor = pixelFactor;

                FingerId = IgnoreFingerId;
                transform = ResourceManager.GetSync<GameObject>(effectPath, cacheKey).transform as RectTransform;
                transform.SetParent(parent, true);
                transform.localScale = Vector3.one;
                transform.localRotation = Quaternion.identity;
                // SetParent keeps world values, so scale, rotation and position are reset
                // afterwards to be relative to the effect root.
                transform.localPosition = new Vector3(0, 0, -100);
                // Only direct children are searched. The child named for single taps supplies
                // every particle system beneath it, the child named for long taps supplies its own
                // particle system, and other names are ignored.
                foreach (Transform t in transform)
                {
                    switch (t.name)
                    {
                        case SingleTapObjectName:
                            tapEffects = t.GetComponentsInChildren<ParticleSystem>();
                            break;
                        case LongTapObjectName:
                            longTapEffect = t.GetComponent<ParticleSystem>();
                            break;
                    }
                }

                // An empty array keeps IsPlaying, Play and Stop working when the prefab has no
                // single-tap child; the long-tap effect may stay null and is checked at each use.
                if (tapEffects == null)
                {
                    tapEffects = new ParticleSystem[0];
                }
            }

            public string EffectPath { get; private set; }

            public int FingerId { get; private set; }

            public bool IsPlaying => tapEffects.Any(e => e.isPlaying);

            /// <summary>
            /// True only when neither the tap particles nor the long-tap particle is still playing;
            /// it is used to wait for a full fade before reuse or destruction.
            /// </summary>
            public bool IsAllEffectStop => !IsPlaying && (longTapEffect == null || !longTapEffect.isPlaying);

            /// <summary>
            /// Set true for every effect at the start of each matching pass and cleared by
            /// UpdatePosition, so at the end of a pass it marks the effects that no touch claimed.
            /// </summary>
            public bool IsTouchEnd { get; set; }

            public void Play(TouchObserver.TouchInfo info)
            {
                // Stopping and clearing first restarts the burst from nothing, so a reused effect
                // does not carry particles from its previous spot.
                tapEffects.ForEach(e => e.Stop());
                tapEffects.ForEach(e => e.Clear());
                UpdatePosition(info.Position);
                FingerId = info.FingerId;
                tapEffects.ForEach(e => e.Play());
                if (longTapEffect != null)
                {
                    longTapEffect.Play();
                }
            }

            public void UpdatePosition(Vector2 position)
            {
                // For example, with a factor of 1.5, a touch at (100, 200) anchors the effect at
                // (150, 300).
                transform.anchoredPosition = position * pixelFactor;
                IsTouchEnd = false;
            }

            public void Stop()
            {
                tapEffects.ForEach(e => e.Stop());
                if (longTapEffect != null)
                {
                    longTapEffect.Stop();
                }
                // Releasing the finger id and moving off screen lets the next pass treat this
                // effect as free.
                FingerId = IgnoreFingerId;
                transform.anchoredPosition = CameraOutPosition;
            }

            public void DestroyEffect()
            {
                ResourceManager.ReturnRecyclePool(transform.gameObject);
                transform = null;
                tapEffects = null;
                longTapEffect = null;
            }
        }

        /// <summary>
        /// Holds a snapshot of up to two touches from Input in a static array that is reused across
        /// frames.
        /// </summary>
        private static class TouchObserver
        {
            public struct TouchInfo
            {
                public int FingerId;
                public Vector2 Position;

                public TouchInfo(int fingerId, Vector3 position)
                {
                    FingerId = fingerId;
                    Position = new Vector2(position.x, position.y);
                }
            }

            public static bool IsPressDown { get; private set; }

            public static TouchInfo[] Touches { get; private set; }

            public static void UpdateTouch()
            {
                IsPressDown = Input.touchCount > 0;

                if (Touches == null)
                {
                    Touches = new TouchInfo[MaxEffectCount];
                    for (int i = 0; i < MaxEffectCount; i++)
                    {
                        Touches[i] = new TouchInfo(IgnoreFingerId, Vector2.zero);
                    }
                }
                
                if (!IsPressDown)
                {
                    for (int i = 0; i < MaxEffectCount; i++)
                    {
                        Touches[i].FingerId = IgnoreFingerId;
                    }
                    return;
                }

                int touchCount = Input.touchCount;
                // Touches beyond the first two are ignored. Because Touches returns the array
                // itself, the element writes change the stored snapshot.
                for (int i = 0; i < MaxEffectCount; i++)
                {
                    if (i < touchCount)
                    {
                        var touch = Input.GetTouch(i);
                        Touches[i].FingerId = touch.fingerId;
                        Touches[i].Position = touch.position;
                    }
                    else
                    {
                        Touches[i].FingerId = IgnoreFingerId;
                    }
                }
            }
        }

        private const int MaxEffectCount = 2;
        private const int IgnoreFingerId = -1;
        private static readonly Vector2 CameraOutPosition = new Vector2(-1000, -1000);

        private readonly float scaleFactor;

        private readonly List<TapEffect> effects;
        private readonly List<TapEffect> addedEffects;
        private int currentEmitIndex;

        public TapEffectParts()
        {
            effects = new List<TapEffect>(MaxEffectCount);
            addedEffects = new List<TapEffect>(1);

            RectTransform parent = ScreenManager.GetParent(ScreenRoot.Effect);

            // The larger of the two reference-to-screen ratios is used; for ratios of 0.5 and 0.6,
            // the factor is 0.6.
            float scaleX = ViewConst.ReferenceResolution.y / UnityEngine.Screen.height;
            float scaleY = ViewConst.ReferenceResolution.x / UnityEngine.Screen.width;
            scaleFactor = scaleX > scaleY ? scaleX : scaleY;
            for (int i = 0; i < MaxEffectCount; i++)
            {
                effects.Add(new TapEffect(parent, scaleFactor));
            }

            // Starts at -1 so that the first forced reuse in UpdateEffect picks effect 0.
            currentEmitIndex = IgnoreFingerId;
        }

        public void Update()
        {
            TouchObserver.UpdateTouch();
            if (!TouchObserver.IsPressDown)
            {
                effects.Where(e => !e.IsAllEffectStop).ForEach(e => e.Stop());
                addedEffects.Where(e => !e.IsAllEffectStop).ForEach(e => e.Stop());
                return;
            }

            // 入力のあったタッチ情報を取得
            var touches = TouchObserver.Touches.Where(t => t.FingerId != IgnoreFingerId).ToList();
            // Default effects are matched before added ones, both from the same touch list, which
            // UpdateEffect reorders in place.
            UpdateEffect(effects, touches);
            UpdateEffect(addedEffects, touches, true);
        }

        public void Destroy()
        {
            effects.ForEach(e => e.DestroyEffect());
            effects.Clear();
            DestroyAddedEffect();
        }

        public void AddEffect(string effectPath, ResourceCacheKey cacheKey)
        {
            // Only one added effect exists at a time. Asking for the same path does nothing, and a
            // different path replaces the old effect: a coroutine stops it, waits for it to finish
            // and then destroys it, while the new effect is created at once.
            if (addedEffects.Count > 0)
            {
                if (addedEffects[0].EffectPath == effectPath)
                {
                    return;
                }
                // 別のエフェクトであれば、エフェクトを止めて削除する
                Game.Instance.StartCoroutine(WaitStoppingAddedEffect(addedEffects[0]));
            }
            addedEffects.Clear();
            addedEffects.Add(new TapEffect(effectPath, ScreenManager.GetParent(ScreenRoot.Effect), scaleFactor, cacheKey));
        }

        public void DestroyAddedEffect()
        {
            addedEffects.ForEach(e => e.DestroyEffect());
            addedEffects.Clear();
        }

        private void UpdateEffect(List<TapEffect> effectList, List<TouchObserver.TouchInfo> touches, bool isAddedEffect = false)
        {
            if (effectList.Count == 0)
            {
                return;
            }
            
            // タッチ情報のソートを行う。
            effectList.ForEach(e => e.IsTouchEnd = true);
            // Touches whose finger already has an effect are sorted first, so they clear their
            // effect's IsTouchEnd before new touches look for a free effect; otherwise a new
            // finger could take an effect that is still following another finger.
            touches.Sort((a, b) => {
                int rankA = effectList.Any(e => e.FingerId == a.FingerId) ? 1 : 0;
                int rankB = effectList.Any(e => e.FingerId == b.FingerId) ? 1 : 0;
                return rankB - rankA;});

            touches.ForEach(touch =>
            {
                TapEffect effect = effectList.FirstOrDefault(e => e.FingerId == touch.FingerId);
                if (effect != null)
                {
                    // すでに同じIDでエフェクトを出していた場合は、位置を更新する。
                    effect.UpdatePosition(touch.Position);
                    return;
                }

                // 画面エフェクトは停止済みのエフェクトを優先して利用する
                effect = effectList.FirstOrDefault(e => e.IsTouchEnd);
                // 追加エフェクトは全エフェクトが停止している場合のみ利用
                if (effect == null)
                {
                    if (isAddedEffect)
                    {
                        // With a single added effect, a second finger gets none while that effect
                        // is still playing or fading.
                        effect = effectList.FirstOrDefault(e => e.IsAllEffectStop);
                    }
                    else
                    {
                        // Reached only when every effect is already claimed this frame; on first
                        // use the index moves from -1 to 0.
                        currentEmitIndex = currentEmitIndex == MaxEffectCount ? 0 : ++currentEmitIndex;
                        effect = effectList[currentEmitIndex];
                    }
                }

                if (effect != null)
                {
                    // 現在使用中のエフェクトがある場合は停止する
                    effect.Stop();
                    effect.Play(touch);
                }
            });

            // 画面エフェクトは停止済みのエフェクトを優先して使用するのと、追加エフェクトはタッチ中に存在している場合のみ停止する。
            effectList.Where(e => e.IsTouchEnd).ForEach(e => e.Stop());
        }

        /// <summary>
        /// Lets a replaced added effect finish before its object goes back to the pool. It is no
        /// longer in addedEffects, so Update does not touch it meanwhile.
        /// </summary>
        private IEnumerator WaitStoppingAddedEffect(TapEffect effect)
        {
            effect.Stop();
            while (!effect.IsAllEffectStop)
            {
                yield return null;
            }
            effect.DestroyEffect();
        }
    }
}
