// Stands in for Devart dotConnect for MySQL (not available): the ADO.NET provider factory
// registered under the invariant name "Devart.Data.MySql"; it creates the wrappers around
// MySqlConnector.
using System;
using System.Data;
using System.Data.Common;
using System.Configuration;

namespace Devart.Data.MySql
{
	public sealed class MySqlProviderFactory : DbProviderFactory
	{
		public const string InvariantName = "Devart.Data.MySql";

		/// <summary>DbProviderFactories reads this field to get the factory.</summary>
		public static readonly MySqlProviderFactory Instance = new MySqlProviderFactory();

		private static readonly object _registerLock = new object();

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

		/// <summary>
		/// Adds this factory to the process's DbProviderFactories table (the "system.data" section
		/// that System.Data caches), unless an app.config entry already names the invariant name.
		/// Afterwards DbProviderFactories.GetFactory("Devart.Data.MySql") returns <see cref="Instance"/>.
		/// </summary>
		public static void Register()
		{
			lock (_registerLock)
			{
				var dataSet = ConfigurationManager.GetSection("system.data") as DataSet;
				if (dataSet == null)
					throw new InvalidOperationException("The system.data configuration section is not available; add a DbProviderFactories entry for " + InvariantName + " to the application configuration file.");
				var table = dataSet.Tables["DbProviderFactories"];
				if (table == null)
				{
					table = dataSet.Tables.Add("DbProviderFactories");
					table.Columns.Add("Name");
					table.Columns.Add("Description");
					table.Columns.Add("InvariantName");
					table.Columns.Add("AssemblyQualifiedName");
				}
				foreach (DataRow row in table.Rows)
				{
					if (string.Equals(row["InvariantName"] as string, InvariantName, StringComparison.OrdinalIgnoreCase))
						return;
				}
				table.Rows.Add("dotConnect for MySQL", "MariaDB provider over MySqlConnector", InvariantName, typeof(MySqlProviderFactory).AssemblyQualifiedName);
			}
		}
	}
}
