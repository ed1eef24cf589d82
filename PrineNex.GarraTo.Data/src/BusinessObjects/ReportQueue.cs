/*
 * Holds one persisted report-queue record: its id, start and done times, creator and creation
 * time, optional document and project ids, a filter id, error text, name, language, export format
 * and progress. Each field is paired with a property-name constant and attribute metadata, and its
 * public property wraps the field in a setter. While the object is attached, that setter raises a
 * cancellable changing event before the write and a changed event after it, using
 * OnPropertyValueChanging and OnPropertyValueChanged from BusinessObjectBase. Instances start with
 * a fresh id, optionally under a parent, or are rebuilt from serialization data in the Added
 * state; GetLoader supplies loaders for the type.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using System;
    using System.Runtime.Serialization;
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Data.BusinessObjects.MetaData;
    using System.Data.SqlTypes;

    /// <summary>
    /// Serializable pairs with the SerializationInfo constructor below, and TableInfo names this
    /// same type.
    /// </summary>
    [Serializable, DoNotObfuscateType, TableInfo(typeof(ReportQueue))]
    public class ReportQueue : BusinessObjectBase
    {

        /// <summary>
        /// Each *_PROPERTYNAME constant is used in three places: the field's PropertyName
        /// attribute, the property's PromptName attribute, and the event args its setter raises.
        /// Changing one string therefore changes all three together.
        /// </summary>
        public const string REPORTQUEUEID_PROPERTYNAME = "ReportQueueId";

        /// <summary>
        /// This id field is the only one whose ColumnInfo first argument is true, matching the
        /// property attribute further down; keep the two in step when editing.
        /// </summary>
        [ColumnInfo(true, false)]
        [PropertyName(REPORTQUEUEID_PROPERTYNAME)]
        private Guid _reportQueueId;
        public const string STARTDATETIME_PROPERTYNAME = "StartDateTime";

        /// <summary>
        /// Across the fields, ColumnInfo's second argument is true on both Nullable&lt;DateTime&gt;
        /// fields, both Nullable&lt;Guid&gt; fields and ErrorMessage. Name and ExportFormat are
        /// also strings but are marked false.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(STARTDATETIME_PROPERTYNAME)]
        private System.Nullable<DateTime> _startDateTime;
        public const string DONEDATETIME_PROPERTYNAME = "DoneDateTime";

        [ColumnInfo(false, true)]
        [PropertyName(DONEDATETIME_PROPERTYNAME)]
        private System.Nullable<DateTime> _doneDateTime;
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

        [ColumnInfo(false, false)]
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        private Guid _createdByContactId;
        public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";

        /// <summary>
        /// A plain DateTime rather than a nullable one, so until assigned it holds
        /// default(DateTime), which is DateTime.MinValue.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(CREATEDDATETIME_PROPERTYNAME)]
        private DateTime _createdDateTime;
        public const string DOCUMENTID_PROPERTYNAME = "DocumentId";

        [ColumnInfo(false, true)]
        [PropertyName(DOCUMENTID_PROPERTYNAME)]
        private System.Nullable<Guid> _documentId;
        public const string PROJECTID_PROPERTYNAME = "ProjectId";

        [ColumnInfo(false, true)]
        [PropertyName(PROJECTID_PROPERTYNAME)]
        private System.Nullable<Guid> _projectId;
        public const string REPORTFILTERID_PROPERTYNAME = "ReportFilterId";

        [ColumnInfo(false, false)]
        [PropertyName(REPORTFILTERID_PROPERTYNAME)]
        private Guid _reportFilterId;
        public const string ERRORMESSAGE_PROPERTYNAME = "ErrorMessage";

        [ColumnInfo(false, true)]
        [PropertyName(ERRORMESSAGE_PROPERTYNAME)]
        private string _errorMessage;
        public const string NAME_PROPERTYNAME = "Name";

        [ColumnInfo(false, false)]
        [PropertyName(NAME_PROPERTYNAME)]
        private string _name;
        public const string LANGUAGE_PROPERTYNAME = "Language";

        [ColumnInfo(false, false)]
        [PropertyName(LANGUAGE_PROPERTYNAME)]
        private int _language;
        public const string EXPORTFORMAT_PROPERTYNAME = "ExportFormat";

        [ColumnInfo(false, false)]
        [PropertyName(EXPORTFORMAT_PROPERTYNAME)]
        private string _exportFormat;
        public const string PROGRESS_PROPERTYNAME = "Progress";

        [ColumnInfo(false, false)]
        [PropertyName(PROGRESS_PROPERTYNAME)]
        private int _progress;

        /// <summary>
        /// The new Guid is written straight to the field, not through the private setter, so no
        /// change events fire during construction.
        /// </summary>
        public ReportQueue()
            : base()
        {
            this._reportQueueId = Guid.NewGuid();
        }

        /// <summary>
        /// Chains to this() so the object already has its new id before SetParentBusinessObject
        /// runs.
        /// </summary>
        public ReportQueue(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Calls base(info, context) and not this(), so this constructor creates no new Guid. It
        /// then sets ObjectState to Added regardless of what the base constructor left there.
        /// </summary>
        public ReportQueue(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.ObjectState = BusinessObjectState.Added;
        }

        /// <summary>
        /// Hides the base GetLoader with "new static", so the loader is built from a
        /// GarraToPMModel for this type only. Code that calls the base method through the base
        /// type does not reach this one.
        /// </summary>
        public new static BusinessObjectDataLoader<ReportQueue> GetLoader()
        {
            // Nothing is cached here, so each call constructs a fresh GarraToPMModel before asking
            // it for the loader.
            GarraToPMModel model = new GarraToPMModel();

            return model.GetLoader<ReportQueue>();
        }

        /// <summary>
        /// The setter is private, so after construction only code inside this class can change the
        /// id.
        /// </summary>
        [ColumnInfo(true, false)]
        [FieldName("_reportQueueId")]
        [PromptName(REPORTQUEUEID_PROPERTYNAME, null, false, false)]
        public virtual Guid ReportQueueId
        {
            get
            {
                return this._reportQueueId;
            }
            private set
            {
				// Every setter in this class follows the same steps. Events fire only when
				// IsAttached is true and the value differs, so a detached object takes any value
				// silently. A changing handler that sets Cancel keeps the old value and skips the
				// changed event by returning early. Assigning an equal value rewrites the field
				// with no events.
				Guid oldValue = this._reportQueueId;
				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(REPORTQUEUEID_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                // The write happens between the two events, so changing handlers still read the
                // old id and changed handlers read the new one.
                this._reportQueueId = value;

				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(REPORTQUEUEID_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }

        [ColumnInfo(false, true)]
        [FieldName("_startDateTime")]
        [PromptName(STARTDATETIME_PROPERTYNAME, null, false, false)]
        public virtual System.Nullable<DateTime> StartDateTime
        {
            get
            {
                return this._startDateTime;
            }
            set
            {
              						System.Nullable<DateTime> oldValue = this._startDateTime;
				// Nullable.Compare treats two nulls as equal and null as less than any value.
				// Setting the first time (null to a date gives -1) and clearing a time (a date to
				// null gives 1) therefore both count as changes and raise events.
				if (this.IsAttached && Nullable.Compare<DateTime>(oldValue, value) != 0)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                // Comparison uses ticks only, so assigning the same instant with a different
                // DateTimeKind is treated as no change and raises no events, yet the field still
                // takes the new value.
                this._startDateTime = value;

				if (this.IsAttached && Nullable.Compare<DateTime>(oldValue, value) != 0)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }

        [ColumnInfo(false, true)]
        [FieldName("_doneDateTime")]
        [PromptName(DONEDATETIME_PROPERTYNAME, null, false, false)]
        public virtual System.Nullable<DateTime> DoneDateTime
        {
            get
            {
                return this._doneDateTime;
            }
            set
            {
              						// Same nullable rule as StartDateTime. Neither setter checks
              						// DoneDateTime against StartDateTime, so no order between them
              						// is enforced here.
              						System.Nullable<DateTime> oldValue = this._doneDateTime;
				if (this.IsAttached && Nullable.Compare<DateTime>(oldValue, value) != 0)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(DONEDATETIME_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                this._doneDateTime = value;

				if (this.IsAttached && Nullable.Compare<DateTime>(oldValue, value) != 0)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(DONEDATETIME_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }

        [ColumnInfo(false, false)]
        [FieldName("_createdByContactId")]
        [PromptName(CREATEDBYCONTACTID_PROPERTYNAME, null, false, false)]
        public virtual Guid CreatedByContactId
        {
            get
            {
                return this._createdByContactId;
            }
            set
            {
				// Guid != compares the full value, so only a different id raises the events.
				Guid oldValue = this._createdByContactId;
				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                this._createdByContactId = value;

				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }

        [ColumnInfo(false, false)]
        [FieldName("_createdDateTime")]
        [PromptName(CREATEDDATETIME_PROPERTYNAME, null, false, false)]
        public virtual DateTime CreatedDateTime
        {
            get
            {
                return this._createdDateTime;
            }
            set
            {
                // DateTime != compares ticks and ignores Kind, so a UTC and a local value with
                // equal ticks count as equal. No events fire for them, though the field is still
                // overwritten.
                DateTime oldValue = this._createdDateTime;
                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanging(e);

                    if (e.Cancel)
                    {
                        return;
                    }
                }

                this._createdDateTime = value;

                if (this.IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanged(e);
                }
            }
        }

        [ColumnInfo(false, true)]
        [FieldName("_documentId")]
        [PromptName(DOCUMENTID_PROPERTYNAME, null, false, false)]
        public virtual System.Nullable<Guid> DocumentId
        {
            get
            {
                return this._documentId;
            }
            set
            {
              						// Same nullable comparison as the date properties: assigning a
              						// document id over null, or null over an id, both notify.
              						System.Nullable<Guid> oldValue = this._documentId;
				if (this.IsAttached && Nullable.Compare<Guid>(oldValue, value) != 0)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTID_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                this._documentId = value;

				if (this.IsAttached && Nullable.Compare<Guid>(oldValue, value) != 0)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTID_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }

        [ColumnInfo(false, true)]
        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME, null, false, false)]
        public virtual System.Nullable<Guid> ProjectId
        {
            get
            {
                return this._projectId;
            }
            set
            {
              						// ProjectId and DocumentId are set independently. Neither
              						// setter looks at the other, so both may hold values or both
              						// be null at once.
              						System.Nullable<Guid> oldValue = this._projectId;
				if (this.IsAttached && Nullable.Compare<Guid>(oldValue, value) != 0)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                this._projectId = value;

				if (this.IsAttached && Nullable.Compare<Guid>(oldValue, value) != 0)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }

        [ColumnInfo(false, false)]
        [FieldName("_reportFilterId")]
        [PromptName(REPORTFILTERID_PROPERTYNAME, null, false, false)]
        public virtual Guid ReportFilterId
        {
            get
            {
                return this._reportFilterId;
            }
            set
            {
				// Same guarded pattern as CreatedByContactId; the filter id is a non-nullable
				// Guid, so it always holds some value, even before one is assigned.
				Guid oldValue = this._reportFilterId;
				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(REPORTFILTERID_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                this._reportFilterId = value;

				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(REPORTFILTERID_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }

        [ColumnInfo(false, true)]
        [FieldName("_errorMessage")]
        [PromptName(ERRORMESSAGE_PROPERTYNAME, null, false, false)]
        public virtual string ErrorMessage
        {
            get
            {
                return this._errorMessage;
            }
            set
            {
				// String != compares content ordinally, so two instances with the same text count
				// as equal. Null and "" count as different, so replacing null with "" raises both
				// events.
				string oldValue = this._errorMessage;
				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(ERRORMESSAGE_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                this._errorMessage = value;

				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(ERRORMESSAGE_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }

        [ColumnInfo(false, false)]
        [FieldName("_name")]
        [PromptName(NAME_PROPERTYNAME, null, false, false)]
        public virtual string Name
        {
            get
            {
                return this._name;
            }
            set
            {
				// No null, empty or length check happens here; any string is stored once the
				// changing event is not cancelled.
				string oldValue = this._name;
				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                this._name = value;

				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }

        [ColumnInfo(false, false)]
        [FieldName("_language")]
        [PromptName(LANGUAGE_PROPERTYNAME, null, false, false)]
        public virtual int Language
        {
            get
            {
                return this._language;
            }
            set
            {
				// Stored as given, with no range check against any set of language values.
				int oldValue = this._language;
				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(LANGUAGE_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                this._language = value;

				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(LANGUAGE_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }

        /// <summary>
        /// Only this property's ColumnInfo carries a third argument, 255. The setter itself does
        /// not check the string's length.
        /// </summary>
        [ColumnInfo(false, false, 255)]
        [FieldName("_exportFormat")]
        [PromptName(EXPORTFORMAT_PROPERTYNAME, null, false, false)]
        public virtual string ExportFormat
        {
            get
            {
                return this._exportFormat;
            }
            set
            {
				string oldValue = this._exportFormat;
				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(EXPORTFORMAT_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                this._exportFormat = value;

				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(EXPORTFORMAT_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }

        [ColumnInfo(false, false)]
        [FieldName("_progress")]
        [PromptName(PROGRESS_PROPERTYNAME, null, false, false)]
        public virtual int Progress
        {
            get
            {
                return this._progress;
            }
            set
            {
				// Any int is accepted with no clamping. For example, 150 or -1 is stored and
				// reported in the events like any other change.
				int oldValue = this._progress;
				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangingEventArgs(PROGRESS_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanging(e);

					if (e.Cancel)
					{
						return;
					}
				}

                // Written before the changed event fires, so changed handlers that read Progress
                // see the new value, while changing handlers still see the old one.
                this._progress = value;

				if (this.IsAttached && oldValue != value)
				{
					var e = new BusinessObjectPropertyValueChangedEventArgs(PROGRESS_PROPERTYNAME, oldValue, value);

					OnPropertyValueChanged(e);
				}
            }
        }
    }
}
