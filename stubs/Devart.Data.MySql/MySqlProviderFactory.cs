// Stands in for Devart dotConnect for MySQL (not available): the ADO.NET provider factory
// registered under the invariant name "Devart.Data.MySql"; it creates the wrappers around
// MySqlConnector.
using System;
using System.Data;
using System.Data.Common;

namespace Devart.Data.MySql
{
	public sealed class MySqlProviderFactory : DbProviderFactory
	{
		public const string InvariantName = "Devart.Data.MySql";

		/// <summary>DbProviderFactories reads this field to get the factory.</summary>
		public static readonly MySqlProviderFactory Instance = new MySqlProviderFactory();

		private MySqlProviderFactory()
		{
		}

		public override DbConnection CreateConnection()
		{
			return new MySqlConnection();
		}

		public override DbCommand CreateCommand()
		{
			return new MySqlCommand();
		}

		public override DbParameter CreateParameter()
		{
			return new MySqlConnector.MySqlParameter();
		}

		public override DbConnectionStringBuilder CreateConnectionStringBuilder()
		{
			return new DbConnectionStringBuilder();
		}

		public override bool CanCreateDataSourceEnumerator
		{
			get { return false; }
		}
	}
}
