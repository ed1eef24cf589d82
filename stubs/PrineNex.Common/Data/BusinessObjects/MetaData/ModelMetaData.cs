// Stands in for the maker's framework PrineNex.Common (not available): the tables, views and stored procedures of a data model, read from its entity sets and attributes.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Text;
using PrineNex.Common.Data.SQL;

namespace PrineNex.Common.Data.BusinessObjects.MetaData
{
    public class ModelMetaData
    {
        private static readonly ConcurrentDictionary<Type, ModelMetaData> _cache = new ConcurrentDictionary<Type, ModelMetaData>();

        private ModelMetaData(Type modelType)
        {
            // The model's metadata is named after the class generated for it: the one that
            // derives from DbContext directly.
            var generatedType = modelType;
            while (generatedType.BaseType != null && generatedType.BaseType != typeof(DbContext))
                generatedType = generatedType.BaseType;
            NameSpace = generatedType.BaseType == typeof(DbContext) ? generatedType.FullName : modelType.Namespace;

            // One entry per entity set (DbSet<T> property) of the model and its base classes.
            TableMetaData = modelType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(p => p.PropertyType)
                .Where(t => t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(DbSet<>) || t.GetGenericTypeDefinition() == typeof(IDbSet<>)))
                .Select(t => t.GetGenericArguments()[0])
                .Where(t => typeof(BusinessObject).IsAssignableFrom(t))
                .Distinct()
                .Select(t => new BusinessObjectMetaData(t))
                .Where(m => !m.IsExcluded)
                .ToList();

            // A view is created after the views it selects from: one given no position gets one past
            // the highest of the views its statement names.
            var views = Views.ToList();
            foreach (var view in views)
                SetViewPosition(view, views, new HashSet<BusinessObjectMetaData>());

            StoredProcedures = modelType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(m => new { Method = m, Info = (StoredProcedureInfoAttribute)Attribute.GetCustomAttribute(m, typeof(StoredProcedureInfoAttribute)) })
                .Where(m => m.Info != null)
                .GroupBy(m => m.Method.Name).Select(g => g.First())
                .Select(m => new StoredProcedureMetaData(m.Method, m.Info))
                .ToList();
        }

        private static int SetViewPosition(BusinessObjectMetaData view, List<BusinessObjectMetaData> views, HashSet<BusinessObjectMetaData> visiting)
        {
            var info = view.ViewMetaData;
            if (info.OrdinalPosition > 0 || !visiting.Add(view))
                return info.OrdinalPosition;

            int position = 0;
            foreach (var other in views.Where(v => v != view && info.Statement.IndexOf("$" + v.TableName + "$", StringComparison.OrdinalIgnoreCase) >= 0))
                position = Math.Max(position, SetViewPosition(other, views, visiting) + 1);
            return info.OrdinalPosition = position;
        }

        public static ModelMetaData GetMetaData(Type modelType)
        {
            if (modelType == null)
                throw new ArgumentNullException("modelType");
            return _cache.GetOrAdd(modelType, t => new ModelMetaData(t));
        }

        public string NameSpace { get; private set; }

        /// <summary>Every entity set's type: tables and views.</summary>
        public IEnumerable<BusinessObjectMetaData> TableMetaData { get; private set; }

        /// <summary>The entity sets that are tables.</summary>
        public IEnumerable<BusinessObjectMetaData> Tables { get { return TableMetaData.Where(t => !t.IsView); } }

        /// <summary>The entity sets that are views.</summary>
        public IEnumerable<BusinessObjectMetaData> Views { get { return TableMetaData.Where(t => t.IsView && t.ViewMetaData != null); } }

        public IEnumerable<StoredProcedureMetaData> StoredProcedures { get; private set; }
    }

    /// <summary>A stored procedure of the model: its name (the method's) and its creation text.</summary>
    public class StoredProcedureMetaData
    {
        public StoredProcedureMetaData(MethodInfo method, StoredProcedureInfoAttribute info)
        {
            Method = method;
            Info = info;
        }

        public MethodInfo Method { get; private set; }
        public StoredProcedureInfoAttribute Info { get; private set; }
        public string Name { get { return Method.Name; } }

        /// <summary>
        /// "PROCEDURE name(parameters) ..." for the DBMS in use, to follow "CREATE " or "ALTER ".
        /// Parameters come from the method's; ref parameters are output parameters.
        /// </summary>
        public string CreateStatement
        {
            get { return GetCreateStatement(AppConfig.DbType); }
        }

        public string GetCreateStatement(DBMSType dbType)
        {
            var body = Info.GetStatement(dbType);
            var quote = SQLCommandExtensions.GetQuotationMark(dbType);
            var parameters = Method.GetParameters();
            var sb = new StringBuilder();

            switch (dbType)
            {
                case DBMSType.MYSQL:
                    sb.Append("PROCEDURE ").Append(quote).Append(Name.ToLowerInvariant()).Append(quote).Append("(");
                    sb.Append(string.Join(", ", parameters.Select(p => (p.ParameterType.IsByRef ? "OUT " : "IN ") + p.Name + " " + GetSqlType(p.ParameterType, dbType))));
                    sb.Append(")\nBEGIN\n");
                    sb.Append(SQLCommandExtensions.ToSQLQuery(body.Replace("#REFCURSOR#", string.Empty).Replace("#@#", string.Empty), dbType));
                    sb.Append("\nEND");
                    break;

                case DBMSType.MSSQL:
                case DBMSType.Azure:
                    sb.Append("PROCEDURE ").Append(quote).Append(Name).Append(quote).Append("\n");
                    sb.Append(string.Join(",\n", parameters.Select(p => "@" + p.Name + " " + GetSqlType(p.ParameterType, dbType) + (p.ParameterType.IsByRef ? " OUTPUT" : string.Empty))));
                    sb.Append("\nAS\nBEGIN\n");
                    sb.Append(SQLCommandExtensions.ToSQLQuery(body.Replace("#REFCURSOR#", string.Empty), dbType));
                    sb.Append("\nEND");
                    break;

                default:
                    throw new NotSupportedException("Stored procedures are not written for " + dbType);
            }
            return sb.ToString();
        }

        private static string GetSqlType(Type type, DBMSType dbType)
        {
            if (type.IsByRef)
                type = type.GetElementType();
            type = Nullable.GetUnderlyingType(type) ?? type;
            bool mySql = dbType == DBMSType.MYSQL;

            if (type == typeof(Guid))
                return mySql ? "CHAR(36)" : "UNIQUEIDENTIFIER";
            if (type == typeof(int))
                return "INT";
            if (type == typeof(long))
                return "BIGINT";
            if (type == typeof(bool))
                return mySql ? "TINYINT(1)" : "BIT";
            if (type == typeof(DateTime))
                return mySql ? "DATETIME(6)" : "DATETIME2";
            if (type == typeof(decimal) || type == typeof(double))
                return "DECIMAL(19,4)";
            return mySql ? "VARCHAR(4000)" : "NVARCHAR(4000)";
        }
    }
}
