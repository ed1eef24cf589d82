// Stands in for the maker's framework PrineNex.Common (not available): extension methods on Type.
using System;

namespace PrineNex.Common
{
    public static class TypeExtensions
    {
        /// <summary>
        /// True for Nullable&lt;T&gt;.
        /// </summary>
        public static bool IsNullable(this Type type)
        {
            return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }
}
