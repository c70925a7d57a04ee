/*
 * Drives one character portrait in the story view. It loads the character prefab, shows a pose
 * through a pooled CharacterPoseParts child, and turns each story character command into a tween
 * (GoTween, GoTweenChain or GoTweenFlow) that the caller runs. CreateNextCommand picks one private
 * builder by the command's exact type. Builders that bring the character on screen call
 * SetCharacterPose first, which sets Info; the others read Info to learn where the character
 * stands now. A screen slot is a Positions entry plus the SizePositions entry for the current
 * size. The fade-out, slide-out, slide-fade-out and Yoketsu slide-in builders call Clear when
 * their tween completes, which pools the pose and sets Info back to null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Product.View.Parts
{
    public class StoryCharacterParts : MonoBehaviour, Model.IStoryCommandParts, Model.IStoryShakeParts
    {
        /// <summary>
        /// Alpha of the whole portrait. Create sets it to 0, and the fade and slide builders raise
        /// it to show the character.
        /// </summary>
        [SerializeField]
        private CanvasGroup canvasGroup;
        /// <summary>
        /// Image for the aura layer. Its texture stays null until SetAura runs, and
        /// ChangeCharacterPose uses that null check to decide whether an aura is showing.
        /// </summary>
        [SerializeField]
        private UnityEngine.UI.RawImage auraImage;
        /// <summary>
        /// Filled lazily by CachedRectTransform. ResetPosition reads this field directly instead of
        /// the property.
        /// </summary>
        private RectTransform cachedRectTransform;
        /// <summary>
        /// Pose child taken from CharacterPoseParts.Create. Its ColorGroup is the target of most
        /// tweens here, so builders other than the show-type ones need it to be non-null.
        /// </summary>
        private CharacterPoseParts poseParts;
        /// <summary>
        /// True while auraImage holds the aura material loaded by SetAura. SetAura uses it to load
        /// the material once, and ReleaseAura uses it to undo the assignment.
        /// </summary>
        private bool isChangedMaterial = false;
        /// <summary>
        /// The show command that placed this character. ChangeProperties and
        /// ChangePositionProperties update it in place, and Clear sets it to null.
        /// </summary>
        public Model.StoryCharacterShowCommand Info { get; private set; }

        public RectTransform CachedRectTransform
        {
            // Caches the cast on first access. The cast yields null if the object has no
            // RectTransform.
            get { return cachedRectTransform ?? (cachedRectTransform = transform as RectTransform); }
        }

        private static readonly string MaterialColorName = "_Color";

        /// <summary>
        /// Applied as the pose EffectColor when the character is the active speaker and when a pose
        /// is first shown.
        /// </summary>
        private static readonly Color WhiteColor = new Color(1f, 1f, 1f, 1f);
        private static readonly Color BlackColor = new Color(0f, 0f, 0f, 1f);
        /// <summary>
        /// White with zero alpha. Lerping from this to BlackColor fades in only the alpha, without
        /// passing through a grey colour.
        /// </summary>
        private static readonly Color ClearColor = new Color(1f, 1f, 1f, 0f);
        /// <summary>
        /// Grey tint for a character who is not speaking. ActiveView and UnactiveView switch
        /// EffectColor between this and WhiteColor.
        /// </summary>
        private static readonly Color DisactiveColor = new Color(0.75f, 0.75f, 0.75f, 1f);

        /// <summary>
        /// End colours of the additive material tint used by the Yoketsu slide tweens. The slide-in
        /// lerps from Start to End, and the slide-out lerps from End to Start.
        /// </summary>
        private static readonly Color YoketsuStartColor = new Color(0/255f, 0/255f, 0/255f, 255/255f);
        private static readonly Color YoketsuEndColor = new Color(50/255f, 126/255f, 141/255f, 255/255f);

        /// <summary>
        /// Local scale for each character size. Only x and y grow, so z stays 1.
        /// </summary>
        private static readonly IDictionary<Model.StoryCharacterSize, Vector3> Sizes = new Dictionary<Model.StoryCharacterSize, Vector3>()
        {
            { Model.StoryCharacterSize.Normal, new Vector3(1f, 1f, 1f) },
            { Model.StoryCharacterSize.Medium, new Vector3(1.3f, 1.3f, 1f) },
            { Model.StoryCharacterSize.Large, new Vector3(1.6f, 1.6f, 1f) }
        };

        /// <summary>
        /// Downward shift added to the slot position for each size, so a scaled-up character is
        /// moved down. For example, Medium at Left gives (-160, 0) + (0, -500) = (-160, -500).
        /// </summary>
        private static readonly IDictionary<Model.StoryCharacterSize, Vector2> SizePositions = new Dictionary<Model.StoryCharacterSize, Vector2>()
        {
            { Model.StoryCharacterSize.Normal, new Vector2(  0f,    0f) },
            { Model.StoryCharacterSize.Medium, new Vector2(  0f, -500f) },
            { Model.StoryCharacterSize.Large, new Vector2(   0f, -966f) } 
        };

        /// <summary>
        /// Horizontal anchored x for each slot. The Out entries at ±640 and the HalfOut entries at
        /// ±320 are used as start or end points for slides.
        /// </summary>
        private static readonly IDictionary<Model.StoryCharacterPosition, Vector2> Positions = new Dictionary<Model.StoryCharacterPosition, Vector2>
        {
            { Model.StoryCharacterPosition.LeftOut,      new Vector2(-640f,    0f) },
            { Model.StoryCharacterPosition.LeftHalfOut,  new Vector2(-320f,    0f) },
            { Model.StoryCharacterPosition.Left,         new Vector2(-160f,    0f) },
            { Model.StoryCharacterPosition.Center,       new Vector2(   0f,    0f) },
            { Model.StoryCharacterPosition.Right,        new Vector2( 160f,    0f) },
            { Model.StoryCharacterPosition.RightHalfOut, new Vector2( 320f,    0f) },
            { Model.StoryCharacterPosition.RightOut,     new Vector2( 640f,    0f) }
        };

        /// <summary>
        /// Builds a hidden, transparent instance. gameObject stays inactive until SetCharacterPose
        /// shows a pose, and IsClear is false until Clear runs.
        /// </summary>
        public static StoryCharacterParts Create(Transform parent)
        {
            var go = ResourceManager.GetSync<GameObject>("Parts/Story/CharacterParts", ScreenManager.CurrentScreen.CacheKey);
            go.transform.SetParent(parent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            // As the last sibling, the new character is drawn above the existing ones.
            go.transform.SetAsLastSibling();
            go.SetActive(false);
            var my = go.GetComponent<StoryCharacterParts>();
            my.canvasGroup.alpha = 0f;
            my.auraImage.color = ClearColor;
            my.IsClear = false;
            return my;
        }

        /// <summary>
        /// True after Clear, and false once Create or CreateNextCommand runs. Callers can use it to
        /// tell whether this slot is free.
        /// </summary>
        public bool IsClear { get; private set; }

        public void ResetPosition()
        {
            // Snaps back to the slot stored in Info, for example after a shake or jump tween moved
            // the transform. Info must be non-null here.
            cachedRectTransform.anchoredPosition = Positions[Info.PositionType] + SizePositions[Info.SizeType];
        }

        public AbstractGoTween ActiveView(Action callback)
        {
            // Moving to the last sibling draws the speaker above the other characters before its
            // tint brightens back to WhiteColor.
            transform.SetAsLastSibling();
            return UIAnimationExtentions.EffectColorTo(poseParts.ColorGroup, WhiteColor, ViewConst.StoryAnimParam.CharaSwitchDuration, 0f, GoEaseType.QuadOut, (tw) =>
            {
                callback.SafeInvoke();
            });
        }

        public AbstractGoTween UnactiveView(Action callback)
        {
            // Dims the pose to DisactiveColor over the same duration and easing that ActiveView
            // uses, so switching speakers looks symmetric.
            return UIAnimationExtentions.EffectColorTo(poseParts.ColorGroup, DisactiveColor, ViewConst.StoryAnimParam.CharaSwitchDuration, 0f, GoEaseType.QuadOut, (tw) =>
            {
                callback.SafeInvoke();
            });
        }

        public void Clear()
        {
            if (poseParts != null)
            {
                // The pose's material goes back to null before the pose is pooled, so a reused
                // pose does not keep the additive material from a Yoketsu tween.
                ReleaseMaterialPose();
                poseParts.Clear();
                ResourceManager.ReturnRecyclePool(poseParts.gameObject);
                poseParts = null;
            }
            // Aura and alpha are reset even when no pose exists, so Clear can run twice without
            // error.
            ReleaseAura();
            canvasGroup.alpha = 0f;
            IsClear = true;
            Info = null;
        }

        public void Dispose()
        {
            // Clear must run first so the pose child is pooled separately from this object.
            Clear();
            ResourceManager.ReturnRecyclePool(gameObject);
        }

        public AbstractGoTween CreateNextCommand(Model.IStoryCommand command, bool isInSkip, Action callback)
        {
            // IsClear goes false for every command, including exit commands. The exit builders set
            // it back to true through Clear when their tween completes.
            IsClear = false;
            // Dispatch compares the exact runtime type, so a subclass of a listed command matches
            // no branch. Any type that is not listed returns a null tween.
            var type = command.GetType();
            AbstractGoTween tween = null;
            if (type == typeof(Model.StoryCharacterFadeInCommand))
            {
                tween = GetFadeInTween(command as Model.StoryCharacterFadeInCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterFadeOutCommand))
            {
                tween = GetFadeOutTween(command as Model.StoryCharacterFadeOutCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterSlideInCommand))
            {
                tween = GetSlideInTween(command as Model.StoryCharacterSlideInCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterSlideOutCommand))
            {
                tween = GetSlideOutTween(command as Model.StoryCharacterSlideOutCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterSlideCommand))
            {
                tween = GetSlideTween(command as Model.StoryCharacterSlideCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterSlideFadeInCommand))
            {
                tween = GetSlideFadeInTween(command as Model.StoryCharacterSlideFadeInCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterSlideFadeOutCommand))
            {
                tween = GetSlideFadeOutTween(command as Model.StoryCharacterSlideFadeOutCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterYoketsuSlideInCommand))
            {
                tween = GetYoketsuSlideInTween(command as Model.StoryCharacterYoketsuSlideInCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterYoketsuSlideOutCommand))
            {
                tween = GetYoketsuSlideOutTween(command as Model.StoryCharacterYoketsuSlideOutCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterSearchCommand))
            {
                tween = GetSearchTween(command as Model.StoryCharacterSearchCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterJumpCommand))
            {
                tween = GetJumpTween(command as Model.StoryCharacterJumpCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterYoketsuInCommand))
            {
                tween = GetYoketsuInTween(command as Model.StoryCharacterYoketsuInCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterYoketsuOutCommand))
            {
                tween = GetYoketsuOutTween(command as Model.StoryCharacterYoketsuOutCommand, callback);
            }
            else if (type == typeof(Model.StoryCharacterChangePoseCommand))
            {
                tween = GetChangePoseTween(command as Model.StoryCharacterChangePoseCommand, callback);
            }

            return tween;
        }

        public AbstractGoTween Shake(Model.StoryScreenShakeCommand command)
        {
            // Shakes the position with ViewConst.StoryAnimParam.ShakeMagnitude for command.Time
            // seconds with linear easing. The tween is returned for the caller to run.
            return 
                transform.Shake(ViewConst.StoryAnimParam.ShakeMagnitude, GoShakeType.Position, 1, true, command.Time, GoEaseType.Linear);
        }

        public void StopShake()
        {
        }

        /// <summary>
        /// Creates the pose child if needed. It re-shows the pose and resets tint, aura offset and
        /// activity only when the command differs from Info by Equals. Scale and slot position are
        /// set every time.
        /// </summary>
        private void SetCharacterPose(Model.StoryCharacterShowCommand command)
        {
            if (poseParts == null)
            {
                poseParts = CharacterPoseParts.Create(CachedRectTransform, ScreenManager.CurrentScreen.CacheKey, Vector3.zero);
            }
            if (Info == null || !Info.Equals(command))
            {
                poseParts.Show(command.PoseInfo);

                // The aura is aligned with the pose's offset so the two layers stay aligned.
                auraImage.rectTransform.anchoredPosition = command.PoseInfo.PoseOffset;
                poseParts.ColorGroup.EffectColor = WhiteColor;
                gameObject.SetActive(true);
                // Info holds a reference to the command itself, so later ChangePositionProperties
                // calls change that command object.
                Info = command;
            }
            CachedRectTransform.localScale = Sizes[command.SizeType];
            // Places the character at its start slot. For example, Large at Right gives (160, 0) +
            // (0, -966) = (160, -966).
            CachedRectTransform.anchoredPosition = Positions[command.PositionType] + SizePositions[command.SizeType];
        }

        /// <summary>
        /// Swaps the pose in place. The current tint is saved before Clear and restored after Show,
        /// so a dimmed speaker stays dimmed.
        /// </summary>
        private void ChangeCharacterPose(Model.StoryCharacterChangePoseCommand command)
        {
            var color = poseParts.ColorGroup.EffectColor;
            poseParts.Clear();
            poseParts.Show(command.PoseInfo);
            auraImage.rectTransform.anchoredPosition = command.PoseInfo.PoseOffset;
            poseParts.ColorGroup.EffectColor = color;

            // Info takes the new properties before scale and position are read back from it, so a
            // size change in the command shows up at once.
            Info.ChangeProperties(command);

            CachedRectTransform.localScale = Sizes[Info.SizeType];
            CachedRectTransform.anchoredPosition = Positions[Info.PositionType] + SizePositions[Info.SizeType];
            // The aura is reloaded for the new pose only if one was already showing. It is set to
            // BlackColor right away because SetAura leaves it transparent.
            if (auraImage.texture != null)
            {
                SetAura(command.AuraAssetPath);
                auraImage.color = BlackColor;
            }
        }

        private void SetAura(string assetPath)
        {
            // The shared aura material is loaded only on the first SetAura after a ReleaseAura.
            // Later calls only swap the texture.
            if (!isChangedMaterial)
            {
                auraImage.material = ResourceManager.GetSync<Material>("mat_story|UI_StoryAura", ScreenManager.CurrentScreen.CacheKey);
                isChangedMaterial = true;
            }
            auraImage.texture = ResourceManager.GetSync<Texture2D>(assetPath, ScreenManager.CurrentScreen.CacheKey);
            // SetNativeSize gives the image the texture's own pixel size. The color is then made
            // transparent, so the aura stays hidden until the Yoketsu-in tween fades it to black.
            auraImage.SetNativeSize();
            auraImage.color = ClearColor;
        }

        private void ReleaseAura()
        {
            auraImage.texture = null;
            // The color is reset only when the aura material was applied. The texture and the flag
            // are cleared in every case.
            if (isChangedMaterial)
            {
                auraImage.material = null;
                auraImage.color = ClearColor;
            }
            isChangedMaterial = false;
        }

        /// <summary>
        /// Loads the additive material, puts it on the pose, and starts it at YoketsuStartColor.
        /// The caller's tweens keep the returned instance and animate its _Color.
        /// </summary>
        private Material SetMaterialPose()
        {
            var material = ResourceManager.GetSync<Material>("mat_story|UI_Addtive", ScreenManager.CurrentScreen.CacheKey);
            poseParts.SetMaterial(material);

            material.SetColor(MaterialColorName, YoketsuStartColor);

            return material;
        }

        private void ReleaseMaterialPose()
        {
            poseParts.SetMaterial(null);
        }

        /// <summary>
        /// Shows the pose at its slot, then fades canvasGroup alpha from 0 to 1 over
        /// CharaFadeAnimDuration.
        /// </summary>
        private AbstractGoTween GetFadeInTween(Model.StoryCharacterFadeInCommand command, Action callback)
        {
            SetCharacterPose(command);

            // func maps elapsed time to an eased 0 to 1 value, given start 0, change 1 and the
            // total duration.
            var func = GoTweenUtils.easeFunctionForType(GoEaseType.QuadOut);

            var conf = new GoTweenConfig()
                .setId(1)
                .onBegin(tw =>
                {
                    canvasGroup.alpha = 0f;
                })
                .onUpdate(tw =>
                {
                    // The GoTween animates no properties. It serves only as a timer, and alpha is
                    // driven here. With QuadOut, halfway through the duration gives an eased value
                    // of 0.75, so alpha is 0.75.
                    canvasGroup.alpha = Mathf.Lerp(0f, 1f, func(tw.totalElapsedTime, 0f, 1f, tw.totalDuration));
                })
                .onComplete(tw =>
                {
                    callback.SafeInvoke();
                });

            // Duration is CharaFadeAnimDuration, with the ColorGroup as a nominal target. The
            // callback runs on completion.
            return new GoTween(poseParts.ColorGroup, ViewConst.StoryAnimParam.CharaFadeAnimDuration, conf);
        }

        /// <summary>
        /// Fades alpha from 1 to 0 and then runs Clear, which frees the slot. The pose must still
        /// exist because the tween targets its ColorGroup.
        /// </summary>
        private AbstractGoTween GetFadeOutTween(Model.StoryCharacterFadeOutCommand command, Action callback)
        {
            var func = GoTweenUtils.easeFunctionForType(GoEaseType.QuadOut);

            var conf = new GoTweenConfig()
                .setId(1)
                .onBegin(tw =>
                {
                    canvasGroup.alpha = 1f;
                })
                .onUpdate(tw =>
                {
                    canvasGroup.alpha = Mathf.Lerp(1f, 0f, func(tw.totalElapsedTime, 0f, 1f, tw.totalDuration));
                })
                .onComplete(tw =>
                {
                    // Clear comes before the callback, so the callback already sees IsClear true
                    // and Info null.
                    Clear();
                    callback.SafeInvoke();
                });

            return new GoTween(poseParts.ColorGroup, ViewConst.StoryAnimParam.CharaFadeAnimDuration, conf);
        }

        /// <summary>
        /// SetCharacterPose places the character at the command's PositionType, and this tween
        /// slides it to ToPosition.
        /// </summary>
        private AbstractGoTween GetSlideInTween(Model.StoryCharacterSlideInCommand command, Action callback)
        {
            SetCharacterPose(command);

            var tween = UIAnimationExtentions.AnchoredPositionTo(CachedRectTransform,
                                                                 Positions[command.ToPosition] + SizePositions[command.SizeType],
                                                                 ViewConst.StoryAnimParam.CharaSlideAnimDuration,
                                                                 GoEaseType.QuadOut,
                                                                 tw =>
                                                                 {
                                                                     callback.SafeInvoke();
                                                                 });
            // Create left alpha at 0, so the character is made visible only when the slide begins.
            tween.setOnBeginHandler(tw =>
            {
                canvasGroup.alpha = 1f;
            });

            // Info is moved to the destination when the tween is built, not when it finishes. The
            // target above was computed first from command values.
            Info.ChangePositionProperties(command.ToPosition);
            return tween;
        }

        private AbstractGoTween GetSlideOutTween(Model.StoryCharacterSlideOutCommand command, Action callback)
        {
            // Slides from the slot in Info to ToPosition, keeping the current size offset. Info is
            // not updated because Clear sets it to null on completion.
            return UIAnimationExtentions.AnchoredPositionFromTo(CachedRectTransform,
                                                                Positions[Info.PositionType] + SizePositions[Info.SizeType],
                                                                Positions[command.ToPosition] + SizePositions[Info.SizeType],
                                                                ViewConst.StoryAnimParam.CharaSlideAnimDuration,
                                                                GoEaseType.QuadOut,
                                                                tw =>
                                                                {
                                                                    Clear();
                                                                    callback.SafeInvoke();
                                                                });
        }

        /// <summary>
        /// Moves between slots and keeps the size offset. Info.PositionType is read for the start
        /// point before it is changed below; changing it first would make start and end the same.
        /// </summary>
        private AbstractGoTween GetSlideTween(Model.StoryCharacterSlideCommand command, Action callback)
        {
            var tween = UIAnimationExtentions.AnchoredPositionFromTo(CachedRectTransform,
                                                                     Positions[Info.PositionType] + SizePositions[Info.SizeType],
                                                                     Positions[command.ToPosition] + SizePositions[Info.SizeType],
                                                                     ViewConst.StoryAnimParam.CharaSlideAnimDuration,
                                                                     GoEaseType.QuadOut,
                                                                     tw =>
                                                                     {
                                                                         callback.SafeInvoke();
                                                                     });

            Info.ChangePositionProperties(command.ToPosition);
            return tween;
        }
        
        /// <summary>
        /// Fades in and slides at the same time. Both child tweens start at 0 and last
        /// CharaFadeSlideAnimDuration, so they finish together and the flow then runs the callback.
        /// </summary>
        private AbstractGoTween GetSlideFadeInTween(Model.StoryCharacterSlideFadeInCommand command, Action callback)
        {
            SetCharacterPose(command);
            
            var func = GoTweenUtils.easeFunctionForType(GoEaseType.QuadOut);

            var fadeTween = new GoTweenConfig()
                .setId(1)
                .setEaseType(GoEaseType.QuadOut)
                .onBegin(tw =>
                {
                    canvasGroup.alpha = 0f;
                })
                .onUpdate(tw =>
                {
                    canvasGroup.alpha = Mathf.Lerp(0f, 1f, func(tw.totalElapsedTime, 0f, 1f, tw.totalDuration));
                });

            // The callback sits on the flow's config, not on a child tween, so it fires once after
            // both children end.
            var tweenCollectionConfig = new GoTweenCollectionConfig()
                .setId(1)
                .onComplete(tw =>
                {
                    callback.SafeInvoke();
                });

            var flow = new GoTweenFlow(tweenCollectionConfig);
            flow.insert(0f, new GoTween(poseParts.ColorGroup, ViewConst.StoryAnimParam.CharaFadeSlideAnimDuration, fadeTween));
            // The slide starts from wherever SetCharacterPose placed the character, which is the
            // command's PositionType slot.
            flow.insert(0f, UIAnimationExtentions.AnchoredPositionTo(
                CachedRectTransform,
                Positions[command.ToPosition] + SizePositions[command.SizeType],
                ViewConst.StoryAnimParam.CharaFadeSlideAnimDuration,
                GoEaseType.QuadOut));

            Info.ChangePositionProperties(command.ToPosition);
            return flow;
        }

        /// <summary>
        /// Mirror of the slide-fade-in. It slides from Info's slot to ToPosition while alpha drops
        /// from 1 to 0, then runs Clear.
        /// </summary>
        private AbstractGoTween GetSlideFadeOutTween(Model.StoryCharacterSlideFadeOutCommand command, Action callback)
        {
            var func = GoTweenUtils.easeFunctionForType(GoEaseType.QuadOut);

            var fadeTween = new GoTweenConfig()
                .setId(1)
                .onBegin(tw =>
                {
                    // A dimmed character is restored to full white at the start, so the fade
                    // starts from full brightness.
                    poseParts.ColorGroup.EffectColor = WhiteColor;
                })
                .onUpdate(tw =>
                {
                    canvasGroup.alpha = Mathf.Lerp(1f, 0f, func(tw.totalElapsedTime, 0f, 1f, tw.totalDuration));
                });

            var tweenCollectionConfig = new GoTweenCollectionConfig()
                .setId(1)
                .onComplete(tw =>
                {
                    Clear();
                    callback.SafeInvoke();
                });

            var flow = new GoTweenFlow(tweenCollectionConfig);
            flow.insert(0f, new GoTween(poseParts.ColorGroup, ViewConst.StoryAnimParam.CharaFadeSlideAnimDuration, fadeTween));
            // The start and end points are read from Info when the flow is built. Info is not
            // changed, because Clear sets it to null at the end.
            flow.insert(0f, UIAnimationExtentions.AnchoredPositionFromTo(
                CachedRectTransform,
                Positions[Info.PositionType] + SizePositions[Info.SizeType],
                Positions[command.ToPosition] + SizePositions[Info.SizeType],
                ViewConst.StoryAnimParam.CharaFadeSlideAnimDuration,
                GoEaseType.QuadOut));

            return flow;
        }
        
        /// <summary>
        /// Exit with a colour effect. It needs an existing Info and pose, since it neither calls
        /// SetCharacterPose nor checks for null. The character slides out while an additive tint
        /// and an alpha drop play over part of the slide, and then Clear runs.
        /// </summary>
        private AbstractGoTween GetYoketsuSlideInTween(Model.StoryCharacterYoketsuSlideInCommand command, Action callback)
        {
            // Both points use Info's current size offset, so only the horizontal slot changes.
            var fromPos = Positions[Info.PositionType] + SizePositions[Info.SizeType];
            var toPos = Positions[command.ToPosition] + SizePositions[Info.SizeType];
            var material = SetMaterialPose();

            var func = GoTweenUtils.easeFunctionForType(GoEaseType.QuadOut);

            // Holds an in-scene copy of this object. The closure creates it at most once and the
            // flow's completion destroys it.
            GameObject duplicate = null;

            var colorConf = new GoTweenConfig()
                .setId(1)
                .onUpdate(tw =>
                {
                    var t = func(tw.totalElapsedTime, 0f, 1f, tw.totalDuration);
                    // Once eased progress passes 0.96, a copy is cloned with this object's parent
                    // and transform values. Progress is checked on every update, but the null test
                    // keeps it to a single copy.
                    if (duplicate == null && 0.96f < t)
                    {
                        duplicate = UnityEngine.Object.Instantiate<GameObject>(gameObject);
                        duplicate.transform.parent = transform.parent;
                        duplicate.transform.localScale = transform.localScale;
                        duplicate.transform.localPosition = transform.localPosition;
                        duplicate.transform.localRotation = transform.localRotation;
                    }
                    // Alpha falls from 1 to CharaColorYoketsuEndAlpha using the same eased t as
                    // the clone check.
                    canvasGroup.alpha = Mathf.Lerp(1f, ViewConst.StoryAnimParam.CharaColorYoketsuEndAlpha, t);
                });
            var materialConf = new GoTweenConfig()
                .setId(1)
                .onUpdate(tw =>
                {
                    // Tints the additive material from YoketsuStartColor to YoketsuEndColor along
                    // the QuadOut curve.
                    material.SetColor(MaterialColorName, Color.Lerp(YoketsuStartColor, YoketsuEndColor, func(tw.totalElapsedTime, 0f, 1f, tw.totalDuration)));
                });

            var collectionConf = new GoTweenCollectionConfig()
                .setId(1)
                .onBegin(tw =>
                {
                    // Resets the tint and alpha when the flow begins, in case the material or
                    // alpha were left changed from earlier.
                    material.SetColor(MaterialColorName, YoketsuStartColor);
                    canvasGroup.alpha = 1f;
                })
                .onComplete(tw =>
                {
                    if (duplicate != null)
                    {
                        UnityEngine.Object.Destroy(duplicate);
                    }
                    // Clear also detaches the additive material from the pose before pooling it.
                    Clear();
                    callback.SafeInvoke();
                });

            var flow = new GoTweenFlow(collectionConf);
            flow.insert(0f,
                UIAnimationExtentions.AnchoredPositionFromTo(CachedRectTransform,
                    fromPos,
                    toPos,
                    ViewConst.StoryAnimParam.CharaFadeYoketsuSlideAnimDuration,
                    GoEaseType.CircIn));
            // The tint and alpha tweens start at a quarter of the slide and last 0.7 of it. With a
            // duration of 1 second they run from 0.25s to 0.95s, so they end just before the
            // CircIn slide does.
            flow.insert(ViewConst.StoryAnimParam.CharaFadeYoketsuSlideAnimDuration * 0.25f,
                new GoTween(poseParts.ColorGroup, ViewConst.StoryAnimParam.CharaFadeYoketsuSlideAnimDuration * 0.7f, materialConf));
            flow.insert(ViewConst.StoryAnimParam.CharaFadeYoketsuSlideAnimDuration * 0.25f,
                new GoTween(poseParts.ColorGroup, ViewConst.StoryAnimParam.CharaFadeYoketsuSlideAnimDuration * 0.7f, colorConf));
            
            return flow;
        }

        /// <summary>
        /// Entry with a colour effect. It shows the pose, applies the additive material, and slides
        /// from the command's PositionType to ToPosition while the tint and alpha return to normal.
        /// </summary>
        private AbstractGoTween GetYoketsuSlideOutTween(Model.StoryCharacterYoketsuSlideOutCommand command, Action callback)
        {
            SetCharacterPose(command);
            var material = SetMaterialPose();
            // Read after SetCharacterPose, so when this command was stored as Info the start point
            // is the command's own slot.
            var fromPos = Positions[Info.PositionType] + SizePositions[Info.SizeType];
            var toPos = Positions[command.ToPosition] + SizePositions[Info.SizeType];

            var func = GoTweenUtils.easeFunctionForType(GoEaseType.QuadOut);

            var colorConf = new GoTweenConfig()
                .setId(1)
                .onUpdate(tw =>
                {
                    canvasGroup.alpha = Mathf.Lerp(ViewConst.StoryAnimParam.CharaColorYoketsuEndAlpha, 1f, func(tw.totalElapsedTime, 0f, 1f, tw.totalDuration));
                });
            var materialConf = new GoTweenConfig()
                .setId(1)
                .onUpdate(tw =>
                {
                    material.SetColor(MaterialColorName, Color.Lerp(YoketsuEndColor, YoketsuStartColor, func(tw.totalElapsedTime, 0f, 1f, tw.totalDuration)));
                });

            var collectionConf = new GoTweenCollectionConfig()
                .setId(1)
                .onBegin(tw =>
                {
                    // Starts at the end state of the slide-in: tint at YoketsuEndColor and alpha
                    // at CharaColorYoketsuEndAlpha.
                    material.SetColor(MaterialColorName, YoketsuEndColor);
                    canvasGroup.alpha = ViewConst.StoryAnimParam.CharaColorYoketsuEndAlpha;
                })
                .onComplete(tw =>
                {
                    // Only the material is released on completion. The character stays shown,
                    // unlike the slide-in, which runs Clear.
                    ReleaseMaterialPose();
                    callback.SafeInvoke();
                });

            // Info is updated after fromPos and toPos were captured, so the stored slot becomes
            // the destination without changing this flow.
            Info.ChangePositionProperties(command.ToPosition);

            var flow = new GoTweenFlow(collectionConf);
            flow.insert(0f,
                UIAnimationExtentions.AnchoredPositionFromTo(CachedRectTransform,
                    fromPos,
                    toPos,
                    ViewConst.StoryAnimParam.CharaFadeYoketsuSlideAnimDuration,
                    GoEaseType.CircOut));
            // The tint and alpha recovery start halfway through the slide and last 0.2 of it. With
            // a 1 second duration they run from 0.5s to 0.7s, while the CircOut slide runs for the
            // full second.
            flow.insert(ViewConst.StoryAnimParam.CharaFadeYoketsuSlideAnimDuration * 0.5f,
                new GoTween(poseParts.ColorGroup, ViewConst.StoryAnimParam.CharaFadeYoketsuSlideAnimDuration * 0.2f, materialConf));
            flow.insert(ViewConst.StoryAnimParam.CharaFadeYoketsuSlideAnimDuration * 0.5f,
                new GoTween(poseParts.ColorGroup, ViewConst.StoryAnimParam.CharaFadeYoketsuSlideAnimDuration * 0.2f, colorConf));
            
            return flow;
        }

        /// <summary>
        /// Slides to ToPosition and then loops a four-step search motion until the tween is
        /// stopped. The callback fires once, after the first slide.
        /// </summary>
        private AbstractGoTween GetSearchTween(Model.StoryCharacterSearchCommand command, Action callback)
        {
            // direction holds offsets from the destination slot. It is indexed 0 to 3 below, so
            // the array needs at least four entries. LeftHalfOut takes the left set, and any other
            // destination takes the right set.
            var direction = ViewConst.StoryAnimParam.CharaSearchRightDirection;
            if (command.ToPosition == Model.StoryCharacterPosition.LeftHalfOut)
            {
                direction = ViewConst.StoryAnimParam.CharaSearchLeftDirection;
            }
            // -1 iterations means the outer chain repeats with no end.
            var repeatConf = new GoTweenCollectionConfig()
                .setId(1)
                .setIterations(-1);
            var repeatChain = new GoTweenChain(repeatConf);

            var chainConf = new GoTweenCollectionConfig()
                .setId(1)
                .onComplete(tw =>
                {
                    // When the inner chain completes, the outer chain jumps to
                    // CharaSearchSlideAnimDuration, the length of the first slide. Each new pass
                    // then skips the slide and replays only the search moves.
                    repeatChain.goToAndPlay(ViewConst.StoryAnimParam.CharaSearchSlideAnimDuration, true);
                });

            // Each step starts where the previous one ended: slot, then slot+direction[0] up to
            // slot+direction[3]. CharaSearchAnimInterval of delay follows the last step.
            var chain = new GoTweenChain(chainConf)
                .append(UIAnimationExtentions.AnchoredPositionFromTo(CachedRectTransform, 
                    Positions[command.ToPosition] + SizePositions[Info.SizeType],
                    Positions[command.ToPosition] + SizePositions[Info.SizeType] + direction[0], 
                    ViewConst.StoryAnimParam.CharaSearchDuration[0], 
                    GoEaseType.CubicInOut))
                .append(UIAnimationExtentions.AnchoredPositionFromTo(CachedRectTransform, 
                    Positions[command.ToPosition] + SizePositions[Info.SizeType] + direction[0],
                    Positions[command.ToPosition] + SizePositions[Info.SizeType] + direction[1], 
                    ViewConst.StoryAnimParam.CharaSearchDuration[1],
                    GoEaseType.Linear))
                .append(UIAnimationExtentions.AnchoredPositionFromTo(CachedRectTransform, 
                    Positions[command.ToPosition] + SizePositions[Info.SizeType] + direction[1],
                    Positions[command.ToPosition] + SizePositions[Info.SizeType] + direction[2], 
                    ViewConst.StoryAnimParam.CharaSearchDuration[2],
                    GoEaseType.CubicInOut))
                .append(UIAnimationExtentions.AnchoredPositionFromTo(CachedRectTransform, 
                    Positions[command.ToPosition] + SizePositions[Info.SizeType] + direction[2],
                    Positions[command.ToPosition] + SizePositions[Info.SizeType] + direction[3], 
                    ViewConst.StoryAnimParam.CharaSearchDuration[3],
                    GoEaseType.Linear))
                .appendDelay(ViewConst.StoryAnimParam.CharaSearchAnimInterval);

            var tween = UIAnimationExtentions.AnchoredPositionFromTo(
                CachedRectTransform,
                Positions[Info.PositionType] + SizePositions[Info.SizeType],
                Positions[command.ToPosition] + SizePositions[Info.SizeType],
                ViewConst.StoryAnimParam.CharaSearchSlideAnimDuration,
                GoEaseType.QuadOut,
                tw =>
                {
                    // callback is set to null after its first call, so later passes through the
                    // chain do not run it again.
                    if (callback != null)
                    {
                        callback();
                        callback = null;
                    }
                });

            Info.ChangePositionProperties(command.ToPosition);
            // Outer chain order: the slide to the slot, then the search chain. Info was set to the
            // destination before returning.
            return repeatChain.append(tween).append(chain);
        }
        
        /// <summary>
        /// Bounces the character up by command.Height and back down, command.Count times. Each leg
        /// lasts command.Speed seconds.
        /// </summary>
        private AbstractGoTween GetJumpTween(Model.StoryCharacterJumpCommand command, Action callback)
        {
            var originalPos = Positions[Info.PositionType] + SizePositions[Info.SizeType];
            // Runs the callback at the end of the first bounce only, then nulls it. At the end of
            // the last bounce it snaps back to the slot in case easing left the position off.
            var conf = new GoTweenCollectionConfig()
                .setId(1)
                .setIterations(command.Count)
                .onIterationEnd(tw =>
                {
                    if (callback != null)
                    {
                        callback();
                        callback = null;
                    }
                })
                .onComplete(tw =>
                {
                    CachedRectTransform.anchoredPosition = originalPos;
                });

            // Same value as originalPos. Both legs of the chain go between this point and a point
            // Height units above it.
            var fromPos = Positions[Info.PositionType] + SizePositions[Info.SizeType];
            var toPos = fromPos + new Vector2(0f, command.Height);

            var chain = new GoTweenChain(conf)
                .append(UIAnimationExtentions.AnchoredPositionFromTo(CachedRectTransform, 
                    fromPos, 
                    toPos, 
                    command.Speed,
                    GoEaseType.CubicInOut))
                .append(UIAnimationExtentions.AnchoredPositionFromTo(CachedRectTransform,
                    toPos,
                    fromPos,
                    command.Speed,
                    GoEaseType.CubicInOut));
            return chain;
        }

        private AbstractGoTween GetYoketsuInTween(Model.StoryCharacterYoketsuInCommand command, Action callback)
        {
            // The aura asset comes from the command's character id and the pose type in Info. Info
            // must be set before this command is handled.
            SetAura(PathUtil.GetAuraAssetPath(command.CharacterMId, Info.PoseInfo.PoseType));

            var func = GoTweenUtils.easeFunctionForType(GoEaseType.QuadOut);

            var conf = new GoTweenConfig()
                .setId(1)
                .onBegin(tw =>
                {
                    auraImage.color = ClearColor;
                })
                .onUpdate(tw =>
                {
                    // Fades the aura from transparent to BlackColor with QuadOut easing. The
                    // completion step sets BlackColor exactly in case the last update fell short.
                    auraImage.color = Color.Lerp(ClearColor, BlackColor, func(tw.totalElapsedTime, 0f, 1f, tw.totalDuration));
                })
                .onComplete(tw =>
                {
                    auraImage.color = BlackColor;
                    callback.SafeInvoke();
                });
            
            return new GoTween(poseParts.ColorGroup, ViewConst.StoryAnimParam.CharaFadeAnimDuration, conf);
        }

        /// <summary>
        /// Reverse of the Yoketsu-in tween: fades the aura from black to transparent, then
        /// ReleaseAura drops its texture and material.
        /// </summary>
        private AbstractGoTween GetYoketsuOutTween(Model.StoryCharacterYoketsuOutCommand command, Action callback)
        {
            var func = GoTweenUtils.easeFunctionForType(GoEaseType.QuadOut);

            var conf = new GoTweenConfig()
                .setId(1)
                .onBegin(tw =>
                {
                    auraImage.color = BlackColor;
                })
                .onUpdate(tw =>
                {
                    auraImage.color = Color.Lerp(BlackColor, ClearColor, func(tw.totalElapsedTime, 0f, 1f, tw.totalDuration));
                })
                .onComplete(tw =>
                {
                    // Clearing the texture here makes a later ChangeCharacterPose skip reloading
                    // the aura.
                    ReleaseAura();
                    callback.SafeInvoke();
                });

            return new GoTween(poseParts.ColorGroup, ViewConst.StoryAnimParam.CharaFadeAnimDuration, conf);
        }

        /// <summary>
        /// Wraps the pose change in a short 0.1-second tween so it runs in order with other tweens.
        /// The swap happens when the tween begins, not when it is built.
        /// </summary>
        private AbstractGoTween GetChangePoseTween(Model.StoryCharacterChangePoseCommand command, Action callback)
        {
            var conf = new GoTweenConfig()
                .setId(1)
                .onBegin(tw =>
                {
                    ChangeCharacterPose(command);
                })
                .onComplete(tw =>
                {
                    callback.SafeInvoke();
                });

            // Targets this component with no animated properties, so the tween only supplies its
            // begin and complete events.
            return new GoTween(this, 0.1f, conf);
        }
    }
}
