using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// ヘルプ (よくあるご質問) 情報クラス
    /// ViewクラスとDMのVOの仲介役
    /// </summary>
    public class HelpInfo
    {
        public HelpInfo(HelpVO vo)
        {
            Title = vo.Title;
            TitleKey = vo.TitleKey;
            Description = vo.Description;
        }

        /// <summary>
        /// 表示用のタイトル
        /// </summary>
        public string Title { get; private set; }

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
