using System;

namespace EfficiencyTool.Common.Utils
{
    public enum TimestampEnum
    {
        MilliSecond,
        Millisecond = MilliSecond,
        Milliseconds = MilliSecond,
        Second,
        Seconds = Second,
        /// <summary>
        /// Seconds, the time read as UTC.
        /// </summary>
        UtcSecond
    }

    /// <summary>
    /// Unix timestamps: seconds unless a unit is given. Local times are converted to UTC
    /// first; UtcSecond takes the time as already UTC.
    /// </summary>
    public static class TimeStampUtil
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long ToTimestamp(this DateTime time, TimestampEnum unit = TimestampEnum.Second)
        {
            var utc = unit == TimestampEnum.UtcSecond ? DateTime.SpecifyKind(time, DateTimeKind.Utc) : time.ToUniversalTime();
            var span = utc - Epoch;
            return unit == TimestampEnum.MilliSecond ? (long)span.TotalMilliseconds : (long)span.TotalSeconds;
        }

        /// <summary>
        /// The timestamp of a date text; 0 when the text is no date.
        /// </summary>
        public static long ToTimestamp(this string time, TimestampEnum unit = TimestampEnum.Second)
        {
            return DateTime.TryParse(time, out var dt) ? dt.ToTimestamp(unit) : 0;
        }

        /// <summary>
        /// The local time of a timestamp.
        /// </summary>
        public static DateTime ToDateTime(this long timestamp, TimestampEnum unit = TimestampEnum.Second)
        {
            var utc = unit == TimestampEnum.MilliSecond ? Epoch.AddMilliseconds(timestamp) : Epoch.AddSeconds(timestamp);
            return unit == TimestampEnum.UtcSecond ? utc : utc.ToLocalTime();
        }
    }
}
