// Stands in for the maker's framework PrineNex.Common (not available): copying a business object into a new one of its type.
// An extension method, so that x.Copy() gets x's own type; in this namespace because every caller imports it.
namespace PrineNex.Common.Data.BusinessObjects
{
    public static class CopyExtensions
    {
        /// <summary>A copy of the object (new primary key) in a new object of its runtime type; null for null.</summary>
        public static T Copy<T>(this T source) where T : BusinessObject
        {
            return source == null ? null : source.Copy<T>();
        }
    }
}
