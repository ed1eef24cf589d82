/*
 * Persists a record linking a contact id to an object id, with an optional project id and an
 * optional appointment identifier string. It is a business object whose loader comes from
 * GarraToPMModel. Each field carries PropertyName and ColumnInfo attributes named by the public
 * *_PROPERTYNAME constants, and each public property repeats that ColumnInfo metadata and names
 * its backing field through FieldName. New instances get a fresh primary key, and deserialized
 * ones are marked Restored. Every public setter compares, raises a cancellable changing event,
 * assigns, then raises a changed event, but only while the object is attached.
 */
using System;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>Represents the NotificationObjectRelation Business Object.</summary>
    [System.Serializable()]
    [DoNotObfuscateType]
    [TableInfo(typeof(NotificationObjectRelation))]
    public class NotificationObjectRelation : BusinessObjectBase
    {
        #region Private Variables (with Attributes)

        /// <summary>
        /// This constant names both the key field's PropertyName attribute and the property in the
        /// event arguments of the private key setter.
        /// </summary>
        public const string NOTIFICATIONOBJECTRELATIONID_PROPERTYNAME = "NotificationObjectRelationId";
        [PropertyName(NOTIFICATIONOBJECTRELATIONID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: true)]
        private Guid _notificationObjectRelationId;

        /// <summary>
        /// ProjectId is the only nullable Guid here and is marked isExtended, whereas ContactId and
        /// ObjectId are non-nullable and default to Guid.Empty until set.
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(isExtended: true)]
        private Guid? _projectId;

        public const string CONTACTID_PROPERTYNAME = "ContactId";
        [PropertyName(CONTACTID_PROPERTYNAME)]
        [ColumnInfo()]
        private Guid _contactId;

        public const string OBJECTID_PROPERTYNAME = "ObjectId";
        [PropertyName(OBJECTID_PROPERTYNAME)]
        [ColumnInfo()]
        private Guid _objectId;

        /// <summary>
        /// The field attribute has no maxLength, but the public GlobalAppointmentId property
        /// declares maxLength 255.
        /// </summary>
        public const string GLOBALAPPOINTMENTID_PROPERTYNAME = "GlobalAppointmentId";
        [PropertyName(GLOBALAPPOINTMENTID_PROPERTYNAME)]
        [ColumnInfo(isExtended: true)]
        private string _globalAppointmentId;

        #endregion

        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="NotificationObjectRelation" /> class.</summary>
        public NotificationObjectRelation()
        {
            // The key is assigned to the field directly, so construction raises no property events
            // even if a parent is attached later.
            _notificationObjectRelationId = Guid.NewGuid();
        }

        /// <summary>Initializes a new instance of the <see cref="NotificationObjectRelation" /> class.</summary>
        /// <param name="parent">Parent BusinessObject of the new instance.</param>
        public NotificationObjectRelation(BusinessObject parent)
            : this()
        {
            base.SetParentBusinessObject(parent);
        }

        /// <summary>Initializes a new instance of the <see cref="NotificationObjectRelation" /> class.</summary>
        /// <param name="info">SerializationInfo</param>
        /// <param name="context">StreamingContext</param>
        public NotificationObjectRelation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            // Only the object state is set here. The field values come from the base serialization
            // constructor.
            ObjectState = BusinessObjectState.Restored;
        }
        #endregion

        #region Standard Methods
        /// <summary>Returns a BusinessObjectDataLoader for NotificationObjectRelation instances.</summary>
        /// <returns>New BusinessObjectDataLoader for NotificationObjectRelation instances.</returns>
        public static BusinessObjectDataLoader<NotificationObjectRelation> GetLoader()
        {
            // Each call creates its own GarraToPMModel and returns that model's loader for this
            // type.
            return new GarraToPMModel().GetLoader<NotificationObjectRelation>();
        }
        #endregion

        #region Public Properties
        /// <summary>(Key) Gets or sets NotificationObjectRelationId.</summary>
        [FieldName("_notificationObjectRelationId")]
        [PromptName("NotificationObjectRelationId")]
        [ColumnInfo(isPrimaryKey: true)]
        public virtual Guid NotificationObjectRelationId
        {
            get
            {
                return _notificationObjectRelationId;
            }
            // The key setter runs its equality test only together with IsAttached. A detached
            // instance always takes the assignment, and an attached one with an equal value raises
            // no events.
            private set
            {
                Guid oldValue = _notificationObjectRelationId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(NOTIFICATIONOBJECTRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel)
                        return;
                }
                _notificationObjectRelationId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(NOTIFICATIONOBJECTRELATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }

        /// <summary>Gets or sets ProjectId.</summary>
        [FieldName("_projectId")]
        [PromptName("ProjectId")]
        [ColumnInfo(isExtended: true)]
        public virtual Guid? ProjectId
        {
            get
            {
                return _projectId;
            }
            set
            {
                Guid? oldValue = _projectId;
                // Two nulls compare equal, so clearing an already empty ProjectId does nothing.
                // Going from null to a Guid, or back, raises events when attached.
                if (value != oldValue)
                {
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangingEventArgs changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(changingEventArgs);
                        if (changingEventArgs.Cancel)
                            return;
                    }
                    _projectId = value;
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangedEventArgs changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(changedEventArgs);
                    }

                }
            }
        }

        /// <summary>Gets or sets ContactId.</summary>
        [FieldName("_contactId")]
        [PromptName("ContactId")]
        [ColumnInfo()]
        public virtual Guid ContactId
        {
            get
            {
                return _contactId;
            }
            set
            {
                Guid oldValue = _contactId;
                // Because ContactId is a plain Guid, a fresh instance starts at Guid.Empty.
                // Assigning Guid.Empty first is then a no-op that raises no events.
                if (value != oldValue)
                {
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangingEventArgs changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(changingEventArgs);
                        if (changingEventArgs.Cancel)
                            return;
                    }
                    _contactId = value;
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangedEventArgs changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(changedEventArgs);
                    }

                }
            }
        }

        /// <summary>Gets or sets ObjectId.</summary>
        [FieldName("_objectId")]
        [PromptName("ObjectId")]
        [ColumnInfo()]
        public virtual Guid ObjectId
        {
            get
            {
                return _objectId;
            }
            set
            {
                Guid oldValue = _objectId;
                // This follows the same pattern as ContactId: a cancelled changing event leaves
                // _objectId unchanged and suppresses the changed event.
                if (value != oldValue)
                {
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangingEventArgs changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(changingEventArgs);
                        if (changingEventArgs.Cancel)
                            return;
                    }
                    _objectId = value;
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangedEventArgs changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(changedEventArgs);
                    }

                }
            }
        }

        /// <summary>Gets or sets GlobalAppointmentId.</summary>
        [FieldName("_globalAppointmentId")]
        [PromptName("GlobalAppointmentId")]
        [ColumnInfo(maxLength: 255, isExtended: true)]
        public virtual string GlobalAppointmentId
        {
            get
            {
                return _globalAppointmentId;
            }
            set
            {
                string oldValue = _globalAppointmentId;
                // The comparison is ordinal and case-sensitive. The 255 limit in ColumnInfo is
                // metadata only, because this setter does not check the length.
                if (value != oldValue)
                {
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangingEventArgs changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(GLOBALAPPOINTMENTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(changingEventArgs);
                        if (changingEventArgs.Cancel)
                            return;
                    }
                    _globalAppointmentId = value;
                    if (IsAttached)
                    {
                        BusinessObjectPropertyValueChangedEventArgs changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(GLOBALAPPOINTMENTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(changedEventArgs);
                    }

                }
            }
        }
        #endregion
    }
}
