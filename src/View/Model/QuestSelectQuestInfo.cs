/*
 * Wraps a QuestVO for the quest selection screen. Each property reads the wrapped VO on every
 * access rather than copying values, so the data stays current with the VO. Drop items are mapped
 * into fresh QuestRewardItemInfo objects each time they are read.
 */
using System.Collections.Generic;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// クエスト選択・クエスト一つ分の情報
    /// </summary>
    public class QuestSelectQuestInfo
    {
        /// <summary>
        /// This is the only state; every property forwards to it.
        /// </summary>
        private readonly QuestVO vo;

        /// <summary>
        /// The constructor is private, so instances come only from Create.
        /// </summary>
        private QuestSelectQuestInfo(QuestVO vo)
        {
            this.vo = vo;
        }

        /// <summary>
        /// クエストVOから作る
        /// </summary>
        public static QuestSelectQuestInfo Create(QuestVO vo)
        {
            // A new wrapper is made on every call, and nothing is cached.
            return new QuestSelectQuestInfo(vo);
        }

        /// <summary>クエストID</summary>
        public int Id { get { return vo.QuestMId; } }

        /// <summary>クエスト名</summary>
        public string Name { get { return vo.Name; } }

        /// <summary>カテゴリ</summary>
        public QuestCategory Category { get { return vo.Category; } }

        /// <summary>難易度</summary>
        public QuestDifficulty Difficulty { get { return vo.Difficulty; } }

        /// <summary>消費するスタミナ（チャレンジは消費アイテム）の量</summary>
        public int ConsumeResourceAmount { get { return vo.ConsumeResourceAmount; } }

        /// <summary>消費アイテム（無い場合null）</summary>
        public ItemVO ConsumeItem { get { return vo.ConsumeItem; } }

        /// <summary>クリア済みか</summary>
        public bool IsClear { get { return vo.IsClear; } }

        /// <summary>推奨ランクに届いていないか</summary>
        public bool IsUnderRecommendRank { get { return vo.IsUnderRecommendRank; } }

        /// <summary>ドロップするアイテム（通常、追加の順）</summary>
        public List<QuestRewardItemInfo> DropItems
        {
            // Builds a new list on every read, so separate reads return separate lists and
            // objects. Changing the list does not affect the VO.
            get { return vo.DropItems.Select(d => new QuestRewardItemInfo(d)).ToList(); }
        }
    }
}
