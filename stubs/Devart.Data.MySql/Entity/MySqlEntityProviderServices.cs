// Stands in for Devart dotConnect for MySQL (not available): the Entity Framework 6 provider
// services for MariaDB: manifest, SQL for command trees, and creating, checking and dropping the
// database from the store model. All ADO.NET work goes to MySqlConnector.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Linq;
using MySqlConnector;

namespace Devart.Data.MySql.Entity
{
	public sealed class MySqlEntityProviderServices : DbProviderServices
	{
		public static readonly MySqlEntityProviderServices Instance = new MySqlEntityProviderServices();

		private sealed class ProviderInvariantName : IProviderInvariantName
		{
			public string Name
			{
				get { return MySqlProviderFactory.InvariantName; }
			}
		}

		private MySqlEntityProviderServices()
		{
			AddDependencyResolver(new SingletonDependencyResolver<DbProviderFactory>(MySqlProviderFactory.Instance, MySqlProviderFactory.InvariantName));
			AddDependencyResolver(new SingletonDependencyResolver<IProviderInvariantName>(new ProviderInvariantName(), MySqlProviderFactory.Instance));
		}

		protected override string GetDbProviderManifestToken(DbConnection connection)
		{
			// One manifest serves every MariaDB/MySQL server version.
			return MySqlProviderManifest.Token;
		}

		protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
		{
			return MySqlProviderManifest.Instance;
		}

		protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
		{
			if (commandTree == null)
				throw new ArgumentNullException("commandTree");
			var generator = new SqlGenerator();
			Type[] columnTypes = null;
			string sql;
			var query = commandTree as DbQueryCommandTree;
			if (query != null)
			{
				foreach (var parameter in query.Parameters)
					generator.Parameters.Add(SqlGenerator.CreateParameter(parameter.Key, parameter.Value, null));
				sql = generator.GenerateQuery(query, out columnTypes);
			}
			else if (commandTree is DbInsertCommandTree)
				sql = generator.GenerateInsert((DbInsertCommandTree)commandTree, out columnTypes);
			else if (commandTree is DbUpdateCommandTree)
				sql = generator.GenerateUpdate((DbUpdateCommandTree)commandTree, out columnTypes);
			else if (commandTree is DbDeleteCommandTree)
				sql = generator.GenerateDelete((DbDeleteCommandTree)commandTree);
			else if (commandTree is DbFunctionCommandTree)
				sql = generator.GenerateFunction((DbFunctionCommandTree)commandTree, out columnTypes);
			else
				throw new NotSupportedException("The MariaDB provider does not support the command tree '" + commandTree.GetType().Name + "'.");
			return new MySqlCommandDefinition(sql, generator.Parameters, columnTypes, generator.IsStoredProcedure);
		}

		#region Database

		private static MySqlConnectionStringBuilder Builder(DbConnection connection)
		{
			return new MySqlConnectionStringBuilder(MySqlConnection.ToMySqlConnectorConnectionString(connection.ConnectionString));
		}

		private static string DatabaseName(DbConnection connection)
		{
			string database = Builder(connection).Database;
			if (string.IsNullOrEmpty(database))
				throw new InvalidOperationException("The connection string names no database.");
			return database;
		}

		/// <summary>A connection to the server without a database, for CREATE/DROP DATABASE and the catalog.</summary>
		private static MySqlConnection ServerConnection(DbConnection connection)
		{
			var builder = Builder(connection);
			builder.Database = string.Empty;
			return new MySqlConnection(builder.ConnectionString);
		}

		private static void Execute(MySqlConnection connection, int? timeout, string sql, params MySqlConnector.MySqlParameter[] parameters)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = sql;
				if (timeout.HasValue)
					command.CommandTimeout = timeout.Value;
				command.Parameters.AddRange(parameters);
				command.ExecuteNonQuery();
			}
		}

		protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
		{
			string database = DatabaseName(connection);
			using (var server = ServerConnection(connection))
			{
				server.Open();
				Execute(server, commandTimeout, "CREATE DATABASE IF NOT EXISTS " + SqlGenerator.Quote(database) + " CHARACTER SET utf8");
			}
			// DDL is not transactional in MariaDB: a failure leaves the tables made so far.
			using (var target = new MySqlConnection(connection.ConnectionString))
			{
				target.Open();
				foreach (var statement in DdlBuilder.CreateStatements(storeItemCollection))
					Execute(target, commandTimeout, statement);
			}
		}

		protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
		{
			return string.Join(";\n", DdlBuilder.CreateStatements(storeItemCollection)) + ";\n";
		}

		/// <summary>True when the database holds every table of the store model.</summary>
		protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
		{
			string database = DatabaseName(connection);
			var tables = DdlBuilder.Tables(storeItemCollection).Select(t => t.ToLowerInvariant()).Distinct().ToList();
			using (var server = ServerConnection(connection))
			{
				server.Open();
				using (var command = server.CreateCommand())
				{
					if (commandTimeout.HasValue)
						command.CommandTimeout = commandTimeout.Value;
					command.Parameters.Add(new MySqlConnector.MySqlParameter("db", database));
					if (tables.Count == 0)
					{
						command.CommandText = "SELECT COUNT(*) FROM information_schema.SCHEMATA WHERE SCHEMA_NAME = @db";
						return Convert.ToInt64(command.ExecuteScalar()) > 0;
					}
					var names = new List<string>();
					for (int i = 0; i < tables.Count; i++)
					{
						command.Parameters.Add(new MySqlConnector.MySqlParameter("t" + i, tables[i]));
						names.Add("@t" + i);
					}
					command.CommandText = "SELECT COUNT(DISTINCT LOWER(TABLE_NAME)) FROM information_schema.TABLES WHERE TABLE_SCHEMA = @db AND LOWER(TABLE_NAME) IN (" + string.Join(", ", names) + ")";
					return Convert.ToInt64(command.ExecuteScalar()) == tables.Count;
				}
			}
		}

		protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
		{
			string database = DatabaseName(connection);
			using (var server = ServerConnection(connection))
			{
				server.Open();
				Execute(server, commandTimeout, "DROP DATABASE IF EXISTS " + SqlGenerator.Quote(database));
			}
		}

		#endregion
	}

	/// <summary>The prepared SQL of one command tree; each command made from it gets fresh parameters.</summary>
	internal sealed class MySqlCommandDefinition : DbCommandDefinition
	{
		private readonly string _sql;
		private readonly List<MySqlConnector.MySqlParameter> _parameters;
		private readonly Type[] _columnTypes;
		private readonly bool _isStoredProcedure;

		public MySqlCommandDefinition(string sql, List<MySqlConnector.MySqlParameter> parameters, Type[] columnTypes, bool isStoredProcedure)
		{
			_isStoredProcedure = isStoredProcedure;
			_sql = sql;
			_parameters = parameters;
			_columnTypes = columnTypes;
		}

		public override DbCommand CreateCommand()
		{
			var command = new MySqlCommand { CommandText = _sql, ExpectedColumnTypes = _columnTypes };
			if (_isStoredProcedure)
				command.CommandType = System.Data.CommandType.StoredProcedure;
			foreach (var prototype in _parameters)
			{
				var parameter = new MySqlConnector.MySqlParameter
				{
					ParameterName = prototype.ParameterName,
					DbType = prototype.DbType,
					Direction = prototype.Direction,
					IsNullable = prototype.IsNullable,
					Value = prototype.Value,
				};
				if (prototype.Size != 0)
					parameter.Size = prototype.Size;
				command.Parameters.Add(parameter);
			}
			return command;
		}
	}
}
