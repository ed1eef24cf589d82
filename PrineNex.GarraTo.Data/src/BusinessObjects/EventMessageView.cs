/*
 * Holds one row of a database view that joins each event message with two Contact rows, one for
 * the sender and one for the recipient, and, where the message's ObjectId matches a Document, that
 * document's ThumbnailId. The ViewMetaData attribute carries the view's SQL with identifiers
 * wrapped in dollar markers, and each private field is paired with its public property through
 * FieldName and PropertyName attributes that name the other side. Instances come from the loader
 * returned by GetLoader, are built fresh with a new EventMessageId, or are rebuilt from
 * serialization info. Every setter follows one protocol: while the object is attached and the
 * value really changes, it raises a cancellable changing event before the write and a changed
 * event after it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using System.Xml.Serialization;

using System.Runtime.Serialization;

using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data;


namespace PrineNex.GarraTo.Data.BusinessObjects {
    /*
    CREATE VIEW EventMessageView AS 
                SELECT 
                    EventMessage.EventMessageId,
					EventMessage.FromContactId,
					ContactFrom.ImageId AS FromContactImageId, 
                    ContactFrom.DisplayName as FromContactDisplayName,
					EventMessage.ToContactId,
					ContactTo.ImageId AS ToContactImageId, 
                    ContactTo.DisplayName as ToContactDisplayName,
					EventMessage.Message, 
                    EventMessage.CreatedDateTime, 
                    EventMessage.ReadDateTime,
					EventMessage.NotifiedDateTime,
					EventMessage.OwnedByContactId,
					EventMessage.EventType,
					EventMessage.ProjectId,
					EventMessage.ProjectName,
					EventMessage.ObjectId,
					EventMessage.ObjectName,
                    Document.ThumbnailId
                  FROM
                    EventMessage
                    INNER JOIN Contact ContactFrom ON ContactFrom.ContactId = EventMessage.FromContactId
                    INNER JOIN Contact ContactTo ON ContactTo.ContactId = EventMessage.ToContactId
                    LEFT JOIN Document ON EventMessage.ObjectId = Document.DocumentId
    */

    /// <summary>
    /// Business object EventMessageView
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(EventMessageView), false, true)]
    [ViewMetaData("VIEW $EventMessageView$ AS SELECT \r\n                    $EventMessage$.$EventMessageId$,\r\n\t\t\t\t\t$EventMessage$.$FromContactId$,\r\n\t\t\t\t\t$ContactFrom$.$ImageId$ AS $FromContactImageId$, \r\n                    $ContactFrom$.$DisplayName$ as $FromContactDisplayName$,\r\n\t\t\t\t\t$EventMessage$.$ToContactId$,\r\n\t\t\t\t\t$ContactTo$.$ImageId$ AS $ToContactImageId$, \r\n                    $ContactTo$.$DisplayName$ as $ToContactDisplayName$,\r\n\t\t\t\t\t$EventMessage$.$Message$, $EventMessage$.$CreatedDateTime$, \r\n                    $EventMessage$.$ReadDateTime$,\r\n\t\t\t\t\t$EventMessage$.$NotifiedDateTime$,\r\n\t\t\t\t\t$EventMessage$.$OwnedByContactId$,\r\n\t\t\t\t\t$EventMessage$.$EventType$,\r\n\t\t\t\t\t$EventMessage$.$ProjectId$,\r\n\t\t\t\t\t$EventMessage$.$ProjectName$,\r\n\t\t\t\t\t$EventMessage$.$ObjectId$,\r\n\t\t\t\t\t$EventMessage$.$ObjectName$,\r\n                    $Document$.$ThumbnailId$\r\n                  FROM\r\n                    $EventMessage$\r\n                    INNER JOIN $Contact$ $ContactFrom$ ON $ContactFrom$.$ContactId$ = $EventMessage$.$FromContactId$\r\n                    INNER JOIN $Contact$ $ContactTo$ ON $ContactTo$.$ContactId$ = $EventMessage$.$ToContactId$\r\n                    LEFT JOIN $Document$ ON $EventMessage$.$ObjectId$ = $Document$.$DocumentId$")]
    public class EventMessageView : BusinessObjectBase {
	    #region Construction
            /// <summary>
            /// Creates a <see cref="EventMessageView"/> instance
            /// </summary>
            public EventMessageView() {

                // This is the only constructor that generates an identifier. It writes the backing
                // field directly rather than going through the private setter, so the IsAttached
                // check and both events are skipped. The constructor taking a parent chains here
                // first, so a child object also starts with a fresh Guid.
                _eventMessageId = System.Guid.NewGuid();
            
            }
            
		    /// <summary>
		    /// Creates a <see cref="EventMessageView"/> instance
		    /// </summary>
		    /// <param name="parent"></param>
		    public EventMessageView(BusinessObject parent) : this() {
			    // Runs after this() has assigned the new EventMessageId, so the id already exists
			    // when SetParentBusinessObject receives this instance.
			    SetParentBusinessObject(parent);
		    }

		    /// <summary>
		    /// Creates a <see cref="EventMessageView"/> instance with copied values from current one
		    /// </summary>
		    /// <param name="info">serialization info</param>
		    /// <param name="context">serialization context</param>
		    public EventMessageView(SerializationInfo info, StreamingContext context) : base(info, context) {
			    // This constructor chains to base(info, context) instead of this(), so no new Guid
			    // is generated here, and any field values come from the base constructor's
			    // handling of info. Setting ObjectState afterwards marks the rebuilt object
			    // Unchanged, whatever state the base constructor left it in.
			    ObjectState = BusinessObjectState.Unchanged;
            }
	    #endregion

	    #region Loading
		    /// <summary>
		    /// Gets a <see cref="EventMessageView"/> data loader
		    /// </summary>
		    /// <returns>The <see cref="EventMessageView"/> data loader</returns>
		    public static BusinessObjectDataLoader<EventMessageView> GetLoader() {
			    // Each call creates a new GarraToPMModel and asks it for a loader. Callers get a
			    // separate loader every time rather than a shared one.
			    return new GarraToPMModel().GetLoader<EventMessageView>();
		    }
	    #endregion

	    #region Properties
		    /// <summary>
		    /// Constant for <see cref="EventMessageId"/> property name
		    /// </summary>
		    public const string EVENTMESSAGEID_PROPERTYNAME = "EventMessageId";

		    /// <summary>
		    /// Gets or sets EventMessageId value
		    /// </summary>
		    [PropertyName(EVENTMESSAGEID_PROPERTYNAME)]
            [ColumnInfo(true, false)]
		    private System.Guid _eventMessageId;
		    // EventMessageId is the only property here whose ColumnInfo has true as its first
		    // argument. Its setter is private, so code outside this class can read the id but
		    // cannot assign it.
		    [FieldName("_eventMessageId"), PromptName(EVENTMESSAGEID_PROPERTYNAME)]
            [ColumnInfo(true, false)]
            public virtual System.Guid EventMessageId {
                // Returns the stored field as is; on an instance made by the default constructor,
                // that is the Guid generated there.
                get { return _eventMessageId; }
                private set {
				    // The previous value is captured first so both event argument objects report
				    // the same old value, and so the second comparison still sees the value from
				    // before the write after the field has been overwritten.
				    System.Guid oldValue = _eventMessageId;
				    // Events are raised only while IsAttached is true and the value differs. For a
				    // detached object, or when the same Guid is assigned again, the field is
				    // written without any notification. Guid equality compares all sixteen bytes,
				    // so two separately parsed copies of the same id count as equal.
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(EVENTMESSAGEID_PROPERTYNAME, oldValue, value);
                        // Handlers of the changing event see the proposed value before it is
                        // stored and can veto it by setting Cancel on this shared args object.
                        OnPropertyValueChanging(args);
                        // A cancelled change returns before the write, so the field keeps oldValue
                        // and no changed event follows. The caller gets no signal that the
                        // assignment was dropped.
                        if(args.Cancel) return;
				    }
				    // When not cancelled, the write always happens, even if the value is unchanged
				    // or the object is detached.
				    _eventMessageId = value;
				    // The condition is evaluated again rather than reused, so IsAttached is read a
				    // second time, after the changing handlers have run.
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(EVENTMESSAGEID_PROPERTYNAME, oldValue, value);
                        // The changed event fires after the field is updated, so a handler that
                        // reads EventMessageId gets the new value.
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="FromContactId"/> property name
		    /// </summary>
		    public const string FROMCONTACTID_PROPERTYNAME = "FromContactId";

		    /// <summary>
		    /// Gets or sets FromContactId value
		    /// </summary>
		    [PropertyName(FROMCONTACTID_PROPERTYNAME)]
            [ColumnInfo(false, false)]
		    private System.Guid _fromContactId;
		    // Sender contact id. Because the view uses an inner join on the sender's Contact row,
		    // every row the view yields has a FromContactId that matched a Contact at query time.
		    // Unlike EventMessageId, this setter is public, so any caller can change the value
		    // through the same cancellable notification.
		    [FieldName("_fromContactId"), PromptName(FROMCONTACTID_PROPERTYNAME)]
            [ColumnInfo(false, false)]
            public virtual System.Guid FromContactId {
                get { return _fromContactId; }
                set {
				    System.Guid oldValue = _fromContactId;
				    // Guid is a value type here, so a fresh instance holds the type's default
				    // until a value is set. Assigning that same default to an attached fresh
				    // instance raises no events, because it equals the current value.
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(FROMCONTACTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _fromContactId = value;
				    // The changed event carries both the value from before the write and the new
				    // value, so a handler can react to the difference without having kept its own
				    // copy.
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(FROMCONTACTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="FromContactImageId"/> property name
		    /// </summary>
		    public const string FROMCONTACTIMAGEID_PROPERTYNAME = "FromContactImageId";

		    /// <summary>
		    /// Gets or sets FromContactImageId value
		    /// </summary>
		    [PropertyName(FROMCONTACTIMAGEID_PROPERTYNAME)]
            [ColumnInfo(false, true)]
		    private System.Nullable<System.Guid> _fromContactImageId;
		    // Taken from the sender contact's ImageId. It is Nullable, so it can hold no value
		    // when that column is null in the database.
		    [FieldName("_fromContactImageId"), PromptName(FROMCONTACTIMAGEID_PROPERTYNAME)]
            [ColumnInfo(false, true)]
            public virtual System.Nullable<System.Guid> FromContactImageId {
                get { return _fromContactImageId; }
                set {
				    System.Nullable<System.Guid> oldValue = _fromContactImageId;
				    // For Nullable<Guid>, != treats two nulls as equal and a null against any Guid
				    // as different. Clearing an already empty image id raises nothing, while going
				    // from a value to null raises both events with null as the new value.
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(FROMCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _fromContactImageId = value;
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(FROMCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="FromContactDisplayName"/> property name
		    /// </summary>
		    public const string FROMCONTACTDISPLAYNAME_PROPERTYNAME = "FromContactDisplayName";

		    /// <summary>
		    /// Gets or sets FromContactDisplayName value
		    /// </summary>
		    [PropertyName(FROMCONTACTDISPLAYNAME_PROPERTYNAME)]
            [ColumnInfo(false, true)]
		    private System.String _fromContactDisplayName;
		    // Only the property's ColumnInfo carries the extra 255 argument; the field's
		    // ColumnInfo has two arguments. The setter never checks length, so a longer string is
		    // stored in the object exactly as given.
		    [FieldName("_fromContactDisplayName"), PromptName(FROMCONTACTDISPLAYNAME_PROPERTYNAME)]
            [ColumnInfo(false, true, 255)]
            public virtual System.String FromContactDisplayName {
                get { return _fromContactDisplayName; }
                set {
				    System.String oldValue = _fromContactDisplayName;
				    // String != compares contents, not references, so assigning an equal string
				    // built elsewhere raises no events. Null and an empty string are unequal, so
				    // switching between them raises both events.
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(FROMCONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _fromContactDisplayName = value;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(FROMCONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="ToContactId"/> property name
		    /// </summary>
		    public const string TOCONTACTID_PROPERTYNAME = "ToContactId";

		    /// <summary>
		    /// Gets or sets ToContactId value
		    /// </summary>
		    [PropertyName(TOCONTACTID_PROPERTYNAME)]
            [ColumnInfo(false, false)]
		    private System.Guid _toContactId;
		    // Recipient contact id, filled from the view's second inner join on Contact. That join
		    // is aliased separately from the sender's, so the same table supplies both the
		    // sender's and the recipient's columns in one row.
		    [FieldName("_toContactId"), PromptName(TOCONTACTID_PROPERTYNAME)]
            [ColumnInfo(false, false)]
            public virtual System.Guid ToContactId {
                get { return _toContactId; }
                set {
				    System.Guid oldValue = _toContactId;
				    // Nothing here compares this value with FromContactId. A message whose sender
				    // and recipient are the same contact is accepted, and the view then joins the
				    // same Contact row twice.
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(TOCONTACTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _toContactId = value;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(TOCONTACTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="ToContactImageId"/> property name
		    /// </summary>
		    public const string TOCONTACTIMAGEID_PROPERTYNAME = "ToContactImageId";

		    /// <summary>
		    /// Gets or sets ToContactImageId value
		    /// </summary>
		    [PropertyName(TOCONTACTIMAGEID_PROPERTYNAME)]
            [ColumnInfo(false, true)]
		    private System.Nullable<System.Guid> _toContactImageId;
		    // The recipient's image id, from the second Contact join. It follows the same nullable
		    // comparison rules as FromContactImageId but refers to the recipient.
		    [FieldName("_toContactImageId"), PromptName(TOCONTACTIMAGEID_PROPERTYNAME)]
            [ColumnInfo(false, true)]
            public virtual System.Nullable<System.Guid> ToContactImageId {
                get { return _toContactImageId; }
                set {
				    System.Nullable<System.Guid> oldValue = _toContactImageId;
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(TOCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _toContactImageId = value;
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(TOCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="ToContactDisplayName"/> property name
		    /// </summary>
		    public const string TOCONTACTDISPLAYNAME_PROPERTYNAME = "ToContactDisplayName";

		    /// <summary>
		    /// Gets or sets ToContactDisplayName value
		    /// </summary>
		    [PropertyName(TOCONTACTDISPLAYNAME_PROPERTYNAME)]
            [ColumnInfo(false, true)]
		    private System.String _toContactDisplayName;
		    // Recipient display name; as with the sender's, 255 appears only on the property's
		    // ColumnInfo.
		    [FieldName("_toContactDisplayName"), PromptName(TOCONTACTDISPLAYNAME_PROPERTYNAME)]
            [ColumnInfo(false, true, 255)]
            public virtual System.String ToContactDisplayName {
                get { return _toContactDisplayName; }
                set {
				    System.String oldValue = _toContactDisplayName;
				    // Example: if the current value is "old" and a changing handler sets Cancel
				    // when "new" is assigned, the setter returns at the Cancel check.
				    // ToContactDisplayName stays "old", and no changed event is raised.
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(TOCONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _toContactDisplayName = value;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(TOCONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="Message"/> property name
		    /// </summary>
		    public const string MESSAGE_PROPERTYNAME = "Message";

		    /// <summary>
		    /// Gets or sets Message value
		    /// </summary>
		    [PropertyName(MESSAGE_PROPERTYNAME)]
            [ColumnInfo(false, false)]
		    private System.String _message;
		    // Message is the one string property whose ColumnInfo has false as its second
		    // argument. Even so, the setter accepts null like the others; nothing in this class
		    // rejects it.
		    [FieldName("_message"), PromptName(MESSAGE_PROPERTYNAME)]
            [ColumnInfo(false, false)]
            public virtual System.String Message {
                get { return _message; }
                set {
				    System.String oldValue = _message;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(MESSAGE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _message = value;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(MESSAGE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="CreatedDateTime"/> property name
		    /// </summary>
		    public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";

		    /// <summary>
		    /// Gets or sets CreatedDateTime value
		    /// </summary>
		    [PropertyName(CREATEDDATETIME_PROPERTYNAME)]
            [ColumnInfo(false, false)]
		    private System.DateTime _createdDateTime;
		    // A non-nullable DateTime, so an instance that has not been loaded or set holds
		    // DateTime.MinValue.
		    [FieldName("_createdDateTime"), PromptName(CREATEDDATETIME_PROPERTYNAME)]
            [ColumnInfo(false, false)]
            public virtual System.DateTime CreatedDateTime {
                get { return _createdDateTime; }
                set {
				    System.DateTime oldValue = _createdDateTime;
				    // DateTime != compares ticks only and ignores Kind. Replacing a local time
				    // with a UTC value that has the same ticks raises no events, yet the
				    // unconditional write below still stores the new Kind silently.
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _createdDateTime = value;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="ReadDateTime"/> property name
		    /// </summary>
		    public const string READDATETIME_PROPERTYNAME = "ReadDateTime";

		    /// <summary>
		    /// Gets or sets ReadDateTime value
		    /// </summary>
		    [PropertyName(READDATETIME_PROPERTYNAME)]
            [ColumnInfo(false, true)]
		    private System.Nullable<System.DateTime> _readDateTime;
		    // Nullable, so this can be null both in a fresh instance and when the view's column is
		    // null.
		    [FieldName("_readDateTime"), PromptName(READDATETIME_PROPERTYNAME)]
            [ColumnInfo(false, true)]
            public virtual System.Nullable<System.DateTime> ReadDateTime {
                get { return _readDateTime; }
                set {
				    System.Nullable<System.DateTime> oldValue = _readDateTime;
				    // Setting a time where the value is null counts as a change and raises both
				    // events, and so does setting null over an existing time.
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(READDATETIME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _readDateTime = value;
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(READDATETIME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="NotifiedDateTime"/> property name
		    /// </summary>
		    public const string NOTIFIEDDATETIME_PROPERTYNAME = "NotifiedDateTime";

		    /// <summary>
		    /// Gets or sets NotifiedDateTime value
		    /// </summary>
		    [PropertyName(NOTIFIEDDATETIME_PROPERTYNAME)]
            [ColumnInfo(false, true)]
		    private System.Nullable<System.DateTime> _notifiedDateTime;
		    // Kept apart from ReadDateTime. No setter looks at ReadDateTime or CreatedDateTime, so
		    // no ordering between the three times is enforced here.
		    [FieldName("_notifiedDateTime"), PromptName(NOTIFIEDDATETIME_PROPERTYNAME)]
            [ColumnInfo(false, true)]
            public virtual System.Nullable<System.DateTime> NotifiedDateTime {
                get { return _notifiedDateTime; }
                set {
				    System.Nullable<System.DateTime> oldValue = _notifiedDateTime;
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(NOTIFIEDDATETIME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _notifiedDateTime = value;
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(NOTIFIEDDATETIME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="OwnedByContactId"/> property name
		    /// </summary>
		    public const string OWNEDBYCONTACTID_PROPERTYNAME = "OwnedByContactId";

		    /// <summary>
		    /// Gets or sets OwnedByContactId value
		    /// </summary>
		    [PropertyName(OWNEDBYCONTACTID_PROPERTYNAME)]
            [ColumnInfo(false, false)]
		    private System.Guid _ownedByContactId;
		    // Read straight from the EventMessage row, not through a Contact join. The view
		    // therefore does not require this id to match an existing contact for the row to
		    // appear.
		    [FieldName("_ownedByContactId"), PromptName(OWNEDBYCONTACTID_PROPERTYNAME)]
            [ColumnInfo(false, false)]
            public virtual System.Guid OwnedByContactId {
                get { return _ownedByContactId; }
                set {
				    System.Guid oldValue = _ownedByContactId;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(OWNEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _ownedByContactId = value;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(OWNEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="EventType"/> property name
		    /// </summary>
		    public const string EVENTTYPE_PROPERTYNAME = "EventType";

		    /// <summary>
		    /// Gets or sets EventType value
		    /// </summary>
		    [PropertyName(EVENTTYPE_PROPERTYNAME)]
            [ColumnInfo(false, false)]
		    private System.Int32 _eventType;
		    // Stored as a plain Int32. The setter accepts any integer, including negatives, and
		    // only the equality test decides whether events fire.
		    [FieldName("_eventType"), PromptName(EVENTTYPE_PROPERTYNAME)]
            [ColumnInfo(false, false)]
            public virtual System.Int32 EventType {
                get { return _eventType; }
                set {
				    System.Int32 oldValue = _eventType;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(EVENTTYPE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _eventType = value;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(EVENTTYPE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="ProjectId"/> property name
		    /// </summary>
		    public const string PROJECTID_PROPERTYNAME = "ProjectId";

		    /// <summary>
		    /// Gets or sets ProjectId value
		    /// </summary>
		    [PropertyName(PROJECTID_PROPERTYNAME)]
            [ColumnInfo(false, true)]
		    private System.Nullable<System.Guid> _projectId;
		    // ProjectId and ProjectName both come from the EventMessage row itself. The view joins
		    // no project table, so the name is whatever was stored with the message.
		    [FieldName("_projectId"), PromptName(PROJECTID_PROPERTYNAME)]
            [ColumnInfo(false, true)]
            public virtual System.Nullable<System.Guid> ProjectId {
                get { return _projectId; }
                set {
				    System.Nullable<System.Guid> oldValue = _projectId;
				    // Assigning ProjectId never touches ProjectName, and the reverse holds too.
				    // Each raises only its own events, so keeping the pair consistent is left to
				    // the caller.
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _projectId = value;
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="ProjectName"/> property name
		    /// </summary>
		    public const string PROJECTNAME_PROPERTYNAME = "ProjectName";

		    /// <summary>
		    /// Gets or sets ProjectName value
		    /// </summary>
		    [PropertyName(PROJECTNAME_PROPERTYNAME)]
            [ColumnInfo(false, true)]
		    private System.String _projectName;
		    // Same string rules as the other names: content equality decides notification, and 255
		    // appears only on the property's ColumnInfo.
		    [FieldName("_projectName"), PromptName(PROJECTNAME_PROPERTYNAME)]
            [ColumnInfo(false, true, 255)]
            public virtual System.String ProjectName {
                get { return _projectName; }
                set {
				    System.String oldValue = _projectName;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _projectName = value;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="ObjectId"/> property name
		    /// </summary>
		    public const string OBJECTID_PROPERTYNAME = "ObjectId";

		    /// <summary>
		    /// Gets or sets ObjectId value
		    /// </summary>
		    [PropertyName(OBJECTID_PROPERTYNAME)]
            [ColumnInfo(false, true)]
		    private System.Nullable<System.Guid> _objectId;
		    // ObjectId is the column the view's left join matches against Document.DocumentId.
		    // Changing it on this object does not refresh ThumbnailId, which keeps whatever value
		    // was loaded or last set.
		    [FieldName("_objectId"), PromptName(OBJECTID_PROPERTYNAME)]
            [ColumnInfo(false, true)]
            public virtual System.Nullable<System.Guid> ObjectId {
                get { return _objectId; }
                set {
				    System.Nullable<System.Guid> oldValue = _objectId;
				    // Clearing ObjectId on an attached object whose ObjectId is already null
				    // raises nothing. Going from a Guid to null raises both events.
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _objectId = value;
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="ObjectName"/> property name
		    /// </summary>
		    public const string OBJECTNAME_PROPERTYNAME = "ObjectName";

		    /// <summary>
		    /// Gets or sets ObjectName value
		    /// </summary>
		    [PropertyName(OBJECTNAME_PROPERTYNAME)]
            [ColumnInfo(false, true)]
		    private System.String _objectName;
		    // Like ProjectName, this is a name copied from the EventMessage row, with 255 only on
		    // the property's ColumnInfo.
		    [FieldName("_objectName"), PromptName(OBJECTNAME_PROPERTYNAME)]
            [ColumnInfo(false, true, 255)]
            public virtual System.String ObjectName {
                get { return _objectName; }
                set {
				    System.String oldValue = _objectName;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(OBJECTNAME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _objectName = value;
				    if (IsAttached && (oldValue!=value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(OBJECTNAME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

		    /// <summary>
		    /// Constant for <see cref="ThumbnailId"/> property name
		    /// </summary>
		    public const string THUMBNAILID_PROPERTYNAME = "ThumbnailId";

		    /// <summary>
		    /// Gets or sets ThumbnailId value
		    /// </summary>
		    [PropertyName(THUMBNAILID_PROPERTYNAME)]
            [ColumnInfo(false, true)]
		    private System.Nullable<System.Guid> _thumbnailId;
		    // Because Document is outer-joined, ThumbnailId is null whenever no Document has a
		    // DocumentId equal to ObjectId, including when ObjectId itself is null, since a SQL
		    // null matches nothing in a join. A null here does not by itself tell whether a
		    // document matched.
		    [FieldName("_thumbnailId"), PromptName(THUMBNAILID_PROPERTYNAME)]
            [ColumnInfo(false, true)]
            public virtual System.Nullable<System.Guid> ThumbnailId {
                get { return _thumbnailId; }
                set {
				    System.Nullable<System.Guid> oldValue = _thumbnailId;
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(THUMBNAILID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if(args.Cancel) return;
				    }
				    _thumbnailId = value;
				    // As in every setter of this class, the events carry the matching
				    // property-name constant, so one handler attached to many properties can tell
				    // from the args which column changed.
				    if (IsAttached && (oldValue != value)) {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(THUMBNAILID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
				    }
                }
            }

	    #endregion
    }
}
