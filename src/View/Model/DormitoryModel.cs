/*
 * Exposes dormitory fever state and the pat count from DormitoryDM, with the count formatted as
 * remaining/max, for example "3/10".
 */
using Product.DM;

namespace Product.View.Model
{
    public class DormitoryModel : EasyTutorialModel
    {
        public DormitoryModel()
        {
        }

        public static bool IsFever { get { return DormitoryDM.IsFever; } }
        public string PatCountText { get { return DormitoryDM.RemainPatAmount + "/" + DormitoryDM.MaxPatAmount; } }
    }
}
