/*
 * Base for screens that show an explanation and guide, where each subclass supplies the
 * InformationType that GetInformation looks up.
 */
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 説明とガイドが表示できる画面のModelの基底クラス
    /// </summary>
    public abstract class InformationModel : EasyTutorialModel
    {
        protected abstract InformationType InformationType { get; }

        protected InformationModel() { }

        public InformationInfo GetInformation()
        {
            return new InformationInfo(InformationDM.GetInformation(this.InformationType));
        }
    }
}
