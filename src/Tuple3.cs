namespace Product
{
    /// <summary>
    /// 三つの値の組
    /// </summary>
    /// <remarks>
    /// The three-value form of Tuple&lt;T1, T2&gt;: all values can be replaced after creation.
    /// </remarks>
    public class Tuple<T1, T2, T3>
    {
        /// <summary>
        /// 一つ目の値
        /// </summary>
        public T1 A { get; set; }

        /// <summary>
        /// 二つ目の値
        /// </summary>
        public T2 B { get; set; }

        /// <summary>
        /// 三つ目の値
        /// </summary>
        public T3 C { get; set; }

        private Tuple(T1 a, T2 b, T3 c)
        {
            this.A = a;
            this.B = b;
            this.C = c;
        }

        /// <summary>
        /// 生成
        /// </summary>
        public static Tuple<T1, T2, T3> Get(T1 a, T2 b, T3 c)
        {
            return new Tuple<T1, T2, T3>(a, b, c);
        }
    }
}
