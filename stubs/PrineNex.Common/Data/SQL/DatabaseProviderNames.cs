// Stands in for the maker's framework PrineNex.Common (not available): ADO.NET invariant provider names per DBMS.
using System;

namespace PrineNex.Common.Data.SQL
{
    public static class DatabaseProviderNames
    {
        public const string MSSQL = "System.Data.SqlClient";
        public const string MSSQLCE = "System.Data.SqlServerCe.4.0";
        public const string MYSQL = "Devart.Data.MySql";
        public const string ORACLE = "Devart.Data.Oracle";
        public const string WEBSQL = "PrineNex.Common.WebSqlClient";
        public const string POSTGRESQL = "Npgsql";
        public const string SQLITE = "System.Data.SQLite";

        public static string GetProviderName(DBMSType dbType)
        {
            switch (dbType)
            {
                case DBMSType.MSSQL:
                case DBMSType.Azure:
                    return MSSQL;
                case DBMSType.MSSQLCE:
                    return MSSQLCE;
                case DBMSType.MYSQL:
                    return MYSQL;
                case DBMSType.ORACLE:
                case DBMSType.ORACLE11G:
                    return ORACLE;
                case DBMSType.WEBSQL:
                    return WEBSQL;
                case DBMSType.PostgreSQL:
                    return POSTGRESQL;
                case DBMSType.SQLite:
                    return SQLITE;
            }
            throw new ArgumentOutOfRangeException("dbType", dbType, "No provider for this database type.");
        }

        /// <summary>
        /// Maps an invariant provider name back to its DBMS; the MySQL and SQL Server names of other
        /// ADO.NET drivers map to the same systems.
        /// </summary>
        public static DBMSType GetDbType(string providerName)
        {
            if (string.IsNullOrEmpty(providerName))
                throw new ArgumentNullException("providerName");

            var name = providerName.Trim();
            if (Is(name, MSSQL) || Is(name, "Microsoft.Data.SqlClient"))
                return DBMSType.MSSQL;
            if (Is(name, MSSQLCE) || name.StartsWith("System.Data.SqlServerCe", StringComparison.OrdinalIgnoreCase))
                return DBMSType.MSSQLCE;
            if (Is(name, MYSQL) || Is(name, "MySql.Data.MySqlClient") || Is(name, "MySqlConnector"))
                return DBMSType.MYSQL;
            if (Is(name, ORACLE) || name.StartsWith("Oracle.", StringComparison.OrdinalIgnoreCase))
                return DBMSType.ORACLE;
            if (Is(name, WEBSQL))
                return DBMSType.WEBSQL;
            if (Is(name, POSTGRESQL))
                return DBMSType.PostgreSQL;
            if (Is(name, SQLITE))
                return DBMSType.SQLite;

            throw new ArgumentException("Unknown database provider: " + providerName, "providerName");
        }

        private static bool Is(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
