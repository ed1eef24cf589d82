/*
 * Represents one notification record sent from one contact to another about a project, a planned
 * item, a note or a chat line, and maps it to a table through the column-marked fields and their
 * change-event setters. Repeated ChangeState assignments for the same object are merged into a
 * single state by a priority ranking. The stored event type is then recomputed from that merged
 * state and the element type. Template resolves a matching notification from the cached list,
 * addressed to ToContact or a work package's resource. Static factories build ready-filled
 * project-note, work-package-note, chat and delegation messages. SetObject must run before
 * ChangeState is assigned, and Template and ToContact keep the first value they resolve.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Windows.Outlook;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using System.Linq;
using PrineNex.Common;
using System.Drawing;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Only the fields carrying ColumnInfo and FieldName are mapped to columns. ChangeState,
    /// ElementType, AllowNotify, State, Template and the other plain properties have no column
    /// mapping. The declared index combines OwnedByContactId with ReadDateTime.
    /// </summary>
    [Serializable]
    [IndexInfo("OwnedByContactId", new string[] {
        "ReadDateTime"})]
    [DoNotObfuscateType]
    [TableInfo(typeof(EventMessage))]
    public class EventMessage : BusinessObjectBase {
        // Raised only from OnSent, with the sent flag and the optional error wrapped in
        // BusinessObjectSentEventArgs.
        public event EventHandler<BusinessObjectSentEventArgs> Sent;

        // Cache behind ToContact. It is filled either by the constructor that takes a Contact or
        // by the first read of ToContact.
        private Contact _toContact;

        // Merged change state behind ChangeState. It has no column of its own; only its derived
        // event type is stored, in _eventType.
        private ChangeStates _changeState;

        // Written only by SetObject. Until then it holds the enum's default value, and ChangeState
        // merging and GetEventMessageType use that default.
        private ElementTypes _elementType;

        // Cache behind Template. Once a match is found it is never cleared, so it reflects the
        // state, element and recipient at the first successful read.
        private Notification _template;

        public const string NOTIFICATIONTYPEIMAGE_PROPERTYNAME = "NotificationTypeImage";

        // Created lazily by ChangedValues and null until that property is first read.
        private BusinessObjectList<EventMessageChangeItem> _changedValues;

        // Names for the properties that have no column. The PromptName attributes below repeat the
        // same strings as literals.
        public const string ALLOWNOTIFY_PROPERTYNAME = "AllowNotify";
        public const string STATE_PROPERTYNAME = "State";
        public const string STATEIMAGE_PROPERTYNAME = "StateImage";
        public const string TOCONTACTDISPLAYNAME_PROPERTYNAME = "ToContactDisplayName";

        public const string EVENTMESSAGEID_PROPERTYNAME = "EventMessageId";
        // This is the only field whose first ColumnInfo flag is true. Its value comes from
        // Guid.NewGuid in the parameterless constructor.
        [PropertyName("EventMessageId")]
        [ColumnInfo(true, false)]
        private Guid _eventMessageId;

        public const string FROMCONTACTID_PROPERTYNAME = "FromContactId";
        [PropertyName("FromContactId")]
        [ColumnInfo(false, false)]
        private Guid _fromContactId;

        public const string TOCONTACTID_PROPERTYNAME = "ToContactId";
        [PropertyName("ToContactId")]
        [ColumnInfo(false, false)]
        private Guid _toContactId;

        public const string MESSAGE_PROPERTYNAME = "Message";
        [PropertyName("Message")]
        [ColumnInfo(false, false)]
        private string _message;

        public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";
        [PropertyName("CreatedDateTime")]
        [ColumnInfo(false, false)]
        private DateTime _createdDateTime;

        public const string READDATETIME_PROPERTYNAME = "ReadDateTime";
        // New messages to another contact leave this null. Messages to oneself and the sender's
        // chat copy get a time at creation.
        [PropertyName("ReadDateTime")]
        [ColumnInfo(false, true)]
        private DateTime? _readDateTime;

        public const string NOTIFIEDDATETIME_PROPERTYNAME = "NotifiedDateTime";
        [PropertyName("NotifiedDateTime")]
        [ColumnInfo(false, true)]
        private DateTime? _notifiedDateTime;

        public const string OWNEDBYCONTACTID_PROPERTYNAME = "OwnedByContactId";
        // Usually equals ToContactId. The sender's chat copy is the exception, where it holds the
        // current contact while ToContactId still names the recipient.
        [PropertyName("OwnedByContactId")]
        [ColumnInfo(false, false)]
        private Guid _ownedByContactId;

        public const string EVENTTYPE_PROPERTYNAME = "EventType";
        // Holds a MessageEventType value as an int. It is written by the MessageEventType setter,
        // either directly or after every real ChangeState change.
        [PropertyName("EventType")]
        [ColumnInfo(false, false)]
        private int _eventType;

        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName("ProjectId")]
        [ColumnInfo(false, true)]
        private Guid? _projectId;

        public const string PROJECTNAME_PROPERTYNAME = "ProjectName";
        [PropertyName("ProjectName")]
        [ColumnInfo(false, true)]
        private string _projectName;

        public const string OBJECTID_PROPERTYNAME = "ObjectId";
        [PropertyName("ObjectId")]
        [ColumnInfo(false, true)]
        private Guid? _objectId;

        public const string OBJECTNAME_PROPERTYNAME = "ObjectName";
        [PropertyName("ObjectName")]
        [ColumnInfo(false, true)]
        private string _objectName;

        public const string THUMBNAILID_PROPERTYNAME = "ThumbnailId";
        [PropertyName("ThumbnailId")]
        [ColumnInfo(false, true)]
        private Guid? _thumbnailId;

        public const string EMAILMESSAGEID_PROPERTYNAME = "EmailMessageId";
        [PropertyName("EmailMessageId")]
        [ColumnInfo(false, true)]
        private Guid? _emailMessageId;

        public const string NOTIFICATIONTYPE_PROPERTYNAME = "NotificationType";
        // Holds an OutlookNotificationTypes value as an int, set to Mail or Unknown by the
        // constructors and factories.
        [PropertyName("NotificationType")]
        [ColumnInfo(false, false)]
        private int _notificationType;

        public EventMessage()
        {
            // Every new instance gets its own id at creation. Only the deserialising constructor
            // keeps a stored one.
            _eventMessageId = Guid.NewGuid();
        }

        // Chains to the parameterless constructor first, so the message gets a fresh id before the
        // parent is attached.
        public EventMessage(BusinessObject parent)
            : this()
        {
            base.SetParentBusinessObject(parent);
        }

        public EventMessage(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // A deserialised instance counts as unchanged, so loading it does not mark it for
            // saving.
            ObjectState = BusinessObjectState.Unchanged;
        }

        /// <summary>
        /// Business object the event message refers to.
        /// </summary>
        public BusinessObject Object { get; private set; }

        /// <summary>
        /// Type of <see cref="EventMessage"/>.
        /// </summary>
        public MessageEventType MessageEventType
        {
            // EventType holds the enum value. The setter writes it through a byte.
            get { return (MessageEventType)this.EventType; }
            // Assigning this directly, as the factories do, leaves ChangeState at None and does
            // not touch the merge logic.
            set { this.EventType = (byte)value; }
        }

        /// <summary>
        /// Element Type of <see cref="EventMessage"/>.
        /// </summary>
        public ElementTypes ElementType
        {
            // Read-only from outside. Only SetObject changes the backing field, from the item's
            // ElementType.
            get { return _elementType; }
        }

        /// <summary>
        /// State of change (Alternative to <see cref="MessageEventType"/>).
        /// </summary>
        public ChangeStates ChangeState
        {
            get
            {
                return _changeState;
            }
            // Merges successive states for the same object. For example, with ElementType
            // Activity, Modified followed by Done gives Done (70 beats 30), and Done followed by
            // Modified stays Done.
            set
            {
                // A repeated state is ignored, so setting the same value twice leaves the merged
                // state and the event type untouched.
                if (_changeState == value)
                {
                    return;
                }

                //// Deleted + added = none
                if ((_changeState == ChangeStates.Added) && (value == ChangeStates.Deleted))
                {
                    // Only the order Added then Deleted cancels out. Deleted then Added reaches
                    // the priority branch instead and keeps Deleted, because 100 beats 50.
                    _changeState = ChangeStates.None;
                }

                //// ResourceRemoved + resourceAdded = none
                else if ((_changeState == ChangeStates.ResourceAdded) && (value == ChangeStates.ResourceRemoved))
                {
                    // Only this order cancels. ResourceRemoved followed by ResourceAdded keeps
                    // ResourceRemoved, because 90 beats 50.
                    _changeState = ChangeStates.None;
                }

                //// Message of done items with undone action 
                else if (value == ChangeStates.RevertDoneState)
                {
                    // This branch wins over any current state, including Deleted, unless one of
                    // the two cancelling pairs above matched first. RevertDoneState itself is
                    // never stored.
                    _changeState = ChangeStates.Modified;
                }

                //// Modified by default
                else if (_changeState == ChangeStates.None)
                {
                    // The first state after None is taken as given, with no ranking. For example,
                    // None followed by ResourceRemoved stores ResourceRemoved.
                    _changeState = value;
                }

                //// Assign state with higher usefullness
                else
                {
                    // Both states are ranked through their event type for the current element.
                    // Equal ranks keep the existing state, so the first state of a tie wins.
                    int oldPriority = GetPriority(_changeState, _elementType);
                    // An incoming None is ranked via the fallback ActivityAdded at 50. It
                    // therefore replaces a Modified state (30) but not a Done state (70).
                    if (GetPriority(value, _elementType) > oldPriority)
                    {
                        _changeState = value;
                    }
                }

                // The event type is recomputed from the merged state on every real change, so it
                // always matches ChangeState. A None state maps to the fallback type in
                // GetEventMessageType.
                this.MessageEventType = this.GetEventMessageType(_changeState, _elementType);
            }
        }

        /// <summary>
        /// Collection of modified values of the affected business object (Note: Will be used only email/outlook templates. Therefore it's not always set!).
        /// </summary>
        public BusinessObjectList<EventMessageChangeItem> ChangedValues
        {
            get
            {
                // The list is created on first access and its Inserted handler stamps each added
                // item with this message's id.
                if (_changedValues == null)
                {
                    // The list's Inserted event is reached through ObserverList, and the handler
                    // is attached once, right after creation.
                    _changedValues = new BusinessObjectList<EventMessageChangeItem>();
                    ((ObserverList<EventMessageChangeItem>)_changedValues).Inserted += _changedValues_Inserted;
                }

                return _changedValues;
            }
        }

        // For example, a stored WorkPackageDeleted gives 100. A ChatMessage gives 0, because that
        // type falls to the default case.
        public int Priority
        {
            // Derived from the stored event type, using the same ranking as the state merge.
            get { return GetPriority(this.MessageEventType); }
        }

        // Set to true by Init. The contact constructor sets it to false for messages to oneself.
        [MemberVisibility(Section.None)]
        [PromptName("AllowNotify", null, false, false)]
        public bool AllowNotify { get; set; }

        // Plain text slot with no mapping and no logic in this class.
        [MemberVisibility(Section.None)]
        [PromptName("State", null, false, false)]
        public string State { get; set; }

        // Image slot paired with State. No logic in this class sets it.
        public Image StateImage { get; set; }

        // Flag without logic in this class.
        public bool HasError { get; set; }

        // Read only while Template is first resolved. It must be set before that first read,
        // because the resolved template is then cached.
        internal bool IsCCRecipient { get; set; }

        // Set from outside only through SetGlobalAppointmentId, which also stores it on the
        // matching recipient relation.
        public string GlobalAppointmentId { get; internal set; }

        /// <summary>
        /// Only returns the <see cref="OutlookNotificationTypes"/> if the current instance has a <see cref="ChangeState"/> != <see cref="ChangeStates.None"/>
        /// </summary>
        public OutlookNotificationTypes TemplateNotificationType
        {
            // Because the conditions short-circuit, Template is not read or cached while
            // ChangeState is None.
            get
            {
                // Returns Unknown when there is no merged change, no template, or a disabled
                // template, so callers never send with a template they should not use.
                if (this.ChangeState != ChangeStates.None && this.Template != null && this.Template.Enabled)
                    return this.Template.OutlookNotificationType;

                return OutlookNotificationTypes.Unknown;
            }
        }

        [MemberVisibility(Section.None)]
        public Notification Template
        {
            get
            {
                if (_template == null)
                {
                    // Notifications are matched on the ChangeStates value and element type as
                    // ints, not on the stored MessageEventType.
                    var changeState = (int)this.ChangeState;
                    var elementType = (int)this.ElementType;

                    // RevertDoneState is treated as Modified
                    changeState = changeState == (int)ChangeStates.RevertDoneState ? (int)ChangeStates.Modified : changeState;
                    // For example, ElementType Document with state RevertDoneState becomes
                    // Modified on the line above, and then Added here. It therefore finds the
                    // notification registered for Document and Added.
                    changeState = (changeState == (int)ChangeStates.Modified && elementType == (int)ElementTypes.Document) ? (int)ChangeStates.Added : changeState;//In the case "newer version added" to the document notes!

                    // The result is cached in _template and never reset. Later changes to
                    // ChangeState, ElementType or the recipient do not pick a different template.
                    // When nothing matches, the lookup runs again on each access.
                    _template = BusinessObjectCache.Notifications.Where(n => n.EventType == changeState && n.ElementType == elementType).FirstOrDefault();

                    if (_template != null)
                    {
                        // Clone template
                        _template = _template.Clone<Notification>();
                        // Reading ToContact here triggers its cached contact lookup if it has not
                        // run yet.
                        _template.Recipient = this.ToContact;
                        // Object is null unless SetObject received a BusinessObject, so the
                        // initiator may be null.
                        _template.Initiator = this.Object;
                        
                        // A CC recipient of a work package gets the template addressed to the work
                        // package's resource, not to ToContact. For other objects, or a work
                        // package without a resource, ToContact stays the recipient.
                        if (this.IsCCRecipient)
                        {
                            var workPackage = this.Object as PlanningReservation;

                            if (workPackage != null && workPackage.Resource != null)
                            {
                                _template.Recipient = workPackage.Resource;
                            }
                        }
                    }
                }

                return _template;
            }
        }

        [MemberVisibility(Section.None)]
        [PromptName("ToContactDisplayName", null, false, false)]
        public string ToContactDisplayName { get { return ToContact.DisplayName; } }

        public Contact ToContact
        {
            get
            {
                if (_toContact == null)
                {
                    // Looked up once and cached. A later change to ToContactId does not refresh
                    // this contact.
                    _toContact = BusinessObjectCache.GetContactById(this._toContactId);
                }

                return _toContact;
            }
        }

        // Filling _toContact before anything else lets ToContact return this contact without a
        // cache lookup.
        public EventMessage(Contact toContact): this()
        {
            _toContact = toContact;
            // Contact.CurrentContact must be set before this constructor runs. toContact must not
            // be null, because its id is read straight away.
            this.FromContactId = Contact.CurrentContact.ContactId;
            this.ToContactId = toContact.ContactId;
            this.OwnedByContactId = toContact.ContactId;
            // CreatedDateTime uses local time, the same clock used for ReadDateTime on messages to
            // oneself.
            this.CreatedDateTime = DateTime.Now;
            // Message starts as an empty string rather than null.
            this.Message = string.Empty;

            // A message to oneself is created as already read and is not offered for notification.
            // This overrides the AllowNotify = true that Init sets.
            if (this.FromContactId == this.ToContactId)
            {
                this.AllowNotify = false;
                this.ReadDateTime = DateTime.Now;
            }

            // Only the Productivity application defaults to mail notification. Every other
            // application stores Unknown here.
            this.NotificationType = AppConfig.Application == AppKeys.GarraToProductivity ? (int)PrineNex.Common.Windows.Outlook.OutlookNotificationTypes.Mail : (int)PrineNex.Common.Windows.Outlook.OutlookNotificationTypes.Unknown;
        }

        protected override void Init()
        {
            // The base initialisation runs first, so AllowNotify is the last value Init sets.
            base.Init();

            // Notifications are allowed by default. The constructor that takes a contact turns
            // this off for messages to oneself.
            AllowNotify = true;
        }

        // Forwards unchanged to the base implementation. Each persistent setter calls this after
        // storing a new value on an attached object.
        public override void OnPropertyValueChanged(BusinessObjectPropertyValueChangedEventArgs args)
        {
            base.OnPropertyValueChanged(args);
        }

        #region Event message generation

        /// <summary>
        /// Calculates the priority 
        /// </summary>
        /// <param name="state"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        private int GetPriority(ChangeStates state, ElementTypes element)
        {
            // A state is ranked through its element-specific event type. For example, Done on a
            // WorkPackage becomes WorkPackageDone and ranks 70.
            var messageType = this.GetEventMessageType(state, element);
            return GetPriority(messageType);
        }


        /// <summary>
        /// Determines the priority of an <see cref="MessageEventType"/> (higher number = higher priority)
        /// </summary>
        /// <param name="eventType"></param>
        /// <returns></returns>
        private int GetPriority(MessageEventType eventType)
        {
            // Ranking from lowest to highest: Modified 30; Added, ResourceAdded, Published,
            // Delegated and note-added 50; PredecessorDone 60; Done 70; ResourceRemoved 90;
            // Deleted 100.
            switch (eventType)
            {
                case MessageEventType.ActivityModified:
                case MessageEventType.MileStoneModified:
                case MessageEventType.SummaryModified:
                case MessageEventType.WorkPackageModified:
                case MessageEventType.DocumentNoteModified:
                    {
                        return 30;
                    }
                case MessageEventType.ActivityAdded:
                case MessageEventType.ActivityResourceAdded:
                case MessageEventType.ActivityPublished:
                case MessageEventType.MileStoneAdded:
                case MessageEventType.MileStoneResourceAdded:
                case MessageEventType.MileStonePublished:
                case MessageEventType.SummaryAdded:
                case MessageEventType.SummaryResourceAdded:
                case MessageEventType.SummaryPublished:
                case MessageEventType.WorkPackageAdded:
                case MessageEventType.WorkPackageResourceAdded:
                case MessageEventType.WorkPackagePublished:
                case MessageEventType.WorkPackageDelegated:
                case MessageEventType.DocumentNoteAdded:
                case MessageEventType.ProjectNoteAdded:
                case MessageEventType.WorkPackageNoteAdded:
                    {
                        return 50;
                    }
                case MessageEventType.ActivityPredecessorDone:
                case MessageEventType.MileStonePredecessorDone:
                case MessageEventType.SummaryPredecessorDone:
                case MessageEventType.WorkPackagePredecessorDone:
                    {
                        return 60;
                    }
                case MessageEventType.ActivityDone:
                case MessageEventType.MileStoneDone:
                case MessageEventType.SummaryDone:
                case MessageEventType.WorkPackageDone:
                    {
                        return 70;
                    }
                case MessageEventType.ActivityResourceRemoved:
                case MessageEventType.MileStoneResourceRemoved:
                case MessageEventType.SummaryResourceRemoved:
                case MessageEventType.WorkPackageResourceRemoved:
                    {
                        return 90;
                    }
                case MessageEventType.ActivityDeleted:
                case MessageEventType.MileStoneDeleted:
                case MessageEventType.SummaryDeleted:
                case MessageEventType.WorkPackageDeleted:
                case MessageEventType.DocumentNoteDeleted:
                case MessageEventType.ProjectNoteDeleted:
                case MessageEventType.WorkPackageNoteDeleted:
                    {
                        return 100;
                    }
                // Reached for types not listed, such as ChatMessage. GetEventMessageType never
                // produces such a type, because its fallback is ActivityAdded.
                default:
                    {
                        return 0;
                    }
            }
        }

        // Public mapping that ChangeState and GetPriority also use. RevertDoneState maps to the
        // element's Modified type wherever the element has one.
        public MessageEventType GetEventMessageType(ChangeStates state, ElementTypes element)
        {
            switch (element)
            {
                case ElementTypes.Activity:
                    {
                        switch (state)
                        {
                            case ChangeStates.Added: return MessageEventType.ActivityAdded;
                            case ChangeStates.Modified: return MessageEventType.ActivityModified;
                            case ChangeStates.RevertDoneState: return MessageEventType.ActivityModified;
                            case ChangeStates.Deleted: return MessageEventType.ActivityDeleted;
                            case ChangeStates.ResourceAdded: return MessageEventType.ActivityResourceAdded;
                            case ChangeStates.ResourceRemoved: return MessageEventType.ActivityResourceRemoved;
                            case ChangeStates.PredecessorDone: return MessageEventType.ActivityPredecessorDone;
                            case ChangeStates.Done: return MessageEventType.ActivityDone;
                            case ChangeStates.Published: return MessageEventType.ActivityPublished;
                        }
                        // Leaving the inner switch without a match drops to the fallback at the
                        // end of the method.
                        break;
                    }
                case ElementTypes.MileStone:
                    {
                        switch (state)
                        {
                            case ChangeStates.Added: return MessageEventType.MileStoneAdded;
                            case ChangeStates.Modified: return MessageEventType.MileStoneModified;
                            case ChangeStates.RevertDoneState: return MessageEventType.MileStoneModified;
                            case ChangeStates.Deleted: return MessageEventType.MileStoneDeleted;
                            case ChangeStates.ResourceAdded: return MessageEventType.MileStoneResourceAdded;
                            case ChangeStates.ResourceRemoved: return MessageEventType.MileStoneResourceRemoved;
                            case ChangeStates.PredecessorDone: return MessageEventType.MileStonePredecessorDone;
                            case ChangeStates.Done: return MessageEventType.MileStoneDone;
                            case ChangeStates.Published: return MessageEventType.MileStonePublished;
                        }
                        break;
                    }
                case ElementTypes.Summary:
                    {
                        switch (state)
                        {
                            case ChangeStates.Added: return MessageEventType.SummaryAdded;
                            case ChangeStates.Modified: return MessageEventType.SummaryModified;
                            case ChangeStates.RevertDoneState: return MessageEventType.SummaryModified;
                            case ChangeStates.Deleted: return MessageEventType.SummaryDeleted;
                            case ChangeStates.ResourceAdded: return MessageEventType.SummaryResourceAdded;
                            case ChangeStates.ResourceRemoved: return MessageEventType.SummaryResourceRemoved;
                            case ChangeStates.PredecessorDone: return MessageEventType.SummaryPredecessorDone;
                            case ChangeStates.Done: return MessageEventType.SummaryDone;
                            case ChangeStates.Published: return MessageEventType.SummaryPublished;
                        }
                        break;
                    }
                // Project notes map only Deleted and Added.
                case ElementTypes.ProjectNote:
                    {
                        switch (state)
                        {
                            case ChangeStates.Deleted: return MessageEventType.ProjectNoteDeleted;
                            case ChangeStates.Added: return MessageEventType.ProjectNoteAdded;
                        }
                        break;
                    }
                // Documents map no resource, predecessor, done or published states. For example,
                // Document with Done yields the fallback.
                case ElementTypes.Document:
                    {
                        switch (state)
                        {
                            case ChangeStates.Added: return MessageEventType.DocumentNoteAdded;
                            case ChangeStates.Modified: return MessageEventType.DocumentNoteModified;
                            case ChangeStates.RevertDoneState: return MessageEventType.DocumentNoteModified;
                            case ChangeStates.Deleted: return MessageEventType.DocumentNoteDeleted;
                        }
                        break;
                    }
                case ElementTypes.WorkPackage:
                    {
                        switch (state)
                        {
                            case ChangeStates.Added: return MessageEventType.WorkPackageAdded;
                            case ChangeStates.Modified: return MessageEventType.WorkPackageModified;
                            case ChangeStates.RevertDoneState: return MessageEventType.WorkPackageModified;
                            case ChangeStates.Deleted: return MessageEventType.WorkPackageDeleted;
                            case ChangeStates.ResourceAdded: return MessageEventType.WorkPackageResourceAdded;
                            case ChangeStates.ResourceRemoved: return MessageEventType.WorkPackageResourceRemoved;
                            case ChangeStates.PredecessorDone: return MessageEventType.WorkPackagePredecessorDone;
                            case ChangeStates.Done: return MessageEventType.WorkPackageDone;
                            case ChangeStates.Published: return MessageEventType.WorkPackagePublished;
                            // Only work packages map PredecessorWorkPackagesDone and Delegated. For
                            // other elements these states fall through to the fallback.
                            case ChangeStates.PredecessorWorkPackagesDone: return MessageEventType.WorkPackagePredecessorDone;
                            case ChangeStates.Delegated: return MessageEventType.WorkPackageDelegated;
                        }
                        break;
                    }
                // Work package notes map only Deleted and Added. For example, WorkPackageNote with
                // Done yields the fallback ActivityAdded.
                case ElementTypes.WorkPackageNote:
                    {
                        switch (state)
                        {
                            case ChangeStates.Deleted: return MessageEventType.WorkPackageNoteDeleted;
                            case ChangeStates.Added: return MessageEventType.WorkPackageNoteAdded;
                        }
                        break;
                    }
            }

            // Fallback for any state or element combination not listed above, including None and
            // types with no mapping. For example, a ProjectNote that was Modified yields
            // ActivityAdded.
            return MessageEventType.ActivityAdded;
        }

        // The element type must be set here before any ChangeState is assigned, since the merging
        // and the event type both depend on it. A null item leaves the id, name and element type
        // unchanged but clears Object.
        public void SetObject(INotificationBusinessObject item)
        {
            if (item != null)
            {
                // The item's PrimaryKeyValue becomes the stored object id.
                this.ObjectId = item.PrimaryKeyValue;
                // The name is a snapshot of the item's display text. Object_PropertyValueChanged
                // keeps it current afterwards.
                this.ObjectName = item.ToString();
                _elementType = item.ElementType;

                // The handler is removed before it is added, so calling this again with the same
                // item does not subscribe twice.
                item.PropertyValueChanged -= Object_PropertyValueChanged;
                item.PropertyValueChanged += Object_PropertyValueChanged;
            }

            // An item that is not a BusinessObject still sets the id, name and element type, but
            // leaves Object null, so Template then gets a null initiator.
            this.Object = item as BusinessObject;
        }

        // Keeps ObjectName in step with the observed object's display text when one of its string
        // properties changes.
        void Object_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            // Non-string new values yield null here.
            string oldName = e.NewValue as string;
            var obj = sender as BusinessObject;

            // The name is only replaced when the object's current display text equals the new
            // string value. This ties the update to the property that ToString shows.
            if (obj != null && obj.ToString() == oldName)
            {
                this.ObjectName = e.NewValue as string;
            }
        }

        // A null project leaves the project id and name unchanged.
        internal void SetProject(Project project)
        {
            if (project != null)
            {
                // Both values are copied together, so ProjectId and ProjectName stay paired.
                ProjectId = project.ProjectId;
                ProjectName = project.Name;
            }
        }

        // Raises Sent only when a handler is attached. error may be null when sending succeeded.
        public void OnSent(bool sent, Exception error)
        {
            if (Sent != null)
            {
                // The arguments are built only when a handler exists, and the event is raised on
                // the calling thread.
                var changingArgs = new BusinessObjectSentEventArgs(sent, error);
                Sent(this, changingArgs);
            }
        }

        // Stores the id on this message and on the matching recipient relation (same object and
        // recipient), saved in its own model instance. If no relation exists, only the in-memory
        // value is set.
        public void SetGlobalAppointmentId(string value)
        {
            // The in-memory value is set first, whether or not a relation is found or saved.
            this.GlobalAppointmentId = value;

            // Each call opens its own model and disposes it when the block ends.
            using (GarraToPMModel repository = new GarraToPMModel())
            {
                // A relation matches on this message's ObjectId and ToContactId. FirstOrDefault
                // means only the first match is updated when several exist.
                var recipientRelation = repository.GetQueryable<NotificationObjectRelation>().Where(r => r.ObjectId == this.ObjectId && r.ContactId == this.ToContactId).FirstOrDefault();

                if (recipientRelation != null)
                {
                    recipientRelation.GlobalAppointmentId = value;
                    repository.Add(recipientRelation);
                    repository.SaveChanges();
                }
            }
        }
        #endregion

        #region Event handler

        private void _changedValues_Inserted(object sender, ObserverListInsertEventArgs<EventMessageChangeItem> e)
        {
            // Links each inserted change item to this message, so items added before or after
            // creation share the same EventMessageId.
            e.Item.EventMessageId = this.EventMessageId;
        }
        #endregion
    
        #region Creation of event messages

        /// <summary>
        /// Creates a new EventMessage.
        /// </summary>
        /// <returns></returns>
        public static EventMessage CreateProjectNoteAddedMessages(string message, Guid projectId, string projectName, Guid toContactId)
        {
            // The object initializer runs after the parameterless constructor, so the message
            // already has a new id. There is no object, so ObjectId and ObjectName are null, and
            // ChangeState stays None.
            return new EventMessage
            {
                MessageEventType = MessageEventType.ProjectNoteAdded,

                FromContactId = PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact.ContactId,
                ToContactId = toContactId,
                Message = message,

                ProjectId = projectId,
                ProjectName = projectName,

                ObjectId = null,
                ObjectName = null,

                OwnedByContactId = toContactId,
                NotificationType = (int)PrineNex.Common.Windows.Outlook.OutlookNotificationTypes.Mail,
                CreatedDateTime = DateTime.Now,
                ReadDateTime = null,
                NotifiedDateTime = null
            };
        }

        // workPackage must not be null. The message is owned by the recipient, and its read and
        // notified times are left unset.
        public static EventMessage CreateWorkPackageNoteAddedMessage(string message, Guid toContactId, WorkPackageView workPackage)
        {
            // ObjectId comes from PlanningReservationId, the same key
            // CreateWorkPackageDelegatedMessage uses for its work package.
            return new EventMessage
            {
                MessageEventType = MessageEventType.WorkPackageNoteAdded,
                NotificationType = (int)PrineNex.Common.Windows.Outlook.OutlookNotificationTypes.Mail,
                FromContactId = PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact.ContactId,
                ToContactId = toContactId,
                Message = message,
                ProjectId = workPackage.ProjectId,
                ProjectName = workPackage.ProjectName,
                ObjectId = workPackage.PlanningReservationId,
                ObjectName = workPackage.Name,
                OwnedByContactId = toContactId,
                CreatedDateTime = DateTime.Now
            };
        }

        // Returns two records for one chat line. The first, owned by the sender, is already read
        // and notified. The second, owned by the recipient, is unread, not yet notified and sent
        // by mail.
        public static EventMessage[] CreateChatMessages(string message, Guid toContactId)
        {
            // One timestamp is shared, so both copies have the same CreatedDateTime. On the
            // sender's copy, ReadDateTime and NotifiedDateTime equal it too.
            var now = DateTime.Now;

            // NotificationType is not assigned on this copy, so it keeps the field's default.
            var outgoing = new EventMessage
            {
                MessageEventType = MessageEventType.ChatMessage,
                OwnedByContactId = PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact.ContactId,
                ToContactId = toContactId,
                FromContactId = PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact.ContactId,
                Message = message,
                ProjectId = null,
                ProjectName = null,
                ObjectId = null,
                ObjectName = null,
                CreatedDateTime = now,
                ReadDateTime = now,
                NotifiedDateTime = now
            };

            // This copy alone gets NotificationType Mail.
            var incomming = new EventMessage
            {
                MessageEventType = MessageEventType.ChatMessage,
                OwnedByContactId = toContactId,
                ToContactId = toContactId,
                FromContactId = PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact.ContactId,
                Message = message,
                ProjectId = null,
                ProjectName = null,
                ObjectId = null,
                ObjectName = null,
                CreatedDateTime = now,
                ReadDateTime = null,
                NotifiedDateTime = null,
                NotificationType = (int)PrineNex.Common.Windows.Outlook.OutlookNotificationTypes.Mail,
            };

            // The order is fixed: the sender's copy first, then the recipient's copy.
            return new EventMessage[] { outgoing, incomming };
        }

        // The message is marked read at once only when the delegate is the current user.
        public static EventMessage CreateWorkPackageDelegatedMessage(PlanningReservation workPackage, Guid toContactId, string projectName, MessageEventType messageEventType)
        {
            // The event type comes from the caller, so this builds any work package message with
            // an empty text, not only delegation. ChangeState stays None.
            return new EventMessage
               {
                   MessageEventType = messageEventType,
                   FromContactId = PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact.ContactId,
                   ToContactId = toContactId,
                   Message = string.Empty,
                   ProjectId = workPackage.ProjectId,
                   ProjectName = projectName,
                   ObjectId = workPackage.PlanningReservationId,
                   ObjectName = workPackage.Name,
                   OwnedByContactId = toContactId,
                   NotificationType = (int)PrineNex.Common.Windows.Outlook.OutlookNotificationTypes.Mail,
                   CreatedDateTime = DateTime.Now,
                   ReadDateTime = toContactId == PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact.ContactId ? DateTime.Now : (DateTime?)null,
                   NotifiedDateTime = null
               };
        }
        #endregion

        #region Persistent properties

        // Each call builds its loader on a new GarraToPMModel instance.
        public static BusinessObjectDataLoader<EventMessage> GetLoader()
        {
            return new GarraToPMModel().GetLoader<EventMessage>();
        }

        // The setter is private. The constructor writes _eventMessageId directly, so the id set at
        // creation raises no change events.
        [FieldName("_eventMessageId")]
        [PromptName("EventMessageId", null, false, false)]
        [ColumnInfo(true, false)]
        public virtual Guid EventMessageId
        {
            get { return _eventMessageId; }
            private set
            {
                Guid oldValue = _eventMessageId;
                // Change events fire only for attached objects with a different value. Detached
                // objects take the value silently, and a handler can cancel the change by leaving
                // the old value in place. The other persistent setters follow the same pattern.
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(EVENTMESSAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _eventMessageId = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(EVENTMESSAGEID_PROPERTYNAME, oldValue, value));
            }
        }

        // The constructors and factories fill this from Contact.CurrentContact.
        [FieldName("_fromContactId")]
        [PromptName("FromContactId", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid FromContactId
        {
            get { return _fromContactId; }
            set
            {
                Guid oldValue = _fromContactId;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(FROMCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _fromContactId = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(FROMCONTACTID_PROPERTYNAME, oldValue, value));
            }
        }

        // Changing this later does not clear _toContact or _template, so both keep the contact
        // resolved earlier.
        [FieldName("_toContactId")]
        [PromptName("ToContactId", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid ToContactId
        {
            get { return _toContactId; }
            set
            {
                Guid oldValue = _toContactId;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(TOCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _toContactId = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(TOCONTACTID_PROPERTYNAME, oldValue, value));
            }
        }

        // Can be null when set that way. The contact constructor and the delegation factory use an
        // empty string instead.
        [FieldName("_message")]
        [PromptName("Message", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual string Message
        {
            get { return _message; }
            set
            {
                string oldValue = _message;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(MESSAGE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _message = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(MESSAGE_PROPERTYNAME, oldValue, value));
            }
        }

        // The constructors and factories set this once from DateTime.Now.
        [FieldName("_createdDateTime")]
        [PromptName("CreatedDateTime", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual DateTime CreatedDateTime
        {
            get { return _createdDateTime; }
            set
            {
                DateTime oldValue = _createdDateTime;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _createdDateTime = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value));
            }
        }

        // The nullable comparison treats null and null as equal, so clearing an already null value
        // raises no events. Null versus a time counts as a change.
        [FieldName("_readDateTime")]
        [PromptName("ReadDateTime", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual DateTime? ReadDateTime
        {
            get { return _readDateTime; }
            set
            {
                DateTime? oldValue = _readDateTime;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(READDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _readDateTime = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(READDATETIME_PROPERTYNAME, oldValue, value));
            }
        }

        // Left null by every shown factory except the sender's chat copy.
        [FieldName("_notifiedDateTime")]
        [PromptName("NotifiedDateTime", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual DateTime? NotifiedDateTime
        {
            get { return _notifiedDateTime; }
            set
            {
                DateTime? oldValue = _notifiedDateTime;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NOTIFIEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _notifiedDateTime = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NOTIFIEDDATETIME_PROPERTYNAME, oldValue, value));
            }
        }

        // The declared index pairs this column with ReadDateTime.
        [FieldName("_ownedByContactId")]
        [PromptName("OwnedByContactId", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid OwnedByContactId
        {
            get { return _ownedByContactId; }
            set
            {
                Guid oldValue = _ownedByContactId;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(OWNEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _ownedByContactId = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(OWNEDBYCONTACTID_PROPERTYNAME, oldValue, value));
            }
        }

        // The ChangeState setter writes this on every real state change through MessageEventType.
        // On an attached object, a differing value raises the EventType change events.
        [FieldName("_eventType")]
        [PromptName("EventType", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual int EventType
        {
            get { return _eventType; }
            set
            {
                int oldValue = _eventType;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(EVENTTYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _eventType = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(EVENTTYPE_PROPERTYNAME, oldValue, value));
            }
        }

        // Set by SetProject and the factories. It is null for chat messages.
        [FieldName("_projectId")]
        [PromptName("ProjectId", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Guid? ProjectId
        {
            get { return _projectId; }
            set
            {
                Guid? oldValue = _projectId;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _projectId = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value));
            }
        }

        // Paired with ProjectId and copied from the project or view at creation time.
        [FieldName("_projectName")]
        [PromptName("ProjectName", null, false, false)]
        [ColumnInfo(false, true, 255)]
        public virtual string ProjectName
        {
            get { return _projectName; }
            set
            {
                string oldValue = _projectName;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _projectName = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value));
            }
        }

        // Also used by SetGlobalAppointmentId to find the recipient relation, together with
        // ToContactId.
        [FieldName("_objectId")]
        [PromptName("ObjectId", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Guid? ObjectId
        {
            get { return _objectId; }
            set
            {
                Guid? oldValue = _objectId;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _objectId = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(OBJECTID_PROPERTYNAME, oldValue, value));
            }
        }

        // Also written by Object_PropertyValueChanged, which goes through this setter and so
        // raises the usual change events on attached objects.
        [FieldName("_objectName")]
        [PromptName("ObjectName", null, false, false)]
        [ColumnInfo(false, true, 255)]
        public virtual string ObjectName
        {
            get { return _objectName; }
            set
            {
                string oldValue = _objectName;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(OBJECTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _objectName = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(OBJECTNAME_PROPERTYNAME, oldValue, value));
            }
        }

        // Nullable. No code in this class sets it.
        [FieldName("_thumbnailId")]
        [PromptName("ThumbnailId", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Guid? ThumbnailId
        {
            get { return _thumbnailId; }
            set
            {
                Guid? oldValue = _thumbnailId;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(THUMBNAILID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _thumbnailId = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(THUMBNAILID_PROPERTYNAME, oldValue, value));
            }
        }

        // Nullable. No code in this class sets it.
        [FieldName("_emailMessageId")]
        [PromptName("EmailMessageId", null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Guid? EmailMessageId
        {
            get { return _emailMessageId; }
            set
            {
                Guid? oldValue = _emailMessageId;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(EMAILMESSAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _emailMessageId = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(EMAILMESSAGEID_PROPERTYNAME, oldValue, value));
            }
        }

        // Written as an int cast of OutlookNotificationTypes by every constructor and factory that
        // sets it.
        [FieldName("_notificationType")]
        [PromptName("NotificationType", null, false, false)]
        [ColumnInfo(false, false)]
        public virtual int NotificationType
        {
            get { return _notificationType; }
            set
            {
                int oldValue = _notificationType;
                bool changed = IsAttached && oldValue != value;
                if (changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(NOTIFICATIONTYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _notificationType = value;

                if (changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(NOTIFICATIONTYPE_PROPERTYNAME, oldValue, value));
            }
        }
        #endregion
    }
}
