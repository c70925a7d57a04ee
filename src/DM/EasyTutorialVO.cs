/*
 * Defines tutorial page data. A base type carries the title, page index, asset path and text. A
 * subtype fills those fields from an easy-tutorial master row and adds the tutorial type. The base
 * type is also built directly from event tutorial rows.
 */
using Product.DM.Private;

namespace Product.DM
{
    /// <summary>
    /// Shared page shape for easy tutorials and event tutorials; EventTutorialVO constructs it
    /// straight from its own master rows, without a subtype.
    /// </summary>
    public class EasyTutorialBaseVO
    {
        /// <summary>
        /// タイトル
        /// </summary>
        public string Title { get; protected set; }

        /// <summary>
        /// ページ番号
        /// </summary>
        public int PageIndex { get; protected set; }

        /// <summary>
        /// アセットパス
        /// </summary>
        public string AssetPath { get; protected set; }

        /// <summary>
        /// 説明文
        /// </summary>
        public string Text { get; protected set; }

        public EasyTutorialBaseVO(string title,int pageIndex,string assetPath,string text)
        {
            Title=title;
            PageIndex = pageIndex;
            AssetPath = assetPath;
            Text = text;
        }
    }
    
    /// <summary>
    /// かんたんチュートリアルVO
    /// </summary>
    public class EasyTutorialVO : EasyTutorialBaseVO
    {
        /// <summary>
        /// かんたんチュートリアルの種別
        /// </summary>
        public EasyTutorialType EasyTutorialType { get; private set; }

        /// <summary>
        /// 簡単チュートリアルマスタのレコードから簡単チュートリアルVOを生成します。
        /// </summary>
        /// <param name="master">簡単チュートリアルマスタのレコード</param>
        public EasyTutorialVO(EasyTutorialMaster master):base(master.Title,master.PageIndex,master.AssetPath,master.Text)
        {
            // Only the tutorial type is set here; the other four fields arrive through the base
            // constructor.
            EasyTutorialType=master.EasyTutorialType;
        }
    }
}
