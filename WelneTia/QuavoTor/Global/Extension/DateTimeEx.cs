/*
 * Converts between DateTime, Unix-epoch milliseconds and fixed text formats. It measures against a
 * UTC epoch and converts back to local time.
 */
using System;

namespace QuavoTor.Global.Extension
{
    /// <summary>
    /// 时间转换
    /// </summary>
    public static class DateTimeEx
    {
        private static readonly DateTime UtcStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// UTC 1970 起的毫秒数
        /// </summary>
        public static long ToUtcTimeLong(this DateTime time)
        {
            // ToUniversalTime treats Unspecified times as local, and the cast drops
            // sub-millisecond parts, so 1970-01-01 00:00:01 UTC gives 1000.
            return (long)(time.ToUniversalTime() - UtcStart).TotalMilliseconds;
        }

        /// <summary>
        /// 日期：yyyy-MM-dd
        /// </summary>
        public static string ToTodayString(this DateTime time)
        {
            return time.ToString("yyyy-MM-dd");
        }

        public static string ToTodayString(this DateTime? time)
        {
            // A null date gives null instead of text.
            return time?.ToTodayString();
        }

        /// <summary>
        /// 只留日期（当天零点）
        /// </summary>
        public static DateTime ToyyyyMMdd(this DateTime time)
        {
            // Keeps the Kind of the input.
            return time.Date;
        }

        public static string ToyyyyMMddHHmmss(this DateTime time)
        {
            return time.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// UTC 1970 起的毫秒数转为本地时间
        /// </summary>
        public static DateTime GetDateTime(this long utcTimeLong)
        {
            // 1000 gives 1970-01-01 00:00:01 UTC, which is then shifted to the machine's local
            // zone.
            return UtcStart.AddMilliseconds(utcTimeLong).ToLocalTime();
        }

        /// <summary>
        /// 解析日期文字，不能解析时为null
        /// </summary>
        public static DateTime? GetDateTime(this string text)
        {
            DateTime time;
            // Parses with the current culture; null or unparsable text gives null.
            return DateTime.TryParse(text, out time) ? time : null;
        }
    }
}
