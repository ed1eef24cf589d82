/*
 * Turns a model's metadata, a database type and a provider connection string into an Entity
 * Framework connection string. The constructor only stores its arguments, and nothing is computed
 * until EntityConnectionString is read. That read builds the inner EntityConnectionStringBuilder
 * once and reuses it afterwards. No field is reassigned after construction in this class, so the
 * cached builder stays consistent with its inputs.
 */
using System;
using System.Data.Entity.Core.EntityClient;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Resources;

namespace PrineNex.GarraTo.Data.Configuration
{
    /// <summary>
    /// Builds the Entity Framework connection string from embedded csdl, ssdl and msl resources
    /// named after the model namespace.
    /// </summary>
    public class EntityConnectionBuilder
    {
        private readonly ModelMetaData _metaData;
        private readonly string _connectionString;
        private DBMSType _dbType;
        /// <summary>
        /// Null until InnerBuilder first runs; it is then kept for every later read.
        /// </summary>
        private EntityConnectionStringBuilder _innerBuilder;

        /// <summary>
        /// No argument is checked here; a null metaData fails only later, when a resource name is
        /// built.
        /// </summary>
        public EntityConnectionBuilder(ModelMetaData metaData, DBMSType dbType, string connectionString)
        {
            _metaData = metaData;
            _dbType = dbType;
            _connectionString = connectionString;
        }

        private DBMSType DbType
        {
            get { return _dbType; }
        }

        private ModelMetaData MetaData
        {
            get { return _metaData; }
        }

        private String ConnectionString
        {
            get { return _connectionString; }
        }

        private string ConceptualResource
        {
            get
            {
                return _metaData.NameSpace + ".csdl";
            }
        }

        private string MappingResource
        {
            get
            {
                return _metaData.NameSpace + ".msl";
            }
        }

        private string StorageResource
        {
            get
            {
                // An unlisted DB type gives an empty suffix. For namespace "X" and MySQL the
                // result is "X" + "MySQL" + ".ssdl", i.e. "XMySQL.ssdl".
                string name = String.Empty;
                switch (_dbType)
                {
                    case DBMSType.WEBSQL:
                        name = "WEBSQL";
                        break;
                    case DBMSType.MSSQL:
                        name = "MSSQL";
                        break;
                    case DBMSType.MSSQLCE:
                        name = "MSSQLCE";
                        break;
                    case DBMSType.MYSQL:
                        name = "MySQL";
                        break;
                    case DBMSType.ORACLE10G:
                    case DBMSType.ORACLE11G:
                        name = "Oracle";
                        break;
                }
                return _metaData.NameSpace + name + ".ssdl";
            }
        }

        public String EntityConnectionString
        {
            get
            {
                // Repeated reads return the same string, because the inner builder is cached.
                return InnerBuilder.ConnectionString; 
            }
        }

        private EntityConnectionStringBuilder InnerBuilder
        {
            get
            {
                if (_innerBuilder == null)
                {
                    _innerBuilder = new EntityConnectionStringBuilder();
                    // Uses the same DBMSType-to-provider mapping that DatabaseConfiguration uses
                    // for ProviderName.
                    _innerBuilder.Provider = DatabaseProviderNames.GetProviderName(DbType);
                    _innerBuilder.Metadata = "res://*/" + ConceptualResource + "|res://*/" + StorageResource + "|res://*/" + MappingResource;
                    _innerBuilder.ProviderConnectionString = ConnectionString;

                    // Options are appended after the base string is assigned, and types with no
                    // case keep it unchanged; for example, "Server=a" with MSSQL becomes
                    // "Server=a;MultipleActiveResultSets=True;".
                    switch (DbType)
                    {
                        case DBMSType.MSSQL:
                            {
                                // The leading ";" tolerates a connection string without a trailing
                                // separator, and an empty entry between them is accepted.
                                _innerBuilder.ProviderConnectionString += ";MultipleActiveResultSets=True;";
                                break;
                            }
                        case DBMSType.MYSQL :
                            {
                                // Like the MSSQL case, the option is wrapped in separators so it
                                // appends cleanly whether or not the stored string ends with ";".
                                _innerBuilder.ProviderConnectionString += ";unicode=true;";
                                break;
                            }
                    }
                }
                return _innerBuilder;
            }
        }
    }
}
