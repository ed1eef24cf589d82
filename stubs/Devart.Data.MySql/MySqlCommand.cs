// Stands in for Devart dotConnect for MySQL (not available): the command, handing execution to
// MySqlConnector and turning its server errors into Devart.Data.MySql.MySqlException.
using System;
using System.Data;
using System.Data.Common;

namespace Devart.Data.MySql
{
	public class MySqlCommand : DbCommand
	{
		private readonly MySqlConnector.MySqlCommand _inner = new MySqlConnector.MySqlCommand();
		private MySqlConnection _connection;
		private MySqlTransaction _transaction;

		public MySqlCommand()
		{
		}

		/// <summary>
		/// CLR types the first result set's columns must have (set by the EF provider from the query's
		/// result type); values the server returns in a wider or other type are converted.
		/// </summary>
		internal Type[] ExpectedColumnTypes { get; set; }

		public override string CommandText
		{
			get { return _inner.CommandText; }
			set { _inner.CommandText = value; }
		}

		public override int CommandTimeout
		{
			get { return _inner.CommandTimeout; }
			set { _inner.CommandTimeout = value; }
		}

		public override CommandType CommandType
		{
			get { return _inner.CommandType; }
			set { _inner.CommandType = value; }
		}

		public override UpdateRowSource UpdatedRowSource
		{
			get { return _inner.UpdatedRowSource; }
			set { _inner.UpdatedRowSource = value; }
		}

		public override bool DesignTimeVisible { get; set; }

		protected override DbConnection DbConnection
		{
			get { return _connection; }
			set
			{
				_connection = (MySqlConnection)value;
				_inner.Connection = _connection == null ? null : _connection.Inner;
			}
		}

		protected override DbTransaction DbTransaction
		{
			get { return _transaction; }
			set
			{
				_transaction = (MySqlTransaction)value;
				_inner.Transaction = _transaction == null ? null : _transaction.Inner;
			}
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return _inner.Parameters; }
		}

		protected override DbParameter CreateDbParameter()
		{
			return _inner.CreateParameter();
		}

		public override void Cancel()
		{
			_inner.Cancel();
		}

		public override void Prepare()
		{
			_inner.Prepare();
		}

		public override int ExecuteNonQuery()
		{
			try
			{
				return _inner.ExecuteNonQuery();
			}
			catch (MySqlConnector.MySqlException ex)
			{
				throw new MySqlException(ex);
			}
		}

		public override object ExecuteScalar()
		{
			try
			{
				return _inner.ExecuteScalar();
			}
			catch (MySqlConnector.MySqlException ex)
			{
				throw new MySqlException(ex);
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			try
			{
				return new MySqlDataReader(_inner.ExecuteReader(behavior), ExpectedColumnTypes);
			}
			catch (MySqlConnector.MySqlException ex)
			{
				throw new MySqlException(ex);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
