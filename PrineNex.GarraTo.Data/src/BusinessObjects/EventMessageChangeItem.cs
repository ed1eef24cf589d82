/*
 * Records one property change on a business object as a persistable row. It stores the property
 * name, a local timestamp, the current contact's id, and the owning event message's id. The old
 * and new values are each split across seven typed nullable columns. The constructor that takes a
 * changed-event args object fills everything except the event message id from that object and the
 * current contact. Each property setter runs the same sequence: raise a cancellable changing
 * event, store the value, then raise a changed event, but only while attached and only when the
 * value differs.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Mapped to a table through TableInfo. Each persisted field pairs a public name constant,
    /// which is passed in change events, with a private backing field whose attributes tie it to a
    /// column. ColumnInfo's first argument is true only for the id field. Its second argument is
    /// true only for the fourteen old and new value fields.
    /// </summary>
    [Serializable,
    DoNotObfuscateType,
    TableInfo(typeof(EventMessageChangeItem))]
    public class EventMessageChangeItem : BusinessObjectBase
    {
        /// <summary>
        /// The id is generated by the default constructor; the args and parent constructors chain
        /// to it. The property's setter is private, so code outside this class cannot replace the
        /// id.
        /// </summary>
        public const string EVENTMESSAGECHANGEITEMID_PROPERTYNAME = "EventMessageChangeItemId";
        [PropertyName("EventMessageChangeItemId"), ColumnInfo(true, false)]
        private Guid _eventMessageChangeItemId;

        /// <summary>
        /// Holds the name of the property that changed, copied from the event args' PropertyName by
        /// the args constructor.
        /// </summary>
        public const string FIELDNAME_PROPERTYNAME = "FieldName";
        [PropertyName("FieldName"), ColumnInfo(false, false)]
        private string _fieldName;

        /// <summary>
        /// The args constructor fills this with DateTime.Now, which is local time, not UTC.
        /// </summary>
        public const string FIELDCHANGEDDATE_PROPERTYNAME = "FieldChangedDate";
        [PropertyName("FieldChangedDate"), ColumnInfo(false, false)]
        private DateTime _fieldChangedDate;

        /// <summary>
        /// The args constructor takes this from Contact.CurrentContact at construction time, not
        /// from the event args.
        /// </summary>
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        [PropertyName("CreatedByContactId"), ColumnInfo(false, false)]
        private Guid _createdByContactId;

        /// <summary>
        /// The seven Old columns below are mutually exclusive for rows built from event args. A
        /// value has one runtime type, and int, bool, byte[], Guid, string, double and DateTime are
        /// disjoint, so at most one Old column is non-null.
        /// </summary>
        public const string OLDSTRINGVALUE_PROPERTYNAME = "OldStringValue";
        [PropertyName("OldStringValue"), ColumnInfo(false, true)]
        private string _oldStringValue;

        public const string OLDINTVALUE_PROPERTYNAME = "OldIntValue";
        [PropertyName("OldIntValue"), ColumnInfo(false, true)]
        private int? _oldIntValue;

        public const string OLDBOOLVALUE_PROPERTYNAME = "OldBoolValue";
        [PropertyName("OldBoolValue"), ColumnInfo(false, true)]
        private bool? _oldBoolValue;

        /// <summary>
        /// Despite the name, the type here is double. The args constructor fills it only when the
        /// old value's runtime type is double.
        /// </summary>
        public const string OLDDECIMALVALUE_PROPERTYNAME = "OldDecimalValue";
        [PropertyName("OldDecimalValue"), ColumnInfo(false, true)]
        private double? _oldDecimalValue;

        /// <summary>
        /// The cast in the args constructor stores the same array reference the event args carried;
        /// later changes to that array are visible through this field.
        /// </summary>
        public const string OLDBYTEVALUE_PROPERTYNAME = "OldByteValue";
        [PropertyName("OldByteValue"), ColumnInfo(false, true)]
        private byte[] _oldByteValue;

        public const string OLDDATETIMEVALUE_PROPERTYNAME = "OldDateTimeValue";
        [PropertyName("OldDateTimeValue"), ColumnInfo(false, true)]
        private DateTime? _oldDateTimeValue;

        public const string OLDGUIDVALUE_PROPERTYNAME = "OldGuidValue";
        [PropertyName("OldGuidValue"), ColumnInfo(false, true)]
        private Guid? _oldGuidValue;

        /// <summary>
        /// The seven New columns mirror the Old ones and follow the same rule that at most one is
        /// non-null when built from event args.
        /// </summary>
        public const string NEWSTRINGVALUE_PROPERTYNAME = "NewStringValue";
        [PropertyName("NewStringValue"), ColumnInfo(false, true)]
        private string _newStringValue;

        public const string NEWINTVALUE_PROPERTYNAME = "NewIntValue";
        [PropertyName("NewIntValue"), ColumnInfo(false, true)]
        private int? _newIntValue;

        public const string NEWBOOLVALUE_PROPERTYNAME = "NewBoolValue";
        [PropertyName("NewBoolValue"), ColumnInfo(false, true)]
        private bool? _newBoolValue;

        public const string NEWDECIMALVALUE_PROPERTYNAME = "NewDecimalValue";
        [PropertyName("NewDecimalValue"), ColumnInfo(false, true)]
        private double? _newDecimalValue;

        public const string NEWBYTEVALUE_PROPERTYNAME = "NewByteValue";
        [PropertyName("NewByteValue"), ColumnInfo(false, true)]
        private byte[] _newByteValue;

        public const string NEWDATETIMEVALUE_PROPERTYNAME = "NewDateTimeValue";
        [PropertyName("NewDateTimeValue"), ColumnInfo(false, true)]
        private DateTime? _newDateTimeValue;

        public const string NEWGUIDVALUE_PROPERTYNAME = "NewGuidValue";
        [PropertyName("NewGuidValue"), ColumnInfo(false, true)]
        private Guid? _newGuidValue;

        /// <summary>
        /// No constructor shown assigns this. A caller must set it to link the row to its event
        /// message.
        /// </summary>
        public const string EVENTMESSAGEID_PROPERTYNAME = "EventMessageId";
        [PropertyName("EventMessageId"), ColumnInfo(false, false)]
        private Guid _eventMessageId;

        /// <summary>
        /// Builds a change row from a property-changed event. Chaining to this() assigns the new id
        /// before any property is set. The assignments go through the public setters, so whether
        /// they raise change events depends on IsAttached at that moment.
        /// </summary>
        public EventMessageChangeItem(BusinessObjectPropertyValueChangedEventArgs args)
            : this()
        {
            FieldName = args.PropertyName;
            FieldChangedDate = DateTime.Now;
            // Reads the current contact's id through CurrentContact. If CurrentContact is null,
            // this line throws a NullReferenceException and no row is built.
            CreatedByContactId = Contact.CurrentContact.ContactId;

            // Each line tests the boxed old value against one type and stores it only on a match.
            // For example, an OldValue of boxed int 5 gives OldIntValue 5 and null in the other
            // six. A null OldValue leaves all seven null, and so does a long, a decimal or a boxed
            // enum. A boxed enum does not satisfy "is int".
            OldIntValue = (args.OldValue is int) ? (int?)args.OldValue : null;
            OldBoolValue = (args.OldValue is bool) ? (bool?)args.OldValue : null;
            OldByteValue = (args.OldValue is byte[]) ? (byte[])args.OldValue : null;
            OldGuidValue = (args.OldValue is Guid) ? (Guid?)args.OldValue : null;
            OldStringValue = (args.OldValue is string) ? (string)args.OldValue : null;
            OldDecimalValue = (args.OldValue is double) ? (double?)args.OldValue : null;
            OldDateTimeValue = (args.OldValue is DateTime) ? (DateTime?)args.OldValue : null;

            // Same selection for the new value. For example, a change from "abc" to null gives
            // OldStringValue "abc" and all seven New columns null. A change from 3 to 4 gives
            // OldIntValue 3 and NewIntValue 4.
            NewIntValue = (args.NewValue is int) ? (int?)args.NewValue : null;
            NewBoolValue = (args.NewValue is bool) ? (bool?)args.NewValue : null;
            NewByteValue = (args.NewValue is byte[]) ? (byte[])args.NewValue : null;
            NewGuidValue = (args.NewValue is Guid) ? (Guid?)args.NewValue : null;
            NewStringValue = (args.NewValue is string) ? (string)args.NewValue : null;
            NewDecimalValue = (args.NewValue is double) ? (double?)args.NewValue : null;
            NewDateTimeValue = (args.NewValue is DateTime) ? (DateTime?)args.NewValue : null;
        }

        /// <summary>
        /// Writes the fresh Guid straight to the field rather than through the private setter, so
        /// no changing or changed event is raised for the id.
        /// </summary>
        public EventMessageChangeItem()
        {
            _eventMessageChangeItemId = Guid.NewGuid();
        }

        /// <summary>
        /// Gets a new id through this(), then hands the parent to the base class.
        /// </summary>
        public EventMessageChangeItem(BusinessObject parent)
            : this()
        {
            base.SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Deserialization constructor. It does not chain to this(), so no new Guid is generated
        /// here. After the base constructor restores the object, ObjectState is set to Detached.
        /// </summary>
        public EventMessageChangeItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ObjectState = BusinessObjectState.Detached;
        }

        /// <summary>
        /// Creates a new GarraToPMModel on every call and returns that model's loader for this
        /// type.
        /// </summary>
        public static BusinessObjectDataLoader<EventMessageChangeItem> GetLoader()
        {
            return new GarraToPMModel().GetLoader<EventMessageChangeItem>();
        }

        /// <summary>
        /// Primary id property. Its setter is private and follows the same event sequence as the
        /// other properties.
        /// </summary>
        [FieldName("_eventMessageChangeItemId"),
        PromptName("EventMessageChangeItemId", null, false, false),
        ColumnInfo(true, false)]
        public virtual Guid EventMessageChangeItemId
        {
            get { return _eventMessageChangeItemId; }
            private set
            {
                Guid oldValue = _eventMessageChangeItemId;
                // Events are raised only when the object is attached and the value actually
                // differs. If the object is detached or the value is unchanged, the field is
                // written silently or left as it is.
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(EVENTMESSAGECHANGEITEMID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    // A handler that sets Cancel aborts the assignment: the field keeps its old
                    // value and no changed event follows.
                    if (changingArgs.Cancel)
                        return;
                }
                _eventMessageChangeItemId = value;
                // The changed event fires after the store and carries both the previous and the
                // new value.
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(EVENTMESSAGECHANGEITEMID_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// Name of the changed property. The setter raises events under FIELDNAME_PROPERTYNAME.
        /// </summary>
        [FieldName("_fieldName"),
        PromptName("FieldName", null, false, false),
        ColumnInfo(false, false)]
        public virtual string FieldName
        {
            get { return _fieldName; }
            set
            {
                string oldValue = _fieldName;
                // For strings, != compares text, so assigning an equal string held in a different
                // instance raises no events.
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(FIELDNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _fieldName = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(FIELDNAME_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// Timestamp of the change. The setter follows the same attached-and-different event rule.
        /// </summary>
        [FieldName("_fieldChangedDate"),
        PromptName("FieldChangedDate", null, false, false),
        ColumnInfo(false, false)]
        public virtual DateTime FieldChangedDate
        {
            get { return _fieldChangedDate; }
            set
            {
                DateTime oldValue = _fieldChangedDate;
                // DateTime equality compares ticks only, so two values with the same ticks but
                // different Kind count as unchanged.
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(FIELDCHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _fieldChangedDate = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(FIELDCHANGEDDATE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// Contact id of whoever made the change. The setter follows the same event rule.
        /// </summary>
        [FieldName("_createdByContactId"),
        PromptName("CreatedByContactId", null, false, false),
        ColumnInfo(false, false)]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                Guid oldValue = _createdByContactId;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _createdByContactId = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// Old value when it was a string. It is null when the old value had another type or was
        /// null.
        /// </summary>
        [FieldName("_oldStringValue"),
        PromptName("OldStringValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual string OldStringValue
        {
            get { return _oldStringValue; }
            set
            {
                string oldValue = _oldStringValue;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(OLDSTRINGVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _oldStringValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(OLDSTRINGVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// Old value when it was an int.
        /// </summary>
        [FieldName("_oldIntValue"),
        PromptName("OldIntValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual int? OldIntValue
        {
            get { return _oldIntValue; }
            set
            {
                int? oldValue = _oldIntValue;
                // Lifted nullable comparison: null to null counts as equal, while null to 0 counts
                // as a change and raises events.
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(OLDINTVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _oldIntValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(OLDINTVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// Old value when it was a bool. Null and false are distinct here, so moving between them
        /// raises events.
        /// </summary>
        [FieldName("_oldBoolValue"),
        PromptName("OldBoolValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual bool? OldBoolValue
        {
            get { return _oldBoolValue; }
            set
            {
                bool? oldValue = _oldBoolValue;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(OLDBOOLVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _oldBoolValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(OLDBOOLVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// Old value when it was a double.
        /// </summary>
        [FieldName("_oldDecimalValue"),
        PromptName("OldDecimalValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual double? OldDecimalValue
        {
            get { return _oldDecimalValue; }
            set
            {
                double? oldValue = _oldDecimalValue;
                // NaN != NaN is true, so assigning NaN over a stored NaN still raises both events
                // while attached.
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(OLDDECIMALVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _oldDecimalValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(OLDDECIMALVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// Old value when it was a byte array.
        /// </summary>
        [FieldName("_oldByteValue"),
        PromptName("OldByteValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual byte[] OldByteValue
        {
            get { return _oldByteValue; }
            set
            {
                byte[] oldValue = _oldByteValue;
                // Arrays compare by reference, so a new array with the same bytes counts as a
                // change, while changing the stored array in place is never noticed.
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(OLDBYTEVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _oldByteValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(OLDBYTEVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// Old value when it was a DateTime. The same ticks-only equality as FieldChangedDate
        /// applies.
        /// </summary>
        [FieldName("_oldDateTimeValue"),
        PromptName("OldDateTimeValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual DateTime? OldDateTimeValue
        {
            get { return _oldDateTimeValue; }
            set
            {
                DateTime? oldValue = _oldDateTimeValue;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(OLDDATETIMEVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _oldDateTimeValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(OLDDATETIMEVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// Old value when it was a Guid.
        /// </summary>
        [FieldName("_oldGuidValue"),
        PromptName("OldGuidValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual Guid? OldGuidValue
        {
            get { return _oldGuidValue; }
            set
            {
                Guid? oldValue = _oldGuidValue;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(OLDGUIDVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _oldGuidValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(OLDGUIDVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// New value when it was a string. For strings, != compares text.
        /// </summary>
        [FieldName("_newStringValue"),
        PromptName("NewStringValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual string NewStringValue
        {
            get { return _newStringValue; }
            set
            {
                string oldValue = _newStringValue;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NEWSTRINGVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _newStringValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NEWSTRINGVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// New value when it was an int. Null and 0 are treated as different.
        /// </summary>
        [FieldName("_newIntValue"),
        PromptName("NewIntValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual int? NewIntValue
        {
            get { return _newIntValue; }
            set
            {
                int? oldValue = _newIntValue;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NEWINTVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _newIntValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NEWINTVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// New value when it was a bool.
        /// </summary>
        [FieldName("_newBoolValue"),
        PromptName("NewBoolValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual bool? NewBoolValue
        {
            get { return _newBoolValue; }
            set
            {
                bool? oldValue = _newBoolValue;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NEWBOOLVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _newBoolValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NEWBOOLVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// New value when it was a double. The type is double, and assigning NaN over NaN raises
        /// events.
        /// </summary>
        [FieldName("_newDecimalValue"),
        PromptName("NewDecimalValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual double? NewDecimalValue
        {
            get { return _newDecimalValue; }
            set
            {
                double? oldValue = _newDecimalValue;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NEWDECIMALVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _newDecimalValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NEWDECIMALVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// New value when it was a byte array. Comparison is by reference, as for OldByteValue.
        /// </summary>
        [FieldName("_newByteValue"),
        PromptName("NewByteValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual byte[] NewByteValue
        {
            get { return _newByteValue; }
            set
            {
                byte[] oldValue = _newByteValue;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NEWBYTEVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _newByteValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NEWBYTEVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// New value when it was a DateTime. Equality ignores Kind.
        /// </summary>
        [FieldName("_newDateTimeValue"),
        PromptName("NewDateTimeValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual DateTime? NewDateTimeValue
        {
            get { return _newDateTimeValue; }
            set
            {
                DateTime? oldValue = _newDateTimeValue;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NEWDATETIMEVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _newDateTimeValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NEWDATETIMEVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// New value when it was a Guid.
        /// </summary>
        [FieldName("_newGuidValue"),
        PromptName("NewGuidValue", null, false, false),
        ColumnInfo(false, true)]
        public virtual Guid? NewGuidValue
        {
            get { return _newGuidValue; }
            set
            {
                Guid? oldValue = _newGuidValue;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NEWGUIDVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }
                _newGuidValue = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NEWGUIDVALUE_PROPERTYNAME, oldValue, value));
            }
        }

        /// <summary>
        /// Id of the event message this change belongs to. The caller sets it after construction,
        /// and the setter raises events only while attached.
        /// </summary>
        [FieldName("_eventMessageId"),
        PromptName("EventMessageId", null, false, false),
        ColumnInfo(false, false)]
        public virtual Guid EventMessageId
        {
            get { return _eventMessageId; }
            set
            {
                Guid oldValue = _eventMessageId;
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(EVENTMESSAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    // Cancelling here keeps the row linked to its previous event message id.
                    if (changingArgs.Cancel)
                        return;
                }
                _eventMessageId = value;
                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(EVENTMESSAGEID_PROPERTYNAME, oldValue, value));
            }
        }
    }
}
