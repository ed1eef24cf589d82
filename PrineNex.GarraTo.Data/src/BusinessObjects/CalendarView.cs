/*
 * Maps one row of a database view that merges activity plannings and planning publications, each
 * joined to its project, into a business object. The object serves as a calendar entry through
 * ICalendarContractor. Every mapped setter follows the same pattern: when the object is attached
 * and the value really changes, it raises a cancellable changing event, writes the field, then
 * raises a changed event. The related project, the work calendar, the shared view cache and the
 * custom expand list are resolved on demand from ProjectId, PlanningId and CalendarId. Tooltip
 * text, duration and Outlook link flags are computed from those values on each call. Rows compare
 * equal by PlanningId.
 */
#region Using directives

using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization; 
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Gantt;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    // The view is a UNION ALL. The first SELECT yields every planning with its project, a null
    // PlanningPublicationId, and SourcePlanningId equal to PlanningId. The second SELECT yields
    // every publication, with PlanningId taken from SourcePlanningId. Because of the RIGHT OUTER
    // JOIN, a publication whose source planning is missing still appears, with null planning
    // columns. Criticality, snapshot and color come from the publication. Result column names come
    // from the first SELECT, so the unaliased project name in the second half still lands in
    // ProjectName.
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(CalendarView), false, true)]
	[ViewMetaData(@"
        VIEW $CalendarView$ AS 
        SELECT        
            $Planning$.$PlanningId$,         
            $Planning$.$ProjectId$,         
            $Planning$.$DisplayName$ AS $PlanningName$,         
            $Planning$.$StartDateTime$,         
            $Planning$.$EndDateTime$,         
            $Planning$.$IsMilestone$,         
            $Planning$.$IsCritical$,                                 
            $Planning$.$Location$ AS $ActivityLocation$,         
            $Planning$.$PlanningSnapshotId$,         
            $Planning$.$CustomColor$,         
            $Planning$.$PSPCode$,         
            $Planning$.$Progress$,         
            $Planning$.$DurationTicks$,                
            $Planning$.$DoneDate$,         
            $Planning$.$IsGrouping$,         
            $Project$.$Name$ AS $ProjectName$,         
            $Project$.$Number$,         
            $Project$.$StartDate$,         
            $Project$.$EndDate$,         
            $Project$.$PlannedStartDate$,         
            $Project$.$PlannedEndDate$,         
            $Project$.$IsRecycled$,         
            $Project$.$IsArchived$,
            $Project$.$IsRequest$,         
            $Planning$.$CalendarId$, NULL AS $PlanningPublicationId$,        
            $Planning$.$PlanningId$ AS $SourcePlanningId$
FROM        $Planning$ INNER JOIN         
            $Project$ ON $Project$.$ProjectId$ = $Planning$.$ProjectId$
UNION ALL 
SELECT      $PlanningPublication$.$SourcePlanningId$ AS $PlanningId$, 
            $PlanningPublication$.$ProjectId$, 
            $Planning$.$DisplayName$ AS $PlanningName$, 
            $Planning$.$StartDateTime$, 
            $Planning$.$EndDateTime$, 
            $Planning$.$IsMilestone$, 
            $PlanningPublication$.$IsCritical$, 
            $Planning$.$Location$ AS $ActivityLocation$, 
            $PlanningPublication$.$PlanningSnapshotId$, 
            $PlanningPublication$.$CustomColor$, 
            $Planning$.$PSPCode$, 
            $Planning$.$Progress$, 
            $Planning$.$DurationTicks$, 
            $Planning$.$DoneDate$, 
            $Planning$.$IsGrouping$, 
            $Project$.$Name$, 
            $Project$.$Number$, 
            $Project$.$StartDate$, 
            $Project$.$EndDate$, 
            $Project$.$PlannedStartDate$, 
            $Project$.$PlannedEndDate$, 
            $Project$.$IsRecycled$, 
            $Project$.$IsArchived$, 
            $Project$.$IsRequest$, 
            $Planning$.$CalendarId$, 
            $PlanningPublication$.$PlanningPublicationId$, 
            $PlanningPublication$.$SourcePlanningId$
FROM        $Planning$ RIGHT 
OUTER JOIN  $PlanningPublication$ ON $PlanningPublication$.$SourcePlanningId$ = $Planning$.$PlanningId$ 
INNER JOIN  $Project$ ON $Project$.$ProjectId$ = $PlanningPublication$.$ProjectId$")]
    
    [ExpandTableName("CustomExpand", typeof(Project))]
	public class CalendarView : BusinessObjectBase, IEqualityComparer<CalendarView>, ICalendarContractor
	{
        #region Property names

        // Each constant equals the PropertyName attribute on its backing field and the matching
        // column alias in the view. Setters pass these names in their change events, and
        // DefaultLayout uses them to pick or hide grid columns.
        public const string PLANNINGID_PROPERTYNAME = "PlanningId";

        public const string PROJECTID_PROPERTYNAME = "ProjectId";

        public const string PLANNINGNAME_PROPERTYNAME = "PlanningName";

        public const string STARTDATETIME_PROPERTYNAME = "StartDateTime";

        public const string ENDDATETIME_PROPERTYNAME = "EndDateTime";

        public const string ISMILESTONE_PROPERTYNAME = "IsMilestone";

        public const string ISCRITICAL_PROPERTYNAME = "IsCritical";

        public const string PLANNINGSNAPSHOTID_PROPERTYNAME = "PlanningSnapshotId";

        public const string CUSTOMCOLOR_PROPERTYNAME = "CustomColor";

        public const string PSPCODE_PROPERTYNAME = "PSPCode";

        public const string PROGRESS_PROPERTYNAME = "Progress";

        public const string DURATIONTICKS_PROPERTYNAME = "DurationTicks";

        public const string DONEDATE_PROPERTYNAME = "DoneDate";

        public const string NUMBER_PROPERTYNAME = "Number";

        public const string STARTDATE_PROPERTYNAME = "StartDate";

        public const string ENDDATE_PROPERTYNAME = "EndDate";

        public const string PLANNEDSTARTDATE_PROPERTYNAME = "PlannedStartDate";

        public const string PLANNEDENDDATE_PROPERTYNAME = "PlannedEndDate";

        public const string CALENDARID_PROPERTYNAME = "CalendarId";

        // Names the view alias of the planning's Location column, not a column of its own.
        public const string ACTIVITYLOCATION_PROPERTYNAME = "ActivityLocation";

        // Names the view alias of the project's Name column.
        public const string PROJECTNAME_PROPERTYNAME = "ProjectName";

        public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";

        public const string ISARCHIVED_PROPERTYNAME = "IsArchived";

        public const string ISREQUEST_PROPERTYNAME = "IsRequest";

        // Null for rows from the planning half of the view; set only for publication rows.
        public const string PLANNINGPUBLICATIONID_PROPERTYNAME = "PlanningPublicationId";

        // Equals PlanningId in both halves of the view, since the publication half copies
        // SourcePlanningId into PlanningId.
        public const string SOURCEPLANNINGID_PROPERTYNAME = "SourcePlanningId";

        public const string ISGROUPING_PROPERTYNAME = "IsGrouping";
		#endregion

        #region Private members

		// This is the only field whose ColumnInfo has true as its first argument. A planning and
		// its publications share the same value here, because the view reuses the source planning
		// id for publication rows.
		[PropertyName("PlanningId")]
        [ColumnInfo(true, false)]
		private Guid _planningId;

        [PropertyName("ProjectId")]
        [ColumnInfo(false, false)]
        private Guid _projectId;

        // Taken from the planning's DisplayName; null for a publication row whose source planning
        // is absent from the join.
        [PropertyName("PlanningName")]
        [ColumnInfo(false, true)]
        private string _planningName;

        // Nullable in the view; StartTime reads Value directly, so it throws when this is null.
        [PropertyName("StartDateTime")]
        [ColumnInfo(false, true)]
        private DateTime? _startDateTime;

        // Nullable; EndTime reads Value directly, and GetToolTipText prints start and end only
        // when both are set.
        [PropertyName("EndDateTime")]
        [ColumnInfo(false, true)]
        private DateTime? _endDateTime;

        // Nullable; null counts as "not a milestone" in the tooltip, but Duration treats it
        // differently from false.
        [PropertyName("IsMilestone")]
        [ColumnInfo(false, true)]
        private bool? _isMilestone;

        // Non-nullable; in the publication half of the view it comes from the publication rather
        // than the planning.
        [PropertyName("IsCritical")]
        [ColumnInfo(false, false)]
        private bool _isCritical;

        [PropertyName("PlanningSnapshotId")]
        [ColumnInfo(false, true)]
        private Guid? _planningSnapshotId;

        [PropertyName("CustomColor")]
        [ColumnInfo(false, true)]
        private int? _customColor;

        [PropertyName("PSPCode")]
        [ColumnInfo(false, true)]
        private string _pSPCode;

        [PropertyName("Progress")]
        [ColumnInfo(false, true)]
        private int? _progress;

        // Raw tick count read by Duration; zero on a non-milestone means the duration is derived
        // from the work calendar instead.
        [PropertyName("DurationTicks")]
        [ColumnInfo(false, true)]
        private long? _durationTicks;

        [PropertyName("DoneDate")]
        [ColumnInfo(false, true)]
        private DateTime? _doneDate;

        [PropertyName("Number")]
        [ColumnInfo(false, true)]
        private string _number;

        // Project start, not activity start; non-nullable because the project join is an inner
        // join in both halves.
        [PropertyName("StartDate")]
        [ColumnInfo(false, false)]
        private DateTime _startDate;

        [PropertyName("EndDate")]
        [ColumnInfo(false, false)]
        private DateTime _endDate;

        [PropertyName("PlannedStartDate")]
        [ColumnInfo(false, true)]
        private DateTime? _plannedStartDate;

        [PropertyName("PlannedEndDate")]
        [ColumnInfo(false, true)]
        private DateTime? _plannedEndDate;

        // Null or an id missing from the calendar cache makes the Calendar property fall back to
        // the default calendar.
        [PropertyName("CalendarId")]
        [ColumnInfo(false, true)]
        private Guid? _calendarId;

        [PropertyName("ActivityLocation")]
        [ColumnInfo(false, true)]
        private string _activityLocation;

        [PropertyName("ProjectName")]
        [ColumnInfo(false, true)]
        private string _projectName;

        [PropertyName("IsRecycled")]
        [ColumnInfo(false, true)]
        private bool? _isRecycled;

        // Non-nullable; its negation is passed to the view cache when Cache first builds it.
        [PropertyName("IsArchived")]
        [ColumnInfo(false, false)]
        private bool _isArchived;

        [PropertyName("IsRequest")]
        [ColumnInfo(false, false)]
        private bool _isRequest;

        // Null on planning rows, so a non-null value marks a row that came from a publication.
        [PropertyName("PlanningPublicationId")]
        [ColumnInfo(false, true)]
        private Guid? _planningPublicationId;

        [PropertyName("SourcePlanningId")]
        [ColumnInfo(false, false)]
        private Guid _sourcePlanningId;

        [PropertyName("IsGrouping")]
        [ColumnInfo(false, true)]
        private bool? _isGrouping;


        // Excluded from serialization, so a deserialized instance starts with null here and Cache
        // rebuilds or reuses the model cache on first access.
        [NonSerialized]
        private BusinessObjectViewCache _cache;

        // Filled once by the Project getter and never cleared, even if ProjectId changes
        // afterwards.
        private Project _project;

        private string _startEndDisplayname;

        // Static, so one layout instance is shared by all rows and built by the first
        // DefaultLayout read.
        private static IQDataGridViewDefaultLayout _defaultLayout;

        // Static, shared by all rows and created empty on first FormatColumns read.
        private static IQDataGridViewFormat _formatColumns;

        // Overwritten on every OutlookSync read; holds only the last computed flags.
        private int? _outlookSync;
		
		#endregion

		#region Constructors

		// A new Guid gives each freshly created instance a distinct key until loaded data replaces
		// it.
		public CalendarView()
		{
			_planningId = Guid.NewGuid();
		}
		
		// Chains to the parameterless constructor first, so the new PlanningId exists before the
		// parent is attached.
		public CalendarView(BusinessObject parent) : this()
		{
			SetParentBusinessObject(parent);
		}
		
        // Deserialized rows are marked StateLess after the base class restores their fields.
        public CalendarView(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			ObjectState = BusinessObjectState.StateLess;
		}
		
		#endregion

        // Creates a new model on every call and asks it for a loader typed to this view.
        public static BusinessObjectDataLoader<CalendarView> GetLoader()
        {
            var model = new GarraToPMModel();
            return model.GetLoader<CalendarView>();
        }


		#region Public Props
		// The setter is private, so PlanningId changes only inside this class or through
		// field-level mapping.
		[FieldName("_planningId")]
        [PromptName("PlanningId")]
        [ColumnInfo(true, false)]
        public virtual Guid PlanningId
        {
		    get
			{
		        return _planningId;
			}
            private set 
		    {
                var oldValue = _planningId;
                // Only attached objects raise events, and only when the value differs. Detached
                // objects, such as those being filled by a loader, just store the value.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    // A handler that sets Cancel stops the assignment: the field keeps its old
                    // value and no changed event fires.
                    if (args.Cancel)
                        return;
                }
                
                _planningId = value;

                // Compares against the captured old value, because the field already holds the new
                // one at this point.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Changing this does not reset the cached Project or the custom expand list, so both keep
        // reflecting the previous project until a new instance is used.
        [FieldName("_projectId")]
        [PromptName("ProjectId")]
        [ColumnInfo(false, false)]
        public virtual Guid ProjectId
        {
		    get
			{
		        return _projectId;
			}
            set 
		    {
                var oldValue = _projectId;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _projectId = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Read by Name for the calendar entry and used, bold, as the first tooltip line.
        [FieldName("_planningName")]
        [PromptName("PlanningName")]
        [ColumnInfo(false, true, 255)]
        public virtual string PlanningName
        {
		    get
			{
		        return _planningName;
			}
            set 
		    {
                var oldValue = _planningName;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _planningName = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Nullable comparisons are lifted: null to null raises no events, while null to a value
        // does.
        [FieldName("_startDateTime")]
        [PromptName("StartDateTime")]
        [ColumnInfo(false, true)]
        public virtual DateTime? StartDateTime
        {
		    get
			{
		        return _startDateTime;
			}
            set 
		    {
                var oldValue = _startDateTime;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _startDateTime = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Both EndTime and the working-time branch of Duration require this to have a value.
        [FieldName("_endDateTime")]
        [PromptName("EndDateTime")]
        [ColumnInfo(false, true)]
        public virtual DateTime? EndDateTime
        {
		    get
			{
		        return _endDateTime;
			}
            set 
		    {
                var oldValue = _endDateTime;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _endDateTime = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // GetToolTipText tests this against true, while Duration tests it against false. So a null
        // milestone flag shows start and end lines, yet never triggers the calendar-based
        // duration.
        [FieldName("_isMilestone")]
        [PromptName("IsMilestone")]
        [ColumnInfo(false, true)]
        public virtual bool? IsMilestone
        {
		    get
			{
		        return _isMilestone;
			}
            set 
		    {
                var oldValue = _isMilestone;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISMILESTONE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _isMilestone = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISMILESTONE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Exposed unchanged through IsActivityCritical.
        [FieldName("_isCritical")]
        [PromptName("IsCritical")]
        [ColumnInfo(false, false)]
        public virtual bool IsCritical
        {
		    get
			{
		        return _isCritical;
			}
            set 
		    {
                var oldValue = _isCritical;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISCRITICAL_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _isCritical = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISCRITICAL_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Comes from the planning on planning rows and from the publication on publication rows.
        [FieldName("_planningSnapshotId")]
        [PromptName("PlanningSnapshotId")]
        [ColumnInfo(false, true)]
        public virtual Guid? PlanningSnapshotId
        {
		    get
			{
		        return _planningSnapshotId;
			}
            set 
		    {
                var oldValue = _planningSnapshotId;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _planningSnapshotId = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Hidden from the grid by DefaultLayout.
        [FieldName("_customColor")]
        [PromptName("CustomColor")]
        [ColumnInfo(false, true)]
        public virtual int? CustomColor
        {
		    get
			{
		        return _customColor;
			}
            set 
		    {
                var oldValue = _customColor;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CUSTOMCOLOR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _customColor = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CUSTOMCOLOR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        [FieldName("_pSPCode")]
        [PromptName("PSPCode")]
        [ColumnInfo(false, true, 50)]
        public virtual string PSPCode
        {
		    get
			{
		        return _pSPCode;
			}
            set 
		    {
                var oldValue = _pSPCode;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PSPCODE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _pSPCode = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PSPCODE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        [FieldName("_progress")]
        [PromptName("Progress")]
        [ColumnInfo(false, true)]
        public virtual int? Progress
        {
		    get
			{
		        return _progress;
			}
            set 
		    {
                var oldValue = _progress;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROGRESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _progress = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROGRESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Hidden from the grid by DefaultLayout; Duration is the derived value meant for display.
        [FieldName("_durationTicks")]
        [PromptName("DurationTicks")]
        [ColumnInfo(false, true)]
        public virtual long? DurationTicks
        {
		    get
			{
		        return _durationTicks;
			}
            set 
		    {
                var oldValue = _durationTicks;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DURATIONTICKS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _durationTicks = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DURATIONTICKS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        [FieldName("_doneDate")]
        [PromptName("DoneDate")]
        [ColumnInfo(false, true)]
        public virtual DateTime? DoneDate
        {
		    get
			{
		        return _doneDate;
			}
            set 
		    {
                var oldValue = _doneDate;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DONEDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _doneDate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DONEDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // The project number, exposed through ProjectNumber for calendar entries.
        [FieldName("_number")]
        [PromptName("Number")]
        [ColumnInfo(false, true, 50)]
        public virtual string Number
        {
		    get
			{
		        return _number;
			}
            set 
		    {
                var oldValue = _number;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _number = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        [FieldName("_startDate")]
        [PromptName("StartDate")]
        [ColumnInfo(false, false)]
        public virtual DateTime StartDate
        {
		    get
			{
		        return _startDate;
			}
            set 
		    {
                var oldValue = _startDate;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(STARTDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _startDate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(STARTDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        [FieldName("_endDate")]
        [PromptName("EndDate")]
        [ColumnInfo(false, false)]
        public virtual DateTime EndDate
        {
		    get
			{
		        return _endDate;
			}
            set 
		    {
                var oldValue = _endDate;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ENDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _endDate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ENDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        [FieldName("_plannedStartDate")]
        [PromptName("PlannedStartDate")]
        [ColumnInfo(false, true)]
        public virtual DateTime? PlannedStartDate
        {
		    get
			{
		        return _plannedStartDate;
			}
            set 
		    {
                var oldValue = _plannedStartDate;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNEDSTARTDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _plannedStartDate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNEDSTARTDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        [FieldName("_plannedEndDate")]
        [PromptName("PlannedEndDate")]
        [ColumnInfo(false, true)]
        public virtual DateTime? PlannedEndDate
        {
		    get
			{
		        return _plannedEndDate;
			}
            set 
		    {
                var oldValue = _plannedEndDate;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNEDENDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _plannedEndDate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNEDENDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Hidden from the grid by DefaultLayout; resolved to a working calendar by the Calendar
        // property.
        [FieldName("_calendarId")]
        [PromptName("CalendarId")]
        [ColumnInfo(false, true)]
        public virtual Guid? CalendarId
        {
		    get
			{
		        return _calendarId;
			}
            set 
		    {
                var oldValue = _calendarId;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CALENDARID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _calendarId = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CALENDARID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Adds a tooltip line only when not null or empty.
        [FieldName("_activityLocation")]
        [PromptName("ActivityLocation")]
        [ColumnInfo(false, true, 255)]
        public virtual string ActivityLocation
        {
		    get
			{
		        return _activityLocation;
			}
            set 
		    {
                var oldValue = _activityLocation;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ACTIVITYLOCATION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _activityLocation = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ACTIVITYLOCATION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Adds a tooltip line only when not null or empty.
        [FieldName("_projectName")]
        [PromptName("ProjectName")]
        [ColumnInfo(false, true, 255)]
        public virtual string ProjectName
        {
		    get
			{
		        return _projectName;
			}
            set 
		    {
                var oldValue = _projectName;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _projectName = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Hidden from the grid. The value present when Cache first builds the shared view cache is
        // passed to its constructor; later changes do not rebuild it.
        [FieldName("_isRecycled")]
        [PromptName("IsRecycled")]
        [ColumnInfo(false, true)]
        public virtual bool? IsRecycled
        {
		    get
			{
		        return _isRecycled;
			}
            set 
		    {
                var oldValue = _isRecycled;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _isRecycled = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Hidden from the grid and returned by IsProjectArchived.
        [FieldName("_isArchived")]
        [PromptName("IsArchived")]
        [ColumnInfo(false, false)]
        public virtual bool IsArchived
        {
		    get
			{
		        return _isArchived;
			}
            set 
		    {
                var oldValue = _isArchived;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _isArchived = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // Hidden from the grid by DefaultLayout.
        [FieldName("_isRequest")]
        [PromptName("IsRequest")]
        [ColumnInfo(false, false)]
        public virtual bool IsRequest
        {
		    get
			{
		        return _isRequest;
			}
            set 
		    {
                var oldValue = _isRequest;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _isRequest = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        [FieldName("_planningPublicationId")]
        [PromptName("PlanningPublicationId")]
        [ColumnInfo(false, true)]
        public virtual Guid? PlanningPublicationId
        {
		    get
			{
		        return _planningPublicationId;
			}
            set 
		    {
                var oldValue = _planningPublicationId;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGPUBLICATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _planningPublicationId = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGPUBLICATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        [FieldName("_sourcePlanningId")]
        [PromptName("SourcePlanningId")]
        [ColumnInfo(false, false)]
        public virtual Guid SourcePlanningId
        {
		    get
			{
		        return _sourcePlanningId;
			}
            set 
		    {
                var oldValue = _sourcePlanningId;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(SOURCEPLANNINGID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _sourcePlanningId = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(SOURCEPLANNINGID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
        // When true, Duration ignores DurationTicks and always measures work time between start
        // and end.
        [FieldName("_isGrouping")]
        [PromptName("IsGrouping")]
        [ColumnInfo(false, true)]
        public virtual bool? IsGrouping
        {
		    get
			{
		        return _isGrouping;
			}
            set 
		    {
                var oldValue = _isGrouping;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISGROUPING_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                
                _isGrouping = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISGROUPING_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
			}
		}
		#endregion

        // Builds a markup string with a bold title and labelled lines for time, location, project
        // and managers. Each label is a resource string padded to 20 characters so the values line
        // up. Every line except the manager list ends with a newline.
        public string GetToolTipText()
        {
            string toolTip = "<b>" + this.PlanningName + "</b>" + Environment.NewLine;

            // A milestone with a start prints one time line. A milestone without a start falls to
            // the next branch, which needs both start and end, so it prints nothing.
            if (this.IsMilestone == true && StartDateTime.HasValue)
                toolTip += ResourceManager.GetString("CALENDAR_TOOLTIP_TIME_KEY").PadRight(20) + " " + StartDateTime.Value.ToShortDateTimeString() + Environment.NewLine;
            else if(StartDateTime.HasValue && EndDateTime.HasValue)
                toolTip += ResourceManager.GetString("CALENDAR_TOOLTIP_START_KEY").PadRight(20) + " " + StartDateTime.Value.ToShortDateTimeString() + Environment.NewLine +
                           ResourceManager.GetString("CALENDAR_TOOLTIP_END_KEY").PadRight(20) + " " + EndDateTime .Value.ToShortDateTimeString() + Environment.NewLine;

            if (!string.IsNullOrEmpty(ActivityLocation))
                toolTip += ResourceManager.GetString("CALENDAR_TOOLTIP_LOCATION_KEY").PadRight(20) + " " + this.ActivityLocation + Environment.NewLine;

            if (!string.IsNullOrEmpty(ProjectName))
                toolTip += ResourceManager.GetString("CALENDAR_TOOLTIP_PROJECT_KEY").PadRight(20) + " " + this.ProjectName + Environment.NewLine;

            // Reading Project here loads it through the stored procedure on the first tooltip for
            // this row.
            if (this.Project.ManagerContactCount > 0)
            {
                toolTip += ResourceManager.GetString("CALENDAR_TOOLTIP_PROJECTMANAGER_KEY").PadRight(20) + " ";
                string tmpStr = String.Empty;
                // Each manager becomes a link tag carrying the contact id, followed by a comma and
                // a space.
                foreach (Contact tmpC in this.Project.ManagerContacts)
                {
                    tmpStr += "<href=" + tmpC.ContactId + ">" + tmpC.DisplayName + "</href>, ";
                }
                // Drops the trailing ", " left by the loop. For two managers, "A, B, " becomes "A,
                // B"; a string of two or fewer characters is left as is.
                if (tmpStr.Length > 2) tmpStr = tmpStr.Substring(0, tmpStr.Length - 2);
                toolTip += tmpStr;
            }

            return toolTip;
        }

        // Plain flags that no code in this class sets or reads; they are not mapped to view
        // columns.
        public bool HasDocuments { get; set; }

        public bool HasPlanningReservations { get; set; }

        [PromptName("HasOwnPlanningReservations")]
        public bool HasOwnPlanningReservations { get; set; }


        // Loads the project by ProjectId through its loader's stored procedure on first access and
        // returns the cached instance afterwards.
        public Project Project
        {
            get
            {
                if (_project == null)
                    _project = Project.GetLoader().LoadSingleByStoredProcedure(ProjectId);
                return _project;
            }
        }

        // Built once for all rows. PlanningName is the only default column, added with the value
        // 10. The color, duration ticks, calendar id and the recycled, request and archived flags
        // are marked as ignored.
        public static IQDataGridViewDefaultLayout DefaultLayout
        {
            get
            {
                if(_defaultLayout == null)
                {
                    _defaultLayout = new IQDataGridViewDefaultLayout();
                    _defaultLayout.AddDefaultColumn(PLANNINGNAME_PROPERTYNAME, 10);
                    _defaultLayout.AddIgnoreColumn(CUSTOMCOLOR_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(DURATIONTICKS_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(CALENDARID_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISRECYCLED_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISREQUEST_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISARCHIVED_PROPERTYNAME);
                }
                return _defaultLayout;
            }
        }
        // Lazily creates a shared, empty format object; nothing in this class adds formats to it.
        public static IQDataGridViewFormat FormatColumns
        {
            get
            {
                if (_formatColumns == null)
                {
                    _formatColumns = new IQDataGridViewFormat();
                }
                return _formatColumns;
            }
        }
        // Picks one of three sources. Zero ticks on a non-milestone, or any grouping row, is
        // measured as work time between StartTime and EndTime on the row's calendar. Otherwise
        // stored ticks are used as they are. Null ticks on a non-grouping row give zero.
        public TimeSpan Duration
        {
            get
            {
                var duration = TimeSpan.Zero;

                // For example, DurationTicks 0 with IsMilestone null fails this test, and the next
                // branch then yields zero. Grouping rows need both dates, or StartTime and EndTime
                // throw.
                if ((DurationTicks == 0 && IsMilestone == false) || IsGrouping == true)
                {
                    duration = new TimeSpan(Calendar.WorkBetween(StartTime, EndTime).Ticks);
                }
                else if (DurationTicks != null)
                    duration = new TimeSpan((long)DurationTicks);

                // Negative results, for instance stored negative ticks or an end before the start,
                // are clamped to zero.
                if (duration.Ticks <= 0)
                    duration = TimeSpan.Zero;
                return duration;
            }
        }
        // Hours of Duration as a fraction. For example, 54,000,000,000 ticks is 5400 seconds,
        // which gives 1.5.
        [PromptName("DurationHours")]
        public double DurationHours
        {
            get
            {
                var t = Duration;
                return Duration.TotalHours;
            }
        }
        // Looks up the row's calendar in the shared calendar cache. If there is no id or the
        // lookup yields null, it uses the default calendar's entry. Each read wraps the result in
        // a new WorkCalendar.
        public WorkCalendar Calendar
        {
            get
            {
                Calendar calendar = null;
                if (CalendarId.HasValue)
                {
                    calendar = BusinessObjectCache.Calendars[CalendarId.Value];
                }

                if (calendar == null) //no calendar 
                    calendar = BusinessObjectCache.Calendars[GarraTo.Data.BusinessObjects.Calendar.DefaultCalendarId];

                return new WorkCalendar(calendar);
            }
        }
        // Throws InvalidOperationException when StartDateTime is null; callers such as Duration's
        // calendar branch rely on it being set.
        public DateTime StartTime
        {
            get { return StartDateTime.Value; }
        }
        // Throws InvalidOperationException when EndDateTime is null.
        public DateTime EndTime
        {
            get { return EndDateTime.Value; }
        }
        // Combines, by bitwise OR, the notification types of the current user's Outlook items that
        // are linked to this planning and not to a planning reservation. Types 1 and 4 give 5; no
        // matching items give 0.
        public virtual int OutlookSync
        {
            get
            {
                this._outlookSync = 0;

                var linkedItems = BusinessObjectCache.MyOutlookItems.Where(
                    element => element.PlanningId == PlanningId
                        && !element.PlanningReservationId.HasValue
                        && element.IsLinked);

                foreach (OutlookElement element in linkedItems)
                {
                    this._outlookSync |=  element.NotificationType;
                }

                return (int)this._outlookSync;
            }
        }

        #region CustomExpands

        // Built once and cached in the base field; later reads return the same list even if
        // ProjectId or PlanningId change.
        public override Common.Collections.Generics.IObserverList CustomExpands
        {
            get
            {
                if (_customExpands == null)
                {
                    var temp = new BusinessObjectList<CustomExpand>();
                    // A created row gathers the expands that fresh Project and Planning instances
                    // report, so it sees the expand definitions of both source types.
                    if (IsCreated)
                    {
                        var planning = new Planning();
                        var project = new Project();
                        temp.AddRange(project.CustomExpands.OfType<CustomExpand>());
                        temp.AddRange(planning.CustomExpands.OfType<CustomExpand>());
                    }
                    else
                    {
                        // Any other row takes from the shared view cache only the expands whose
                        // ObjectId matches this row's project or planning.
                        temp = new BusinessObjectList<CustomExpand>(Cache.CustomExpands.Where(customExpand => customExpand.ObjectId == ProjectId || customExpand.ObjectId == PlanningId));
                    }
                    _customExpands = temp;
                }
                return _customExpands;
            }
        }
        

        #endregion

        #region ICalendarContractor

        // Reuses the data model's cache when it is a view cache keyed on Project. Otherwise it
        // builds one over Project with Planning as a related type and installs it on the data
        // model, replacing the previous cache for every object sharing that model.
        internal BusinessObjectViewCache Cache
        {
            get
            {
                if (_cache == null)
                {
                    var viewSource = typeof(Project);
                    var rel = typeof(Planning);

                    _cache = DataModel.Cache as BusinessObjectViewCache;
                    if (_cache == null || _cache.BusinessObjectType != viewSource)
                    {
                        // The recycled flag and the negated archived flag come from this row at
                        // build time and apply to everything the new cache serves.
                        _cache = new BusinessObjectViewCache(viewSource, IsRecycled, !IsArchived, new List<Type>() { rel });
                        DataModel.Cache = _cache;
                    }
                }
                return _cache;
            }
        }

        // The planning id is the appointment id, so a planning and its publication rows map to the
        // same appointment id.
        public Guid AppointmentId
        {
            get { return PlanningId; }
        }

        public string Name
        {
            get { return PlanningName; }
        }

        // Calendar entries from this view never carry a description.
        public string Description
        {
            get { return ""; }
        }

        // Always false: these rows come from plannings and publications, never from planning
        // reservations.
        public bool? IsPlanningReservation
        {
            get { return false; }
        }

        public bool? IsProjectArchived
        {
            get { return IsArchived; }
        }

        public Guid? AppointmentProjectId
        {
            get { return ProjectId; }
        }

        public bool IsActivityCritical
        {
            get { return IsCritical; }
        }

        public string ProjectNumber
        {
            get { return Number; }
        }

        // Entries are always timed, never all-day.
        public bool CalendarAppointmentAllDay
        {
            get { return false; }
        }

        #endregion


        // Equality uses PlanningId only, so a planning row and its publication rows are equal.
        // Passing null for either argument throws.
        public bool Equals(CalendarView x, CalendarView y)
        {
            return x.PlanningId.Equals(y.PlanningId);
        }


        // Hashes the primary key value exposed by the base class.
        public int GetHashCode(CalendarView obj)
        {
            return obj.PrimaryKeyValue.GetHashCode();
        }
    }
}
