/*
 * Represents one row of a SQL view that left-joins each action to its project, group, planning
 * phase, planning reservation, three contact roles, division, client and project status. Every
 * column is a property whose setter raises cancellable changing and changed events while the
 * object is attached. Instances come from the loader returned by GetLoader or from the
 * constructors, which give each new object a fresh ActionId. Read-only members derive durations,
 * dates, times, icons and navigation objects from the stored columns, resolving contacts and
 * groups through BusinessObjectCache and custom expands through a view cache kept on the
 * DataModel. Static layout and format objects describe grid display, and an implicit conversion
 * copies a view into a new attached Action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;
using System.Drawing;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Resources;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Provides data access to ActionView data.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(ActionView), true, true)]
    [ViewMetaData(@"
        VIEW $ActionView$ AS 
        SELECT        
        $ProjectStatus$.$Name$ AS $StatusName$,
        $ProjectStatus$.$Progress$ AS $StatusProgress$,
        #ORACLECASTVARCHAR2($Division$.$DisplayName$)# AS $DivisionName$,
        #ORACLECASTVARCHAR2($Division$.$Description$)# AS $DivisionDescription$, 
        $Client$.$Name$ AS $ClientName$,
        $Client$.$Number$ AS $ClientNumber$,
        $Action$.$ActionId$,
        $Action$.$ProjectId$,
        $Action$.$StartDateTime$,
        $Action$.$EndDateTime$,
        $Action$.$ColorFlag$,
        #ORACLECASTVARCHAR2($Action$.$DisplayName$)# as $DisplayName$, 
        $Action$.$GroupId$,
        $Action$.$PhaseId$,
        $Action$.$ChangedByContactId$,
        #DATEDIFF($Action$.$StartDateTime$, $Action$.$EndDateTime$)# AS $DurationMinutes$,
        $ChangedByContact$.$ImageId$ AS $ChangedByContactImageId$,
        $Action$.$CreatedByContactId$,
        $CreatedByContact$.$ImageId$ AS $CreatedByContactImageId$,
        $Contact$.$ImageId$ as $PerformedByContactImageId$,
        $Action$.$CreatedDate$,
        $Action$.$ChangedDate$,
        $Action$.$HasDocuments$, 
        $Action$.$LockedBySid$,
        $Project$.$Number$ AS $ProjectNumber$,
        $Project$.$Name$ AS $ProjectName$,
        $Project$.$Priority$,
        $Project$.$FirstManager$,
        $Project$.$FirstTeamMember$,
        $Project$.$FirstCustomer$, 
        $Project$.$FirstPartner$,
        $Project$.$FirstAdditionalContact$,
        $Project$.$IsRecycled$,
        $Project$.$IsArchived$,
        $Project$.$IsRequest$,
        $Project$.$ImageId$ as $ProjectImageId$,
        $Planning$.$DisplayName$ AS $PlanningName$, 
        $Group$.$Name$ AS $GroupName$,
        $Action$.$PerformedByContactId$, 
        $Contact$.$DisplayName$ AS $PerformedByName$, 
        $Action$.$IsBilled$, 
        $Action$.$IsBillable$, 
        $Action$.$PlanningReservationId$, 
        $PlanningReservation$.$Name$ AS $WorkPackageName$
        FROM
            $Action$
            LEFT JOIN $Project$ ON $Project$.$ProjectId$ = $Action$.$ProjectId$
            LEFT JOIN $Group$ ON $Action$.$GroupId$ = $Group$.$GroupId$
            LEFT JOIN $PlanningReservation$ ON $Action$.$PlanningReservationId$ = $PlanningReservation$.$PlanningReservationId$
            LEFT JOIN $Contact$ ON $Action$.$PerformedByContactId$ = $Contact$.$ContactId$
            LEFT JOIN $Contact$ $ChangedByContact$ ON $Action$.$ChangedByContactId$ = $ChangedByContact$.$ContactId$
            LEFT JOIN $Contact$ $CreatedByContact$ ON $Action$.$CreatedByContactId$ = $CreatedByContact$.$ContactId$
            LEFT JOIN $Planning$ ON $Action$.$PhaseId$ = $Planning$.$PlanningId$
            LEFT JOIN $Division$ ON $Project$.$DivisionId$ = $Division$.$DivisionId$
            LEFT JOIN $Client$ ON $Project$.$ClientId$ = $Client$.$ClientId$
            LEFT JOIN $ProjectStatus$ ON $Project$.$ProjectStatusId$ = $ProjectStatus$.$ProjectStatusId$")]
    [ExpandTableName("CustomExpand", typeof(Action))]
    [MemberVisibility(Section.Client,
        "ProjectName",
        "ProjectNumber",
        "ClientName",
        "ClientNumber",
        "FirstAdditionalContact",
        "FirstCustomer",
        "FirstManager",
        "FirstPartner",
        "FirstTeamMember",
        "IsArchived",
        "IsRecycled",
        "PlanningName",
        "WorkPackageName",
        "DurationMinutes",
        "DivisionDescription",
        "DivisionName",
        "StatusProgress",
        "GroupName")]
    public class ActionView : BusinessObjectBase,IActionContractor
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public ActionView()
        {
            // if no _actionId is specified, create one
            _actionId = Guid.NewGuid();

        }

        /// <summary>
        /// Initializes a new instance of this class with specified Parent.
        /// </summary>
        public ActionView(BusinessObject parent)
            : this()
        {
            // initializes Parent property
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Initializes a new instance of this class while in deserialization process.
        /// </summary>
        public ActionView(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // This constructor does not chain to the parameterless one, so no new Guid is
            // generated here. After the base constructor has run, the state is forced to Clean, so
            // a deserialized object always starts in the Clean state whatever state the base
            // constructor left.
            ObjectState = BusinessObjectState.Clean;
        }

        #endregion // End of Constructors

        #region Unified Parameterless FindBy Methods

        /// <summary>
        /// Retrieves ActionView data using specified data filtering parameters.
        /// </summary>
        /// <returns>
        /// The data window representing a SQL SELECT statement with WHERE clause that contains the specified filter attributes.
        /// </returns>
        public static BusinessObjectDataLoader<ActionView> GetLoader()
        {
            // Each call builds a new GarraToPMModel, so loaders from separate calls do not share
            // a model or its cache.
            GarraToPMModel dataModel = new GarraToPMModel();
            // Nothing in this class keeps dataModel, so the returned loader is the caller's only
            // link to it. A caller that wants two loaders over one model has to create the model
            // itself rather than call this method twice.
            return dataModel.GetLoader<ActionView>();
        }

        #endregion

        #region StatusName

        /// <summary>
        /// Provides strongly-typed unique field name 'StatusName'.
        /// </summary>
        public const string STATUSNAME_PROPERTYNAME = "StatusName";

        /// <summary>
        /// Represent private field for the StatusName field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(STATUSNAME_PROPERTYNAME)]
        private string _statusName;

        /// <summary>
        /// Gets or sets the value of StatusName field.
        /// </summary>
        [FieldName("_statusName")]
        [PromptName(STATUSNAME_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string StatusName
        {
            // StatusName is ProjectStatus.Name, reached through the Action-to-Project and
            // Project-to-ProjectStatus left joins. It is null when the action has no project or
            // the project's status id matches no row. The getter returns the field with no lookup.
            get { return _statusName; }
            set
            {
                // The previous value is read once here and reused by both events and both change
                // checks, so handlers see one consistent old/new pair. String != compares by
                // content, so assigning an equal string raises no events.
                string oldValue = _statusName;
                // Events run only while IsAttached is true, so a detached object stores any value
                // silently. An attached object that is given its current value skips both events
                // but still reassigns the field.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(STATUSNAME_PROPERTYNAME, oldValue, value);
                    // Handlers receive the property-name constant plus the old and new values, and
                    // can veto the change by setting Cancel on the same args object.
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        // A veto leaves _statusName unchanged and suppresses the changed event.
                        // The setter itself reports nothing to the caller, so reading the property
                        // back is the only way to see that the assignment was refused.
                        return;
                    }
                }
                // The field is written only after all changing handlers have run, so a handler
                // that reads StatusName during the changing event still sees the old value.
                _statusName = value;
                // The check is made again with the captured oldValue rather than a stored flag.
                // The changed event therefore fires whenever the changing event fired and was not
                // vetoed, unless a handler detached the object in between; in that case the value
                // is stored with no changed event.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(STATUSNAME_PROPERTYNAME, oldValue, value);
                    // The event is raised after the assignment, so handlers that read StatusName
                    // get the new value. Every setter in this class repeats this check, veto,
                    // assign and notify sequence, except LockedBySid and the private CustomExpand
                    // setter.
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region StatusProgress

        /// <summary>
        /// Provides strongly-typed unique field name 'StatusProgress'.
        /// </summary>
        public const string STATUSPROGRESS_PROPERTYNAME = "StatusProgress";

        /// <summary>
        /// Represent private field for the StatusProgress field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(STATUSPROGRESS_PROPERTYNAME)]
        private Int32? _statusProgress;

        /// <summary>
        /// Gets or sets the value of StatusProgress field.
        /// </summary>
        [FieldName("_statusProgress")]
        [PromptName(STATUSPROGRESS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Int32? StatusProgress
        {
            // StatusProgress is ProjectStatus.Progress, reached over the same joins as StatusName,
            // so it is null when either join finds nothing. FormatColumns strikes out and greys a
            // row whose value here is 100.
            get { return _statusProgress; }
            set
            {
                // Int32? comparison is lifted: null to 100 or 100 to null counts as a change and
                // raises events, while null to null or 100 to 100 does not.
                Int32? oldValue = _statusProgress;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(STATUSPROGRESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // Assigning 100 here makes the FormatColumns strike-out condition apply to this
                // row from then on, because the condition reads this property.
                _statusProgress = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(STATUSPROGRESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region DivisionName

        /// <summary>
        /// Provides strongly-typed unique field name 'DivisionName'.
        /// </summary>
        public const string DIVISIONNAME_PROPERTYNAME = "DivisionName";

        /// <summary>
        /// Represent private field for the DivisionName field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(DIVISIONNAME_PROPERTYNAME)]
        private string _divisionName;

        /// <summary>
        /// Gets or sets the value of DivisionName field.
        /// </summary>
        [FieldName("_divisionName")]
        [PromptName(DIVISIONNAME_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string DivisionName
        {
            // DivisionName is Division.DisplayName passed through the ORACLECASTVARCHAR2
            // placeholder in the view text and joined on Project.DivisionId. It is null when the
            // action has no project or the project has no matching division.
            get { return _divisionName; }
            set
            {
                string oldValue = _divisionName;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DIVISIONNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _divisionName = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(DIVISIONNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region DivisionDescription

        /// <summary>
        /// Provides strongly-typed unique field name 'DivisionDescription'.
        /// </summary>
        public const string DIVISIONDESCRIPTION_PROPERTYNAME = "DivisionDescription";

        /// <summary>
        /// Represent private field for the DivisionDescription field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(DIVISIONDESCRIPTION_PROPERTYNAME)]
        private string _divisionDescription;

        /// <summary>
        /// Gets or sets the value of DivisionDescription field.
        /// </summary>
        [FieldName("_divisionDescription")]
        [PromptName(DIVISIONDESCRIPTION_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual string DivisionDescription
        {
            // DivisionDescription is Division.Description, taken through the same placeholder and
            // join as DivisionName. Its ColumnInfo lacks the length argument that DivisionName
            // carries, and DefaultLayout lists it as an ignored column.
            get { return _divisionDescription; }
            set
            {
                string oldValue = _divisionDescription;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DIVISIONDESCRIPTION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _divisionDescription = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(DIVISIONDESCRIPTION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region ClientName

        /// <summary>
        /// Provides strongly-typed unique field name 'ClientName'.
        /// </summary>
        public const string CLIENTNAME_PROPERTYNAME = "ClientName";

        /// <summary>
        /// Represent private field for the ClientName field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(CLIENTNAME_PROPERTYNAME)]
        private string _clientName;

        /// <summary>
        /// Gets or sets the value of ClientName field.
        /// </summary>
        [FieldName("_clientName")]
        [PromptName(CLIENTNAME_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string ClientName
        {
            // ClientName is Client.Name, joined on Project.ClientId. Like every project-derived
            // column it is null when ProjectId matches no project, and setting ProjectId later
            // does not recompute it.
            get { return _clientName; }
            set
            {
                string oldValue = _clientName;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CLIENTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _clientName = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(CLIENTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region ClientNumber

        /// <summary>
        /// Provides strongly-typed unique field name 'ClientNumber'.
        /// </summary>
        public const string CLIENTNUMBER_PROPERTYNAME = "ClientNumber";

        /// <summary>
        /// Represent private field for the ClientNumber field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(CLIENTNUMBER_PROPERTYNAME)]
        private string _clientNumber;

        /// <summary>
        /// Gets or sets the value of ClientNumber field.
        /// </summary>
        [FieldName("_clientNumber")]
        [PromptName(CLIENTNUMBER_PROPERTYNAME)]
        [ColumnInfo(false, true, 50)]
        public virtual string ClientNumber
        {
            // ClientNumber is Client.Number over the same join. Its ColumnInfo length of 50
            // matches ProjectNumber and GroupName; the other text columns carry 255 or no length.
            get { return _clientNumber; }
            set
            {
                string oldValue = _clientNumber;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CLIENTNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _clientNumber = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(CLIENTNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region ActionId

        /// <summary>
        /// Provides strongly-typed unique field name 'ActionId'.
        /// </summary>
        public const string ACTIONID_PROPERTYNAME = "ActionId";

        /// <summary>
        /// Represent private field for the ActionId field.
        /// </summary>
        [ColumnInfo(true, false)]
        [PropertyName(ACTIONID_PROPERTYNAME)]
        private Guid _actionId;

        /// <summary>
        /// Gets or sets the value of ActionId field.
        /// </summary>
        [FieldName("_actionId")]
        [PromptName(ACTIONID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid ActionId
        {
            // ActionId is the only property whose first ColumnInfo argument is true. CustomExpands
            // matches it against CustomExpand.ObjectId. Every instance made by the parameterless
            // constructor already holds a new Guid.
            get { return _actionId; }
            // The setter is private, so code outside this class cannot reassign the identity
            // through the property. Inside the class it still follows the full event pattern.
            private set
            {
                Guid oldValue = _actionId;
                // Guid != compares all sixteen bytes, so only a genuinely different identifier
                // counts as a change.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // Changing ActionId after CustomExpands has been filled leaves that list filtered
                // by the old id, because the list is built once and then kept.
                _actionId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(ACTIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region ProjectId

        /// <summary>
        /// Provides strongly-typed unique field name 'ProjectId'.
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";

        /// <summary>
        /// Represent private field for the ProjectId field.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(PROJECTID_PROPERTYNAME)]
        private Guid _projectId;

        /// <summary>
        /// Gets or sets the value of ProjectId field.
        /// </summary>
        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ProjectId
        {
            // ProjectId is the Action column the Project join uses. ProjectName, ProjectNumber,
            // Priority, the First* names, IsRecycled, IsArchived, IsRequest and ProjectImageId
            // come from that join. Through Project, so do DivisionName, DivisionDescription,
            // ClientName, ClientNumber, StatusName and StatusProgress.
            get { return _projectId; }
            set
            {
                Guid oldValue = _projectId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // Only the id is stored here. All the project-derived values listed above keep
                // whatever was loaded until the object is read again from the view.
                _projectId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region StartDateTime

        /// <summary>
        /// Provides strongly-typed unique field name 'StartDateTime'.
        /// </summary>
        public const string STARTDATETIME_PROPERTYNAME = "StartDateTime";

        /// <summary>
        /// Represent private field for the StartDateTime field.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(STARTDATETIME_PROPERTYNAME)]
        private DateTime _startDateTime;

        /// <summary>
        /// Gets or sets the value of StartDateTime field.
        /// </summary>
        [FieldName("_startDateTime")]
        [PromptName(STARTDATETIME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime StartDateTime
        {
            // StartDateTime is read by Duration, StartDate and StartTime on every access, so
            // changing it updates those derived values immediately. DurationMinutes, computed in
            // SQL from the same two timestamps, keeps its loaded value.
            get { return _startDateTime; }
            set
            {
                // DateTime != compares ticks only and ignores Kind. A new value that differs from
                // the old one only in Kind is still stored, but no events fire.
                DateTime oldValue = _startDateTime;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // Once this assignment is made, Duration, DurationHours, DurationString and
                // DurationWorkingDays all reflect the new start on their next read, since none of
                // them caches a result.
                _startDateTime = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region EndDateTime

        /// <summary>
        /// Provides strongly-typed unique field name 'EndDateTime'.
        /// </summary>
        public const string ENDDATETIME_PROPERTYNAME = "EndDateTime";

        /// <summary>
        /// Represent private field for the EndDateTime field.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(ENDDATETIME_PROPERTYNAME)]
        private DateTime _endDateTime;

        /// <summary>
        /// Gets or sets the value of EndDateTime field.
        /// </summary>
        [FieldName("_endDateTime")]
        [PromptName(ENDDATETIME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime EndDateTime
        {
            // EndDateTime is the value on which Duration calls SubtractUTCDateTime, with
            // StartDateTime as the argument. It also feeds EndDate and EndTime. Like
            // StartDateTime, changing it updates those on the next read but leaves DurationMinutes
            // as loaded.
            get { return _endDateTime; }
            set
            {
                DateTime oldValue = _endDateTime;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _endDateTime = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region ColorFlag

        /// <summary>
        /// Provides strongly-typed unique field name 'ColorFlag'.
        /// </summary>
        public const string COLORFLAG_PROPERTYNAME = "ColorFlag";

        /// <summary>
        /// Represent private field for the ColorFlag field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(COLORFLAG_PROPERTYNAME)]
        private Int32? _colorFlag;

        /// <summary>
        /// Gets or sets the value of ColorFlag field.
        /// </summary>
        [FieldName("_colorFlag")]
        [PromptName(COLORFLAG_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Int32? ColorFlag
        {
            // ColorFlag selects the icon in ColorFlagImage. The values 1, 2 and 3 pick the green,
            // yellow and red flag resources; null or any other number gives no image.
            // DefaultLayout hides this raw number.
            get { return _colorFlag; }
            set
            {
                Int32? oldValue = _colorFlag;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(COLORFLAG_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // ColorFlagImage reads this field on every access, so the flag icon follows this
                // assignment immediately.
                _colorFlag = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(COLORFLAG_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region DisplayName

        /// <summary>
        /// Provides strongly-typed unique field name 'DisplayName'.
        /// </summary>
        public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";

        /// <summary>
        /// Represent private field for the DisplayName field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(DISPLAYNAME_PROPERTYNAME)]
        private string _displayName;

        /// <summary>
        /// Gets or sets the value of DisplayName field.
        /// </summary>
        [FieldName("_displayName")]
        [PromptName(DISPLAYNAME_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual string DisplayName
        {
            // DisplayName is Action.DisplayName taken through the ORACLECASTVARCHAR2 placeholder.
            // DefaultLayout gives it the widest default column, 200, and a Left direction. Its
            // ColumnInfo has no length argument.
            get { return _displayName; }
            set
            {
                string oldValue = _displayName;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _displayName = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region GroupId

        /// <summary>
        /// Provides strongly-typed unique field name 'GroupId'.
        /// </summary>
        public const string GROUPID_PROPERTYNAME = "GroupId";

        /// <summary>
        /// Represent private field for the GroupId field.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(GROUPID_PROPERTYNAME)]
        private Guid _groupId;

        /// <summary>
        /// Gets or sets the value of GroupId field.
        /// </summary>
        [FieldName("_groupId")]
        [PromptName(GROUPID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid GroupId
        {
            // GroupId is a non-nullable Guid even though Group is left-joined. The Group property
            // indexes BusinessObjectCache.Groups with it. GroupName comes from the join and is not
            // refreshed when this id changes.
            get { return _groupId; }
            set
            {
                Guid oldValue = _groupId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // After this assignment the next Group read sees a cached group whose GroupId
                // differs, so it fetches again from BusinessObjectCache.Groups.
                _groupId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region PhaseId

        /// <summary>
        /// Provides strongly-typed unique field name 'PhaseId'.
        /// </summary>
        public const string PHASEID_PROPERTYNAME = "PhaseId";

        /// <summary>
        /// Represent private field for the PhaseId field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(PHASEID_PROPERTYNAME)]
        private Guid? _phaseId;

        /// <summary>
        /// Gets or sets the value of PhaseId field.
        /// </summary>
        [FieldName("_phaseId")]
        [PromptName(PHASEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? PhaseId
        {
            // PhaseId is nullable and joins Planning.PlanningId, so PlanningName is null both when
            // PhaseId is null and when it names no planning row. Guid? comparison is lifted, so
            // null to a value counts as a change.
            get { return _phaseId; }
            set
            {
                Guid? oldValue = _phaseId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PHASEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _phaseId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(PHASEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region ChangedByContactId

        /// <summary>
        /// Provides strongly-typed unique field name 'ChangedByContactId'.
        /// </summary>
        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";

        /// <summary>
        /// Represent private field for the ChangedByContactId field.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        private Guid _changedByContactId;

        /// <summary>
        /// Gets or sets the value of ChangedByContactId field.
        /// </summary>
        [FieldName("_changedByContactId")]
        [PromptName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid ChangedByContactId
        {
            // ChangedByContactId joins the ChangedByContact alias of Contact to supply
            // ChangedByContactImageId. The ChangedBy property compares its cached contact's
            // ContactId with this value to decide whether to fetch again.
            get { return _changedByContactId; }
            set
            {
                Guid oldValue = _changedByContactId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // After this assignment the next ChangedBy read finds a mismatched ContactId and
                // reloads the contact. ChangedByContactImageId keeps its loaded value.
                _changedByContactId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region CreatedByContactId

        /// <summary>
        /// Provides strongly-typed unique field name 'CreatedByContactId'.
        /// </summary>
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

        /// <summary>
        /// Represent private field for the CreatedByContactId field.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        private Guid _createdByContactId;

        /// <summary>
        /// Gets or sets the value of CreatedByContactId field.
        /// </summary>
        [FieldName("_createdByContactId")]
        [PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid CreatedByContactId
        {
            // CreatedByContactId joins a second alias, CreatedByContact, which is used only for
            // CreatedByContactImageId. Unlike the changed-by and performed-by ids, it has no
            // navigation property in this class.
            get { return _createdByContactId; }
            set
            {
                Guid oldValue = _createdByContactId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _createdByContactId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region CreatedDate

        /// <summary>
        /// Provides strongly-typed unique field name 'CreatedDate'.
        /// </summary>
        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";

        /// <summary>
        /// Represent private field for the CreatedDate field.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(CREATEDDATE_PROPERTYNAME)]
        private DateTime _createdDate;

        /// <summary>
        /// Gets or sets the value of CreatedDate field.
        /// </summary>
        [FieldName("_createdDate")]
        [PromptName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime CreatedDate
        {
            // CreatedDate is copied straight from Action. As a non-nullable DateTime it holds
            // DateTime.MinValue on a newly constructed instance until something assigns it.
            get { return _createdDate; }
            set
            {
                DateTime oldValue = _createdDate;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _createdDate = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region ChangedDate

        /// <summary>
        /// Provides strongly-typed unique field name 'ChangedDate'.
        /// </summary>
        public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";

        /// <summary>
        /// Represent private field for the ChangedDate field.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(CHANGEDDATE_PROPERTYNAME)]
        private DateTime _changedDate;

        /// <summary>
        /// Gets or sets the value of ChangedDate field.
        /// </summary>
        [FieldName("_changedDate")]
        [PromptName(CHANGEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual DateTime ChangedDate
        {
            // ChangedDate follows the same rules as CreatedDate. Nothing in this class updates it
            // when other properties change, so it stays at whatever was loaded or assigned.
            get { return _changedDate; }
            set
            {
                DateTime oldValue = _changedDate;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _changedDate = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region HasDocuments

        /// <summary>
        /// Provides strongly-typed unique field name 'HasDocuments'.
        /// </summary>
        public const string HASDOCUMENTS_PROPERTYNAME = "HasDocuments";

        /// <summary>
        /// Represent private field for the HasDocuments field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(HASDOCUMENTS_PROPERTYNAME)]
        private Boolean? _hasDocuments;

        /// <summary>
        /// Gets or sets the value of HasDocuments field.
        /// </summary>
        [FieldName("_hasDocuments")]
        [PromptName(HASDOCUMENTS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Boolean? HasDocuments
        {
            // HasDocuments is nullable. DocumentButtonVisible turns null into false, and
            // DefaultLayout shows this column at width 10.
            get { return _hasDocuments; }
            set
            {
                // Boolean? comparison is lifted, so null to false and false to null each count as
                // a change and raise events.
                Boolean? oldValue = _hasDocuments;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(HASDOCUMENTS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // DocumentButtonVisible reads this field on each access, so the document button
                // state follows this assignment at once.
                _hasDocuments = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(HASDOCUMENTS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region LockedBySid

        /// <summary>
        /// Provides strongly-typed unique field name 'LockedBySid'.
        /// </summary>
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

        /// <summary>
        /// Represent private field for the LockedBySid field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        private string _lockedBySid;

        /// <summary>
        /// Gets or sets the value of LockedBySid field.
        /// </summary>
        [FieldName("_lockedBySid")]
        [PromptName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public override string LockedBySid
        {
            // LockedBySid overrides a base member and is read straight from the field. The 255 in
            // its ColumnInfo matches the other long text columns.
            get { return _lockedBySid; }
            set
            {
                // Unlike the other setters, this one assigns directly: there is no IsAttached
                // check, no changing or changed event and no veto. Handlers that watch property
                // changes therefore never see lock changes made through this property.
                _lockedBySid = value;
            }
        }
                
        #endregion

        #region ProjectNumber

        /// <summary>
        /// Provides strongly-typed unique field name 'ProjectNumber'.
        /// </summary>
        public const string PROJECTNUMBER_PROPERTYNAME = "ProjectNumber";

        /// <summary>
        /// Represent private field for the ProjectNumber field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(PROJECTNUMBER_PROPERTYNAME)]
        private string _projectNumber;

        /// <summary>
        /// Gets or sets the value of ProjectNumber field.
        /// </summary>
        [FieldName("_projectNumber")]
        [PromptName(PROJECTNUMBER_PROPERTYNAME)]
        [ColumnInfo(false, true, 50)]
        public virtual string ProjectNumber
        {
            // ProjectNumber is Project.Number with a ColumnInfo length of 50. DefaultLayout adds
            // it first among the default columns, at width 10.
            get { return _projectNumber; }
            set
            {
                string oldValue = _projectNumber;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _projectNumber = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region ProjectName

        /// <summary>
        /// Provides strongly-typed unique field name 'ProjectName'.
        /// </summary>
        public const string PROJECTNAME_PROPERTYNAME = "ProjectName";

        /// <summary>
        /// Represent private field for the ProjectName field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(PROJECTNAME_PROPERTYNAME)]
        private string _projectName;

        /// <summary>
        /// Gets or sets the value of ProjectName field.
        /// </summary>
        [FieldName("_projectName")]
        [PromptName(PROJECTNAME_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string ProjectName
        {
            // ProjectName is Project.Name and gets a default column width of 80. Like every
            // project-derived field, it is null for an action whose ProjectId matches no project.
            get { return _projectName; }
            set
            {
                string oldValue = _projectName;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _projectName = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region Priority

        /// <summary>
        /// Provides strongly-typed unique field name 'Priority'.
        /// </summary>
        public const string PRIORITY_PROPERTYNAME = "Priority";

        /// <summary>
        /// Represent private field for the Priority field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(PRIORITY_PROPERTYNAME)]
        private Int32? _priority;

        /// <summary>
        /// Gets or sets the value of Priority field.
        /// </summary>
        [FieldName("_priority")]
        [PromptName(PRIORITY_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Int32? Priority
        {
            // Priority is Project.Priority. PriorityImage maps 2 to the high-importance icon and 0
            // to the low one; any other value, including 1 and null, gives no image. DefaultLayout
            // hides the raw number.
            get { return _priority; }
            set
            {
                Int32? oldValue = _priority;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PRIORITY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // PriorityImage evaluates Priority on every read, so the icon follows this
                // assignment immediately.
                _priority = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(PRIORITY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region FirstManager

        /// <summary>
        /// Provides strongly-typed unique field name 'FirstManager'.
        /// </summary>
        public const string FIRSTMANAGER_PROPERTYNAME = "FirstManager";

        /// <summary>
        /// Represent private field for the FirstManager field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(FIRSTMANAGER_PROPERTYNAME)]
        private string _firstManager;

        /// <summary>
        /// Gets or sets the value of FirstManager field.
        /// </summary>
        [FieldName("_firstManager")]
        [PromptName(FIRSTMANAGER_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string FirstManager
        {
            // FirstManager is Project.FirstManager, copied as text of up to 255 per ColumnInfo. It
            // is a stored column of the project row and is not looked up through any contact here.
            get { return _firstManager; }
            set
            {
                string oldValue = _firstManager;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTMANAGER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _firstManager = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(FIRSTMANAGER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region FirstTeamMember

        /// <summary>
        /// Provides strongly-typed unique field name 'FirstTeamMember'.
        /// </summary>
        public const string FIRSTTEAMMEMBER_PROPERTYNAME = "FirstTeamMember";

        /// <summary>
        /// Represent private field for the FirstTeamMember field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(FIRSTTEAMMEMBER_PROPERTYNAME)]
        private string _firstTeamMember;

        /// <summary>
        /// Gets or sets the value of FirstTeamMember field.
        /// </summary>
        [FieldName("_firstTeamMember")]
        [PromptName(FIRSTTEAMMEMBER_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string FirstTeamMember
        {
            // FirstTeamMember is Project.FirstTeamMember and is handled exactly like FirstManager:
            // plain project text with no link to this class's contact navigation properties.
            get { return _firstTeamMember; }
            set
            {
                string oldValue = _firstTeamMember;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTTEAMMEMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _firstTeamMember = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(FIRSTTEAMMEMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region FirstCustomer

        /// <summary>
        /// Provides strongly-typed unique field name 'FirstCustomer'.
        /// </summary>
        public const string FIRSTCUSTOMER_PROPERTYNAME = "FirstCustomer";

        /// <summary>
        /// Represent private field for the FirstCustomer field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(FIRSTCUSTOMER_PROPERTYNAME)]
        private string _firstCustomer;

        /// <summary>
        /// Gets or sets the value of FirstCustomer field.
        /// </summary>
        [FieldName("_firstCustomer")]
        [PromptName(FIRSTCUSTOMER_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string FirstCustomer
        {
            // FirstCustomer comes from Project.FirstCustomer over the Project join. Like the other
            // First* values, it is null whenever the join finds no project.
            get { return _firstCustomer; }
            set
            {
                string oldValue = _firstCustomer;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTCUSTOMER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _firstCustomer = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(FIRSTCUSTOMER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region FirstPartner

        /// <summary>
        /// Provides strongly-typed unique field name 'FirstPartner'.
        /// </summary>
        public const string FIRSTPARTNER_PROPERTYNAME = "FirstPartner";

        /// <summary>
        /// Represent private field for the FirstPartner field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(FIRSTPARTNER_PROPERTYNAME)]
        private string _firstPartner;

        /// <summary>
        /// Gets or sets the value of FirstPartner field.
        /// </summary>
        [FieldName("_firstPartner")]
        [PromptName(FIRSTPARTNER_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string FirstPartner
        {
            // FirstPartner is Project.FirstPartner. It appears in the Client-section
            // MemberVisibility list together with the other First* columns.
            get { return _firstPartner; }
            set
            {
                string oldValue = _firstPartner;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTPARTNER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _firstPartner = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(FIRSTPARTNER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region FirstAdditionalContact

        /// <summary>
        /// Provides strongly-typed unique field name 'FirstAdditionalContact'.
        /// </summary>
        public const string FIRSTADDITIONALCONTACT_PROPERTYNAME = "FirstAdditionalContact";

        /// <summary>
        /// Represent private field for the FirstAdditionalContact field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(FIRSTADDITIONALCONTACT_PROPERTYNAME)]
        private string _firstAdditionalContact;

        /// <summary>
        /// Gets or sets the value of FirstAdditionalContact field.
        /// </summary>
        [FieldName("_firstAdditionalContact")]
        [PromptName(FIRSTADDITIONALCONTACT_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string FirstAdditionalContact
        {
            // FirstAdditionalContact is Project.FirstAdditionalContact, the last of the five
            // First* project columns, all stored as text with the same 255 length.
            get { return _firstAdditionalContact; }
            set
            {
                string oldValue = _firstAdditionalContact;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FIRSTADDITIONALCONTACT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _firstAdditionalContact = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(FIRSTADDITIONALCONTACT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region IsRecycled

        /// <summary>
        /// Provides strongly-typed unique field name 'IsRecycled'.
        /// </summary>
        public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";

        /// <summary>
        /// Represent private field for the IsRecycled field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(ISRECYCLED_PROPERTYNAME)]
        private Boolean? _isRecycled;

        /// <summary>
        /// Gets or sets the value of IsRecycled field.
        /// </summary>
        [FieldName("_isRecycled")]
        [PromptName(ISRECYCLED_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Boolean? IsRecycled
        {
            // IsRecycled is Project.IsRecycled. When Cache has to build a new view cache it passes
            // this value, so whichever view first builds the cache for a model fixes it for later
            // views on that model. DefaultLayout hides it.
            get { return _isRecycled; }
            set
            {
                Boolean? oldValue = _isRecycled;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // Changing IsRecycled after Cache has been resolved does not rebuild the view
                // cache, because _cache is kept once set.
                _isRecycled = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region IsArchived

        /// <summary>
        /// Provides strongly-typed unique field name 'IsArchived'.
        /// </summary>
        public const string ISARCHIVED_PROPERTYNAME = "IsArchived";

        /// <summary>
        /// Represent private field for the IsArchived field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(ISARCHIVED_PROPERTYNAME)]
        private Boolean? _isArchived;

        /// <summary>
        /// Gets or sets the value of IsArchived field.
        /// </summary>
        [FieldName("_isArchived")]
        [PromptName(ISARCHIVED_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Boolean? IsArchived
        {
            // IsArchived is Project.IsArchived and is the third argument to the
            // BusinessObjectViewCache constructor in Cache. It follows the same first-builder rule
            // as IsRecycled.
            get { return _isArchived; }
            set
            {
                Boolean? oldValue = _isArchived;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // As with IsRecycled, a change here after the cache exists leaves the
                // already-built view cache untouched.
                _isArchived = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region PlanningName

        /// <summary>
        /// Provides strongly-typed unique field name 'PlanningName'.
        /// </summary>
        public const string PLANNINGNAME_PROPERTYNAME = "PlanningName";

        /// <summary>
        /// Represent private field for the PlanningName field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(PLANNINGNAME_PROPERTYNAME)]
        private string _planningName;

        /// <summary>
        /// Gets or sets the value of PlanningName field.
        /// </summary>
        [FieldName("_planningName")]
        [PromptName(PLANNINGNAME_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string PlanningName
        {
            // PlanningName is Planning.DisplayName, reached through PhaseId. Unlike the Action and
            // Division display names, the view does not wrap it in the cast placeholder.
            get { return _planningName; }
            set
            {
                string oldValue = _planningName;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _planningName = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region GroupName

        /// <summary>
        /// Provides strongly-typed unique field name 'GroupName'.
        /// </summary>
        public const string GROUPNAME_PROPERTYNAME = "GroupName";

        /// <summary>
        /// Represent private field for the GroupName field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(GROUPNAME_PROPERTYNAME)]
        private string _groupName;

        /// <summary>
        /// Gets or sets the value of GroupName field.
        /// </summary>
        [FieldName("_groupName")]
        [PromptName(GROUPNAME_PROPERTYNAME)]
        [ColumnInfo(false, true, 50)]
        public virtual string GroupName
        {
            // GroupName is Group.Name from the join on GroupId, limited to 50 by ColumnInfo. It is
            // separate from the Group navigation property, which reads BusinessObjectCache
            // instead.
            get { return _groupName; }
            set
            {
                string oldValue = _groupName;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(GROUPNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _groupName = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(GROUPNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region PerformedByContactId

        /// <summary>
        /// Provides strongly-typed unique field name 'PerformedByContactId'.
        /// </summary>
        public const string PERFORMEDBYCONTACTID_PROPERTYNAME = "PerformedByContactId";

        /// <summary>
        /// Represent private field for the PerformedByContactId field.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
        private Guid _performedByContactId;

        /// <summary>
        /// Gets or sets the value of PerformedByContactId field.
        /// </summary>
        [FieldName("_performedByContactId")]
        [PromptName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Guid PerformedByContactId
        {
            // PerformedByContactId joins Contact without an alias, supplying PerformedByName and
            // PerformedByContactImageId. PerformedBy uses it to fetch a Contact from
            // BusinessObjectCache.
            get { return _performedByContactId; }
            set
            {
                Guid oldValue = _performedByContactId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // After this assignment the next PerformedBy read refetches the contact, while
                // PerformedByName and PerformedByContactImageId keep their loaded values.
                _performedByContactId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region PerformedByName

        /// <summary>
        /// Provides strongly-typed unique field name 'PerformedByName'.
        /// </summary>
        public const string PERFORMEDBYNAME_PROPERTYNAME = "PerformedByName";

        /// <summary>
        /// Represent private field for the PerformedByName field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(PERFORMEDBYNAME_PROPERTYNAME)]
        private string _performedByName;

        /// <summary>
        /// Gets or sets the value of PerformedByName field.
        /// </summary>
        [FieldName("_performedByName")]
        [PromptName(PERFORMEDBYNAME_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string PerformedByName
        {
            // PerformedByName is Contact.DisplayName from the unaliased join. It is not refreshed
            // when PerformedByContactId changes, whereas PerformedBy is.
            get { return _performedByName; }
            set
            {
                string oldValue = _performedByName;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PERFORMEDBYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _performedByName = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(PERFORMEDBYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region IsBilled

        /// <summary>
        /// Provides strongly-typed unique field name 'IsBilled'.
        /// </summary>
        public const string ISBILLED_PROPERTYNAME = "IsBilled";

        /// <summary>
        /// Represent private field for the IsBilled field.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(ISBILLED_PROPERTYNAME)]
        private Boolean _isBilled;

        /// <summary>
        /// Gets or sets the value of IsBilled field.
        /// </summary>
        [FieldName("_isBilled")]
        [PromptName(ISBILLED_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean IsBilled
        {
            // IsBilled is a non-nullable Action column. DefaultLayout shows it at width 10, and
            // FormatColumns strikes out and greys any row where it is true.
            get { return _isBilled; }
            set
            {
                // This is a plain bool comparison, so only a switch between true and false raises
                // events.
                Boolean oldValue = _isBilled;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _isBilled = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region IsBillable

        /// <summary>
        /// Provides strongly-typed unique field name 'IsBillable'.
        /// </summary>
        public const string ISBILLABLE_PROPERTYNAME = "IsBillable";

        /// <summary>
        /// Represent private field for the IsBillable field.
        /// </summary>
        [ColumnInfo(false, false)]
        [PropertyName(ISBILLABLE_PROPERTYNAME)]
        private Boolean _isBillable;

        /// <summary>
        /// Gets or sets the value of IsBillable field.
        /// </summary>
        [FieldName("_isBillable")]
        [PromptName(ISBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual Boolean IsBillable
        {
            // IsBillable is a non-nullable Action column with no entry in DefaultLayout or
            // FormatColumns, so grids give it their own defaults.
            get { return _isBillable; }
            set
            {
                Boolean oldValue = _isBillable;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _isBillable = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region PlanningReservationId

        /// <summary>
        /// Provides strongly-typed unique field name 'PlanningReservationId'.
        /// </summary>
        public const string PLANNINGRESERVATIONID_PROPERTYNAME = "PlanningReservationId";

        /// <summary>
        /// Represent private field for the PlanningReservationId field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(PLANNINGRESERVATIONID_PROPERTYNAME)]
        private Guid? _planningReservationId;

        /// <summary>
        /// Gets or sets the value of PlanningReservationId field.
        /// </summary>
        [FieldName("_planningReservationId")]
        [PromptName(PLANNINGRESERVATIONID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? PlanningReservationId
        {
            // PlanningReservationId is nullable and joins PlanningReservation, the source of
            // WorkPackageName. A null id, or one matching no reservation, leaves WorkPackageName
            // null.
            get { return _planningReservationId; }
            set
            {
                Guid? oldValue = _planningReservationId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _planningReservationId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region IsRequest

        /// <summary>
        /// Provides strongly-typed unique field name 'IsRequest'.
        /// </summary>
        public const string ISREQUEST_PROPERTYNAME = "IsRequest";

        /// <summary>
        /// Represent private field for the IsRequest field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(ISREQUEST_PROPERTYNAME)]
        private Boolean? _isRequest;

        /// <summary>
        /// Gets or sets the value of IsRequest field.
        /// </summary>
        [FieldName("_isRequest")]
        [PromptName(ISREQUEST_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Boolean? IsRequest
        {
            // IsRequest is Project.IsRequest and is hidden by DefaultLayout. Like the other
            // project flags, it is nullable because the project join may find nothing.
            get { return _isRequest; }
            set
            {
                Boolean? oldValue = _isRequest;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _isRequest = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region WorkPackageName

        /// <summary>
        /// Provides strongly-typed unique field name 'WorkPackageName'.
        /// </summary>
        public const string WORKPACKAGENAME_PROPERTYNAME = "WorkPackageName";

        /// <summary>
        /// Represent private field for the WorkPackageName field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(WORKPACKAGENAME_PROPERTYNAME)]
        private string _workPackageName;

        /// <summary>
        /// Gets or sets the value of WorkPackageName field.
        /// </summary>
        [FieldName("_workPackageName")]
        [PromptName(WORKPACKAGENAME_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual string WorkPackageName
        {
            // WorkPackageName is PlanningReservation.Name under a new name in the view. It is read
            // from the loaded field, not from the WorkPackageView property.
            get { return _workPackageName; }
            set
            {
                string oldValue = _workPackageName;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGENAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _workPackageName = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGENAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region ChangedByContactImageId

        /// <summary>
        /// Provides strongly-typed unique field name 'ChangedByContactImageId'.
        /// </summary>
        public const string CHANGEDBYCONTACTIMAGEID_PROPERTYNAME = "ChangedByContactImageId";

        /// <summary>
        /// Represent private field for the ChangedByContactImageId field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME)]
        private Guid? _changedByContactImageId;

        /// <summary>
        /// Gets or sets the value of ChangedByContactImageId field.
        /// </summary>
        [FieldName("_changedByContactImageId")]
        [PromptName(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? ChangedByContactImageId
        {
            // ChangedByContactImageId is the ImageId of the contact joined through the
            // ChangedByContact alias. It is null when that contact or its image id is missing.
            get { return _changedByContactImageId; }
            set
            {
                Guid? oldValue = _changedByContactImageId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _changedByContactImageId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region CreatedByContactImageId

        /// <summary>
        /// Provides strongly-typed unique field name 'CreatedByContactImageId'.
        /// </summary>
        public const string CREATEDBYCONTACTIMAGEID_PROPERTYNAME = "CreatedByContactImageId";

        /// <summary>
        /// Represent private field for the CreatedByContactImageId field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(CREATEDBYCONTACTIMAGEID_PROPERTYNAME)]
        private Guid? _createdByContactImageId;

        /// <summary>
        /// Gets or sets the value of CreatedByContactImageId field.
        /// </summary>
        [FieldName("_createdByContactImageId")]
        [PromptName(CREATEDBYCONTACTIMAGEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? CreatedByContactImageId
        {
            // CreatedByContactImageId is the ImageId from the CreatedByContact alias, the only
            // column that alias supplies.
            get { return _createdByContactImageId; }
            set
            {
                Guid? oldValue = _createdByContactImageId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _createdByContactImageId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region ProjectImageId

        /// <summary>
        /// Provides strongly-typed unique field name 'ProjectImageId'.
        /// </summary>
        public const string PROJECTIMAGEID_PROPERTYNAME = "ProjectImageId";

        /// <summary>
        /// Represent private field for the ProjectImageId field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(PROJECTIMAGEID_PROPERTYNAME)]
        private Guid? _projectImageId;

        /// <summary>
        /// Gets or sets the value of ProjectImageId field.
        /// </summary>
        [FieldName("_projectImageId")]
        [PromptName(PROJECTIMAGEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? ProjectImageId
        {
            // ProjectImageId is Project.ImageId under a new name in the select list. It is null
            // whenever the project join finds nothing or the image id is empty.
            get { return _projectImageId; }
            set
            {
                Guid? oldValue = _projectImageId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _projectImageId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(PROJECTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region PerformedByContactImageId

        /// <summary>
        /// Provides strongly-typed unique field name 'PerformedByContactImageId'.
        /// </summary>
        public const string PERFORMEDBYCONTACTIMAGEID_PROPERTYNAME = "PerformedByContactImageId";

        /// <summary>
        /// Represent private field for the PerformedByContactImageId field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(PERFORMEDBYCONTACTIMAGEID_PROPERTYNAME)]
        private Guid? _performedByContactImageId;

        /// <summary>
        /// Gets or sets the value of PerformedByContactImageId field.
        /// </summary>
        [FieldName("_performedByContactImageId")]
        [PromptName(PERFORMEDBYCONTACTIMAGEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? PerformedByContactImageId
        {
            // PerformedByContactImageId is the ImageId from the unaliased Contact join on
            // PerformedByContactId.
            get { return _performedByContactImageId; }
            set
            {
                Guid? oldValue = _performedByContactImageId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(PERFORMEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _performedByContactImageId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(PERFORMEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region DurationMinutes

        /// <summary>
        /// Provides strongly-typed unique field name 'DurationMinutes'.
        /// </summary>
        public const string DURATIONMINUTES_PROPERTYNAME = "DurationMinutes";

        /// <summary>
        /// Represent private field for the DurationMinutes field.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(DURATIONMINUTES_PROPERTYNAME)]
        private Int32? _durationMinutes;

        /// <summary>
        /// Gets or sets the value of DurationMinutes field.
        /// </summary>
        [FieldName("_durationMinutes")]
        [PromptName(DURATIONMINUTES_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Int32? DurationMinutes
        {
            // DurationMinutes is computed in SQL by the DATEDIFF placeholder over StartDateTime
            // and EndDateTime, and DefaultLayout hides it. It is separate from the C# Duration, so
            // after either timestamp is changed on an object the two values can disagree until the
            // row is reloaded.
            get { return _durationMinutes; }
            set
            {
                Int32? oldValue = _durationMinutes;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DURATIONMINUTES_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // Storing a value here changes neither StartDateTime nor EndDateTime, and Duration
                // ignores this field entirely.
                _durationMinutes = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs f = new BusinessObjectPropertyValueChangedEventArgs(DURATIONMINUTES_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(f);
                }
            }
        }
                
        #endregion

        #region CustomExpand

        /// <summary>
        /// Provides strongly-typed unique field name 'CustomExpand'.
        /// </summary>
        public const string CUSTOMEXPAND_PROPERTYNAME = "CustomExpand";

        /// <summary>
        /// Represent private field for the CustomExpand field.
        /// </summary>
        [PropertyName(CUSTOMEXPAND_PROPERTYNAME)]
        private BusinessObjectList<CustomExpand> _customExpand;

        /// <summary>
        /// Gets or sets the value of CustomExpand field.
        /// </summary>
        [NavigationInfo(CUSTOMEXPAND_PROPERTYNAME)]
        public virtual BusinessObjectList<CustomExpand> CustomExpand
        {
            get
            {
                // Access can be vetoed through the before-access event before the list is created
                // or returned.
                BusinessObjectNavigationPropertyBeforeAcessEventArgs e = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(CUSTOMEXPAND_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(e);
                if (!e.AllowAccess)
                {
                    // When access is denied, a new empty list is returned on each read. It is not
                    // stored and has no Inserted or Removed handlers, so anything added to it is
                    // lost.
                    return new BusinessObjectList<CustomExpand>();
                }
                // The list is created lazily on the first allowed read. Because of the null check,
                // the handlers are subscribed once per list rather than on every read.
                if (_customExpand == null)
                {
                    _customExpand = new BusinessObjectList<CustomExpand>();
                    _customExpand.Inserted += new EventHandler<ObserverListInsertEventArgs<CustomExpand>>(CustomExpand_Inserted);
                    _customExpand.Removed += new EventHandler<ObserverListRemoveEventArgs<CustomExpand>>(CustomExpand_Removed);
                }
                // The same list instance is returned on every allowed read. It is a separate store
                // from the list CustomExpands builds.
                return _customExpand;
            }
            // The private setter replaces the field without subscribing Inserted and Removed;
            // those subscriptions are made only in the getter's null branch.
            private set{ _customExpand = value; }
        }

        private void CustomExpand_Inserted(object sender, ObserverListInsertEventArgs<CustomExpand> e)
        {
        }

        private void CustomExpand_Removed(object sender, ObserverListRemoveEventArgs<CustomExpand> e)
        {
        }

        #endregion
                
        #region ProjectView

        /// <summary>
        /// Gets the value of ProjectView field.
        /// </summary>
        [MemberVisibility(Section.Part)]
        public ProjectView ProjectView
        {
            // Returns the parent only when it is a ProjectView. Any other parent type, or no
            // parent, gives null rather than an exception.
            get { return Parent as ProjectView; }
        }
                
        #endregion

        #region PlanningSnapshotView

        /// <summary>
        /// Represent private field for the PlanningSnapshotView field.
        /// </summary>
        PlanningSnapshotView _planningSnapshotView;

        /// <summary>
        /// Gets the value of PlanningSnapshotView field.
        /// </summary>
        [FieldName("_planningSnapshotView")]
        [MemberVisibility(Section.Part)]
        public PlanningSnapshotView PlanningSnapshotView
        {
            get { return _planningSnapshotView; }
        }
                
        #endregion

        #region WorkPackageView

        /// <summary>
        /// Represent private field for the WorkPackageView field.
        /// </summary>
        WorkPackageView _workPackageView;

        /// <summary>
        /// Gets the value of WorkPackageView field.
        /// </summary>
        [FieldName("_workPackageView")]
        [MemberVisibility(Section.Part)]
        public WorkPackageView WorkPackageView
        {
            get { return _workPackageView; }
        }
                
        #endregion

        #region PriorityImage

        /// <summary>
        /// Provides strongly-typed unique field vtitle 'PriorityImage' for 'UI Prompts'.
        /// </summary>
        public const string PRIORITYIMAGE_PROPERTYNAME = "PriorityImage";

        /// <summary>
        /// Gets the value of PriorityImage field.
        /// </summary>
        [PromptName(PRIORITYIMAGE_PROPERTYNAME, PRIORITY_PROPERTYNAME)]
        public Image PriorityImage
        {
            get
            {
                // Priority is Int32?, so the comparisons with 2 and 0 are false for null, and null
                // falls through to no image.
                if (Priority == 2)
                {
                    // Priority 2 maps to the high-importance icon. DefaultLayout gives
                    // PriorityImage a Left direction.
                    return BusinessObjectIcons.Importance_High;
                }
                else if (Priority == 0)
                {
                    // Priority 0 maps to the low-importance icon.
                    return BusinessObjectIcons.Importance_Low;
                }

                // Every other value, including 1, returns null, so the cell shows no icon.
                return null;
            }
        }
                
        #endregion

        #region Duration

        /// <summary>
        /// Provides strongly-typed unique field vtitle 'Duration' for 'UI Prompts'.
        /// </summary>
        public const string DURATION_PROPERTYNAME = "Duration";

        /// <summary>
        /// Gets the value of Duration field.
        /// </summary>
        [PromptName(DURATION_PROPERTYNAME)]
        public TimeSpan Duration
        {
            // Duration is recomputed on each read from the current StartDateTime and EndDateTime
            // through the SubtractUTCDateTime and Truncate extensions, not from DurationMinutes.
            // DurationString, DurationWorkingDays and DurationHours all build on this value, so
            // they always agree with one another.
            get { return EndDateTime.SubtractUTCDateTime(StartDateTime).Truncate(); }
        }
                
        #endregion

        #region DurationString

        /// <summary>
        /// Provides strongly-typed unique field vtitle 'DurationString' for 'UI Prompts'.
        /// </summary>
        public const string DURATIONSTRING_PROPERTYNAME = "DurationString";

        /// <summary>
        /// Gets the value of DurationString field.
        /// </summary>
        [PromptName(DURATIONSTRING_PROPERTYNAME)]
        public string DurationString
        {
            // Formats Duration directly through WorkingTime.GetDurationString.
            get { return WorkingTime.GetDurationString(Duration); }
        }
                
        #endregion

        #region DurationWorkingDays

        /// <summary>
        /// Provides strongly-typed unique field vtitle 'DurationWorkingDays' for 'UI Prompts'.
        /// </summary>
        public const string DURATIONWORKINGDAYS_PROPERTYNAME = "DurationWorkingDays";

        /// <summary>
        /// Gets the value of DurationWorkingDays field.
        /// </summary>
        [PromptName(DURATIONWORKINGDAYS_PROPERTYNAME)]
        public string DurationWorkingDays
        {
            // Differs from DurationString only by passing Duration through
            // WorkingTime.FromDuration before the same formatter, so both strings start from one
            // Duration value.
            get { return WorkingTime.GetDurationString(WorkingTime.FromDuration(Duration)); }
        }
                
        #endregion

        #region DurationHours

        /// <summary>
        /// Provides strongly-typed unique field vtitle 'DurationHours' for 'UI Prompts'.
        /// </summary>
        public const string DURATIONHOURS_PROPERTYNAME = "DurationHours";

        /// <summary>
        /// Gets the value of DurationHours field.
        /// </summary>
        [PromptName(DURATIONHOURS_PROPERTYNAME)]
        [MemberVisibility(Section.Part)]
        public double DurationHours
        {
            get
            {
                // TotalHours is rounded to two decimals: 1 hour 40 minutes gives 1.666…, shown as
                // 1.67. Exact midpoints use Math.Round's default round-half-to-even, so 0.125
                // hours becomes 0.12. FormatColumns also applies FixedPointTwo, and DefaultLayout
                // gives it width 50.
                return Math.Round(Duration.TotalHours, 2);
            }
        }
                
        #endregion

        #region StartDate

        /// <summary>
        /// Provides strongly-typed unique field vtitle 'StartDate' for 'UI Prompts'.
        /// </summary>
        public const string STARTDATE_PROPERTYNAME = "StartDate";

        /// <summary>
        /// Gets the value of StartDate field.
        /// </summary>
        [PromptName(STARTDATE_PROPERTYNAME)]
        public DateTime StartDate
        {
            // Date keeps the Kind and zeroes the time, so 14:30 on a given day becomes midnight of
            // that same day.
            get { return StartDateTime.Date; }
        }
                
        #endregion

        #region EndDate

        /// <summary>
        /// Provides strongly-typed unique field vtitle 'EndDate' for 'UI Prompts'.
        /// </summary>
        public const string ENDDATE_PROPERTYNAME = "EndDate";

        /// <summary>
        /// Gets the value of EndDate field.
        /// </summary>
        [PromptName(ENDDATE_PROPERTYNAME)]
        public DateTime EndDate
        {
            // EndDate derives from EndDateTime the same way, so an action ending exactly at
            // midnight reports that day, not the day before.
            get { return EndDateTime.Date; }
        }
                
        #endregion

        #region StartTime

        /// <summary>
        /// Provides strongly-typed unique field vtitle 'StartTime' for 'UI Prompts'.
        /// </summary>
        public const string STARTTIME_PROPERTYNAME = "StartTime";

        /// <summary>
        /// Gets the value of StartTime field.
        /// </summary>
        [PromptName(STARTTIME_PROPERTYNAME)]
        public DateTime StartTime
        {
            // Builds a DateTime from the time-of-day ticks alone, so the result lies on
            // DateTime.MinValue's date with Kind Unspecified. A start at 14:30:15 becomes 14:30:15
            // on that first day. Only the time part is meaningful, matching the ShortTime format
            // in FormatColumns.
            get { return new DateTime(StartDateTime.TimeOfDay.Ticks); }
        }
                
        #endregion

        #region EndTime

        /// <summary>
        /// Provides strongly-typed unique field vtitle 'EndTime' for 'UI Prompts'.
        /// </summary>
        public const string ENDTIME_PROPERTYNAME = "EndTime";

        /// <summary>
        /// Gets the value of EndTime field.
        /// </summary>
        [PromptName(ENDTIME_PROPERTYNAME)]
        public DateTime EndTime
        {
            // Uses the same construction for EndDateTime. Because both values sit on the same day,
            // an action that ends the next morning shows an EndTime earlier than its StartTime.
            get { return new DateTime(EndDateTime.TimeOfDay.Ticks); }
        }
                
        #endregion

        #region ColorFlagImage

        /// <summary>
        /// Provides strongly-typed unique field vtitle 'ColorFlagImage' for 'UI Prompts'.
        /// </summary>
        public const string COLORFLAGIMAGE_PROPERTYNAME = "ColorFlagImage";

        /// <summary>
        /// Gets the value of ColorFlagImage field.
        /// </summary>
        [PromptName(COLORFLAGIMAGE_PROPERTYNAME, COLORFLAG_PROPERTYNAME)]
        public Image ColorFlagImage
        {
            get
            {
                // The switch is on Int32?, so null matches no case and falls through to return
                // null.
                switch (ColorFlag)
                {
                    // Each case fetches the image by resource key from
                    // IQResourceManager.ImagesResources on every read; this class caches nothing.
                    case 1: return ((IQResourceManager)IQResourceManager.ImagesResources).GetImage("GANTTICONS_FLAG_GREEN");
                    case 2: return ((IQResourceManager)IQResourceManager.ImagesResources).GetImage("GANTTICONS_FLAG_YELLOW");
                    case 3: return ((IQResourceManager)IQResourceManager.ImagesResources).GetImage("GANTTICONS_FLAG_RED"); 
                }

                // Values other than 1, 2 and 3 yield no image.
                return null;
            }
        }
                
        #endregion

        #region DocumentButtonVisible

        /// <summary>
        /// Provides strongly-typed unique field vtitle 'DocumentButtonVisible' for 'UI Prompts'.
        /// </summary>
        public const string DOCUMENTBUTTONVISIBLE_PROPERTYNAME = "DocumentButtonVisible";

        /// <summary>
        /// Gets the value of DocumentButtonVisible field.
        /// </summary>
        [PromptName(DOCUMENTBUTTONVISIBLE_PROPERTYNAME)]
        public bool DocumentButtonVisible
        {
            get
            {
                // Comparing Boolean? with true gives false for null, so a missing HasDocuments
                // hides the button. FormatColumns shows this value with a CheckBox editor.
                return HasDocuments == true;
            }
        }
                
        #endregion

        #region PerformedBy

        /// <summary>
        /// Represent private field for the PerformedBy field.
        /// </summary>
        private Contact _performedBy;

        /// <summary>
        /// Gets the value of navigating assosiation PerformedBy.
        /// </summary>
        [MemberVisibility(Section.All)]
        public Contact PerformedBy
        {
            get
            {
                // The cached contact is reused while its ContactId still equals
                // PerformedByContactId. After the id changes, or while nothing is cached, the next
                // read asks BusinessObjectCache again.
                if (_performedBy == null || !_performedBy.ContactId.Equals(PerformedByContactId))
                {
                    // If the cache returns null, the field stays null, so every later read repeats
                    // the lookup.
                    _performedBy = BusinessObjectCache.GetContactById(PerformedByContactId);
                }
                return _performedBy;
            }
        }
                
        #endregion

        #region ChangedBy

        /// <summary>
        /// Represent private field for the ChangedBy field.
        /// </summary>
        private Contact _changedBy;

        /// <summary>
        /// Gets the value of navigating assosiation ChangedBy.
        /// </summary>
        [MemberVisibility(Section.All)]
        public Contact ChangedBy
        {
            get
            {
                // Uses the same refresh rule as PerformedBy, keyed on ChangedByContactId.
                if (_changedBy == null || !_changedBy.ContactId.Equals(ChangedByContactId))
                {
                    _changedBy = BusinessObjectCache.GetContactById(ChangedByContactId);
                }
                return _changedBy;
            }
        }
                
        #endregion

        #region Group

        /// <summary>
        /// Represent private field for the Group field.
        /// </summary>
        private Group _group;

        /// <summary>
        /// Gets the value of navigating assosiation Group.
        /// </summary>
        [MemberVisibility(Section.All)]
        public Group Group
        {
            get
            {
                // Uses the same refresh rule keyed on GroupId, but through the Groups indexer
                // rather than a lookup method.
                if (_group == null || _group.GroupId != GroupId)
                {
                    _group = BusinessObjectCache.Groups[GroupId];
                }
                return _group;
            }
        }
                
        #endregion

        #region Cache

        // A per-instance reference to the view cache shared through DataModel.Cache. It is
        // resolved once and then kept, even if DataModel.Cache is later replaced.
        private BusinessObjectViewCache _cache;

        private BusinessObjectViewCache Cache
        {
            get
            {
                if (_cache == null)
                {
                    // The cache is matched against the Action business object type, not against
                    // ActionView.
                    Type type = typeof(Action);
                    // The model's current cache is reused when it is a BusinessObjectViewCache;
                    // the as cast gives null for any other cache type.
                    _cache = DataModel.Cache as BusinessObjectViewCache;
                    // Reuse depends on the Action type alone. A cache built with one view's
                    // IsRecycled and IsArchived is therefore reused by later views on the same
                    // model, whatever their own flags.
                    if (_cache == null || _cache.BusinessObjectType != type)
                    {
                        // Otherwise a new cache is built from this view's flags and written back
                        // to the model. It replaces whatever cache the model held, so every other
                        // reader of DataModel.Cache sees the change.
                        _cache = new BusinessObjectViewCache(type, IsRecycled, IsArchived);
                        DataModel.Cache = _cache;
                    }
                }
                return _cache;
            }
        }
                
        #endregion

        #region CustomExpands

        /// <summary>
        /// Gets the custom expands.
        /// </summary>
        public override IObserverList CustomExpands
        {
            get
            {
                // _customExpands is filled once and then returned unchanged, so expands added to
                // the view cache later do not appear here.
                if (_customExpands == null)
                {
                    // A newly created object defers to the base implementation; only existing
                    // objects are served from the shared view cache.
                    if (IsCreated)
                    {
                        _customExpands = base.CustomExpands;
                    }
                    else
                    {
                        // Selects expands whose ObjectId equals this ActionId. Reading this forces
                        // Cache, which may create a view cache and replace DataModel.Cache as a
                        // side effect.
                        IEnumerable<CustomExpand> customExpands = Cache.CustomExpands.Where(customExpand => customExpand.ObjectId == ActionId);
                        // The matches are wrapped in a new BusinessObjectList that this view holds
                        // from then on.
                        _customExpands = new BusinessObjectList<CustomExpand>(customExpands);
                    }
                }
                return _customExpands;
            }
        }
        #endregion

        #region Implicit Copy Constructor


        /// <summary>
        /// Converts ('View To Non-View ') using default settings.
        /// </summary>
        public static implicit operator Action(ActionView actionView)
        {
            // Each conversion builds a new Action and copies this view's values into it. Assigning
            // the same view to an Action variable twice gives two separate objects.
            Action action = actionView.Copy<Action>(new Action(), false);
            // The copy is attached to the view's model with the view's state, so a Clean view
            // yields a Clean Action. A null view throws NullReferenceException by this line at the
            // latest, because DataModel is read without a check.
            action.Attach(actionView.DataModel, actionView.ObjectState);
            // Parent is carried over so that the Action sits under the same parent business object
            // as the view.
            action.SetParentBusinessObject(actionView.Parent);
            return action;
        }        	
                
	
        #endregion

        #region DefaultLayout

        // Static and built on first use, so one layout object is shared by all callers. Any change
        // a caller makes to it affects every later grid that reads DefaultLayout.
        private static IQDataGridViewDefaultLayout _defaultLayout;

        public static IQDataGridViewDefaultLayout DefaultLayout
        {
            get
            {
                if (_defaultLayout == null)
                {
                    // Nine default columns are added in this order with these widths:
                    // ProjectNumber 10, ProjectName 80, DisplayName 200, the two timestamps 10
                    // each, DurationHours 50, then ColorFlagImage, IsBilled and HasDocuments at 10
                    // each.
                    _defaultLayout = new IQDataGridViewDefaultLayout();
                    _defaultLayout.AddDefaultColumn(PROJECTNUMBER_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(PROJECTNAME_PROPERTYNAME, 80);
                    _defaultLayout.AddDefaultColumn(DISPLAYNAME_PROPERTYNAME, 200);
                    _defaultLayout.AddDefaultColumn(STARTDATETIME_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(ENDDATETIME_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(DURATIONHOURS_PROPERTYNAME, 50);
                    _defaultLayout.AddDefaultColumn(COLORFLAGIMAGE_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(ISBILLED_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(HASDOCUMENTS_PROPERTYNAME, 10);
                    // Eight columns are marked ignored: IsRequest, ColorFlag, IsRecycled,
                    // IsArchived, DivisionDescription, Duration, DurationMinutes and Priority.
                    // ColorFlag, Duration and Priority have readable counterparts in
                    // ColorFlagImage, DurationHours and PriorityImage.
                    _defaultLayout.AddIgnoreColumn(ISREQUEST_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(COLORFLAG_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISRECYCLED_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISARCHIVED_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(DIVISIONDESCRIPTION_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(DURATION_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(DURATIONMINUTES_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PRIORITY_PROPERTYNAME);
                    // DisplayName and PriorityImage get a Left direction. PriorityImage receives a
                    // direction even though it is not added as a default column.
                    _defaultLayout.AddDefaultDirection(DISPLAYNAME_PROPERTYNAME, DirectionTypes.Left);
                    _defaultLayout.AddDefaultDirection(PRIORITYIMAGE_PROPERTYNAME, DirectionTypes.Left);
                }
                return _defaultLayout;
            }
        }
                
        #endregion

        #region FormatColumns

        // Built once on first access and shared by every caller, like DefaultLayout.
        private static IQDataGridViewFormat _formatColumns;

        public static IQDataGridViewFormat FormatColumns
        {
            get
            {
                if (_formatColumns == null)
                {
                    _formatColumns = new IQDataGridViewFormat();
                    // The timestamps get ShortDateTime, the date-only properties ShortDate and the
                    // time-only properties ShortTime, matching how StartDate/EndDate and
                    // StartTime/EndTime each strip one part.
                    _formatColumns.AddColumnFormat(STARTDATETIME_PROPERTYNAME, ColumnFormats.ShortDateTime);
                    _formatColumns.AddColumnFormat(ENDDATETIME_PROPERTYNAME, ColumnFormats.ShortDateTime);
                    _formatColumns.AddColumnFormat(STARTDATE_PROPERTYNAME, ColumnFormats.ShortDate);
                    _formatColumns.AddColumnFormat(ENDDATE_PROPERTYNAME, ColumnFormats.ShortDate);
                    _formatColumns.AddColumnFormat(STARTTIME_PROPERTYNAME, ColumnFormats.ShortTime);
                    _formatColumns.AddColumnFormat(ENDTIME_PROPERTYNAME, ColumnFormats.ShortTime);
                    // DurationHours gets FixedPointTwo, the same two decimals it is already
                    // rounded to.
                    _formatColumns.AddColumnFormat(DURATIONHOURS_PROPERTYNAME, ColumnFormats.FixedPointTwo);
                    // DocumentButtonVisible is shown with a CheckBox editor, fed by the bool that
                    // treats a null HasDocuments as false.
                    _formatColumns.AddEditorColumn(DOCUMENTBUTTONVISIBLE_PROPERTYNAME, EditorTypes.CheckBox);
                    // Two conditions strike out and grey a row: StatusProgress equal to 100, and
                    // IsBilled equal to true.
                    _formatColumns.AddFormatCondition(STATUSPROGRESS_PROPERTYNAME, 100, FontStyle.Strikeout, Color.Gray);
                    _formatColumns.AddFormatCondition(ISBILLED_PROPERTYNAME, true, FontStyle.Strikeout, Color.Gray);
                }

                return _formatColumns;
            }
        }
                
        #endregion
    }

}
