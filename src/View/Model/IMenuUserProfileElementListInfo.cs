namespace Product.View.Model
{
    /// <summary>
    /// プロフィール設定の選択リスト (キャラクター・ホーム背景) に並ぶ要素の情報
    /// </summary>
    public interface IMenuUserProfileElementListInfo
    {
    }
}
