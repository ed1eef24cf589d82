/*
 * Models one project action as a persisted record: a timed, billable entry with start and end
 * times, a performer, a group, two unit prices, optional phase and work package links, and a
 * separately stored rich-text description. Each column-backed setter raises a cancelable changing
 * event and a changed event, but only while the object is attached and the value really differs.
 * Init subscribes handlers that keep dependent values in step: the budget text follows the display
 * name, the provision date follows the end time, prices follow the group, and the display name
 * follows the description text. Related objects are resolved lazily from the parent Project, the
 * shared BusinessObjectCache or the data model. LoadFromResultSet can fill them all at once from
 * the mixed result set that ExecuteFunc returns.
 */
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Resources;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.Common.Windows.Outlook.UI;
using System.Collections;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Declares two lookup indexes, one keyed by ProjectId and one by PlanningReservationId, each
    /// carrying the action id and its time range, so actions can be found per project or per work
    /// package.
    /// </summary>
    [IndexInfo("ProjectId", new string[] { "ActionId", "StartDateTime", "EndDateTime" })]
    [IndexInfo2("PlanningReservationId", new string[] { "ActionId", "StartDateTime", "EndDateTime" })]
    [ExpandTableName("CustomExpand", typeof(Action))]
    [TableInfo(typeof(Action), true)]
    [Serializable]
    [DoNotObfuscateType]
    public class Action : BusinessObjectBase, IComparable<Action>, IRangeBusinessObject, IActionContractor, IStoredProcedure
    {
        /// <summary>
        /// Name of the property ActionId
        /// </summary>
        public const string ACTIONID_PROPERTYNAME = "ActionId";

        // Key of the record. The parameterless constructor fills it with a fresh Guid, and after
        // that it changes only through the private ActionId setter.
        [PropertyName(ACTIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        Guid _actionId;



        /// <summary>
        /// Name of the property ProjectId
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";

        // Id of the owning project. The Project property below does not read this field; it takes
        // the project from the parent object.
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        Guid _projectId = default(Guid);



        /// <summary>
        /// Name of the property StartDateTime
        /// </summary>
        public const string STARTDATETIME_PROPERTYNAME = "StartDateTime";

        // Start of the action's time range. Duration, StartDate, DurationHours and the grid
        // columns are all derived from this value and _endDateTime.
        [PropertyName(STARTDATETIME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        DateTime _startDateTime = default(DateTime);



        /// <summary>
        /// Name of the property EndDateTime
        /// </summary>
        public const string ENDDATETIME_PROPERTYNAME = "EndDateTime";

        // End of the time range. A change to it is copied into _provisionDate when that date still
        // equals the old end, as handled in Action_PropertyValueChanged.
        [PropertyName(ENDDATETIME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        DateTime _endDateTime = default(DateTime);



        /// <summary>
        /// Name of the property ColorFlag
        /// </summary>
        public const string COLORFLAG_PROPERTYNAME = "ColorFlag";

        // Flag number shown through ColorFlagImage. Only 1, 2 and 3 have images, and Init sets it
        // to 0, which shows no flag.
        [PropertyName(COLORFLAG_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        int? _colorFlag = default(int?);



        /// <summary>
        /// Name of the property GroupId
        /// </summary>
        public const string GROUPID_PROPERTYNAME = "GroupId";

        // Group the action is booked on. It drives Group, GroupName and, through SetGroup or the
        // change handler, the two unit prices.
        [PropertyName(GROUPID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        Guid _groupId = default(Guid);



        /// <summary>
        /// Name of the property PhaseId
        /// </summary>
        public const string PHASEID_PROPERTYNAME = "PhaseId";

        // Optional id of the planning (phase) the action belongs to. When it is null, Planning,
        // PhaseName and IsAssignedToActivity report no assignment.
        [PropertyName(PHASEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        Guid? _phaseId = default(Guid?);



        /// <summary>
        /// Name of the property PerformedByContactId
        /// </summary>
        public const string PERFORMEDBYCONTACTID_PROPERTYNAME = "PerformedByContactId";

        // Contact who performs the action. Init sets it to the current contact when there is one,
        // and IsUserAction compares against it.
        [PropertyName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        Guid _performedByContactId = default(Guid);



        /// <summary>
        /// Name of the property ChangedByContactId
        /// </summary>
        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";

        [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        Guid _changedByContactId = default(Guid);



        /// <summary>
        /// Name of the property CreatedByContactId
        /// </summary>
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        Guid _createdByContactId = default(Guid);



        /// <summary>
        /// Name of the property CreatedDate
        /// </summary>
        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";

        [PropertyName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        DateTime _createdDate = default(DateTime);



        /// <summary>
        /// Name of the property ChangedDate
        /// </summary>
        public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";

        [PropertyName(CHANGEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        DateTime _changedDate = default(DateTime);



        /// <summary>
        /// Name of the property HasDocuments
        /// </summary>
        public const string HASDOCUMENTS_PROPERTYNAME = "HasDocuments";

        // Tri-state document marker. DocumentButtonVisible treats null and false alike, and
        // UpdateHasDocumentState overwrites it with true or false.
        [PropertyName(HASDOCUMENTS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        bool? _hasDocuments = default(bool?);



        /// <summary>
        /// Name of the property BudgetDescription
        /// </summary>
        public const string BUDGETDESCRIPTION_PROPERTYNAME = "BudgetDescription";

        // Budget text that tracks DisplayName while it still equals the old name or the stock
        // placeholder resource string.
        [PropertyName(BUDGETDESCRIPTION_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        string _budgetDescription = default(string);



        /// <summary>
        /// Name of the property OrdinalPosition
        /// </summary>
        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";

        // Sort key used by the IComparable implementation; two actions with equal positions
        // compare as equal.
        [PropertyName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        int _ordinalPosition = default(int);



        /// <summary>
        /// Name of the property ConsecutiveNumber
        /// </summary>
        public const string CONSECUTIVENUMBER_PROPERTYNAME = "ConsecutiveNumber";

        [PropertyName(CONSECUTIVENUMBER_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        int _consecutiveNumber = default(int);



        /// <summary>
        /// Name of the property PricePerUnit
        /// </summary>
        public const string PRICEPERUNIT_PROPERTYNAME = "PricePerUnit";

        // Unit price, taken from the group's purchase price when the group is set or changed.
        [PropertyName(PRICEPERUNIT_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        Double _pricePerUnit = default(Double);



        /// <summary>
        /// Name of the property IsBilled
        /// </summary>
        public const string ISBILLED_PROPERTYNAME = "IsBilled";

        [PropertyName(ISBILLED_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        bool _isBilled = default(bool);



        /// <summary>
        /// Name of the property IsBillable
        /// </summary>
        public const string ISBILLABLE_PROPERTYNAME = "IsBillable";

        [PropertyName(ISBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        bool _isBillable = default(bool);



        /// <summary>
        /// Name of the property SecondaryPricePerUnit
        /// </summary>
        public const string SECONDARYPRICEPERUNIT_PROPERTYNAME = "SecondaryPricePerUnit";

        // Second unit price, taken from the group's disposition price in the same places as
        // _pricePerUnit.
        [PropertyName(SECONDARYPRICEPERUNIT_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        Double _secondaryPricePerUnit = default(Double);



        /// <summary>
        /// Name of the property ProvisionDate
        /// </summary>
        public const string PROVISIONDATE_PROPERTYNAME = "ProvisionDate";

        // Optional provision date that follows EndDateTime as long as the two match.
        [PropertyName(PROVISIONDATE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        DateTime? _provisionDate = default(DateTime?);



        /// <summary>
        /// Name of the property LockedBySid
        /// </summary>
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

        // Backs the LockedBySid override, whose setter assigns directly and raises no change
        // events.
        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        string _lockedBySid = default(string);



        /// <summary>
        /// Name of the property PlanningReservationId
        /// </summary>
        public const string PLANNINGRESERVATIONID_PROPERTYNAME = "PlanningReservationId";

        // Optional id of the work package (PlanningReservation). Workpackage resolves it against
        // Project.WorkPackages.
        [PropertyName(PLANNINGRESERVATIONID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        Guid? _planningReservationId = default(Guid?);



        /// <summary>
        /// Name of the property DescriptionId
        /// </summary>
        public const string DESCRIPTIONID_PROPERTYNAME = "DescriptionId";

        // Id of the separate Description record. It is set whenever InnerDescription,
        // CopyDescription or LoadFromResultSet creates or copies one.
        [PropertyName(DESCRIPTIONID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        Guid? _descriptionId = default(Guid?);



        /// <summary>
        /// Name of the property DisplayName
        /// </summary>
        public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";

        // Single-line text derived from the description's Text by
        // _innerDescription_PropertyValueChanged. ToString also returns it.
        [PropertyName(DISPLAYNAME_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        string _displayName = default(string);



        // Cached planning for _phaseId. It is not serialized and is looked up again whenever its
        // id no longer matches.
        [NonSerialized]
        Planning _planning;

        // Cached work package for _planningReservationId. It is not serialized, is re-resolved on
        // id mismatch, and can be prefilled by LoadFromResultSet.
        [NonSerialized]
        PlanningReservation _workpackage;

        // Names of derived or display-only properties, referenced by PromptName attributes and by
        // the static grid layout and format tables at the end of the class.
        public const string PERFORMEDBYNAME_PROPERTYNAME = "PerformedByName";
        public const string PERFORMEDBYCONTACT_PROPERTYNAME = "PerformedByContact";
        public const string STARTDATE_PROPERTYNAME = "StartDate";
        public const string ENDDATE_PROPERTYNAME = "EndDate";
        public const string ENDTIME_PROPERTYNAME = "EndTime";
        public const string STARTTIME_PROPERTYNAME = "StartTime";
        public const string DURATIONHOURS_PROPERTYNAME = "DurationHours";
        public const string COLORFLAGIMAGE_PROPERTYNAME = "ColorFlagImage";
        public const string DOCUMENTBUTTONVISIBLE_PROPERTYNAME = "DocumentButtonVisible";
        public const string ISASSIGNEDTOACTIVITY_PROPERTYNAME = "IsAssignedToActivity";
        public const string ISASSIGNEDTOWORKPACKAGE_PROPERTYNAME = "IsAssignedToWorkpackage";
        public const string RELATED_DOCUMENTS_PROPERTYNAME = "RelatedDocuments";
        public const string DURATION_PROPERTYNAME = "Duration";
        public const string DURATIONSTRING_PROPERTYNAME = "DurationString";
        public const string DURATIONWORKINGDAYS_PROPERTYNAME = "DurationWorkingDays";


        // Creates a new, unsaved action. The only work done here is giving it its own key.
        public Action()
        {
            // A new Guid per instance, so copies and fresh actions never share a key until one is
            // loaded or deserialized over it.
            _actionId = Guid.NewGuid();
        }

        // Creates a new action and attaches it to a parent, normally a Project, which is what the
        // Project property and every project-based lookup read.
        public Action(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        // Deserialization path. The base class restores the fields, and the object is then marked
        // Unchanged so that loading alone does not count as an edit to be saved.
        public Action(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ObjectState = BusinessObjectState.Unchanged;
        }

        // Each call builds a new GarraToPMModel and asks it for an Action loader, so callers do
        // not share a model through this method.
        public static BusinessObjectDataLoader<Action> GetLoader()
        {
            return new GarraToPMModel().GetLoader<Action>();
        }


        // Every persisted property below follows the same setter shape: when attached and the
        // value differs, raise a changing event that a handler may cancel, store the value, then
        // raise a changed event. When detached, it only stores the value. The setter here is
        // private, so only this class can rekey an action.
        [FieldName("_actionId")]
        [PromptName(ACTIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid ActionId
        {
            get { return _actionId; }
            // For example, with a handler that sets Cancel, the old id stays in place and no
            // changed event is raised.
            private set
            {
                Guid oldValue = _actionId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ACTIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    // A cancel leaves the field untouched and skips the changed event, so
                    // listeners see either both events or only the changing one.
                    if (changingArgs.Cancel)
                        return;
                }

                // Stored even when not attached, which is how loaders and Init populate the object
                // without firing events.
                _actionId = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ACTIONID_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ProjectId
        {
            get { return _projectId; }
            set
            {
                Guid oldValue = _projectId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _projectId = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_startDateTime")]
        [PromptName(STARTDATETIME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime StartDateTime
        {
            get { return _startDateTime; }
            // Comparing before the events means assigning the same start time again raises
            // nothing, so the duration-based views are not refreshed needlessly.
            set
            {
                DateTime oldValue = _startDateTime;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _startDateTime = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_endDateTime")]
        [PromptName(ENDDATETIME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime EndDateTime
        {
            get { return _endDateTime; }
            // Once attached, this setter's changed event drives the ProvisionDate follow-up in
            // Action_PropertyValueChanged.
            set
            {
                DateTime oldValue = _endDateTime;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _endDateTime = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_colorFlag")]
        [PromptName(COLORFLAG_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual int? ColorFlag
        {
            get { return _colorFlag; }
            // Nullable comparison: null against null counts as equal, so clearing an already empty
            // flag raises no events.
            set
            {
                int? oldValue = _colorFlag;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(COLORFLAG_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _colorFlag = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(COLORFLAG_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_groupId")]
        [PromptName(GROUPID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid GroupId
        {
            get { return _groupId; }
            // When attached, a real change here triggers the repricing branch of
            // Action_PropertyValueChanged, which reads the old and new ids from the event
            // arguments.
            set
            {
                Guid oldValue = _groupId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _groupId = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(GROUPID_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_phaseId")]
        [PromptName(PHASEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? PhaseId
        {
            get { return _phaseId; }
            // Changing the phase leaves _planning in place. The Planning getter notices the id
            // mismatch on its next read and looks the planning up again.
            set
            {
                Guid? oldValue = _phaseId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PHASEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _phaseId = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PHASEID_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_performedByContactId")]
        [PromptName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid PerformedByContactId
        {
            get { return _performedByContactId; }
            set
            {
                Guid oldValue = _performedByContactId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _performedByContactId = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_changedByContactId")]
        [PromptName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ChangedByContactId
        {
            get { return _changedByContactId; }
            set
            {
                Guid oldValue = _changedByContactId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _changedByContactId = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_createdByContactId")]
        [PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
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

        [FieldName("_createdDate")]
        [PromptName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime CreatedDate
        {
            get { return _createdDate; }
            set
            {
                DateTime oldValue = _createdDate;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _createdDate = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_changedDate")]
        [PromptName(CHANGEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime ChangedDate
        {
            get { return _changedDate; }
            set
            {
                DateTime oldValue = _changedDate;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _changedDate = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_hasDocuments")]
        [PromptName(HASDOCUMENTS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual bool? HasDocuments
        {
            get { return _hasDocuments; }
            // Written by UpdateHasDocumentState. Because the value is compared first, recomputing
            // an unchanged state raises no events.
            set
            {
                bool? oldValue = _hasDocuments;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(HASDOCUMENTS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _hasDocuments = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(HASDOCUMENTS_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_budgetDescription")]
        [PromptName(BUDGETDESCRIPTION_PROPERTYNAME)]
        [ColumnInfo(false, false, 255)]
        public virtual string BudgetDescription
        {
            get { return _budgetDescription; }
            // The column is declared with length 255. Writes made by the DisplayName handler pass
            // through this setter and raise its own events.
            set
            {
                string oldValue = _budgetDescription;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(BUDGETDESCRIPTION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _budgetDescription = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(BUDGETDESCRIPTION_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_ordinalPosition")]
        [PromptName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual int OrdinalPosition
        {
            get { return _ordinalPosition; }
            set
            {
                int oldValue = _ordinalPosition;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _ordinalPosition = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_consecutiveNumber")]
        [PromptName(CONSECUTIVENUMBER_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual int ConsecutiveNumber
        {
            get { return _consecutiveNumber; }
            set
            {
                int oldValue = _consecutiveNumber;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _consecutiveNumber = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_pricePerUnit")]
        [PromptName(PRICEPERUNIT_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual double PricePerUnit
        {
            get { return _pricePerUnit; }
            // Double equality is exact here, so any difference, however small, counts as a change
            // and raises events.
            set
            {
                double oldValue = _pricePerUnit;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _pricePerUnit = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PRICEPERUNIT_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_isBilled")]
        [PromptName(ISBILLED_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool IsBilled
        {
            get { return _isBilled; }
            set
            {
                bool oldValue = _isBilled;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _isBilled = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ISBILLED_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_isBillable")]
        [PromptName(ISBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool IsBillable
        {
            get { return _isBillable; }
            set
            {
                bool oldValue = _isBillable;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _isBillable = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_secondaryPricePerUnit")]
        [PromptName(SECONDARYPRICEPERUNIT_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual double SecondaryPricePerUnit
        {
            get { return _secondaryPricePerUnit; }
            set
            {
                double oldValue = _secondaryPricePerUnit;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(SECONDARYPRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _secondaryPricePerUnit = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(SECONDARYPRICEPERUNIT_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_provisionDate")]
        [PromptName(PROVISIONDATE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual DateTime? ProvisionDate
        {
            get { return _provisionDate; }
            // The change handler also writes this property through its setter, so listeners see
            // the follow-up change as its own event.
            set
            {
                DateTime? oldValue = _provisionDate;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROVISIONDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _provisionDate = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROVISIONDATE_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_lockedBySid")]
        [PromptName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public override string LockedBySid
        {
            get { return _lockedBySid; }
            set { _lockedBySid = value; }
        }

        [FieldName("_planningReservationId")]
        [PromptName(PLANNINGRESERVATIONID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? PlanningReservationId
        {
            get { return _planningReservationId; }
            set
            {
                Guid? oldValue = _planningReservationId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _planningReservationId = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_descriptionId")]
        [PromptName(DESCRIPTIONID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? DescriptionId
        {
            get { return _descriptionId; }
            // Set by the description creation and copy paths whenever a new Description record is
            // made.
            set
            {
                Guid? oldValue = _descriptionId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _descriptionId = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value));
            }
        }

        [FieldName("_displayName")]
        [PromptName(DISPLAYNAME_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual string DisplayName
        {
            get { return _displayName; }
            // Usually written indirectly from the description text. When attached, a real change
            // lets Action_PropertyValueChanged update BudgetDescription.
            set
            {
                string oldValue = _displayName;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);

                    if (changingArgs.Cancel)
                        return;
                }

                _displayName = value;

                if (IsAttached && oldValue != value)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value));
            }
        }


        /// <summary>
        /// Name of the property ColorFlagImage
        /// </summary>
        [PromptName(COLORFLAGIMAGE_PROPERTYNAME, COLORFLAG_PROPERTYNAME)]
        public Image ColorFlagImage
        {
            // Maps the flag number to a Gantt flag image by resource key: 1 green, 2 yellow, 3
            // red. Null, 0 or any other number gives no image.
            get
            {
                switch (ColorFlag)
                {
                    case 1: return IQResourceManager.ImagesResources.GetImage("GANTTICONS_FLAG_GREEN");
                    case 2: return IQResourceManager.ImagesResources.GetImage("GANTTICONS_FLAG_YELLOW");
                    case 3: return IQResourceManager.ImagesResources.GetImage("GANTTICONS_FLAG_RED");
                    default: return null;
                }

            }
        }

        /// <summary>
        /// Name of the property DocumentButtonVisible
        /// </summary>
        [PromptName(DOCUMENTBUTTONVISIBLE_PROPERTYNAME)]
        public bool DocumentButtonVisible
        {
            // Compares with true, so a null HasDocuments hides the button just as false does.
            get
            {
                return HasDocuments == true;
            }
        }
        
        /// <summary>
        /// Name of the property ReportDocuments
        /// </summary>
        [MemberVisibility(Section.ReportBinding)]
        public List<Document> ReportDocuments
        {
            // Builds a plain List from Documents on every read, for report binding.
            get
            {
                return Documents.ToList();
            }
        }
        
        /// <summary>
        /// Name of the property Documents
        /// </summary>
        BusinessObjectList<Document> _globalDocuments = null;
        // Returns the list preloaded by LoadFromResultSet when there is one. Otherwise it scans
        // every document of the project on each read, keeps those related to this action, and
        // returns a new list that is not cached. This path reads Project.Documents directly, so it
        // needs a Project parent.
        public BusinessObjectList<Document> Documents
        {
            get
            {
                if (_globalDocuments != null)
                    return _globalDocuments;

                BusinessObjectList<Document> list = new BusinessObjectList<Document>();

                for (int j = 0; j < Project.Documents.Count; j++)
                {
                    Document doc = Project.Documents[j];

                    if (doc.IsRelatedBusinessObject(this))
                        list.Add(doc);
                }

                return list;
            }
        }





        /// <summary>
        /// Property, ob die Aktion vom aktuellen Kontakt zu beenden/abzubrechen ist.
        /// </summary>
        /// <remarks>Ermöglicht es, Aktionen mit den Schaltflächen "Beenden" und "Abbrechen" im Outlook-View starten oder beenden zu können.</remarks>
        public bool IsUserAction
        {
            // True only when a current contact exists and is the performer; with no current
            // contact it is false.
            get
            {
                return Contact.CurrentContact != null && 
                       PerformedByContactId == Contact.CurrentContact.ContactId;
            }
        }


        /// <summary>
        /// Name of the property IsAssignedToActivity
        /// </summary>
        [PromptName(ISASSIGNEDTOACTIVITY_PROPERTYNAME)]
        [MemberVisibility(Section.ReportBinding)]
        public bool IsAssignedToActivity
        {
            // Goes through the Planning lookup, so it is false when PhaseId is null, there is no
            // Project, or the lookup finds nothing.
            get
            {
                return Planning != null;
            }
        }

        /// <summary>
        /// Name of the property IsAssignedToWorkpackage
        /// </summary>
        [PromptName(ISASSIGNEDTOWORKPACKAGE_PROPERTYNAME)]
        [MemberVisibility(Section.ReportBinding)]
        public bool IsAssignedToWorkpackage
        {
            // Same rule as IsAssignedToActivity, applied to the work package link.
            get
            {
                return  Workpackage != null;
            }
        }


        /// <summary>
        /// Name of the property IsAssignedToUnassignedWorkpackage
        /// </summary>
        [MemberVisibility(Section.ReportBinding)]
        public bool IsAssignedToUnassignedWorkpackage
        {
            // True when the action sits in a work package that itself has no planning.
            get
            {
                return Workpackage != null && Workpackage.Planning == null ;
            }
        }


        /// <summary>
        /// Holds the <see cref="Planning"/> to whom the <see cref="Action"/> is assigned.
        /// </summary>
        [MemberVisibility(Section.Report)]
        public Planning Planning
        {
            // Resolves the phase from the parent project and caches it. The cache is replaced
            // whenever PhaseId has changed since the last lookup.
            get
            {
                // No id or no project parent gives null. A stale _planning is left in place but
                // not returned.
                if (PhaseId == null || Project == null)
                    return null;

                // Example: the cached planning has id A and PhaseId is now B, so the project's
                // planning B is fetched and kept.
                if (_planning == null || _planning.PlanningId != PhaseId)
                    _planning = Project.Plannings[PhaseId.Value];

                return _planning;
            }
        }


        /// <summary>
        /// Holds the <see cref="PlanningReservation"/> to whom the <see cref="Action"/> is assigned.
        /// </summary>
        [MemberVisibility(Section.Report)]
        public PlanningReservation Workpackage
        {
            // Resolves the work package from Project.WorkPackages in the same cached way as
            // Planning, keyed by PlanningReservationId.
            get
            {
                if (PlanningReservationId == null || Project == null)
                    return null;

                // The cache is re-fetched whenever this comparison finds the cached object's
                // PlanningId differs from PlanningReservationId.
                if (_workpackage == null || _workpackage.PlanningId != PlanningReservationId)
                    _workpackage = Project.WorkPackages[PlanningReservationId.Value];

                return _workpackage;
            }
        }









        /// <summary>
        /// Name of the property PhaseName
        /// </summary>
        [PromptName("PhaseName")]
        [MemberVisibility(Section.ReportBinding)]
        public string PhaseName
        {
            get
            {
                // Empty string rather than null when there is no planning, so report fields always
                // get text.
                return (Planning != null) ? Planning.Name : string.Empty;
            }
        }
        

        /// <summary>
        /// Name of the property WorkpackageName
        /// </summary>
        [PromptName("WorkpackageName")]
        [MemberVisibility(Section.ReportBinding)]
        public string WorkpackageName
        {
            get
            {
                return (Workpackage != null) ? Workpackage.Name : string.Empty;
            }
        }




        /// <summary>
        /// Name of the property DurationHours
        /// </summary>
        [PromptName(DURATIONHOURS_PROPERTYNAME)]
        [MemberVisibility(Section.ReportBinding)]
        public double DurationHours { get { return Duration.TotalHours; } }




        // Cache for the Group property. SetGroup also fills it directly.
        private Group _group;
        // Looks the group up in the shared BusinessObjectCache by GroupId, refetching when the
        // cached group's id differs, so it follows GroupId changes without events.
        public Group Group
        {
            get
            {
                if (_group == null || _group.GroupId != GroupId)
                    _group = BusinessObjectCache.Groups[GroupId];

                return _group;
            }
        }




        /// <summary>
        /// Name of the property PerformedByName
        /// </summary>
        [PromptName(PERFORMEDBYNAME_PROPERTYNAME)]
        [MemberVisibility(Section.ReportBinding)]
        public string PerformedByName
        {
            get
            {
                // Falls back to an empty string when the performer cannot be found or has no
                // display name.
                return (PerformedBy != null && PerformedBy.DisplayName != null) ? PerformedBy.DisplayName : string.Empty;
            }
        }




        /// <summary>
        /// Name of the property ChangedByName
        /// </summary>
        [PromptName("ChangedByName")]
        [MemberVisibility(Section.ReportBinding)]
        public string ChangedByName
        {
            get
            {
                // Unlike PerformedByName, this passes a null DisplayName through unchanged.
                return (ChangedBy != null) ? ChangedBy.DisplayName : string.Empty;
            }
        }




        /// <summary>
        /// Name of the property RelatedDocuments
        /// </summary>
        [PromptName(RELATED_DOCUMENTS_PROPERTYNAME)]
        public string RelatedDocuments
        {
            get
            {
                // Comma-separated file names of the related documents, for example "a.pdf,
                // b.docx". No documents gives an empty string.
                return string.Join(", ", from d in Documents select d.FileName);
            }
        }




        /// <summary>
        /// Name of the property Duration
        /// </summary>
        [PromptName(DURATION_PROPERTYNAME)]
        [MemberVisibility(Section.ReportBinding)]
        public TimeSpan Duration
        {
            // Derived from the end and start times through the SubtractUTCDateTime and Truncate
            // extensions, and recomputed on every read.
            get
            {
                return EndDateTime.SubtractUTCDateTime(StartDateTime).Truncate();
            }
        }

        /// <summary>
        /// Name of the property DurationString
        /// </summary>
        [PromptName(DURATIONSTRING_PROPERTYNAME)]
        public string DurationString
        {
            get
            {
                // Formats Duration through WorkingTime.GetDurationString.
                return WorkingTime.GetDurationString(Duration);
            }
        }

        /// <summary>
        /// Name of the property DurationWorkingDays
        /// </summary>
        [PromptName(DURATIONWORKINGDAYS_PROPERTYNAME)]
        public string DurationWorkingDays
        {
            get
            {
                // Converts Duration with WorkingTime.FromDuration before formatting, so it is
                // shown in working-time terms rather than as elapsed time.
                return WorkingTime.GetDurationString(WorkingTime.FromDuration(Duration));
            }
        }







        /// <summary>
        /// Name of the property StartDate
        /// </summary>
        [PromptName(STARTDATE_PROPERTYNAME)]
        [MemberVisibility(Section.ReportBinding)]
        public DateTime StartDate
        {
            get
            {
                // Date part only, with the time set to midnight, used for the date-only grid
                // format.
                return StartDateTime.Date;
            }
        }




        /// <summary>
        /// Name of the property EndDate
        /// </summary>
        [PromptName(ENDDATE_PROPERTYNAME)]
        [MemberVisibility(Section.ReportBinding)]
        public DateTime EndDate
        {
            get
            {
                return EndDateTime.Date;
            }
        }




        /// <summary>
        /// Name of the property GroupName
        /// </summary>
        [PromptName("GroupName")]
        [MemberVisibility(Section.ReportBinding)]
        public string GroupName
        {
            get
            {
                return (Group != null) ? Group.Name : string.Empty;
            }
        }


        /// <summary>
        /// Name of the property PerformedBy
        /// </summary>
        [MemberVisibility(Section.ReportBinding)]
        public Contact PerformedBy
        {
            // Cached performer contact from BusinessObjectCache, refetched when
            // PerformedByContactId no longer matches the cached contact.
            get
            {
                if (_performedBy == null || !_performedBy.ContactId.Equals(PerformedByContactId))
                    _performedBy = BusinessObjectCache.GetContactById(PerformedByContactId);
                
                return _performedBy;
            }
        }

        /// <summary>
        /// Name of the property ChangedBy
        /// </summary>
        [MemberVisibility(Section.ReportBinding)]
        public Contact ChangedBy
        {
            // Same caching rule as PerformedBy, keyed by ChangedByContactId.
            get
            {
                if (_changedBy == null || !_changedBy.ContactId.Equals(ChangedByContactId))
                    _changedBy = BusinessObjectCache.GetContactById(ChangedByContactId);
                
                return _changedBy;
            }
        }



        // Caches for PerformedBy and ChangedBy. They are checked against the current ids on each
        // read.
        Contact _performedBy;
        Contact _changedBy;


        // Lazily provides the description record. For an action that already exists and has a
        // DescriptionId, it queries the data model. If nothing is found, or the action is new, it
        // creates a Description, stores its id and adds it to the model. Either way, it subscribes
        // the text handler once, when the object is first obtained.
        public override Description InnerDescription
        {
            get
            {
                if (_innerDescription == null)
                {
                    // A newly created action has no stored description to find, so the query is
                    // skipped and a new one is made below.
                    if (!IsCreated)
                    {
                        if (DescriptionId != null)
                            _innerDescription = DataModel.GetQueryable<Description>().FirstOrDefault(d => d.DescriptionId == DescriptionId);
                    }

                    // Also covers a DescriptionId that points to no row: a fresh record replaces
                    // it and DescriptionId is changed to the new id.
                    if (_innerDescription == null)
                    {
                        _innerDescription = new Description();
                        DescriptionId = _innerDescription.DescriptionId;
                        DataModel.Add(_innerDescription);
                    }

                    // This subscription is what keeps DisplayName in step with the text. Because
                    // _innerDescription is not null afterwards, later reads do not subscribe
                    // again.
                    _innerDescription.PropertyValueChanged += _innerDescription_PropertyValueChanged;
                }

                return _innerDescription;
            }
        }

        [MemberVisibility(Section.Demo | Section.DetailsView)]
        public string DescriptionHTML
        {
            // Reading any of these three text properties can create and register a new Description
            // as a side effect.
            get { return this.InnerDescription.TextHTML; } 
            set { this.InnerDescription.TextHTML = value; } 
        }

        [MemberVisibility(Section.RTF)]
        public string DescriptionRTF { get { return this.InnerDescription.TextRTF; } set { this.InnerDescription.TextRTF = value; } }
        // Plain-text form. Setting it goes through the description, whose Text change then updates
        // DisplayName.
        [MemberVisibility(Section.BuildIn)]
        public string Description { get { return this.InnerDescription.Text; } set { this.InnerDescription.Text = value; } }

        // Sets defaults for a new action: start and end now, flag 0, billable, and the current
        // contact as performer. The handlers are subscribed only after these assignments, so the
        // defaults do not trigger the follow-up logic.
        protected override void Init()
        {
            base.Init();

            StartDateTime = DateTime.Now;
            EndDateTime = DateTime.Now;
            ColorFlag = 0;
            IsBillable = true;

            // With no current contact, the performer stays an empty Guid.
            if (Contact.CurrentContact != null)
                PerformedByContactId = Contact.CurrentContact.ContactId;

            // Both handlers are added here. Action_Changed removes itself after its first
            // successful run, while Action_PropertyValueChanged stays subscribed.
            this.PropertyValueChanged += Action_PropertyValueChanged;
            this.PropertyValueChanged += Action_Changed;
        }
		


        // Copies description text into DisplayName as one line: CR-LF pairs become spaces, the
        // result is trimmed and cut to 255 characters. For example, "Call\r\nclient " becomes
        // "Call client". Only the "Text" property is handled, and a null or non-string value sets
        // DisplayName to null.
        void _innerDescription_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (e.PropertyName == "Text")
            {

                string prop = e.NewValue as string;

                if (prop != null)
                {
                    // Only CR-LF pairs are replaced; a lone "\n" or "\r" stays in the text.
                    prop = prop.Replace("\r\n", " ");

                    prop = prop.Trim();

                    // Keeps DisplayName within 255 characters; a 300-character text keeps its
                    // first 255.
                    if (prop.Length > 255)
                        prop = prop.Substring(0, 255);
                }

                DisplayName = prop;
            }
        }
		

		

		


        #region *** Changed ***

        // On the first property change of an action that has a Project, it adds a trace entry
        // "Actions" to the project and then unsubscribes. Without a Project it returns early and
        // stays subscribed for the next change.
        void Action_Changed(object sender, BusinessObjectPropertyValueChangedEventArgs e)
		{
			if (Project == null)
				return;

			Project.AddTraceEntry("Actions");
			PropertyValueChanged -= Action_Changed;
        }

	    // Before saving, a deleted action with a project also deletes the project's email
	    // relations whose ObjectId equals this action's id.
	    public override void OnSaving()
	    {
            base.OnSaving();

            if (IsDeleted && Project != null)
            {
                // The cast to Guid? lets the nullable ObjectId be compared. Relations with a null
                // ObjectId never match.
                DataModel.Delete(Project.EmailRelations.Where(relation => relation.ObjectId == (Guid?) ActionId));
            }
	    }

	    #endregion

        // Keeps dependent values in step after a property change, then tells the linked planning
        // and work package to reset their caches. The handler removes itself while it runs, so its
        // own writes below do not call it again, and the finally block subscribes it again even if
        // a step throws. Other subscribers still see those writes.
        void Action_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            try
            {
                #region UnregisterEventHandler

                this.PropertyValueChanged -= Action_PropertyValueChanged;

                #endregion

                switch (e.PropertyName)
                {
                    // BudgetDescription follows the new name when it equalled the old name, or
                    // when it still holds the placeholder resource text and the new name is not
                    // blank. Example: budget "Setup", name changes from "Setup" to "Install", so
                    // the budget becomes "Install".
                    case DISPLAYNAME_PROPERTYNAME:

                        string budgetDescription = e.OldValue as string;
                        string newDescription = e.NewValue as string;

                        if (BudgetDescription == budgetDescription || (!string.IsNullOrWhiteSpace(newDescription) && 
                            BudgetDescription == IQResourceManager.StringResources.GetString("ACTIVITYCOST_POSITION_SHORTDESCRIPTION")))
                        {
                            BudgetDescription = newDescription;
                        }
                        break;
                    case ENDDATETIME_PROPERTYNAME:
                        // Compared against the old end date. For example, end 10:00 and provision
                        // 10:00, and end moves to 12:00, so provision becomes 12:00. A null or
                        // different provision date is left alone.
                        if (ProvisionDate == (DateTime)e.OldValue)
                            ProvisionDate = (DateTime)e.NewValue;
                        break;
                    case GROUPID_PROPERTYNAME:

                        // Both groups come from the shared cache; if either is missing, prices and
                        // the previous-price properties stay untouched.
                        Group oldGroup = BusinessObjectCache.Groups[(Guid)e.OldValue];
                        Group newGroup = BusinessObjectCache.Groups[(Guid)e.NewValue];

                        if (oldGroup != null && newGroup != null)
                        {
                            // Prices count as defaults only if both still equal the old group's
                            // values, so a manually edited price stops any repricing. Example: old
                            // group 50/80, prices 50/80, new group 60/null, giving 60 and 0.
                            bool set = PricePerUnit == oldGroup.PurchasePrice;

                            bool set2 = SecondaryPricePerUnit == oldGroup.DispositionPrice;

                            // The pre-change prices are recorded whenever both groups are found,
                            // even when no repricing follows.
                            PreviousPricePerUnit = PricePerUnit;
                            PreviousSecondaryPricePerUnit = SecondaryPricePerUnit;

                            if (set && set2)
                            {
                                PricePerUnit = newGroup.PurchasePrice ?? 0;
                                SecondaryPricePerUnit = newGroup.DispositionPrice ?? 0;
                            }
                        }
                        break;
                }
                
                // Runs for every property change, not only the three cases above, so cached
                // figures on the linked planning and work package are rebuilt.
                if (Planning != null)
                    Planning.ResetCache();

                if (Workpackage != null)
                    Workpackage.ResetCache();
            }
            finally
            {
                #region RegisterEventHandler

                this.PropertyValueChanged += Action_PropertyValueChanged;

                #endregion
            }
        }

        // After the base copy, it links the source's documents and gives the copy its own
        // description record. Documents are linked first, then the description is copied.
        public override void CopyHook<T>(T sourceObject)
        {
            base.CopyHook(sourceObject);

            CopyDocumentLinks(sourceObject as Action);
            CopyDescription(sourceObject as Action);
        }

        // Copies the source description into a new record, subscribes the text handler, registers
        // the record with the data model, and points DescriptionId at it, so the two actions never
        // share one description.
        private void CopyDescription(Action sourceAction)
        {
            // Reading sourceAction.InnerDescription may itself create a blank description for the
            // source if it had none.
            _innerDescription = sourceAction.InnerDescription.Copy<Description>();

            _innerDescription.PropertyValueChanged += _innerDescription_PropertyValueChanged;

            DataModel.Add(_innerDescription);

            DescriptionId = _innerDescription.DescriptionId;
        }

        // Links each of the source's documents to this action as well, but only when this action
        // has a project whose permissions allow document changes, and only when both actions
        // belong to the same project.
        private void CopyDocumentLinks(Action sourceAction)
        {
            if (Project == null || !Project.Permission.DocumentModifyAllowed)
                return;

            // The document list is copied first, and that copy is iterated.
            var documentList = sourceAction.Documents.ToList();

            foreach (var doc in documentList)
            {
                if (sourceAction.Project == this.Project)
                    doc.AddBusinessObjectLink(this, null);
            }
        }


        // Skips locking when the project grants neither general nor own-action modify rights.
        // Without a project, the base lock always runs.
        protected override void LockObject()
        {
            if (Project != null && !Project.Permission.ActionModifyAllowed && !Project.Permission.MyActionModifyAllowed)
                return;

            base.LockObject();
        }

        // Assigns a group and resets both prices to its values, with null prices becoming 0.
        // Setting _group first lets the Group getter find it without a cache lookup.
        public void SetGroup(Group group)
        {
            _group = group;
            // When attached, this raises the GroupId change whose handler may reprice and record
            // previous prices; the two lines below then set the prices unconditionally.
            GroupId = group.GroupId;
            PricePerUnit = group.PurchasePrice ?? 0;
            SecondaryPricePerUnit = group.DispositionPrice ?? 0;
        }

        // Filled on first read from the parent and kept from then on; a null result is fetched
        // again on the next read.
        private string _projectName;
        [MemberVisibility(Section.ReportBinding)]
        public string ProjectName
        {
            get
            {
                if(_projectName == null)
                    _projectName = GetParentBusinessObjectName();

                return _projectName;
            }
        }

        private string _projectNumber;
        [MemberVisibility(Section.ReportBinding)]
        public string ProjectNumber
        {
            get
            {
                if (_projectNumber == null)
                    _projectNumber = GetParentBusinessObjectNumber();

                return _projectNumber;
            }
        }

        // Null when there is no parent or the parent is not a Project; most lookups above check
        // this first.
        public Project Project { get { return _parent as Project; } }



        // Sets HasDocuments to whether any project document is related to this action, stopping at
        // the first match. It reads Project.Documents directly, so it needs a Project parent.
        internal void UpdateHasDocumentState()
        {
            bool state = false;

            foreach (Document doc in Project.Documents)
            {
                state = doc.IsRelatedBusinessObject(this);

                if (state)
                    break;
            }

            HasDocuments = state;
        }



        public override Image GetMemberIcon(Size size)
        {
            // Every action uses the same scheduling icon, resized to the requested size.
            return ImageUtils.ResizeImage(BusinessObjectIcons.Scheduling, size, true);
        }


        public override string ToString()
        {
            // Returns DisplayName as is, so an action without description text shows as null.
            return DisplayName;
        }

        // Shared by all actions and built on first read: the visible grid columns with their
        // widths, plus the columns that stay hidden.
        static IQDataGridViewDefaultLayout _defaultLayout;
        public static IQDataGridViewDefaultLayout DefaultLayout
        {
            get
            {
                if (_defaultLayout == null)
                {
                    _defaultLayout = new IQDataGridViewDefaultLayout();
                    _defaultLayout.AddDefaultColumn(STARTDATETIME_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(ENDDATETIME_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(DISPLAYNAME_PROPERTYNAME, 200);
                    _defaultLayout.AddDefaultColumn(DURATIONHOURS_PROPERTYNAME, 50);
                    _defaultLayout.AddDefaultColumn(COLORFLAGIMAGE_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(ISBILLABLE_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(DOCUMENTBUTTONVISIBLE_PROPERTYNAME, 25);


                    // Versteckte Felder
                    _defaultLayout.AddIgnoreColumn(COLORFLAG_PROPERTYNAME);
                    // These properties exist on the object but are left out of the default grid.
                    _defaultLayout.AddIgnoreColumn(BUDGETDESCRIPTION_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PROVISIONDATE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PRICEPERUNIT_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(SECONDARYPRICEPERUNIT_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ORDINALPOSITION_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(CONSECUTIVENUMBER_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(DURATION_PROPERTYNAME);
                }

                return _defaultLayout;
            }
        }



        // Shared per-column display formats, built on first read. The document column also gets a
        // button editor and is marked editable so the button can be clicked.
        static IQDataGridViewFormat _formatColumns;
        public static IQDataGridViewFormat FormatColumns
        {
            get
            {
                if (_formatColumns == null)
                {
                    _formatColumns = new IQDataGridViewFormat();
                    _formatColumns.AddColumnFormat(STARTDATETIME_PROPERTYNAME, ColumnFormats.ShortDateTime);
                    _formatColumns.AddColumnFormat(ENDDATETIME_PROPERTYNAME, ColumnFormats.ShortDateTime);
                    _formatColumns.AddColumnFormat(STARTDATE_PROPERTYNAME, ColumnFormats.ShortDate);
                    _formatColumns.AddColumnFormat(ENDDATE_PROPERTYNAME, ColumnFormats.ShortDate);
                    _formatColumns.AddColumnFormat(STARTTIME_PROPERTYNAME, ColumnFormats.ShortTime);
                    _formatColumns.AddColumnFormat(ENDTIME_PROPERTYNAME, ColumnFormats.ShortTime);
                    _formatColumns.AddColumnFormat(DURATION_PROPERTYNAME, ColumnFormats.WorkingTime);
                    _formatColumns.AddColumnFormat(DURATIONHOURS_PROPERTYNAME, ColumnFormats.Time);
                    _formatColumns.AddColumnFormat(CREATEDDATE_PROPERTYNAME, ColumnFormats.ShortDate);
                    _formatColumns.AddColumnFormat(CHANGEDDATE_PROPERTYNAME, ColumnFormats.ShortDate);

                    _formatColumns.AddEditorColumn(DOCUMENTBUTTONVISIBLE_PROPERTYNAME, EditorTypes.DocumentButtonField);
                    _formatColumns.AddEditableColumn(DOCUMENTBUTTONVISIBLE_PROPERTYNAME);
                }

                return _formatColumns;
            }
        }

        // These range values are tied to the current time, not to the action. Planned start is two
        // days before now.
        DateTime IRangeBusinessObject.ProjectPlannedStartDate
        {
            get
            {
                return DateTime.Now.AddDays(-2);
            }
        }

        DateTime IRangeBusinessObject.ProjectPlannedEndDate
        {
            get
            {
                // Uses the project's planned end when there is one; otherwise seven days from now.
                return Project != null && Project.PlannedEndDate != null ? Project.PlannedEndDate.Value : DateTime.Now.AddDays(7);
            }
        }

        DateTime IRangeBusinessObject.PlanningStartDate
        {
            get { return DateTime.Now; }
        }

        DateTime IRangeBusinessObject.PlanningEndDate
        {
            get { return DateTime.Now.AddDays(1); }
        }

        // Orders actions by OrdinalPosition only; any action sorts after null.
        int IComparable<Action>.CompareTo(Action obj)
        {
            if (obj == null)
                return 1;

            return OrdinalPosition.CompareTo(obj.OrdinalPosition);
        }

        // Filled by the GroupId change handler with the prices as they were before a group change,
        // and null until one happens.
        public double? PreviousPricePerUnit { get; set; }

        public double? PreviousSecondaryPricePerUnit { get; set; }


        // Fills the action from a mixed result set: the first Project becomes the parent after
        // getting this action's data model, and custom expands, description, documents, planning
        // and work package are taken by type. The first of each type wins.
        public void LoadFromResultSet(IEnumerable resultSet)
        {
            var project = resultSet.OfType<Project>().FirstOrDefault();

            if (project != null)
            {
                project.SetDataModel(DataModel);
                SetParentBusinessObject(project);
            }

            // Custom expand rows are filtered by type and handed to GetCustomExpands.
            _customExpands = GetCustomExpands(resultSet.OfType<CustomExpand>());

            _innerDescription = resultSet.OfType<Description>().FirstOrDefault();

            // With no Description in the set, a new one is created and registered, as in
            // InnerDescription.
            if (_innerDescription == null)
            {
                _innerDescription = new Description();
                DescriptionId = _innerDescription.DescriptionId;
                DataModel.Add(_innerDescription);
            }

            // Subscribed here because InnerDescription subscribes only when it creates the field
            // itself, which it no longer will.
            _innerDescription.PropertyValueChanged += _innerDescription_PropertyValueChanged;

            // From now on, Documents returns this fixed list instead of scanning the project.
            _globalDocuments = new BusinessObjectList<Document>(resultSet.OfType<Document>());
            _planning = resultSet.OfType<Planning>().FirstOrDefault();
            _workpackage = resultSet.OfType<PlanningReservation>().FirstOrDefault();
        }

        #region IStoredProcedure Members

        // p[0] must be a boxed Guid action id. An optional p[1] is a string of fields. m is
        // expected to be a GarraToPMModel. For any other model, dataModel is null and the call
        // throws.
        public Func<IDataModel, object[], IEnumerable> ExecuteFunc()
        {
            // The delegate uses only its arguments, not this instance, so any Action can supply
            // it.
            return (IDataModel m, object[] p) => 
                { 
                    GarraToPMModel dataModel = m as GarraToPMModel;
                    Guid actionId = (Guid) p[0];
                    string executeFields = p.Length > 1 ? (string)p[1] : default(string);

                    // The result is whatever GetAction returns for the id and field string,
                    // typically read back through LoadFromResultSet.
                    return dataModel.GetAction(actionId, executeFields);
                };
        }

        // Gives the stored-procedure interface access to the base SetDataModel.
        void IStoredProcedure.SetDataModel(IDataModel dataModel)
        {
            base.SetDataModel(dataModel);
        }


        #endregion
    }
}
