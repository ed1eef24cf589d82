// TEMPORARY placeholder so the infrastructure part builds alone; the data core defines the real DatabaseProviderNames. Delete at merge.
namespace PrineNex.Common.Data.SQL
{
    public static class DatabaseProviderNames
    {
        public static DBMSType GetDbType(string providerName)
        {
            throw new System.NotImplementedException();
        }
    }
}
