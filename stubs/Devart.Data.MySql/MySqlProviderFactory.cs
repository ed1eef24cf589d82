// Stands in for Devart dotConnect for MySQL (not available): the ADO.NET provider factory
// registered under the invariant name "Devart.Data.MySql"; it creates the wrappers around
// MySqlConnector.
using System;
using System.Data;
using System.Data.Common;
using System.Configuration;
using System.Reflection;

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
		/// Makes DbProviderFactories.GetFactory("Devart.Data.MySql") return <see cref="Instance"/>,
		/// unless an app.config DbProviderFactories entry already names the invariant name. System.Data
		/// keeps the table it read from the "system.data" section (Mono reads the section anew on each
		/// GetSection call), so the row goes into that kept table where it can be reached, else into
		/// the section's DataSet.
		/// </summary>
		public static void Register()
		{
			lock (_registerLock)
			{
				DataTable table = null;
				var getProviderTable = typeof(DbProviderFactories).GetMethod("GetProviderTable", BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null);
				if (getProviderTable != null)
					table = getProviderTable.Invoke(null, null) as DataTable;
				if (table == null)
				{
					var dataSet = ConfigurationManager.GetSection("system.data") as DataSet;
					if (dataSet == null)
						throw new InvalidOperationException("The system.data configuration section is not available; add a DbProviderFactories entry for " + InvariantName + " to the application configuration file.");
					table = dataSet.Tables["DbProviderFactories"];
					if (table == null)
					{
						table = dataSet.Tables.Add("DbProviderFactories");
						table.Columns.Add("Name");
						table.Columns.Add("Description");
						table.Columns.Add("InvariantName");
						table.Columns.Add("AssemblyQualifiedName");
					}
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
