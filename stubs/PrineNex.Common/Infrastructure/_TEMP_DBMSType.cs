// TEMPORARY placeholder so the infrastructure part builds alone; the data core defines the real DBMSType. Delete at merge.
namespace PrineNex.Common.Data.SQL
{
    public enum DBMSType
    {
        MSSQL,
        MYSQL,
        MSSQLCE,
        WEBSQL,
        ORACLE10G,
        ORACLE11G
    }
}
