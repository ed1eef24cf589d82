// Stands in for the maker's framework PrineNex.Common (not available): the base of every business object (state, data model, parent, change events, copy, locks).
using System;
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.Common.Data.BusinessObjects
{
    [Serializable]
    public abstract class BusinessObject : IBusinessObject, IDisposable, ISerializable
    {
        [NonSerialized]
        protected WeakReference _dataModel;
        // The model that tracks this object's changes stays alive as long as the object does.
        [NonSerialized]
        private IDataModel _trackingModel;
        // A model of its own: the fresh model a new object without a parent got for itself.
        [NonSerialized]
        private IDataModel _ownModel;
        [NonSerialized]
        protected BusinessObject _parent;
        [NonSerialized]
        protected bool _isMerged;

        private BusinessObjectState _objectState = BusinessObjectState.Added;
        private BusinessObjectState _previousObjectState = BusinessObjectState.Added;
        private Guid? _originalPrimaryKeyValue;

        [field: NonSerialized]
        public event EventHandler<BusinessObjectPropertyValueChangingEventArgs> PropertyValueChanging;
        [field: NonSerialized]
        public event EventHandler<BusinessObjectPropertyValueChangedEventArgs> PropertyValueChanged;
        [field: NonSerialized]
        public event EventHandler<BusinessObjectStateChangedEventArgs> StateChanged;
        [field: NonSerialized]
        public event EventHandler<BusinessObjectNavigationPropertyBeforeAcessEventArgs> NavigationPropertyBeforeAccess;

        /// <summary>The field that holds the lock owner (LockedBySid); copies leave it out.</summary>
        public const string LOCKEDBYSID_FIELD = "_lockedBySid";

        /// <summary>While set (setup and migration), objects are neither locked nor unlocked.</summary>
        public static bool IsSetupMode { get; set; }

        protected BusinessObject()
        {
            Init();
        }

        /// <summary>Restores the fields written by GetObjectData.</summary>
        protected BusinessObject(SerializationInfo info, StreamingContext context)
        {
            foreach (var field in GetSerializableFields(GetType()))
            {
                try
                {
                    // enums travel as their number: a value without a named member (0 of an enum that starts at 1) stays readable
                    if (field.FieldType.IsEnum)
                        field.SetValue(this, Enum.ToObject(field.FieldType, info.GetValue(FieldKey(field), Enum.GetUnderlyingType(field.FieldType))));
                    else
                        field.SetValue(this, info.GetValue(FieldKey(field), field.FieldType));
                }
                catch (SerializationException)
                {
                    // a field the stream does not hold keeps its default
                }
            }
            Init();
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (var field in GetSerializableFields(GetType()))
            {
                if (field.FieldType.IsEnum)
                    info.AddValue(FieldKey(field), Convert.ChangeType(field.GetValue(this), Enum.GetUnderlyingType(field.FieldType)), Enum.GetUnderlyingType(field.FieldType));
                else
                    info.AddValue(FieldKey(field), field.GetValue(this), field.FieldType);
            }
        }

        protected virtual void Init()
        {
        }

        #region State

        public virtual BusinessObjectState ObjectState
        {
            get { return _objectState; }
            set
            {
                if (_objectState == value)
                    return;

                _previousObjectState = _objectState;
                _objectState = value;
                OnStateChanged(new BusinessObjectStateChangedEventArgs(_previousObjectState, value));
            }
        }

        public BusinessObjectState PreviousObjectState { get { return _previousObjectState; } }

        /// <summary>Sets the state without raising StateChanged (attaching, loading).</summary>
        public void SetObjectState(BusinessObjectState state)
        {
            if (_objectState != state)
                _previousObjectState = _objectState;
            _objectState = state;
        }

        public bool IsCreated { get { return ObjectState == BusinessObjectState.Added; } }
        public bool IsDeleted { get { return ObjectState == BusinessObjectState.Deleted; } }
        public bool IsModified { get { return ObjectState == BusinessObjectState.Modified || ObjectState == BusinessObjectState.Recycled; } }
        public bool IsUnchanged { get { return ObjectState == BusinessObjectState.Unchanged; } }
        public bool IsMerged { get { return _isMerged; } }
        public bool IsRefreshing { get; set; }
        public bool IsSearchResult { get; set; }

        /// <summary>Objects that have no table of their own are never tracked by the model.</summary>
        public virtual bool Unmapped { get { return MetaData.IsExcluded; } }

        public bool IsView { get { return MetaData.IsView; } }

        protected virtual void OnStateChanged(BusinessObjectStateChangedEventArgs e)
        {
            var handler = StateChanged;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region Data model and parent

        public virtual IDataModel DataModel
        {
            get { return _dataModel == null ? null : _dataModel.Target as IDataModel; }
        }

        /// <summary>
        /// Sets the model. Leaving a model of its own for another one, the object takes along the
        /// objects added there before (so they are saved with it).
        /// </summary>
        public virtual void SetDataModel(IDataModel dataModel)
        {
            var ownModel = _trackingModel == null && _parent == null && IsCreated && dataModel is DbContext
                && !((DbContext)dataModel).ChangeTracker.Entries().Any() ? dataModel : _ownModel;
            _dataModel = dataModel == null ? null : new WeakReference(dataModel);
            _trackingModel = dataModel;
            _ownModel = ownModel == dataModel ? ownModel : null;
            if (ownModel == null || ownModel == dataModel || dataModel == null)
                return;

            foreach (var entry in ((DbContext)ownModel).ChangeTracker.Entries().Where(e => e.State == EntityState.Added).ToList())
            {
                entry.State = EntityState.Detached;
                dataModel.Add((BusinessObject)entry.Entity);
                ((BusinessObject)entry.Entity).SetDataModel(dataModel);
            }
        }

        /// <summary>Takes the object into a model with the given state (no StateChanged is raised).</summary>
        public virtual void Attach(IDataModel model, BusinessObjectState objectState)
        {
            SetObjectState(objectState);
            SetDataModel(model);
            if (!_originalPrimaryKeyValue.HasValue && !IsCreated)
                _originalPrimaryKeyValue = PrimaryKeyValue;
        }

        /// <summary>
        /// Takes the object into the model as a stored, unchanged row (the model tracks it from now
        /// on and writes only what changes later).
        /// </summary>
        public void Attach(IDataModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");
            model.GetQueryable(GetType()).Attach(this);
            SetObjectState(BusinessObjectState.Unchanged);
            SetDataModel(model);
            if (!_originalPrimaryKeyValue.HasValue)
                _originalPrimaryKeyValue = PrimaryKeyValue;
        }

        /// <summary>Adds the object to the model's entity set of its own runtime type.</summary>
        public void AttachByType(IDataModel model)
        {
            if (model == null)
                throw new ArgumentNullException("model");
            model.Add(this);
        }

        public virtual BusinessObject Parent { get { return _parent; } }

        public virtual void SetParentBusinessObject(BusinessObject value)
        {
            _parent = value;
            // The own field, not the virtual DataModel: a subclass may override it with a member
            // its constructor has not set yet when the base constructor sets the parent.
            if (value != null && (_dataModel == null || _dataModel.Target == null) && value.DataModel != null)
                SetDataModel(value.DataModel);
        }

        /// <summary>The topmost business object above this one.</summary>
        public virtual BusinessObject FindRootParent()
        {
            var current = this;
            while (current.Parent != null && !ReferenceEquals(current.Parent, this))
                current = current.Parent;
            return current;
        }

        #endregion

        #region Meta data and key

        public BusinessObjectMetaData MetaData
        {
            get { return new BusinessObjectMetaData(GetType()); }
        }

        public virtual Guid PrimaryKeyValue
        {
            get
            {
                var key = MetaData.PrimaryKeyMetaData;
                if (key == null)
                    return Guid.Empty;
                var value = key.Field != null ? key.Field.GetValue(this) : key.Property.GetValue(this, null);
                return value is Guid ? (Guid)value : Guid.Empty;
            }
        }

        public Guid OriginalPrimaryKeyValue
        {
            get { return _originalPrimaryKeyValue ?? PrimaryKeyValue; }
        }

        public virtual void SetPrimaryKeyValue(Guid value)
        {
            var key = MetaData.PrimaryKeyMetaData;
            if (key == null)
                throw new InvalidOperationException(GetType().Name + " has no primary key column.");

            if (!_originalPrimaryKeyValue.HasValue && !IsCreated)
                _originalPrimaryKeyValue = PrimaryKeyValue;

            if (key.Field != null)
                key.Field.SetValue(this, value);
            else
                key.Property.SetValue(this, value, null);
        }

        #endregion

        #region Change events

        /// <summary>Raises PropertyValueChanging; a handler may cancel the change.</summary>
        public virtual void OnPropertyValueChanging(BusinessObjectPropertyValueChangingEventArgs args)
        {
            var handler = PropertyValueChanging;
            if (handler != null)
                handler(this, args);
        }

        /// <summary>A stored object becomes Modified on its first change; then PropertyValueChanged is raised.</summary>
        public virtual void OnPropertyValueChanged(BusinessObjectPropertyValueChangedEventArgs args)
        {
            if (ObjectState == BusinessObjectState.Unchanged)
                ObjectState = BusinessObjectState.Modified;

            var handler = PropertyValueChanged;
            if (handler != null)
                handler(this, args);
        }

        public virtual void OnNavigationPropertyValueChanging(BusinessObjectPropertyValueChangingEventArgs args)
        {
            OnPropertyValueChanging(args);
        }

        public virtual void OnNavigationPropertyValueChanged(BusinessObjectPropertyValueChangedEventArgs args)
        {
            OnPropertyValueChanged(args);
        }

        public virtual void OnNavigationPropertyBeforeAccess(BusinessObjectNavigationPropertyBeforeAcessEventArgs args)
        {
            var handler = NavigationPropertyBeforeAccess;
            if (handler != null)
                handler(this, args);
        }

        public virtual void OnSaving()
        {
        }

        public virtual void OnSaved()
        {
        }

        public virtual void OnRefreshed()
        {
        }

        public virtual void SetChangeInformation()
        {
        }

        public virtual void SetCreatedInformation()
        {
        }

        #endregion

        #region Locks

        public virtual string LockedBySid { get; set; }

        /// <summary>Lockable when the table is marked lockable and the object is not a view.</summary>
        protected virtual bool IsLockable { get { return MetaData.IsLockable; } }

        public virtual bool IsLocked { get { return IsForeignLocked; } }
        public virtual bool IsOwnLocked { get { return false; } }
        public virtual bool IsForeignLocked { get { return false; } }

        /// <summary>While set, the object counts as not locked (it is being saved by its owner).</summary>
        public bool SaveLocked { get; set; }

        public void Lock()
        {
            if (!IsSetupMode)
                LockObject();
        }

        public void Unlock()
        {
            if (!IsSetupMode)
                UnlockObject();
        }

        protected virtual void LockObject()
        {
        }

        protected virtual void UnlockObject()
        {
        }

        protected virtual BusinessObject GetAuthenticatedContact()
        {
            return null;
        }

        #endregion

        #region Custom fields, description, icon, search

        public virtual IObserverList CustomExpands { get { return null; } }

        public virtual IDescription GetInnerDescription(bool isMerged = false)
        {
            return null;
        }

        public virtual Image GetMemberIcon(Size size)
        {
            return null;
        }

        /// <summary>The icon in the list size (16 x 16).</summary>
        public Image GetMemberIcon()
        {
            return GetMemberIcon(new Size(16, 16));
        }

        /// <summary>
        /// The first readable string property (after ValidateSearchValue) that contains the search
        /// text, case-insensitively; null when none does.
        /// </summary>
        public virtual string ContainsString(string searchString)
        {
            if (string.IsNullOrEmpty(searchString))
                return null;

            foreach (var property in MetaData.PropertyInfos)
            {
                if (property.PropertyType != typeof(string) || !property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;

                var value = ValidateSearchValue(property, property.GetValue(this, null) as string);
                if (value != null && value.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    return value;
            }
            return null;
        }

        protected virtual string ValidateSearchValue(PropertyInfo info, string value)
        {
            return value;
        }

        #endregion

        #region Copy

        /// <summary>
        /// Copies this object's column values into newBo (keeping newBo's own key when newPrimaryKey
        /// is set), leaves the lock owner out, then lets newBo copy what else it needs in CopyHook.
        /// </summary>
        public virtual T Copy<T>(T newBo, bool newPrimaryKey = true) where T : BusinessObject
        {
            if (newBo == null)
                throw new ArgumentNullException("newBo");

            if (newBo.DataModel == null && DataModel != null)
                newBo.SetDataModel(DataModel);

            var target = newBo.MetaData;
            foreach (var column in MetaData.ColumnMetaData)
            {
                if (column.IsPrimaryKey && newPrimaryKey)
                    continue;
                if (column.ColumnName == "LockedBySid")
                    continue;

                var targetColumn = target.ColumnMetaData.FirstOrDefault(c => c.ColumnName == column.ColumnName);
                if (targetColumn == null)
                    continue;

                var value = column.Field != null ? column.Field.GetValue(this) : column.Property.GetValue(this, null);
                if (targetColumn.Field != null)
                    targetColumn.Field.SetValue(newBo, value);
                else if (targetColumn.Property.CanWrite)
                    targetColumn.Property.SetValue(newBo, value, null);
            }

            newBo.CopyHook(this);
            return newBo;
        }

        public virtual void CopyHook<T>(T sourceObject) where T : BusinessObject
        {
        }

        /// <summary>A copy (new primary key) in a new object of this object's type, as T.</summary>
        public T Copy<T>() where T : BusinessObject
        {
            var type = typeof(T).IsAssignableFrom(GetType()) ? GetType() : typeof(T);
            return Copy((T)Activator.CreateInstance(type, true), true);
        }

        /// <summary>
        /// A twin of this object in a new object of its type: every field (key, state, model, lists
        /// included; the lists are shared, not copied), no event handlers.
        /// </summary>
        public T Clone<T>() where T : BusinessObject
        {
            var type = typeof(T).IsAssignableFrom(GetType()) ? GetType() : typeof(T);
            return Clone((T)Activator.CreateInstance(type, true));
        }

        /// <summary>
        /// Writes this object's fields into target (which is of this object's type or derived from
        /// one of its types); the fields of types target is not of are left out, and so are event
        /// handlers.
        /// </summary>
        public T Clone<T>(T target) where T : BusinessObject
        {
            if (target == null)
                throw new ArgumentNullException("target");

            foreach (var field in new ObjectMetaData(GetType()).FieldInfos)
                if (field.DeclaringType.IsInstanceOfType(target) && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    field.SetValue(target, field.GetValue(this));
            return target;
        }

        #endregion

        #region Save and delete

        /// <summary>
        /// Writes the object through its data model (a new object is added to the model first);
        /// the model's other pending changes are written with it. Returns the model's result.
        /// </summary>
        public virtual int SaveChanges()
        {
            var model = DataModel;
            if (model == null)
                throw new InvalidOperationException(GetType().Name + " has no data model to save to.");

            if (!IsDeleted)
                model.Add(this);
            return model.SaveChanges();
        }

        /// <summary>Marks the object for deletion in its data model; SaveChanges deletes the row.</summary>
        public virtual void Delete()
        {
            var model = DataModel;
            if (model != null)
                model.Delete(this);
            else
                ObjectState = BusinessObjectState.Deleted;
        }

        #endregion

        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        private static string FieldKey(FieldInfo field)
        {
            return field.DeclaringType.Name + "." + field.Name;
        }

        private static FieldInfo[] GetSerializableFields(Type type)
        {
            return new ObjectMetaData(type).FieldInfos
                .Where(f => !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                .ToArray();
        }
    }
}
