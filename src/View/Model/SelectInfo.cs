namespace Product.View.Model
{
    /// <summary>
    /// 選択肢の一覧. 選択中の値は 1 つまで.
    /// </summary>
    public abstract class SelectInfo
    {
        protected SelectInfo(ValueInfo[] values)
        {
            Values = values;
        }

        /// <summary>
        /// 選択肢(表示順).
        /// </summary>
        public ValueInfo[] Values { get; private set; }

        /// <summary>
        /// 選択を試みる. 選択できない値なら何もせず false を返す.
        /// 選択した値以外は選択解除する.
        /// </summary>
        public bool TrySelect(ValueInfo value)
        {
            if (value == null || !value.IsSelectable)
            {
                return false;
            }

            // The others are cleared first, so at most one value is selected when the handlers run.
            for (int i = 0; i < Values.Length; i++)
            {
                if (Values[i] != value)
                {
                    Values[i].IsSelected.Value = false;
                }
            }
            value.IsSelected.Value = true;

            return true;
        }
    }
}
