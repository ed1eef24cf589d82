/*
 * Generates and runs the database objects for a GarraToPMModel, with the SQL text adjusted for the
 * configured DBMSType. CreateSchema runs the context's table script, cleaned of "[dbo]." and
 * schema-check statements. It then creates views, stored procedures and indexes, all inside one
 * transaction on the model's connection. CreateDatabase lets the model create the database and
 * tables itself, then adds the same views, procedures and indexes and, on SQL Server types only,
 * grants procedure execution to a role. Index names that would exceed 30 characters on MySQL,
 * Oracle or PostgreSQL are shortened with a truncated MD5 hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Data.Entity;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using PrineNex.GarraTo.Data.Configuration;


namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Builds the schema for a GarraToPMModel: tables from the context script, then views, stored
    /// procedures and indexes, with SQL adapted to the configured DBMSType.
    /// </summary>
    public class GarraToPMModelCreator
    {
        /// <summary>
        /// Supplies the EF context, the database connection and the DBMS configuration that every
        /// method reads; it is set once in the constructor.
        /// </summary>
        private readonly GarraToPMModel _dataModel;
        /// <summary>
        /// Cache for the cleaned table script; it stays null until CreateStatement is first read.
        /// </summary>
        private string _createStatement;

        private GarraToPMModel DataModel
        {
            get { return _dataModel; }
        }

        internal string CreateStatement
        {
            get
            {
                // The script is built and cleaned only once per creator, and later reads return
                // the same cached string.
                if (_createStatement == null)
                {
                    // The context produces the full table DDL; the steps below strip the "[dbo]."
                    // qualifier so the tables land in the connection's default schema.
                    _createStatement = DataModel.Context.CreateDatabaseScript();
                    //replace schema for all affectd table names in table creation statement
                    _createStatement = _createStatement.Replace("[dbo].", string.Empty);

                    //remove schema-existance-check statement
                    System.Text.RegularExpressions.Regex regExp = new System.Text.RegularExpressions.Regex("if \\(schema_id\\(" + ".*\\);");
                    // Because '.' does not match a newline, each match runs from "if (schema_id("
                    // to the last ");" on that same line.
                    System.Text.RegularExpressions.MatchCollection matches = regExp.Matches(_createStatement);
                    if (matches.Count > 0)
                    {
                        foreach (System.Text.RegularExpressions.Match match in matches)
                        {
                            // string.Replace removes every occurrence of the matched text, so a
                            // repeated check statement is already gone by the time its later match
                            // is processed.
                            _createStatement = _createStatement.Replace(match.Value, string.Empty);
                        }
                    }
                }
                return _createStatement;
            }
        }

        #region Constructors

        public GarraToPMModelCreator(GarraToPMModel dataModel)
        {
            _dataModel = dataModel;
        }

        #endregion Constructors

        public void CreateSchema(string schemaName)
        {
            // The using block disposes the model's connection when schema creation ends, so the
            // model cannot reuse that connection object afterwards.
            using (var accountConnection = DataModel.Database.Connection)
            {
                try
                {
                    accountConnection.Open();
                    using (var transaction = DataModel.Database.BeginTransaction())
                    {
                        try
                        {
                            var command = accountConnection.CreateCommand();
                            // The raw command must be tied to the underlying ADO.NET transaction;
                            // otherwise providers reject it or run it outside the transaction.
                            command.Transaction = transaction.UnderlyingTransaction;

                            // The tables go first because the indexes created in CreateIndexes
                            // refer to them by table name.
                            command.CommandText = CreateStatement;
                            command.ExecuteNonQuery();

                            CreateViews(accountConnection, transaction.UnderlyingTransaction);
                            CreateStoredProcedures(accountConnection, transaction.UnderlyingTransaction);
                            CreateIndexes(accountConnection, transaction.UnderlyingTransaction, schemaName);

                            transaction.Commit();
                        }
                        catch
                        {
                            try
                            {
                                // A failed rollback is ignored, so that the bare throw rethrows
                                // the original exception rather than the rollback error.
                                transaction.Rollback();
                            }
                            catch { }
                            throw;
                        }
                    }
                }
                finally
                {
                    // The connection is closed explicitly whether or not the open or the
                    // transaction succeeded.
                    if (accountConnection.State == ConnectionState.Open)
                        accountConnection.Close();
                }
            }
        }

        internal void CreateViews(DbConnection accountConnection, DbTransaction transaction)
        {
            // The statements are computed up front, including the existing-view lookup, and then
            // executed one by one on the same transaction.
            var viewCreationCommands = GetViewCreationStatements(transaction);

            foreach (var statement in viewCreationCommands)
            {
                using (DbCommand command = accountConnection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandText = statement;
                    command.ExecuteNonQuery();
                }
            }
        }

        internal List<string> GetViewCreationStatements(DbTransaction transaction)
        {
            var result = new List<string>();

            // The views are processed in ascending OrdinalPosition, so that order decides which
            // view is created before another.
            var viewInfoList = GarraToPMModel.MetaData.Views
                .OrderBy(v => v.ViewMetaData.OrdinalPosition);

            string getViewNamesQuery = SQLQueryGenerator.Instance.GetViewNames();
            // The existing view names are read inside the same transaction, so views created
            // earlier in this run are already visible.
            List<string> executingViewNames = ExecuteReader(getViewNamesQuery, transaction);

            foreach (var viewInfo in viewInfoList)
            {
                // Views whose metadata does not support the current DbType produce no statement at
                // all.
                if (viewInfo.ViewMetaData.IsSupportedDbType(DataModel.DataConfiguration.DbType))
                {
                    // The metadata statement carries no leading verb; a CREATE, ALTER or CREATE OR
                    // REPLACE prefix is prepended below.
                    var statementBuilder = viewInfo.ViewMetaData.CreateStatement;

                    if (DataModel.DataConfiguration.DbType == DBMSType.MySQL)
                    {
                        // On MySQL the whole view statement, identifiers included, is lowercased
                        // before the verb is added.
                        statementBuilder = statementBuilder.ToLower();
                    }

                    string prefix = "CREATE ";
                    // The name match is case-insensitive; for example, an existing "orderview"
                    // matches the metadata table name "OrderView".
                    if (executingViewNames.Any(v => v.ToLower() == viewInfo.TableName.ToLower()))
                    {
                        // An existing view is redefined with CREATE OR REPLACE on Oracle and with
                        // ALTER on every other DbType; a new view always gets CREATE.
                        prefix = DataModel.DataConfiguration.DbType == DBMSType.Oracle
                            ? "CREATE OR REPLACE "
                            : "ALTER ";
                    }

                    result.Add(prefix + statementBuilder);
                }
            }
            return result;
        }

        internal void CreateStoredProcedures(DbConnection accountConnection, DbTransaction transaction)
        {
            //Get all existing procedures
            string getProceduresQuery = SQLQueryGenerator.Instance.GetProcedureNames();
            // This query runs through DataModel.Database rather than the passed transaction, and
            // GetStoredProcedureCreationStatements issues the same query again.
            List<string> executingSPNames = DataModel.Database.SqlQuery<string>(getProceduresQuery).ToList();

            //Get all SP from metadata and execute them
            var spCreateCommands = GetStoredProcedureCreationStatements();

            // DataConfiguration is cast to DatabaseConfiguration here, so a configuration of
            // another type makes dbType throw a NullReferenceException.
            var dbType = (DataModel.DataConfiguration as DatabaseConfiguration).DbType;
            foreach (var procedureCreateCommand in spCreateCommands)
            {
                // On MySQL an existing procedure is dropped first, because its prefix stays plain
                // CREATE and would fail against an existing name.
                if ((dbType == DBMSType.MySQL) && executingSPNames.Any(v => (v.ToLower() == procedureCreateCommand.Key.ToLower())))
                {
                    using (var dropSPCommand = accountConnection.CreateCommand())
                    {
                        dropSPCommand.Transaction = transaction;
                        // The dictionary key is the procedure name, lowercased to match the casing
                        // used elsewhere on MySQL.
                        dropSPCommand.CommandText = "DROP PROCEDURE " + procedureCreateCommand.Key.ToLower();
                        dropSPCommand.ExecuteNonQuery();
                    }
                }

                using (var command = accountConnection.CreateCommand())
                {
                    command.Transaction = transaction;
                    command.CommandText = procedureCreateCommand.Value;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the procedure name mapped to its full creation SQL, choosing the verb per DbType
        /// from whether the procedure already exists.
        /// </summary>
        internal Dictionary<string, string> GetStoredProcedureCreationStatements()
        {
            var result = new Dictionary<string, string>();

            //Get all existing procedures
            string getProceduresQuery = SQLQueryGenerator.Instance.GetProcedureNames();
            List<string> executingSPNames = DataModel.Database.SqlQuery<string>(getProceduresQuery).ToList();

            // Every stored procedure in the metadata gets an entry, in metadata order.
            foreach (var procedureInfo in GarraToPMModel.MetaData.StoredProcedures)
            {
                var prefix = "CREATE ";
                if (executingSPNames.Any(v => v.ToLower() == procedureInfo.Name.ToLower()))
                {
                    // For existing procedures, MySQL keeps CREATE (the caller drops first), Oracle
                    // and PostgreSQL use CREATE OR REPLACE, and all other types use ALTER.
                    switch (DataModel.DataConfiguration.DbType)
                    {
                        case DBMSType.MySQL:
                            prefix = "CREATE ";
                            break;
                        case DBMSType.Oracle:
                        case DBMSType.PostgreSQL:
                            prefix = "CREATE OR REPLACE ";
                            break;
                        default:
                            prefix = "ALTER ";
                            break;
                    }
                }
                // Dictionary.Add throws ArgumentException if two metadata procedures share a name,
                // since keys compare case-sensitively.
                result.Add(procedureInfo.Name, prefix + procedureInfo.CreateStatement);
            }
            return result;
        }

        internal List<string> GetStoredProcedureGrantStatements(string schema, string roleName = null)
        {
            // The "$" placeholder is turned into the dialect's identifier quote by
            // SQLCommandExtensions, and the same mark wraps every name below.
            var quotationMark = SQLCommandExtensions.ToSQLQuery("$");
            List<string> result = new List<string>();
            //Get all existing procedures
            string getProceduresQuery = SQLQueryGenerator.Instance.GetProcedureNames();
            List<string> executingSPNames = DataModel.Database.SqlQuery<string>(getProceduresQuery).ToList();

            foreach (var procedureInfo in GarraToPMModel.MetaData.StoredProcedures)
            {
                var statement = string.Empty;
                // With no role given, execution is granted to a principal named after the schema
                // itself; with a role, the schema qualifier is added only when schema is non-null.
                if (string.IsNullOrEmpty(roleName))
                {
                    statement = @"GRANT EXECUTE ON " + quotationMark + schema + quotationMark + "." + quotationMark + procedureInfo.Name + quotationMark +
                        "TO " + quotationMark + schema + quotationMark + "; ";
                }
                else
                {
                    statement = "GRANT EXECUTE ON ";
                    if (schema != null)
                    {
                        statement += (quotationMark + schema + quotationMark + ".");
                    }
                    statement += (quotationMark + procedureInfo.Name + quotationMark) + "TO ";
                    statement += (quotationMark + roleName + quotationMark + "; ");
                }
                result.Add(statement);
            }

            return result;
        }

        internal List<string> GetIndexCreateCommands(string schemaName)
        {
            string escapeChar = SQLCommandExtensions.ToSQLQuery("$");
            var createCommands = new List<string>();

            // Each table contributes its default GUID-column indexes first and then its custom
            // indexes.
            foreach (var tableMetaDataInfo in GarraToPMModel.MetaData.Tables)
            {
                createCommands.AddRange(CreatedDefaultIndexCommands(tableMetaDataInfo, schemaName));
                createCommands.AddRange(CreatedCustomIndexCommands(tableMetaDataInfo, schemaName));
            }

            return createCommands;
        }

        private List<string> CreatedCustomIndexCommands(BusinessObjectMetaData table, string schemaName)
        {
            string escapeChar = SQLCommandExtensions.ToSQLQuery("$");
            List<string> result = new List<string>();

            // Tables with no custom indexes return an empty list.
            if (table.CustomIndexes.Count() > 0)
            {
                // The counter advances only for emitted statements, so skipped indexes leave no
                // gap; it makes names unique when several indexes share one column.
                int indexNumberCounter = 0;

                foreach (var customIndex in table.CustomIndexes)
                {
                    #region Skip second index creation for Oracle creation on big string columns

                    // On Oracle and MySQL, a custom index whose first include column is an
                    // unlimited-size string (ColumnSize int.MaxValue) is skipped entirely.
                    if (_dataModel.DataConfiguration.DbType == DBMSType.Oracle || _dataModel.DataConfiguration.DbType == DBMSType.MySQL)
                    {
                        // skip index creation for big string includes on Oracle
                        if (customIndex.IncludeColumns.Count() > 0)
                        {
                            var firstIncludeColumn = table.ColumnMetaData.FirstOrDefault(c => c.ColumnName == customIndex.IncludeColumns.ElementAt(0));
                            if (firstIncludeColumn.Field.FieldType == typeof(string) && firstIncludeColumn.ColumnSize == int.MaxValue)
                            {
                                continue;
                            }
                        }
                    }

                    #endregion Skip second index creation for Oracle creation on big string columns

                    string indexColumn = customIndex.IndexColumn;
                    string includeStatement = string.Empty;
                    // UniqueIndexInfoAttribute instances produce UNIQUE indexes, and the SQL
                    // Server types add NONCLUSTERED.
                    string indexType = (customIndex is UniqueIndexInfoAttribute) ? "UNIQUE " : string.Empty;
                    if (_dataModel.DataConfiguration.DbType == DBMSType.MSSQL || _dataModel.DataConfiguration.DbType == DBMSType.MSSQLLocal || _dataModel.DataConfiguration.DbType == DBMSType.MSSQLCE)
                    {
                        indexType += "NONCLUSTERED ";
                    }

                    string indexNamePrefix = string.Empty;
                    string indexSchemaPrefix = string.Empty;
                    // A schema name both prefixes the index name and qualifies the table, e.g.
                    // schema "s1" gives "s1_" and the quoted "s1" plus a dot.
                    if (!string.IsNullOrEmpty(schemaName))
                    {
                        indexNamePrefix = schemaName + "_";
                        indexSchemaPrefix = escapeChar + schemaName + escapeChar + ".";
                    }
                    // With include columns, the UNIQUE and NONCLUSTERED words are dropped and
                    // "CLUSTERED_" is put in front of the name prefix.
                    if (customIndex.IncludeColumns.Count() > 0)
                    {
                        // This INCLUDE clause is used only in the SQL Server form; the branch
                        // below replaces it with a plain column list for the other types.
                        includeStatement = "INCLUDE(" + string.Join(", ", customIndex.IncludeColumns.Select(c => escapeChar + c + escapeChar)) + ") ";
                        indexType = string.Empty;
                        indexNamePrefix = "CLUSTERED_" + indexNamePrefix;
                    }
                    // Example: counter 0, schema "s1", table "Orders", column "CustomerId" gives
                    // "IX_0_s1_Orders_CustomerId" (25 chars); with includes it becomes
                    // "IX_0_CLUSTERED_s1_Orders_CustomerId" (35 chars).
                    string indexName = "IX_" + indexNumberCounter + "_" + indexNamePrefix + table.TableName + "_" + indexColumn;
                    string createStatement;

                    if (_dataModel.DataConfiguration.DbType == DBMSType.MySQL ||
                        _dataModel.DataConfiguration.DbType == DBMSType.Oracle ||
                        _dataModel.DataConfiguration.DbType == DBMSType.PostgreSQL)
                    {
                        // On MySQL, more than three include columns become extra key parts limited
                        // to 150-character prefixes, and more than seven skip the index.
                        if (_dataModel.DataConfiguration.DbType == DBMSType.MySQL && customIndex.IncludeColumns.Count() > 3)
                        {
                            // don´t create cluster index for 8 or more include items
                            if (customIndex.IncludeColumns.Count() > 7)
                            {
                                continue;
                            }

                            includeStatement = string.Join(", ", customIndex.IncludeColumns.Select(c => escapeChar + c + escapeChar + "(150)"));
                        }
                        else
                        {
                            // On these types the include columns are appended as ordinary key
                            // columns after the index column.
                            includeStatement = string.Join(", ", customIndex.IncludeColumns.Select(c => escapeChar + c + escapeChar));
                        }
                        // Names over 30 characters are replaced by ShortIndexName, which hashes
                        // the index column plus the unquoted include list, so distinct column sets
                        // get distinct names.
                        if (indexName.Length > 30)
                        {
                            indexName = ShortIndexName(table.TableName, indexColumn + includeStatement.Replace(escapeChar, ""));
                        }

                        // This produces CREATE [UNIQUE] INDEX name ON [schema.]table(indexColumn[,
                        // includes]) with no sort order or filter.
                        createStatement = "CREATE " + indexType + "INDEX " + escapeChar + indexName + escapeChar + " ON " + indexSchemaPrefix + escapeChar + table.TableName + escapeChar + "(" + escapeChar + indexColumn + escapeChar;

                        if (includeStatement.Length > 0)
                        {
                            createStatement += ", " + includeStatement + ")";
                        }
                        else
                        {
                            createStatement += ")";
                        }
                    }
                    else
                    {
                        // The SQL Server form is a filtered ascending index that covers only rows
                        // where the index column is not null, plus any INCLUDE clause.
                        createStatement = "CREATE " + indexType + "INDEX " + escapeChar + indexName + escapeChar + " ON " + indexSchemaPrefix + escapeChar + table.TableName + escapeChar + "(" + escapeChar + indexColumn + escapeChar + " ASC) " + includeStatement +
                            "WHERE ( " + escapeChar + indexColumn + escapeChar + " IS NOT NULL)";
                    }

                    result.Add(createStatement);
                    indexNumberCounter++;
                }
            }
            return result;
        }

        private List<string> CreatedDefaultIndexCommands(BusinessObjectMetaData table, string schemaName)
        {
            string escapeChar = SQLCommandExtensions.ToSQLQuery("$");
            List<string> result = new List<string>();
            // Every non-primary-key column typed Guid or Guid? gets its own single-column
            // ascending index.
            foreach (var column in table.ColumnMetaData.Where(c => (c.Property.PropertyType == typeof(Guid) || c.Property.PropertyType == typeof(Guid?))).Where(c => !c.IsPrimaryKey))
            {
                string schema = string.Empty;
                string indexNamePrefix = string.Empty;
                if (!string.IsNullOrEmpty(schemaName))
                {
                    indexNamePrefix = schemaName + "_";
                    schema = escapeChar + schemaName + escapeChar + ".";
                }

                // Default index names carry no counter, since each column appears once per table.
                string indexName = "IX_" + indexNamePrefix + table.TableName + "_" + column.ColumnName;
                if (_dataModel.DataConfiguration.DbType == DBMSType.MySQL
                    || _dataModel.DataConfiguration.DbType == DBMSType.Oracle
                    || _dataModel.DataConfiguration.DbType == DBMSType.PostgreSQL)
                {
                    // Shortening applies only to MySQL, Oracle and PostgreSQL; SQL Server types
                    // keep the full name at any length.
                    if (indexName.Length > 30)
                    {
                        indexName = ShortIndexName(table.TableName, column.ColumnName);
                    }
                }

                string createStatement = "CREATE ";

                if (_dataModel.DataConfiguration.DbType == DBMSType.MSSQL || _dataModel.DataConfiguration.DbType == DBMSType.MSSQLLocal || _dataModel.DataConfiguration.DbType == DBMSType.MSSQLCE)
                {
                    createStatement += "NONCLUSTERED ";
                }

                createStatement += "INDEX " + escapeChar + indexName + escapeChar + " ON " + schema + escapeChar +
                    table.TableName + escapeChar + "(" + escapeChar + column.ColumnName + escapeChar + " ASC)";

                result.Add(createStatement);
            }
            return result;
        }

        internal void CreateIndexes(DbConnection accountConnection, DbTransaction transaction, string schemaName)
        {
            // All index statements for all tables are built before any are executed.
            var createCommands = GetIndexCreateCommands(schemaName);

            foreach (var commandText in createCommands)
            {
                using (DbCommand command = accountConnection.CreateCommand())
                {
                    command.Transaction = transaction;
                    // On MySQL the whole statement is lowercased, matching the lowercased views
                    // and procedure drops.
                    if (DataModel.DataConfiguration.DbType == DBMSType.MySQL)
                    {
                        command.CommandText = commandText.ToLower();
                    }
                    else
                    {
                        command.CommandText = commandText;
                    }

                    command.ExecuteNonQuery();
                }
            }
        }

        internal void GrantStoredProcedures(string schema)
        {
            using (var accountConnection = DataModel.Database.Connection)
            {
                try
                {
                    var escapeChar = SQLCommandExtensions.ToSQLQuery("$");
                    // The connection is opened only if it is not open already.
                    if (accountConnection.State != ConnectionState.Open)
                        accountConnection.Open();

                    // A failure on any grant is caught by the outer handler, so the remaining
                    // grants are skipped and the method returns without an error.
                    foreach (var statement in GetStoredProcedureGrantStatements(schema))
                    {
                        using (DbCommand command = accountConnection.CreateCommand())
                        {
                            command.CommandText = statement;
                            command.ExecuteNonQuery();
                        }
                    }
                }
                catch { }
                finally
                {
                    if (accountConnection.State == ConnectionState.Open)
                        accountConnection.Close();
                }
            }
        }

        /// <summary>
        /// Ensures that the role exists, then grants EXECUTE on each procedure to it; each failure
        /// is ignored independently.
        /// </summary>
        internal void GrantStoredProcedures(string schema, string roleName)
        {
            using (var accountConnection = DataModel.Database.Connection)
            {
                try
                {
                    var escapeChar = SQLCommandExtensions.ToSQLQuery("$");
                    if (accountConnection.State != ConnectionState.Open)
                        accountConnection.Open();

                    try
                    {
                        using (DbCommand command = accountConnection.CreateCommand())
                        {
                            // Role creation failures are ignored, whatever their cause, and
                            // granting continues.
                            command.CommandText = "CREATE ROLE " + escapeChar + roleName + escapeChar + "; ";
                            command.ExecuteNonQuery();
                        }
                    }
                    catch { }

                    foreach (var statement in GetStoredProcedureGrantStatements(schema, roleName))
                    {
                        // Each grant has its own handler, so one failed grant does not stop the
                        // following ones.
                        try
                        {
                            using (DbCommand command = accountConnection.CreateCommand())
                            {
                                command.CommandText = statement;
                                command.ExecuteNonQuery();
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }

                }
                catch { }
                finally
                {
                    if (accountConnection.State == ConnectionState.Open)
                        accountConnection.Close();
                }
            }
        }

        internal void CreateLocalDb()
        {
            try
            {
                // The existing database is deleted first, and any error, such as when no database
                // exists, is ignored.
                DataModel.Context.DeleteDatabase();
            }
            catch (Exception)
            { }

            // The database name and file path are taken from the current connection string before
            // both are cleared.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(DataModel.Database.Connection.ConnectionString);
            var oldConnectionString = builder.ConnectionString;
            var fileName = builder.AttachDBFilename;
            var databaseName = builder.InitialCatalog;
            // Clearing AttachDBFilename and InitialCatalog makes the connection open against the
            // server's default database, since the target database does not exist yet.
            builder.AttachDBFilename = string.Empty;
            builder.InitialCatalog = string.Empty;

            try
            {
                // The model's own connection is temporarily pointed at the server-level string,
                // and the finally block restores the original.
                DataModel.Database.Connection.ConnectionString = builder.ConnectionString;
                using (var accountConnection = DataModel.Database.Connection)
                {
                    try
                    {
                        accountConnection.Open();

                        using (DbCommand command = accountConnection.CreateCommand())
                        {
                            // The database name is bracket-quoted with "]" doubled, and both
                            // literals are escaped, e.g. "a]b" becomes "[a]]b]".
                            command.CommandText = "CREATE DATABASE [" + databaseName.Replace("]", "]]") + "] on (name='" + EscapeSqlLiteral(databaseName) + "', filename='" + EscapeSqlLiteral(fileName) + "')";
                            command.ExecuteNonQuery();
                        }
                    }
                    finally
                    {
                        if (accountConnection.State == ConnectionState.Open)
                            accountConnection.Close();
                    }
                }
            }
            finally
            {
                // The restore runs even when CREATE DATABASE fails, so the model keeps its
                // original connection string.
                DataModel.Database.Connection.ConnectionString = oldConnectionString;
            }
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote for use inside a SQL string literal, e.g. "a'b" becomes
            // "a''b"; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        private static void CreateSchemaIfNotExistsMySQL(string connectionString, string schemaName)
        {
            string escapeChar = SQLCommandExtensions.ToSQLQuery("$");
            var factory = System.Data.Common.DbProviderFactories.GetFactory(DatabaseProviderNames.GetProviderName(DBMSType.MySQL));
            // The database attribute is removed so the connection can open before the schema,
            // which MySQL treats as the database, exists.
            string connectionStringOhneDB = RemoveConnectionStringAttribute(connectionString, "database");
            using (var connection = factory.CreateConnection())
            {
                connection.ConnectionString = connectionStringOhneDB;
                connection.Open();

                using (DbCommand command = connection.CreateCommand())
                {
                    // IF NOT EXISTS makes repeated calls harmless when the schema is already
                    // there.
                    command.CommandText = "CREATE SCHEMA IF NOT EXISTS " + escapeChar + schemaName + escapeChar + ";";
                    command.ExecuteNonQuery();
                }
            }
        }

        public static string RemoveConnectionStringAttribute(string connectionString, string attributeName)
        {
            // The connection string is split on ';' only, so values that contain a quoted
            // semicolon are split as well.
            var parts = connectionString.Split(';');
            var resultParts = new List<string>();

            foreach (var element in parts)
            {
                // Each part is matched by a case-insensitive prefix test without trimming, e.g.
                // removing "database" from "server=h;Database=db;uid=u" gives "server=h;uid=u".
                if (!element.ToLowerInvariant().StartsWith(attributeName.ToLowerInvariant()))
                    resultParts.Add(element);
            }

            return string.Join(";", resultParts);
        }

        /// <summary>
        /// Creates the database for the data model.
        /// </summary>
        public void CreateDatabase(string schemaName)
        {
            // On MySQL the target schema is created first, named after the model connection's
            // database, because Database.Create below expects it to exist.
            if (DataModel.DataConfiguration.DbType == DBMSType.MySQL)
            {
                CreateSchemaIfNotExistsMySQL(GarraToPMModelConnection.Current.ConnectionString, DataModel.Database.Connection.Database);
            }
            // EF creates the database and its tables here, so unlike CreateSchema the cleaned
            // CreateStatement script is not run.
            DataModel.Database.Create();

            using (var accountConnection = DataModel.Database.Connection)
            {
                try
                {
                    accountConnection.Open();
                    using (var transaction = DataModel.Database.BeginTransaction())
                    {
                        try
                        {
                            // The views, procedures and indexes are added in the same order as in
                            // CreateSchema, all in one transaction.
                            CreateViews(accountConnection, transaction.UnderlyingTransaction);
                            CreateStoredProcedures(accountConnection, transaction.UnderlyingTransaction);
                            CreateIndexes(accountConnection, transaction.UnderlyingTransaction, schemaName);
                            transaction.Commit();
                            // The grants run after the commit and only on SQL Server types; their
                            // failures are swallowed inside GrantStoredProcedures.
                            if (DataModel.DataConfiguration.DbType != DBMSType.MySQL
                                && DataModel.DataConfiguration.DbType != DBMSType.Oracle
                                && DataModel.DataConfiguration.DbType != DBMSType.PostgreSQL)
                            {
                                // The "db_spexecute" role is created if possible, and every
                                // metadata procedure is granted to it.
                                GrantStoredProcedures(schemaName, "db_spexecute");
                            }
                        }
                        catch
                        {
                            try { transaction.Rollback(); }
                            catch { }
                            throw;
                        }
                    }
                }
                finally
                {
                    if (accountConnection.State == ConnectionState.Open)
                        accountConnection.Close();
                }
            }
        }

        internal List<string> ExecuteReader(string query, DbTransaction transaction)
        {
            // The transaction's own connection is used, so the query sees uncommitted work from
            // earlier steps.
            var connection = transaction.Connection;
            List<string> result = new List<string>();
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = query;
                cmd.Transaction = transaction;
                if (connection.State != ConnectionState.Open) connection.Open();

                using (var dataReader = cmd.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        // Only the first column is read; a value that is not a string, including
                        // DBNull, is added as null.
                        result.Add(dataReader[0] as string);
                    }
                    dataReader.Close();
                }

            }

            return result;
        }

        internal object ReadSingleResult(string query, DbTransaction transaction)
        {
            var connection = transaction.Connection;
            object result = null;
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = query;
                cmd.Transaction = transaction;
                if (connection.State != ConnectionState.Open) connection.Open();

                using (var dataReader = cmd.ExecuteReader())
                {
                    // Every row is read and each one overwrites result, so the first column of the
                    // last row is returned, or null when there are no rows.
                    while (dataReader.Read())
                    {
                        result = dataReader[0];
                    }
                    dataReader.Close();
                }

            }

            return result;
        }

        internal string ShortIndexName(string tablename, string columnname)
        {
            // The name is at most 30 characters: "IX_" plus up to 10 table chars, "_", up to 7
            // column chars, "_" and 8 hex chars, e.g. "CustomerOrders"/"ProductId" gives
            // "IX_CustomerOr_Product_" plus the hash prefix.
            string indexname = "IX_" + tablename.Substring(0, tablename.Length < 10 ? tablename.Length : 10) + "_" + columnname.Substring(0, columnname.Length < 7 ? columnname.Length : 7) + "_" + ToMd5String(tablename + columnname).Substring(0, 8);
            return indexname;
        }

        private string ToMd5String(string text)
        {
            // The text is hashed as UTF-8 and returned as 32 lowercase hex characters, so the same
            // table and column always give the same name.
            var source = System.Text.Encoding.UTF8.GetBytes(text);
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return ToHex(md5.ComputeHash(source), false);
        }

        public static string ToHex(byte[] bytes, bool upperCase)
        {
            StringBuilder result = new StringBuilder(bytes.Length * 2);
            // Each byte becomes two hex digits with a leading zero, e.g. {0x0A, 0xFF} gives
            // "0aff", or "0AFF" when upperCase is true.
            for (int i = 0; i < bytes.Length; i++)
                result.Append(bytes[i].ToString(upperCase ? "X2" : "x2"));
            return result.ToString();
        }
    }
}
