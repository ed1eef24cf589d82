// Stands in for the maker's framework PrineNex.Common (not available): builds and inspects a database connection string.
using System;
using System.Data.Common;
using PrineNex.Common.Security;

namespace PrineNex.Common.Data.SQL
{
    public class DatabaseConnectionStringBuilder
    {
        private readonly DbConnectionStringBuilder _builder = new DbConnectionStringBuilder();
        private readonly bool _isAzure;

        /// <summary>
        /// Takes a stored connection string. When it is not yet decrypted, it is decrypted first.
        /// </summary>
        public DatabaseConnectionStringBuilder(string connectionString, DBMSType dbType, bool decrypted)
        {
            if (!decrypted && !string.IsNullOrEmpty(connectionString))
                connectionString = IQSecurity.Instance.Decrypt(connectionString);

            DbType = dbType;
            _builder.ConnectionString = connectionString ?? string.Empty;
            _isAzure = dbType == DBMSType.Azure;
        }

        /// <summary>
        /// Builds a connection string from its parts (server, database, credentials).
        /// </summary>
        public DatabaseConnectionStringBuilder(string dataSource, string initialCatalog, bool integratedSecurity, string userId, string password, string schema, DBMSType dbType, bool isAzure)
        {
            DbType = dbType;
            _isAzure = isAzure;

            _builder["Data Source"] = dataSource;
            if (!string.IsNullOrEmpty(initialCatalog))
                _builder[dbType == DBMSType.MYSQL ? "Database" : "Initial Catalog"] = initialCatalog;
            if (integratedSecurity)
                _builder["Integrated Security"] = "True";
            if (!string.IsNullOrEmpty(userId))
                _builder["User ID"] = userId;
            if (!string.IsNullOrEmpty(password))
                _builder["Password"] = password;
            if (!string.IsNullOrEmpty(schema))
                _builder["Schema"] = schema;
        }

        public string ConnectionString
        {
            get { return _builder.ConnectionString; }
        }

        public DBMSType DbType { get; private set; }

        public string DataSource
        {
            get
            {
                foreach (var key in new[] { "Data Source", "Server", "Host", "Address", "Addr", "Network Address" })
                {
                    object value;
                    if (_builder.TryGetValue(key, out value) && value != null)
                        return value.ToString();
                }
                return string.Empty;
            }
        }

        /// <summary>True for Azure SQL: by type, by the caller's word or by the server's domain.</summary>
        public bool IsAzure
        {
            get
            {
                return _isAzure || DataSource.IndexOf(".database.windows.net", StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        /// <summary>True for a SQL Server LocalDB instance ("(localdb)\...").</summary>
        public bool IsLocalDb
        {
            get
            {
                return DbType == DBMSType.MSSQL && DataSource.TrimStart().StartsWith("(localdb)", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
