using System;

namespace Product
{
    /// <summary>
    /// リソースキャッシュキー
    /// </summary>
    /// <remarks>
    /// AssetBundle内のキャッシュ情報をまとめてアンロードするのに使われます
    /// 関連したリソースは必ず同じキーを指定するようにしてください
    /// 複数キーを指定する場合はビットフラグで対応してください
    /// 名前空間は[Product]です
    /// </remarks>
    [Flags]
    public enum ResourceCacheKey
    {
        /// <summary>
        /// 共通リソースキャッシュキー
        /// </summary>
        Common = 0x0001,
        /// <summary>
        /// オープニングリソースキャッシュキー
        /// </summary>
        Opening = 0x0002,
        /// <summary>
        /// タイトルリソースキャッシュキー
        /// </summary>
        Title = 0x0004,
        /// <summary>
        /// ロードリソースキャッシュキー
        /// </summary>
        Loading = 0x0008,
        /// <summary>
        /// ホームシーンリソースキャッシュキー
        /// </summary>
        Home = 0x0010,
        /// <summary>
        /// クエスト選択リソースキャッシュキー
        /// </summary>
        QuestSelect = 0x0020,
        /// <summary>
        /// クエスト画面リソースキャッシュキー
        /// </summary>
        Quest = 0x0040,
        /// <summary>
        /// アイテムリソースキャッシュキー
        /// </summary>
        Item = 0x0080,
        /// <summary>
        /// 一覧シーンリソースキャッシュキー
        /// </summary>
        StoryList = 0x0100,
        /// <summary>
        /// ノベルシーンリソースキャッシュキー
        /// </summary>
        Story = 0x0200,
        /// <summary>
        /// 寮画面リソースキャッシュキー
        /// </summary>
        Dormitory = 0x0400,
        /// <summary>
        /// ユニット画面リソースキャッシュキー
        /// </summary>
        Unit = 0x0800,
        /// <summary>
        /// ユニットカード画面リソースキャッシュキー
        /// </summary>
        UnitCard = 0x1000,
        /// <summary>
        /// ユニット強化リソースキャッシュキー
        /// </summary>
        StrengthenUnit = 0x2000,
        /// <summary>
        /// カードビューワーリソースキャッシュキー
        /// </summary>
        CardViewer = 0x4000,
        /// <summary>
        /// ショップリソースキャッシュキー
        /// </summary>
        Shop = 0x8000,
        /// <summary>
        /// デッキ設定リソースキャッシュキー
        /// </summary>
        Deck = 0x10000,
        /// <summary>
        /// ガチャリソースキャッシュキー
        /// </summary>
        Gacha = 0x20000,
        /// <summary>
        /// ユーザープロフィールリソースキャッシュキー
        /// </summary>
        UserProfile = 0x40000,
        /// <summary>
        /// ギルドリソースキャッシュキー
        /// </summary>
        Guild = 0x80000,
        /// <summary>
        /// ログインボーナスリソースキャッシュキー
        /// </summary>
        LoginBonus = 0x100000,
        /// <summary>
        /// 進化確認リソースキャッシュキー
        /// </summary>
        EvolutionConfirm = 0x200000,
        /// <summary>
        /// ユニットボイスキャッシュキー
        /// </summary>
        UnitVoice = 0x400000,
        /// <summary>
        /// TMPPOキャッシュキー
        /// </summary>
        Tmp = 0x800000,
        /// <summary>
        /// 全リソースキャッシュキー
        /// </summary>
        All = 0xFFFFFF,
    }
}
