using UnityEngine;

namespace Product.UI.Component
{
    /// <summary>
    /// リストにセルを供給する。
    /// BasicList / BasicFixedSizeList などが Len 個のセルを GetCell で作り、
    /// 不要になったセルを ReturnCell で返す。
    /// </summary>
    public interface ICellProvider
    {
        /// <summary>
        /// セルの数
        /// </summary>
        int Len { get; }

        /// <summary>
        /// セル 1 つの大きさ(固定サイズのリストは全セルがこの大きさ)
        /// </summary>
        Vector2 Size { get; }

        /// <summary>
        /// index 番目のセルを作って返す。範囲外なら null。
        /// </summary>
        RectTransform GetCell(int index);

        /// <summary>
        /// GetCell で作ったセルを返却する。
        /// </summary>
        void ReturnCell(GameObject cell);
    }
}
