// Stands in for the maker's framework PrineNex.Common (not available): the database systems the data layer can run on.
namespace PrineNex.Common.Data.SQL
{
    /// <summary>
    /// Database systems. The files spell one system several ways; those spellings are aliases of one
    /// value. ORACLE11G stays its own value because two switches list it next to ORACLE10G.
    /// </summary>
    public enum DBMSType
    {
        MSSQL = 0,
        MsSql = MSSQL,
        SqlServer = MSSQL,
        MSSQLServer = MSSQL,
        MSSQL2008 = MSSQL,
        MSSQLLocal = MSSQL,
        SQLServerUnknown = MSSQL,

        MSSQLCE = 1,
        SQLCE = MSSQLCE,
        SqlCe = MSSQLCE,
        SQLServerCompact40 = MSSQLCE,

        MYSQL = 2,
        MySQL = MYSQL,
        MySql = MYSQL,
        MariaDB = MYSQL,

        ORACLE = 3,
        Oracle = ORACLE,
        ORACLE10G = ORACLE,
        ORACLEMANAGED = ORACLE,
        ORACLE11G = 4,

        WEBSQL = 5,
        WebSql = WEBSQL,
        WebApi = WEBSQL,

        Azure = 6,
        MSSQLAZURE = Azure,
        SQLServerAzure = Azure,

        PostgreSQL = 7,
        SQLite = 8
    }
}
