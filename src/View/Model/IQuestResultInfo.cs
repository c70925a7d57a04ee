namespace Product.View.Model
{
    /// <summary>
    /// クエスト結果画面の各項目（QuestResultParts）に渡す情報
    /// 各項目は自分の情報クラスにキャストして使う
    /// </summary>
    public interface IQuestResultInfo
    {
    }
}
