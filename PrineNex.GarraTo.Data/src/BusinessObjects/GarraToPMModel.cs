/*
 * Wraps an Entity Framework 6 context so that business objects are tracked, stamped, locked and
 * saved in a controlled way, and exposes database setup and maintenance helpers. Add and Delete
 * register objects under a lock on the instance, with automatic change detection switched off.
 * SaveChanges stamps each pending entry, fires workflow and save hooks, and then calls Commit.
 * Commit runs inside a transaction, bulk-copies groups of newly added objects when bulk insert is
 * enabled, retries after concurrency conflicts or invalid values, and restores entry states when
 * the save fails. Provider settings, the bulk-insert flag and the map of types excluded from bulk
 * insert are static and shared by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Validation;
using Devart.Data.MySql.Entity.Configuration;
using Devart.Data.Oracle.Entity.Configuration;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Data.SQL.SQLTransientFaultHandling;
using PrineNex.Common.Threading;
using PrineNex.Common.Utils;
using PrineNex.Common.Web.Azure;
using PrineNex.GarraTo.Data.BulkInsert;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Workflows;

// ReSharper disable once CheckNamespace
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Tracker work in each instance is serialized with lock(this), so callers that lock on the
    /// model object itself share that same monitor. DbProviderConfiguration is applied as the EF
    /// configuration for this context type.
    /// </summary>
    [Serializable]
    [DbConfigurationType(typeof(DbProviderConfiguration))]
    public class GarraToPMModel : GarraToPMModelBase, IDataModel
    {
        /// <summary>
        /// Created lazily by Query and kept for the lifetime of the instance.
        /// </summary>
        private GarraToPMModelQuery _query;

        /// <summary>
        /// Static, so the value computed or set through the first instance that touches
        /// BulkInsertEnable applies to every instance in the app domain.
        /// </summary>
        protected static bool? _bulkInsertEnable;

        /// <summary>
        /// Types whose bulk mapping failed ValidateMetaDataModelType; key and value are the same
        /// type. Filled once per app domain by BulkExcludeTypes.
        /// </summary>
        private static Dictionary<Type, Type> _bulkExcludeTypes;

        /// <summary>
        /// Guards only the one-time build of _bulkExcludeTypes.
        /// </summary>
        private static object _lockObject = new object();

        /// <summary>
        /// Probes the table by counting rows of T; any exception, including connection or
        /// permission failures, is reported as false rather than rethrown.
        /// </summary>
        public bool TableExists<T>() where T: BusinessObject
        {
            try
            {
                GetQueryable<T>().Count();

                return true;
            }
            catch
            {
                return false;
            }
            
        }
         
        /// <summary>
        /// Each setup call creates a new GarraToPMModelCreator bound to this model and delegates to
        /// it, so no creator state survives between calls.
        /// </summary>
        public void CreateLocalDb()
        {
            // ReSharper disable once ObjectCreationAsStatement
            new GarraToPMModelCreator(this).CreateLocalDb();
        }

        public void CreateDatabase(string schemaName = null)
        {
            new GarraToPMModelCreator(this).CreateDatabase(schemaName);
        }

        public void CreateSchema(string schemaName = null)
        {
            // ReSharper disable once ObjectCreationAsStatement
            new GarraToPMModelCreator(this).CreateSchema(schemaName);
        }

        /// <summary>
        /// Convenience overload that uses the machine's local time zone.
        /// </summary>
        public void InitializeDatabase(CultureInfo culture, params string[] masterLicense)
        {
            this.InitializeDatabase(culture, TimeZoneInfo.Local, masterLicense);
        }

        public void InitializeDatabase(CultureInfo culture, TimeZoneInfo timeZone, params string[] masterLicense)
        {
            // ReSharper disable once ObjectCreationAsStatement
            new GarraToPMModelInitializer(this).InitializeDatabase(culture, timeZone, masterLicense);
        }

        /// <summary>
        /// grant all stored procedures
        /// </summary>
        /// <param name="schema">schema name</param>
        public void GrantStoredProcedures(string schema)
        {
            // ReSharper disable once ObjectCreationAsStatement
            new GarraToPMModelCreator(this).GrantStoredProcedures(schema);
        }

        /// <summary>
        /// Runs once per app domain before the first use of the type. It reads
        /// GarraToPMModelConnection.Current, so an exception here surfaces as a
        /// TypeInitializationException and leaves the type unusable for the rest of the app domain.
        /// </summary>
        static GarraToPMModel()
        {
            try
            {
                // Providers are registered before any context of this type is built, so the
                // DbProviderConfiguration attribute can resolve them.
                DatabaseProviderFactories.RegisterDBProviders();

                // The provider tuning below is only applied outside an Azure role environment.
                if (!RoleEnvironment.IsAvailable)
                    SetProviderConfiguration();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public GarraToPMModel() : this(GarraToPMModelConnection.Current)
        {
        }

        /// <summary>
        /// Proxy creation is switched off so that entity instances are the mapped classes
        /// themselves. Code below relies on Entity.GetType() being the mapped type when it calls
        /// Set(type), groups entries for bulk operations and calls MakeGenericMethod.
        /// </summary>
        public GarraToPMModel(IDataConfiguration config) : base(config)
        {
            Configuration.ProxyCreationEnabled = false;
            DataConfiguration = config;

            // Every entity materialized from a query is passed to AttachEntity, so loaded business
            // objects learn their model and tracking state without any extra call.
            Context.ObjectMaterialized += Context_ObjectMaterialized;
        }

        /// <summary>
        /// Double-checked initialization: the outer null test avoids taking the lock once the map
        /// exists. The map is built by whichever instance reads it first and is reused by all other
        /// instances.
        /// </summary>
        private Dictionary<Type, Type> BulkExcludeTypes
        {
            get
            {
                if (_bulkExcludeTypes == null)
                {
                    lock (_lockObject)
                    {
                        if (_bulkExcludeTypes == null)
                        {
                            _bulkExcludeTypes = ValidateMetaDataModel();
                        }
                    }
                }

                return _bulkExcludeTypes;
            }
        }

        /// <summary>
        /// True by default only when the data configuration is MSSQL. The result is cached in the
        /// static field on first read, so a later instance with another DbType still sees the first
        /// instance's value unless the internal setter changes it.
        /// </summary>
        public bool BulkInsertEnable
        {
            get
            {
                if (!_bulkInsertEnable.HasValue)
                {
                    _bulkInsertEnable = this.DataConfiguration.DbType == DBMSType.MSSQL;
                }

                return _bulkInsertEnable.Value;
            }
            internal set
            {
                _bulkInsertEnable = value;
            }
        }

        /// <summary>
        /// Exposes the ObjectContext underneath this DbContext; Refresh and the concurrency
        /// handling in Commit use it.
        /// </summary>
        public ObjectContext Context
        {
            get
            {
                IObjectContextAdapter objectContext = this;
                return objectContext != null ? objectContext.ObjectContext : null;
            }
        }

        public GarraToPMModelQuery Query
        {
            get
            {
                // The current contact is captured when Query is first read, and that query object
                // is reused even if the current contact changes later.
                if (this._query == null)
                    this._query = new GarraToPMModelQuery(this, PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact);
                return this._query;
            }
        }

        public static ModelMetaData MetaData
        {
            get
            {
                return ModelMetaData.GetMetaData(typeof (GarraToPMModel));
            }
        }

        /// <summary>
        /// While true, Add, Delete, Refresh, SaveChanges and Commit do nothing; SaveChanges and
        /// Commit return -1.
        /// </summary>
        public bool IsFaultState { get; set; }

        public bool IsDisposed { get; private set; }

        public object Cache { get; set; }

        public IDataConfiguration DataConfiguration { get; private set; }

        public delegate void SavedChangesEventHandler(IDataModel dataModel);

        public delegate void WorkFlowEventDelegate(BusinessObject bo, WorkflowEvent workflowEvent);

        /// <summary>
        /// Raised by SaveChanges after the per-entry hooks and before Commit.
        /// </summary>
        public event SavedChangesEventHandler SavingChanges;

        /// <summary>
        /// Raised by SaveChanges after Commit succeeds and every tracked business object has been
        /// reset to Unchanged.
        /// </summary>
        public event SavedChangesEventHandler SavedChanges;

        private static void SetProviderConfiguration()
        {
            // Only MySQL, MariaDB and Oracle connections get the provider tuning; MSSQL uses the
            // provider defaults.
            if (GarraToPMModelConnection.Current.DbType == DBMSType.MySQL ||
                GarraToPMModelConnection.Current.DbType == DBMSType.MariaDB ||
                GarraToPMModelConnection.Current.DbType == DBMSType.Oracle)
            {
                EnableMySqlOrcaleProviderConfig();
            }
        }

        /// <summary>
        /// Sets both the MySQL and the Oracle provider singletons whichever of the three database
        /// types matched, so the settings are process-wide.
        /// </summary>
        private static void EnableMySqlOrcaleProviderConfig()
        {
            // With batch updates off, the providers send each DML statement on its own.
            MySqlEntityProviderConfig.Instance.DmlOptions.BatchUpdates.Enabled = false;
            OracleEntityProviderConfig.Instance.DmlOptions.BatchUpdates.Enabled = false;
            OracleEntityProviderConfig.Instance.DatabaseScript.ForeignKey.IndexCreation = false;
            OracleEntityProviderConfig.Instance.Workarounds.IgnoreDboSchemaName = true;
            OracleEntityProviderConfig.Instance.Workarounds.ColumnTypeCasingConventionCompatibility = false;
        }

        /// <summary>
        /// The Conditional attribute removes calls to this method from non-DEBUG builds. It reads
        /// the embedded MSSQL SSDL, parses the number in ProviderManifestToken and throws when that
        /// number is greater than 2008.
        /// </summary>
        [Conditional("DEBUG")]
        private static void CheckMSSQLVersionInSSDLFile()
        {

            var xml = BinaryUtils.GetEmbeddedResourceString(typeof(GarraToPMModel), "PrineNex.GarraTo.Data.BusinessObjects.GarraToPMModelBaseMSSQL.ssdl");

            var regEx = new Regex(@"ProviderManifestToken=""(\d+)""");

            // int.Parse throws if the pattern does not match, because the group value is then an
            // empty string.
            var version = int.Parse(regEx.Match(xml).Groups[1].Value);

            if (version > 2008)
                throw new Exception("model cannot be used with SQL server 2008, compiled for version: " + version);
        }

        /// <summary>
        /// If it returns <c>true</c> there are no changes
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if the instance is persistent; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPersistent()
        {
            // DetectChanges runs first because Add, Delete and Commit switch automatic detection
            // off, so entry states could otherwise be stale.
            lock (this)
            {
                ChangeTracker.DetectChanges();

                foreach (DbEntityEntry entry in ChangeTracker.Entries())
                {
                    switch (entry.State)
                    {
                        // A pending insert or delete, or a detached entry, always means there are
                        // unsaved changes.
                        case EntityState.Added:
                        case EntityState.Deleted:
                        case EntityState.Detached:
                            return false;
                        // A Modified entry counts only if DetectPropertyChanges finds a real
                        // column change. For example, an entity whose only changed property is
                        // LockedBySid is treated as persistent, and IsPersistent returns true.
                        case EntityState.Modified:
                            if (DetectPropertyChanges(entry))
                                return false;
                            break;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Builds column metadata for the entity's runtime type on each call and reports true on
        /// the first modified mapped column other than LockedBySid. It relies on every column name
        /// also being a property name of the entity, since entry.Property is called with the column
        /// name.
        /// </summary>
        private bool DetectPropertyChanges(DbEntityEntry entry)
        {
            var mod = new BusinessObjectMetaData(entry.Entity.GetType());
            foreach (var cl in mod.ColumnMetaData)
            {
                var prop = entry.Property(cl.ColumnName);
                if (prop.IsModified && prop.Name != "LockedBySid")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Needs a public parameterless constructor on T. The new object is bound to this model
        /// through SetDataModel but is not added to any set; call Add to have it tracked.
        /// </summary>
        public T Create<T>() where T : BusinessObject
        {
            var result = Activator.CreateInstance<T>();

            result.SetDataModel(this);

            return result;
        }

        public BusinessObjectDataLoader<T> GetLoader<T>() where T : BusinessObject
        {
            return new BusinessObjectDataLoader<T>(this);
        }

        /// <summary>
        /// Each call gets a fresh BusinessObjectCache, so loaders do not share cached objects.
        /// </summary>
        public BusinessObjectDataTypeLoader GetTypeLoader()
        {
            return new BusinessObjectDataTypeLoader(this, new BusinessObjectCache());
        }

        /// <summary>
        /// Set lookups are taken under the instance lock so they do not interleave with tracker
        /// changes made by other methods.
        /// </summary>
        public System.Data.Entity.DbSet GetQueryable(Type type)
        {
            lock (this)
            {
                return Set(type);
            }
        }

        public IQueryable<T> GetQueryable<T>() where T : BusinessObject
        {
            lock (this)
            {
                return Set<T>();
            }
        }

        /// <summary>
        /// Null elements are skipped. The foreach casts each element to BusinessObject, so any
        /// other element type throws InvalidCastException.
        /// </summary>
        public void Add(IEnumerable businessObjects)
        {
            foreach (BusinessObject bo in businessObjects)
            {
                if (bo != null)
                    Add(bo);
            }
        }

        /// <summary>
        /// Registers an object with the tracker, reconciling it with any tracked instance that has
        /// the same primary key so each key is tracked by only one instance.
        /// </summary>
        public virtual void Add(BusinessObject businessObject)
        {
            if (IsFaultState)
                return;

            // Unmapped objects have no table and are never tracked.
            if (businessObject.Unmapped)
                return;

            DbSet set = Set(businessObject.GetType());

            // Whatever path the try takes, including the early return for deleted objects, the
            // finally attaches the business object to this model with its current ObjectState and
            // turns automatic change detection back on.
            lock (this)
            {
                try
                {
                    //speeds up adding massive entities
                    Configuration.AutoDetectChangesEnabled = false;

                    // Find checks the local cache first and, for objects that are not newly
                    // created, can also query the database.
                    object local = Find(businessObject);

                    if (local == null)
                    {
                        // No tracked instance exists, so the object is added and its entry becomes
                        // Added. If the object is flagged IsDeleted, its business state is set to
                        // Deleted and the method returns without further reconciliation.
                        set.Add(businessObject);

                        if (businessObject.IsDeleted)
                        {
                            businessObject.ObjectState = BusinessObjectState.Deleted;
                            return;
                        }
                    }
                    else
                    {
                        DbEntityEntry entry = Entry(local);
                        // A tracked entry that was marked Deleted is revived by restoring the
                        // object's previous state on both the entry and the object.
                        if (entry.State == EntityState.Deleted)
                        {
                            entry.State = businessObject.PreviousObjectState;
                            businessObject.ObjectState = businessObject.PreviousObjectState;
                        }
                        // When the caller passes a different instance with the same key, the
                        // tracked one is detached and the caller's instance is attached in its
                        // place with the caller's ObjectState. Without the detach, attaching a
                        // second instance with the same key would conflict in EF.
                        if (!ReferenceEquals(businessObject, local))
                        {
                            // set detached
                            entry.State = EntityState.Detached;
                            set.Attach(businessObject);
                            entry = Entry(businessObject);
                            entry.State = businessObject.ObjectState;
                        }
                    }
                }
                finally
                {
                    (businessObject as BusinessObjectBase).Attach(this, businessObject.ObjectState);

                    // This always leaves automatic detection on, even if a caller had switched it
                    // off before the call.
                    Configuration.AutoDetectChangesEnabled = true;
                }
            }
                
        }

        /// <summary>
        /// Matches on PrimaryKeyValue in set.Local first. Only when nothing is found and the object
        /// is not newly created does it call set.Find, which may query the database; newly created
        /// objects skip that round trip because they cannot exist in storage yet.
        /// </summary>
        private object Find(BusinessObject businessObject)
        {
            var set = Set(businessObject.GetType());
            var local =
                set.Local.OfType<BusinessObject>()
                    .FirstOrDefault(b => b.PrimaryKeyValue == businessObject.PrimaryKeyValue);

            if (local == null && !businessObject.IsCreated)
            {
                local = (BusinessObject)set.Find(businessObject.PrimaryKeyValue);
            }
            return local;
        }

        /// <summary>
        /// Distinct ensures each key gets a single delete stub, so a repeated key does not create a
        /// second stub for the same row.
        /// </summary>
        public void Delete<T>(IEnumerable<Guid> primaryKeys) where T : BusinessObject, new()
        {
            foreach (var primaryKey in primaryKeys.Distinct())
            {
                Delete<T>(primaryKey);
            }
        }

        /// <summary>
        /// Builds an empty T that carries only the key and deletes it, so the row can be removed
        /// without loading it first.
        /// </summary>
        public void Delete<T>(Guid primaryKey) where T : BusinessObject, new()
        {
            var entity = new T();
            entity.SetPrimaryKeyValue(primaryKey);
            this.Delete(entity);
        }

        public void Delete(IEnumerable businessObjects)
        {
            foreach (BusinessObject bo in businessObjects)
            {
                if (bo != null)
                    Delete(bo);
            }
        }

        /// <summary>
        /// Marks an object for deletion. A tracked instance with the same key is removed from its
        /// set; otherwise the passed object's own entry is set to Deleted. In EF6, setting Deleted
        /// on an untracked entity attaches it, so a key-only stub is enough. Both paths also set
        /// the business ObjectState to Deleted.
        /// </summary>
        public void Delete(BusinessObject businessObject)
        {
            if (IsFaultState)
                return;

            lock (this)
            {
                try
                {
                    //speeds up adding massive entities
                    Configuration.AutoDetectChangesEnabled = false;

                    // Same key lookup as Find, but restricted to set.Local, so Delete never
                    // queries the database.
                    var set = Set(businessObject.GetType());
                    var local =
                        set.Local.OfType<BusinessObject>()
                            .FirstOrDefault(b => b.PrimaryKeyValue == businessObject.PrimaryKeyValue);

                    if (local != null)
                    {
                        if (Entry(local).State == EntityState.Deleted)
                            return;

                        set.Remove(local);
                        local.ObjectState = BusinessObjectState.Deleted;

                        businessObject.ObjectState = BusinessObjectState.Deleted;
                        return;
                    }

                    else
                    {

                        // Returns early when the object is already marked Deleted, so repeated
                        // calls leave the state unchanged.
                        var entry = Entry(businessObject);
                        if (entry.State == EntityState.Deleted)
                            return;

                        entry.State = EntityState.Deleted;
                        businessObject.ObjectState = BusinessObjectState.Deleted;
                        return;
                    }

                }
                finally
                {
                    Configuration.AutoDetectChangesEnabled = true;
                }
            }
        }

        /// <summary>
        /// Handler wired in the constructor; it runs for every entity that EF materializes.
        /// </summary>
        private void Context_ObjectMaterialized(object sender, ObjectMaterializedEventArgs e)
        {
            AttachEntity(e.Entity);
        }

        /// <summary>
        /// Hands the entity's current EF state to BusinessObjectBase.Attach; entities of other
        /// types are ignored. Detection is switched off around Entry so that it does not trigger a
        /// change scan for each loaded row.
        /// </summary>
        private void AttachEntity(object entity)
        {
            try
            {
                //speeds up adding massive entities
                Configuration.AutoDetectChangesEnabled = false;

                var bo = entity as BusinessObjectBase;
                if (bo != null)
                {
                    var entry = Entry(entity);
                    bo.Attach(this, entry.State);
                }
            }
            finally
            {
                Configuration.AutoDetectChangesEnabled = true;
            }
        }

        /// <summary>
        /// Runs before-save hooks on every pending business object, commits, then resets states and
        /// runs after-save hooks. Commit sits in a finally block, so it is attempted even when a
        /// hook throws; the original exception then continues after the finally. If Commit itself
        /// throws, the state reset, OnSaved and SavedChanges are skipped.
        /// </summary>
        public override int SaveChanges()
        {
            if (IsFaultState)
                return -1;

            int value = -1;
            try
            {
                lock (this)
                {
                    // Only Added, Modified and Deleted business objects are processed; unchanged,
                    // detached and non-business entities are skipped.
                    foreach (var entry in ChangeTracker.Entries())
                    {
         
                        if (entry.State == EntityState.Detached || entry.State == EntityState.Unchanged)
                            continue;
                        var bo = entry.Entity as BusinessObjectBase;
                        if (bo == null)
                            continue;
                        // Newly added objects receive both creation and change stamps and queue a
                        // NewElement workflow event.
                        if (entry.State == EntityState.Added)
                        {
                            bo.SetCreatedInformation();
                            bo.SetChangeInformation();
                            WorkflowHanlder.BeginFireWorkflowEvents(bo, WorkflowEvent.NewElement);
                        }
                        else if (entry.State == EntityState.Modified)
                        {
                            bo.SetChangeInformation();
                            WorkflowHanlder.BeginFireWorkflowEvents(bo, WorkflowEvent.ChangeElement);
                            // When SetMyLock(Unlock) reports a release, LockedBySid is flagged
                            // modified so the cleared lock is written together with the other
                            // changes.
                            if (bo.SetMyLock(LockMode.Unlock))
                            {
                                entry.Property("LockedBySid").IsModified = true;
                            }
                        }
                        else if (entry.State == EntityState.Deleted)
                        {
                            bo.SetChangeInformation();
                            WorkflowHanlder.BeginFireWorkflowEvents(bo, WorkflowEvent.DeleteElement);
                        }
                        // The event stream is not updated while BusinessObject.IsSetupMode is
                        // true.
                        if (!BusinessObject.IsSetupMode)
                            bo.UpdateEventStream();
                        bo.OnSaving();

                    }
                }

                if (SavingChanges != null)
                    SavingChanges(this);
            }
            finally
            {
                // Commit returns -1 when IsFaultState is set, and otherwise the count from the
                // underlying save. That value is what SaveChanges returns.
                value = Commit();

                // After the commit every tracked business object is set to Unchanged and notified
                // through OnSaved; detached entries are skipped.
                foreach (var entry in ChangeTracker.Entries())
                {
                    if (entry.State == EntityState.Detached)
                        continue;
                    var bo = entry.Entity as BusinessObjectBase;
                    if (bo == null)
                        continue;
                    bo.ObjectState = BusinessObjectState.Unchanged;
                    bo.OnSaved();
                }
                
                if (SavedChanges != null)
                    SavedChanges(this);
            }
            return value;
        }

        /// <param name="validateOnError">if set <c>true</c> [validate on error].</param>
        public int Commit(bool validateOnError = true)
        {
            // Saves tracked changes in a transaction, bulk-copying groups of added objects when
            // enabled. It retries once after refreshing conflicting rows, and once after
            // validation if entries fail ValidateDbValues. With validateOnError false, a failure
            // with invalid entries is rethrown, which bounds the validation retry to one extra
            // attempt.
            if (this.IsFaultState)
            {
                return -1;
            }
            // The whole body, including the recursive retries, runs through
            // TransientController.ExecuteAction, and its return value is passed back.
            return TransientController.ExecuteAction(() =>
            {
                lock (this)
                {
                    try
                    {
                        // Speeds up adding 
                        this.Configuration.AutoDetectChangesEnabled = false;

                        // An existing transaction is joined and left for its owner to commit.
                        // Otherwise a new one is started and disposed by the using block.
                        DbContextTransaction ambientTransaction = this.Database.CurrentTransaction;
                        using (
                            DbContextTransaction ownTransaction = ambientTransaction == null ?
                                                               this.Database.BeginTransaction() : null)
                        {
                            DbContextTransaction transaction = ambientTransaction ?? ownTransaction;
                            IEnumerable<DbEntityEntry> localEntities = ChangeTracker.Entries();

                            // Every entry's state is recorded before anything changes so the catch
                            // below can put it back after a rollback.
                            Dictionary<DbEntityEntry, EntityState> localOriginalState =
                                localEntities.ToDictionary(c => c, c => c.State);

                            // Added entries are offered to BulkInsert on the same underlying
                            // transaction; it returns only the entries it actually copied.
                            IEnumerable<DbEntityEntry> localBulkInsert = BulkInsert(
                                localEntities.Where(c => c.State == EntityState.Added), transaction.UnderlyingTransaction);

                            try
                            {
                                // Bulk-copied entries are passed to SetState with Detached so EF's
                                // SaveChanges does not insert them a second time.
                                localBulkInsert.SetState(EntityState.Detached);
                                // Needed because automatic detection is off; without it, property
                                // edits made since the last scan would not be saved.
                                this.Context.DetectChanges();
                                // Calls the base save directly, so the hooks in this class's
                                // SaveChanges override do not run again.
                                int localSaveResult = this.BaseSaveChanges();

                                // Only a transaction started here is committed; a joined
                                // transaction stays open for its owner.
                                if (ownTransaction != null)
                                    transaction.Commit();

                                // Bulk-copied entries are then set back to Unchanged, which puts
                                // them back under tracking as saved rows.
                                localBulkInsert.SetState(EntityState.Unchanged);

                                return localSaveResult;
                            }
                            catch
                            {
                                // On failure the transaction in use is rolled back, including a
                                // joined one. Each entry is then returned to its recorded state,
                                // grouped by state so SetState is called once per state, and the
                                // exception is rethrown.
                                transaction.Rollback();

                                foreach (IGrouping<EntityState, KeyValuePair<DbEntityEntry, EntityState>> localGroup in
                                    localOriginalState.GroupBy(c => c.Value))
                                {
                                    EntityState localState = localGroup.Key;

                                    localGroup.Select(c => c.Key).SetState(localState);
                                }

                                throw;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The concurrency exception can arrive directly or wrapped as the inner
                        // exception, so both places are checked.
                        OptimisticConcurrencyException optimisticEx = ex as OptimisticConcurrencyException ??
                                                                      ex.InnerException as
                                                                      OptimisticConcurrencyException;

                        if (optimisticEx != null && Context != null)
                        {
                            foreach (ObjectStateEntry item in optimisticEx.StateEntries)
                            {
                                // StoreWins overwrites the conflicting entities with database
                                // values, and then the whole commit is tried again. A further
                                // conflict leads to another refresh and retry.
                                Context.Refresh(RefreshMode.StoreWins, item.Entity);
                            }

                            return this.Commit(true);
                        }
                        IEnumerable<DbEntityEntry> localEntities = ChangeTracker.Entries();

                        // Only Added and Modified business objects are validated. If every entry
                        // validates, the original error is rethrown unchanged.
                        if (
                            !ValidateEntries(localEntities.Where(
                                c => c.State == EntityState.Added || c.State == EntityState.Modified)))
                        {
                            // Failed validation triggers one retry with validateOnError false, so
                            // a second failure is rethrown instead of retried.
                            if (validateOnError)
                                return this.Commit(false);
                            throw;
                        }

                        throw;
                    }
                    finally
                    {
                        Configuration.AutoDetectChangesEnabled = true;
                    }
                }
            });
        }

        /// <summary>
        /// Calls ValidateDbValues on every business object, not stopping at the first failure, so
        /// each one gets validated. Returns false if any of them failed.
        /// </summary>
        private bool ValidateEntries(IEnumerable<DbEntityEntry> entries)
        {
            bool ret = true;
            foreach (DbEntityEntry entry in entries)
            {
                var bo = entry.Entity as BusinessObjectBase;
                if (bo != null)
                {
                    if (!bo.ValidateDbValues())
                        ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// IsDisposed is set only after the base disposal has completed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.IsDisposed = true;
        }

        /// <summary>
        /// Reloads one entity from the database. Null entities, newly created ones (not yet stored)
        /// and calls made in fault state are ignored.
        /// </summary>
        public void Refresh<T>(T entity) where T : BusinessObject
        {
            if (entity == null || entity.IsCreated || IsFaultState)
                return;

            if (Context == null)
            {
                return;
            }

            lock (this)
            {
                try
                {
                    entity.IsRefreshing = true;

                    // Called only to run DetectChanges first; its result is discarded.
                    IsPersistent();
                    // With ClientWins, property values changed locally are kept and the other
                    // values come from the database.
                    Context.Refresh(RefreshMode.ClientWins, entity);
                }
                finally
                {
                    // Unless the entity is deleted, it is reset to Unchanged and rebound to this
                    // model even when the refresh throws. The IsRefreshing flag is always cleared,
                    // and OnRefreshed always runs.
                    if (!entity.IsDeleted)
                    {
                        entity.ObjectState = BusinessObjectState.Unchanged;
                        entity.SetDataModel(this);
                    }
                    entity.IsRefreshing = false;
                    entity.OnRefreshed();
                }
            }
        }

        /// <summary>
        /// Refreshes the entities behind a BusinessObjectList and reconciles the list with them.
        /// For example, if the list holds A and B and EntityList holds A and C, C is added to the
        /// list and B is removed if it is unchanged.
        /// </summary>
        public void Refresh<T>(BusinessObjectList<T> collection) where T : BusinessObject
        {
            
            if (collection.EntityList == null || IsFaultState)
                return;

            if (Context == null)
            {
                return;
            }

            lock (this)
            {
                try
                {
                    // Every item in the list is flagged as refreshing before the database call, so
                    // item hooks can tell a refresh from a user edit.
                    foreach (T entry in collection)
                    {
                        entry.IsRefreshing = true;
                    }

                    IsPersistent();
                    Context.Refresh(RefreshMode.ClientWins, collection.EntityList);
                }
                finally
                {
                    // This snapshot of EntityList drives both the additions and the removals
                    // below.
                    var result = collection.EntityList.OfType<T>().ToList();

                    foreach (var entry in result)
                    {
                        // Skips deleted entities and entities whose key is already in the list, so
                        // no key is added twice.
                        if (entry.IsDeleted || collection.Any(item => item.PrimaryKeyValue == entry.PrimaryKeyValue))
                            continue;

                        entry.ObjectState = BusinessObjectState.Unchanged;
                        entry.SetDataModel(this);
                        collection.Add(entry);
                    }
                    // The loop runs backwards so that RemoveRange(i, 1) does not shift the items
                    // still to be visited.
                    for (int i = collection.Count - 1; i >= 0; i--)
                    {
                        T entry = collection[i];
                        entry.IsRefreshing = false;
                        entry.OnRefreshed();
                        // Only unchanged items are dropped, so items with pending edits stay in
                        // the list even if EntityList no longer holds them.
                        if (entry.IsUnchanged && !result.Any(item => item.PrimaryKeyValue == entry.PrimaryKeyValue))
                        {
                            collection.RemoveRange(i, 1);
                        }
                    }
                }
            }
        }

        #region bulk stuff

        /// <summary>
        /// Groups the entries by runtime type and handles only types with more than one entry.
        /// Single entries are left for the normal save. Returns the entries that were handed to
        /// RunBulkDelete.
        /// </summary>
        private IEnumerable<DbEntityEntry> BulkDelete(IEnumerable<DbEntityEntry> entities, DbTransaction transaction)
        {
            var invoked = new List<DbEntityEntry>();
            if (BulkInsertEnable && entities.Count() > 0)
            {
                var method = typeof (GarraToPMModel).GetMethod("RunBulkDelete",
                    BusinessObjectBindingFlags.InstanceMethods);

                var types = from c in entities
                    group c by c.Entity.GetType();
                foreach (var group in types)
                {
                    if (group.Count() > 1)
                    {
                        // RunBulkDelete is found by name through reflection and closed over the
                        // group's type, so renaming that method makes GetMethod return null here.
                        method.MakeGenericMethod(group.Key).Invoke(this, new object[] {group, transaction});
                        invoked.AddRange(group);
                    }
                }
            }
            return invoked;
        }

        /// <summary>
        /// Entries are first set to Unchanged so that RemoveRange on the typed set can mark them
        /// all Deleted in one call.
        /// </summary>
        [DoNotObfuscate]
        private void RunBulkDelete<T>(IEnumerable<DbEntityEntry> entities, IDbTransaction transaction) where T : BusinessObject
        {
            var set = Set<T>();
            var list = new List<T>();
            
            foreach (var entry in entities)
            {
                entry.State = EntityState.Unchanged;
                list.Add(entry.Entity as T);
            }
            set.RemoveRange(list);
        }

        /// <summary>
        /// Groups added entries by runtime type. Only types with more than one entry that are not
        /// in BulkExcludeTypes are copied in bulk. For example, three new Projects and one new
        /// Client: the Projects are bulk-copied and the Client is saved by EF.
        /// </summary>
        private IEnumerable<DbEntityEntry> BulkInsert(IEnumerable<DbEntityEntry> entities, IDbTransaction transaction)
        {
            var invoked = new List<DbEntityEntry>();
            if (BulkInsertEnable && entities.Count() > 0)
            {
                var method = typeof (GarraToPMModel).GetMethod("RunBulkInsert",
                    BusinessObjectBindingFlags.InstanceMethods);

                var types = from c in entities
                    group c by c.Entity.GetType();
                foreach (var group in types)
                {
                    // Reading BulkExcludeTypes here can trigger the one-time metadata validation
                    // on the first bulk insert.
                    if (group.Count() > 1 && !BulkExcludeTypes.ContainsKey(group.Key))
                    {
                        method.MakeGenericMethod(group.Key).Invoke(this, new object[] {group, transaction});
                        invoked.AddRange(group);
                    }
                }
            }
            return invoked;
        }

        /// <summary>
        /// Runs on the transaction passed in, so the copied rows commit or roll back with the rest
        /// of Commit.
        /// </summary>
        [DoNotObfuscate]
        private void RunBulkInsert<T>(IEnumerable<DbEntityEntry> entities, IDbTransaction transaction) where T : BusinessObject
        {
            // The second argument is true only outside an Azure role environment.
            IEfBulkInsertProvider provider = new SQLBulkInsertProvider(this, !RoleEnvironment.IsAvailable);
            // FireTriggers is set because SqlBulkCopy does not fire insert triggers by default.
            provider.Options = new BulkInsertOptions {SqlBulkCopyOptions = SqlBulkCopyOptions.FireTriggers};
            provider.Run(entities.Select(c => c.Entity as T), transaction);
        }

        /// <summary>
        /// Checks every table type in MetaData.Tables with ValidateMetaDataModelType and collects
        /// those that fail. The ContainsKey test keeps a type listed twice in Tables from making
        /// Dictionary.Add throw.
        /// </summary>
        private Dictionary<Type,Type> ValidateMetaDataModel()
        {
            var invoked = new Dictionary<Type, Type>();
            var provider = new SQLBulkInsertProvider(this, !RoleEnvironment.IsAvailable);
            if (provider != null)
            {
                MethodInfo MethodInfo = typeof(GarraToPMModel).GetMethod("ValidateMetaDataModelType",
                    BusinessObjectBindingFlags.InstanceMethods);

                foreach (BusinessObjectMetaData mod in MetaData.Tables)
                {
                    if (!invoked.ContainsKey(mod.Type))
                    {
                        var result = MethodInfo.MakeGenericMethod(mod.Type).Invoke(this, new object[] { provider });
                        if (result is bool)
                        {
                            // Only an explicit false excludes a type; any other result leaves it
                            // eligible for bulk insert.
                            if (!(bool)result)
                                invoked.Add(mod.Type, mod.Type);
                        }
                    }
                }
            }
            return invoked;
        }

        /// <summary>
        /// A type passes only if its mapped reader, built over an empty list, has at least one
        /// column and every column name equals its property name. Any exception while building the
        /// reader counts as a failure.
        /// </summary>
        [DoNotObfuscate]
        private bool ValidateMetaDataModelType<T>(IEfBulkInsertProvider provider) 
        {
            try
            {
                var mappedReader = new MappedDataReader<T>(new List<T>(), provider);
                if (mappedReader.Cols.Count == 0)
                    return false;

                foreach (var item in mappedReader.Cols)
                {
                    if (item.Value.ColumnName != item.Value.PropertyName)
                        return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            
        }
        #endregion

        /// <summary>
        /// Snapshots the tracked entries on the calling thread, then releases locks through
        /// IQAppDomain.BeginInvoke. Later changes to the tracker do not change which entries are
        /// processed.
        /// </summary>
        public void DeleteLoadedLocksAsync()
        {
            var entries = ChangeTracker.Entries().ToList();
            IQAppDomain.BeginInvoke(() => DeleteLoadedLocks(entries));
        }

        /// <summary>
        /// Synchronous form; ToList fixes the set of entries before processing starts.
        /// </summary>
        public void DeleteLoadedLocks()
        {
            var entriesCopy = ChangeTracker.Entries();

            DeleteLoadedLocks(entriesCopy.ToList());
        }

        /// <summary>
        /// Discards pending work and releases this user's locks, then commits. Added and Deleted
        /// entries are detached, so pending inserts and deletes are dropped. Business objects whose
        /// lock is released get LockedBySid cleared and written; other entries are detached.
        /// </summary>
        private void DeleteLoadedLocks(IEnumerable<DbEntityEntry> entries)
        {
            try
            {
                lock (this)
                {
                    foreach (DbEntityEntry entry in entries)
                    {
                        if (entry.State != EntityState.Detached)
                        {
                            if (entry.State == EntityState.Added || entry.State == EntityState.Deleted)
                            {
                                entry.State = EntityState.Detached;
                            }
                            else
                            {
                                var bo = entry.Entity as BusinessObjectBase;
                                if (bo != null)
                                {
                                    // A Modified entry is reset to Unchanged before LockedBySid is
                                    // flagged, so only the lock column is written and other
                                    // pending edits on that object are discarded.
                                    if (bo.SetMyLock(LockMode.Unlock))
                                    {
                                        bo.Deattach();

                                        if (entry.State == EntityState.Modified)
                                        {
                                            try
                                            {
                                                entry.State = EntityState.Unchanged;
                                            }
                                            catch (Exception)
                                            {
                                                entry.State = EntityState.Unchanged;
                                            }
                                        }
                                        bo.LockedBySid = null;
                                        entry.Property("LockedBySid").IsModified = true;
                                    }
                                    else
                                    {
                                        // Objects that were not locked by this user are detached
                                        // so that the commit leaves them untouched.
                                        entry.State = EntityState.Detached;
                                    }
                                }
                            }
                        }
                    }
                    // The commit runs inside the same lock, so the state changes above and the
                    // save are not interleaved with other tracker calls.
                    Commit();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// For each lockable table (views excluded), loads the rows that currently hold a lock,
        /// clears LockedBySid and tracks them through Add. One Commit at the end saves everything
        /// and returns its count, or -1 in fault state. A new type loader is created for each
        /// table.
        /// </summary>
        public int DeleteAllLocks()
        {
            foreach (BusinessObjectMetaData binding in MetaData.TableMetaData)
            {
                if (!binding.IsView && binding.IsLockable)
                {
                    IList bos = GetTypeLoader().LoadLocked(binding.Type);

                    if (bos != null)
                    {
                        foreach (BusinessObjectBase bo in bos)
                        {
                            bo.LockedBySid = null;
                            Add(bo);
                        }
                    }
                }
            }

            return Commit();
        }

        /// <summary>
        /// Changes one column by primary key without loading the row. A tracked instance is reused
        /// if set.Local has it; otherwise a key-only stub is attached as Unchanged. The value is
        /// set by reflection, so change detection in the next Commit flags only this column. The
        /// column name must match a ColumnMetaData entry, or the method throws.
        /// </summary>
        public void UpdateProptery<T>(Guid primaryKey, string columnName, object value) where T : BusinessObject
        {
          var item = new BusinessObjectMetaData(typeof(T))
                .ColumnMetaData.FirstOrDefault(c => c.ColumnName == columnName);

            if (item == null)
                throw new ArgumentNullException(columnName + "not a column member of " + typeof(T));

            var set = Set<T>();
            var result = set.Local.FirstOrDefault(e => e.PrimaryKeyValue == primaryKey);
            if (result == null)
            {
                result = Activator.CreateInstance<T>();
                result.SetPrimaryKeyValue(primaryKey);
                // Attaching instead of adding keeps the stub from being inserted as a new row.
                set.Attach(result);

                var entry = Entry(result);
                result.Attach(this, entry.State);
            }
            item.Property.SetValue(result, value);
        }

        /// <summary>
        /// Finds every index in the current database with more than 20 percent fragmentation and
        /// more than 8 pages, and rebuilds each one online. For example, an index at 35 percent
        /// over 100 pages is rebuilt; one at 35 percent over 5 pages is skipped.
        /// </summary>
        public void RebuildFragmentedIndexes()
        {
            // Names wrapped in $...$ are placeholders that ToSQLQuery turns into the final SQL.
            const string sql = @"SELECT OBJECT_NAME($Table1$.$object_id$, $Table1$.$database_id$) as $TableName$, $Table2$.$name$ AS $IndexName$, $Table1$.$avg_fragmentation_in_percent$ as $Fragmentation$
                FROM sys.dm_db_index_physical_stats(
                       DB_ID()
                     , NULL
                     , NULL
                     , NULL
                     , NULL) AS $Table1$
                JOIN sys.indexes AS $Table2$
                ON $Table1$.$object_id$ = $Table2$.$object_id$ AND $Table1$.$index_id$ = $Table2$.$index_id$
                WHERE $Table1$.$avg_fragmentation_in_percent$ > 20 AND $Table1$.$page_count$ > 8;";

            // Placeholder 0 takes the index name and placeholder 1 takes the table name.
            const string rebuildTemplate = "ALTER INDEX ${0}$ ON ${1}$ REBUILD WITH (STATISTICS_NORECOMPUTE = ON, ONLINE=ON);";

            // Grouping by index and table gives one statement per index, even if the stats
            // function returns several rows for it.
            foreach (var statement in Database.SqlQuery<IndexFragmentation>(sql.ToSQLQuery())
                    .GroupBy(i => new { i.IndexName, i.TableName })
                    .Select(i => String.Format(rebuildTemplate, i.Key.IndexName, i.Key.TableName)))
            {
                Database.ExecuteSqlCommand(statement.ToSQLQuery());
            }
        }
         #region stored procedures

         /// <summary>
         /// The attribute holds the SQL for the procedure: $...$ marks table and column names and
         /// each #REFCURSOR# starts a result set. The override passes straight to the base class.
         /// </summary>
         [StoredProcedureInfo(@"#REFCURSOR# SELECT $ProjectStatus$.* 
                                                FROM   $ProjectStatus$;

#REFCURSOR# SELECT $Category$.*
                                                FROM   $Category$;

#REFCURSOR# SELECT $Calendar$.*
                                                FROM   $Calendar$;

#REFCURSOR# SELECT $WorkingTime$.*
                                                FROM   $WorkingTime$;

#REFCURSOR# SELECT $WorkingTimeDayOff$.*
                                                FROM   $WorkingTimeDayOff$;

#REFCURSOR# SELECT $BudgetState$.*
                                                FROM   $BudgetState$;")
         ]
         public override IEnumerable GetProjectCache()
         {
             return base.GetProjectCache();
             
         }

         /// <summary>
         /// The UPDATE takes the project lock only when nothing else holds it. The query then
         /// returns the project and its related rows: custom expands, categories, contacts and
         /// notes, other projects with the same number, and the client.
         /// </summary>
         [StoredProcedureInfo(@"UPDATE $Project$ 
                                                SET $LockedBySid$ = #@#lockedBySid 
                                                WHERE $Project$.$ProjectId$ = #@#projectId AND $Project$.$LockedBySid$ is null;

#REFCURSOR# SELECT $Project$.*
                                                FROM   $Project$
                                                WHERE  $Project$.$ProjectId$ = #@#projectId;

#REFCURSOR# SELECT $CustomExpand$.*  
                                                FROM   $CustomExpand$ 
                                                INNER JOIN $CustomExpandDefault$ ON $CustomExpand$.$CustomExpandDefaultId$ = $CustomExpandDefault$.$CustomExpandDefaultId$
                                                WHERE  $CustomExpand$.$ObjectId$ = #@#projectId;

#REFCURSOR# SELECT  $ProjectCategoryRelation$.*  
                                                FROM   $ProjectCategoryRelation$
                                                WHERE  $ProjectCategoryRelation$.$ProjectId$ = #@#projectId;

#REFCURSOR# SELECT $ProjectContactRelation$.*
                                                FROM   $ProjectContactRelation$
                                                WHERE  $ProjectContactRelation$.$ProjectId$ = #@#projectId;

#REFCURSOR# SELECT  $ProjectNoteRelation$.*
                                                FROM   $ProjectNoteRelation$
                                                WHERE  $ProjectNoteRelation$.$ProjectId$ = #@#projectId;

#REFCURSOR# SELECT $Project$.*
                                                FROM   $Project$
                                                WHERE  $Project$.$ProjectId$ != #@#projectId AND $Project$.$Number$ = (SELECT $Project$.$Number$  
                                                FROM   $Project$
                                                WHERE  $Project$.$ProjectId$ = #@#projectId);


#REFCURSOR#  SELECT $Client$.* FROM $Client$ 
                                                INNER JOIN $Project$ ON $Client$.$ClientId$ = $Project$.$ClientId$ 
                                                WHERE $Project$.$ProjectId$ = #@#projectId; ")
         ]
         public override IEnumerable GetProject(Guid? projectId, string lockedBySid)
         {
             return base.GetProject(projectId, lockedBySid);
         }

         /// <summary>
         /// Three variants of the same procedure that differ only in the syntax that assigns the
         /// user permission count to the output parameter. The ref parameter receives that count.
         /// </summary>
         [StoredProcedureInfo(@"#REFCURSOR# SELECT $RolePermission$.*  
                                                FROM   $RolePermission$;

                                        #REFCURSOR# SELECT $UserPermission$.*  
                                                FROM   $UserPermission$
                                                INNER JOIN $Contact$ ON $Contact$.$Sid$ = $UserPermission$.$UserSid$
                                                WHERE $Contact$.$ContactId$ = #@#currentContactId;

                                                SELECT #@#userPermissionCount = count($UserPermission$.$UserPermissionId$)
                                                FROM   $UserPermission$;",

             @"#REFCURSOR# SELECT $RolePermission$.*  
                                                FROM   $RolePermission$;

                                         #REFCURSOR# SELECT $UserPermission$.*  
                                                FROM   $UserPermission$
                                                INNER JOIN $Contact$ ON $Contact$.$Sid$ = $UserPermission$.$UserSid$
                                                WHERE $Contact$.$ContactId$ = #@#currentContactId;

                                                SELECT count($UserPermission$.$UserPermissionId$) INTO #@#userPermissionCount 
                                                FROM   $UserPermission$;",

             @"#REFCURSOR# SELECT $RolePermission$.*  
                                                FROM   $RolePermission$;

                                          #REFCURSOR# SELECT $UserPermission$.*  
                                                FROM   $UserPermission$
                                                INNER JOIN $Contact$ ON $Contact$.$Sid$ = $UserPermission$.$UserSid$
                                                WHERE $Contact$.$ContactId$ = #@#currentContactId;

                                                SET #@#userPermissionCount = (SELECT count($UserPermission$.$UserPermissionId$)
                                                FROM   $UserPermission$);")
         ]
         public override IEnumerable GetPermissions(Guid? currentContactId, ref int userPermissionCount)
         {
             return base.GetPermissions(currentContactId, ref userPermissionCount);
         }

         /// <summary>
         /// Returns configuration, master license, custom expand default and group rows as four
         /// result sets.
         /// </summary>
         [StoredProcedureInfo("#REFCURSOR# SELECT $Configuration$.*  \r\n                                                FROM   $Configuration$;\r\n\r\n#REFCURSOR# SELECT $MasterLicense$.*  \r\n                                                FROM   $MasterLicense$;\r\n\r\n#REFCURSOR# SELECT $CustomExpandDefault$.*  \r\n                                                FROM   $CustomExpandDefault$;\r\n\r\n#REFCURSOR# SELECT $Group$.*  \r\n                                                FROM   $Group$;")]
         public override IEnumerable GetGlobalCache()
         {
             return base.GetGlobalCache();
         }


         /// <summary>
         /// Same lock-then-read pattern as GetProject, applied to a planning reservation: the lock
         /// is set only if free. It then returns the reservation, its project, custom expands,
         /// documents, description and planning.
         /// </summary>
         [StoredProcedureInfo(@"UPDATE $PlanningReservation$ SET $LockedBySid$ = #@#lockedBySid 
                                        WHERE $PlanningReservation$.$PlanningReservationId$ = #@#planningReservationId AND $PlanningReservation$.$LockedBySid$ is null; 
 
#REFCURSOR# SELECT $PlanningReservation$.* FROM $PlanningReservation$ WHERE $PlanningReservation$.$PlanningReservationId$ = #@#planningReservationId; 
 
#REFCURSOR# SELECT $Project$.* FROM $Project$ 
                                        INNER JOIN $PlanningReservation$ ON $PlanningReservation$.$ProjectId$ = $Project$.$ProjectId$ 
                                        WHERE $PlanningReservation$.$PlanningReservationId$ = #@#planningReservationId; 

#REFCURSOR# SELECT $CustomExpand$.* FROM $CustomExpand$  
                                        INNER JOIN $CustomExpandDefault$ ON $CustomExpand$.$CustomExpandDefaultId$ = $CustomExpandDefault$.$CustomExpandDefaultId$ 
                                        WHERE $CustomExpand$.$ObjectId$ = #@#planningReservationId; 

#REFCURSOR# SELECT $Document$.* FROM $Document$ 
                                        INNER JOIN $DocumentObjectRelation$ ON $DocumentObjectRelation$.$DocumentId$ = $Document$.$DocumentId$
                                        WHERE $DocumentObjectRelation$.$ObjectId$ = #@#planningReservationId; 

#REFCURSOR# SELECT $Description$.* FROM $Description$ 
                                        INNER JOIN $PlanningReservation$ ON $PlanningReservation$.$DescriptionId$ = $Description$.$DescriptionId$
                                        WHERE $PlanningReservation$.$PlanningReservationId$ = #@#planningReservationId;

#REFCURSOR# SELECT  $Planning$.*
                                        FROM $PlanningReservation$
                                        INNER JOIN $Planning$ ON $Planning$.$PlanningId$ = $PlanningReservation$.$PlanningId$
                                        WHERE $PlanningReservation$.$PlanningReservationId$ = #@#planningReservationId;")
         ]
         public override IEnumerable GetWorkPackage(Guid? planningReservationId, string lockedBySid)
         {
             return base.GetWorkPackage(planningReservationId, lockedBySid);
         }

       #endregion //stored procedure

         /// <summary>
         /// Same lock-then-read pattern for an action; the planning row is joined on the action's
         /// PhaseId.
         /// </summary>
         [StoredProcedureInfo(@"UPDATE $Action$ SET $LockedBySid$ = #@#lockedBySid WHERE $Action$.$ActionId$ = #@#actionId AND $Action$.$LockedBySid$ is null; 

#REFCURSOR# SELECT $Action$.* FROM $Action$ WHERE $Action$.$ActionId$ = #@#actionId; 

#REFCURSOR# SELECT $Project$.* FROM $Project$ 
                                        INNER JOIN $Action$ ON $Action$.$ProjectId$ = $Project$.$ProjectId$ 
                                        WHERE $Action$.$ActionId$ = #@#actionId; 

#REFCURSOR# SELECT $CustomExpand$.* FROM $CustomExpand$ 
                                        INNER JOIN $CustomExpandDefault$ ON $CustomExpand$.$CustomExpandDefaultId$ = $CustomExpandDefault$.$CustomExpandDefaultId$ 
                                        WHERE $CustomExpand$.$ObjectId$ = #@#actionId; 

#REFCURSOR# SELECT $Document$.* FROM $Document$ 
                                        INNER JOIN $DocumentObjectRelation$ ON $DocumentObjectRelation$.$DocumentId$ = $Document$.$DocumentId$
                                        WHERE $DocumentObjectRelation$.$ObjectId$ = #@#actionId; 

#REFCURSOR# SELECT $Description$.* FROM $Description$ 
                                        INNER JOIN $Action$ ON $Action$.$DescriptionId$ = $Description$.$DescriptionId$
                                        WHERE $Action$.$ActionId$ = #@#actionId;

#REFCURSOR# SELECT $PlanningReservation$.* FROM $PlanningReservation$ 
                                        INNER JOIN $Action$ ON $Action$.$PlanningReservationId$ = $PlanningReservation$.$PlanningReservationId$ 
                                        WHERE $Action$.$ActionId$ = #@#actionId; 

#REFCURSOR# SELECT  $Planning$.* FROM $Planning$
                                        INNER JOIN $Action$ ON $Action$.$PhaseId$ = $Planning$.$PlanningId$
                                        WHERE $Action$.$ActionId$ = #@#actionId; ")
         ]
         public override IEnumerable GetAction(Guid? actionId, string lockedBySid)
         {
             return base.GetAction(actionId, lockedBySid);
         }

         /// <summary>
         /// Reads the project, its live planning rows (PlanningSnapshotId null), their constraints
         /// and reservations, and the view's document and work package counts.
         /// </summary>
         [StoredProcedureInfo("#REFCURSOR# SELECT $Project$.*\r\n                                                FROM   $Project$\r\n                                                WHERE  $Project$.$ProjectId$ = #@#projectId;\r\n\r\n#REFCURSOR# SELECT $Planning$.*\r\n                                                FROM   $Planning$ \r\n                                                WHERE  $Planning$.$ProjectId$ = #@#projectId AND $Planning$.$PlanningSnapshotId$ IS NULL;\r\n\r\n#REFCURSOR# SELECT  $PlanningConstraintRelation$.*\r\n                                                FROM   $PlanningConstraintRelation$\r\n                                                INNER JOIN $Planning$ ON $Planning$.$PlanningId$ = $PlanningConstraintRelation$.$ToPlanningId$\r\n                                                WHERE  $Planning$.$ProjectId$ = #@#projectId AND $Planning$.$PlanningSnapshotId$ IS NULL;\r\n\r\n#REFCURSOR#  SELECT  $PlanningReservation$.*\r\n                                        FROM $PlanningReservation$\r\n                                         INNER JOIN $Planning$ ON $Planning$.$PlanningId$ = $PlanningReservation$.$PlanningId$\r\n                                         WHERE $Planning$.$ProjectId$ = #@#projectId AND $Planning$.$PlanningSnapshotId$ IS NULL; \r\n\r\n#REFCURSOR# SELECT $PlanningObjectRelationView$.$PlanningId$, \r\n\t\t                                            $PlanningObjectRelationView$.$ProjectId$, \r\n\t\t                                            $PlanningObjectRelationView$.$DocumentCount$, \r\n\t\t                                            $PlanningObjectRelationView$.$WorkPackageCount$\r\n                                                FROM $PlanningObjectRelationView$\r\n                                                WHERE $PlanningObjectRelationView$.$ProjectId$ = #@#projectId AND \r\n                                                 ($PlanningObjectRelationView$.$DocumentCount$ IS NOT NULL OR\r\n                                                 $PlanningObjectRelationView$.$WorkPackageCount$ IS NOT NULL);")]
         public override IEnumerable GetProjectPlanning(Guid? projectId)
         {
             return base.GetProjectPlanning(projectId);
         }

          /// <summary>
          /// Gets the database size in MB
          /// </summary>
          /// <returns>db size</returns>
          public decimal GetDataBaseSize()
          {
              // Returns 0 in an Azure role environment, on an Azure configuration, and on any
              // query error.
              try
              {
                  if(RoleEnvironment.IsAvailable || DataConfiguration.IsAzure)
                      return 0;

                  // Pages are 8 KB, so the sum times 8 divided by 1024 gives megabytes. For
                  // example, 12800 reserved pages give 100 MB.
                  return Database.SqlQuery<decimal>("select sum(reserved_page_count) * 8.0 / 1024 from sys.dm_db_partition_stats").FirstOrDefault();
              }
              catch (Exception)
              {
                  return decimal.Zero;
              }
          }

          public string GetServerName()
          {
              try
              {
                  // Any error gives null rather than an exception.
                  return Database.SqlQuery<string>("select @@servername").FirstOrDefault();
              }
              catch (Exception)
              {
                  return null;
              }
          }


          public string GetDataBaseName()
          {
              // Read from the connection object without querying the server.
              return Database.Connection.Database;
          }

        /// <summary>
        /// Commit uses this to reach the base class's SaveChanges without rerunning the hooks in
        /// this class's override.
        /// </summary>
        private int BaseSaveChanges()
        {
            return base.SaveChanges();
        }
    }
}
