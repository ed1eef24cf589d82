// Stands in for the maker's framework PrineNex.Common (not available): extension methods on system types that take a setting.
// In this namespace because the files that call them import it (as they do for DateTimeExtensions).
using System;

namespace PrineNex.Common.Data.BusinessObjects
{
    public static class SystemExtensions
    {
        /// <summary>What a time is cut back to.</summary>
        public enum TruncateSettings
        {
            /// <summary>The start of its day (00:00).</summary>
            AlignWithDay
        }

        /// <summary>The time cut back as the setting says (kind kept).</summary>
        public static DateTime Truncate(this DateTime value, TruncateSettings settings)
        {
            switch (settings)
            {
                case TruncateSettings.AlignWithDay:
                    return value.Date;
                default:
                    throw new ArgumentOutOfRangeException("settings");
            }
        }
    }
}
