// Stands in for the maker's framework PrineNex.Common (not available): copying a business object into a new one of its type.
// An extension method, so that x.Copy() gets x's own type; in this namespace because every caller imports it.
using System;

namespace PrineNex.Common.Data.BusinessObjects
{
    public static class CopyExtensions
    {
        /// <summary>A copy of the object (new primary key) in a new object of its runtime type; null for null.</summary>
        public static T Copy<T>(this T source) where T : BusinessObject
        {
            if (source == null)
                return null;
            return source.Copy((T)Activator.CreateInstance(source.GetType(), true), true);
        }
    }
}
