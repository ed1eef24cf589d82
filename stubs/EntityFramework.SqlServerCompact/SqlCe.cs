// Stands in for EntityFramework.SqlServerCompact (not available): SQL Server Compact is a Windows
// database engine that can't run here. A plain stand-in: the names the library uses; each use of
// the engine fails with NotSupportedException.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;

namespace System.Data.Entity.SqlServerCompact
{
    public sealed class SqlCeProviderServices : DbProviderServices
    {
        public static readonly SqlCeProviderServices Instance = new SqlCeProviderServices();

        private SqlCeProviderServices()
        {
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            throw NotAvailable();
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            throw NotAvailable();
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            throw NotAvailable();
        }

        internal static Exception NotAvailable()
        {
            return new NotSupportedException("SQL Server Compact is not available on this system.");
        }
    }

    public class SqlCeMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            throw SqlCeProviderServices.NotAvailable();
        }
    }
}
