using UnityEngine;

namespace Product.UI.Component
{
    /// <summary>
    /// カルーセルにセルを供給する。
    /// BasicCarousel / DraggableCarousel が GetCell でセルを作り、
    /// 画面から外れたセルを ReturnCell で返す。
    /// </summary>
    public interface ICarouselProvider
    {
        /// <summary>
        /// セルの数(丸UIの数にもなる)
        /// </summary>
        int Len { get; }

        /// <summary>
        /// セル 1 つの大きさ
        /// </summary>
        Vector2 Size { get; }

        /// <summary>
        /// index 番目のセルを作って返す。範囲外なら null。
        /// </summary>
        CanvasGroup GetCell(int index);

        /// <summary>
        /// GetCell で作ったセルを返却する。
        /// </summary>
        void ReturnCell(GameObject cell);
    }
}
