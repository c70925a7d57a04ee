namespace Product.UI.Component
{
    /// <summary>
    /// NovelEffectのアニメーションの種類
    /// </summary>
    public enum NovelAnimationType
    {
        /// <summary>アニメーションなし（全文表示）</summary>
        None,
        /// <summary>文字ごとに震える</summary>
        RandomShake,
        /// <summary>一文字ずつ表示</summary>
        TypeWriter,
        /// <summary>一文字ずつフェードしながら表示</summary>
        TypeWriterFade,
    }
}
