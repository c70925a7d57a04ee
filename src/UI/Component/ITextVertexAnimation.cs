using UnityEngine.UI;

namespace Product.UI.Component
{
    /// <summary>
    /// テキストの頂点を動かすアニメーション（NovelEffectが使う）
    /// </summary>
    public interface ITextVertexAnimation
    {
        /// <summary>
        /// 表示される文字数
        /// </summary>
        int TotalCharCount { get; set; }

        /// <summary>
        /// 頂点にアニメーションを適用する
        /// </summary>
        /// <param name="vh">テキストの頂点</param>
        /// <param name="totalProgress">全体の進み具合(0～1)</param>
        /// <param name="perProgress">今の文字の進み具合(0～1)</param>
        void ApplyAnimation(VertexHelper vh, float totalProgress, float perProgress);
    }
}
