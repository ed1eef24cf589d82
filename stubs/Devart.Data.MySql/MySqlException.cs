// Stands in for Devart dotConnect for MySQL (not available): the exception the provider's
// connection and commands throw, carrying MySqlConnector's server error.
using System;
using System.Data.Common;

namespace Devart.Data.MySql
{
	[Serializable]
	public class MySqlException : DbException
	{
		public MySqlException(string message, Exception innerException)
			: base(message, innerException)
		{
			var inner = innerException as MySqlConnector.MySqlException;
			if (inner != null)
			{
				Code = inner.Number;
				HResult = inner.Number;
			}
		}

		internal MySqlException(MySqlConnector.MySqlException innerException)
			: this(innerException.Message, innerException)
		{
		}

		/// <summary>The server's error number (e.g. 1146 for an unknown table).</summary>
		public int Code { get; private set; }

		public override int ErrorCode
		{
			get { return Code; }
		}
	}
}
