// Stands in for Devart dotConnect for MySQL (not available): the data reader over
// MySqlConnector's reader. MariaDB returns COUNT, SUM, arithmetic and comparisons as BIGINT or
// DECIMAL; when the command knows the types the model expects, values are converted to them.
using System;
using System.Collections;
using System.Data.Common;
using System.Globalization;

namespace Devart.Data.MySql
{
	public class MySqlDataReader : DbDataReader
	{
		private readonly DbDataReader _inner;
		private Type[] _expectedTypes;

		internal MySqlDataReader(DbDataReader inner, Type[] expectedTypes)
		{
			_inner = inner;
			_expectedTypes = expectedTypes != null && expectedTypes.Length == inner.FieldCount ? expectedTypes : null;
		}

		private Type Expected(int ordinal)
		{
			return _expectedTypes == null ? null : _expectedTypes[ordinal];
		}

		public override object GetValue(int ordinal)
		{
			object value;
			try
			{
				value = _inner.GetValue(ordinal);
			}
			catch (MySqlConnector.MySqlException ex)
			{
				throw new MySqlException(ex);
			}
			var expected = Expected(ordinal);
			if (expected == null || value == null || value is DBNull || value.GetType() == expected)
				return value;
			return ConvertValue(value, expected);
		}

		internal static object ConvertValue(object value, Type expected)
		{
			if (expected == typeof(Guid))
			{
				var bytes = value as byte[];
				return bytes != null && bytes.Length == 16 ? new Guid(bytes) : new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
			}
			if (expected == typeof(TimeSpan))
				return value is DateTime ? ((DateTime)value).TimeOfDay : TimeSpan.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			if (expected == typeof(DateTimeOffset))
				return new DateTimeOffset(Convert.ToDateTime(value, CultureInfo.InvariantCulture));
			if (expected == typeof(byte[]))
				return value as byte[] ?? System.Text.Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
			return Convert.ChangeType(value, expected, CultureInfo.InvariantCulture);
		}

		public override int GetValues(object[] values)
		{
			int count = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < count; i++)
				values[i] = GetValue(i);
			return count;
		}

		public override Type GetFieldType(int ordinal)
		{
			// A Devart reader reports the column's own type here, but this stub reports the type
			// the model expects whenever the command supplied one.
			return Expected(ordinal) ?? _inner.GetFieldType(ordinal);
		}

		private T Get<T>(int ordinal)
		{
			return (T)ConvertValue(_inner.GetValue(ordinal), typeof(T)) ;
		}

		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(_inner.GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(_inner.GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override char GetChar(int ordinal) { return _inner.GetChar(ordinal); }
		public override DateTime GetDateTime(int ordinal) { return _inner.GetDateTime(ordinal); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(_inner.GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(_inner.GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(_inner.GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override Guid GetGuid(int ordinal) { return Get<Guid>(ordinal); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(_inner.GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(_inner.GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(_inner.GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override string GetString(int ordinal) { return Convert.ToString(_inner.GetValue(ordinal), CultureInfo.InvariantCulture); }
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
		public override string GetDataTypeName(int ordinal) { return _inner.GetDataTypeName(ordinal); }
		public override string GetName(int ordinal) { return _inner.GetName(ordinal); }
		public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
		public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }
		public override System.Data.DataTable GetSchemaTable() { return _inner.GetSchemaTable(); }
		public override int FieldCount { get { return _inner.FieldCount; } }
		public override bool HasRows { get { return _inner.HasRows; } }
		public override bool IsClosed { get { return _inner.IsClosed; } }
		public override int RecordsAffected { get { return _inner.RecordsAffected; } }
		public override int Depth { get { return _inner.Depth; } }
		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

		public override bool Read()
		{
			try
			{
				return _inner.Read();
			}
			catch (MySqlConnector.MySqlException ex)
			{
				throw new MySqlException(ex);
			}
		}

		public override bool NextResult()
		{
			// The expected types describe the first result set only.
			_expectedTypes = null;
			try
			{
				return _inner.NextResult();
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

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
