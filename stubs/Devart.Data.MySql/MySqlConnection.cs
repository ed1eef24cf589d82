// Stands in for Devart dotConnect for MySQL (not available): the connection, a thin wrapper
// that hands all work to MySqlConnector and takes Devart's connection-string keys.
using System;
using System.Data;
using System.Data.Common;

namespace Devart.Data.MySql
{
	/// <summary>
	/// Forwards connection and transaction work to MySqlConnector objects, rewrapping
	/// MySqlConnector server errors as MySqlException on Open, ChangeDatabase, BeginTransaction and
	/// Commit but not on Close or Rollback. A connection string set here keeps its original text
	/// for the getter, while the inner connection receives it rebuilt through
	/// DbConnectionStringBuilder with the unicode key removed.
	/// </summary>
	public class MySqlConnection : DbConnection
	{
		/// <summary>Keys Devart accepted that MySqlConnector rejects; MySqlConnector always talks utf8mb4,
		/// which is what "unicode=true" asked for.</summary>
		private static readonly string[] DroppedKeys = { "unicode" };

		private readonly MySqlConnector.MySqlConnection _inner;
		private string _connectionString = string.Empty;

		public MySqlConnection()
		{
			_inner = new MySqlConnector.MySqlConnection();
			_inner.StateChange += (sender, e) => OnStateChange(e);
		}

		public MySqlConnection(string connectionString)
			: this()
		{
			ConnectionString = connectionString;
		}

		internal MySqlConnector.MySqlConnection Inner
		{
			get { return _inner; }
		}

		public override string ConnectionString
		{
			get { return _connectionString; }
			set
			{
				_connectionString = value ?? string.Empty;
				_inner.ConnectionString = ToMySqlConnectorConnectionString(_connectionString);
			}
		}

		internal static string ToMySqlConnectorConnectionString(string connectionString)
		{
			var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
			foreach (var key in DroppedKeys)
				builder.Remove(key);
			return builder.ConnectionString;
		}

		public override string Database
		{
			get { return _inner.Database; }
		}

		public override string DataSource
		{
			get { return _inner.DataSource; }
		}

		public override string ServerVersion
		{
			get { return _inner.ServerVersion; }
		}

		public override ConnectionState State
		{
			get { return _inner.State; }
		}

		public override int ConnectionTimeout
		{
			get { return _inner.ConnectionTimeout; }
		}

		protected override DbProviderFactory DbProviderFactory
		{
			get { return MySqlProviderFactory.Instance; }
		}

		public override void ChangeDatabase(string databaseName)
		{
			try
			{
				_inner.ChangeDatabase(databaseName);
			}
			catch (MySqlConnector.MySqlException ex)
			{
				throw new MySqlException(ex);
			}
		}

		public override void Open()
		{
			try
			{
				_inner.Open();
			}
			catch (MySqlConnector.MySqlException ex)
			{
				throw new MySqlException(ex);
			}
		}

		public override void Close()
		{
			_inner.Close();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			try
			{
				return new MySqlTransaction(this, _inner.BeginTransaction(isolationLevel));
			}
			catch (MySqlConnector.MySqlException ex)
			{
				throw new MySqlException(ex);
			}
		}

		protected override DbCommand CreateDbCommand()
		{
			return new MySqlCommand { Connection = this };
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_inner.Dispose();
			base.Dispose(disposing);
		}
	}

	public class MySqlTransaction : DbTransaction
	{
		private readonly MySqlConnection _connection;

		internal MySqlTransaction(MySqlConnection connection, MySqlConnector.MySqlTransaction inner)
		{
			_connection = connection;
			Inner = inner;
		}

		internal MySqlConnector.MySqlTransaction Inner { get; private set; }

		protected override DbConnection DbConnection
		{
			get { return Inner.Connection == null ? null : _connection; }
		}

		public override IsolationLevel IsolationLevel
		{
			get { return Inner.IsolationLevel; }
		}

		public override void Commit()
		{
			try
			{
				Inner.Commit();
			}
			catch (MySqlConnector.MySqlException ex)
			{
				throw new MySqlException(ex);
			}
		}

		public override void Rollback()
		{
			Inner.Rollback();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
