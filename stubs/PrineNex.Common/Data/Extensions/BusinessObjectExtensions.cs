// Stands in for the maker's framework PrineNex.Common (not available): extension methods for business objects and their sequences.
using System;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.Common.Data.Extensions
{
    public static class BusinessObjectExtensions
    {
        /// <summary>The objects as a business object list; objects without a model get the given one.</summary>
        public static BusinessObjectList<T> ToBusinessObjectList<T>(this IEnumerable<T> source, IDataModel dataModel) where T : BusinessObject
        {
            var list = new BusinessObjectList<T>(source ?? Enumerable.Empty<T>());
            if (dataModel != null)
                foreach (var item in list)
                    if (item != null && item.DataModel == null)
                        item.SetDataModel(dataModel);
            return list;
        }

        /// <summary>The first item of each key, in the order of the source.</summary>
        public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var item in source)
                if (seen.Add(keySelector(item)))
                    yield return item;
        }
    }
}
