/*
 * Holds a terms type and a getter for its base URL. Each read of Url calls the getter and appends
 * Clock.Now() after a question mark, rather than using a URL fixed at construction.
 */
using System;

namespace Product.DM
{

    /// <summary>
    /// Terms.
    /// </summary>
    public class TermsVO
    {
        private Func<string> baseUrlGetter;

        public TermsVO(TermsType type, Func<string> baseUrlGetter)
        {
            this.Type = type;
            this.baseUrlGetter = baseUrlGetter;
        }

        /// <summary>
        /// The type.
        /// </summary>
        public TermsType Type { get; private set; }

        /// <summary>
        /// The URL.
        /// </summary>
        public string Url
        {
            get { return string.Format("{0}?{1}", baseUrlGetter(), Clock.Now()); }
        }
    }
}
