/*
 * Base for event story episodes. It fixes the episode type to Event, passes the shared fields to
 * StoryEpisodeBaseInfo, and keeps the event kind and a reward ItemInfo built from the reward item
 * id and amount. Create is the entry point and picks the subclass from the VO's kind.
 */
using Product.DM;
using System;

namespace Product.View.Model
{
    /// <summary>
    /// ストーリーのイベント話情報抽象クラス
    /// ViewクラスとDMのBO/VOの仲介役
    /// </summary>
    public abstract class StoryEventEpisodeInfo : StoryEpisodeBaseInfo
    {
        /// <summary>
        /// 話の種類を取得
        /// </summary>
        public override StoryEpisodeType EpisodeType { get { return StoryEpisodeType.Event; } }
        /// <summary>
        /// イベント種別を取得
        /// </summary>
        public EventKind Kind { get; private set; }
        /// <summary>
        /// 報酬アイテムを取得
        /// </summary>
        public ItemInfo RewardItem { get; private set; }

        /// <summary>
        /// Protected, so instances come from Create or a subclass; the shown subclasses call this
        /// first and then set their own unlock text.
        /// </summary>
        protected StoryEventEpisodeInfo(StoryEventEpisodeVO vo)
            : base(vo.Id, vo.Index, vo.Name, vo.Title, vo.IsRead, vo.IsLock)
        {
            // イベント種別
            Kind = vo.Kind;
            // 報酬アイテム
            RewardItem = new ItemInfo(vo.RewardItemMId, vo.RewardItemAmount);
        }

        /// <summary>
        /// イベント種別に対応したイベント話情報クラスを作成
        /// </summary>
        /// <param name="vo">ストーリーのイベント話価値オブジェクト</param>
        /// <returns>イベント話情報クラス</returns>
        public static StoryEventEpisodeInfo Create(StoryEventEpisodeVO vo)
        {
            // ItemCollect and GvgPoint are the only kinds handled; any other kind throws
            // NotImplementedException with the kind in the message.
            switch (vo.Kind)
            {
                case EventKind.ItemCollect:
                    return new StoryItemCollectEventEpisodeInfo(vo);
                case EventKind.GvgPoint:
                    return new StoryGvgPointEpisodeInfo(vo);
                default:
                    throw new NotImplementedException(string.Format("event kind {0} is not implement.", vo.Kind));
            }
        }
    }
}
