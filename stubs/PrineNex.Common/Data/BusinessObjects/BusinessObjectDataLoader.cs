// Stands in for the maker's framework PrineNex.Common (not available): loads business objects of one type through the data model's entity set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace PrineNex.Common.Data.BusinessObjects
{
    /// <summary>
    /// Queries the model's DbSet of T. As an IQueryable it also takes LINQ (Count, FirstOrDefault...)
    /// straight to the database; Where, Join and the Load methods return business object lists.
    /// Disposing the loader lets go of the model (which its caller owns); the objects it loaded
    /// keep theirs.
    /// </summary>
    public class BusinessObjectDataLoader<T> : IQueryable<T>, IDisposable where T : BusinessObject
    {
        private IDataModel _dataModel;

        public BusinessObjectDataLoader(IDataModel dataModel)
        {
            if (dataModel == null)
                throw new ArgumentNullException("dataModel");
            _dataModel = dataModel;
        }

        public IDataModel DataModel
        {
            get
            {
                if (_dataModel == null)
                    throw new ObjectDisposedException(GetType().Name);
                return _dataModel;
            }
        }

        public void Dispose()
        {
            _dataModel = null;
        }

        public IQueryable<T> GetQueryable()
        {
            return DataModel.GetQueryable<T>();
        }

        public BusinessObjectList<T> LoadAll()
        {
            return new BusinessObjectList<T>(GetQueryable().ToList());
        }

        public BusinessObjectList<T> LoadAll<TKey>(Expression<Func<T, bool>> predicate, Expression<Func<T, TKey>> orderBy = null)
        {
            var query = GetQueryable().Where(predicate);
            if (orderBy != null)
                query = query.OrderBy(orderBy);
            return new BusinessObjectList<T>(query.ToList());
        }

        /// <summary>The object with the primary key, from the model's tracked objects or the database; null if none.</summary>
        public T LoadSingle(Guid primaryKey)
        {
            return (T)DataModel.GetQueryable(typeof(T)).Find(primaryKey);
        }

        /// <summary>
        /// Loads the object with its related rows through its stored procedure (IStoredProcedure);
        /// the first result of type T is returned.
        /// </summary>
        public T LoadSingleByStoredProcedure(Guid primaryKey)
        {
            var prototype = Activator.CreateInstance(typeof(T), true) as IStoredProcedure;
            if (prototype == null)
                throw new NotSupportedException(typeof(T).Name + " has no stored procedure.");

            var results = prototype.ExecuteFunc()(DataModel, new object[] { primaryKey });
            var result = results == null ? null : results.OfType<T>().FirstOrDefault(r => r.PrimaryKeyValue == primaryKey);
            if (result != null)
                ((IStoredProcedure)result).SetDataModel(DataModel);
            return result;
        }

        public BusinessObjectList<T> Where(Expression<Func<T, bool>> predicate)
        {
            return new BusinessObjectList<T> { EntityList = GetQueryable().Where(predicate) };
        }

        public BusinessObjectList<T> Where(ExpressionCollection<T> conditions)
        {
            var predicate = conditions == null ? null : conditions.Combine();
            return predicate == null ? LoadAll() : Where(predicate);
        }

        /// <summary>The largest value of the selector over the objects of T (computed by the database).</summary>
        public TResult Max<TResult>(Expression<Func<T, TResult>> selector)
        {
            return GetQueryable().Max(selector);
        }

        /// <summary>The objects of T that have a matching TJoin (inner key = outer key) passing joinWhere.</summary>
        public BusinessObjectList<T> Join<TJoin, TKey>(Expression<Func<TJoin, TKey>> joinKey, Expression<Func<T, TKey>> key, Expression<Func<TJoin, bool>> joinWhere)
            where TJoin : BusinessObject
        {
            return Join(joinKey, key, null, joinWhere);
        }

        /// <summary>As above, the objects of T first filtered by where.</summary>
        public BusinessObjectList<T> Join<TJoin, TKey>(Expression<Func<TJoin, TKey>> joinKey, Expression<Func<T, TKey>> key, Expression<Func<T, bool>> where, Expression<Func<TJoin, bool>> joinWhere)
            where TJoin : BusinessObject
        {
            IQueryable<T> outer = GetQueryable();
            if (where != null)
                outer = outer.Where(where);

            IQueryable<TJoin> inner = DataModel.GetQueryable<TJoin>();
            if (joinWhere != null)
                inner = inner.Where(joinWhere);

            return new BusinessObjectList<T>(outer.Join(inner, key, joinKey, (o, i) => o).ToList());
        }

        #region IQueryable

        public Type ElementType { get { return typeof(T); } }
        public Expression Expression { get { return GetQueryable().Expression; } }
        public IQueryProvider Provider { get { return GetQueryable().Provider; } }

        public IEnumerator<T> GetEnumerator()
        {
            return GetQueryable().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
