// Stands in for Devart dotConnect for Oracle (not available): the provider registration names.
// No Oracle provider is available here, so asking for its services fails.
using System;
using System.Data.Entity.Core.Common;

namespace Devart.Data.Oracle.Entity
{
	public class OracleEntityProviderServicesConfiguration
	{
		public string InvariantName
		{
			get { return Migrations.OracleConnectionInfo.InvariantName; }
		}

		public DbProviderServices CreateProviderServices()
		{
			throw new NotSupportedException("No Entity Framework provider for Oracle is available; use MariaDB (DBMSType MYSQL) or SQL Server.");
		}
	}
}
