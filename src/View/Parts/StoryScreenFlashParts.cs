/*
 * Drives a full-screen Graphic through timed colour fades for story flash commands. Create spawns
 * the part with a transparent colour. CreateNextCommand reads the command's Type and Color and
 * passes matching colour constants to one of eight builders, throwing on any pair it does not
 * handle. Each builder chains two to four linear colour legs from GetLinearColorChangeTween into a
 * GoTweenFlow at offsets from ViewConst.StoryAnimParam, sets the start colour when the flow
 * begins, and invokes the caller's callback on completion. Every leg writes the shared graphic
 * field, and Clear hides the graphic before returning the object to the pool.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// One instance owns one Graphic. The info field is overwritten on every command, so it only
    /// reflects the most recent one.
    /// </summary>
    public class StoryScreenFlashParts : MonoBehaviour , IStoryCommandParts {
        /// <summary>
        /// Assigned in the prefab. Every tween built here writes this Graphic's colour directly
        /// each frame.
        /// </summary>
        [SerializeField] private Graphic graphic;
        /// <summary>
        /// Set with an `as` cast. A command that is not a StoryScreenFlashCommand leaves it null,
        /// and the next read of info.Type throws a NullReferenceException.
        /// </summary>
        private StoryScreenFlashCommand info;

        
        /// <summary>
        /// Each clear colour shares its RGB with the matching opaque one, so a lerp between them
        /// only moves alpha; ClearBlack to Black at 0.5 gives (0,0,0,0.5). Black to White at 0.5
        /// gives opaque grey (0.5,0.5,0.5,1).
        /// </summary>
        private static readonly Color Black = new Color(0, 0, 0, 1);
        private static readonly Color ClearBlack = new Color(0, 0, 0, 0);
        private static readonly Color White = new Color(1, 1, 1, 1);
        private static readonly Color ClearWhite = new Color(1, 1, 1, 0);

        /// <summary>
        /// Cached once and called as (elapsed, 0, 1, duration) in the usual easing signature. It
        /// turns elapsed time into 0..1 progress; for example, 0.25 s of a 0.5 s leg gives 0.5.
        /// </summary>
        private static readonly Func<float, float, float, float, float> LinearEaseFunc =
            GoTweenUtils.easeFunctionForType(GoEaseType.Linear);

        /// <summary>
        /// Adds the part under ScreenRoot.Effect, keyed by the current screen's cache key. The
        /// colour starts as Color.clear so nothing is visible until a command's tween runs.
        /// </summary>
        public static StoryScreenFlashParts Create() {
            var parts = ScreenManager.AddParts<StoryScreenFlashParts>(ScreenRoot.Effect, "Parts/Story/StoryScreenFlashParts",
                ScreenManager.CurrentScreen.CacheKey);
            // ScreenRootにかけることで、オブジェクトが重なるのを防ぎながら最前面に出します。
            // キャッシュキーは画面固有にして、前の画面のアレが残らないようにしています。
            parts.graphic.color = Color.clear;
            return parts;
        }
        
        /// <summary>
        /// Returns the tween for the caller to run; isInSkip is not read here. The callback is
        /// handed to the chosen builder and fires from the flow's onComplete.
        /// </summary>
        public AbstractGoTween CreateNextCommand(IStoryCommand command, bool isInSkip, Action callback) {
            info = command as StoryScreenFlashCommand;

            // The outer switch on Type picks the timing shape and the inner switch on Color picks
            // the colours. Single colours pass a clear/opaque pair; crossed colours pass
            // clear-first, opaque-first, opaque-second, clear-second.
            switch (info.Type) {
                case StoryScreenFlashType.Calm:
                    switch (info.Color) {
                        case StoryScreenFlashColor.Black:
                            // Start and end are both ClearBlack, so the screen fades into black
                            // and back out to transparent.
                            return GetCalmBlackOrWhite(
                                ClearBlack,
                                Black,
                                ClearBlack,
                                callback);
                        case StoryScreenFlashColor.White:
                            return GetCalmBlackOrWhite(
                                ClearWhite,
                                White,
                                ClearWhite,
                                callback);
                        // Fades in to black, crosses to white, then fades out from white to
                        // transparent.
                        case StoryScreenFlashColor.BlackXWhite:
                            return GetCalmXBlackOrXWhite(
                                ClearBlack,
                                Black,
                                White,
                                ClearWhite,
                                callback);
                        case StoryScreenFlashColor.WhiteXBlack:
                            return GetCalmXBlackOrXWhite(
                                ClearWhite,
                                White,
                                Black,
                                ClearBlack,
                                callback);
                        // Any colour outside the four handled values throws instead of returning a
                        // tween.
                        default:
                            throw new NotImplementedException(string.Format("not implement flash calm color type {0}.", info.Color));
                    }
                case StoryScreenFlashType.Flash:
                    switch (info.Color) {
                        case StoryScreenFlashColor.Black:
                            return GetFlashBlackOrWhite(
                                ClearBlack,
                                Black,
                                callback);
                        case StoryScreenFlashColor.White:
                            return GetFlashBlackOrWhite(
                                ClearWhite,
                                White,
                                callback);
                        case StoryScreenFlashColor.BlackXWhite:
                            return GetFlashXBlackOrXWhite(
                                ClearBlack,
                                Black,
                                White,
                                ClearWhite,
                                callback);
                        case StoryScreenFlashColor.WhiteXBlack:
                            return GetFlashXBlackOrXWhite(
                                ClearWhite,
                                White,
                                Black,
                                ClearBlack,
                                callback);
                        default:
                            throw new NotImplementedException(string.Format("not implement flash flash color type {0}.", info.Color));
                    }
                case StoryScreenFlashType.FlashToCalm:
                    switch (info.Color) {
                        case StoryScreenFlashColor.Black:
                            return GetFlashToCalmBlackOrWhite(
                                ClearBlack,
                                Black,
                                callback);
                        case StoryScreenFlashColor.White:
                            return GetFlashToCalmBlackOrWhite(
                                ClearWhite,
                                White,
                                callback);
                        case StoryScreenFlashColor.BlackXWhite:
                            return GetFlashToCalmXBlackOrXWhite(
                                ClearBlack,
                                Black,
                                White,
                                ClearWhite,
                                callback);
                        case StoryScreenFlashColor.WhiteXBlack:
                            return GetFlashToCalmXBlackOrXWhite(
                                ClearWhite,
                                White,
                                Black,
                                ClearBlack,
                                callback);
                        default:
                            throw new NotImplementedException(string.Format("not implement flash flash color type {0}.", info.Color));
                    }
                case StoryScreenFlashType.Yoketsu:
                    switch (info.Color) {
                        case StoryScreenFlashColor.Black:
                            return GetYoketsuBlackOrWhite(
                                ClearBlack,
                                Black,
                                callback);
                        case StoryScreenFlashColor.White:
                            return GetYoketsuBlackOrWhite(
                                ClearWhite,
                                White,
                                callback);
                        case StoryScreenFlashColor.BlackXWhite:
                            return GetYoketsuXBlackOrXWhite(
                                ClearBlack,
                                Black,
                                White,
                                ClearWhite,
                                callback);
                        case StoryScreenFlashColor.WhiteXBlack:
                            return GetYoketsuXBlackOrXWhite(
                                ClearWhite,
                                White,
                                Black,
                                ClearBlack,
                                callback);
                        default:
                            throw new NotImplementedException(string.Format("not implement flash flash color type {0}.", info.Color));
                    }
                // Any flash type outside the four handled values throws.
                default:
                    throw new NotImplementedException(string.Format("not implement flash type {0}.", info.Type));
            }
        }

        /// <summary>
        /// Zeroes alpha before pooling so a reused instance starts invisible. RGB is white here,
        /// whereas Create uses Color.clear.
        /// </summary>
        public void Clear() {
            graphic.color = ClearWhite;
            ResourceManager.ReturnRecyclePool(gameObject);
        }

        /// <summary>
        /// The GoTween gets a config with no property tweens, so the colour is driven only by
        /// onUpdate lerping from start to end. With start ClearBlack, end Black and duration 0.5,
        /// alpha is 0.5 at 0.25 s. Color.Lerp clamps t, so overshoot stays at end.
        /// </summary>
        private AbstractGoTween GetLinearColorChangeTween(
            Color start, 
            Color end,
            float duration
        ) {
            var config = new GoTweenConfig()
                .setId(1)
                .onBegin(tw => {
                    // ターゲットオブジェクト取得できないと落ちるので値の上書き直書きをします。
                    graphic.color = start;
                })
                .onUpdate(tw =>
                    graphic.color = Color.Lerp(
                        start,
                        end,
                        LinearEaseFunc(tw.totalElapsedTime, 0f, 1f, tw.totalDuration)
                    )
                );

            // fromToではなくて、アニメーション開始時とかに、色をきちんと設定しておきたいです。
            // TO:色
            // FROM: アニメートの最速設定しておいた場合にただしく状態が鳴ります。
            return new GoTween(graphic, duration, config);
        }

        /// <summary>
        /// Two legs of CalmDuration each; the second is inserted at CalmDuration so it begins as
        /// the first ends. The total is 2 × CalmDuration.
        /// </summary>
        private AbstractGoTween GetCalmBlackOrWhite(
            Color start,
            Color to,
            Color end,
            Action endCallback
        ) {
            // The flow's onBegin sets start before any leg's own onBegin, and onComplete fires the
            // callback once after the last leg.
            var config = new GoTweenCollectionConfig()
                .setId(1)
                .onBegin(tw => {
                    // ターゲットオブジェクト取得できないと落ちるので色の上書き直書きをします。
                    graphic.color = start;
                })
                .onComplete(tw => endCallback.SafeInvoke())
                ;

            return new GoTweenFlow(config)
                .insert(0, GetLinearColorChangeTween(start, to, ViewConst.StoryAnimParam.CalmDuration))
                .insert(ViewConst.StoryAnimParam.CalmDuration, GetLinearColorChangeTween(to, end, ViewConst.StoryAnimParam.CalmDuration));
        }

        /// <summary>
        /// Three equal legs at 0, CalmXDuration and 2 × CalmXDuration run start→to1→to2→end back to
        /// back, for 3 × CalmXDuration in all.
        /// </summary>
        private AbstractGoTween GetCalmXBlackOrXWhite(
            Color start,
            Color to1,
            Color to2,
            Color end,
            Action endCallback
        ) {
            var config = new GoTweenCollectionConfig()
                .setId(1)
                .onBegin(tw => {
                    // ターゲットオブジェクト取得できないと落ちるので色の上書き直書きをします。
                    graphic.color = start;
                })
                .onComplete(tw => endCallback.SafeInvoke())
                ;

            return new GoTweenFlow(config)
                .insert(0, GetLinearColorChangeTween(start, to1, ViewConst.StoryAnimParam.CalmXDuration))
                .insert(ViewConst.StoryAnimParam.CalmXDuration, GetLinearColorChangeTween(to1, to2, ViewConst.StoryAnimParam.CalmXDuration))
                .insert(ViewConst.StoryAnimParam.CalmXDuration * 2, GetLinearColorChangeTween(to2, end, ViewConst.StoryAnimParam.CalmXDuration));
        }

        /// <summary>
        /// Both legs run from end to start, so each begins at the opaque colour and fades to the
        /// clear one. The second leg starts at FlashDuration and lasts FlashEndDuration, so the
        /// total is FlashDuration + FlashEndDuration.
        /// </summary>
        private AbstractGoTween GetFlashBlackOrWhite(
            Color start,
            Color end,
            Action endCallback
        ) {
            var config = new GoTweenCollectionConfig()
                .setId(1)
                .onBegin(tw => {
                    // ターゲットオブジェクト取得できないと落ちるので色の上書き直書きをします。
                    graphic.color = start;
                })
                .onComplete(tw => endCallback.SafeInvoke())
                ;

            return new GoTweenFlow(config)
                .insert(0, GetLinearColorChangeTween(end, start, ViewConst.StoryAnimParam.FlashDuration))
                .insert(ViewConst.StoryAnimParam.FlashDuration, GetLinearColorChangeTween(end, start, ViewConst.StoryAnimParam.FlashEndDuration));
        }
        
        /// <summary>
        /// The start colour is used only by the flow's onBegin. The legs run to1→to2→end twice,
        /// each pass starting on the opaque first colour.
        /// </summary>
        private AbstractGoTween GetFlashXBlackOrXWhite(
            Color start,
            Color to1,
            Color to2,
            Color end,
            Action endCallback
        ) {
            var config = new GoTweenCollectionConfig()
                .setId(1)
                .onBegin(tw => {
                    // ターゲットオブジェクト取得できないと落ちるので色の上書き直書きをします。
                    graphic.color = start;
                })
                .onComplete(tw => endCallback.SafeInvoke())
                ;

            // Each pass fills FlashDuration with two half-length legs. For example, FlashDuration
            // 0.4 puts legs at 0, 0.2, 0.4 and 0.6 s, and the last leg lasts FlashEndDuration.
            var halfDuration = ViewConst.StoryAnimParam.FlashDuration * 0.5f;
            return new GoTweenFlow(config)
                .insert(0, GetLinearColorChangeTween(to1, to2, halfDuration))
                .insert(halfDuration, GetLinearColorChangeTween(to2, end, halfDuration))
                .insert(ViewConst.StoryAnimParam.FlashDuration, GetLinearColorChangeTween(to1, to2, halfDuration))
                .insert(ViewConst.StoryAnimParam.FlashDuration + halfDuration, GetLinearColorChangeTween(to2, end, ViewConst.StoryAnimParam.FlashEndDuration));
        }
        
        /// <summary>
        /// The fade-out is inserted at FlashDuration, so it starts once the flash-in has finished;
        /// each tween writes graphic.color every frame.
        /// </summary>
        private AbstractGoTween GetFlashToCalmBlackOrWhite(
            Color start,
            Color end,
            Action endCallback
        ) {
            // The flow's onBegin sets start and its onComplete fires the callback once after the
            // fade-out leg.
            var config = new GoTweenCollectionConfig()
                .setId(1)
                .onBegin(tw => {
                    // ターゲットオブジェクト取得できないと落ちるので色の上書き直書きをします。
                    graphic.color = start;
                })
                .onComplete(tw => endCallback.SafeInvoke())
                ;

            // Fades in over FlashDuration and out over CalmDuration, for FlashDuration +
            // CalmDuration in all.
            return new GoTweenFlow(config)
                .insert(0, GetLinearColorChangeTween(start, end, ViewConst.StoryAnimParam.FlashDuration))
                .insert(ViewConst.StoryAnimParam.FlashDuration, GetLinearColorChangeTween(end, start, ViewConst.StoryAnimParam.CalmDuration));
        }
        
        /// <summary>
        /// A fast fade into to1 over FlashDuration is followed by a crossfade to to2 and a fade out
        /// to end. The two later legs share CalmDuration equally.
        /// </summary>
        private AbstractGoTween GetFlashToCalmXBlackOrXWhite(
            Color start,
            Color to1,
            Color to2,
            Color end,
            Action endCallback
        ) {
            var config = new GoTweenCollectionConfig()
                .setId(1)
                .onBegin(tw => {
                    // ターゲットオブジェクト取得できないと落ちるので色の上書き直書きをします。
                    graphic.color = start;
                })
                .onComplete(tw => endCallback.SafeInvoke())
                ;

            // With CalmDuration 1.0, the crossfade and the fade-out each take 0.5 s, starting at
            // FlashDuration and FlashDuration + 0.5.
            var halfDuration = ViewConst.StoryAnimParam.CalmDuration * 0.5f;
            return new GoTweenFlow(config)
                .insert(0, GetLinearColorChangeTween(start, to1, ViewConst.StoryAnimParam.FlashDuration))
                .insert(ViewConst.StoryAnimParam.FlashDuration, GetLinearColorChangeTween(to1, to2, halfDuration))
                .insert(ViewConst.StoryAnimParam.FlashDuration + halfDuration, GetLinearColorChangeTween(to2, end, halfDuration));
        }
        
        /// <summary>
        /// Both legs are offset by YoketsuFlashDelay. Until then no leg writes the colour, and the
        /// graphic holds the start colour set by the flow's onBegin.
        /// </summary>
        private AbstractGoTween GetYoketsuBlackOrWhite(
            Color start,
            Color end,
            Action endCallback
        ) {
            var config = new GoTweenCollectionConfig()
                .setId(1)
                .onBegin(tw => {
                    // ターゲットオブジェクト取得できないと落ちるので色の上書き直書きをします。
                    graphic.color = start;
                })
                .onComplete(tw => endCallback.SafeInvoke())
                ;

            // Fades in over YoketsuFlashDuration after the delay, then fades back to start over
            // YoketsuFlashEndDuration.
            return new GoTweenFlow(config)
                .insert(ViewConst.StoryAnimParam.YoketsuFlashDelay, GetLinearColorChangeTween(start, end, ViewConst.StoryAnimParam.YoketsuFlashDuration))
                .insert(ViewConst.StoryAnimParam.YoketsuFlashDelay + ViewConst.StoryAnimParam.YoketsuFlashDuration, GetLinearColorChangeTween(end, start, ViewConst.StoryAnimParam.YoketsuFlashEndDuration));
        }
        
        /// <summary>
        /// Same delay as the single-colour case, but the return leg is split into a crossfade to
        /// to2 and a fade to end.
        /// </summary>
        private AbstractGoTween GetYoketsuXBlackOrXWhite(
            Color start,
            Color to1,
            Color to2,
            Color end,
            Action endCallback
        ) {
            var config = new GoTweenCollectionConfig()
                .setId(1)
                .onBegin(tw => {
                    // ターゲットオブジェクト取得できないと落ちるので色の上書き直書きをします。
                    graphic.color = start;
                })
                .onComplete(tw => endCallback.SafeInvoke())
                ;

            // The split means the crossed version takes the same total time as
            // GetYoketsuBlackOrWhite: delay + YoketsuFlashDuration + YoketsuFlashEndDuration.
            var halfDuration = ViewConst.StoryAnimParam.YoketsuFlashEndDuration * 0.5f;
            return new GoTweenFlow(config)
                .insert(ViewConst.StoryAnimParam.YoketsuFlashDelay, GetLinearColorChangeTween(start, to1, ViewConst.StoryAnimParam.YoketsuFlashDuration))
                .insert(ViewConst.StoryAnimParam.YoketsuFlashDelay + ViewConst.StoryAnimParam.YoketsuFlashDuration, GetLinearColorChangeTween(to1, to2, halfDuration))
                .insert(ViewConst.StoryAnimParam.YoketsuFlashDelay + ViewConst.StoryAnimParam.YoketsuFlashDuration + halfDuration, GetLinearColorChangeTween(to2, end, halfDuration));
        }
    }
}
