// Stands in for the maker's framework PrineNex.Common (not available): extension methods on DateTime and TimeSpan.
// In this namespace because every file that calls them imports it.
using System;
using System.Globalization;

namespace PrineNex.Common.Data.BusinessObjects
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Short date and short time of the current culture, e.g. "24.12.2024 14:30".
        /// </summary>
        public static string ToShortDateTimeString(this DateTime value)
        {
            return value.ToString("g", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The time without seconds and fractions (kind kept).
        /// </summary>
        public static DateTime Truncate(this DateTime value)
        {
            return new DateTime(value.Ticks - value.Ticks % TimeSpan.TicksPerMinute, value.Kind);
        }

        /// <summary>
        /// The span without seconds and fractions.
        /// </summary>
        public static TimeSpan Truncate(this TimeSpan value)
        {
            return new TimeSpan(value.Ticks - value.Ticks % TimeSpan.TicksPerMinute);
        }

        /// <summary>
        /// end - start measured in UTC, so a change of daylight saving time between the two local
        /// times is counted (local and unspecified times count as local).
        /// </summary>
        public static TimeSpan SubtractUTCDateTime(this DateTime end, DateTime start)
        {
            return ToUtc(end) - ToUtc(start);
        }

        private static DateTime ToUtc(DateTime value)
        {
            return value.Kind == DateTimeKind.Utc ? value : DateTime.SpecifyKind(value, DateTimeKind.Local).ToUniversalTime();
        }
    }
}
