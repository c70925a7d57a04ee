using System;
using Product.DM;

namespace Product.View
{
    /// <summary>
    /// 時刻ユーティリティ.
    /// </summary>
    public static class TimeUtil
    {
        /// <summary>
        /// ユニックス時刻文字列 -> HH:mm.
        /// </summary>
        /// <returns>HH:mm.</returns>
        /// <param name="timestamp">ユニックス時刻(秒）</param>
        public static string ConvertToHeaderTime(long timestamp)
        {
            return FormatTimestamp("HH:mm", timestamp);
        }

        /// <summary>
        /// ユニックス時刻文字列 -> yyyy/MM/dd HH:mm.
        /// </summary>
        /// <returns>yyyy/MM/dd HH:mm</returns>
        /// <param name="timestamp">ユニックス時刻（秒)</param>
        public static string ConvertToListViewDate(long timestamp)
        {
            return FormatTimestamp("yyyy/MM/dd HH:mm", timestamp);
        }

        /// <summary>
        /// ユニックス時刻文字列 -> yyyy/MM/dd HH:mm:ss.
        /// </summary>
        /// <returns>yyyy/MM/dd HH:mm:ss</returns>
        /// <param name="timestamp">ユニックス時刻（秒)</param>
        public static string ConvertToNotificationListViewDate(long timestamp)
        {
            return FormatTimestamp("yyyy/MM/dd HH:mm:ss", timestamp);
        }

        /// <summary>
        /// ユニックス時刻文字列 -> yyyy/MM/dd.
        /// </summary>
        /// <returns>yyyy/MM/dd</returns>
        /// <param name="timestamp">ユニックス時刻（秒)</param>
        public static string ConvertToMoneyHistoryDate(long timestamp)
        {
            return FormatTimestamp("yyyy/MM/dd", timestamp);
        }

        /// <summary>
        /// 残り時間　秒 -> 文字列.
        /// </summary>
        /// <returns>残り時間.</returns>
        /// <param name="seconds">秒.</param>
        public static string ConverToRestTime(long seconds)
        {
            // The cast to int truncates values above int.MaxValue seconds; the TimeSpan carries
            // days, but this method ignores them.
            var time = new TimeSpan(0, 0, (int)seconds);

            // Hours are folded into minutes, so 3725 seconds gives 62:05; Days are dropped, so any
            // span of a day or more shows only its remainder.
            var minute = time.Hours > 0 ? time.Hours * 60 + time.Minutes : time.Minutes;

            // string format
            // MM:SS
            return minute.ToString("00") + ":" + time.Seconds.ToString("00");
        }

        /// <summary>
        /// 残り時間　秒 -> 文字列.
        /// </summary>
        /// <returns>残り時間.</returns>
        /// <param name="seconds">秒.</param>
        public static string ConverToRestTimeByHourMinute(long seconds)
        {
            // Days are dropped, so 90000 seconds (25 hours) shows as 01:00.
            var time = new TimeSpan(0, 0, (int)seconds);

            // string format
            // HH:MM
            return time.Hours.ToString("00") + ":" + time.Minutes.ToString("00");
        }

        /// <summary>
        /// 時間　秒 -> 文字列.
        /// </summary>
        /// <returns>時間.</returns>
        /// <param name="seconds">秒.</param>
        public static string ConverToGuildLastLoginedAtTime(long seconds)
        {
            var time = new TimeSpan(0, 0, (int)seconds);
            // Thresholds are checked from largest to smallest; 30 days or more shows a fixed text
            // with no number.
            if (time.Days >= 30)
            {
                return Localizer.Localize("UI_TITLE_LAST_LOGINED_AT_OVER_MONTH");
            }
            else if (time.Days > 0)
            {
                return String.Format(Localizer.Localize("UI_TITLE_LAST_LOGINED_AT_OVER_DAY_FORMAT"), time.Days);
            }
            else if (time.Hours > 0)
            {
                return String.Format(Localizer.Localize("UI_TITLE_LAST_LOGINED_AT_OVER_HOUR_FORMAT"), time.Hours);
            }

            // Under one hour; 59 seconds gives 0 minutes.
            return String.Format(Localizer.Localize("UI_TITLE_LAST_LOGINED_AT_FORMAT"), time.Minutes);
        }

        /// <summary>
        /// ユニックス時刻文字列 -> M/d HH:mm.
        /// </summary>
        /// <returns>M/d HH:mm</returns>
        /// <param name="timestamp">ユニックス時刻（秒)</param>
        public static string ConvertToChatSendAt(long timestamp)
        {
            return FormatTimestamp("M/d\nHH:mm", timestamp);
        }

        /// <summary>
        /// 販売残り時間 秒 -> 文字列.
        /// </summary>
        /// <returns>残り時間.</returns>
        /// <param name="seconds">秒</param>
        public static string ConvertToSaleRemainTime(long seconds)
        {
            // Only the largest nonzero unit is shown: 90000 seconds gives 1 day, not 1 day 1 hour.
            var time = new TimeSpan(0, 0, (int)seconds);

            // 残り1日以上あり
            if (time.Days > 0)
            {
                //"UI_PARAM_PURCHASE_DEADLINE_DAY_FORMAT":販売終了まであと{0}日
                return String.Format(Localizer.Localize("UI_PARAM_PURCHASE_DEADLINE_DAY_FORMAT"), time.Days);
            }
            // 残り1時間以上
            if (time.Hours > 0)
            {
                //"UI_PARAM_PURCHASE_DEADLINE_HOUR_FORMAT"　販売終了まであと{0}時間
                return String.Format(Localizer.Localize("UI_PARAM_PURCHASE_DEADLINE_HOUR_FORMAT"), time.Hours);
            }

            //"UI_PARAM_PURCHASE_DEADLINE_MINUTE_FORMAT"　販売終了まであと{0}分
            return String.Format(Localizer.Localize("UI_PARAM_PURCHASE_DEADLINE_MINUTE_FORMAT"), time.Minutes);
        }

        /// <summary>
        /// タイムスタンプを指定フォーマットへ.
        /// </summary>
        /// <returns>フォーマットされたローカル時刻.</returns>
        /// <param name="format">Format.</param>
        /// <param name="timestamp">タイムスタンプ(秒）.</param>
        private static string FormatTimestamp(string format, long timestamp)
        {
            // Timestamp is seconds since the Unix epoch in UTC; the result is converted to the
            // device's local zone before formatting, so the same value prints differently across
            // time zones.
            var dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp).ToLocalTime();
            return dt.ToString(format);
        }

    }

}
