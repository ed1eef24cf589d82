/*
 * Defines a persisted business object that links another business object's key with a date, a
 * contact id and an optional project id. Every property setter follows one pattern. When the
 * object is attached and the value actually changes, it raises a cancellable changing event,
 * stores the value, then raises a changed event; otherwise it just stores the value. GetReadState
 * builds a new record from a given business object, and GetLoader returns a loader for stored
 * records.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable, DoNotObfuscateType]
    [TableInfo(typeof(ReadObject))]
    public class ReadObject : BusinessObjectBase
    {
        public const string READOBJECTID_PROPERTYNAME = "ReadObjectId";
        [PropertyName(READOBJECTID_PROPERTYNAME), ColumnInfo(true, false)]
        private Guid _readObjectId;
        [FieldName("_readObjectId"), PromptName(READOBJECTID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid ReadObjectId
        {
            get { return _readObjectId; }
            // The setter is private, so the key is set only by the constructor (directly on the
            // field) or by code inside this class.
            private set
            {
                var oldValue = _readObjectId;
                // Events fire only for attached objects and only on a real change. Setting the
                // same Guid again, or setting any value while not attached, updates the field
                // without notifications.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(READOBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    // A handler that sets Cancel leaves the old value in place, and no changed
                    // event follows.
                    if (e.Cancel)
                        return;
                }

                _readObjectId = value;

                // The changed event runs after the field is updated, so handlers that read the
                // property already see the new value.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(READOBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// Each new instance gets a fresh Guid written straight to the field, so construction
        /// raises no change events. The parent constructor below chains to this one, so it also
        /// gets an id.
        /// </summary>
        public ReadObject()
        {
            _readObjectId = Guid.NewGuid();
        }

        public const string OBJECTID_PROPERTYNAME = "ObjectId";
        [PropertyName(OBJECTID_PROPERTYNAME), ColumnInfo(false, false)]
        private Guid _objectId;
        /// <summary>
        /// Holds the primary key of the business object the record refers to; GetReadState fills it
        /// from PrimaryKeyValue.
        /// </summary>
        [FieldName("_objectId"), PromptName(OBJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ObjectId
        {
            get { return _objectId; }
            set
            {
                var oldValue = _objectId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _objectId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME), ColumnInfo(false, false)]
        private Guid _createdByContactId;
        /// <summary>
        /// GetReadState does not set this, so callers must assign it themselves.
        /// </summary>
        [FieldName("_createdByContactId"), PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                var oldValue = _createdByContactId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _createdByContactId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
        [PropertyName(CREATEDDATE_PROPERTYNAME), ColumnInfo(false, false)]
        private DateTime _createdDate;
        /// <summary>
        /// GetReadState stamps this with DateTime.Now, which is local machine time, not UTC.
        /// </summary>
        [FieldName("_createdDate"), PromptName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime CreatedDate
        {
            get { return _createdDate; }
            set
            {
                var oldValue = _createdDate;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _createdDate = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME), ColumnInfo(false, true)]
        private Guid? _projectId;
        /// <summary>
        /// Nullable; it stays null when GetReadState finds no root parent for the source object.
        /// </summary>
        [FieldName("_projectId"), PromptName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? ProjectId
        {
            get { return _projectId; }
            set
            {
                var oldValue = _projectId;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                        return;
                }

                _projectId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// Deserialization constructor: after the base restores the data, the object is marked
        /// Clean regardless of the state it had when it was serialized.
        /// </summary>
        public ReadObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.ObjectState = PrineNex.Common.Data.BusinessObjects.BusinessObjectState.Clean;
        }

        /// <summary>
        /// Runs the default constructor first, so the record has its new id before the parent is
        /// set.
        /// </summary>
        public ReadObject(PrineNex.Common.Data.BusinessObjects.BusinessObject parent) : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Creates a new GarraToPMModel on every call and asks it for a ReadObject loader; nothing
        /// is cached between calls.
        /// </summary>
        public static PrineNex.Common.Data.BusinessObjects.BusinessObjectDataLoader<ReadObject> GetLoader()
        {
            return new GarraToPMModel().GetLoader<ReadObject>();
        }

        /// <summary>
        /// Builds a new record for the given object; this method does not save it. For an object
        /// with primary key K whose root parent has key P, the result has ObjectId K, ProjectId P
        /// and CreatedDate set to the current local time. If FindRootParent returns null, ProjectId
        /// stays null.
        /// </summary>
        public static ReadObject GetReadState(PrineNex.Common.Data.BusinessObjects.BusinessObject businessObject)
        {
            var readObject = new ReadObject();            
            readObject.ObjectId = businessObject.PrimaryKeyValue;
            readObject.CreatedDate = DateTime.Now;
            var parentProject = businessObject.FindRootParent();
            if (parentProject != null)
            {
                readObject.ProjectId = parentProject.PrimaryKeyValue;
            }
            return readObject;
        }


    }
}
