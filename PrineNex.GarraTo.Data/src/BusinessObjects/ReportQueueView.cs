/*
 * Holds one row of a database view over the report queue, described by the view text in the class
 * attribute, with the queue columns plus project and report details pulled in by left outer joins.
 * Columns that a missing joined row can leave empty are kept in Nullable or string fields. Every
 * property setter compares old and new values and, while the object is attached, raises a
 * cancellable changing notification before the write and a changed notification after it; detached
 * writes are stored silently. New instances get a fresh key, deserialized ones are set to
 * Detached, and GetLoader hands out a loader for reading these rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Web.Security;
using System.Windows.Forms;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The view selects seventeen columns, and each selected name or alias matches the PropertyName
    /// of one private field; for example $Report$.$Name$ AS $ReportName$ feeds _reportName.
    /// ReportQueue is the driving table and every other table is attached by LEFT OUTER JOIN, so a
    /// queue row with no matching project, filter or report still comes back, with those joined
    /// columns null. The SerializationInfo constructor below is the way back in after runtime
    /// serialization.
    /// </summary>
    [Serializable()]
    [DoNotObfuscateType()]
    [TableInfo(typeof (ReportQueueView), false, true)]
    [ViewMetaData(@"
                VIEW  $ReportQueueView$ AS        
                SELECT  
#ORACLECASTVARCHAR2($ReportQueue$.$Name$)# as $Name$,
$ReportQueue$.$ReportQueueId$,
$ReportQueue$.$StartDateTime$,
$ReportQueue$.$DoneDateTime$,
$ReportQueue$.$CreatedByContactId$,
$ReportQueue$.$CreatedDateTime$,
$ReportQueue$.$Language$,
#ORACLECASTVARCHAR2($ReportQueue$.$ErrorMessage$)# as $ErrorMessage$,
$ReportQueue$.$ExportFormat$,
$ReportQueue$.$Progress$,
$ReportFilter$.$ReportId$,
$Report$.$Name$ AS $ReportName$,
$ReportQueue$.$DocumentId$,
$ReportQueue$.$ProjectId$,
$ReportQueue$.$ReportFilterId$, 
$Project$.$Name$ AS $ProjectName$,
$Project$.$ImageId$ AS $ProjectImageId$
FROM            $ReportQueue$ LEFT OUTER JOIN
                         $Project$ ON $ReportQueue$.$ProjectId$ = $Project$.$ProjectId$ LEFT OUTER JOIN
                         $Contact$ ON $ReportQueue$.$CreatedByContactId$ = $Contact$.$ContactId$ LEFT OUTER JOIN
                         $ReportFilter$ ON $ReportFilter$.$ReportFilterId$ = $ReportQueue$.$ReportFilterId$ LEFT OUTER JOIN
                         $Report$ ON $ReportFilter$.$ReportId$ = $Report$.$ReportId$")]
    public class ReportQueueView : BusinessObjectBase
    {
        /// <summary>
        /// PropertyName f端r Eigenschaft "ReportQueueId".
        /// </summary>
        public const string REPORTQUEUEID_PROPERTYNAME = "ReportQueueId";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "ReportQueueId".
        /// </summary>
        [ColumnInfo(true, false)]
        [PropertyName("ReportQueueId")]
        private System.Guid _reportQueueId;

        /// <summary>
        /// PropertyName f端r Eigenschaft "StartDateTime".
        /// </summary>
        public const string STARTDATETIME_PROPERTYNAME = "StartDateTime";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "StartDateTime".
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName("StartDateTime")]
        private System.Nullable<System.DateTime> _startDateTime;

        /// <summary>
        /// PropertyName f端r Eigenschaft "DoneDateTime".
        /// </summary>
        public const string DONEDATETIME_PROPERTYNAME = "DoneDateTime";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "DoneDateTime".
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName("DoneDateTime")]
        private System.Nullable<System.DateTime> _doneDateTime;

        /// <summary>
        /// PropertyName f端r Eigenschaft "CreatedByContactId".
        /// </summary>
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "CreatedByContactId".
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName("CreatedByContactId")]
        private System.Guid _createdByContactId;

        /// <summary>
        /// PropertyName f端r Eigenschaft "CreatedDateTime".
        /// </summary>
        public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "CreatedDateTime".
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName("CreatedDateTime")]
        private System.DateTime _createdDateTime;

        /// <summary>
        /// PropertyName f端r Eigenschaft "ReportId".
        /// </summary>
        public const string REPORTID_PROPERTYNAME = "ReportId";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "ReportId".
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName("ReportId")]
        private System.Nullable<System.Guid> _reportId;

        /// <summary>
        /// PropertyName f端r Eigenschaft "DocumentId".
        /// </summary>
        public const string DOCUMENTID_PROPERTYNAME = "DocumentId";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "DocumentId".
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName("DocumentId")]
        private System.Nullable<System.Guid> _documentId;

        /// <summary>
        /// PropertyName f端r Eigenschaft "ProjectId".
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "ProjectId".
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName("ProjectId")]
        private System.Nullable<System.Guid> _projectId;

        /// <summary>
        /// PropertyName f端r Eigenschaft "ReportFilterId".
        /// </summary>
        public const string REPORTFILTERID_PROPERTYNAME = "ReportFilterId";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "ReportFilterId".
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName("ReportFilterId")]
        private System.Guid _reportFilterId;

        /// <summary>
        /// PropertyName f端r Eigenschaft "ProjectName".
        /// </summary>
        public const string PROJECTNAME_PROPERTYNAME = "ProjectName";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "ProjectName".
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName("ProjectName")]
        private string _projectName;

        /// <summary>
        /// PropertyName f端r Eigenschaft "ProjectImageId".
        /// </summary>
        public const string PROJECTIMAGEID_PROPERTYNAME = "ProjectImageId";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "ProjectImageId".
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName("ProjectImageId")]
        private System.Nullable<System.Guid> _projectImageId;

        /// <summary>
        /// PropertyName f端r Eigenschaft "ReportName".
        /// </summary>
        public const string REPORTNAME_PROPERTYNAME = "ReportName";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "ReportName".
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName("ReportName")]
        private string _reportName;

        /// <summary>
        /// PropertyName f端r Eigenschaft "Name".
        /// </summary>
        public const string NAME_PROPERTYNAME = "Name";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "Name".
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName("Name")]
        private string _name;

        /// <summary>
        /// PropertyName f端r Eigenschaft "Language".
        /// </summary>
        public const string LANGUAGE_PROPERTYNAME = "Language";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "Language".
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName("Language")]
        private int _language;

        /// <summary>
        /// PropertyName f端r Eigenschaft "ErrorMessage".
        /// </summary>
        public const string ERRORMESSAGE_PROPERTYNAME = "ErrorMessage";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "ErrorMessage".
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName("ErrorMessage")]
        private string _errorMessage;

        /// <summary>
        /// PropertyName f端r Eigenschaft "ExportFormat".
        /// </summary>
        public const string EXPORTFORMAT_PROPERTYNAME = "ExportFormat";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "ExportFormat".
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName("ExportFormat")]
        private string _exportFormat;

        /// <summary>
        /// PropertyName f端r Eigenschaft "Progress".
        /// </summary>
        public const string PROGRESS_PROPERTYNAME = "Progress";

        /// <summary>
        /// Datenfeld f端r Eigenschaft "Progress".
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName("Progress")]
        private int _progress;

  

        /// <summary>
        /// Fields not set here keep their language defaults: null for the Nullable and string
        /// fields, Guid.Empty for CreatedByContactId and ReportFilterId, DateTime.MinValue for
        /// CreatedDateTime and 0 for Language and Progress.
        /// </summary>
        public ReportQueueView(): base()
        {
            // Writes the field directly instead of going through ReportQueueId, so no changing or
            // changed notification is raised and no handler can cancel the new key.
            this._reportQueueId = Guid.NewGuid();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the new key is already assigned when
        /// the parent is set.
        /// </summary>
        public ReportQueueView(BusinessObject parent): this()
        {
            // The parent is passed on as given; this constructor does no null check of its own.
            base.SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so no new key is generated. ObjectState
        /// is assigned after the base constructor has restored the rest of the state, so every
        /// deserialized instance ends up Detached whatever state the stream held.
        /// </summary>
        public ReportQueueView(SerializationInfo info, StreamingContext context):base(info, context)
        {
            ObjectState = BusinessObjectState.Detached;
        }






 

        /// <summary>
        /// Each call builds a new GarraToPMModel and returns a fresh loader typed to this view;
        /// nothing is cached between calls.
        /// </summary>
        public static BusinessObjectDataLoader<ReportQueueView> GetLoader()
        {
            return new GarraToPMModel().GetLoader<ReportQueueView>();
        }

        /// <summary>
        /// Key of the view row and the only field whose ColumnInfo begins with true. The private
        /// setter keeps outside code from re-keying an instance, and the constructor bypasses even
        /// that by writing the field.
        /// </summary>
        [FieldName("_reportQueueId")]
        [PromptName("ReportQueueId")]
        [ColumnInfo(true, false)]
        public virtual System.Guid ReportQueueId
        {
            get { return this._reportQueueId; }
            // Guids compare by value, so assigning an identical Guid skips both notifications and
            // only rewrites the field.
            private set
            {
                // Captured once, before any handler runs, and passed to both notifications, so
                // listeners get the pre-write value even after the field has been overwritten.
                System.Guid oldValue = this._reportQueueId;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && oldValue != value)
                {
                    // Only built when attached and the value really differs; the property-name
                    // constant tells listeners which property is changing.
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     REPORTQUEUEID_PROPERTYNAME, 
    oldValue, 
    value);

                    // Raised before the write, so a handler that reads ReportQueueId still gets
                    // the old key and can weigh it against the proposed one in the args.
                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // Reached when the object is not attached, or when it is attached and no handler
                // cancelled; a detached instance set from A to B just stores B with no
                // notification.
                this._reportQueueId = value;

                // IsAttached is read again instead of reused, so if it turned false during the
                // changing handlers the value is still stored but no changed notification follows.
                if (IsAttached && oldValue != value)
                {
                    // Carries the same name, old and new values as the changing args; nothing
                    // checks for cancellation after this point.
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     REPORTQUEUEID_PROPERTYNAME, 
    oldValue, 
    value);

                    // Raised after the field holds the new value, so handlers reading the property
                    // see the new key.
                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Nullable column from the queue row, null until set or loaded.
        /// </summary>
        [FieldName("_startDateTime")]
        [PromptName("StartDateTime")]
        [ColumnInfo(false, true)]
        public virtual System.Nullable<System.DateTime> StartDateTime
        {
            get { return this._startDateTime; }
            // Change test used by every Nullable property here: changed when exactly one side is
            // null, or both have values that differ. null to 09:00 has differing HasValue, so it
            // notifies; 09:00 to 09:00 does not; null to null fails both clauses, since
            // oldValue.HasValue is false, so nothing is raised.
            set
            {
                // GetValueOrDefault is only compared once HasValue has been checked, so a default
                // DateTime never stands in for a missing value in the decision.
                System.Nullable<System.DateTime> oldValue = this._startDateTime;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     STARTDATETIME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                this._startDateTime = value;

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     STARTDATETIME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Nullable queue column with the same change test as StartDateTime; assigning the same
        /// instant twice notifies only the first time.
        /// </summary>
        [FieldName("_doneDateTime")]
        [PromptName("DoneDateTime")]
        [ColumnInfo(false, true)]
        public virtual System.Nullable<System.DateTime> DoneDateTime
        {
            get { return this._doneDateTime; }
            set
            {
                System.Nullable<System.DateTime> oldValue = this._doneDateTime;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     DONEDATETIME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // Stored as given; nothing here orders it against StartDateTime, so an earlier
                // done time than start time is accepted.
                this._doneDateTime = value;

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     DONEDATETIME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Non-nullable Guid read from the queue row itself, not from the joined Contact table, so
        /// it carries a value even when no contact row matches; Guid.Empty until assigned or
        /// loaded.
        /// </summary>
        [FieldName("_createdByContactId")]
        [PromptName("CreatedByContactId")]
        [ColumnInfo(false, false)]
        public virtual System.Guid CreatedByContactId
        {
            get { return this._createdByContactId; }
            set
            {
                System.Guid oldValue = this._createdByContactId;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     CREATEDBYCONTACTID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // Guid inequality compares all 16 bytes, so only a different identifier raises
                // notifications.
                this._createdByContactId = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     CREATEDBYCONTACTID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Plain DateTime, so it cannot be null; an unset instance holds DateTime.MinValue.
        /// </summary>
        [FieldName("_createdDateTime")]
        [PromptName("CreatedDateTime")]
        [ColumnInfo(false, false)]
        public virtual System.DateTime CreatedDateTime
        {
            get { return this._createdDateTime; }
            set
            {
                // DateTime equality compares ticks only, so swapping in the same instant with a
                // different DateTimeKind counts as no change and raises no notifications.
                System.DateTime oldValue = this._createdDateTime;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     CREATEDDATETIME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // The write happens even when the ticks are equal, so in the example above the new
                // Kind is still stored.
                this._createdDateTime = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     CREATEDDATETIME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Comes from the joined ReportFilter row, not the queue row, so it is null when the
        /// queue's ReportFilterId matches no filter; such a row loads with ReportFilterId set and
        /// ReportId null.
        /// </summary>
        [FieldName("_reportId")]
        [PromptName("ReportId")]
        [ColumnInfo(false, true)]
        public virtual System.Nullable<System.Guid> ReportId
        {
            get { return this._reportId; }
            set
            {
                System.Nullable<System.Guid> oldValue = this._reportId;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     REPORTID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // Changes only this field; ReportFilterId, from which the view derived it, is left
                // as it was.
                this._reportId = value;

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     REPORTID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Nullable Guid read from the queue row; HasValue false means no document id is stored for
        /// the entry.
        /// </summary>
        [FieldName("_documentId")]
        [PromptName("DocumentId")]
        [ColumnInfo(false, true)]
        public virtual System.Nullable<System.Guid> DocumentId
        {
            get { return this._documentId; }
            set
            {
                System.Nullable<System.Guid> oldValue = this._documentId;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     DOCUMENTID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // Null and Guid.Empty are different here: null to Guid.Empty counts as a change
                // because HasValue differs.
                this._documentId = value;

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     DOCUMENTID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Nullable queue column that also drives the Project join; when it is null or matches no
        /// project, ProjectName and ProjectImageId load as null.
        /// </summary>
        [FieldName("_projectId")]
        [PromptName("ProjectId")]
        [ColumnInfo(false, true)]
        public virtual System.Nullable<System.Guid> ProjectId
        {
            get { return this._projectId; }
            set
            {
                System.Nullable<System.Guid> oldValue = this._projectId;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     PROJECTID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // Changing it in memory does not refresh ProjectName or ProjectImageId, which keep
                // the values loaded through the join.
                this._projectId = value;

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     PROJECTID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Read from the queue row as a non-nullable Guid; the view also joins ReportFilter on it
        /// and reaches Report through that filter.
        /// </summary>
        [FieldName("_reportFilterId")]
        [PromptName("ReportFilterId")]
        [ColumnInfo(false, false)]
        public virtual System.Guid ReportFilterId
        {
            get { return this._reportFilterId; }
            set
            {
                System.Guid oldValue = this._reportFilterId;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     REPORTFILTERID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // Unlike ReportId this field is not Nullable, so a missing value shows as
                // Guid.Empty, the default before loading.
                this._reportFilterId = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     REPORTFILTERID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Project.Name aliased in the view, null when no project row matches. String inequality
        /// compares contents ordinally, so an equal string built elsewhere raises nothing, while
        /// null to an empty string counts as a change.
        /// </summary>
        [FieldName("_projectName")]
        [PromptName("ProjectName")]
        [ColumnInfo(false, true, 255)]
        public virtual System.String ProjectName
        {
            get { return this._projectName; }
            set
            {
                System.String oldValue = this._projectName;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     PROJECTNAME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // Stored as given, with no trimming or length check in this setter.
                this._projectName = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     PROJECTNAME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Project.ImageId aliased as ProjectImageId; null when the project row is missing or holds
        /// no image id.
        /// </summary>
        [FieldName("_projectImageId")]
        [PromptName("ProjectImageId")]
        [ColumnInfo(false, true)]
        public virtual System.Nullable<System.Guid> ProjectImageId
        {
            get { return this._projectImageId; }
            set
            {
                System.Nullable<System.Guid> oldValue = this._projectImageId;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     PROJECTIMAGEID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // As with the other Nullable setters, storing the same image id again rewrites the
                // field without any notification.
                this._projectImageId = value;

                if (IsAttached && (oldValue.HasValue != value.HasValue || (oldValue.HasValue && oldValue.GetValueOrDefault() != value.GetValueOrDefault())))
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     PROJECTIMAGEID_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Report.Name reached through two joins, queue to filter to report; null if either link
        /// finds no row, even when ReportFilterId is set.
        /// </summary>
        [FieldName("_reportName")]
        [PromptName("ReportName")]
        [ColumnInfo(false, true, 255)]
        public virtual System.String ReportName
        {
            get { return this._reportName; }
            set
            {
                System.String oldValue = this._reportName;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     REPORTNAME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // Independent of ReportId: changing one leaves the other as loaded.
                this._reportName = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     REPORTNAME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// The queue's own Name column, selected through the #ORACLECASTVARCHAR2# wrapper and
        /// aliased back to Name; the report's name is a separate column exposed as ReportName.
        /// </summary>
        [FieldName("_name")]
        [PromptName("Name")]
        [ColumnInfo(false, false)]
        public virtual System.String Name
        {
            get { return this._name; }
            set
            {
                System.String oldValue = this._name;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     NAME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // The setter accepts null; the ColumnInfo flags are not consulted here.
                this._name = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     NAME_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Integer column copied from the queue row; no range or lookup is applied in this class.
        /// </summary>
        [FieldName("_language")]
        [PromptName("Language")]
        [ColumnInfo(false, false)]
        public virtual System.Int32 Language
        {
            get { return this._language; }
            set
            {
                System.Int32 oldValue = this._language;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     LANGUAGE_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // Integer comparison is exact, so only a different number raises notifications; an
                // unset instance reads 0.
                this._language = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     LANGUAGE_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Queue column selected through the same wrapper as Name and aliased back to ErrorMessage;
        /// its nullable flag is true, and null is what an entry without a message holds.
        /// </summary>
        [FieldName("_errorMessage")]
        [PromptName("ErrorMessage")]
        [ColumnInfo(false, true)]
        public virtual System.String ErrorMessage
        {
            get { return this._errorMessage; }
            set
            {
                System.String oldValue = this._errorMessage;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     ERRORMESSAGE_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // When a handler cancels, the previous message stays, including when the proposed
                // value is null.
                this._errorMessage = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     ERRORMESSAGE_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// String column from the queue row under ordinal comparison, so a change of case alone,
        /// such as "A" to "a", counts as a change.
        /// </summary>
        [FieldName("_exportFormat")]
        [PromptName("ExportFormat")]
        [ColumnInfo(false, false, 255)]
        public virtual System.String ExportFormat
        {
            get { return this._exportFormat; }
            set
            {
                System.String oldValue = this._exportFormat;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     EXPORTFORMAT_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // Stored as given; this setter checks it against no list of formats.
                this._exportFormat = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     EXPORTFORMAT_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanged(e);
                }

            }

        }


        /// <summary>
        /// Integer column from the queue row; this class sets no bounds or order, so a lower value
        /// than the current one is accepted.
        /// </summary>
        [FieldName("_progress")]
        [PromptName("Progress")]
        [ColumnInfo(false, false)]
        public virtual System.Int32 Progress
        {
            get { return this._progress; }
            set
            {
                System.Int32 oldValue = this._progress;
                // 'true, wenn Wert sich 鋘dert und Objekt attached ist.

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e =
                        new BusinessObjectPropertyValueChangingEventArgs(
     PROGRESS_PROPERTYNAME, 
    oldValue, 
    value);

                    OnPropertyValueChanging(e);

                    // Wert nicht 鋘dern, wenn 鋘dern durch OnPropertyValueChanging 
                    // unterbunden wurde
                    if (e.Cancel) return;
                }

                // While attached, each distinct write raises one changing and changed pair: 10 to
                // 20 to 30 raises two pairs, and writing 30 again raises none.
                this._progress = value;

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs e =
                        new BusinessObjectPropertyValueChangedEventArgs(
     PROGRESS_PROPERTYNAME, 
    oldValue, 
    value);

                    // Uses the same old and new locals as the changing args, so both notifications
                    // for one write describe the same transition.
                    OnPropertyValueChanged(e);
                }

            }

        }




    }
}
