// Stands in for the maker's framework PrineNex.Common (not available): catalogue queries (views, procedures, indexes) per DBMS.
using System;

namespace PrineNex.Common.Data.SQL
{
    /// <summary>
    /// Writes the catalogue queries of the database system in use. Each query returns one string
    /// column of names.
    /// </summary>
    public class SQLQueryGenerator
    {
        /// <summary>
        /// For the database system the application works with (<see cref="AppConfig.DbType"/>, set
        /// when the data configuration is made).
        /// </summary>
        public static SQLQueryGenerator Instance
        {
            get { return new SQLQueryGenerator(AppConfig.DbType); }
        }

        public SQLQueryGenerator(DBMSType dbType)
        {
            DbType = dbType;
        }

        public DBMSType DbType { get; private set; }

        public string GetViewNames()
        {
            switch (DbType)
            {
                case DBMSType.MSSQL:
                case DBMSType.Azure:
                    return "SELECT name FROM sys.views";
                case DBMSType.MYSQL:
                    return "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.VIEWS WHERE TABLE_SCHEMA = DATABASE()";
                case DBMSType.ORACLE:
                case DBMSType.ORACLE11G:
                    return "SELECT VIEW_NAME FROM USER_VIEWS";
                case DBMSType.PostgreSQL:
                    return "SELECT table_name FROM information_schema.views WHERE table_schema = current_schema()";
                case DBMSType.SQLite:
                    return "SELECT name FROM sqlite_master WHERE type = 'view'";
            }
            throw new NotSupportedException("No views on " + DbType);
        }

        public string GetProcedureNames()
        {
            switch (DbType)
            {
                case DBMSType.MSSQL:
                case DBMSType.Azure:
                    return "SELECT name FROM sys.procedures";
                case DBMSType.MYSQL:
                    return "SELECT ROUTINE_NAME FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_TYPE = 'PROCEDURE'";
                case DBMSType.ORACLE:
                case DBMSType.ORACLE11G:
                    return "SELECT OBJECT_NAME FROM USER_PROCEDURES WHERE OBJECT_TYPE = 'PROCEDURE'";
                case DBMSType.PostgreSQL:
                    return "SELECT routine_name FROM information_schema.routines WHERE routine_schema = current_schema()";
            }
            throw new NotSupportedException("No stored procedures on " + DbType);
        }

        /// <summary>
        /// Index names of one table: with primaryIndices the primary key index(es), otherwise all
        /// other indexes. The caller passes only table names of its own model.
        /// </summary>
        public string GetIndexNames(string tableName, bool primaryIndices)
        {
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");

            var table = "'" + tableName.Replace("'", "''") + "'";
            switch (DbType)
            {
                case DBMSType.MSSQL:
                case DBMSType.Azure:
                    return "SELECT name FROM sys.indexes WHERE object_id = OBJECT_ID(" + table + ") AND name IS NOT NULL AND is_primary_key = " + (primaryIndices ? "1" : "0");
                case DBMSType.MSSQLCE:
                    return "SELECT DISTINCT INDEX_NAME FROM INFORMATION_SCHEMA.INDEXES WHERE TABLE_NAME = " + table + " AND PRIMARY_KEY = " + (primaryIndices ? "1" : "0");
                case DBMSType.MYSQL:
                    return "SELECT DISTINCT INDEX_NAME FROM INFORMATION_SCHEMA.STATISTICS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = " + table
                        + " AND INDEX_NAME " + (primaryIndices ? "=" : "<>") + " 'PRIMARY'";
                case DBMSType.ORACLE:
                case DBMSType.ORACLE11G:
                    return "SELECT i.INDEX_NAME FROM USER_INDEXES i WHERE i.TABLE_NAME = " + table + " AND " + (primaryIndices ? "" : "NOT ")
                        + "EXISTS (SELECT 1 FROM USER_CONSTRAINTS c WHERE c.INDEX_NAME = i.INDEX_NAME AND c.CONSTRAINT_TYPE = 'P')";
            }
            throw new NotSupportedException("No index catalogue on " + DbType);
        }
    }
}
