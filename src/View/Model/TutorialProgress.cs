namespace Product.View.Model
{
    /// <summary>
    /// チュートリアル進捗
    /// </summary>
    /// <remarks>
    /// The steps in the order a new player goes through them; TutorialModel picks the first one not
    /// yet done, and BaseScreen.MoveNextSceneInTutorial moves to its scene.
    /// </remarks>
    public enum TutorialProgress
    {
        /// <summary>
        /// チュートリアルストーリー1
        /// </summary>
        Story1,
        /// <summary>
        /// チュートリアルストーリー2
        /// </summary>
        Story2,
        /// <summary>
        /// チュートリアルクエスト
        /// </summary>
        Quest,
        /// <summary>
        /// チュートリアルストーリー3
        /// </summary>
        Story3,
        /// <summary>
        /// 名前入力
        /// </summary>
        InputUserName,
        /// <summary>
        /// チュートリアル終了
        /// </summary>
        End,
    }
}
