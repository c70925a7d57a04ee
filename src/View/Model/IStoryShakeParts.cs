namespace Product.View.Model
{
    /// <summary>
    /// 画面揺れコマンドで揺らせるパーツ
    /// </summary>
    public interface IStoryShakeParts
    {
        /// <summary>
        /// 揺れのトゥイーンを作る
        /// </summary>
        AbstractGoTween Shake(StoryScreenShakeCommand command);

        /// <summary>
        /// 揺れを即時に止める
        /// </summary>
        void StopShake();
    }
}
