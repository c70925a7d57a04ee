/*
 * Holds one page of a short tutorial: title, page index, image path, text, and whether the last
 * page closes the tutorial. Instances are made only through the Create overloads.
 */
namespace Product.View.Model
{
    using Product.DM;

    public class EasyTutorialInfo
    {
        #region --- property ---

        public string Title { get; private set; }

        public int PageIndex { get; private set; }

        public string AssetPath { get; private set; }

        public string Text { get; private set; }

        public bool IsLastPageClose
        {
            get; private set;
        }
        #endregion

        private EasyTutorialInfo(EasyTutorialBaseVO vo, bool isLastPageClose)
        {
            this.Title = vo.Title;
            this.PageIndex = vo.PageIndex;
            this.AssetPath = vo.AssetPath;
            this.Text = vo.Text;
            IsLastPageClose = isLastPageClose;
        }

        public static EasyTutorialInfo Create(EasyTutorialBaseVO vo)
        {
            // Without the flag the last page closes the tutorial by default.
            return new EasyTutorialInfo(vo,true);
        }

        public static EasyTutorialInfo Create(EasyTutorialBaseVO vo,bool isLastPageClose)
        {
            return new EasyTutorialInfo(vo, isLastPageClose);
        }
    }
}
