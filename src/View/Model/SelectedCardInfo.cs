/*
 * Pairs a chosen student card with a chosen yokai card and exposes the yokai's eject index.
 */
using System;

namespace Product.View.Model
{
    public class SelectedCardInfo
    {
        public SelectedCardInfo(StudentCardInfo studentCardInfo, YokaiCardInfo yokaiCardInfo)
        {
            StudentInfo = studentCardInfo;
            YokaiInfo = yokaiCardInfo;
        }

        public StudentCardInfo StudentInfo { get; private set; }
        public YokaiCardInfo YokaiInfo { get; private set; }
        /// <summary>
        /// Reads YokaiInfo.Index, so YokaiInfo must be non-null before this is read.
        /// </summary>
        public int YokaiEjectIndex { get { return YokaiInfo.Index; } }
    }
}
