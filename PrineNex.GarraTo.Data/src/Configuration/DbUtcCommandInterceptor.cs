/*
 * Converts DateTime values at the edge between Entity Framework commands and the database. Before
 * a non-query, reader or scalar command runs, ToUtc rewrites its DateTime parameters through
 * ToStore. After it runs, ScalarExecuted converts a DateTime scalar through FromStore, and
 * ReaderExecuted wraps the reader so every DateTime it hands out goes through the same FromStore.
 * The only state is the keepUtc flag fixed at construction, so one instance can serve any number
 * of commands. The non-query result is a row count and needs no conversion.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;

namespace PrineNex.GarraTo.Data.Configuration
{
    /// <summary>
    /// The database holds date and time values in UTC. Values sent with a command are turned from
    /// local time into UTC; values read are turned back into local time. With keepUtc the
    /// application works in UTC itself: values without a kind are taken as UTC and values read stay
    /// UTC (kind Utc).
    /// </summary>
    public class DbUtcCommandInterceptor : IDbCommandInterceptor
    {
        /// <summary>
        /// Chooses how values without a kind are read on the way in and what kind values get on the
        /// way out: Unspecified taken as UTC and results left Utc when true, Unspecified taken as
        /// local and results turned to Local when false.
        /// </summary>
        private readonly bool _keepUtc;

        public DbUtcCommandInterceptor(bool keepUtc)
        {
            _keepUtc = keepUtc;
        }

        public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
            ToUtc(command);
        }

        public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
        }

        public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            ToUtc(command);
        }

        /// <summary>
        /// A null Result is left alone. A reader that is already a UtcDataReader is not wrapped
        /// again, so a second registration of the interceptor does not convert its values twice.
        /// </summary>
        public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            if (interceptionContext.Result != null && !(interceptionContext.Result is UtcDataReader))
                interceptionContext.Result = new UtcDataReader(interceptionContext.Result, this);
        }

        public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
            ToUtc(command);
        }

        public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
            // Only a boxed DateTime is replaced; any other scalar type passes through unchanged.
            if (interceptionContext.Result is DateTime)
                interceptionContext.Result = FromStore((DateTime)interceptionContext.Result);
        }

        private void ToUtc(DbCommand command)
        {
            foreach (DbParameter parameter in command.Parameters)
            {
                // Parameters whose direction is Output carry no value into the command, so they
                // are skipped.
                if (parameter.Value is DateTime && parameter.Direction != ParameterDirection.Output)
                    parameter.Value = ToStore((DateTime)parameter.Value);
            }
        }

        private DateTime ToStore(DateTime value)
        {
            // MinValue and MaxValue are kept exactly as they are, so comparisons against these
            // bounds still hold after a round trip in any time zone.
            if (value == DateTime.MinValue || value == DateTime.MaxValue)
                return value;
            switch (value.Kind)
            {
                case DateTimeKind.Utc:
                    return value;
                case DateTimeKind.Unspecified:
                    // Example with local offset UTC+1 and keepUtc false: 10:00 Unspecified is
                    // marked Local and becomes 09:00 Utc. With keepUtc it is sent as 10:00, kind
                    // unchanged.
                    return _keepUtc ? value : DateTime.SpecifyKind(value, DateTimeKind.Local).ToUniversalTime();
                default:
                    // Local values are always shifted to UTC, whatever keepUtc says.
                    return value.ToUniversalTime();
            }
        }

        private DateTime FromStore(DateTime value)
        {
            // A value with a kind has been turned already (the interceptor may be registered twice).
            if (value.Kind != DateTimeKind.Unspecified || value == DateTime.MinValue || value == DateTime.MaxValue)
                return value;
            // The store returns the UTC instant with no kind. Continuing the UTC+1 example, 09:00
            // is marked Utc and becomes 10:00 Local, or stays 09:00 Utc when keepUtc is set.
            var utc = DateTime.SpecifyKind(value, DateTimeKind.Utc);
            return _keepUtc ? utc : utc.ToLocalTime();
        }

        /// <summary>
        /// Hands on the store's reader and turns each date and time value read back from UTC.
        /// </summary>
        private sealed class UtcDataReader : DbDataReader
        {
            private readonly DbDataReader _inner;
            /// <summary>
            /// The interceptor that created the wrapper, held so the reader uses that interceptor's
            /// FromStore and keepUtc setting.
            /// </summary>
            private readonly DbUtcCommandInterceptor _interceptor;

            public UtcDataReader(DbDataReader inner, DbUtcCommandInterceptor interceptor)
            {
                _inner = inner;
                _interceptor = interceptor;
            }

            /// <summary>
            /// Lets non-DateTime values, including DBNull, through untouched.
            /// </summary>
            private object Convert(object value)
            {
                return value is DateTime ? _interceptor.FromStore((DateTime)value) : value;
            }

            public override DateTime GetDateTime(int ordinal) { return _interceptor.FromStore(_inner.GetDateTime(ordinal)); }
            public override object GetValue(int ordinal) { return Convert(_inner.GetValue(ordinal)); }
            public override object this[int ordinal] { get { return GetValue(ordinal); } }
            /// <summary>
            /// Lookup by name resolves the ordinal first, so it gets the same conversion as lookup
            /// by position.
            /// </summary>
            public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

            public override int GetValues(object[] values)
            {
                int count = _inner.GetValues(values);
                // Only the first count slots were filled by the inner reader, so only those are
                // converted in place.
                for (int i = 0; i < count; i++)
                    values[i] = Convert(values[i]);
                return count;
            }

            public override T GetFieldValue<T>(int ordinal)
            {
                // DateTime and DateTime? are routed through GetValue so they are converted. All
                // other types are read straight from the inner reader.
                if (typeof(T) == typeof(DateTime) || typeof(T) == typeof(DateTime?))
                    return (T)GetValue(ordinal);
                return _inner.GetFieldValue<T>(ordinal);
            }

            public override bool GetBoolean(int ordinal) { return _inner.GetBoolean(ordinal); }
            public override byte GetByte(int ordinal) { return _inner.GetByte(ordinal); }
            public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
            public override char GetChar(int ordinal) { return _inner.GetChar(ordinal); }
            public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
            public override string GetDataTypeName(int ordinal) { return _inner.GetDataTypeName(ordinal); }
            public override decimal GetDecimal(int ordinal) { return _inner.GetDecimal(ordinal); }
            public override double GetDouble(int ordinal) { return _inner.GetDouble(ordinal); }
            public override Type GetFieldType(int ordinal) { return _inner.GetFieldType(ordinal); }
            public override float GetFloat(int ordinal) { return _inner.GetFloat(ordinal); }
            public override Guid GetGuid(int ordinal) { return _inner.GetGuid(ordinal); }
            public override short GetInt16(int ordinal) { return _inner.GetInt16(ordinal); }
            public override int GetInt32(int ordinal) { return _inner.GetInt32(ordinal); }
            public override long GetInt64(int ordinal) { return _inner.GetInt64(ordinal); }
            public override string GetName(int ordinal) { return _inner.GetName(ordinal); }
            public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
            public override string GetString(int ordinal) { return _inner.GetString(ordinal); }
            public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }
            public override DataTable GetSchemaTable() { return _inner.GetSchemaTable(); }
            public override int FieldCount { get { return _inner.FieldCount; } }
            public override bool HasRows { get { return _inner.HasRows; } }
            public override bool IsClosed { get { return _inner.IsClosed; } }
            public override int RecordsAffected { get { return _inner.RecordsAffected; } }
            public override int Depth { get { return _inner.Depth; } }
            public override bool NextResult() { return _inner.NextResult(); }
            public override bool Read() { return _inner.Read(); }
            /// <summary>
            /// The enumerator is built over the wrapper, not the inner reader, so records read by
            /// enumeration also see converted values.
            /// </summary>
            public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
            public override void Close() { _inner.Close(); }

            protected override void Dispose(bool disposing)
            {
                // The wrapper owns the inner reader: disposing the wrapper disposes it too.
                if (disposing)
                    _inner.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
