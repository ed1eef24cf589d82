/*
 * Entity Framework provider configuration that always targets SQL Server, whatever the current
 * connection is.
 */
using PrineNex.Common.Data.SQL;

namespace PrineNex.GarraTo.Data.Configuration
{
    public class DbProviderAzureConfiguration : DbProviderConfiguration
    {
        public DbProviderAzureConfiguration() : base(DBMSType.MSSQL)
        {
            
        }
    }
}
