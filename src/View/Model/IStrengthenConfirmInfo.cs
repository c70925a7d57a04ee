namespace Product.View.Model
{
    /// <summary>
    /// 育成確認画面に表示する情報
    /// </summary>
    /// <remarks>
    /// Built from a dry run result by UnitStrengthenModel.GetConfirmInfo and shown by
    /// UnitStrengthenConfirmContent before strengthening or a limit break is executed.
    /// </remarks>
    public interface IStrengthenConfirmInfo
    {
        /// <summary>
        /// キャラクタ種別名
        /// </summary>
        string CharacterTypeName { get; }

        /// <summary>
        /// 確認文
        /// </summary>
        string ConfirmText { get; }

        /// <summary>
        /// 警告文（警告がなければ空）
        /// </summary>
        string[] WarningTexts { get; }
    }
}
