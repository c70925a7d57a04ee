namespace Product.View.Model
{
    /// <summary>
    /// クエスト中にカード詳細（ステータス・スキル一覧）として表示するカードの情報
    /// 生徒カード・妖怪カードが実装する
    /// </summary>
    public interface IQuestCardInfo
    {
        /// <summary>名前</summary>
        string Name { get; }

        /// <summary>レベル</summary>
        int Level { get; }

        /// <summary>攻撃力</summary>
        int Offense { get; }

        /// <summary>防御力</summary>
        int Defence { get; }

        /// <summary>レアリティ</summary>
        int Rarity { get; }

        /// <summary>進化済みか</summary>
        bool IsEvolution { get; }

        /// <summary>ステータス表示用のカード画像のアセットパス</summary>
        string CardStatusAssetPath { get; }

        /// <summary>スキル（空きはnull）</summary>
        SkillInfo[] Skills { get; }
    }
}
