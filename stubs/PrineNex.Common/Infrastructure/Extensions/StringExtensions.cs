// Stands in for the maker's framework PrineNex.Common (not available): extension methods on string.
// In this namespace because every file that calls them imports it.
using System;

namespace PrineNex.Common.Data.BusinessObjects
{
    public static class StringExtensions
    {
        /// <summary>
        /// Replaces only the first occurrence (ordinal); the text itself when there is none.
        /// </summary>
        public static string ReplaceFirst(this string text, string search, string replacement)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(search))
                return text;

            int index = text.IndexOf(search, StringComparison.Ordinal);
            return index < 0 ? text : text.Substring(0, index) + replacement + text.Substring(index + search.Length);
        }

        /// <summary>
        /// Replaces only the last occurrence (ordinal); the text itself when there is none.
        /// </summary>
        public static string ReplaceLast(this string text, string search, string replacement)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(search))
                return text;

            int index = text.LastIndexOf(search, StringComparison.Ordinal);
            return index < 0 ? text : text.Substring(0, index) + replacement + text.Substring(index + search.Length);
        }
    }
}
