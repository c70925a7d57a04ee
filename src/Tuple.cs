using System.Collections.Generic;

namespace Product
{
    /// <summary>
    /// 二つの値の組
    /// </summary>
    /// <remarks>
    /// Both values can be replaced after creation. Two tuples are equal when both values are
    /// equal, so a tuple made afresh with Get finds an entry keyed by an earlier one in a
    /// Dictionary.
    /// </remarks>
    public class Tuple<T1, T2>
    {
        /// <summary>
        /// 一つ目の値
        /// </summary>
        public T1 A { get; set; }

        /// <summary>
        /// 二つ目の値
        /// </summary>
        public T2 B { get; set; }

        private Tuple(T1 a, T2 b)
        {
            this.A = a;
            this.B = b;
        }

        /// <summary>
        /// 生成
        /// </summary>
        public static Tuple<T1, T2> Get(T1 a, T2 b)
        {
            return new Tuple<T1, T2>(a, b);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Tuple<T1, T2>;
            if (other == null)
            {
                return false;
            }
            return EqualityComparer<T1>.Default.Equals(this.A, other.A) &&
                   EqualityComparer<T2>.Default.Equals(this.B, other.B);
        }

        public override int GetHashCode()
        {
            int hashA = this.A == null ? 0 : EqualityComparer<T1>.Default.GetHashCode(this.A);
            int hashB = this.B == null ? 0 : EqualityComparer<T2>.Default.GetHashCode(this.B);
            return (hashA * 397) ^ hashB;
        }

        public override string ToString()
        {
            return string.Format("({0}, {1})", this.A, this.B);
        }
    }
}
