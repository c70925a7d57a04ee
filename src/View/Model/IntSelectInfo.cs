/*
 * Builds a SelectInfo from a plain int array. Both constructors pass the values to the base class
 * through CreateValues. CreateValues wraps each int in a ValueInfo that holds its display name, an
 * active flag and a selectable flag. The second constructor also marks one value, taken elsewhere,
 * as not selectable.
 */
using System;

namespace Product.View.Model
{
    /// <summary>
    /// 整数の一覧から 1 つを選ぶ選択肢の一覧.
    /// </summary>
    public class IntSelectInfo : SelectInfo
    {
        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="values">選択肢の値(表示順)</param>
        /// <param name="activeValue">選択中の値</param>
        /// <param name="funcGetName">値の表示名を返す</param>
        public IntSelectInfo(int[] values, int activeValue, Func<int, string> funcGetName)
            : base(CreateValues(values, activeValue, null, funcGetName))
        {
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="values">選択肢の値(表示順)</param>
        /// <param name="activeValue">選択中の値</param>
        /// <param name="selectedValue">他で選択済みで、選択できない値</param>
        /// <param name="funcGetName">値の表示名を返す</param>
        public IntSelectInfo(int[] values, int activeValue, int selectedValue, Func<int, string> funcGetName)
            : base(CreateValues(values, activeValue, selectedValue, funcGetName))
        {
        }

        /// <summary>
        /// The first constructor passes null for selectedValue. An int compared with a null int? is
        /// never equal, so in that case every value stays selectable.
        /// </summary>
        private static ValueInfo[] CreateValues(int[] values, int activeValue, int? selectedValue, Func<int, string> funcGetName)
        {
            var infos = new ValueInfo[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // funcGetName is called once per value, in display order. For example, values
                // {1,2,3}, activeValue 2 and selectedValue 3 give 1 not active and selectable, 2
                // active and selectable, and 3 not active and not selectable. Duplicate values
                // each become their own entry.
                infos[i] = new ValueInfo(values[i], funcGetName(values[i]), values[i] == activeValue, values[i] != selectedValue);
            }
            return infos;
        }
    }
}
