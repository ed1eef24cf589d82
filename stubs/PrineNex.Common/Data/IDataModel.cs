// Stands in for the maker's framework PrineNex.Common (not available): the unit of work business objects are loaded and saved through.
using System;
using System.Collections;
using System.Data.Entity;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.Common.Data
{
    public interface IDataModel
    {
        IDataConfiguration DataConfiguration { get; }

        /// <summary>The model's reference-data cache (an IDataCache), if one is set.</summary>
        object Cache { get; set; }

        void Add(BusinessObject businessObject);
        void Add(IEnumerable businessObjects);
        void Delete(BusinessObject businessObject);
        void Delete(IEnumerable businessObjects);

        BusinessObjectDataLoader<T> GetLoader<T>() where T : BusinessObject;
        /// <summary>The objects of T as a query (the model's entity set, or a query over it).</summary>
        IQueryable<T> GetQueryable<T>() where T : BusinessObject;
        DbSet GetQueryable(Type type);

        void Refresh<T>(T entity) where T : BusinessObject;
        void Refresh<T>(BusinessObjectList<T> collection) where T : BusinessObject;

        int SaveChanges();
    }

    public interface IDataConfiguration
    {
        SQL.DBMSType DbType { get; }
        bool IsAzure { get; }
        bool IsLocalDb { get; }
        string GetEntityConnectionString<T>();
    }

    /// <summary>A cache of reference data kept beside a data model.</summary>
    public interface IDataCache
    {
    }
}
