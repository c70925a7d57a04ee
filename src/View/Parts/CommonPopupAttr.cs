using System;

namespace Product.View.Parts
{
    /// <summary>
    /// 共通ポップアップの属性
    /// </summary>
    /// <remarks>
    /// Flags, combined with |; PopupBaseParts tests each one with a mask.
    /// </remarks>
    [Flags]
    public enum CommonPopupAttr
    {
        /// <summary>
        /// 指定なし（閉じるボタンなし、フレームあり）
        /// </summary>
        None = 0,
        /// <summary>
        /// 閉じるボタンを表示する
        /// </summary>
        ShowCloseButton = 1 << 0,
        /// <summary>
        /// フレーム画像を表示しない
        /// </summary>
        HideFrame = 1 << 1,
        /// <summary>
        /// 実行を促すボタンを出さない（進化できない時の確認など）
        /// </summary>
        NoComeOnYouButton = 1 << 2,
    }
}
