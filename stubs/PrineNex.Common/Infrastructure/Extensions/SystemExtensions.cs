// Stands in for the maker's framework PrineNex.Common (not available): extension methods on
// System types with settings for how far they go.
// In this namespace because every file that calls them imports it.
using System;

namespace PrineNex.Common.Data.BusinessObjects
{
    public static class SystemExtensions
    {
        /// <summary>The unit a time is cut back to.</summary>
        public enum TruncateSettings
        {
            /// <summary>Midnight at the start of the day.</summary>
            AlignWithDay,
        }

        /// <summary>
        /// The time cut back to the start of the unit, e.g. 09:30 on a day becomes 00:00 on that
        /// day with AlignWithDay (kind kept).
        /// </summary>
        public static DateTime Truncate(this DateTime value, TruncateSettings settings)
        {
            switch (settings)
            {
                case TruncateSettings.AlignWithDay:
                    return value.Date;
                default:
                    throw new ArgumentOutOfRangeException("settings", settings, null);
            }
        }
    }
}
