namespace Product.View.Model
{
    /// <summary>
    /// ストーリー画面の非表示モードで隠したり戻したりできるパーツ
    /// </summary>
    public interface IStoryAppearanceParts
    {
        /// <summary>
        /// 表示に戻す
        /// </summary>
        void Appear();

        /// <summary>
        /// 隠す
        /// </summary>
        void Disappear();
    }
}
