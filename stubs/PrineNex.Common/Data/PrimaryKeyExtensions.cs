// Stands in for the maker's framework PrineNex.Common (not available): look-ups of a business object by its primary key value.
using System;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.Common.Data
{
    public static class PrimaryKeyExtensions
    {
        /// <summary>
        /// The object of T with this primary key: the one the model tracks, else the stored row
        /// (loaded into the model); null when there is none.
        /// </summary>
        public static BusinessObject Find<T>(this Guid primaryKey, IDataModel dataModel) where T : BusinessObject
        {
            if (dataModel == null)
                throw new ArgumentNullException("dataModel");
            return (BusinessObject)dataModel.GetQueryable(typeof(T)).Find(primaryKey);
        }

        /// <summary>Whether the model tracks or the database holds an object of T with this primary key.</summary>
        public static bool Any<T>(this Guid primaryKey, IDataModel dataModel) where T : BusinessObject
        {
            return primaryKey.Find<T>(dataModel) != null;
        }
    }
}
