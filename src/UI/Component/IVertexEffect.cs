using UnityEngine;
using UnityEngine.UI;

namespace Product.UI.Component
{
    /// <summary>
    /// テキストの頂点に掛けるエフェクト
    /// </summary>
    public interface IVertexEffect
    {
        /// <summary>
        /// エフェクトの色
        /// </summary>
        Color32 EffectColor { get; set; }

        /// <summary>
        /// 頂点にエフェクトを適用する
        /// </summary>
        void ApplyEffect(VertexHelper vh);
    }
}
