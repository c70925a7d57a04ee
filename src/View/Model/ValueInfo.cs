namespace Product.View.Model
{
    /// <summary>
    /// 選択肢 1 つ分の値.
    /// </summary>
    public class ValueInfo
    {
        /// <summary>
        /// 選択肢の初期化.
        /// </summary>
        /// <param name="value">選択肢の値</param>
        /// <param name="name">表示名(辞書キー)</param>
        /// <param name="isSelected">初めから選択中か</param>
        /// <param name="isSelectable">選択できるか(できない選択肢はグレー表示)</param>
        public ValueInfo(object value, string name, bool isSelected, bool isSelectable)
        {
            Value = value;
            Name = name;
            IsSelectable = isSelectable;
            IsSelected = new BindableObject<bool>(isSelected);
        }

        /// <summary>
        /// 値.
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// 表示名(辞書キー).
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 選択できるか.
        /// </summary>
        public bool IsSelectable { get; private set; }

        /// <summary>
        /// 選択中か. 変更はハンドラーで受け取れる.
        /// </summary>
        public BindableObject<bool> IsSelected { get; private set; }
    }
}
