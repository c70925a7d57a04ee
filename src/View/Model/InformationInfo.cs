using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// 画面の説明 (インフォメーション) 情報クラス
    /// ViewクラスとDMのVOの仲介役
    /// </summary>
    public class InformationInfo
    {
        public InformationInfo(InformationVO vo)
        {
            TitleKey = vo.TitleKey;
            Description = vo.Description;
        }

        /// <summary>
        /// タイトルの辞書キー
        /// </summary>
        public string TitleKey { get; private set; }

        /// <summary>
        /// 説明文
        /// </summary>
        public string Description { get; private set; }
    }
}
