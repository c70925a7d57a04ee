/*
 * Thin ItemInfo subclass for dormitory gifts that adds nothing but a Create factory.
 */
using Product.DM;

namespace Product.View.Model
{
    public class DormitoryGiftInfo : ItemInfo
    {
        private DormitoryGiftInfo(ItemVO vo) : base(vo)
        {
        }
        public static DormitoryGiftInfo Create(ItemVO vo)
        {
            return new DormitoryGiftInfo(vo);
        }
    }
}
