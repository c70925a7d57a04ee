namespace Product.View
{
    /// <summary>
    /// 画面の事前読み込み
    /// </summary>
    /// <remarks>
    /// ScreenManager calls Load before the screen is shown and waits, one frame at a time, until
    /// Done is true; the object is then handed to the screen, which reads it as BaseScreen.Preload.
    /// Load may be called again when the screen comes back through BackScreen, so it starts its
    /// count afresh each time.
    /// </remarks>
    public interface IPreload
    {
        /// <summary>
        /// 読み込みが完了したか
        /// </summary>
        bool Done { get; }

        /// <summary>
        /// 読み込み開始
        /// </summary>
        void Load();
    }
}
