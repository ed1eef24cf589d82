/*
 * Stores an e-mail template record (its key, name, content bytes, a lock holder and four text
 * rules) and turns those rules into address lists and a subject line for a parent project. The
 * tracked property setters raise a cancellable changing event and a changed event, but only while
 * the object is attached. When the parent is a Project, AssignData copies each Project property
 * whose name and type match onto this object's read-only mirror properties. GetRecipients,
 * GetCCRecipients, GetBCCRecipients and GetSubject read that parent Project whenever their rule is
 * not empty. Content goes through UncompressedData, which compresses on write and decompresses on
 * read, and SaveToFile and LoadFromFile both use it.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The fields marked with ColumnInfo are the stored columns. The project mirror properties
    /// further down carry no ColumnInfo; they only hold values copied in by AssignFields.
    /// </summary>
    [Serializable()]
    [DoNotObfuscateType]
    [TableInfo(typeof(EmailTemplate), true)]
    public class EmailTemplate : BusinessObjectBase, IComparable<EmailTemplate>, IReportTemplate, IBusinessObject
    {
        #region Property Name Constants

        /// <summary>
        /// These names are passed to the change events and the attributes below. AssignFields also
        /// compares reflected property names against NAME_PROPERTYNAME, so each constant must match
        /// its property's name exactly.
        /// </summary>
        public const string EMAILTEMPLATEID_PROPERTYNAME = "EmailTemplateId";

        public const string NAME_PROPERTYNAME = "Name";

        public const string DATA_PROPERTYNAME = "Data";

        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

        public const string RECIPIENTRULE_PROPERTYNAME = "RecipientRule";

        public const string CCRECIPIENTRULE_PROPERTYNAME = "CCRecipientRule";

        public const string BCCRECIPIENTRULE_PROPERTYNAME = "BCCRecipientRule";

        public const string SUBJECTRULE_PROPERTYNAME = "SubjectRule";

        #endregion

        #region Private Fields

        /// <summary>
        /// Key column. The parameterless constructor fills it with a new Guid, and only this class
        /// can change it, because the property setter is private.
        /// </summary>
        [PropertyName(EmailTemplate.EMAILTEMPLATEID_PROPERTYNAME)]
        [ColumnInfo(isKey: true, allowNull: false)] 
        private System.Guid _emailTemplateId;
        
        [PropertyName(EmailTemplate.NAME_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: false)] 
        private string _name;
        
        /// <summary>
        /// When written through UncompressedData this holds compressed bytes. The Data setter
        /// stores whatever array it is given, without changing it.
        /// </summary>
        [PropertyName(EmailTemplate.DATA_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: false)] 
        private byte[] _data;
        
        /// <summary>
        /// Written by the LockedBySid override, which raises no change events.
        /// </summary>
        [PropertyName(EmailTemplate.LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: true)] 
        private string _lockedBySid;
        
        /// <summary>
        /// Recipient rules are free text with placeholders such as "&lt;PROJECT_MANAGER_1&gt;" or
        /// "&lt;CUSTOMER_ALL&gt;". ReplaceTags fills them from the parent Project's contact lists.
        /// </summary>
        [PropertyName(EmailTemplate.RECIPIENTRULE_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: true)] 
        private string _recipientRule;
        
        [PropertyName(EmailTemplate.CCRECIPIENTRULE_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: true)] 
        private string _cCRecipientRule;
        
        [PropertyName(EmailTemplate.BCCRECIPIENTRULE_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: true)] 
        private string _bCCRecipientRule;
        
        /// <summary>
        /// Subject text with placeholders such as "&lt;PROJECT_NAME&gt;". GetSubject replaces them
        /// with values from the parent Project.
        /// </summary>
        [PropertyName(EmailTemplate.SUBJECTRULE_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: true)] 
        private string _subjectRule;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Each new template gets a fresh key at once, so two unsaved templates never share an id.
        /// </summary>
        public EmailTemplate()
        {
            _emailTemplateId = Guid.NewGuid();
        }

        /// <summary>
        /// Chaining to this() assigns the new key before the parent is attached.
        /// </summary>
        public EmailTemplate(BusinessObject parent) : this()
        {
            this.SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Deserialization constructor. It marks the object as deserialized so the base class can
        /// tell it apart from a new one.
        /// </summary>
        public EmailTemplate(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.ObjectState = BusinessObjectState.Deserialized;
        }

        #endregion
         
        [FieldName("_emailTemplateId")]
        [PromptName(EMAILTEMPLATEID_PROPERTYNAME)]
        [ColumnInfo(isKey: true, allowNull: false)]
        public virtual System.Guid EmailTemplateId
        {
            get { return this._emailTemplateId; }
            // Like all tracked setters here, the changing event can cancel the change. Events fire
            // only when the object is attached and the value really changes. Data compares array
            // references, so putting in a new array with equal bytes still counts as a change.
            private set
            {
                System.Guid oldValue = this._emailTemplateId;
                // On a detached object the field is written silently, with no event and no chance
                // to cancel.
                if (this.IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(EMAILTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        // A cancelled change leaves the field as it was and raises no changed
                        // event.
                        return;
                    }
                }
                this._emailTemplateId = value;
                // The same condition is checked again because oldValue still holds the previous
                // key. The changed event can then report both the old and the new value.
                if (this.IsAttached && oldValue != value)
                {
                    var args2 = new BusinessObjectPropertyValueChangedEventArgs(EMAILTEMPLATEID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(args2);
                }
            }
        }

        [FieldName("_name")]
        [PromptName(NAME_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: false, sizeMax: 255)]
        public virtual string Name
        {
            get { return this._name; }
            set
            {
                string oldValue = this._name;
                // String != compares text, not references. Setting an equal string on an attached
                // object therefore raises no events.
                if (this.IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                this._name = value;
                if (this.IsAttached && oldValue != value)
                {
                    var args2 = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(args2);
                }
            }
        }

        [FieldName("_data")]
        [PromptName(DATA_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: false)]
        public virtual byte[] Data
        {
            get { return this._data; }
            set
            {
                byte[] oldValue = this._data;
                if (this.IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DATA_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                this._data = value;
                if (this.IsAttached && oldValue != value)
                {
                    var args2 = new BusinessObjectPropertyValueChangedEventArgs(DATA_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(args2);
                }
            }
        }

        [FieldName("_lockedBySid")]
        [PromptName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: true, sizeMax: 255)]
        public override string LockedBySid
        {
            get { return this._lockedBySid; }
            // Unlike the other stored columns, this setter writes straight to the field. Changes
            // here raise no changing or changed event and cannot be cancelled by a handler.
            set { this._lockedBySid = value; }
        }

        [FieldName("_recipientRule")]
        [PromptName(RECIPIENTRULE_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: true, sizeMax: 1000)]
        public virtual string RecipientRule
        {
            get { return this._recipientRule; }
            set
            {
                string oldValue = this._recipientRule;
                if (this.IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(RECIPIENTRULE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                this._recipientRule = value;
                if (this.IsAttached && oldValue != value)
                {
                    var args2 = new BusinessObjectPropertyValueChangedEventArgs(RECIPIENTRULE_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(args2);
                }
            }
        }

        [FieldName("_cCRecipientRule")]
        [PromptName(CCRECIPIENTRULE_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: true, sizeMax: 1000)]
        public virtual string CCRecipientRule
        {
            get { return this._cCRecipientRule; }
            set
            {
                string oldValue = this._cCRecipientRule;
                if (this.IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CCRECIPIENTRULE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                this._cCRecipientRule = value;
                if (this.IsAttached && oldValue != value)
                {
                    var args2 = new BusinessObjectPropertyValueChangedEventArgs(CCRECIPIENTRULE_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(args2);
                }
            }
        }

        [FieldName("_bCCRecipientRule")]
        [PromptName(BCCRECIPIENTRULE_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: true, sizeMax: 1000)]
        public virtual string BCCRecipientRule
        {
            get { return this._bCCRecipientRule; }
            set
            {
                string oldValue = this._bCCRecipientRule;
                if (this.IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(BCCRECIPIENTRULE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                this._bCCRecipientRule = value;
                if (this.IsAttached && oldValue != value)
                {
                    var args2 = new BusinessObjectPropertyValueChangedEventArgs(BCCRECIPIENTRULE_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(args2);
                }
            }
        }

        [FieldName("_subjectRule")]
        [PromptName(SUBJECTRULE_PROPERTYNAME)]
        [ColumnInfo(isKey: false, allowNull: true, sizeMax: 1000)]
        public virtual string SubjectRule
        {
            get { return this._subjectRule; }
            set
            {
                string oldValue = this._subjectRule;
                if (this.IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(SUBJECTRULE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                this._subjectRule = value;
                if (this.IsAttached && oldValue != value)
                {
                    var args2 = new BusinessObjectPropertyValueChangedEventArgs(SUBJECTRULE_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(args2);
                }
            }
        }

        /// <summary>
        /// Null when the parent is not a Project. GetRecipients and GetSubject need it set whenever
        /// their rule is not empty.
        /// </summary>
        public Project Project
        {
            get { return Parent as Project; }
        }

        /// <summary>
        /// This property and the ones below store no column. AssignFields fills each one whose name
        /// and type match a Project property, and leaves the rest at their default values until
        /// then.
        /// </summary>
        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual Guid ProjectId { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string ProjectName { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string NumberPrefix { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual int? NumberIncremential { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string NumberSuffix { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string Number { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public string ClientName { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public string ClientNumber { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual Guid? ProjectStatusId { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual int? Priority { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual int LockMode { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual System.DateTime StartDate { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual System.DateTime EndDate { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual bool IsEndDateFixed { get; private set; }

        /// <summary>
        /// AssignFields first copies this by name match, then overwrites it from the project's
        /// LastProjectNoteRTF. Note is handled the same way from LastProjectNote.
        /// </summary>
        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string NoteRTF { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string Note { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string NoteChangedByName { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual DateTime? NoteChangedDateTime { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string CreatedByName { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual DateTime? CreatedDateTime { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string LastChangedByName { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual DateTime? LastChangedDateTime { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string ClosedByName { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual DateTime? ClosedDateTime { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual bool Private { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual bool? IsRecycled { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual bool IsArchived { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string DocumentFolder { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual bool? IsSPSDocumentStore { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string SPSSite { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string SPSDocumentLibrary { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string SPSSubfolders { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual DateTime? FirstNotCompletedPlanningDate { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string FirstManager { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string FirstTeamMember { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string FirstCustomer { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string FirstPartner { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string FirstAdditionalContact { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual double PlannedRevenues { get; private set; }

        /// <summary>
        /// AssignFields sets this from the project's AmountPlannedCostsResources before its
        /// name-matching loop. The loop overwrites it if Project has a PlannedCostsResources
        /// property of the same type; ActivityCostAmount and PlannedCostsOther are handled the same
        /// way.
        /// </summary>
        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual double? PlannedCostsResources { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual double? PlannedCostsOther { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual double? ActivityCostAmount { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual double CostsOther { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual double Revenues { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual bool? AllPositionsBilled { get; private set; }

        /// <summary>
        /// AssignFields can copy this list from the project when the name and type match. The tag
        /// methods do not use this copy; ReplaceTags reads the Project's own contact lists.
        /// </summary>
        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual BusinessObjectList<Contact> ManagerContacts
        {
            get;
            set;
        }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual BusinessObjectList<Contact> ReviewerContacts
        {
            get;
            set;
        }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual BusinessObjectList<Contact> CustomerContacts
        {
            get;
            private set;
        }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual BusinessObjectList<Contact> PartnerContacts
        {
            get;
            private set;
        }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual BusinessObjectList<Contact> EmployeeContacts
        {
            get;
            private set;
        }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual BusinessObjectList<Contact> AdditionalContacts
        {
            get;
            private set;
        }

        [MemberVisibility(Section.LargeFormViewProject)]
        public virtual string DivisionName { get; private set; }

        [MemberVisibility(Section.LargeFormViewProject)]
        public string StatusLabel { get; private set; }

        #region Regulair Methods

        /// <summary>
        /// Each call creates a new model and asks it for a loader of this type, so callers get a
        /// separate loader every time.
        /// </summary>
        public static BusinessObjectDataLoader<EmailTemplate> GetLoader()
        {
            return new GarraToPMModel().GetLoader<EmailTemplate>();
        }

        /// <summary>
        /// Returns the decompressed Data array
        /// </summary>
        public byte[] UncompressedData
        {
            get
            {
                try
                {
                    // Decompresses the stored bytes on every read. Nothing is cached, so each
                    // access repeats the work.
                    return BinaryUtils.DecompressArray(Data);
                }
                catch (Exception)
                {
                    // If decompression throws for any reason, the raw bytes are returned
                    // unchanged. Content that was stored without compression therefore still reads
                    // back as-is.
                    return Data;
                }
            }
            set
            {
                // Compresses the new content and assigns it through the Data setter. On an
                // attached object this raises the Data change events, and a handler can cancel
                // them.
                Data = BinaryUtils.CompressArray(value);
            }
        }

        /// <summary>
        /// stores the the uncompressed data element into a file
        /// </summary>
        /// <param name="notificationFileName">file name of the resulting file</param>
        public void SaveToFile(string notificationFileName)
        {


            // The file receives the uncompressed content, so LoadFromFile can read it back and
            // compress it again.
            FileInfo file = new FileInfo(notificationFileName);


            //if the file exists delete it
            if (file.Exists)
            {
                try
                {
                    // The existing file must be removed first, because FileMode.CreateNew below
                    // throws if the path already exists.
                    System.IO.File.Delete(notificationFileName);
                }
                catch (Exception e)
                {
                    throw e;
                }
            }


            //Create filestream for writing
            FileStream fs = new FileStream(notificationFileName, FileMode.CreateNew);

            //create binary writer object
            BinaryWriter writer = new BinaryWriter(fs);

            //write data and close
            writer.Write(UncompressedData);
            // Closing the writer flushes its buffered bytes into the file stream. Without this,
            // the file could be left short.
            writer.Close();
            fs.Close();
        }

        /// <summary>
        /// loads a file into the data element
        /// </summary>
        /// <param name="fileName">the file to load</param>
        public void LoadFromFile(string fileName)
        {
            // If no file exists at the path, the method returns quietly and leaves Data unchanged.
            var file = new FileInfo(fileName);

            // The existence check and the length come from the FileInfo snapshot taken above. The
            // read uses that length as the number of bytes to take.
            if (file.Exists)
            {
                //Create filestream for reading
                using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    //Get File length
                    long fileLength = file.Length;

                    //create binary reader object
                    using (BinaryReader reader = new BinaryReader(fs))
                    {
                        //read data
                        UncompressedData = reader.ReadBytes((int)fileLength);
                        reader.Close();
                    }
                    fs.Close();
                }
            }
        }
        #endregion

        #region Tags evaluation

        /// <summary>
        /// Handles mailtemplate tagging 
        /// </summary>
        public void AssignData()
        {
            // Project is the parent cast to Project. A parent of any other type, or no parent at
            // all, takes the else branch and no project values are copied.
            if (this.Project != null)
                AssignFields(this.Project);
            else
                BusinessObjectBase.GenerateBusinessObject<EmailTemplate>(this, true);
        }

        /// <summary>
        /// Assigns project data to mailtemplate matching properties
        /// </summary>
        /// <param name="project"></param>
        private void AssignFields(Project project)
        {

            // Reflects over this object's runtime type. Properties declared in a subclass are
            // included, depending on the library's binding flags.
            PropertyInfo[] propertyInfoArr = this.GetType().GetProperties(BusinessObjectBindingFlags.InstanceProperties);
            // These three come from differently named project properties, so the name-matching
            // loop below would never fill them.
            ActivityCostAmount = project.AmountActivityCosts;
            PlannedCostsOther = project.AmountPlannedCostsOther;
            PlannedCostsResources = project.AmountPlannedCostsResources;
            PlannedCostsResources = project.AmountPlannedCostsResources;
            foreach (PropertyInfo pi in propertyInfoArr)
            {
                    // CanWrite is true even when the setter is private, and PropertyInfo.SetValue
                    // calls non-public setters. The mirror properties with private set are filled
                    // here.
                    if (pi.CanWrite)
                    {
                        // Looks the name up on the project's runtime type. GetProperty(string)
                        // throws AmbiguousMatchException if that type has more than one property
                        // with the name.
                        PropertyInfo piProject = project.GetType().GetProperty(pi.Name);

                        if (piProject != null)
                        {
                            // The types must match exactly, so a Guid project property is not
                            // copied into a Guid? template property. In the same way, an int?
                            // value never fills an int property.
                            if (piProject.PropertyType == pi.PropertyType)
                            {
                                // Runs the project property's getter for every matched property.
                                // Any side effect or exception in that getter happens here.
                                object value = piProject.GetValue(project, null);
                                // Name is skipped so the template keeps its own name. The
                                // project's name goes to ProjectName instead, a few lines below.
                                if (pi.Name != NAME_PROPERTYNAME)
                                    pi.SetValue(this, value, null);
                            }
                        }
                    }
            }
            // These assignments come after the loop, so they win over anything the loop wrote to
            // the same properties.
            this.ProjectName = project.Name;
            this.Note = project.LastProjectNote;
            this.NoteRTF = project.LastProjectNoteRTF;

            // The project is made the parent only after the copy, so Project and the tag methods
            // point to it afterwards.
            SetParentBusinessObject(project);
        }

        /// <summary>
        /// Returns "TO" mailaddresses semicolon separated
        /// </summary>
        /// <returns></returns>
        public string GetRecipients()
        {
            // A null or empty rule returns String.Empty without touching Project. Any other rule
            // needs a Project parent with its contact lists set.
            string emails = this.RecipientRule;

            if (String.IsNullOrEmpty(emails))
                return String.Empty;
            // Text outside the placeholders is kept. Each filled address ends in "; ", so the
            // result can end with a trailing separator.
            emails = ReplaceTags(emails);

            return emails;
        }

        /// <summary>
        /// Returns "CC" mailaddresses semicolon separated
        /// </summary>
        /// <returns></returns>
        public string GetCCRecipients()
        {

            // Same steps as GetRecipients, applied to the CC rule.
            string emails = this.CCRecipientRule;

            if (String.IsNullOrEmpty(emails))
                return String.Empty;
            emails = ReplaceTags(emails);

            return emails;
        }

        /// <summary>
        /// Returns "BCC" mailaddresses semicolon separated
        /// </summary>
        /// <returns></returns>
        public string GetBCCRecipients()
        {
            // Same steps as GetRecipients, applied to the BCC rule.
            string emails = this.BCCRecipientRule;

            if (String.IsNullOrEmpty(emails))
                return String.Empty;
            emails = ReplaceTags(emails);

            return emails;
        }

        /// <summary>
        /// The roles are replaced one after another on the same string. Project must not be null
        /// here, and each of its contact lists must be set, or the call throws.
        /// </summary>
        private string ReplaceTags(string inputString)
        {
            // Each role's tags start with "<" followed by the full role name. Because of that, no
            // role's tag pattern can match part of another role's tag, and replacing one role
            // leaves the others' tags intact.
            inputString = ReplaceTag(inputString, "PROJECT_MANAGER", Project.ManagerContacts);
            inputString = ReplaceTag(inputString, "TEAM_MEMBER", Project.EmployeeContacts);
            inputString = ReplaceTag(inputString, "CUSTOMER", Project.CustomerContacts);
            inputString = ReplaceTag(inputString, "PARTNER", Project.PartnerContacts);
            inputString = ReplaceTag(inputString, "ADDITIONAL", Project.AdditionalContacts);
            inputString = ReplaceTag(inputString, "REVIEWER", Project.ReviewerContacts);

            return inputString;
        }

        /// <summary>
        /// Replaces project placeholders in the subject rule. A null or empty rule returns an empty
        /// string before Project is touched. Any other rule needs a parent Project.
        /// </summary>
        public string GetSubject()
        {
            string emails = this.SubjectRule;

            if (String.IsNullOrEmpty(emails))
                return String.Empty;

            // Replace matches ordinal and case-sensitive, so "<project_name>" is not replaced. A
            // null project value removes the placeholder instead of inserting text.
            emails = emails.Replace("<PROJECT_NAME>", Project.Name);
            emails = emails.Replace("<PROJECT_NUMBER>", Project.Number);
            emails = emails.Replace("<COMPANY_NAME>", Project.ClientName);
            emails = emails.Replace("<COMPANY_NUMBER>", Project.ClientNumber);
            emails = emails.Replace("<DIVISION>", Project.DivisionName);

            return emails;
        }
        
        /// <summary>
        /// Fills one role's placeholders in a recipient rule. Each contact at list index i fills
        /// the numbered tag i + 1, so "&lt;PROJECT_MANAGER_1&gt;" is the first contact in the list.
        /// A contact with no e-mail, or of type "FAX", is skipped, but its number still counts.
        /// Example: contacts [no mail, a@x, b@x] fill "&lt;TAG_2&gt;" with "a@x; " and
        /// "&lt;TAG_3&gt;" with "b@x; ", while "&lt;TAG_1&gt;" stays for the cleanup pass below.
        /// </summary>
        private string ReplaceTag(string tagedString, string tag, BusinessObjectList<Contact> contacts)
        {
            string mails = string.Empty;
            // A null contacts list throws here. An empty list skips the loop, so every numbered
            // tag from 1 to 5 and the "_ALL" tag become empty.
            for (int i = 0; i < contacts.Count; i++)
            {
                // The type check is an exact, case-sensitive match on "FAX". A contact of type
                // "Fax" with an address is still used.
                if (contacts[i].Type != @"FAX" && !string.IsNullOrEmpty(contacts[i].Email))
                {
                    int loop = i + 1;
                    // Every filled address ends in "; ", so several tags placed next to each other
                    // still join into one semicolon-separated list.
                    tagedString = tagedString.Replace("<" + tag + "_" + loop + ">", contacts[i].Email + @"; ");
                    // Collects the usable addresses in list order for the "_ALL" tag. This happens
                    // even when the numbered tag for that contact does not appear in the rule.
                    mails += contacts[i].Email + @"; ";
                }
            }

            // Clears numbered tags 1 to 5 that no contact filled, so the result holds no unfilled
            // placeholder of these numbers. A tag numbered 6 or higher with no matching contact
            // stays in the text as it is.
            for (int i = 1; i < 6; i++)
            {
                // Example: with tag "CUSTOMER" and a single usable contact, "<CUSTOMER_1>" was
                // already filled. This pass then removes "<CUSTOMER_2>" through "<CUSTOMER_5>".
                tagedString = tagedString.Replace("<" + tag + "_" + i + ">", String.Empty);
            }
            // The "_ALL" tag gets every usable address in list order. Each address ends in "; ",
            // so the list has a trailing separator, and an empty role gives an empty string.
            tagedString = tagedString.Replace("<" + tag + "_" + "ALL" + ">", mails);

            return tagedString;
        }

        #endregion

        #region IComparable<EmailTemplate> Members

        /// <summary>
        /// Orders templates by Name with the current culture. A null argument sorts first, and a
        /// null Name on this object throws.
        /// </summary>
        int IComparable<EmailTemplate>.CompareTo(EmailTemplate obj)
        {
            if (obj == null)
                return 1;
            else
                return this.Name.CompareTo(obj.Name);
        }

        #endregion
    }
}
