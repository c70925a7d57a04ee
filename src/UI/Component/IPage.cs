using UnityEngine;

namespace Product.UI.Component
{
    /// <summary>
    /// BasicPagination に並べるページボタン
    /// </summary>
    public interface IPage
    {
        /// <summary>
        /// ページの RectTransform(配置に使う)
        /// </summary>
        RectTransform RectTransform { get; }

        /// <summary>
        /// ページが押された時のイベント
        /// </summary>
        OnClick ClickHandler { get; }

        /// <summary>
        /// 選択中のページかどうかの表示を切り替える
        /// </summary>
        void UpdateActive(bool isActive);
    }
}
