// Stands in for the maker's framework PrineNex.Common (not available): loads business objects of a type known only at run time.
using System;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;

namespace PrineNex.Common.Data.BusinessObjects
{
    public class BusinessObjectDataTypeLoader
    {
        public BusinessObjectDataTypeLoader(IDataModel dataModel, IDataCache cache)
        {
            if (dataModel == null)
                throw new ArgumentNullException("dataModel");
            DataModel = dataModel;
        }

        public IDataModel DataModel { get; private set; }

        /// <summary>The objects of the type whose LockedBySid column is set; null when the type has no such column.</summary>
        public IList LoadLocked(Type type)
        {
            var lockColumn = new MetaData.BusinessObjectMetaData(type).ColumnMetaData.FirstOrDefault(c => c.ColumnName == "LockedBySid");
            if (lockColumn == null)
                return null;

            var parameter = Expression.Parameter(type, "x");
            var predicate = Expression.Lambda(
                Expression.NotEqual(Expression.Property(parameter, lockColumn.Property), Expression.Constant(null, typeof(string))),
                parameter);

            var query = (IQueryable)DataModel.GetQueryable(type);
            var where = Expression.Call(typeof(Queryable), "Where", new[] { type }, query.Expression, Expression.Quote(predicate));
            var list = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(type));
            foreach (var item in query.Provider.CreateQuery(where))
                list.Add(item);
            return list;
        }
    }
}
