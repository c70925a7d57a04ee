/*
 * Wraps a character's care progress. The level and point values are copied when the object is
 * built, while CanCare, NextCareAt and RemainAt read live from the held data object, so they
 * follow any change made to it. A new instance is built through Create whenever a character's data
 * is updated.
 */
using Product.DM;

namespace Product.View.Model
{
    public class DormitoryCharacterCareInfo
    {
        private CharacterCareInfoVO vo;

        private DormitoryCharacterCareInfo(CharacterCareInfoVO vo)
        {
            this.vo = vo;

            Lv = vo.Lv;
            MaxLv = vo.MaxLv;
            NextPoint = vo.NextPoint;
            NextPointRate = vo.NextPointRate;
            TotalPoint = vo.TotalPoint;
        }

        #region --- property ---

        public int Lv { get; private set; }

        public int MaxLv { get; private set; }

        public int NextPoint { get; private set; }

        public int TotalPoint { get; private set; }

        public float NextPointRate { get; private set; }

        /// <summary>
        /// True only when the level equals MaxLv exactly.
        /// </summary>
        public bool IsMaxLv { get { return (Lv == MaxLv); } }

        public bool CanCare { get { return vo.CanCare; } }

        public long NextCareAt { get { return vo.NextCareAt; } }

        public long RemainAt { get { return vo.RemainAt; } }

        #endregion

        public static DormitoryCharacterCareInfo Create(CharacterCareInfoVO vo)
        {
            return new DormitoryCharacterCareInfo(vo);
        }
    }
}
