/*
 * Provides a Unix-seconds clock that is independent of the device clock after startup. A base
 * timestamp is captured once, and Now adds the whole seconds of Time.realtimeSinceStartup elapsed
 * since then. Update rebases both readings. The other helpers convert timestamps to app-local wall
 * time by adding AppConst.AppTzOffset hours to UTC before computing day or month boundaries and
 * HHMM comparisons.
 */
using System;
using Product.DM;
using UnityEngine;

namespace Product
{
    public static class Clock
    {
        private static DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Seconds since the Unix epoch at the last rebase, paired with the realtime reading taken
        /// at that moment.
        /// </summary>
        private static long lastUpdatedNow;
        private static float lastUpdatedRealtimeSinceStartup;

        private const int DaytimeStart = 6;
        private const int DaytimeEnd = 18;

        private const int Minute = 60;
        private const int Hour = 3600;
        public const int Day = 86400;

        static Clock()
        {
            // 静的コンストラクタ:
            // Android端末でDateTime.Nowが起動直後だと正しく取れない事があるのでUTCとして取得して保持
            var now = System.DateTime.UtcNow;
            lastUpdatedNow = (long)(now - epoch).TotalSeconds;

            // 起動してから経過した時間は正確に取れるのでepochからの差とあわせて現在時刻を取得する
            lastUpdatedRealtimeSinceStartup = Time.realtimeSinceStartup;
        }

        public static long Now()
        {
            // Example: base 1000 taken at realtime 5.0 and read at 12.7 gives 1000 + (long)7.7 =
            // 1007.
            return lastUpdatedNow + (long)(Time.realtimeSinceStartup - lastUpdatedRealtimeSinceStartup);
        }

        public static bool IsDaytime()
        {
            // Unlike the other helpers, this reads the device's local clock rather than Now with
            // the app offset; hours 6 through 17 count as daytime.
            int hour = System.DateTime.Now.Hour;
            return DaytimeStart <= hour && hour < DaytimeEnd;
        }

        public static void Update(long now)
        {
            lastUpdatedNow = now;
            lastUpdatedRealtimeSinceStartup = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// 現在の時刻がstartTimeStr ～ endTimeStr の時間内にあるか
        /// </summary>
        /// <param name="now"></param>
        /// <param name="startTimeStr">開始時刻 "HHMM"</param>
        /// <param name="endTimeStr">終了時刻 "HHMM"</param>
        /// <returns></returns>
        public static bool IsBetweenTime(long now, string startTimeStr, string endTimeStr)
        {
            var date = epoch.AddSeconds(now) + new TimeSpan(AppConst.AppTzOffset, 0, 0);

            int timestamp = date.Hour * Minute + date.Minute;
            int start = int.Parse(startTimeStr.Substring(0, 2)) * Minute + int.Parse(startTimeStr.Substring(2, 2));
            int end = int.Parse(endTimeStr.Substring(0, 2)) * Minute + int.Parse(endTimeStr.Substring(2, 2));

            // Works in minutes of the day. Example 2200 to 0500: start 1320 and end 300, so end <
            // start selects the wrapping test; 23:30 (1410) and 04:00 (240) are inside, 12:00
            // (720) is not. Equal start and end always give false.
            return (start <= timestamp && timestamp < end) || (end < start && (start <= timestamp || timestamp < end));
        }

        /// <summary>
        /// ある時間となるまでの時間差
        /// </summary>
        /// <param name="timestamp"></param>
        /// <param name="timeStr">次の時刻 "HHMM"</param>
        /// <returns></returns>
        public static long TimeDiff(long timestamp, string timeStr)
        {
            var date = epoch.AddSeconds(timestamp) + new TimeSpan(AppConst.AppTzOffset, 0, 0);

            int timestampSecond = date.Hour * Hour + date.Minute * Minute;
            int nextSecond = int.Parse(timeStr.Substring(0, 2)) * Hour + int.Parse(timeStr.Substring(2, 2)) * Minute;

            // Seconds are dropped from the current time, and an exact match yields a full Day.
            // Example: 10:30 with 0900 gives 86400 - 37800 + 32400 = 81000.
            return timestampSecond < nextSecond ? nextSecond - timestampSecond : Clock.Day - timestampSecond + nextSecond;
        }

        /// <summary>
        /// 月はじめの時刻
        /// </summary>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        public static long GetFirstTimestampInMonth(long? timestamp = null)
        {
            timestamp = timestamp.HasValue ? timestamp.Value : Now();
            var date = epoch.AddSeconds(timestamp.Value) + new TimeSpan(AppConst.AppTzOffset, 0, 0);
            // Midnight of the first day in app-local time, shifted back by the offset so the
            // result is again a UTC epoch value.
            var fisrt = new DateTime(date.Year, date.Month, 1, 0, 0, 0) - new TimeSpan(AppConst.AppTzOffset, 0, 0);
            return (long)(fisrt - epoch).TotalSeconds;
        }

        /// <summary>
        /// 日の始まりの時刻
        /// </summary>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        public static long GetFirstTimestampInDay(long? timestamp = null)
        {
            timestamp = timestamp.HasValue ? timestamp.Value : Now();
            var date = epoch.AddSeconds(timestamp.Value) + new TimeSpan(AppConst.AppTzOffset, 0, 0);
            var fisrt = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0) - new TimeSpan(AppConst.AppTzOffset, 0, 0);
            return (long)(fisrt - epoch).TotalSeconds;
        }

        /// <summary>
        /// 今月かどうか
        /// 日を含めたい場合はGetFirstTimestampInDayを使う
        /// </summary>
        /// <param name="timestamp"></param>
        /// <returns></returns>
        public static bool IsWhetherThisMonth(long timestamp)
        {
            var ofs = new TimeSpan(AppConst.AppTzOffset, 0, 0);
            var input = epoch.AddSeconds(timestamp) + ofs;
            var now = epoch.AddSeconds(Now()) + ofs;

            var inputDate = new DateTime(input.Year, input.Month, 1, 0, 0, 0) - ofs;
            var nowDate = new DateTime(now.Year, now.Month, 1, 0, 0, 0) - ofs;

            // Two timestamps are in the same month exactly when their app-local month starts
            // match.
            return (long)(inputDate - epoch).TotalSeconds == (long)(nowDate - epoch).TotalSeconds;
        }

        /// <summary>
        /// 直近のhour時のタイムスタンプを取得
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static long LastTimestampAtByHour(int hour)
        {
            long timestamp = Clock.GetFirstTimestampInDay() + hour * Hour;
            if (Clock.Now() < timestamp)
            {
                // If today's hour has not arrived yet, yesterday's occurrence is returned; for
                // example, hour 5 at 03:00 local gives 05:00 of the previous day.
                timestamp -= Day;
            }

            return timestamp;
        }

        /// <summary>
        /// 次にtimeStrで指定された時刻になる時間
        /// </summary>
        /// <param name="timeStr"></param>
        /// <returns></returns>
        public static long GetNextDateTime(string timeStr)
        {
            var now = Clock.Now();
            var dt = epoch.AddSeconds(Clock.Now()) + new TimeSpan(AppConst.AppTzOffset, 0, 0);
            int timestampSec = dt.Hour * Hour + dt.Minute * Minute + dt.Second;
            // Subtracting the local seconds of the day from now yields the epoch value of the
            // current app-local midnight.
            long firstSec = now - timestampSec;
            long nextDtSec = int.Parse(timeStr.Substring(0, 2)) * Hour + int.Parse(timeStr.Substring(2, 2)) * Minute + firstSec;

            // A time equal to now is returned as is; only a time already passed moves to tomorrow.
            return now > nextDtSec ? nextDtSec + Day : nextDtSec;
        }
    }
}
