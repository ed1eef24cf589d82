/*
 * Holds one stored notification and a set of report-only fields filled from the object that
 * triggered it. The stored part is a compressed binary payload, numeric event and element type
 * codes, an enabled flag and a notification type bitmask; setters raise changing and changed
 * events while the object is attached. OutlookNotificationType decides which bitmask values are
 * accepted for the current element type, and the SendEmail, SendTaskRequest and
 * SendAppointmentRequest toggles all write through it. AssignData copies values from Initiator
 * into the report fields by dispatching to typed Assign overloads, each of which passes on to its
 * related Planning or Project. GetNotificationText renders HTML and plain text under a lock shared
 * by every instance.
 */
using System;
using System.IO;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Controls.Utils;
using PrineNex.Common.Windows.Outlook;
using PrineNex.GarraTo.Data.Reporting;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Persistent notification entity that also works as a report template, with its report values
    /// exposed through the Notification-section properties.
    /// </summary>
    [Serializable()]
    [DoNotObfuscateType()]
    [TableInfo(typeof(Notification), true)]
    public class Notification : BusinessObjectBase, IReportTemplate
    {
        /// <summary>
        /// The property-name constants label the change events that the setters raise, and they
        /// feed the PropertyName and PromptName attributes.
        /// </summary>
        public const string NOTIFICATIONID_PROPERTYNAME = "NotificationId";
        [PropertyName(NOTIFICATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _notificationId;

        public const string DATA_PROPERTYNAME = "Data";
        [PropertyName(DATA_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Byte[] _data;

        public const string EVENTTYPE_PROPERTYNAME = "EventType";
        [PropertyName(EVENTTYPE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private int _eventType;

        public const string ELEMENTTYPE_PROPERTYNAME = "ElementType";
        [PropertyName(ELEMENTTYPE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private int _elementType;

        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private string _lockedBySid;

        public const string ENABLED_PROPERTYNAME = "Enabled";
        [PropertyName(ENABLED_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _enabled;

        public const string NOTIFICATIONTYPE_PROPERTYNAME = "NotificationType";
        [PropertyName(NOTIFICATIONTYPE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private int _notificationType;
                
        /// <summary>
        /// These names belong to computed properties that have no backing column field.
        /// </summary>
        public const string SENDEMAIL_PROPERTYNAME = "SendEmail";
        public const string SENDTASKREQUEST_PROPERTYNAME = "SendTaskRequest";
        public const string SENDAPPOINTMENTREQUEST_PROPERTYNAME = "SendAppointmentRequest";
        public const string NAME_PROPERTYNAME = "Name";
        public const string TYPENAME_PROPERTYNAME = "TypeName";


        #region Class Interface

        /// <summary>
        /// A new instance gets a fresh Guid straight into the field, so no change events fire
        /// during construction and the object has an id before it is ever saved.
        /// </summary>
        public Notification() : base()
        {
               _notificationId = Guid.NewGuid();
        }

        /// <summary>
        /// Chains to the default constructor first, so the object already has its new id when the
        /// parent is attached.
        /// </summary>
        public Notification (BusinessObject parent) : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Deserialization constructor; after the base restores the state it forces ObjectState to
        /// Original.
        /// </summary>
        public Notification(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            ObjectState = BusinessObjectState.Original;
        }

        /// <summary>
        /// Builds a new GarraToPMModel on every call and asks it for a typed loader.
        /// </summary>
        public static BusinessObjectDataLoader<Notification> GetLoader()
        {
            return new GarraToPMModel().GetLoader<Notification>();
        }


        #endregion

        #region Data

        [FieldName("_notificationId"), PromptName(NOTIFICATIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid NotificationId
        {
            get { return _notificationId; }
            // The setter is private, so the id can only change inside this class; it follows the
            // same event pattern as the public setters.
            private set
            {
                Guid oldValue = _notificationId;
                // Events are raised only when the object is attached and the value really differs.
                // A changing handler can set Cancel, and then the field keeps its old value.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e
                        = new BusinessObjectPropertyValueChangingEventArgs(NOTIFICATIONID_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _notificationId = value;

                // Reached only if no handler cancelled, so a changed event always follows a change
                // that was actually stored.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e
                        = new BusinessObjectPropertyValueChangedEventArgs(NOTIFICATIONID_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanged(e);
                }
            }
        } 


        [FieldName("_data")]
        [PromptName(DATA_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Byte[] Data
        {
            get { return _data; }
            set 
            {
                Byte[] oldValue = _data;
                // For a byte array, != compares references. Assigning a new array with the same
                // content still counts as a change and raises both events, while changing bytes
                // inside the current array raises none.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e
                        = new BusinessObjectPropertyValueChangingEventArgs(DATA_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _data = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e
                        = new BusinessObjectPropertyValueChangedEventArgs(DATA_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_eventType"), PromptName(EVENTTYPE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual int EventType
        {
            get { return _eventType; }
            set
            {
                // Same cancellable changing/changed pattern as the other tracked setters.
                int oldValue = _eventType;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e
                        = new BusinessObjectPropertyValueChangingEventArgs(EVENTTYPE_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _eventType = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e
                        = new BusinessObjectPropertyValueChangedEventArgs(EVENTTYPE_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_elementType"), PromptName(ELEMENTTYPE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual int ElementType
        {
            get { return _elementType; }
            set
            {
                // Element type codes are compared against ElementTypes values in
                // OutlookNotificationType, TypeName and Name.
                int oldValue = _elementType;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e
                        = new BusinessObjectPropertyValueChangingEventArgs(ELEMENTTYPE_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _elementType = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e
                        = new BusinessObjectPropertyValueChangedEventArgs(ELEMENTTYPE_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// Overrides the base member. It carries a length of 255 in its ColumnInfo, unlike the
        /// other columns.
        /// </summary>
        [FieldName("_lockedBySid"), PromptName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public override string LockedBySid
        {
            get { return _lockedBySid; }
            set
            {
                // Assigned directly, with no changing or changed events, so handlers are never
                // told about lock changes.
                _lockedBySid = value;
            }
        }

        [FieldName("_enabled"), PromptName(ENABLED_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool Enabled
        {
            get { return _enabled; }
            set
            {
                // Same cancellable pattern; the flag is stored as a plain column.
                bool oldValue = _enabled;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e
                        = new BusinessObjectPropertyValueChangingEventArgs(ENABLED_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _enabled = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e
                        = new BusinessObjectPropertyValueChangedEventArgs(ENABLED_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanged(e);
                }
            }
        }

        [FieldName("_notificationType"), PromptName(NOTIFICATIONTYPE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual int NotificationType
        {
            get { return _notificationType; }
            set
            {
                // The raw bitmask behind OutlookNotificationType. Writing here directly skips the
                // element-type rules applied there.
                int oldValue = _notificationType;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e
                        = new BusinessObjectPropertyValueChangingEventArgs(NOTIFICATIONTYPE_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }

                _notificationType = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e
                        = new BusinessObjectPropertyValueChangedEventArgs(NOTIFICATIONTYPE_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// Typed view of NotificationType. A value the current element type does not allow is
        /// dropped silently, with no exception.
        /// </summary>
        public OutlookNotificationTypes OutlookNotificationType 
        {
            get { return (OutlookNotificationTypes)NotificationType; }

            set
            {
                // Activity, MileStone and Summary accept any value. WorkPackage accepts anything
                // without AppointmentRequest. Every other element type accepts only exactly Email
                // or None. For example, a Document given Email|TaskRequest keeps its previous
                // value.
                if (ElementType == (int)ElementTypes.Activity || ElementType == (int)ElementTypes.MileStone || ElementType == (int)ElementTypes.Summary)
                    NotificationType = (int)value;

                else if (ElementType == (int)ElementTypes.WorkPackage && !value.HasFlag(OutlookNotificationTypes.AppointmentRequest))
                    NotificationType = (int)value;

                else if (value == OutlookNotificationTypes.Email || value == OutlookNotificationTypes.None)
                    NotificationType = (int)value;
            }
        }

        /// <summary>
        /// Reads the Email bit of the typed value.
        /// </summary>
        [PromptName(SENDEMAIL_PROPERTYNAME)]
        public bool SendEmail
        {
            get { return OutlookNotificationType.HasFlag(OutlookNotificationTypes.Email); }
            set
            {
                // Sets or clears only the Email bit, then writes the whole mask back through
                // OutlookNotificationType, so the element-type rules still apply. On a WorkPackage
                // with AppointmentRequest already set in the raw value, setting Email produces a
                // mask containing AppointmentRequest, which is rejected.
                if (value)
                    OutlookNotificationType = OutlookNotificationType | OutlookNotificationTypes.Email;
                else
                    OutlookNotificationType = OutlookNotificationType & ~OutlookNotificationTypes.Email;
            }
        }

        [PromptName(SENDTASKREQUEST_PROPERTYNAME)]
        public bool SendTaskRequest
        {
            get { return OutlookNotificationType.HasFlag(OutlookNotificationTypes.TaskRequest); }
            set
            {
                // On a Document that already has Email, setting TaskRequest produces
                // Email|TaskRequest, which is neither Email nor None. It is ignored and the getter
                // stays false.
                if (value)
                    OutlookNotificationType = OutlookNotificationType | OutlookNotificationTypes.TaskRequest;
                else
                    OutlookNotificationType = OutlookNotificationType & ~OutlookNotificationTypes.TaskRequest;
            }
        }
        
        [PromptName(SENDAPPOINTMENTREQUEST_PROPERTYNAME)]
        public bool SendAppointmentRequest
        {
            get { return OutlookNotificationType.HasFlag(OutlookNotificationTypes.AppointmentRequest); }
            set
            {
                // On a WorkPackage, setting this bit is always rejected, because the combined
                // value contains AppointmentRequest.
                if (value)
                    OutlookNotificationType = OutlookNotificationType | OutlookNotificationTypes.AppointmentRequest;
                else
                    OutlookNotificationType = OutlookNotificationType & ~OutlookNotificationTypes.AppointmentRequest;
            }
        }

        /// <summary>
        /// Cache for TypeName. It is filled on the first read and never reset, so a later change to
        /// ElementType leaves the cached label as it was.
        /// </summary>
        private string _typeName;
        [PromptName(TYPENAME_PROPERTYNAME)]
        public string TypeName
        {
            get
            {
                if (_typeName == null)
                {
                    // Element types share labels: the three planning kinds map to one resource
                    // string and both work-package kinds map to another.
                    switch ((ElementTypes)ElementType)
                    {
                        case ElementTypes.Activity:
                        case ElementTypes.MileStone:
                        case ElementTypes.Summary:
                            // Element types not listed leave _typeName null, so each read looks
                            // the value up again and returns null.
                            _typeName = ResourceManager.GetString("TYPE_PLANNING");
                            break;
                        case ElementTypes.ProjectNote:
                            _typeName = ResourceManager.GetString("TYPE_PROJECT");
                            break;
                        case ElementTypes.Document:
                            _typeName = ResourceManager.GetString("TYPE_DOCUMENT");
                            break;
                        case ElementTypes.WorkPackage:
                        case ElementTypes.WorkPackageNote:
                            _typeName = ResourceManager.GetString("TYPE_PLANNINGRESERVATION");
                            break;
                    }
                }

                return _typeName;
            }
        }
                
        /// <summary>
        /// Cache for Name. It is built once from the codes present at the first read.
        /// </summary>
        private string _name;
        [PromptName(NAME_PROPERTYNAME)]
        public string Name
        {
            get
            {
                if (_name == null)
                {
                    // Resource keys come from the numeric codes. For example, ElementType 3 and
                    // EventType 1 look up "ElementType_3" and "EventType_1", and the two results
                    // are joined by " - ".
                    _name = ResourceManager.GetString("ElementType_" + ElementType);
                    _name += " - ";
                    _name += ResourceManager.GetString("EventType_" + EventType);
                }

                return _name;
            }
        }

        /// <summary>
        /// The source object that AssignData reads from. It is not persisted, and it can be set
        /// only inside this assembly.
        /// </summary>
        public BusinessObject Initiator { get; internal set; }

        [MemberVisibility(Section.Notification)]
        public Contact ChangedBy{ get; private set; }

        /// <summary>
        /// Together with Initiator, this decides which path AssignData takes; its DisplayName
        /// becomes ResourceName.
        /// </summary>
        [MemberVisibility(Section.Notification)]
        public Contact Recipient { get; internal set; }
        
        /// <summary>
        /// The report fields below are filled only by the Assign overloads in this class, apart
        /// from the publicly settable ResourceName.
        /// </summary>
        [MemberVisibility(Section.Notification)]
        public string ProjectNumber { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string ProjectName { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string ProjectNote { get; private set; }
        [MemberVisibility(Section.Notification)]
        public DateTime ProjectStart { get; private set; }
        [MemberVisibility(Section.Notification)]
        public DateTime ProjectEnd { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string ProjectCompany { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string ProjectCategory { get; private set; }
        [MemberVisibility(Section.Notification)]
        public int ProjectPriority { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string ProjectState { get; private set; }
        [MemberVisibility(Section.Notification)]
        public bool IsProjectEndDateFixed { get; private set; }

        /// <summary>
        /// Always set from the current contact at the start of the dispatching Assign.
        /// </summary>
        [MemberVisibility(Section.Notification)]
        public string PlannerName { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string ResourceName { get; set; }
        /// <summary>
        /// One line per resource of the assigned planning.
        /// </summary>
        [MemberVisibility(Section.Notification)]
        public string ResourceList { get; private set; }

        [MemberVisibility(Section.Notification)]
        public string GroupName { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string DisplayName { get; private set; }


        [MemberVisibility(Section.Notification)]
        public string DownloadPath { get; private set; }
        [MemberVisibility(Section.Notification)]
        public bool IsSPSDocument { get; private set; }

        [MemberVisibility(Section.Notification)]
        public string Description { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string DescriptionRTF { get; private set; }
        /// <summary>
        /// Color flag of the planning, with 0 when the planning has none.
        /// </summary>
        [MemberVisibility(Section.Notification)]
        public int Flag { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string Location { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string Link { get; private set; }
        [MemberVisibility(Section.Notification)]
        public int Progress { get; private set; }
        [MemberVisibility(Section.Notification)]
        public double WorkAmount { get; private set; }
        [MemberVisibility(Section.Notification)]
        public DateTime StartDate { get; private set; }
        [MemberVisibility(Section.Notification)]
        public DateTime EndDate { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string PSPCode { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string Status { get; private set; }
        /// <summary>
        /// Comma-separated work package names. It is set only when the planning has at least one
        /// work package.
        /// </summary>
        [MemberVisibility(Section.Notification)]
        public string Workpackages { get; private set; }
        [MemberVisibility(Section.Notification)]
        public string Planning { get; private set; }

        #endregion

        #region Codes
        /// <summary>
        /// Gives access to the payload in decompressed form, while Data keeps it compressed.
        /// </summary>
        public byte[] UncompressedData
        {
            get 
            {
                // If decompression throws, the raw stored bytes are returned unchanged, so data
                // that was never compressed can still be read.
                try
                {
                    return BinaryUtils.DecompressArray(this.Data);
                }
                catch (Exception)
                {
                    return this.Data;
                }
            }
            set
            {
                // Compresses the value and writes it through the Data setter, so the usual change
                // events fire.
                this.Data = BinaryUtils.CompressArray(value);
            }
        }

        /// <summary>
        /// Static, so a single lock covers every Notification instance: only one notification text
        /// is rendered at a time, process-wide.
        /// </summary>
        static object _lockObject = new object();

        /// <summary>
        /// Returns a plain text representation of the notification, which very often comes in handy.
        /// </summary>
        /// <returns>A tuple with the first item being in plain text format, the second one being html.</returns>
        public Tuple<string, string> GetNotificationText()
        {
            lock (_lockObject)
            {
                using (NotificationUtils notificationUtils = new NotificationUtils(this))
                {
                    // The HTML is rendered once, and the plain-text version is derived from it, so
                    // both items describe the same content. Item1 is plain text and Item2 is HTML.
                    string htmlResultString = notificationUtils.GetNotficationText(ResultTextFormat.HTML);
                    return new Tuple<string, string>(TextConverter.HTMLToPlainText(htmlResultString), htmlResultString);
                }
            }
        }

        /// <summary>
        /// Das Notification-Binary in eine Datei schreiben.
        /// </summary>
        public void SaveToFile(string notificationFileName)
        {
            // Neu erstellen
            FileInfo f = new FileInfo(notificationFileName);
            // Any existing file is deleted first, because FileMode.CreateNew below throws when the
            // file already exists.
            if (f.Exists)
                try
                {
                    System.IO.File.Delete(notificationFileName);
                }
                catch (Exception ex)
                {
                    throw ex;
                }

            // CreateNew, so if another process creates the file between the delete and this call,
            // the call throws instead of overwriting.
            FileStream newFile = new FileStream(notificationFileName, FileMode.CreateNew);
            BinaryWriter writer = new BinaryWriter(newFile);
            // Writes the decompressed payload, or the raw bytes if decompression fails, as
            // described for UncompressedData.
            writer.Write(UncompressedData);
            writer.Close();
            newFile.Close();
        }

        /// <summary>
        /// Fills the report fields for one recipient. It takes the Assign path only when both
        /// Recipient and Initiator are set.
        /// </summary>
        public void AssignData()
        {
            if (Recipient != null && Initiator != null)
            {
                // ResourceName is set before the dispatch, and none of the Assign overloads write
                // it, so the recipient's name is kept.
                ResourceName = Recipient.DisplayName;
                Assign(Initiator);
            }
            else
            {
                // If either Recipient or Initiator is missing, the object is handed to
                // BusinessObjectBase.GenerateBusinessObject with true.
                BusinessObjectBase.GenerateBusinessObject(this, true);
            }
        }

        /// <summary>
        /// Dispatches on the runtime type of the initiator. The checks run in the order shown and
        /// the first match wins, so a type that satisfies several checks is handled by the
        /// earliest.
        /// </summary>
        private void Assign(BusinessObject notifyItem)
        {
            // Runs before the type checks, so PlannerName is set even for a Contact or an
            // unmatched type, which get nothing else.
            Contact currentContact = Contact.CurrentContact;
            PlannerName = currentContact.DisplayName;

            if (notifyItem is Contact)
            {
                return;
            }
            else if (notifyItem is PlanningReservation)
            {
                // The cast gives a statically typed argument, so overload resolution picks the
                // specific Assign instead of calling this one again.
                Assign(notifyItem as PlanningReservation);
            }
            else if (notifyItem is Planning)
            {
                Assign(notifyItem as Planning);
            }
            else if (notifyItem is Document)
            {
                Assign(notifyItem as Document);
            }
            else if (notifyItem is ProjectNote)
            {
                Assign(notifyItem as ProjectNote);
            }
            else if (notifyItem is PlanningReservationNote)
            {
                Assign(notifyItem as PlanningReservationNote);
            }
            else if (notifyItem is PlanningPublication)
            {
                Assign(notifyItem as PlanningPublication);
            }            
           
        }

        /// <summary>
        /// Assigns the planning first and the recipient project second. Assign(Planning) already
        /// fills the planning's own project fields, so the recipient project's values overwrite
        /// them.
        /// </summary>
        private void Assign(PlanningPublication publication)
        {
            Assign(publication.InitiatorPlanning);
            Assign(publication.RecipientProject);
        }

        private void Assign(Document document)
        {
            // The comparison with true maps null as well as false to false.
            if(document.IsSPSDocument == true)
                IsSPSDocument = true;
            else
                IsSPSDocument = false;
            
            DownloadPath = document.DownloadPath;
            DisplayName = document.FullName;
            Description = document.Note;
            DescriptionRTF = document.NoteRTF;
            Status = document.State;
            // The project fields are filled only when the document has a project; otherwise they
            // keep their previous values.
            Project project = document.Project;
            if (project != null)
                Assign(project);
        }

        private void Assign(PlanningReservationNote note)
        {
            Description = note.Note;
            DescriptionRTF = note.NoteRTF;
          
            // DisplayName is set only when the note has a work package.
            if(note.WorkPackage != null)
                DisplayName = note.WorkPackage.Name;

            Project project = note.Project;
            if (project != null)
                Assign(project);
        }

        /// <summary>
        /// Copies the note text and then, if a project exists, the project fields.
        /// </summary>
        private void Assign(ProjectNote note)
        {
            Description = note.Note;
            DescriptionRTF = note.NoteRTF;

            Project project = note.Project;
            if (project != null)
                Assign(project);
        }

        /// <summary>
        /// The planning, or failing that a parent Project, is assigned first. The work-package
        /// values that follow then overwrite DisplayName, Description, DescriptionRTF, WorkAmount,
        /// StartDate and EndDate.
        /// </summary>
        private void Assign(PlanningReservation workPackage)
        {
            Planning planning = workPackage.Planning;
            if (planning != null)
				Assign(planning);
            else
			{
				// Used only when there is no planning. If Parent is not a Project, the project
				// fields stay unset.
				Project project = workPackage.Parent as Project;
				if (project != null)
					Assign(project);
			}
            

            this.DisplayName = workPackage.Name;
            this.GroupName = workPackage.GroupName;
            this.Description = workPackage.Description;
            this.DescriptionRTF = workPackage.DescriptionRTF;
            this.WorkAmount = workPackage.WorkAmount;
            // With a planning, the dates come from the planning. Without one, the work package's
            // nullable dates are used, with DateTime.MinValue when they are null.
            this.EndDate = planning == null ? workPackage.EndDateTime ?? DateTime.MinValue : planning.EndDateTime;
            this.StartDate = planning == null ? workPackage.StartDateTime ?? DateTime.MinValue : planning.StartDateTime;
            if (workPackage.Planning != null)
                this.Planning = workPackage.Planning.Name;


            // Link receives the names of the attached documents, each followed by a newline, for
            // example "A.pdf\nB.docx\n", or an empty string when there are none.
            System.Text.StringBuilder docList = new System.Text.StringBuilder();
            foreach (Document document in workPackage.Documents)
            {
                docList.Append(document.FullName + "\n");
            }
            Link = docList.ToString();
        }

        private void Assign(Planning planning)
        {
            this.DisplayName = planning.DisplayName;
            this.Flag = planning.ColorFlag ?? 0;
            // Summary elements get an empty Location and, below, Progress 0, whatever values the
            // planning holds.
            this.Location = planning.ElementType == ElementTypes.Summary ? String.Empty : planning.Location;
            this.Description = planning.Description;
            this.DescriptionRTF = planning.DescriptionRTF;

            // When the list is null or empty, Workpackages is not touched.
            if (planning.WorkPackages != null && planning.WorkPackages.Count > 0)
                this.Workpackages = String.Join(", ", planning.WorkPackages.Select(p => p.Name));

            this.Progress = planning.ElementType == ElementTypes.Summary ? 0 : planning.Progress ?? 0;
            this.WorkAmount = planning.WorkAmount;
            this.StartDate = planning.StartDateTime;
            this.EndDate = planning.EndDateTime;
            this.PSPCode = planning.PSPCode;


            // Projekt
            Project project = planning.Project;
            System.Text.StringBuilder rl = new System.Text.StringBuilder();
            // Resources of type "EX" appear by name only. All others appear as "Name (email)".
            // Every entry ends with a newline.
            foreach (Contact c in planning.Resources)
                if (c.Type == "EX")
                    rl.Append(String.Format("{0}\n", c.DisplayName));
                else
                    rl.Append(String.Format("{0} ({1})\n", c.DisplayName, c.Email));

            this.ResourceList = rl.ToString();

            // The project fields are filled last, and only when the planning has a project.
            if (project != null)
                Assign(project);
        }

        private void Assign(Project project)
        {
            // The null check lets callers pass a project that may be missing.
            if (project != null)
            {
                this.ProjectName = project.Name;
                this.ProjectNumber = project.Number;
                this.ProjectNote = project.Note;
                this.ProjectStart = project.StartDate;
                this.ProjectEnd = project.EndDate;
                this.ProjectCompany = project.ClientNumberName;
                System.Text.StringBuilder category = new System.Text.StringBuilder();
                // Category names are joined with a trailing space, for example "Alpha Beta ".
                foreach (Category c in project.Categories)
                    category.Append(c.Name + " ");

                this.ProjectCategory = category.ToString();
                // A null priority becomes 0.
                this.ProjectPriority = project.Priority ?? 0;
                this.ProjectState = project.StatusLabel;
                this.IsProjectEndDateFixed = project.IsEndDateFixed;
            }
        }

        #endregion
    }
}
