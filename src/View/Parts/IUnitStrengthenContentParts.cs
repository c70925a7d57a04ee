using Product.View.Model;
using Product.View.Screen;

namespace Product.View.Parts
{
    /// <summary>
    /// 強化画面のタブごとのコンテンツ（カード強化・アイテム強化・リミットブレイク）
    /// </summary>
    /// <remarks>
    /// UnitStrengthenParts finds one on each content object, clears the selection of the tab being
    /// left, and activates and initializes the tab being shown.
    /// </remarks>
    public interface IUnitStrengthenContentParts
    {
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="model">強化モデル</param>
        /// <param name="unitStatusParts">ステータス表示</param>
        /// <param name="onShowUnitList">ユニットリストを開く処理</param>
        void Initialize(UnitStrengthenModel model, UnitStatusParts unitStatusParts, ShowStrengthenUnitList onShowUnitList);

        /// <summary>
        /// アクティブ状態の設定
        /// </summary>
        /// <param name="isActive">アクティブならtrue</param>
        void SetActive(bool isActive);

        /// <summary>
        /// 素材の全リセット
        /// </summary>
        void ResetSelectedFeeds();
    }
}
