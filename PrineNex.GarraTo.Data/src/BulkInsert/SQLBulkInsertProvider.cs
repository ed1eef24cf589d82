/*
 * Streams a sequence of entities into SQL Server through SqlBulkCopy, reading them through a
 * MappedDataReader that supplies the mapped schema, table and column names. Run without a
 * transaction opens the context's connection if needed, wraps the copy in its own transaction and
 * commits it, and closes the connection again only when it opened it. Run with a transaction joins
 * one the caller owns. Options sets the batch size, timeout, streaming and progress callback for
 * each copy. Spatial values are built by reflection from well-known text, and only when the
 * constructor was told the spatial types can be loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace PrineNex.GarraTo.Data.BulkInsert
{
    /// <summary>
    /// Writes entities to SQL Server with SqlBulkCopy, into the table and columns the model maps
    /// them to.
    /// </summary>
    class SQLBulkInsertProvider : IEfBulkInsertProvider
    {
        /// <summary>
        /// Fixed at construction. GetSpatial checks it before any reflection, so a host without the
        /// spatial types gets NotSupportedException instead of a type load error.
        /// </summary>
        private readonly bool _spatialTypesAvailable;

        /// <param name="context">The context whose connection and mapping are used.</param>
        /// <param name="spatialTypesAvailable">Whether the SQL Server spatial types can be loaded
        /// (not in the cloud role).</param>
        public SQLBulkInsertProvider(DbContext context, bool spatialTypesAvailable)
        {
            _spatialTypesAvailable = spatialTypesAvailable;
            // Defaults are set before any Run, so Options is null only if a caller assigns null.
            Options = new BulkInsertOptions();
            // SetContext rejects null, so a null context fails here with ArgumentNullException.
            SetContext(context);
        }

        public DbContext Context { get; private set; }

        public BulkInsertOptions Options { get; set; }

        public IEfBulkInsertProvider SetContext(DbContext context)
        {
            if (context == null) throw new ArgumentNullException("context");
            Context = context;
            // Returns this provider so calls can be chained.
            return this;
        }

        public IDbConnection GetConnection()
        {
            return Context.Database.Connection;
        }

        public void Run<T>(IEnumerable<T> entities)
        {
            // The cast assumes the context runs on a SqlConnection; with any other connection type
            // it throws InvalidCastException.
            var connection = (SqlConnection)GetConnection();
            // Only a connection opened by this method is closed in the finally block, so a
            // connection the caller already holds open stays open.
            bool opened = false;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
                opened = true;
            }
            try
            {
                using (var transaction = connection.BeginTransaction())
                {
                    Run(entities, transaction);
                    // Commit is reached only when the copy finished without an exception;
                    // otherwise disposing the transaction rolls back every row written by this
                    // call.
                    transaction.Commit();
                }
            }
            finally
            {
                if (opened)
                    connection.Close();
            }
        }

        public void Run<T>(IEnumerable<T> entities, IDbTransaction transaction)
        {
            var sqlTransaction = transaction as SqlTransaction;
            // A null or non-SQL transaction becomes null here, and the copy then runs on the
            // context's connection without a transaction.
            var connection = sqlTransaction != null ? sqlTransaction.Connection : (SqlConnection)GetConnection();

            using (var reader = new MappedDataReader<T>(entities, this))
            using (var bulkCopy = new SqlBulkCopy(connection, Options.SqlBulkCopyOptions, sqlTransaction))
            {
                // Example: schema "dbo" and table "Planning" give "[dbo].[Planning]"; an empty
                // schema gives "[Planning]", which the server resolves against its default schema.
                bulkCopy.DestinationTableName = string.IsNullOrEmpty(reader.SchemaName)
                    ? string.Format("[{0}]", reader.TableName)
                    : string.Format("[{0}].[{1}]", reader.SchemaName, reader.TableName);
                bulkCopy.BatchSize = Options.BatchSize;
                bulkCopy.BulkCopyTimeout = Options.TimeOut;
                bulkCopy.EnableStreaming = Options.EnableStreaming;
                // NotifyAfter is set only together with a callback, so the copy reports no
                // progress when no handler is set.
                if (Options.Callback != null)
                {
                    bulkCopy.NotifyAfter = Options.NotifyAfter;
                    bulkCopy.SqlRowsCopied += Options.Callback;
                }
                // Each reader column is mapped by key to the mapped column name, so destination
                // columns are matched by name rather than by position.
                foreach (var col in reader.Cols)
                    bulkCopy.ColumnMappings.Add(col.Key, col.Value.ColumnName);

                // The entities are enumerated here, one row at a time, as SqlBulkCopy reads from
                // the reader.
                bulkCopy.WriteToServer(reader);
            }
        }

        public object GetSqlGeography(string wkt, int srid)
        {
            return GetSpatial("Microsoft.SqlServer.Types.SqlGeography", wkt, srid);
        }

        public object GetSqlGeometry(string wkt, int srid)
        {
            return GetSpatial("Microsoft.SqlServer.Types.SqlGeometry", wkt, srid);
        }

        private object GetSpatial(string typeName, string wkt, int srid)
        {
            if (!_spatialTypesAvailable)
                throw new NotSupportedException("The SQL Server spatial types are not available here.");

            // Passing true makes a missing assembly or type throw instead of returning null.
            var type = Type.GetType(typeName + ", Microsoft.SqlServer.Types", true);
            // Calls the static STGeomFromText of the loaded type with the text wrapped in SqlChars
            // and the srid.
            return type.GetMethod("STGeomFromText").Invoke(null, new object[] { new SqlChars(wkt), srid });
        }
    }
}
