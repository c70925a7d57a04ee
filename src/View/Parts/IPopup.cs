using UnityEngine;

namespace Product.View.Parts
{
    /// <summary>
    /// ポップアップに載せるコンテンツ
    /// </summary>
    /// <remarks>
    /// A popup frame (PopupBaseParts, WithAnimPopupParts) calls Create, puts the object under its
    /// own root, then calls Initialize with itself; after that it passes on its open and close
    /// events in the order OnOpen, OnOpened, OnClose, OnClosed.
    /// </remarks>
    public interface IPopup
    {
        /// <summary>
        /// 表示物を生成する
        /// </summary>
        GameObject Create();

        /// <summary>
        /// 生成物を親ポップアップに配置した後の初期化
        /// </summary>
        void Initialize(BasePopupParts parts);

        /// <summary>
        /// 開き始め
        /// </summary>
        void OnOpen();

        /// <summary>
        /// 開き終わり
        /// </summary>
        void OnOpened();

        /// <summary>
        /// 閉じ始め
        /// </summary>
        void OnClose();

        /// <summary>
        /// 閉じ終わり
        /// </summary>
        void OnClosed();
    }
}
