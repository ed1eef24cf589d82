/*
 * Supplies the Entity Framework migration SQL generator for a database provider.
 */
using System.Data.Entity.Migrations.Sql;

namespace PrineNex.GarraTo.Data.Configuration
{
    public interface IDbProviderConfiguration
    {
        MigrationSqlGenerator MigrationGenerator { get; }
    }
}
