using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// プロフィール設定の選択リスト (キャラクター・ホーム背景) のセルのパーツ
    /// </summary>
    public interface IMenuProfileElementParts
    {
        /// <summary>
        /// リストに並べるセルのRectTransform
        /// </summary>
        RectTransform CachedRectTransform { get; }

        /// <summary>
        /// セルをプールに戻す前に、情報との結び付きを外す
        /// </summary>
        void Clear();
    }
}
