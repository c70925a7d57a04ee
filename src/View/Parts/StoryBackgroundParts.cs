/*
 * Background layer for story playback. Create adds the part under the background root and shows
 * the first background. CreateNextCommand then returns a tween for each later background command.
 * With no change color, the tween switches the background when it begins and finishes after 0.1
 * seconds. With a color, it chains two flash fades through a FlashScreenParts, with the first
 * fade's callback doing the switch, and clears the flash when the chain completes. SetBackground
 * skips a command equal to the current one. Clear releases the flash and returns this object to
 * the recycle pool.
 */
using System;
using UnityEngine;
using Product.DM;
using Product.View.Model;

namespace Product.View.Parts
{
    /// <summary>
    /// ストーリー：背景
    /// </summary>
    public class StoryBackgroundParts : MonoBehaviour, IStoryCommandParts
    {
        /// <summary>表示色（黒)(背景切り替え用)</summary>
        private static readonly Color Black = new Color(0, 0, 0, 1);
        /// <summary>クリア色（黒)(背景切り替え用)</summary>
        private static readonly Color ClearBlack = new Color(0, 0, 0, 0);
        /// <summary>表示色（白)(背景切り替え用)</summary>
        private static readonly Color White = new Color(1, 1, 1, 1);
        /// <summary>クリア色（白)(背景切り替え用)</summary>
        private static readonly Color ClearWhite = new Color(1, 1, 1, 0);

        /// <summary>背景切替え演出用のフラッシュ</summary>
        private FlashScreenParts flashParts;
        /// <summary>背景情報</summary>
        private StoryBackgroundCommand info;

        /// <summary>
        /// background パーツを生成
        /// </summary>
        /// <param name="firstCommand">最初の背景切替え情報</param>
        /// <returns>background</returns>
        public static StoryBackgroundParts Create(StoryBackgroundCommand firstCommand)
        {
            var parts = ScreenManager.AddParts<StoryBackgroundParts>(
                ScreenRoot.Background, "Parts/Story/StoryBackgroundParts", ScreenManager.CurrentScreen.CacheKey);
            parts.SetBackground(firstCommand);
            return parts;
        }

        /// <summary>
        /// 次コマンドを再生
        /// </summary>
        /// <param name="command">次のコマンド</param>
        /// <param name="isInSkip">スキップ中かどうか</param>
        /// <param name="callback">終了時の処理</param>
        public AbstractGoTween CreateNextCommand(IStoryCommand command, bool isInSkip, Action callback)
        {
            var backgroundCommand = command as StoryBackgroundCommand;
            // A ChangeColor of None takes the plain switch; every other value goes through the
            // flash.
            if (backgroundCommand.ChangeColor == StoryBackgroundChangeColor.None)
            {
                // The plain switch is a 0.1 second tween on this part: the background changes in
                // onBegin, and the callback runs in onComplete.
                var config = new GoTweenConfig()
                    .setId(1)
                    .onBegin(tw => SetBackground(backgroundCommand))
                    .onComplete(tw => callback.SafeInvoke());
                return new GoTween(this, 0.1f, config);
            }

            // color有りの場合はフラッシュを挟む(for演出構成)
            if (flashParts == null)
            {
                // The flash part is created on first need and kept until the chain completes or
                // Clear runs, so it is created anew for a later colored command.
                flashParts = ScreenManager.AddParts<FlashScreenParts>(
                    ScreenRoot.Effect, "Common/FlashScreenParts", ScreenManager.CurrentScreen.CacheKey);
            }

            // For Black, from is transparent black and to is opaque black; any other color uses
            // the transparent and opaque white pair.
            var from = ConvertFromColor(backgroundCommand.ChangeColor);
            var to = ConvertToColor(backgroundCommand.ChangeColor);
            // When the chain completes, the flash is cleared and dropped before the callback runs.
            var screenFadeTweenConfig = new GoTweenCollectionConfig().setId(1)
                .onComplete(tw =>
                {
                    if (flashParts != null)
                    {
                        flashParts.Clear();
                        flashParts = null;
                    }

                    callback.SafeInvoke();
                });

            // The first fade goes from transparent to opaque and carries SetBackground as its
            // callback; the second fade runs from opaque back to transparent.
            var fromTween = flashParts.Reset(from, to, ViewConst.StoryAnimParam.BackgroundChangeDuration, callback: () => SetBackground(backgroundCommand), animationId: 1)
                .GetTween(false);
            var toTween = flashParts.Reset(to, from, ViewConst.StoryAnimParam.BackgroundChangeDuration, animationId: 1)
                .GetTween(false);
            flashParts.Reset(from, to, ViewConst.StoryAnimParam.BackgroundChangeDuration, animationId: 1);

            // The two fades play one after the other, each lasting BackgroundChangeDuration, and
            // the chain's own onComplete runs last.
            return new GoTweenChain(screenFadeTweenConfig)
                .append(fromTween)
                .append(toTween);
        }

        /// <summary>
        /// 背景を削除
        /// </summary>
        public void Clear()
        {
            // Releases the flash first so that it does not outlive the background, then returns
            // this object to the recycle pool.
            if (flashParts != null)
            {
                flashParts.Clear();
                flashParts = null;
            }
            ResourceManager.ReturnRecyclePool(gameObject);
        }

        /// <summary>
        /// 引数で指定した背景をトップ画面に表示する。
        /// </summary>
        /// <param name="command">設定する背景画像情報</param>
        private void SetBackground(StoryBackgroundCommand command)
        {
            // A command equal to the current one is skipped, so the same background is not added
            // again; info changes only when a new background is added.
            if (command.Equals(info))
            {
                return;
            }
            info = command;
            ScreenManager.AddBackground(command.AssetPath, ScreenManager.CurrentScreen.CacheKey);
        }

        /// <summary>
        /// 変更前のColorを取得
        /// </summary>
        /// <param name="colorType">使用カラー</param>
        /// <returns></returns>
        private static Color ConvertFromColor(StoryBackgroundChangeColor colorType)
        {
            // Black selects transparent black; any other value, White included, selects
            // transparent white.
            if (colorType == StoryBackgroundChangeColor.Black)
            {
                return ClearBlack;
            }
            return ClearWhite;
        }

        /// <summary>
        /// 変更後のColorを取得
        /// </summary>
        /// <param name="colorType">使用カラー</param>
        /// <returns></returns>
        private static Color ConvertToColor(StoryBackgroundChangeColor colorType)
        {
            // Black selects opaque black; any other value selects opaque white.
            if (colorType == StoryBackgroundChangeColor.Black)
            {
                return Black;
            }
            return White;
        }
    }
}
