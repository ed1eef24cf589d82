// Stands in for Devart dotConnect for Oracle (not available): the invariant name and the
// migrations SQL generator, which refuses to generate because no Oracle provider runs here.
using System;
using System.Collections.Generic;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;

namespace Devart.Data.Oracle.Entity.Migrations
{
	public static class OracleConnectionInfo
	{
		public const string InvariantName = "Devart.Data.Oracle";
	}

	public class OracleEntityMigrationSqlGenerator : MigrationSqlGenerator
	{
		public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
		{
			throw new NotSupportedException("No Oracle migrations are available; use MariaDB (DBMSType MYSQL) or SQL Server.");
		}
	}
}
