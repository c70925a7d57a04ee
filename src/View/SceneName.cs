namespace Product.View
{
    /// <summary>
    /// シーン名
    /// </summary>
    /// <remarks>
    /// Each name is what <c>UnityEngine.SceneManagement.SceneManager.LoadScene</c> is given through
    /// <c>ToString()</c>; the scene it loads carries the component named <c>{name}Scene</c> in
    /// Product.View.Scene, so Opening loads OpeningScene.
    /// </remarks>
    public enum SceneName
    {
        /// <summary>
        /// オープニング（起動直後のロゴと注意書き）
        /// </summary>
        Opening,
        /// <summary>
        /// タイトル
        /// </summary>
        Title,
        /// <summary>
        /// アセットバンドルのダウンロード
        /// </summary>
        Loading,
        /// <summary>
        /// ホーム
        /// </summary>
        Home,
        /// <summary>
        /// 寮
        /// </summary>
        Dormitory,
        /// <summary>
        /// ユニット
        /// </summary>
        Unit,
        /// <summary>
        /// ストーリー一覧
        /// </summary>
        StoryList,
        /// <summary>
        /// ストーリー再生
        /// </summary>
        Story,
        /// <summary>
        /// クエスト選択
        /// </summary>
        QuestSelect,
        /// <summary>
        /// クエスト（バトル）
        /// </summary>
        Quest,
        /// <summary>
        /// ガチャ
        /// </summary>
        Gacha,
        /// <summary>
        /// ガチャ演出と結果
        /// </summary>
        GachaResult,
        /// <summary>
        /// ギルド
        /// </summary>
        Guild,
    }
}
