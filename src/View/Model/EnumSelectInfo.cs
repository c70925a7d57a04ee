using System;

namespace Product.View.Model
{
    /// <summary>
    /// 列挙型の全ての値から 1 つを選ぶ選択肢の一覧.
    /// </summary>
    public class EnumSelectInfo : SelectInfo
    {
        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="enumType">列挙型</param>
        /// <param name="activeValue">選択中の値</param>
        /// <param name="funcGetName">値の表示名(辞書キー)を返す</param>
        public EnumSelectInfo(Type enumType, Enum activeValue, Func<Enum, string> funcGetName)
            : this(enumType, activeValue, null, funcGetName)
        {
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="enumType">列挙型</param>
        /// <param name="activeValue">選択中の値</param>
        /// <param name="selectedValue">他で選択済みで、選択できない値(null なら無し)</param>
        /// <param name="funcGetName">値の表示名(辞書キー)を返す</param>
        public EnumSelectInfo(Type enumType, Enum activeValue, Enum selectedValue, Func<Enum, string> funcGetName)
            : base(CreateValues(enumType, activeValue, selectedValue, funcGetName))
        {
        }

        private static ValueInfo[] CreateValues(Type enumType, Enum activeValue, Enum selectedValue, Func<Enum, string> funcGetName)
        {
            // The values come in the order Enum.GetValues gives, which is by numeric value.
            Array enumValues = Enum.GetValues(enumType);
            var values = new ValueInfo[enumValues.Length];
            for (int i = 0; i < enumValues.Length; i++)
            {
                var value = (Enum)enumValues.GetValue(i);
                values[i] = new ValueInfo(value, funcGetName(value), value.Equals(activeValue), !value.Equals(selectedValue));
            }
            return values;
        }
    }
}
