/*
 * Gives the application's persisted business objects shared behaviour for custom expand fields,
 * record locking, saving, value validation and parent lookup. The custom expands are loaded lazily
 * by joining stored expands with their defaults. Missing defaults are filled in, and the list
 * stays at one entry per default. Locking keys on the current contact's Sid: a state change to
 * Modified or Deleted requests a lock, and the lock is written through a separate GarraToPMModel
 * that reloads the record and commits only when the owner value really changes. Before saving,
 * OnSaving cancels any pending lock update and deletes or re-adds the dependent expands and
 * description.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;

using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.Extensions;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Resources;
using PrineNex.Common.Web.Azure;
using PrineNex.GarraTo.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.GarraTo.Data.Web.Clients.Azure;
using PrineNex.GarraTo.Data.Web.Models.Azure;
using PrineNex.Common.Threading;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    public abstract class BusinessObjectBase : BusinessObject
    {
        /// <summary>
        /// Set by Attach and cleared by Deattach; while true, further Attach calls are ignored.
        /// </summary>
        private bool _isAttached;

        /// <summary>
        /// Kennung, dass das LockedBySid-Feld für GarraTo Anywhere gesperrt ist.
        /// </summary>
        public const string IWATAG = " IWA";

        /// <summary>
        /// Name des Properties für das Sperren von Objekten in der Datenbank.
        /// </summary>
        public const string LOCKEDBYSID_PROPERTY = "LockedBySid";

        /// <summary>
        /// Name des Feldes für das Sperren von Objekten in der Datenbank.
        /// </summary>
        public const string LOCKEDBYSID_FIELD = "_lockedBySid";
        /// <summary>
        /// Static, so every instance of every derived type shares this one list.
        /// </summary>
        [NonSerialized]
        private static List<string> _reportFields;
        [NonSerialized]
        private IQResourceManager _resourceManager;
        [NonSerialized]
        protected IObserverList _customExpands;
        [NonSerialized]
        private List<KeyValuePair<string, string>> _customEntries;

        /// <summary>
        /// Holds the Description built by GetInnerDescription when it is called for a merged
        /// object; each such call replaces it.
        /// </summary>
        protected Description _innerDescription;
        /// <summary>
        /// Speichert den Name des CustomExpands-Property
        /// beim INotifyPropertyChanged
        /// </summary>
        public const string CUSTOMEXPANDS_PROPERTYNAME = "CustomExpands";
        /// <summary>
        /// True while UpdateLock is running, so a nested or overlapping call returns at once
        /// instead of writing the lock again.
        /// </summary>
        protected internal bool _isUpdateLock;
        /// <summary>
        /// Exists only during an UpdateLock run; OnSaving cancels it so a lock update still in
        /// progress does not commit after the save has started.
        /// </summary>
        [NonSerialized]
        private CancellationTokenSource _cancelUpdateLock;

        /// <summary>
        /// Only declared and typed here; nothing shown in this class raises it.
        /// </summary>
        public event BusinessObjectLockedHandler BusinessObjectLocked;
        public delegate void BusinessObjectLockedHandler(BusinessObjectBase businessObject);

        #region Properties

        public virtual Description InnerDescription { get { return null; } }

        public bool CustomExpandsInitialized { get { return _customExpands != null; } }

        [MemberVisibility(Section.FieldsAndExpandsForLists)]
        public override IObserverList CustomExpands
        {
            get
            {
                // Double-checked locking on the instance, so that concurrent first reads build the
                // list only once.
                if (_customExpands == null)
                {
                    lock (this)
                    {
                        if (_customExpands == null)
                        {
                            // Without an expand table type or a logged-in contact, the result is a
                            // plain empty list with no Inserting handler and nothing added to the
                            // DataModel.
                            if (MetaData.ExpandTableType == null || Contact.CurrentContact == null)
                            {
                                _customExpands = new BusinessObjectList<CustomExpand>();
                            }
                            else
                            {
                                // A newly created object has no stored expands yet, so it starts
                                // from an empty source and gets one new expand per default.
                                if (IsCreated)
                                {
                                    _customExpands = GetCustomExpands(new BusinessObjectList<CustomExpand>());
                                }
                                else
                                {
                                    // Loads the stored CustomExpand rows whose ObjectId equals
                                    // CustomExpandPrimaryKeyValue, joined to defaults whose
                                    // TableName matches the metadata's expand table type name.
                                    _customExpands = GetCustomExpands(
                                      DataModel.GetLoader<CustomExpand>()
                                        .Join<CustomExpandDefault, Guid>(
                                        customExpandDefault => customExpandDefault.CustomExpandDefaultId,
                                        customExpand => customExpand.CustomExpandDefaultId,
                                        customExpand => customExpand.ObjectId == CustomExpandPrimaryKeyValue,
                                        customExpandDefault => customExpandDefault.TableName == MetaData.ExpandTableType.Name));
                                }

                            }

                        }
                    }
                }
                return _customExpands;
            }
        }

        /// <summary>
        /// Turns the loaded expands into a list with exactly one entry per default of this type and
        /// creates the missing ones. Take defaults A and B where the query returns two rows for A.
        /// The duplicate A is dropped, and B gets a new expand that is also added to the DataModel.
        /// The returned list then holds one A and one B.
        /// </summary>
        protected BusinessObjectList<CustomExpand> GetCustomExpands(IEnumerable<CustomExpand> queryable)
        {
            var md = new BusinessObjectExpandMetaData(GetType());

            // With no defaults for this type the query is never enumerated, and the empty list
            // gets no Inserting handler.
            if (md.DefaultCustomExpands.Count == 0)
                return new BusinessObjectList<CustomExpand>();

            var customExpandsList = queryable.ToBusinessObjectList(DataModel);

            //Alle doppelten CustomExpands werden entfernt!
            customExpandsList = new BusinessObjectList<CustomExpand>(customExpandsList
                .GroupBy(entry => entry.CustomExpandDefaultId)
                .Select(c => c.First()));

            // After the grouping above, each default matches at most one expand, so the inner loop
            // sees a single entry.
            foreach (var customExpandDefault in md.DefaultCustomExpands)
            {
                var customExpands = customExpandsList.Where(entry => entry.CustomExpandDefaultId == customExpandDefault.CustomExpandDefaultId);
                //set ParentObjects

                if (customExpands.Count() > 0)
                {
                    // An existing expand is reparented to this object and receives the default's
                    // OrdinalPosition only when it has none of its own.
                    foreach (var customExpand in customExpands)
                    {
                        customExpand.SetParentBusinessObject(this);
                        if (!customExpand.OrdinalPosition.HasValue)
                        {
                            customExpand.OrdinalPosition = customExpandDefault.OrdinalPosition;
                            break;
                        }
                    }
                    continue;
                }
                // New expands are keyed by CustomExpandPrimaryKeyValue and take their initial
                // values from the default through ApplyValues.
                var newCustomExpand = new CustomExpand();
                newCustomExpand.CustomExpandDefaultId = customExpandDefault.CustomExpandDefaultId;
                newCustomExpand.OrdinalPosition = customExpandDefault.OrdinalPosition;
                newCustomExpand.ObjectId = CustomExpandPrimaryKeyValue;
                newCustomExpand.ApplyValues(customExpandDefault);
                newCustomExpand.SetParentBusinessObject(this);
                customExpandsList.Add(newCustomExpand);
                // Registering it with the DataModel means it is saved together with the owner even
                // if it is never edited.
                DataModel.Add(newCustomExpand);
            }

            // Hooked after filling, so the Adds above are not merged away; later inserts of an
            // already present default are merged by customExpands_Inserting.
            customExpandsList.Inserting += customExpands_Inserting;
            return customExpandsList;
        }

        [MemberVisibility(Section.Columns)]
        [Obsolete("Only for report designer")]
        public List<KeyValuePair<string, string>> CustomEntries
        {
            get
            {
                // Built once from the expands' current values and then cached; later edits to
                // expand values are not reflected.
                if (_customEntries == null)
                {
                    _customEntries = new List<KeyValuePair<string, string>>();

                    foreach (CustomExpand customExpand in CustomExpands)
                    {
                        var customValue = customExpand.GetValue();
                        // A null value becomes an empty string, so each entry always has a
                        // non-null value.
                        var value = customValue != null ? customValue.ToString() : string.Empty;
                        var kvp = new KeyValuePair<string, string>(customExpand.DisplayName, value);
                        _customEntries.Add(kvp);
                    }

                }
                return _customEntries;
            }
        }

        /// <summary>
        /// Creates a new GarraToPMModel whenever the weakly held model has been collected, so this
        /// property is never null.
        /// </summary>
        public override Common.Data.IDataModel DataModel
        {
            get
            {
                if (_dataModel == null || _dataModel.Target == null)
                    SetDataModel(new GarraToPMModel());

                return _dataModel.Target as IDataModel;
            }
        }

        public override BusinessObject Parent { get { return base.Parent; } }

        /// <summary>
        /// Locks on the instance while the list is static, so two instances can enter this block at
        /// the same time.
        /// </summary>
        internal List<string> ReportFields
        {
            get
            {
                lock (this)
                {
                    if (_reportFields == null)
                        _reportFields = new List<string>();

                    return _reportFields;
                }
            }
        }

        protected IQResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                    _resourceManager = IQResourceManager.StringResources;

                return _resourceManager;
            }
        }

        /// <summary>
        /// Virtual so a derived type can link its custom expands to a key other than its own
        /// PrimaryKeyValue; both the load query and new expands use it as ObjectId.
        /// </summary>
        protected virtual Guid CustomExpandPrimaryKeyValue { get { return PrimaryKeyValue; } }

        public override bool IsLocked
        {
            // Delegates to IsBusinessObjectLocked with the current key; that method may query the
            // database.
            get { return IsBusinessObjectLocked(PrimaryKeyValue); }
        }


        [MemberVisibility(Section.Key)]
        public bool IsAttached { get { return _isAttached; } }

        #endregion Properties

        static BusinessObjectBase()
        {
        }

        [NonSerialized]
        private object _lockObject = new object();


        protected BusinessObjectBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        protected internal BusinessObjectBase()
        {
        }

        /// <summary>
        /// For a merged object each call creates a fresh Description flagged as attached and stores
        /// it in _innerDescription; otherwise the virtual InnerDescription is returned, which is
        /// null unless a derived type overrides it.
        /// </summary>
        public override IDescription GetInnerDescription(bool isMerged = false)
        {
            if (isMerged)
            {
                _innerDescription = new Description();
                _innerDescription._isAttached = true;
                return _innerDescription;
            }

            return InnerDescription;
        }

        public override void Attach(IDataModel model, BusinessObjectState objectState)
        {
            // Attach is one-shot: a second call with another model or state changes nothing until
            // Deattach resets the flag.
            if (_isAttached)
                return;

            SetObjectState(objectState);
            SetDataModel(model);
            _isAttached = true;
        }

        internal void Deattach()
        {
            _isAttached = false;
        }

        internal Guid GetOriginalPrimaryKeyValue()
        {
            return OriginalPrimaryKeyValue;
        }

        protected override void Init()
        {
            base.Init();
        }

        protected override BusinessObject GetAuthenticatedContact()
        {
            return Contact.CurrentContact;
        }

        /// <summary>
        /// Runs after the base save preparation. It cancels a pending lock update, then deletes or
        /// saves the dependent custom expands and inner description according to the object state.
        /// </summary>
        public override void OnSaving()
        {
            base.OnSaving();

            if (_cancelUpdateLock != null)
                _cancelUpdateLock.Cancel();

            if (ObjectState == BusinessObjectState.Deleted)
            {
                // Walks backwards by index, so the indices stay valid if deleting an expand
                // removes it from the list.
                for (int x = CustomExpands.Count - 1; x >= 0; x--)
                {
                    var customExpand = CustomExpands[x] as CustomExpand;
                    if (customExpand != null)
                        DataModel.Delete(customExpand);
                }

                if (InnerDescription != null)
                    DataModel.Delete(InnerDescription);
            }
            else
            {
                // Checking CustomExpandsInitialized first keeps an unchanged, never-read expand
                // list from being loaded just to be saved; only modified expands are re-added.
                if (IsCreated || CustomExpandsInitialized)
                {
                    foreach (CustomExpand customExpand in CustomExpands)
                        if (customExpand.IsModified)
                            DataModel.Add(customExpand);
                }

                if (IsCreated)
                {
                    var innerDescription = InnerDescription;
                }
            }
        }

        protected override void OnStateChanged(BusinessObjectStateChangedEventArgs e)
        {
            base.OnStateChanged(e);

            // Becoming Modified or Deleted triggers Lock(); other state changes leave the lock as
            // it is.
            if (e.CurrentState == BusinessObjectState.Modified || e.CurrentState == BusinessObjectState.Deleted)
                Lock();
        }

        /// <summary>
        /// While the object is refreshing, value-change notifications are swallowed, so reloading
        /// values does not mark it changed or start a lock.
        /// </summary>
        public override void OnPropertyValueChanging(BusinessObjectPropertyValueChangingEventArgs args)
        {
            if (IsRefreshing)
                return;

            base.OnPropertyValueChanging(args);
        }

        public override void OnPropertyValueChanged(BusinessObjectPropertyValueChangedEventArgs args)
        {
            // Bei Refresh nichts machen
            if (IsRefreshing)
                return;

            base.OnPropertyValueChanged(args);
        }

        /// <summary>
        /// The getter always reports the current user's lock value and the setter discards
        /// assignments, so derived types that persist a lock owner override this.
        /// </summary>
        public override string LockedBySid
        {
            get
            {
                return CurrentLockedValue;
            }
            set
            {
            }
        }

        /// <summary>
        /// Builds the lock owner value for the current user. It is the contact's Sid, plus IWATAG
        /// when the application is GarraTo Anywhere. For example, a Sid of "S-1" becomes "S-1 IWA"
        /// there and "S-1" elsewhere. The result is empty when the Sid is null.
        /// </summary>
        public static string CurrentLockedValue
        {
            get
            {
                var sid = Contact.CurrentContact.Sid;
                var append = AppConfig.Application == AppKeys.GarraToAnywhere ? IWATAG : string.Empty;

                if (sid == null)
                    return string.Empty;

                return sid + append;
            }
        }

        /// <summary>
        /// Own lock means the stored owner equals the current user's value, including the IWATAG
        /// suffix when that applies.
        /// </summary>
        public override bool IsOwnLocked { get { return LockedBySid == CurrentLockedValue; } }

        public override bool IsForeignLocked { get { return LockedBySid != null && LockedBySid != CurrentLockedValue; } }

        /// <summary>
        /// Decides in order: an object that is save-locked or not lockable is never locked, and a
        /// foreign owner always is. Merged, own-locked, created or deleted objects are unlocked.
        /// Otherwise the owner comes from this instance, or from a fresh read of the record when
        /// empty. If that owner is empty or is the current user, the answer is false; any other
        /// owner yields true.
        /// </summary>
        protected bool IsBusinessObjectLocked(Guid primaryKeyValue)
        {
            if (SaveLocked)
                return false;

            if (!IsLockable)
                return false;

            if (IsForeignLocked)
                return true;

            if (IsMerged || IsOwnLocked || IsCreated || IsDeleted)
                return false;

            // Wenn das BO bereits geladen wurde, dann wird der letzte Status aufrecht erhalten
            // Aktualisierung nur bei Synchronisation

            var sid = LockedBySid;
            // The fresh read uses a separate GarraToPMModel with the same data configuration, so
            // this object's own model and pending changes are untouched.
            if (string.IsNullOrEmpty(sid))
            {
                using (GarraToPMModel data = new GarraToPMModel(DataModel.DataConfiguration))
                {
                    var businessObject = data.GetQueryable(GetType()).Find(PrimaryKeyValue) as BusinessObjectBase;
                    if (businessObject == null)
                        return false;

                    sid = businessObject.LockedBySid;
                }
            }

            if (string.IsNullOrEmpty(sid))
                return false;

            // Ich habe das BO gesperrt :-)
            if (sid.Equals(CurrentLockedValue))
                return false;

            // Jemand anderes hat das BO, ggf. muss die Datenbank aktualisiert werden :-(
            LockedBySid = sid;
            // Reached only when a different, non-empty owner was found; that owner was stored back
            // through the LockedBySid setter before returning.
            return true;
        }

        /// <summary>
        /// Lock requests are skipped for non-lockable, merged, created or view objects and when the
        /// current user already owns the lock.
        /// </summary>
        protected override void LockObject()
        {
            if (!IsLockable || IsMerged)
                return;

            if (IsCreated || IsOwnLocked || IsView)
                return;

            BeginUpdateLock(LockMode.Lock);
        }

        /// <summary>
        /// Unlocking skips created, deleted and view objects; there is no ownership check here
        /// because SetMyLock clears only the current user's own lock.
        /// </summary>
        protected override void UnlockObject()
        {
            if (!IsLockable)
                return;

            if (IsCreated || IsDeleted || IsView)
                return;

            this.BeginUpdateLock(LockMode.Unlock);
        }

        private void BeginUpdateLock(LockMode mode)
        {
            // When IQAppDomain reports InvokeRequired the update runs synchronously on the calling
            // thread; otherwise it is queued through IQAppDomain.BeginInvoke.
            if (IQAppDomain.InvokeRequired)
            {
                UpdateLock(mode);
                return;
            }

            IQAppDomain.BeginInvoke(() => UpdateLock(mode));
        }

        /// <summary>
        /// Reads the record in a separate GarraToPMModel and sets or clears the lock owner there.
        /// It commits only if that copy changed, then mirrors the change onto this instance. A call
        /// made while another update is still running returns without doing anything, because
        /// _isUpdateLock is set.
        /// </summary>
        private void UpdateLock(LockMode mode)
        {
            // Checked before taking the lock, so a reentrant call on the same thread returns at
            // once instead of repeating the update.
            if (_isUpdateLock)
                return;

            // The field is NonSerialized, so a deserialized instance may hold null here; it is
            // recreated before use.
            if (_lockObject == null)
                _lockObject = new object();

            lock (_lockObject)
            {
                try
                {
                    _cancelUpdateLock = new CancellationTokenSource();

                    _isUpdateLock = true;

                    if (_cancelUpdateLock.IsCancellationRequested)
                        return;

                    if (DataModel == null)
                        return;

                    // Works on a separate model so that committing the lock does not also commit
                    // this object's other pending changes.
                    using (var model = new GarraToPMModel(DataModel.DataConfiguration))
                    {
                        var businessObject = model.GetQueryable(this.GetType()).Find(this.PrimaryKeyValue) as BusinessObjectBase;
                        if (businessObject == null)
                            return;

                        if (_cancelUpdateLock.IsCancellationRequested)
                            return;

                        // The copy from the database decides. Only when its owner value actually
                        // changes is the same change mirrored onto this instance and the separate
                        // model committed. A Lock on a record already owned by someone else
                        // therefore writes nothing.
                        if (businessObject.SetMyLock(mode))
                        {
                            this.SetMyLock(mode);
                            model.Commit(true);
                        }
                    }
                }
                finally
                {
                    // Cleared in finally, so an exception or early return never leaves later lock
                    // updates blocked.
                    _cancelUpdateLock = null;
                    _isUpdateLock = false;
                }
            }
        }

        /// <summary>
        /// For a notification object, each recipient message whose ChangeState is not None is
        /// re-added to the DataModel together with its newest change per field. Recap processing is
        /// triggered when at least one such message is unread. An EventMessage itself always
        /// triggers recap processing.
        /// </summary>
        internal void UpdateEventStream()
        {
            var notificationBusinessObject = this as INotificationBusinessObject;
            if (notificationBusinessObject != null)
            {
                bool anyOldEventMessages = false;
                foreach (EventMessage previousMessage in notificationBusinessObject.Recipients)
                {
                    if (previousMessage.ChangeState == ChangeStates.None)
                        continue;

                    anyOldEventMessages = anyOldEventMessages || !previousMessage.ReadDateTime.HasValue;

                    // Sorting by FieldChangedDate descending before GroupBy keeps that order
                    // inside each group, so First is the latest change. For example, two Status
                    // changes dated 10:00 and 11:00 keep only the 11:00 entry.
                    foreach (var group in previousMessage.ChangedValues.OrderByDescending(c => c.FieldChangedDate).GroupBy(m => m.FieldName))
                    {
                        var mostRecentChanges = group.FirstOrDefault();
                        if (mostRecentChanges != null)
                            DataModel.Add(mostRecentChanges);
                    }


                    DataModel.Add(previousMessage);
                }

                if (anyOldEventMessages)
                    NotifyProcessRecapEvents();
            }
            else if (this is EventMessage)
                NotifyProcessRecapEvents();
        }

        /// <summary>
        /// Outside an Azure role environment recap processing is queued through the account service
        /// client, and only for Azure data configurations. Inside a role environment it runs
        /// directly on AzureAccount.Service when that is set.
        /// </summary>
        private void NotifyProcessRecapEvents()
        {
            //Synchronisierung im Cloud Modus auslösen!
            if (!RoleEnvironment.IsAvailable)
            {
                if (DataModel.DataConfiguration.IsAzure)
                    IQAppDomain.BeginInvoke(AccountServiceClient.Current.ProcessRecapEvents);
            }
            else if (AzureAccount.Service != null)
                AzureAccount.Service.ProcessRecapEvents();
        }

        /// <summary>
        /// Returns true only when the owner value was actually changed. Lock sets the current
        /// user's value only on a null owner. Unlock clears the owner only when it equals the
        /// current user's value. Non-lockable objects and setup mode always yield false.
        /// </summary>
        internal bool SetMyLock(LockMode mode)
        {
            if (IsLockable && !BusinessObject.IsSetupMode)
            {
                if (mode == LockMode.Lock)
                {
                    if (LockedBySid == null)
                    {
                        LockedBySid = CurrentLockedValue;
                        return true;
                    }
                }
                else
                {
                    if (LockedBySid == CurrentLockedValue)
                    {
                        LockedBySid = null;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks every column rather than stopping at the first failure, so all out-of-range
        /// values are corrected in one pass; false means at least one column was adjusted.
        /// </summary>
        public bool ValidateDbValues()
        {
            bool validate = true;
            foreach (MemberMetaData info in MetaData.ColumnMetaData)
            {
                if (!ValidateDbValues(info))
                    validate = false;
            }
            return validate;
        }

        /// <summary>
        /// An unknown column name yields null metadata, which the overload below treats as valid.
        /// </summary>
        internal bool ValidateDbValues(string columnInfo)
        {
            MemberMetaData metaData = base.MetaData.ColumnMetaData.FirstOrDefault(c => c.ColumnName == columnInfo);

            return ValidateDbValues(metaData);
        }

        /// <summary>
        /// Only readable and writable DateTime or string properties are checked. Each call makes at
        /// most one correction and returns false after it, so an emptied string is not checked for
        /// length in the same call.
        /// </summary>
        internal bool ValidateDbValues(MemberMetaData columnInfo)
        {
            if (columnInfo == null)
                return true;

            if (columnInfo.Property != null && columnInfo.Property.CanRead && columnInfo.Property.CanWrite)
            {
                if (columnInfo.Property.PropertyType == typeof(DateTime) || columnInfo.Property.PropertyType == typeof(DateTime?))
                {
                    // A null DateTime? makes both lifted comparisons false, so null values pass
                    // unchanged.
                    DateTime? value = (DateTime?)columnInfo.Property.GetValue(this, null);
                    // A value outside the range SqlDateTime can hold, such as DateTime.MinValue,
                    // is replaced with DateTime.Now rather than left to fail on write.
                    if (value < SqlDateTime.MinValue.Value || value > SqlDateTime.MaxValue.Value)
                    {
                        columnInfo.Property.SetValue(this, DateTime.Now, null);
                        return false;
                    }
                }
                else if (columnInfo.Property.PropertyType == typeof(string))
                {
                    var value = columnInfo.Property.GetValue(this, null) as string;
                    // NULL Strings im Cloud-Betrieb
                    if (!columnInfo.IsNullable && string.IsNullOrEmpty(value))
                    {
                        // For a non-nullable column, an empty or null string becomes a single
                        // space on MySQL and Azure and an empty string on other database types.
                        switch (DataModel.DataConfiguration.DbType)
                        {
                            case DBMSType.MySQL:
                            case DBMSType.Azure:
                                value = " ";
                                break;

                            default:
                                value = string.Empty;
                                break;
                        }

                        columnInfo.Property.SetValue(this, value, null);
                        return false;
                    }

                    // String ggf. kürzen
                    if (columnInfo.ColumnSize < Int32.MaxValue && !string.IsNullOrEmpty(value) && value.Length > columnInfo.ColumnSize)
                    {
                        // Example: with ColumnSize 10, a 15-character value keeps its first 10
                        // characters. Unbounded columns report Int32.MaxValue and are never cut.
                        value = value.Substring(0, columnInfo.ColumnSize);
                        columnInfo.Property.SetValue(this, value, null);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps one expand per default: inserting an item whose default is already present copies
        /// its values into the existing expand and cancels the insert.
        /// </summary>
        private void customExpands_Inserting(object sender, ObserverListInsertEventArgs<CustomExpand> e)
        {
            CustomExpand customExpand = CustomExpands.Cast<CustomExpand>().Where(c => c.CustomExpandDefaultId == e.Item.CustomExpandDefaultId).FirstOrDefault();
            if (customExpand != null)
            {
                customExpand.ApplyValues(e.Item);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Each source expand is copied, re-keyed to this object's PrimaryKeyValue and added.
        /// Through the Inserting handler, a copy whose default already exists here is merged into
        /// that expand instead of being duplicated.
        /// </summary>
        public override void CopyHook<T>(T sourceObject)
        {
            base.CopyHook<T>(sourceObject);

            if (CustomExpands != null)
                foreach (var item in sourceObject.CustomExpands)
                {
                    var item2 = ((ICustomExpand)item).CopyCustomExpand();

                    item2.ObjectId = PrimaryKeyValue;
                    this.CustomExpands.Add(item2);
                }
        }

        /// <summary>
        /// Generiert ein BusinessObject des angegebenen Typs und füllt alle Werte mit den Namen des BO und den 
        /// Namen der Properties.
        /// </summary>
        /// <typeparam name="T">Der Typ des gewünschten BusinessObject</typeparam>
        /// <returns>Ein BusinessObject des angegebenen Typs mit gefüllten Werten</returns>
        public static T GenerateBusinessObject<T>()
            where T : BusinessObject
        {
            // Passing null makes the overload below create a new instance and fill every
            // designer-visible property, including qualifying database fields.
            return GenerateBusinessObject<T>(default(T), false);
        }

        /// <summary>
        /// Generiert ein BusinessObject des angegebenen Typs und füllt alle Werte mit den Namen des BO und den 
        /// Namen der Properties.
        /// </summary>
        /// <typeparam name="T">Der Typ des gewünschten BusinessObject</typeparam>
        /// <param name="designerObject">Ein existierendes BusinessObject des gesuchten Typs</param>
        /// <returns>Ein BusinessObject des angegebenen Typs mit gefüllten Werten</returns>
        public static T GenerateBusinessObject<T>(T designerObject, bool skipDBFields = false)
            where T : BusinessObject
        {

            // Without a supplied object a new instance is created through its parameterless
            // constructor.
            if (designerObject == null)
                designerObject = Activator.CreateInstance<T>();


            BusinessObjectMetaData metaData = new BusinessObjectMetaData(typeof(T));
            foreach (PropertyInfo propertyInfo in metaData.PropertyInfos)
            {
                // Properties marked Invisible for the designer section are skipped entirely.
                Visiblity visiblity = MemberVisibilityAttribute.IsVisibleMember(propertyInfo, Section.SiriusDesigner);

                if (visiblity == Visiblity.Invisible)
                    continue;

                if (visiblity == Visiblity.InvisibleAndNoneDBField)
                {
                    // Invisible database fields are filled only when not skipped and only if they
                    // carry a ColumnInfoAttribute that is not the primary key.
                    if (skipDBFields) continue;

                    ColumnInfoAttribute dbColumnInfoAttr = Attribute.GetCustomAttribute(propertyInfo, typeof(ColumnInfoAttribute)) as ColumnInfoAttribute;
                    if (dbColumnInfoAttr == null || dbColumnInfoAttr.IsPrimaryKey)
                        continue;
                }

                if (propertyInfo.CanWrite)
                {
                    Type propertyType = propertyInfo.PropertyType;
                    //nullable types
                    propertyType = propertyType.Name == "Nullable`1" ? Nullable.GetUnderlyingType(propertyType) : propertyType;
                    Object value = null;

                    // Strings get a placeholder of the form type name dot property name, for
                    // example "Project.Name" for a Name property declared on Project.
                    if (propertyType == typeof(String))
                    {
                        value = propertyInfo.DeclaringType.Name + "." + propertyInfo.Name;
                    }

                    // DateTime properties get the current time, and other value types get a new
                    // instance of the declared property type. Any other reference type is set to
                    // null, overwriting a value already present on a supplied object.
                    if (propertyType == typeof(DateTime))
                    {
                        value = DateTime.Now;
                    }
                    else if (propertyType.IsValueType)
                    {
                        value = Activator.CreateInstance(propertyInfo.PropertyType);
                    }

                    propertyInfo.SetValue(designerObject, value, null);
                }
            }
            return designerObject;
        }

        /// <summary>
        /// Writes through column metadata, so a type without a ChangedByContactId or ChangedDate
        /// column, or with a read-only property for it, is silently left alone; the contact id is
        /// written only when a current contact exists.
        /// </summary>
        public override void SetChangeInformation()
        {
            if (Contact.CurrentContact != null)
                SetColumnProperty("ChangedByContactId", Contact.CurrentContact.ContactId);

            SetColumnProperty("ChangedDate", DateTime.Now);
        }

        public override void SetCreatedInformation()
        {
            if (Contact.CurrentContact != null)
                SetColumnProperty("CreatedByContactId", Contact.CurrentContact.ContactId);

            SetColumnProperty("CreatedDate", DateTime.Now);
        }

        /// <summary>
        /// Sets the value only when the column is mapped to a writable property; otherwise the call
        /// has no effect.
        /// </summary>
        private void SetColumnProperty(string columnName, Object value)
        {
            PropertyInfo createdByProperty = GetColumnProperty(columnName);
            if (createdByProperty != null && createdByProperty.CanWrite)
                createdByProperty.SetValue(this, value, null);
        }

        /// <summary>
        /// Looks the property up by its database column name, not by property name, and returns
        /// null when no column matches.
        /// </summary>
        private PropertyInfo GetColumnProperty(string columnName)
        {
            return MetaData.ColumnMetaData.Where(c => c.ColumnName == columnName).Select(c => c.Property).FirstOrDefault();
        }

        public BusinessObject GetParentBusinessObject()
        {
            return Parent;
        }

        /// <summary>
        /// Returns the name of the nearest Project up the parent chain, or an empty string when
        /// there is none.
        /// </summary>
        protected string GetParentBusinessObjectName()
        {
            string parentName = string.Empty;

            Project parentProject = FindParentProject();
            if (parentProject != null)
                parentName = parentProject.Name;

            return parentName;
        }

        protected string GetParentBusinessObjectNumber()
        {
            string parentNumber = string.Empty;

            Project parentProject = FindParentProject();
            if (parentProject != null)
                parentNumber = parentProject.Number;

            return parentNumber;
        }

        public override BusinessObject FindRootParent()
        {
            return FindParentProject();
        }

        public Project FindParentProject()
        {
            return FindParentProject(this);
        }

        /// <summary>
        /// Walks up the _parent chain and returns the first Project found, which may be the object
        /// itself. It returns null when the chain ends or reaches a parent that is not a
        /// BusinessObjectBase.
        /// </summary>
        private Project FindParentProject(BusinessObjectBase businessObject)
        {
            if (businessObject == null)
                return null;

            if (businessObject is Project)
                return businessObject as Project;

            // Checking the direct parent here saves one recursion step for the common case of an
            // object that sits directly under a project.
            if (businessObject._parent is Project)
                return businessObject._parent as Project;

            return this.FindParentProject(businessObject._parent as BusinessObjectBase);
        }
    }
}
