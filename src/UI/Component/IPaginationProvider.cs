using UnityEngine;

namespace Product.UI.Component
{
    /// <summary>
    /// BasicPagination にページを供給する。
    /// </summary>
    public interface IPaginationProvider
    {
        /// <summary>
        /// ページの数
        /// </summary>
        int Len { get; }

        /// <summary>
        /// ページ 1 つの大きさ
        /// </summary>
        Vector2 Size { get; }

        /// <summary>
        /// index 番目のページを作って返す。isActive は選択中のページか。範囲外なら null。
        /// </summary>
        IPage GetPage(int index, bool isActive);

        /// <summary>
        /// GetPage で作ったページを返却する。
        /// </summary>
        void ReturnCell(IPage page);
    }
}
