/*
 * Builds a database migration from ordered steps: create indices and primary keys, drop non-unique
 * indices, create roles and grants, update tables, stored procedures and views. It also holds
 * bulk-insert option defaults, reflection helpers, a bulk-insert provider contract and several
 * business enums. The migration classes mostly queue SqlOperation objects through
 * DataOperations.Add or AddOperation rather than running SQL directly. Reads go through
 * GarraToPMModelCreator on the migration's underlying transaction. Migration_IndicesBase holds the
 * index-name lookup that both index migrations use, and on MySQL, table names and generated SQL
 * are lowercased before use.
 */
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Telemetry;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Migrations.Model;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace PrineNex.GarraTo.Data.BusinessObjects.Migration.MigrationObjects
{
    /// <summary>
    /// Runs the base Up first, then queues the model's index commands, then adds primary keys to
    /// tables that have none.
    /// </summary>
    class Migration_CreateIndices : Migration_IndicesBase
    {
        public override void Up()
        {
            base.Up();
            CreateAllIndices();
            CreatePrimaryKeys();
        }

        void CreatePrimaryKeys()
        {
            FileLogger.Write("-----CreatePrimaryKeys");
            // The table-and-column map is read once and used only to skip model tables that it
            // does not contain.
            var tableColumnTypes = DatabaseTablesAndColumns;

            foreach (var table in GarraToPMModel.MetaData.Tables)
            {
                // A table counts as keyed if the primary-index lookup returns any name, and that
                // lookup drops names starting with idx_ or msmerge_index, so a key named that way
                // does not stop a new one being added.
                if (GetTableIndexNames(table.TableName, true).Count > 0 ||
!tableColumnTypes.ContainsKey(table.TableName))
                    continue;

                // AddPrimaryKeySafe is called once for each column flagged IsPrimaryKey, so a
                // table with two flagged columns gets two calls.
                foreach (var column in table.ColumnMetaData)
                {
                    if (!column.IsPrimaryKey) continue;
                    FileLogger.Write("----- Create PrimaryKey for Table: "+table.TableName+" Column: "+ column.ColumnName);
                    AddPrimaryKeySafe(table.TableName, column.ColumnName);
                }
            }
        }

        void CreateAllIndices()
        {
            FileLogger.Write("-----CreateAllIndices");
            var modelCreator = new GarraToPMModelCreator(DataModel);
            var commandStrings = modelCreator.GetIndexCreateCommands(SchemaName);
            MigrationOperation operation;
            foreach (var command in commandStrings)
            {
                // On MySQL the whole command text is lowercased, including any identifiers and
                // literals it contains.
                var sqlQuery = Configuration.DbType == DBMSType.MySQL ? command.ToLower() : command;
                operation = new SqlOperation(sqlQuery);
                DataOperations.Add(operation);
            }
        }
    }

    /// <summary>
    /// Up does not call base.Up(); it only drops the non-unique indices found on each model table.
    /// </summary>
    class Migration_DropAllNonUniqueIndices : Migration_IndicesBase
    {
        public override void Up()
        {
            DropAllIndicesOnGuidColumns();
        }

        void DropAllIndicesOnGuidColumns()
        {
            foreach (var table in GarraToPMModel.MetaData.Tables)
            {
                var tableName = table.TableName;
                // The table name is lowercased for MySQL before the lookup, and GetTableIndexNames
                // lowercases it again, which has no further effect.
                if (DataModel.DataConfiguration.DbType == DBMSType.MySQL)
                {
                    tableName = tableName.ToLower();
                }
                // The list leaves out idx_ and msmerge_index names, so those indices are never
                // dropped here.
                var nonUniqueIndices = GetTableNonUniqueIndexNames(tableName);

                // The log line is written even when the list is empty, leaving just "Drop Indices:
                // ".
                FileLogger.Write("Drop Indices: " + string.Join(", ", nonUniqueIndices));

                foreach (var nonUniqueIndice in nonUniqueIndices)
                {
                    DropIndexSafe(tableName, nonUniqueIndice);
                }
            }
        }
    }

    /// <summary>
    /// Shared base for the index migrations, giving both the same filtered index-name lookup.
    /// </summary>
    class Migration_IndicesBase : GarraToPMModelMigration
    {
        protected List<string> GetTableNonUniqueIndexNames(string tableName)
        {
            return GetTableIndexNames(tableName, false);
        }

        /// <summary>
        /// primaryIndices picks which names the generated query returns;
        /// GetTableNonUniqueIndexNames passes false. The query runs on the migration transaction.
        /// The result is never null and is empty when the reader gives nothing.
        /// </summary>
        protected List<string> GetTableIndexNames(string tableName, bool primaryIndices)
        {
            using (var currentModel = new GarraToPMModel(Configuration))
            {
                if (Configuration.DbType == DBMSType.MySQL)
                {
                    tableName = tableName.ToLower();
                }

                var modelCreator = new GarraToPMModelCreator(DataModel);
                var query = SQLQueryGenerator.Instance.GetIndexNames(tableName, primaryIndices);
                var indexNamesRaw = modelCreator.ExecuteReader(query, Transaction.UnderlyingTransaction);

                var indexNames = new List<string>();
                if (indexNamesRaw != null && indexNamesRaw.Count > 0)
                {
                    foreach (var index in indexNamesRaw)
                    {
                        // Skips nulls, names starting with the exact lowercase prefix idx_, names
                        // starting with msmerge_index in any case, and case-insensitive
                        // duplicates, keeping the first spelling. For example PK_A, pk_a, idx_x,
                        // MSmerge_index_5 gives just PK_A.
                        if (index != null &&
                            !index.StartsWith("idx_") &&
                            !index.ToLower().StartsWith("msmerge_index") &&
                            indexNames.All(i => i.ToLower() != index.ToLower()))
                        {
                            indexNames.Add(index);
                        }
                    }
                }
                return indexNames;
            }
        }
    }

    /// <summary>
    /// Runs the base role update, then creates and grants roles only for database types other than
    /// SQLServerUnknown, SQLServerAzure and MySQL.
    /// </summary>
    class Migration_UpdateRoles : GarraToPMModelMigration
    {
        public override void UpdateRoles()
        {
            base.UpdateRoles();
            FileLogger.Write("-----UpdateRoles");
            if (Configuration.DbType != DBMSType.SQLServerUnknown && Configuration.DbType != DBMSType.SQLServerAzure
                && Configuration.DbType != DBMSType.MySQL)
            {
                CreateAndGrantRoles();
            }
        }

        /// <summary>
        /// new Version() is 0.0.
        /// </summary>
        public override Version TargetVersion { get { return new Version(); } }

        void CreateAndGrantRoles()
        {
            // Whatever ToSQLQuery makes of "$" is put on both sides of the role name in the CREATE
            // ROLE text.
            var apo = "$".ToSQLQuery();
            var modelCreator = new GarraToPMModelCreator(DataModel);

            List<string> storedProcedureGrantStatements;
            // With a schema name, grant statements are built with a null role and no role is
            // created. Without one, the db_spexecute role is checked, created if missing, and used
            // as the grant target.
            if (!String.IsNullOrEmpty(SchemaName))
            {
                storedProcedureGrantStatements = modelCreator.GetStoredProcedureGrantStatements(SchemaName, null);
            }
            else
            {
                // The query's result counts as missing when it is null or not an int. Either way
                // it becomes 0 and a CREATE ROLE is queued.
                var result = modelCreator.ReadSingleResult("SELECT DATABASE_PRINCIPAL_ID('db_spexecute')", Transaction.UnderlyingTransaction);
                if ((result as int? ?? 0) == 0)
                {
                    AddOperation(new SqlOperation("CREATE ROLE " + apo + "db_spexecute" + apo + "; "));
                }
                // The CREATE ROLE is queued before the grants, so on execution the role exists
                // before any grant names it.
                storedProcedureGrantStatements = modelCreator.GetStoredProcedureGrantStatements(SchemaName, "db_spexecute");
            }

            foreach (var storedProcedureGrantStatement in storedProcedureGrantStatements)
            {
                AddOperation(new SqlOperation(storedProcedureGrantStatement));
            }
        }
    }

    /// <summary>
    /// Up does not call base.Up(); it only logs and runs UpdateTableAndColumns.
    /// </summary>
    class Migration_UpdateSchema : GarraToPMModelMigration
    {
        public override void Up()
        {
            var configuration = Configuration;
            FileLogger.Write("-----UpdateTableAndColumns");
            UpdateTableAndColumns();
        }

        public override Version TargetVersion { get { return new Version(); } }

    }

    class Migration_UpdateStoredProcedures : GarraToPMModelMigration
    {
        public override void UpdateStoredProcedures()
        {
            base.UpdateStoredProcedures();
            FileLogger.Write("-----UpdateStoredProcedures");
            var modelCreator = new GarraToPMModelCreator(DataModel);
            var query = SQLQueryGenerator.Instance.GetProcedureNames();
            // The existing procedure names are read once, before any drop or create is queued.
            var procedureNames = modelCreator.ExecuteReader(query, Transaction.UnderlyingTransaction);

            foreach (var storedProcedureCreationStatement in modelCreator.GetStoredProcedureCreationStatements())
            {
                // On MySQL a procedure whose name matches the key, ignoring case, gets a
                // lowercased DROP PROCEDURE queued first. The key is the procedure name and the
                // value is its creation statement.
                if (((DataModel.DataConfiguration as global::PrineNex.GarraTo.Data.Configuration.DatabaseConfiguration).DbType == DBMSType.MySQL)
                    && procedureNames.Any(v => v.ToLower() == storedProcedureCreationStatement.Key.ToLower()))
                {
                    AddOperation(new SqlOperation("DROP PROCEDURE " + storedProcedureCreationStatement.Key.ToLower()));
                }

                // On MySQL the whole creation statement is lowercased; on other types it is queued
                // as given.
                var operation = this.Configuration.DbType == DBMSType.MySQL ? new SqlOperation(storedProcedureCreationStatement.Value.ToLower()) : new SqlOperation(storedProcedureCreationStatement.Value);
                AddOperation(operation);
            }
        }

        public override Version TargetVersion { get { return new Version(); } }
    }

    /// <summary>
    /// After the base update, queues each view creation statement from the model creator in the
    /// order they are returned.
    /// </summary>
    class Migration_UpdateViews : GarraToPMModelMigration
    {
        public override void UpdateViews()
        {
            base.UpdateViews();

            FileLogger.Write("-----UpdateViews");
            // The transaction is passed in so the statements are built on the migration's own
            // transaction.
            var modelCreator = new GarraToPMModelCreator(DataModel);
            foreach (var viewCreationStatement in modelCreator.GetViewCreationStatements(Transaction.UnderlyingTransaction))
            {
                var operation = new SqlOperation(viewCreationStatement);
                AddOperation(operation);
            }
        }

        public override Version TargetVersion { get { return new Version(); } }
    }
}

namespace PrineNex.GarraTo.Data.BulkInsert
{
    /// <summary>
    /// The fields are static and writable, and BulkInsertOptions copies them when constructed, so a
    /// change affects only options created afterwards.
    /// </summary>
    static class BulkInsertDefaults
    {
        /// <summary>
        /// Number of records to be processed in one group
        /// </summary>
        public static int BatchSize = 5000;

        /// <summary>
        /// SqlBulkCopyOption options applied to SqlBulkCopy
        /// </summary>
        public static SqlBulkCopyOptions SqlBulkCopyOptions = SqlBulkCopyOptions.Default;

        /// <summary>
        /// Bulk Insert command timeout, it is extremely dangerous to unlimit this!
        /// </summary>
        public static int TimeOut = 30;

        /// <summary>
        /// Number of rows to be copied before the callback is notified
        /// </summary>
        public static int NotifyAfter = 1000;
    }
}

namespace PrineNex.GarraTo.Data.BulkInsert
{
    class BulkInsertOptions
    {
        /// <summary>
        /// Copies the current defaults into the instance; Callback stays null and EnableStreaming
        /// stays false unless set.
        /// </summary>
        public BulkInsertOptions()
        {
            BatchSize = BulkInsertDefaults.BatchSize;
            SqlBulkCopyOptions = BulkInsertDefaults.SqlBulkCopyOptions;
            TimeOut = BulkInsertDefaults.TimeOut;
            NotifyAfter = BulkInsertDefaults.NotifyAfter;
        }

        /// <summary>
        /// Number of records to be processed in one group
        /// </summary>
        public int BatchSize { get; set; }

        /// <summary>
        /// SqlBulkCopyOption options applied to SqlBulkCopy
        /// </summary>
        public SqlBulkCopyOptions SqlBulkCopyOptions { get; set; }

        /// <summary>
        /// Bulk Insert command timeout, it is extremely dangerous to unlimit this!
        /// </summary>
        public int TimeOut { get; set; }

        /// <summary>
        /// Number of rows to be copied before the callback is notified
        /// </summary>
        public int NotifyAfter { get; set; }

        /// <summary>
        /// Event handler for notify in the event that you want to handle this
        /// </summary>
        public SqlRowsCopiedEventHandler Callback { get; set; }
        
        /// <summary>
        /// If Streaming is enabled, remember any data send as stream have to be disposed afterwards! 
        /// </summary>
        public bool EnableStreaming { get; set; }
    }
}

namespace PrineNex.GarraTo.Data.BulkInsert
{
    static class TypeExtensions
    {
        /// <summary>
        /// Walks from the object's runtime type up through BaseType, trying an instance field and
        /// then an instance property of any visibility at each level. Walking is needed because
        /// private members of base classes are not returned when searching a derived type. If
        /// nothing matches, it throws ArgumentOutOfRangeException.
        /// </summary>
        public static object GetPrivateFieldValue(this object obj, string propName)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            Type t = obj.GetType();
            FieldInfo fi = null;
            PropertyInfo pi = null;
            while (fi == null && pi == null && t != null)
            {
                fi = t.GetField(propName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (fi == null)
                    pi = t.GetProperty(propName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                t = t.BaseType;
            }
            if (fi == null && pi == null) throw new ArgumentOutOfRangeException("propName", String.Format("Field {0} was not found in Type {1}", propName, obj.GetType().FullName));
            return fi != null ? fi.GetValue(obj) : pi.GetValue(obj, null);
        }
        
        /// <summary>
        /// Splits the path on separator and reads each public property on the runtime type of the
        /// previous value. For example, "Customer.Name" reads Customer from obj, then Name from
        /// that result.
        /// </summary>
        public static object GetPropertyValue(this object obj, string propertyName, char separator = '.')
        {
            var names = propertyName.Split(separator);
            object value = null;
            for (int i = 0; i < names.Length; i++)
            {
                var o = value ?? obj;
                value = o.GetType().GetProperty(names[i]).GetValue(o);
            }

            return value;
        }

        /// <summary>
        /// Get a property based on a string name.
        /// Allows access to properties on inner properties via . notation - i.e. 'Customer.Company.FirstName';
        /// </summary>
        /// <param name="type"></param>
        /// <param name="propertyName">String in . notation to access inner properties.</param>
        /// <param name="separator">Delimiter used to split string</param>
        /// <returns></returns>
        public static PropertyInfo GetProperty(this Type type, string propertyName, char separator)
        {
            string[] names = propertyName.Split(separator);
            PropertyInfo info = null;
            for (int i = 0; i < names.Length; i++)
            {
                // Works on declared property types, so no instance is needed. For example,
                // "Customer.Company.FirstName" steps through the types of Customer and Company,
                // and the result is null as soon as any segment is not a public instance property.
                info = type.GetProperty(names[i], BindingFlags.Instance | BindingFlags.Public);
                if (info == null) { return null; }

                type = info.PropertyType;
            }
            return info;
        }

        public static bool IsNullable(this Type type, out Type argumentType)
        {
            argumentType = null;
            // True only for a closed Nullable<T>; for int? it returns true with argumentType int,
            // and for int it returns false with argumentType null.
            bool isGeneric = type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Nullable<>));

            if (isGeneric)
            {
                argumentType = type.GetGenericArguments()[0];
            }

            return (isGeneric);
        }

        public static Type[] GetDerivedTypes(this Type type, Assembly assembly = null)
        {
            // Excludes the type itself.
            return GetDerivedTypes(type, false, assembly);
        }

        public static Type[] GetDerivedTypes(this Type type, bool includeItself, Assembly assembly = null)
        {
            // Scans every type in the given assembly, or in the type's own assembly when none is
            // given. Any type assignable to type is returned, including classes that implement an
            // interface type.
            if (assembly == null) assembly = type.Assembly;
            Type[] types = assembly.GetTypes();
            return types.Where(t => (includeItself || (t != type)) && type.IsAssignableFrom(t)).ToArray();
        }

    }
}

namespace PrineNex.GarraTo.Data.BulkInsert
{
/// <summary>
/// Contract for bulk-insert providers. A context is set through SetContext, which returns a
/// provider so calls can be chained, and entities are written with Run, with or without a
/// transaction. Geography and geometry values are built from well-known text and an SRID.
/// </summary>
interface IEfBulkInsertProvider
{
	IDbConnection GetConnection();

	void Run<T>(IEnumerable<T> entities);
	void Run<T>(IEnumerable<T> entities, IDbTransaction transaction);

	IEfBulkInsertProvider SetContext(DbContext context);

	object GetSqlGeography(string wkt, int srid);

	object GetSqlGeometry(string wkt, int srid);

	DbContext Context { get; }

	BulkInsertOptions Options { get; set; }
}
}

namespace PrineNex.GarraTo.Data.BusinessObjects
{
public enum AzureTargets
{
	Eu = 0,
	Us = 1,
	Dev = 2,
	Beta = 3,
}

public enum BudgetPositionState
{
	NotBilled = 0,
	Billed = 1,
	NotBillable = 2,
}

/// <summary>
/// Values start at 1, so default(BudgetTypes), which is 0, matches no named member.
/// </summary>
public enum BudgetTypes
{
	TimeRecord = 1,
	ActualExpense = 2,
	PlannedRevenues = 3,
	ActualRevenues = 4,
	PlannedExpense = 5,
	PlannedResourceExpense = 6,
}

/// <summary>
/// Numbers are not in declaration order and skip 7 and 8, so code that converts to or from numbers
/// must use these explicit values, not member positions.
/// </summary>
public enum ChangeStates
{
	None = 0,
	Added = 6,
	Modified = 1,
	Deleted = 2,
	ResourceAdded = 3,
	ResourceRemoved = 4,
	PredecessorDone = 5,
	PredecessorWorkPackagesDone = 12,
	Done = 9,
	Published = 10,
	RevertDoneState = 11,
	Delegated = 13,
}

public enum CheckListState
{
	None = 0,
	New = 1,
	Open = 2,
}

public enum DocumentFileOperation
{
	None = 0,
	FileToStore = 1,
	FileAsLink = 2,
	InternetLink = 3,
	SPSLink = 4,
}

public enum DocumentFolderType
{
	ProjectFolder = 0,
	AllDocuments = 1,
	AllFavorites = 2,
	AllProjects = 3,
	ProjectFavorites = 4,
	ProjectRootFolder = 5,
	Folder = 6,
	PrivateLinkRootFolder = 7,
	PrivateLinkFolder = 8,
	AllSearchResults = 9,
}

/// <summary>
/// Values start at 1, so 0 matches no named member.
/// </summary>
public enum ElementTypes
{
	Activity = 1,
	MileStone = 2,
	Summary = 3,
	ProjectNote = 4,
	Document = 5,
	WorkPackage = 6,
	WorkPackageNote = 7,
}

}
