using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Model;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using PrineNex.GarraTo.Data.Configuration;

namespace PrineNex.GarraTo.Data.BusinessObjects.Migration
{

    /// <summary>
    /// Basisklasse zum Datenbankupgrade. Neue Updates müssen die <see cref="TargetVersion"/> überschreiben.
    /// </summary>
    public class GarraToPMModelMigration : DbMigration
    {
        public DatabaseConfiguration Configuration { get; internal set; }
        internal GarraToPMModel DataModel { get; set; }
        internal DbContextTransaction Transaction { get; set; }
        internal string SchemaName { get; set; }
        internal TimeZoneInfo SourceTimeZoneInfo { get; set; }

        /// <summary>
        /// Statements, die am Ende der UpdateV1_0_0_0 durchgeführt werden. Diese können an jeder Stelle im Migrationsprozess hinzugefügt werden.
        /// </summary>
        internal List<MigrationOperation> _dataOperations { get; set; }

        /// <summary>
        /// All tables and columns in current database.
        /// </summary>
        public Dictionary<string,List<string>> DatabaseTablesAndColumns { get; set; }

        /// <summary>
        /// Type supports SqlBulkCopy or tuned Insert.
        /// Value means BulkBlock Size
        /// </summary>
        internal Dictionary<DBMSType, int> DbTypesWithBulkSupport { get; set; }

        internal List<MigrationOperation> DataOperations
        {
            // Created on first access, so callers can always add to DataOperations without
            // checking for null.
            get { return _dataOperations ?? (_dataOperations = new List<MigrationOperation>()); }
        }
        public new List<MigrationOperation> Operations
        {
            // Operations and AddOperation are non-public on DbMigration. They are reached through
            // reflection so this class can add operations it builds itself, such as a
            // CreateTableOperation with a dictionary of columns. If the base members are renamed,
            // this reflection call fails at runtime.
            get { return (List<MigrationOperation>)typeof(DbMigration).GetProperty("Operations", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this, null); }
        }
        public new void AddOperation(MigrationOperation migrationOperation)
        {
            // Goes through the base class's non-public AddOperation, so the operation lands in the
            // same list that Operations returns.
            typeof(DbMigration).GetMethod("AddOperation", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, new[] { migrationOperation });
        }

        /// <summary>
        /// Überschreibt die bestehenden Daten in der Migration.
        /// Sollte nur genutzt werden, wenn bestehende Entitäten aktualisiert werden müssen.
        /// Sollen neue Entitäten erzeugt werden, dann sollten die
        /// hinzuzufügenden Daten in die Funktion übergeben werden, die in der Migrationsdatei als Override dient.
        /// </summary>
        public virtual void UpdateData()
        {
        }
        public virtual void UpdateViews()
        {
        }
        public virtual void UpdateStoredProcedures()
        {
        }
        public virtual void UpdateRoles()
        {
        }

        /// <summary>
        /// Updates the named column to be of the specified type, with the specified nullability and default value.
        /// </summary>
        /// <param name="table">The name of the table that contains the column.</param>
        /// <param name="name">The name of the column to be altered.</param>
        /// <param name="columnAction">
        /// An action that takes a <see cref="ColumnBuilder" /> and performs type specific
        /// use of its methods to specify the new definition of the column.
        /// </param>
        /// <param name="anonymousArguments">Additional arguments that may be processed by providers.</param>
        public virtual void AlterColumnSafe(string table, string name, Func<ColumnBuilder, ColumnModel> columnAction,
                            object anonymousArguments = null)
        {
            // On MySQL, tables are created with lower-case names (see CreateTable), so every
            // helper lowercases the table name to match. Column names are passed through
            // unchanged.
            if (Configuration.DbType == DBMSType.MYSQL)
                table = table.ToLower();

            AlterColumn(table, name, columnAction, anonymousArguments);

        }

        /// <summary>
        /// Adds a column to an existing table.
        /// 
        ///   Type mapping summary:
        ///     Binary      varbinary(max)
        ///     Boolean     bit
        ///     Byte        tinyint
        ///     DateTime    datetime
        ///     Decimal     decimal(18, 2)
        ///     Double      float
        ///     Guid        uniqueidentifier
        ///     Int16       smallint
        ///     Int32       int
        ///     Int64       bigint
        /// 
        /// </summary>
        /// <param name="table">The name of the table to add the column to.</param>
        /// <param name="name">The name the column will have in the table.</param>
        /// <param name="columnAction">
        /// An action that takes a <see cref="ColumnBuilder" /> and performs type specific
        /// use of its methods to specify the definition of the column.
        /// For example, c => c.Int( nullable: false, defaultValue: 3 ).
        /// </param>
        /// <param name="anonymousArguments">Additional arguments that may be processed by providers.</param>
        public virtual void AddColumnSafe(string table, string name, Func<ColumnBuilder, ColumnModel> columnAction,
                           object anonymousArguments = null)
        {
            if (Configuration.DbType == DBMSType.MYSQL)
                table = table.ToLower();

            AddColumn(table, name, columnAction, anonymousArguments);
        }

        /// <summary>
        /// Removes a table from the database.
        /// </summary>
        /// <param name="table">Name of the table to be removed from the database.</param>
        public virtual void DropTableSafe(string table)
        {
            if (Configuration.DbType == DBMSType.MYSQL)
                table = table.ToLower();

            DropTable(table);
        }

        /// <summary>
        /// Removes a column from a table.
        /// </summary>
        /// <param name="table">Name of the table to be changed.</param>
        /// <param name="name">Name of the column to be removed.</param>
        public virtual void DropColumnSafe(string table, string name)
        {

            if (Configuration.DbType == DBMSType.MYSQL)
                table = table.ToLower();

            DropColumn(table, name, null);
        }

        /// <summary>
        /// Creates an index on one or more columns of a table.
        /// </summary>
        /// <param name="table">The table to add the index to.</param>
        /// <param name="column">The columns to include in the index.This can be a single column name or a list of column names to create a composite index.</param>
        /// <param name="unique">True to ensure that all values in the index column(s) are unique; otherwise, False. The default value is False.</param>
        /// <param name="name">The name of the index. If this is not supplied, an index name will be automatically generated.</param>
        /// <param name="clustered">True to create a clustered index; otherwise, False. The default is False.</param>
        public virtual void CreateIndexSafe(string table, string column, bool unique = false, string name = null, bool clustered = false)
        {

            if (Configuration.DbType == DBMSType.MYSQL)
                table = table.ToLower();

            CreateIndex(table, column, unique, name, clustered);

        }

        /// <summary>
        /// Removes an index from a table.
        /// </summary>
        /// <param name="table">The table to remove the index from.</param>
        /// <param name="name">The name of the index to be removed.</param>
        public virtual void DropIndexSafe(string table, string name)
        {
            if (Configuration.DbType == DBMSType.MYSQL)
            {
                table = table.ToLower();
                // On MySQL the drop is not added to Operations. It is queued in DataOperations
                // instead, which runs at the end of the migration, after the schema operations.
                // The $ markers around the index name are resolved by ToSQLQuery.
                var operation = new SqlOperation(string.Format("DROP INDEX ${0}$ ON {1}", name, table).ToSQLQuery());
                DataOperations.Add(operation);
            }
            else
                DropIndex(table, name);
        }

        protected void AddPrimaryKeySafe(string table, string column)
        {
            if (Configuration.DbType == DBMSType.MYSQL)
                table = table.ToLower();

            AddPrimaryKey(table, column);
        }

        /// <summary>
        /// Updated database schema to newest version. Must be overridden and implement the version specific updates. Not used anymore.
        /// </summary>
        public override void Up()
        {
        }
        public virtual void UpdateCleanUp()
        {
        }

        /// <summary>
        /// Version des Updates. Muss überschrieben werden!
        /// </summary>
        public virtual Version TargetVersion
        {
            get
            {
                // The base returns version 0.0, so any update that does not override this sorts as
                // the lowest version.
                return new Version();
            }
        }

        /// <summary>
        /// Compare Entity Classes with Database and update database tables and columns.
        /// </summary>
        protected void UpdateTableAndColumns()
        {
            var dbschema = DatabaseTablesAndColumns;
            // A table missing from the database is created in full. For an existing table, only
            // the missing columns are added. Columns are never removed or changed here. The
            // lookups are case-sensitive on both table and column names.
            foreach (BusinessObjectMetaData tableMetaData in GarraToPMModel.MetaData.Tables)
            {
                string name = tableMetaData.TableName;
                // Tabelle existiert nicht in der Datenbank
                if (!dbschema.ContainsKey(name))
                    CreateTable(tableMetaData.Type, DataModel.DataConfiguration.DbType == DBMSType.MYSQL);
                else
                {
                    foreach (MemberMetaData columnMemberInfo in tableMetaData.ColumnMetaData)
                    {
                        // Spalte existiert nicht in der Datenbank
                        if (!dbschema[name].Contains(columnMemberInfo.ColumnName))
                            CreateColumn(tableMetaData.Type, columnMemberInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Create new column in table.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="columnMetaData">The column meta data.</param>
        protected void CreateColumn(Type table, MemberMetaData columnMetaData)
        {
            var columnModel = CreateColumnModel(table, columnMetaData);
            // A null factory means no column is added.
            if (columnModel != null)
                AddColumnSafe(table.Name, columnMetaData.ColumnName, (x => columnModel(x)));
        }

        /// <summary>
        /// Create new table in database.
        /// </summary>
        /// <param name="table">The type.</param>
        /// <param name="toLower">Whether the table name is written in lower case.</param>
        protected void CreateTable(Type table, bool toLower)
        {
            var newTableList = new Dictionary<string, Func<ColumnBuilder, ColumnModel>>();
            string pkColumn = string.Empty;
            var tableMetaData = new BusinessObjectMetaData(table);

            foreach (var columnMemberInfo in tableMetaData.ColumnMetaData)
            {
                var columnModel = CreateColumnModel(table, columnMemberInfo);
                if (columnModel != null)
                    newTableList.Add(columnMemberInfo.ColumnName, columnModel);

                if (columnMemberInfo.IsPrimaryKey)
                    pkColumn = columnMemberInfo.ColumnName;
            }

            string tableName = table.Name;
            if (toLower)
                tableName = tableName.ToLower();

            // Create new Table
            CreateTableFromDictionary(tableName, columnBuilder =>
            {
                Dictionary<string, ColumnModel> list = new Dictionary<string, ColumnModel>();
                foreach (var pair in newTableList)
                {
                    list.Add(pair.Key, pair.Value(columnBuilder));
                }
                return list;
            }, new[] { pkColumn });
        }

        protected internal TableBuilder<TColumns> CreateTableFromDictionary<TColumns>(
        string name,
        Func<ColumnBuilder, TColumns> columnsAction,
        string[] primaryKeys = null)
        where TColumns : IDictionary<string, ColumnModel>
        {

            var table = new CreateTableOperation(name, null);
            AddOperation(table);
            // One ColumnBuilder is shared by all column factories of the table.
            var columns = columnsAction(new ColumnBuilder());
            foreach (var pair in columns)
            {
                var column = pair.Value;
                var columnName = pair.Key;

                // The primary key is rebuilt on every column pass, so the final key lists each
                // entry of primaryKeys exactly once. With no columns at all, no key is set.
                if (primaryKeys != null)
                {
                    table.PrimaryKey = new AddPrimaryKeyOperation();
                    foreach (var primaryKey in primaryKeys)
                        table.PrimaryKey.Columns.Add(primaryKey);
                }

                if (column != null)
                {
                    // A column that has no explicit name takes its dictionary key, which for
                    // CreateTable is the metadata column name.
                    if (string.IsNullOrWhiteSpace(column.Name))
                        column.Name = columnName;

                    table.Columns.Add(column);
                }
            }
            return new TableBuilder<TColumns>(table, this);

        }

        protected Func<ColumnBuilder, ColumnModel> CreateColumnModel(Type table, MemberMetaData columnMemberInfo)
        {
            // The entity must have a property whose name equals the column name. Otherwise
            // GetProperty returns null, and reading PropertyType throws.
            var columnType = table.GetProperty(columnMemberInfo.ColumnName).PropertyType;
            // Explicit default values, and unicode: false on strings, are emitted only for WebSQL
            // and Oracle. Every other system gets columns without defaults. The exception is
            // non-nullable Guid columns, which always get Guid.Empty.
            var usedefaultValue = Configuration.DbType == DBMSType.WEBSQL || Configuration.DbType == DBMSType.ORACLE;
            bool? forceUnicode = usedefaultValue ? (bool?) false : null;

            Func<ColumnBuilder, ColumnModel> action;
            if (columnType == typeof(string))
            {
                string defaultValue = columnMemberInfo.IsNullable ? null : "";
                string storeType = null;
                int? maxLength = columnMemberInfo.ColumnSize;
                // SQL CE only supports dedicated ntext over 4000
                if (Configuration.DbType == DBMSType.SQLCE && columnMemberInfo.ColumnSize > 4000)
                {
                    storeType = "ntext";
                    maxLength = null;
                }
                action = c => c.String(columnMemberInfo.IsNullable,
                    maxLength: maxLength,
                    unicode: forceUnicode, defaultValue: usedefaultValue ? defaultValue : null,
                    storeType: storeType);
            }
            else if (columnType == typeof(bool) || columnType == typeof(bool?))
            {
                bool? defaultValue = !columnMemberInfo.IsNullable ? false : default(bool?);
                action = c => c.Boolean(columnMemberInfo.IsNullable, defaultValue: usedefaultValue ? defaultValue : default(bool?));
            }
            else if (columnType == typeof(decimal) || columnType == typeof(decimal?))
            {
                decimal? defaultValue = !columnMemberInfo.IsNullable ? new decimal() : default(decimal?);
                action = c => c.Decimal(columnMemberInfo.IsNullable, defaultValue: usedefaultValue ? defaultValue : default(decimal?));

            }
            else if (columnType == typeof(byte[]))
            {
                byte[] defaultValue = columnMemberInfo.IsNullable ? null : new byte[1];
                string storeType = null;
                int? maxLength = columnMemberInfo.ColumnSize;
                // On SQL CE every binary column becomes image with no length, whatever ColumnSize
                // is.
                if (Configuration.DbType == DBMSType.SQLCE)
                {
                    storeType = "image";
                    maxLength = null;
                }
                action = c => c.Binary(columnMemberInfo.IsNullable, maxLength: maxLength, defaultValue: usedefaultValue ? defaultValue : null, storeType: storeType);
            }
            else if (columnType == typeof(Guid) || columnType == typeof(Guid?))
            {
                Guid? defaultValue = !columnMemberInfo.IsNullable ? Guid.Empty : default(Guid?);
                // Nullable Guids get no default unless defaults are enabled. Non-nullable Guids
                // default to Guid.Empty on every system.
                action = c => c.Guid(columnMemberInfo.IsNullable, defaultValue: !usedefaultValue && columnMemberInfo.IsNullable ? default(Guid?) : defaultValue);
            }
            else if (columnType == typeof(Int32) || columnType == typeof(Int32?))
            {
                int? defaultValue = !columnMemberInfo.IsNullable ? 0 : default(int?);
                action = c => c.Int(columnMemberInfo.IsNullable, defaultValue: !usedefaultValue ? default(int?) : defaultValue);
            }
            else if (columnType == typeof(DateTime) || columnType == typeof(DateTime?))
            {
                // Non-nullable DateTime columns default to DateTime.MinValue, and only where
                // defaults are enabled. Precision 6 is applied only to those same systems;
                // otherwise the provider's precision is used.
                DateTime? defaultValue = !columnMemberInfo.IsNullable ? DateTime.MinValue : default(DateTime?);
                byte? percision = !usedefaultValue ? default(byte?) : (byte)6; // Must be higher 0 for lower MSSQL Versions (2008/2005)
                action = c => c.DateTime(columnMemberInfo.IsNullable, precision: percision, defaultValue: !usedefaultValue ? default(DateTime?) : defaultValue);
            }
            else if (columnType == typeof(double) || columnType == typeof(double?))
            {
                double? defaultValue = !columnMemberInfo.IsNullable ? 0 : default(double?);
                action = c => c.Double(columnMemberInfo.IsNullable, defaultValue: !usedefaultValue ? default(double?) : defaultValue);
            }
            else if (columnType == typeof(long) || columnType == typeof(long?))
            {
                long? defaultValue = !columnMemberInfo.IsNullable ? 0 : default(long?);
                action = c => c.Long(columnMemberInfo.IsNullable, defaultValue: !usedefaultValue ? default(long?) : defaultValue);
            }
            else
                throw new Exception("Unknown type. Extend CreateColumnModel function.");
            
            return action;
        }

        /// <summary>
        /// Tables the exists.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        protected bool TableExists(string tableName)
        {
            string sqlcmd =
                "Select COUNT(TABLE_NAME) from INFORMATION_SCHEMA.TABLES where TABLE_NAME=@tablename";
            using (var model = new GarraToPMModel(Configuration))
            {
                // Only the table name is matched, across all schemas visible to the connection. A
                // separate model instance is used, so the query runs outside the migration's
                // DataModel and Transaction.
                return model.Database.SqlQuery<int>(sqlcmd, new SqlParameter("tablename", tableName)).FirstOrDefault() > 0;
            }
        }

        /// <summary>
        ///  Columns the exists.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columnName">Name of the column.</param>
        protected bool ColumnExists(string tableName, string columnName)
        {
            string sqlcmd =
                "Select COUNT(COLUMN_NAME) from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME=@tablename and COLUMN_NAME=@columnname";
            using (var model = new GarraToPMModel(Configuration))
            {
                // Table and column name are both matched, across all schemas. Like TableExists,
                // this opens its own model on Configuration.
                return model.Database.SqlQuery<int>(sqlcmd, new SqlParameter("tablename", tableName), new SqlParameter("columnname", columnName)).FirstOrDefault() > 0;
            }
        }

        /// <summary>
        /// Removes the MSSQL system columns. Aus Kompatibilität. Sollte in neuen Version nicht mehr erforderlich sein.
        /// </summary>
        /// <param name="dbschema">The dbschema.</param>
        protected void RemoveMsSqlSystemColumns(Dictionary<string, List<string>> dbschema)
        {
            if (Configuration.DbType == DBMSType.MSSQL)
            {
                foreach (var pair in dbschema.Keys)
                {
                    foreach (var col in dbschema[pair])
                    {
                            // Only MSSQL is affected. Columns whose names start with "rowguid" in
                            // any case are dropped from the cached schema, so that they are not
                            // compared against the model.
                            if (col.ToLower().StartsWith("rowguid"))
                            {
                                dbschema[pair].Remove(col);
                                // The list is being enumerated while it is changed, so the loop
                                // must stop right after Remove or the enumerator throws. As a
                                // result, only the first matching column per table is removed.
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the table by name.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        protected BusinessObjectMetaData GetTableByName(string tableName)
        {
            // Lookup ignores case, unlike UpdateTableAndColumns, so MySQL's lower-case table names
            // still resolve. Returns null when there is no match.
            return GarraToPMModel.MetaData.Tables.Where(k => k.TableName.ToLowerInvariant() == tableName.ToLowerInvariant()).FirstOrDefault();
        }

        /// <summary>
        /// Gets the meta data for a column by table meta datas and column name.
        /// </summary>
        /// <param name="table">The table meta data.</param>
        /// <param name="columnName">Name of the column.</param>
        protected MemberMetaData GetColumnByName(BusinessObjectMetaData table, string columnName)
        {
            // Case-insensitive, and returns null when the table has no such column.
            return table.ColumnMetaData.Where(k => k.ColumnName.ToLowerInvariant() == columnName.ToLowerInvariant()).FirstOrDefault();
        }

        /// <summary>
        /// Sets the version of the ConfigurationValue table during migration.
        /// </summary>
        /// <param name="newVersion">The new version.</param>
        protected void SetVersionToConfigurationTable(Version newVersion)
        {
            // Both configuration rows must already exist; FirstOrDefault returns null otherwise,
            // and setting Value throws.
            var majorConfig = DataModel.Configurations.Where(k => k.ConfigurationId == GarraToPMModelMigrator.majorDbKey).FirstOrDefault();
            var minorConfig = DataModel.Configurations.Where(k => k.ConfigurationId == GarraToPMModelMigrator.minorDbKey).FirstOrDefault();

            majorConfig.Value = newVersion.Major.ToString();
            minorConfig.Value = newVersion.Minor.ToString();

            // Changes are only staged on DataModel. They are persisted when that context is saved.
            DataModel.Configurations.AddOrUpdate(majorConfig);
            DataModel.Configurations.AddOrUpdate(minorConfig);
        }

        /// <summary>
        /// Gets the SqlOperation for dropping a column. 
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>a <see cref="SqlOperation"/> for dropping a column from an table</returns>
        protected SqlOperation GetDropColumnOperation(string tableName, string columnName)
        {
            if (Configuration.DbType == DBMSType.MYSQL)
                tableName = tableName.ToLower();
            // The table name is lowercased for MySQL, but the column name is not.
            return new SqlOperation(string.Format("ALTER TABLE ${0}$ DROP COLUMN ${1}$", tableName, columnName).ToSQLQuery());
        }

        /// <summary>
        /// Gets the SqlOperation for dropping a view.
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        /// <returns>a <see cref="SqlOperation"/> for dropping a view</returns>
        protected SqlOperation GetDropViewOperation(string viewName)
        {
            if (Configuration.DbType == DBMSType.MYSQL)
                viewName = viewName.ToLower();

            // The view name follows the same MySQL lowercasing as the table names.
            return new SqlOperation(string.Format("DROP VIEW ${0}$", viewName).ToSQLQuery());
        }

    }
}
