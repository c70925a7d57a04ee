/*
 * Wraps a StageVO for the quest selection list and copies none of its values. Every property reads
 * the VO when it is accessed, so DropRateUp and RemainTime give the VO's current values on each
 * read. Instances are made through Create.
 */
using System;
using Product.DM;

namespace Product.View.Model
{
    /// <summary>
    /// クエスト選択・ステージ一つ分の情報
    /// </summary>
    public class QuestSelectStageInfo
    {
        private readonly StageVO vo;

        private QuestSelectStageInfo(StageVO vo)
        {
            this.vo = vo;
        }

        /// <summary>
        /// ステージVOから作る
        /// </summary>
        public static QuestSelectStageInfo Create(StageVO vo)
        {
            return new QuestSelectStageInfo(vo);
        }

        /// <summary>ステージID</summary>
        public int Id { get { return vo.Id; } }

        /// <summary>ステージ名</summary>
        public string Name { get { return vo.Name; } }

        /// <summary>説明</summary>
        public string Description { get { return vo.Description; } }

        /// <summary>ステージ画像のアセットパス</summary>
        public string ImageAssetPath { get { return vo.AssetPath; } }

        /// <summary>ドロップ率アップ中か（読むたびに現在時刻で判定）</summary>
        public bool DropRateUp { get { return vo.DropRateUp; } }

        /// <summary>
        /// 終了までの残り時間のテキスト（読むたびに現在時刻で計算）
        /// </summary>
        /// <remarks>
        /// A day or more shows days and hours, less than a day hours and minutes.
        /// </remarks>
        public string RemainTime
        {
            get
            {
                // RemainTime is read as seconds. For example, 93,600 seconds is 1 day and 2 hours,
                // so the day/hour format gets 1 and 2. 5,400 seconds has 0 days and falls through
                // to the hour/minute text.
                var time = TimeSpan.FromSeconds(vo.RemainTime);
                if (0 < time.Days)
                {
                    return string.Format(Localizer.Localize("UI_PARAM_REMAIN_DAY_HOUR_FORMAT"), time.Days, time.Hours);
                }
                // The raw seconds from the VO go to TimeUtil, not the TimeSpan built above.
                return string.Format(Localizer.Localize("UI_PARAM_REMAIN_TIME_FORMAT"), TimeUtil.ConverToRestTimeByHourMinute(vo.RemainTime));
            }
        }
    }
}
