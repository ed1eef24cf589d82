/*
 * Upgrades an existing database by running code-defined migrations inside one transaction and then
 * seeding it. The stored version comes from two Configuration rows: a major row and a minor row.
 * Migration subclasses in this assembly are found by reflection, and those whose TargetVersion is
 * above the stored version become pending. Fixed schema, view, procedure, index and role steps are
 * wrapped around them. Each migration's schema and data operations are collected and run at set
 * points. For DBMS types with a bulk limit, tracked entity inserts and updates become batched
 * parameterised SQL instead of going through SaveChanges. Update must fetch the provider manifest
 * token before any collected operation is turned into SQL.
 */
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Telemetry;
using PrineNex.GarraTo.Data.BusinessObjects.Migration.MigrationObjects;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace PrineNex.GarraTo.Data.BusinessObjects.Migration
{
    public class GarraToPMModelMigrator
    {
        /// <summary>
        /// Configuration rows holding the minor and major parts of the stored version;
        /// GetLatestDatabaseVersion joins their values as "major.minor".
        /// </summary>
        internal static readonly Guid minorDbKey = new Guid("6136713a-f7d7-4fd6-90ba-179e2d0ebab3");
        internal static readonly Guid majorDbKey = new Guid("d76aa177-a7a4-487c-8316-2f67c79f74cb");

        /// <summary>
        /// Set in Update before any operations run; ExecuteOperations hands it to the SQL
        /// generator.
        /// </summary>
        private string providerManifestToken;
        /// <summary>
        /// Schema operations gathered from every applied migration; Update runs them in one or more
        /// flushes.
        /// </summary>
        private List<MigrationOperation> _migrationOperationsToExecute;
        /// <summary>
        /// Data operations gathered from every applied migration; Update runs them only after the
        /// tracked entity changes are saved.
        /// </summary>
        private List<MigrationOperation> _dataOperationsToExecute;

        /// <summary>
        /// Lazily filled cache of table name to column names, keyed case-insensitively.
        /// </summary>
        private Dictionary<string, List<string>> _databaseTablesAndColumns;
        private Dictionary<DBMSType, int> _dbTypesWithBulkSupport;

        #region Public Properties

        public DatabaseConfiguration DatabaseConfiguration { get; private set; }
        public GarraToPMModelMigrationConfiguration MigrationConfiguration { get; private set; }
        public TimeZoneInfo TimeZoneInfo { get; private set; }
        public string[] MasterLicenses { get; private set; }
        public CultureInfo Culture { get; private set; }

        /// <summary>
        /// For MSSQL2008 it filters the column lookup, so set it before DatabaseTablesAndColumns is
        /// first read; the cached result ignores later changes. It is also handed to each
        /// migration.
        /// </summary>
        public string SchemaName { get; set; }

        /// <summary>
        /// When true, the stored version must be exactly 8.1 and a schema interceptor is registered
        /// after the upgrade.
        /// </summary>
        public bool IsAzureMigration { get; set; }

        /// <summary>
        /// Maximum number of bound parameters per batched insert or update command, keyed by DBMS
        /// type. A type missing from this map skips batching, and its entity changes go through
        /// SaveChanges.
        /// </summary>
        private Dictionary<DBMSType, int> DbTypesWithBulkSupport
        {
            get
            {
                if (_dbTypesWithBulkSupport == null)
                {
                    _dbTypesWithBulkSupport = new Dictionary<DBMSType, int>();
                    _dbTypesWithBulkSupport.Add(DBMSType.MSSQL2008, 2000);
                    _dbTypesWithBulkSupport.Add(DBMSType.MYSQL, 2000);
                    _dbTypesWithBulkSupport.Add(DBMSType.ORACLE, 750);
                }
                return _dbTypesWithBulkSupport;
            }
        }

        /// <summary>
        /// The query runs on first access only; Update hands the same dictionary to every
        /// migration.
        /// </summary>
        public Dictionary<string, List<string>> DatabaseTablesAndColumns
        {
            get
            {
                if (_databaseTablesAndColumns == null)
                {
                    _databaseTablesAndColumns = GetDatabaseTablesAndColumns();
                }
                return _databaseTablesAndColumns;
            }
        }

        /// <summary>
        /// Resolved from the provider name on every access, not cached.
        /// </summary>
        public MigrationSqlGenerator SqlGenerator
        {
            get
            {
                return MigrationConfiguration.GetSqlGenerator(DatabaseConfiguration.ProviderName);
            }
        }

        private List<MigrationOperation> MigrationOperationsToExecute
        {
            get
            {
                if (_migrationOperationsToExecute == null)
                {
                    _migrationOperationsToExecute = new List<MigrationOperation>();
                }
                return _migrationOperationsToExecute;
            }
        }

        private List<MigrationOperation> DataOperationsToExecute
        {
            get
            {
                if (_dataOperationsToExecute == null)
                {
                    _dataOperationsToExecute = new List<MigrationOperation>();
                }
                return _dataOperationsToExecute;
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Only stores its arguments; no database access happens here.
        /// </summary>
        public GarraToPMModelMigrator(DatabaseConfiguration dbconfig, GarraToPMModelMigrationConfiguration migrationconfig, TimeZoneInfo timeZoneInfo, CultureInfo culture, string[] masterLicenses)
        {
            DatabaseConfiguration = dbconfig;
            MigrationConfiguration = migrationconfig;
            TimeZoneInfo = timeZoneInfo;
            Culture = culture;
            MasterLicenses = masterLicenses;
        }
        #endregion

        /// <summary>
        /// Returns null when either version row is missing. Otherwise it returns the two values as
        /// one version, e.g. major "8" and minor "1" give 8.1. A value that is not a number makes
        /// the Version constructor throw.
        /// </summary>
        public virtual Version GetLatestDatabaseVersion()
        {
            GarraToPMModel mod = new GarraToPMModel(DatabaseConfiguration);
            
            var mastdb = String.Empty;
            var subdb = String.Empty;
            var rowMaster = mod.Configurations.Where(k => k.ConfigurationId == majorDbKey).FirstOrDefault<Configuration>();
            var rowsub = mod.Configurations.Where(k => k.ConfigurationId == minorDbKey).FirstOrDefault<Configuration>();
            if (rowMaster != null && rowsub != null)
            {
                mastdb = rowMaster.Value;
                subdb = rowsub.Value;
            }
            else
            { // Configuration-Table does not contain any parameters
                return null;
            }
            
            return new Version(mastdb + "." + subdb);
        }

        /// <summary>
        /// Returns a list of all migrations that was implemented as a migration class inside this project.
        /// </summary>
        /// <returns></returns>
        public virtual GarraToPMModelMigration[] GetLocalMigrations()
        {
            // Types that do not yield a migration instance are dropped, and the result is sorted
            // ascending by TargetVersion, which sets the order Update applies them in.
            return GetMigrationTypes()
                .Select(k => GetMigrationFromType(k))
                .Where(k => k != null)
                .OrderBy(k => k.TargetVersion).ToArray();
        }

        public virtual GarraToPMModelMigration[] GetPendingMigrationsToLatest()
        {
            // A null target means no upper bound, so every migration above the stored version is
            // pending.
            return GetPendingMigrations(null);
        }

        /// <summary>
        /// Example: stored version 8.1 with local migrations 8.1, 9.0 and 9.1, target 9.0. Then 8.1
        /// counts as applied, 9.1 is above the target and is added to the applied set, and only 9.0
        /// is returned.
        /// </summary>
        public virtual GarraToPMModelMigration[] GetPendingMigrations(GarraToPMModelMigration targetMigration)
        {
            Version databaseVersion = GetLatestDatabaseVersion();

            GarraToPMModelMigration[] allMigrations = GetLocalMigrations();

            // A missing version is checked only after all local migrations have been created.
            if (databaseVersion == null)
            {
                throw new Exception("Setup can't read configuration table. Exiting... ");
            }

            if (IsAzureMigration)
            {
                // Azure upgrades accept only this exact starting version; any other, higher or
                // lower, throws.
                if (databaseVersion != new Version(8, 1))
                    throw new Exception("wrong AzureDBVersion");
            }
            else if (databaseVersion.Major < 8)
            {
                throw new Exception("Major db version. Setup needs GarraTo DB with version >= 8.0");
            }

            // Migrations targeting 0.0 always count as applied, so they are never returned as
            // pending.
            var applied = allMigrations.Where(l => l.TargetVersion <= databaseVersion || l.TargetVersion == new Version(0, 0));

            if (targetMigration != null)
            {
                // With a target given, migrations above the target are added to the applied
                // set, so Except does not return them as pending.
                applied = applied.Union(allMigrations.Where(l => l.TargetVersion > targetMigration.TargetVersion));
            }

            // The applied items are the same instances taken from allMigrations, so Except can
            // remove them even without value equality.
            return allMigrations.Except(applied).ToArray();
        }

        public void UpdateToLatest()
        {
            Update(null);
        }

        /// <summary>
        /// Copies the attached database to a timestamped .bak next to a path under the roaming
        /// application data folder. The backup is tried up to five times, one second apart, and a
        /// failure on the last try stops the upgrade before any migration runs.
        /// </summary>
        public void UpdatePersonalEdition()
        {
            var dbFileInfo = new FileInfo(GetAttachedDbFilename(DatabaseConfiguration.ConnectionString));

            var backUpFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\GarraTo PM\\";
            var backUpFilePath = Path.Combine(backUpFolder, dbFileInfo.Name);
            RetryAction(() => MakeBackup(backUpFilePath, GetDatabaseName(DatabaseConfiguration.ConnectionString), DatabaseConfiguration), 5, 1000);

            UpdateToLatest();
        }

        /// <summary>
        /// this method adds all non-generated migration-code. -this methods order matters
        /// </summary>
        /// <param name="pendings"></param>
        public virtual void ApplyUpdateLogic(List<GarraToPMModelMigration> pendings)
        {
            // Add static sql code to pendings Commands
            pendings.Insert(0, new Migration_UpdateSchema());
            // These fixed steps run after every versioned migration. Non-unique indices are
            // dropped and then created again, and roles are updated last.
            pendings.Add(new Migration_UpdateViews());
            pendings.Add(new Migration_UpdateStoredProcedures());
            pendings.Add(new Migration_DropAllNonUniqueIndices());
            pendings.Add(new Migration_CreateIndices());
            pendings.Add(new Migration_UpdateRoles());
        }

        public void Update(GarraToPMModelMigration targetMigration)
        {
            var pendings = GetPendingMigrations(targetMigration).ToList();

            ApplyUpdateLogic(pendings);

            // Process-wide static flag, set before the data model used by the migrations is
            // created.
            PrineNex.Common.Data.BusinessObjects.BusinessObject.IsSetupMode = true;
            GarraToPMModel dataModel = new GarraToPMModel(DatabaseConfiguration);
            // Must be read before the first ExecuteOperations call, which passes this token to the
            // SQL generator.
            providerManifestToken = DbProviderServices.GetProviderServices(dataModel.Database.Connection).GetProviderManifestToken(dataModel.Database.Connection);

            // All migrations, flushes and saves share this one ReadCommitted transaction, so a
            // failure rolls back everything except statements marked SuppressTransaction.
            using (var transaction = dataModel.Database.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                try
                {
                    // disable auto detect changes
                    dataModel.Configuration.AutoDetectChangesEnabled = false;

                    // Each migration gets the same model, transaction, time zone, schema name,
                    // column cache and bulk limits.
                    foreach (var pending in pendings)
                    {
                        pending.Configuration = DatabaseConfiguration;
                        pending.DataModel = dataModel;
                        pending.Transaction = transaction;
                        pending.SourceTimeZoneInfo = TimeZoneInfo;
                        pending.SchemaName = SchemaName;
                        pending.DatabaseTablesAndColumns = DatabaseTablesAndColumns;
                        pending.DbTypesWithBulkSupport = DbTypesWithBulkSupport;
                        // for databases with bulk support: execute operations here -> because of buildBatch in migration 9.0
                        if (DbTypesWithBulkSupport.ContainsKey(DatabaseConfiguration.DbType) && pending.GetType().Name.ToLower().Contains("migration_9_0"))
                        {
                            ExecuteOperations(MigrationOperationsToExecute, transaction.UnderlyingTransaction);
                            MigrationOperationsToExecute.Clear();
                        }
                        ApplyMigration(pending);
                    }

                    // Remaining schema operations run before any entity change is written, so new
                    // tables and columns exist for the saves below.
                    ExecuteOperations(MigrationOperationsToExecute, transaction.UnderlyingTransaction);

                    // The batch methods mark the Added and Modified entries as Unchanged, so the
                    // SaveChanges that follows writes only what is left, such as deletions.
                    if (DbTypesWithBulkSupport.ContainsKey(DatabaseConfiguration.DbType))
                    {
                        ExecuteUpdateStatements(dataModel, transaction);
                        ExecuteInsertStatements(dataModel, transaction);
                        dataModel.Context.SaveChanges();
                    }
                    else
                    {
                        dataModel.Context.SaveChanges();
                    }

                    // Data operations run last, after both schema changes and entity saves.
                    ExecuteOperations(DataOperationsToExecute, transaction.UnderlyingTransaction);
                    // Commit is skipped when the underlying transaction no longer reports a
                    // connection.
                    if (transaction?.UnderlyingTransaction.Connection != null)
                    {
                        transaction.Commit();
                    }
                }
                catch (Exception e)
                {
                    // Rollback errors are swallowed so that the original exception is the one
                    // rethrown after it is logged.
                    dataModel.Configuration.AutoDetectChangesEnabled = true;
                    FileLogger.Write(e);
                    try
                    {
                        transaction?.Rollback();
                    }
                    catch { }
                    throw e;
                }
            }
            // DbInterception.Add registers the interceptor process-wide, before the fresh model is
            // built below.
            if (IsAzureMigration)
            {
                DbInterception.Add(new SchemaCommandInterceptor());
                dataModel.BulkInsertEnable = false;
            }
            // Seeding uses a new model instance built after the provider configuration is applied,
            // outside the migration transaction.
            DbProviderConfiguration.SetProviderServiceConfiguration(DatabaseConfiguration.DbType);
            dataModel = new GarraToPMModel(DatabaseConfiguration);
            FileLogger.Write("Start DbInitialisation");
            GarraToPMModelInitializer createAndSeed = new GarraToPMModelInitializer(dataModel);
            createAndSeed.InitializeDatabase(Culture, MasterLicenses);
        }

        /// <summary>
        /// DetectChanges is needed because automatic detection was turned off in Update. Added
        /// entries are grouped by CLR type, each one is marked Unchanged so SaveChanges will not
        /// insert it again, and only its non-null values become columns. A batch runs once the
        /// total parameter count goes above the DBMS limit. With Oracle's 750 and 100 parameters
        /// per entity, the eighth entity brings the sum to 800, so eight rows run at once. Each
        /// type's remainder runs at the end.
        /// </summary>
        internal void ExecuteInsertStatements(GarraToPMModel dataModel, DbContextTransaction transaction)
        {
            dataModel.Context.DetectChanges();
            var groupedInserts = from e in
                                     dataModel.ChangeTracker.Entries()
                                 where e.State == EntityState.Added
                                 group e by e.Entity.GetType() into c
                                 select c;
            foreach (var singleEntityType in groupedInserts)
            {
                var scriptEntities = new List<DbInsertEntity>();
                foreach (var entityEntry in singleEntityType)
                {
                    entityEntry.State = EntityState.Unchanged;
                    // The entity is added to the batch a few lines below when it has parameters.
                    var entity = new DbInsertEntity(entityEntry, DatabaseConfiguration.DbType);
                    foreach (var propName in entityEntry.CurrentValues.PropertyNames)
                    {
                        var currentValue = entityEntry.Property(propName);
                        if (currentValue.CurrentValue != null)
                        {
                            entity.AddColumn(propName, currentValue.CurrentValue);
                        }
                    }

                    // An entity with no non-null values is left out of the batch, although its
                    // entry has already been marked Unchanged.
                    if (entity.GetParameters().Count > 0)
                        scriptEntities.Add(entity);

                    if (scriptEntities.Sum(e => e.GetParameters().Count) > DbTypesWithBulkSupport[DatabaseConfiguration.DbType])
                    {
                        Execute(transaction, scriptEntities, transaction.UnderlyingTransaction.Connection, DatabaseConfiguration);
                        scriptEntities.Clear();
                    }
                }
                Execute(transaction, scriptEntities, transaction.UnderlyingTransaction.Connection, DatabaseConfiguration);


            }
        }

        /// <summary>
        /// Works like ExecuteInsertStatements, but binds only properties flagged IsModified and
        /// counts one extra parameter per entity. With MSSQL2008's 2000 and three modified columns,
        /// each entity counts 4: 500 entities reach exactly 2000, which is not above the limit, so
        /// the batch runs when the 501st brings it to 2004.
        /// </summary>
        internal void ExecuteUpdateStatements(GarraToPMModel dataModel, DbContextTransaction transaction)
        {
            dataModel.Context.DetectChanges();
            var groupedUpdates = from e in
                                     dataModel.ChangeTracker.Entries()
                                 where e.State == EntityState.Modified
                                 group e by e.Entity.GetType() into c
                                 select c;
            foreach (var singleEntityType in groupedUpdates)
            {
                var scriptEntities = new List<DbUpdateEntity>();
                foreach (var entityEntry in singleEntityType)
                {
                    entityEntry.State = EntityState.Unchanged;
                    var entity = new DbUpdateEntity(entityEntry, DatabaseConfiguration.DbType);
                    foreach (var propName in entityEntry.CurrentValues.PropertyNames)
                    {
                        var currentValue = entityEntry.Property(propName);
                        if (currentValue.IsModified)
                        {
                            entity.AddColumn(propName, currentValue.CurrentValue);
                        }

                    }

                    if (entity.GetParameters().Count > 0)
                        scriptEntities.Add(entity);

                    if (scriptEntities.Sum(e => e.GetParameters().Count + 1) > DbTypesWithBulkSupport[DatabaseConfiguration.DbType])
                    {
                        Execute(transaction, scriptEntities, transaction.UnderlyingTransaction.Connection, DatabaseConfiguration);
                        scriptEntities.Clear();
                    }
                }
                Execute(transaction, scriptEntities, transaction.UnderlyingTransaction.Connection, DatabaseConfiguration);
            }
        }



        /// <summary>
        /// Builds one command from all entities' SQL, joined with no separator, and binds every
        /// entity's parameters to it. The connection is opened during binding if it is closed. For
        /// Oracle, Guid values are bound as hex strings from DotNetToOracle, and the text is
        /// wrapped in a BEGIN ... END; block. Any string value is typed DbType.String. On failure
        /// it logs the message, the command text and the parameters, then rethrows.
        /// </summary>
        internal static void Execute<T>(DbContextTransaction transaction, List<T> updateScriptEntities, DbConnection dbconn, DatabaseConfiguration dbConfiguration) where T : DbEntity
        {

            using (var command = dbconn.CreateCommand())
            {
                var totalCommandText = "";
                DbParameterCollection parameters = null;
                try
                {
                    command.SetCommandTimeout(dbConfiguration);
                    command.CommandText = string.Join("", updateScriptEntities.Select(s => s.GetSqlCommand())).ToSQLQuery();
                    command.Transaction = transaction.UnderlyingTransaction;
                    foreach (var p in updateScriptEntities.SelectMany(s => s.GetParameters()))
                    {
                        if (dbConfiguration.DbType == DBMSType.ORACLE)
                        {
                            var ndp = command.CreateParameter();
                            ndp.ParameterName = p.Key;
                            if (p.Value is Guid || p.Value is Guid?)
                            {
                                if (p.Value != null)
                                    ndp.Value = DotNetToOracle(((Guid)p.Value).ToString());
                                else
                                    ndp.Value = p.Value;
                            }
                            else
                            {
                                ndp.Value = p.Value;
                            }
                            if (ndp.Value is string)
                                ndp.DbType = DbType.String;

                            command.Parameters.Add(ndp);
                        }
                        else
                        {
                            var ndp = command.CreateParameter();
                            ndp.ParameterName = p.Key;
                            ndp.Value = p.Value;

                            if (ndp.Value is string)
                                ndp.DbType = DbType.String;

                            command.Parameters.Add(ndp);
                        }
                        // This runs inside the parameter loop, so the connection is opened here
                        // only when at least one parameter exists.
                        if (dbconn.State != System.Data.ConnectionState.Open)
                            dbconn.Open();
                    }

                    if (!string.IsNullOrEmpty(command.CommandText))
                    {
                        totalCommandText = command.CommandText;
                        if (dbConfiguration.DbType == DBMSType.ORACLE)
                            totalCommandText = "BEGIN " + command.CommandText + " END;";
                        command.CommandText = totalCommandText;
                        // Kept only so the catch block can log the bound values.
                        parameters = command.Parameters;

                        command.ExecuteNonQuery();
                    }
                    return;
                }
                catch (System.Exception e)
                {
                    FileLogger.Write(e.Message);
                    FileLogger.Write("\r\n\r\n" + totalCommandText);
                    var paramsText = string.Empty + "\r\n\r\n";
                    if (parameters != null)
                    {
                        foreach (DbParameter parameter in parameters)
                        {
                            paramsText += parameter.ParameterName + " " + parameter.Value + "\r\n";
                        }
                    }
                    paramsText += "\r\n\r\n";
                    FileLogger.Write(paramsText);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Runs the migration's six phases in a fixed order. Its Operations and DataOperations are
        /// only collected here; Update decides when they run.
        /// </summary>
        public void ApplyMigration(GarraToPMModelMigration migration)
        {
            FileLogger.Write("-Run migration.Up() on " + migration.GetType().Name);
            migration.Up();

            FileLogger.Write("-Run migration.UpdateData() on " + migration.GetType().Name);
            migration.UpdateData();

            FileLogger.Write("-Run migration.UpdateViews() on " + migration.GetType().Name);
            migration.UpdateViews();

            FileLogger.Write("-Run migration.UpdateStoredProcedures() on " + migration.GetType().Name);
            migration.UpdateStoredProcedures();

            FileLogger.Write("-Run migration.UpdateRoles() on " + migration.GetType().Name);
            migration.UpdateRoles();

            FileLogger.Write("-Run migration.UpdateCleanUp() on " + migration.GetType().Name);
            migration.UpdateCleanUp();

            MigrationOperationsToExecute.AddRange(migration.Operations);
            DataOperationsToExecute.AddRange(migration.DataOperations);
        }

        /// <summary>
        /// Operations are turned into SQL statements with the provider's generator and the manifest
        /// token set in Update.
        /// </summary>
        public void ExecuteOperations(IEnumerable<MigrationOperation> operations, DbTransaction dbTransaction)
        {
            IEnumerable<MigrationStatement> migrationStatements = SqlGenerator.Generate(operations, providerManifestToken);
            ExecuteStatements(migrationStatements, dbTransaction);
        }

        private void ExecuteStatements(IEnumerable<MigrationStatement> migrationStatements, DbTransaction dbTransaction)
        {
            foreach (var migrationStatement in migrationStatements)
            {
                ExecuteSql(dbTransaction, migrationStatement);
            }
        }

        /// <summary>
        /// Empty or whitespace SQL is skipped. A statement marked SuppressTransaction runs on its
        /// own new connection outside the migration transaction, so a later rollback does not undo
        /// it.
        /// </summary>
        private void ExecuteSql(DbTransaction transaction, MigrationStatement migrationStatement)
        {
            if (string.IsNullOrWhiteSpace(migrationStatement.Sql))
                return;

            FileLogger.Write("----ExecuteNonQuery: " + Environment.NewLine + migrationStatement.Sql);

            if (migrationStatement.SuppressTransaction)
            {
                using (var conn = DatabaseConfiguration.CreateConnection())
                using (var command = conn.CreateCommand())
                {
                    command.SetCommandTimeout(DatabaseConfiguration);
                    command.CommandText = migrationStatement.Sql;

                    conn.Open();
                    command.ExecuteNonQuery();
                }
            }
            else
            {
                using (var command = transaction.Connection.CreateCommand())
                {
                    command.SetCommandTimeout(DatabaseConfiguration);
                    command.CommandText = migrationStatement.Sql;
                    command.Transaction = transaction;
                    command.ExecuteNonQuery();
                }
            }
        }

        public Type[] GetMigrationTypes()
        {
            // Every GarraToPMModelMigration subclass in this assembly is picked up, including the
            // fixed ones added in ApplyUpdateLogic. Those are filtered out only if their target
            // version counts as applied.
            return GetType().Assembly.GetTypes().Where(k => k.IsSubclassOf(typeof(GarraToPMModelMigration))).ToArray();
        }

        /// <summary>
        /// Returns null for types that are not migrations. Activator.CreateInstance throws if the
        /// type has no public parameterless constructor.
        /// </summary>
        public GarraToPMModelMigration GetMigrationFromType(Type migrationType)
        {
            if (!migrationType.IsSubclassOf(typeof(GarraToPMModelMigration)))
            {
                return null;
            }

            return Activator.CreateInstance(migrationType) as GarraToPMModelMigration;
        }

        /// <summary>
        /// Parsed with the SQL Server connection string rules, which throw ArgumentException on
        /// keywords SqlClient does not know.
        /// </summary>
        public static string GetAttachedDbFilename(string connectionString)
        {
            var builder = new SqlConnectionStringBuilder(connectionString);
            return builder.AttachDBFilename;
        }

        public static string GetDatabaseName(string connectionString)
        {
            var builder = new SqlConnectionStringBuilder(connectionString);
            return builder.InitialCatalog;
        }

        #region Only for MSSQL Express
        /// <summary>
        /// The backup path is the given path plus "_" and a local-time stamp in ddMMyy_HH_mm_ss
        /// form, ending in ".bak". The database name and path are bound as parameters of the BACKUP
        /// DATABASE command.
        /// </summary>
        public static void MakeBackup(string source, string databaseName, DatabaseConfiguration databaseConfiguration)
        {
            var backupFileName = "_" + DateTime.Now.ToString("ddMMyy_HH_mm_ss") + ".bak";

            using (DbConnection con = databaseConfiguration.CreateConnection())
            {
                try
                {
                    con.Open();

                    var commandString = "BACKUP DATABASE @databaseName TO DISK = @backupPath";

                    using (var command = con.CreateCommand())
                    {
                        command.SetCommandTimeout(databaseConfiguration);
                        command.CommandText = commandString;

                        var databaseNameParameter = command.CreateParameter();
                        databaseNameParameter.ParameterName = "@databaseName";
                        databaseNameParameter.Value = databaseName;
                        command.Parameters.Add(databaseNameParameter);

                        var backupPathParameter = command.CreateParameter();
                        backupPathParameter.ParameterName = "@backupPath";
                        backupPathParameter.Value = source + backupFileName;
                        command.Parameters.Add(backupPathParameter);

                        command.ExecuteNonQuery();
                    }
                }
                finally
                {
                    if (con.State == ConnectionState.Open)
                        con.Close();
                }
            }
        }

        /// <summary>
        /// Example: retries 5 and sleep 1000 give up to five attempts with a one-second pause after
        /// each failure except the last, and the fifth failure is rethrown. With retries 0 the
        /// action never runs and the method returns without error.
        /// </summary>
        public static void RetryAction(System.Action action, int retries, int sleepBetweenRetries = 0)
        {

            int retried = 0;
            while (retried < retries)
            {
                try
                {
                    action();
                    return; // success!
                }
                catch (Exception e)
                {
                    FileLogger.Write("Retry " + retried + " of " + retries + " failed with:" + e.Message);
                    if (++retried >= retries) throw; // don't retry anymore, just fail
                }
                Thread.Sleep(sleepBetweenRetries);
            }
        }
        #endregion

        /// <summary>
        /// Row shape for SqlQuery; the property names match the column aliases used in
        /// GetDatabaseTablesAndColumns.
        /// </summary>
        protected class DBTableColumn
        {
            public string TableName { get; set; }
            public string ColumnName { get; set; }
        }

        /// <summary>
        /// Chooses a column-listing query per DBMS. MSSQL2008 is filtered by SchemaName when it is
        /// set, using a {0} placeholder that SqlQuery binds as a parameter. Oracle uses the current
        /// schema and MySQL the current database, while MSSQLAZURE is not filtered. Rows are
        /// grouped per table in a case-insensitive dictionary, so "Users" and "USERS" share one
        /// entry.
        /// </summary>
        private Dictionary<string, List<string>> GetDatabaseTablesAndColumns()
        {
            string script = "";
            var parameters = new List<object>();
            if (DatabaseConfiguration.DbType == DBMSType.MSSQL2008)
            {
                script = "Select TABLE_NAME as 'TableName', COLUMN_NAME as 'ColumnName' from INFORMATION_SCHEMA.COLUMNS";
                if (!string.IsNullOrEmpty(SchemaName))
                {
                    script += " WHERE Table_Schema = {0}";
                    parameters.Add(SchemaName);
                }
            }
            else if (DatabaseConfiguration.DbType == DBMSType.ORACLEMANAGED || DatabaseConfiguration.DbType == DBMSType.ORACLE)
            {
                script = "SELECT \"TABLE_NAME\" \"TableName\", \"COLUMN_NAME\" \"ColumnName\" FROM SYS.ALL_TAB_COLUMNS where OWNER = SYS_CONTEXT('USERENV', 'CURRENT_SCHEMA')";
            }
            else if (DatabaseConfiguration.DbType == DBMSType.MYSQL)
            {
                script = "Select `TABLE_NAME` as TableName, `COLUMN_NAME` as ColumnName FROM `INFORMATION_SCHEMA`.`COLUMNS` where `TABLE_SCHEMA`=DATABASE()";
            }
            else if (DatabaseConfiguration.DbType == DBMSType.MSSQLAZURE)
            {
                script = "Select TABLE_NAME as TableName, COLUMN_NAME as ColumnName from INFORMATION_SCHEMA.COLUMNS";
            }
            var result = new Dictionary<string, List<string>>(StringComparer.InvariantCultureIgnoreCase);
            using (var context = new GarraToPMModel(DatabaseConfiguration))
            {
                foreach (var col in context.Database.SqlQuery<DBTableColumn>(script, parameters.ToArray()).ToList())
                {
                    var tableName = col.TableName;
                    var columnName = col.ColumnName;
                    if (result.ContainsKey(tableName))
                    {
                        result[tableName].Add(columnName);
                    }
                    else
                    {
                        var columns = new List<string>();
                        result.Add(tableName, columns);
                        columns.Add(columnName);
                    }
                }
                return result;
            }
        }
        #region oracle hex parsing
        /// <summary>
        /// Reverses DotNetToOracle: hex is parsed into bytes, read in the byte order Guid uses, and
        /// printed as 32 uppercase digits with no dashes. The Guid constructor throws unless
        /// exactly 16 bytes result, which means 32 hex characters.
        /// </summary>
        internal static string OracleToDotNet(string text)
        {
            var bytes = ParseHex(text);
            var guid = new Guid(bytes);
            return guid.ToString("N").ToUpperInvariant();
        }


        /// <summary>
        /// Writes the Guid's ToByteArray bytes as uppercase hex with the dashes removed, which
        /// gives 32 characters.
        /// </summary>
        internal static string DotNetToOracle(string text)
        {
            var guid = new Guid(text);
            return BitConverter.ToString(guid.ToByteArray()).Replace("-", "");
        }


        /// <summary>
        /// Reads two characters per byte, e.g. "0A1B" gives 0x0A, 0x1B. An odd-length input drops
        /// its last character, and any non-hex pair throws a FormatException.
        /// </summary>
        internal static byte[] ParseHex(string text)
        {
            var bytes = new byte[text.Length / 2];

            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);

            return bytes;
        }

        #endregion
    }
}
