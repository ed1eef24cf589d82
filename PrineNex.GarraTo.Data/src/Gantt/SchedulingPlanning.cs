/*
 * Wraps a scheduling business object (ISchedulingPlanning) as a Gantt activity, so that the chart
 * engine and the stored planning stay in step. Most properties read straight from the business
 * object. The setters for name, times, duration, milestone and progress write to both the business
 * object and the base activity. Changes flow two ways: chart edits reach OnActivityChanged, which
 * copies constraint, parent, grouping, critical flag and position back to the business object,
 * while business-object changes arrive in SchedulingBusinessObject_PropertyValueChanged and are
 * pushed into the activity and out through the Update event. Derived totals, icons and display
 * strings are cached per instance and cleared by ResetCache, which also clears them on the parent
 * chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Gantt;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Resources;
using PrineNex.Common.Windows.Controls.Gantt;
using PrineNex.GarraTo.Data.BusinessObjects;
using WorkingTime = PrineNex.GarraTo.Data.BusinessObjects.WorkingTime;

namespace PrineNex.GarraTo.Data.Gantt
{
    public class SchedulingPlanning : SchedulingActivity, IGanttActivity, IActivity, IIQSchedulerActivity
    {
        #region Constants

        /// <summary>
        /// The _PROPERTYNAME constants are the keys handed to PromptName attributes and to the
        /// DefaultLayout columns. NAME_PROPERTYNAME and PROGRESS_PROPERTYNAME also serve as case
        /// labels when business-object change notifications are dispatched, so their values have to
        /// equal those property names.
        /// </summary>
        public const string NODEIMAGE_PROPERTYNAME = "NodeImage";

        public const string NAME_PROPERTYNAME = "Name";

        public const string STARTTIME_PROPERTYNAME = "StartTime";

        public const string ENDTIME_PROPERTYNAME = "EndTime";

        public const string AUTOMATICPSPCODE_PROPERTYNAME = "AutomaticPSPCode";

        public const string HASRESOURCESIMAGE_PROPERTYNAME = "HasResourcesImage";

        public const string HASLINKSIMAGE_PROPERTYNAME = "HasLinksImage";

        public const string FLAGIMAGE_PROPERTYNAME = "FlagImage";

        public const string ISACTIVEPROJECT_PROPERTYNAME = "IsActiveProject";

        public const string TIMETRACKINGDURATIONSTRING_PROPERTYNAME = "TimeTrackingDurationString";

        public const string TIMETRACKINGWORKAMOUNTSTRING_PROPERTYNAME = "TimeTrackingWorkAmountString";

        public const string ISVIPIMAGE_PROPERTYNAME = "IsVipImage";

        public const string DURATIONSTRING_PROPERTYNAME = "DurationString";

        /// <summary>
        /// The value is the property name WorkingDurationString, which differs from the constant's
        /// own spelling; DefaultLayout uses this value to right-align that column.
        /// </summary>
        public const string WORKDURATIONSTRING_PROPERTYNAME = "WorkingDurationString";

        public const string WORKAMOUNTSTRING_PROPERTYNAME = "WorkAmountString";

        public const string PROGRESS_PROPERTYNAME = "Progress";

        public const string PREDECESSORS_PROPERTYNAME = "Predecessors";

        public const string SUCCESSOR_PROPERTYNAME = "Successor";

        #endregion

        #region Static Fields


        /// <summary>
        /// Image cache shared by every instance. GetImage reads and fills it under a lock on the
        /// dictionary, adding each key at most once, so every caller asking for the same key
        /// through GetImage receives the same Image object.
        /// </summary>
        public static Dictionary<string, Image> _images = new Dictionary<string, Image>();
        #endregion

        #region Private Fields

        private string _automaticPSPCode;

        private Image _hasLinksImage;

        private Image _hasResourcesImage;

        /// <summary>
        /// Either set by the planning constructor or created on first access by
        /// SchedulingBusinessObject. It is excluded from serialization by the attribute.
        /// </summary>
        [NonSerialized]
        private ISchedulingPlanning _schedulingBusinessObject;

        private string _isCriticalText;

        /// <summary>
        /// Null means the child work total has not been computed yet. ChildWorkAmount fills it, and
        /// ResetCache sets it back to null.
        /// </summary>
        private double? _childWorkLoad;

        /// <summary>
        /// Null means the time-tracking total has not been computed yet. ChildTimeTrackingDuration
        /// fills it, and ResetCache sets it back to null.
        /// </summary>
        private double? _childTimeTrackingDuration;

        private string _relatedDocuments;

        private string _timeTrackingDurationString;

        private string _timeTrackingWorkAmoutString;
        /// <summary>
        /// Remembers an AsLateAsPossible constraint while the activity is a summary, so that
        /// OnActivityChanged can put it back once IsSummary turns false again.
        /// </summary>
        private ActivityConstraintType? _previousConstraint;
        /// <summary>
        /// Built once, on first access, by the DefaultLayout property and then reused by all
        /// callers.
        /// </summary>
        public static IQGanttChartViewDefaultLayout _defaultLayout;

        /// <summary>
        /// The three icon position lists are created empty on first access by their properties;
        /// this class only hands them out.
        /// </summary>
        private List<Point> _posDocumentIcon;

        private List<Point> _posPlanningReservationIcon;

        private List<Point> _posConstraintIcon;
        #endregion

        #region Events

        public event GanttChart.PropertyValueChangedEventHandler Select;

        /// <summary>
        /// Raised by OnRefresh with the business object's change arguments after a relevant
        /// property change has been pushed into the activity.
        /// </summary>
        public event GanttChart.PropertyValueChangedEventHandler Update;
        #endregion

        #region Properties

        /// <summary>
        /// Only reservations get a node icon: one variant when no resources are assigned and
        /// another when at least one is. Every other activity returns null, so no icon is drawn.
        /// </summary>
        public Image NodeImage
        {
            get
            {
                if (IsReservation)
                {
                    return this.Resources.Count <= 0 ? GetImage("GANTTICONS_ISRESERVATION") : GetImage("GANTTICONS_ISRESERVATION_HASRESOURCES");
                }

                return null;
            }
        }

        /// <summary>
        /// Compares only the first assigned resource with the current contact, so a reservation
        /// shared by several contacts counts as "mine" only for the contact listed first. It is
        /// false when no resources are assigned.
        /// </summary>
        public bool IsMyReservation
        {
            get
            {
                Contact currentContact = Contact.CurrentContact;

                return this.Resources.Count > 0 && this.Resources[0].ContactId == currentContact.ContactId;
            }
        }

        public override bool IsReservation
        {
            get { return SchedulingBusinessObject.IsReservation; }
        }

        public bool IsCustomDate
        {
            get
            {
                return SchedulingBusinessObject.IsReservation;
            }
        }

        private Common.Data.BusinessObjects.BusinessObjectList<Contact> Resources
        {
            get { return SchedulingBusinessObject.Resources; }
        }

        public bool HasPublications
        {
            get { return SchedulingBusinessObject.HasPublications; }
        }
        public bool IsPublication
        {
            get { return SchedulingBusinessObject.IsPublication; }
        }

        public string PublicationInfo
        {
            get { return SchedulingBusinessObject.PublicationInfo; }
        }

        public bool IsProjectSummary
        {
            get { return SchedulingBusinessObject.IsProjectSummary; }
        }

        public int? ClusterColor
        {
            get { return SchedulingBusinessObject.ClusterColor; }
        }

        public Guid ProjectId
        {
            get
            {
                return Project.ProjectId;
            }
        }

        public Project Project
        {
            get
            {
                return SchedulingBusinessObject.Project;
            }
        }

        public bool IsSearchResult
        {
            get { return SchedulingBusinessObject.IsSearchResult; }
        }

        /// <summary>
        /// Null when the Gantt model is not a SchedulingBaseModel. OnActivityChanging and
        /// OnActivityChanged dereference it without a check.
        /// </summary>
        public SchedulingBaseModel CurrentGanttModel
        {
            get { return GanttModel as SchedulingBaseModel; }
        }

        /// <summary>
        /// With the model constructors no business object is supplied, so a new Planning bound to
        /// this activity's Gantt model is created on first access and kept. The planning
        /// constructor sets the field beforehand, so this branch is skipped there.
        /// </summary>
        public ISchedulingPlanning SchedulingBusinessObject
        {
            get
            {
                if (_schedulingBusinessObject == null)
                {
                    _schedulingBusinessObject = new Planning();
                    _schedulingBusinessObject.SetGanttModel(GanttModel);
                }

                return _schedulingBusinessObject;
            }
        }

        public IQResourceManager ResourceManager => IQResourceManager.StringResources;

        #region IIQSchedulerActivity
        public Guid PlanningId
        {
            get { return SchedulingBusinessObject.PrimaryKeyValue; }
        }

        public Guid? ParentPlanningId
        {
            get { return SchedulingBusinessObject.ParentPlanningId; }
        }

        public int PositionNumber
        {
            get { return SchedulingBusinessObject.PositionNumber; }
            set { SchedulingBusinessObject.PositionNumber = value; }
        }

        public IList CustomExpands
        {
            get { return SchedulingBusinessObject.CustomExpands; }
        }

        #endregion
        #region IGanttActivity
        /// <summary>
        /// The setter writes the name to the business object first and then to the base activity,
        /// which keeps the chart label and the stored name equal.
        /// </summary>
        [PromptName(NAME_PROPERTYNAME, null, true, true)]
        public override string Name
        {
            get
            {
                return SchedulingBusinessObject.Name;
            }
            set
            {
                SchedulingBusinessObject.Name = value;
                base.Name = value;
            }
        }

        public bool IsCollapsed
        {
            get
            {
                return SchedulingBusinessObject.IsCollapsed;
            }
            set
            {
                SchedulingBusinessObject.IsCollapsed = value;
            }
        }

        [PromptName(STARTTIME_PROPERTYNAME, null, false)]
        public override DateTime StartTime
        {
            get
            {
                return SchedulingBusinessObject.StartTime;
            }
            set
            {
                // Writes to a read-only planning are dropped silently; no error is raised.
                if (ReadOnly)
                {
                    return;
                }

                // For a summary with some publication children, the requested start is replaced by
                // the earliest start among the non-publication children.
                value = ValidateSummaryDateTime(value, (activities) => activities.Min(a => a.StartTime));

                // A value whose date is DateTime.MinValue is treated as "no value" and replaced by
                // the stored start, or by the current time if the stored start is empty too.
                value = ValidateDateTime(value, SchedulingBusinessObject.StartTime);
                var modelView = CurrentGanttModel as SchedulingGanttModel;

                // Under backward scheduling, setting base.StartTime can change Constraint. The
                // constraint from before the change is therefore captured first and compared
                // afterwards.
                if (modelView != null && modelView.BackwardScheduling)
                {
                    var currenctConstraintType = this.Constraint;
                    base.StartTime = value;
                    // The business object receives the start as the base activity accepted it,
                    // rather than the raw value, so both hold the same time.
                    SchedulingBusinessObject.StartTime = base.StartTime;

                    // When the move replaced a FinishOn constraint, the finish is recomputed as
                    // the calendar end for the new start plus Duration, and FinishOn is set again
                    // at that date. Example: a start of 08:00 with a Duration of 16 working hours
                    // on an 8-hour calendar gives an end at the close of the next working day.
                    if (currenctConstraintType != this.Constraint &&
                    currenctConstraintType == ActivityConstraintType.FinishOn)
                    {
                        ConstraintDate = SchedulingBusinessObject.Calendar.CalculateEndForStartDate(value, this.Duration);
                        Constraint = ActivityConstraintType.FinishOn;
                    }
                    else if (currenctConstraintType == ActivityConstraintType.AsLateAsPossible && Constraint == ActivityConstraintType.StartNoEarlierThan)
                    {
                        // An AsLateAsPossible constraint that the move turned into
                        // StartNoEarlierThan becomes FinishNoLaterThan at the computed end, so
                        // backward scheduling keeps an end-based constraint.
                        ConstraintDate = SchedulingBusinessObject.Calendar.CalculateEndForStartDate(value, this.Duration);
                        Constraint = ActivityConstraintType.FinishNoLaterThan;
                    }
                    else if (currenctConstraintType == ActivityConstraintType.FinishNoLaterThan && Constraint == ActivityConstraintType.StartNoEarlierThan)
                    {
                        // The same conversion applies when a FinishNoLaterThan constraint was
                        // turned into StartNoEarlierThan by the move.
                        ConstraintDate = SchedulingBusinessObject.Calendar.CalculateEndForStartDate(value, this.Duration);
                        Constraint = ActivityConstraintType.FinishNoLaterThan;
                    }
                }
                else
                {
                    var currenctConstraintType = this.Constraint;
                    // Reservations keep their stored times. For them, only the StartOn restore
                    // below can run.
                    if (!this.IsReservation)
                    {
                        base.StartTime = value;
                        SchedulingBusinessObject.StartTime = base.StartTime;
                    }

                    // If setting the start replaced a StartOn constraint, StartOn is written back
                    // to both the activity and the business object.
                    if (currenctConstraintType != this.Constraint &&
                    currenctConstraintType == ActivityConstraintType.StartOn)
                    {
                        Constraint = ActivityConstraintType.StartOn;
                        SchedulingBusinessObject.Constraint = ActivityConstraintType.StartOn;
                    }
                }
            }
        }

        [PromptName(ENDTIME_PROPERTYNAME, null, false)]
        public override DateTime EndTime
        {
            get
            {
                return SchedulingBusinessObject.EndTime;
            }
            set
            {
                if (ReadOnly)
                {
                    return;
                }

                // For a summary with some publication children, the requested end is replaced by
                // the latest end among the non-publication children.
                value = ValidateSummaryDateTime(value, (activities) => activities.Max(a => a.EndTime));

                value = ValidateDateTime(value, SchedulingBusinessObject.EndTime);

                // A value of exactly midnight, such as a date picked without a time, is moved to
                // the calendar's end of that day, so the day itself counts as part of the
                // activity.
                if (value.TimeOfDay == TimeSpan.Zero)
                {
                    value = Calendar.GetEndOfDay(value);
                }

                if (!this.IsReservation)
                {
                    base.EndTime = value;
                    SchedulingBusinessObject.EndTime = base.EndTime;
                }
            }
        }

        /// <summary>
        /// Read from the business object once and then served from the field until ResetCache
        /// clears it. If the business object returns null, it is read again on the next access.
        /// </summary>
        [PromptName(AUTOMATICPSPCODE_PROPERTYNAME, null, false)]
        public string AutomaticPSPCode
        {
            get
            {
                if (_automaticPSPCode == null)
                {
                    _automaticPSPCode = SchedulingBusinessObject.AutomaticPSPCode;
                }

                return _automaticPSPCode;
            }
        }

        public override TimeSpan Duration
        {
            get
            {
                return this.SchedulingBusinessObject.Duration;
            }
            set
            {
                // Negative durations and any duration for a reservation are ignored without error,
                // and both sides keep their previous value.
                if (!this.IsReservation && value.Ticks >= 0)
                {
                    this.SchedulingBusinessObject.Duration = value;
                    base.Duration = value;
                }
            }
        }

        public int? CustomColor
        {
            get
            {
                return this.SchedulingBusinessObject.CustomColor;
            }
            set
            {
                this.SchedulingBusinessObject.CustomColor = value;
            }
        }

        public override bool Milestone
        {
            get
            {
                return SchedulingBusinessObject.IsMilestone;
            }
            set
            {
                SchedulingBusinessObject.IsMilestone = value;
                base.Milestone = value;
            }
        }

        /// <summary>
        /// Converts between the base's 0–1 fraction and the business object's integer percent. The
        /// cast truncates: 0.456 becomes (int)45.6 = 45, which reads back as 0.45. A missing
        /// progress reads as 0.
        /// </summary>
        public override float WorkComplete
        {
            get
            {
                return SchedulingBusinessObject.Progress.HasValue ? SchedulingBusinessObject.Progress.Value / 100f : 0;
            }

            set
            {
                SchedulingBusinessObject.Progress = (int)(value * 100);
            }

        }

        /// <summary>
        /// Cached until ResetCache, so changes to resources or work packages show only after a
        /// reset. With resources, a "done" variant is used when all work packages are completed.
        /// Without resources, a 1×1 bitmap is returned instead of null.
        /// </summary>
        [PromptName(HASRESOURCESIMAGE_PROPERTYNAME, null, false, false)]
        public Image HasResourcesImage
        {
            get
            {
                if (_hasResourcesImage == null)
                {
                    if (SchedulingBusinessObject.Resources.Count > 0)
                    {
                        _hasResourcesImage = SchedulingBusinessObject.AllWorkpackagesCompleted ? GetImage("GANTTICONS_RESOURCES_DONE") : GetImage("GANTTICONS_RESOURCES");
                    }
                    else
                    {
                        _hasResourcesImage = new Bitmap(1, 1);
                    }
                }

                return _hasResourcesImage;
            }
        }

        [PromptName(HASLINKSIMAGE_PROPERTYNAME, null, false, false)]
        public Image HasLinksImage
        {
            get
            {
                if (_hasLinksImage == null)
                {
                    if (SchedulingBusinessObject.Documents.Count > 0)
                    {
                        // The image is a copy of the one in the static cache shared by every item,
                        // so each item keeps its own file list as tooltip.
                        _hasLinksImage = (Image)GetImage("GANTTICONS_PAPERCLIP").Clone();
                        // The tooltip lists each document's file name on its own line, separated
                        // by CR/LF.
                        _hasLinksImage.SetToolTip(string.Join("\r\n", SchedulingBusinessObject.Documents.Select(d => d.FileName)));
                    }
                    else
                    {
                        // A 1×1 bitmap placeholder is cached instead of null when the planning has
                        // no documents.
                        _hasLinksImage = new Bitmap(1, 1);
                    }
                }

                return _hasLinksImage;
            }
        }

        /// <summary>
        /// Maps ColorFlag 1, 2 and 3 to green, yellow and red flags. Null or any other value yields
        /// no image.
        /// </summary>
        [PromptName(FLAGIMAGE_PROPERTYNAME, null, false, false)]
        public Image FlagImage
        {
            get
            {
                switch (SchedulingBusinessObject.ColorFlag)
                {
                    case 1:
                        return GetImage("GANTTICONS_FLAG_GREEN");
                    case 2:
                        return GetImage("GANTTICONS_FLAG_YELLOW");
                    case 3:
                        return GetImage("GANTTICONS_FLAG_RED");
                    default:
                        return null;
                }
            }
        }

        public bool IsActiveProject
        {
            // A planning counts as active when the business object is not marked External.
            get { return !SchedulingBusinessObject.External; }
        }

        public bool IsVIP
        {
            get
            {
                return SchedulingBusinessObject.IsVIP;
            }
            set
            {
                SchedulingBusinessObject.IsVIP = value;
            }
        }

        /// <summary>
        /// Cached "; "-joined file names of the documents. It is empty when there are none and
        /// stays cached until ResetCache.
        /// </summary>
        [PromptName("RelatedDocuments")]
        public string RelatedDocuments
        {
            get
            {
                if (_relatedDocuments == null)
                {
                    _relatedDocuments = string.Join("; ", Documents.Select(d => d.FileName));
                }

                return _relatedDocuments;
            }
        }

        public BusinessObjectList<Document> Documents
        {
            get { return SchedulingBusinessObject.Documents; }
        }

        [PromptName(TIMETRACKINGDURATIONSTRING_PROPERTYNAME)]
        public string TimeTrackingDurationString
        {
            get
            {
                // Because the test is IsNullOrEmpty, an empty result for a zero duration is not
                // really cached and is recomputed on every access.
                if (string.IsNullOrEmpty(_timeTrackingDurationString))
                {
                    var duration = TimeTrackingDuration;

                    if (duration > 0)
                    {
                        // Formats the total with two decimals in the current culture and appends a
                        // localized unit text. Example: a total of 12.5 becomes "12.50 " followed
                        // by that text.
                        _timeTrackingDurationString = string.Format("{0:f2} " + IQResourceManager.StringResources.GetString(@"WorkAmountText_Multi"), duration);
                    }
                    else
                    {
                        _timeTrackingDurationString = string.Empty;
                    }
                }

                return _timeTrackingDurationString;
            }
        }

        [PromptName(TIMETRACKINGWORKAMOUNTSTRING_PROPERTYNAME)]
        public string TimeTrackingWorkAmountString
        {
            get
            {
                if (string.IsNullOrEmpty(_timeTrackingWorkAmoutString))
                {
                    // Unlike TimeTrackingDurationString, this uses only the business object's own
                    // time-tracking value, without the child totals.
                    if (SchedulingBusinessObject.TimeTrackingDuration > 0)
                    {
                        var workingTime = WorkingTime.FromDuration(SchedulingBusinessObject.TimeTrackingDuration);
                        _timeTrackingWorkAmoutString = WorkingTime.GetDurationString(workingTime);
                    }
                    else
                    {
                        _timeTrackingWorkAmoutString = string.Empty;
                    }
                }

                return _timeTrackingWorkAmoutString;
            }
        }

        [PromptName(ISVIPIMAGE_PROPERTYNAME, null, false, false)]
        public Image IsVipImage
        {
            get
            {
                Image image = null;

                // Reservations get no VIP star. Other plannings get the enabled or disabled star,
                // each with its hover image and tooltip. The image comes from the shared cache, so
                // the hover image and tooltip are attached to that shared object.
                if (!this.IsReservation)
                {
                    if (IsVIP)
                    {
                        image = GetImage("GANTTICONS_IS_VIP_STAR");
                        image.SetHoverImage(GetImage("GANTTICONS_IS_VIP_STAR_HOVER"));
                        image.SetToolTip(this.ResourceManager.GetString("PIN_ON_TIMELINE"));
                    }
                    else
                    {
                        image = GetImage("GANTTICONS_IS_VIP_STAR_DISABLE");
                        image.SetHoverImage(GetImage("GANTTICONS_IS_VIP_STAR_DISABLE_HOVER"));
                        image.SetToolTip(this.ResourceManager.GetString("UNPIN_ON_TIMELINE"));
                    }
                }

                return image;
            }
        }

        [PromptName(DURATIONSTRING_PROPERTYNAME)]
        public string DurationString
        {
            get
            {
                // Shows the elapsed span of the stored time interval. WorkingDurationString below
                // instead converts Duration through WorkingTime.FromDuration.
                return WorkingTime.GetDurationString(SchedulingBusinessObject.TimeInterval.Duration);
            }
        }

        [PromptName(WORKDURATIONSTRING_PROPERTYNAME)]
        public string WorkingDurationString
        {
            get
            {
                var durationWorkTime = WorkingTime.FromDuration(Duration);

                return WorkingTime.GetDurationString(durationWorkTime);
            }
        }

        public string AllocationText
        {
            // Combines the floored allocation percent with the resource names. Example: an
            // allocation of 50 and resources "A, B" gives "50 % A, B".
            get { return String.Format("{0:0} % {1}", this.Allocation, this.ResourcesString); }
        }

        public double Allocation
        {
            get
            {
                // A zero Duration returns 0 instead of dividing by zero hours, which would give an
                // infinite or NaN ratio.
                if (Duration == TimeSpan.Zero)
                {
                    return 0;
                }
                else
                {
                    // Treats WorkAmount as hours. Example: 12 hours of work over a 24-hour
                    // duration gives 12 / 24 * 100 = 50. The result is floored, so 33.3 becomes
                    // 33.
                    return Math.Floor((double)(WorkAmount / Duration.TotalHours * 100));
                }
                
            }
        }

        [PromptName(WORKAMOUNTSTRING_PROPERTYNAME)]
        public string WorkAmountString
        {
            get
            {
                // Zero or negative work shows as an empty cell instead of a zero duration.
                if (this.WorkAmount > 0)
                {
                    var workingTime = WorkingTime.FromDuration(this.WorkAmount);

                    return WorkingTime.GetDurationString(workingTime);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public bool Hidden
        {
            get
            {
                return SchedulingBusinessObject.Hidden;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return SchedulingBusinessObject.ReadOnly;
            }
        }

        public bool AnyWorkPackageBilled
        {
            get { return SchedulingBusinessObject.AnyWorkPackageBilled; }
        }

        public bool IsCritical
        {
            get
            {
                return SchedulingBusinessObject.IsCritical;
            }
        }

        private double WorkAmount
        {
            get
            {
                // A reservation reports its own work amount. Any other planning reports the sum
                // over its descendants.
                return IsReservation ? SchedulingBusinessObject.WorkAmount : ChildWorkAmount;
            }
        }

        /// <summary>
        /// Recursively sums the work of reservation descendants; non-reservation plannings
        /// contribute none of their own. Example: a summary with reservations of 4 and 6 and a
        /// sub-planning holding a reservation of 2 gives 12. The result is cached, and ResetCache
        /// clears it up the parent chain, so a change in a child invalidates its ancestors.
        /// </summary>
        private double ChildWorkAmount
        {
            get
            {
                if (_childWorkLoad == null)
                {
                    _childWorkLoad = 0;

                    if (!IsReservation)
                    {
                        foreach (SchedulingPlanning childActivity in ChildActivities)
                        {
                            _childWorkLoad += childActivity.IsReservation ? childActivity.WorkAmount : childActivity.ChildWorkAmount;
                        }
                    }
                }

                return _childWorkLoad.Value;
            }
        }

        private double TimeTrackingDuration
        {
            get
            {
                // A reservation reports its own tracked time. Any other planning reports its own
                // plus all its descendants'.
                return IsReservation ? SchedulingBusinessObject.TimeTrackingDuration : ChildTimeTrackingDuration;
            }
        }

        /// <summary>
        /// Unlike ChildWorkAmount, this adds the planning's own tracked time before the children.
        /// Example: an own value of 1 plus a reservation child of 3 and a sub-planning totalling 2
        /// gives 6. The result is cached until ResetCache.
        /// </summary>
        private double ChildTimeTrackingDuration
        {
            get
            {
                if (_childTimeTrackingDuration == null)
                {
                    _childTimeTrackingDuration = 0;

                    if (!IsReservation)
                    {
                        _childTimeTrackingDuration += SchedulingBusinessObject.TimeTrackingDuration;

                        foreach (SchedulingPlanning childActivity in ChildActivities)
                        {
                            _childTimeTrackingDuration += childActivity.IsReservation ? childActivity.TimeTrackingDuration : childActivity.ChildTimeTrackingDuration;
                        }
                    }
                }

                return _childTimeTrackingDuration.Value;
            }
        }

        /// <summary>
        /// The localized text is fetched once and kept. ResetCache does not clear it; only the
        /// Critical flag decides whether it is shown.
        /// </summary>
        [PromptName("IsCritical")]
        public string IsCriticialText
        {
            get
            {
                if (Critical)
                {
                    if (string.IsNullOrEmpty(_isCriticalText))
                    {
                        _isCriticalText = this.ResourceManager.GetString("ISCRITICAL_TEXT");
                    }

                    return _isCriticalText;
                }

                return string.Empty;
            }
        }

        public float ReservationUnit
        {
            get
            {
                return SchedulingBusinessObject.ReservationUnit;
            }
        }

        [PromptName("ResourcesString")]
        public string ResourcesString
        {
            get
            {
                return SchedulingBusinessObject.ResourceDisplayName;
            }
        }

        [PromptName("ConstraintName")]
        public string ConstraintName
        {
            get
            {
                // Reservations show no constraint name. Any unmatched constraint value falls back
                // to the As-Soon-As-Possible text.
                if (IsReservation)
                {
                    return string.Empty;
                }

                switch (Constraint)
                {
                    case ActivityConstraintType.AsSoonAsPossible: return this.ResourceManager.GetString("CONSTRAINTTYPE_AS_SOON_AS_POSSIBLE");
                    case ActivityConstraintType.AsLateAsPossible: return this.ResourceManager.GetString("CONSTRAINTTYPE_AS_LATE_AS_POSSIBLE");
                    case ActivityConstraintType.FinishNoLaterThan: return this.ResourceManager.GetString("CONSTRAINTTYPE_FINISH_NO_LATER_THAN");
                    case ActivityConstraintType.FinishNoEarlierThan: return this.ResourceManager.GetString("CONSTRAINTTYPE_FINISH_NO_EARLIER_THAN");
                    case ActivityConstraintType.StartNoEarlierThan: return this.ResourceManager.GetString("CONSTRAINTTYPE_START_NO_EARLIER_THAN");
                    case ActivityConstraintType.StartNoLaterThan: return this.ResourceManager.GetString("CONSTRAINTTYPE_START_NO_LATER_THAN");
                    case ActivityConstraintType.FinishOn: return this.ResourceManager.GetString("CONSTRAINTTYPE_FINISH_ON");
                    case ActivityConstraintType.StartOn: return this.ResourceManager.GetString("CONSTRAINTTYPE_START_ON");
                    default: return this.ResourceManager.GetString("CONSTRAINTTYPE_AS_SOON_AS_POSSIBLE");
                }
            }
        }

        [PromptName("HasPublicationImage", null, false, false)]
        public Image HasPublicationImage
        {
            get
            {
                if (HasPublications)
                {
                    var image = GetImage("GANTTICONS_HASPUBLICATION");

                    // Fills PublicationInfo into the localized tooltip format. Continuation lines
                    // are then indented by three spaces, so "A\r\nB" becomes "A\r\n   B".
                    var toolTipText = string.Format(this.ResourceManager.GetString("IQINFOCOLUMN_HASPUBLICATIONTOOLTIP"), PublicationInfo);
                    toolTipText = toolTipText.Replace("\r\n", "\r\n   ");

                    image.SetToolTip(toolTipText);

                    return image;
                }

                return null;
            }
        }

        [PromptName("ConstraintImage", null, false, false)]
        public Image ConstraintImage
        {
            get
            {
                var constraint = this.SchedulingBusinessObject.Constraint;

                // Only constraints tied to a date get an icon; AsSoonAsPossible and
                // AsLateAsPossible return null. The tooltip is the constraint name followed by the
                // constraint date, when one is set.
                switch (constraint)
                {
                    case ActivityConstraintType.FinishNoLaterThan:
                    case ActivityConstraintType.FinishNoEarlierThan:
                    case ActivityConstraintType.StartNoEarlierThan:
                    case ActivityConstraintType.StartNoLaterThan:
                    case ActivityConstraintType.FinishOn:
                    case ActivityConstraintType.StartOn:
                        var image = GetImage("GANTTICONS_CONSTRAINT");

                        var toolTip = this.ConstraintName;
                        if (this.SchedulingBusinessObject.ConstraintDate.HasValue)
                        {
                            toolTip += " " + this.SchedulingBusinessObject.ConstraintDate.Value.ToShortDateTimeString();
                        }

                        image.SetToolTip(toolTip);

                        return image;
                    default:
                        return null;
                }
            }
        }

        [PromptName("CalendarName")]
        public string CalendarName
        {
            get
            {
                // With no calendar assigned, the name is empty and CalendarId below is Guid.Empty.
                if (this.SchedulingBusinessObject.Calendar != null)
                {
                    return this.SchedulingBusinessObject.Calendar.CalendarName;
                }

                return string.Empty;
            }
        }

        internal Guid CalendarId
        {
            get
            {
                if (this.SchedulingBusinessObject.Calendar != null)
                {
                    return this.SchedulingBusinessObject.Calendar.CalendarId;
                }

                return Guid.Empty;
            }
        }

        /// <summary>
        /// When no baseline is assigned, the Baseline* properties fall back: start and end to the
        /// current times, duration to zero, and the flags to false.
        /// </summary>
        internal ISchedulingPlanning BaselinePlanning { get; set; }

        public bool HasBaseline
        {
            get { return BaselinePlanning != null; }
        }

        public DateTime BaselineStartTime
        {
            get { return BaselinePlanning != null ? BaselinePlanning.StartTime : StartTime; }
        }

        public DateTime BaselineEndTime
        {
            get { return BaselinePlanning != null ? BaselinePlanning.EndTime : EndTime; }
        }

        public TimeSpan BaselineDuration
        {
            get { return BaselinePlanning != null ? BaselinePlanning.Duration : TimeSpan.Zero; }
        }

        public DateTime BaselineCompletedThrough
        {
            get
            {
                if (BaselinePlanning != null)
                {
                    // Summaries, milestones and baselines without progress report the baseline
                    // start. Otherwise the completed share of the duration is added through the
                    // baseline calendar. Example: a duration of 10 hours at progress 30 gives 3
                    // hours, added to the start in working time.
                    if (BaselinePlanning.Progress.HasValue && !BaselineSummary && !BaselineMilestone)
                    {
                        var duration = new TimeSpan(BaselineDuration.Ticks * BaselinePlanning.Progress.Value / 100);
                        var completedThroughTime = BaselinePlanning.Calendar.Add(BaselineStartTime, duration);

                        // A result past the baseline end is clamped to the end. A result before
                        // the start falls through and returns the start.
                        if (completedThroughTime <= BaselineEndTime)
                        {
                            if (completedThroughTime >= BaselineStartTime)
                            {
                                return completedThroughTime;
                            }
                        }
                        else
                        {
                            return BaselineEndTime;
                        }
                    }
                }

                return BaselineStartTime;
            }
        }

        public bool BaselineMilestone
        {
            get { return BaselinePlanning != null && BaselinePlanning.IsMilestone; }
        }

        public bool BaselineSummary
        {
            get { return BaselinePlanning != null && BaselinePlanning.IsGrouping; }
        }

        public string BaselineDurationString
        {
            get
            {
                // Expects BaselinePlanning to be set, because it reads the interval without a null
                // check.
                return WorkingTime.GetDurationString(BaselinePlanning.TimeInterval.Duration);
            }
        }

        public string BaselineWorkingDurationString
        {
            get
            {
                var durationWorkTime = WorkingTime.FromDuration(BaselineDuration);
                return WorkingTime.GetDurationString(durationWorkTime);
            }
        }

        public int? ColorFlag
        {
            get
            {
                return SchedulingBusinessObject.ColorFlag;
            }
            set
            {
                SchedulingBusinessObject.ColorFlag = value;
            }
        }

        [PromptName("Location")]
        public string Location
        {
            get
            {
                return SchedulingBusinessObject.Location ?? string.Empty;
            }
            set
            {
                SchedulingBusinessObject.Location = value;
            }
        }

        public string DescriptionRTF
        {
            get
            {
                return SchedulingBusinessObject.DescriptionRTF;
            }
            set
            {
                SchedulingBusinessObject.DescriptionRTF = value;
            }
        }

        public bool IsMilestone
        {
            get
            {
                return SchedulingBusinessObject.IsMilestone;
            }
            set
            {
                SchedulingBusinessObject.IsMilestone = value;
            }
        }

        public bool IsLocked
        {
            get
            {
                return this.SchedulingBusinessObject.IsLocked;
            }
        }

        public override bool IsSummary
        {
            get
            {
                // Any() is not checked, so a planning without children makes both All() calls true
                // and is never a summary. One made only of reservations or only of publications is
                // not a summary either.
                var childActivities = ChildActivities.OfType<IGanttActivity>();

                if (childActivities.All(a => a.IsReservation) || childActivities.All(a => a.IsPublication))
                {
                    return false;
                }

                return base.IsSummary;
            }
        }

        [PromptName("PSPCode")]
        public string PSPCode
        {
            get
            {
                return SchedulingBusinessObject.PSPCode ?? string.Empty;
            }
            set
            {
                SchedulingBusinessObject.PSPCode = value;
            }
        }

        public bool BackwardScheduling
        {
            get
            {
                return SchedulingBusinessObject.BackwardScheduling;
            }

            set
            {
                SchedulingBusinessObject.BackwardScheduling = value;
            }
        }

        [PromptName("Progress")]
        public int? Progress
        {
            get
            {
                return SchedulingBusinessObject.Progress;
            }
            set
            {
                SchedulingBusinessObject.Progress = value;
            }
        }

        public List<Point> PosDocumentIcon
        {
            get
            {
                if (_posDocumentIcon == null)
                {
                    _posDocumentIcon = new List<Point>();
                }

                return _posDocumentIcon;
            }
        }

        public List<Point> PosPlanningReservationIcon
        {
            get
            {
                if (_posPlanningReservationIcon == null)
                {
                    _posPlanningReservationIcon = new List<Point>();
                }

                return _posPlanningReservationIcon;
            }
        }

        public List<Point> PosConstraintIcon
        {
            get
            {
                if (_posConstraintIcon == null)
                {
                    _posConstraintIcon = new List<Point>();
                }

                return _posConstraintIcon;
            }
        }
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// The model constructors leave the business object to lazy creation in
        /// SchedulingBusinessObject.
        /// </summary>
        public SchedulingPlanning(ProjectSchedulingModel model)
            : base(model)
        {

        }

        internal SchedulingPlanning(SchedulingBaseModel model)
            : base(model)
        {

        }

        /// <summary>
        /// Adopts an existing planning. The base is bound to the planning's own Gantt model, which
        /// must be a SchedulingBaseModel or null.
        /// </summary>
        internal SchedulingPlanning(ISchedulingPlanning planning)
            : base((planning.GanttModel as SchedulingBaseModel))
        {

            _schedulingBusinessObject = planning;


            Calendar = SchedulingBusinessObject.Calendar; // Wichtig: Erst Calendar setzten ansonsten wird die DefaultStartZeit fehlerhaft berechnet
            // Going through the Duration and Milestone setters also writes the same values back to
            // the business object, and the reservation check in Duration reads from the planning
            // just stored.
            Duration = SchedulingBusinessObject.Duration;
            Milestone = SchedulingBusinessObject.IsMilestone;
            Constraint = SchedulingBusinessObject.Constraint;
            // A null progress gives 0. Otherwise the integer percent becomes a fraction, so 75
            // becomes 0.75.
            var workComplete = !SchedulingBusinessObject.Progress.HasValue ? 0 : SchedulingBusinessObject.Progress / 100f;
            SetName(SchedulingBusinessObject.Name);
            SetInfo(SchedulingBusinessObject.Info);
            SetMilestone(SchedulingBusinessObject.IsMilestone);
            SetID(SchedulingBusinessObject.PrimaryKeyValue.ToString());
            SetWorkComplete(workComplete.Value);

            // ConstraintDate nur setzten wenn ein Wert in den Properties vorhanden ist ansonsten wird der Vorgang mittels Constraint-Empfehlung verschoben

            if (SchedulingBusinessObject.ConstraintDate.HasValue)
                ConstraintDate = SchedulingBusinessObject.ConstraintDate.Value;

        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Only subscribers of Update are notified; the base activity is not touched here.
        /// </summary>
        internal void OnRefresh(BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (Update != null)
                Update(this, e);
        }

        #endregion

        /// <summary>
        /// Detaches the calendar change handler, and only when a calendar is assigned.
        /// </summary>
        public void Dispose()
        {
            if (Calendar != null)
                RemoveCalendarChangedEvent();
        }

        protected override void OnActivityChanging(ActivitiesChangeEventArgs e)
        {
            // Changes during a sort, or on a read-only planning, are not passed on to the base.
            if (CurrentGanttModel.IsSorting || ReadOnly)
            {
                return;
            }

            base.OnActivityChanging(e);
        }

        protected override void OnActivityChanged(ActivitiesChangeEventArgs e)
        {
            // In a resource model the activity is a view only, so nothing is written back to the
            // business object.
            if (this.GanttModel is SchedulingResourceModel)
            {
                return;
            }

            if (CurrentGanttModel.IsSorting || CurrentGanttModel.IsLoading || ReadOnly || !this.IsInModel)
            {
                return;
            }

            base.OnActivityChanged(e);

            // For reservations only the row position is stored; their constraints and times are
            // not written back.
            if (IsReservation)
            {
                if (!CurrentGanttModel.IsSorted)
                {
                    SchedulingBusinessObject.PositionNumber = CurrentGanttModel.GetActivityPosition(this);
                }

                return;
            }

            if (e.Action == ActivitiesAction.Set)
            {
                switch (e.Property)
                {
                    case "Calendar":
                        SchedulingBusinessObject.Calendar = e.Value as WorkCalendar;
                        break;
                    case "IsSummary":
                        // Turning into a summary swaps AsLateAsPossible for AsSoonAsPossible and
                        // remembers the old value. Turning back restores it once. Example: an ALAP
                        // task that gains children becomes ASAP and returns to ALAP when they are
                        // removed.
                        if (e.Value is bool && (bool)e.Value)
                        {
                            if (this.Constraint == ActivityConstraintType.AsLateAsPossible)
                            {
                                _previousConstraint = this.Constraint;
                                this.Constraint = ActivityConstraintType.AsSoonAsPossible;
                            }
                        }
                        else
                        {
                            if (_previousConstraint != null)
                            {
                                this.Constraint = _previousConstraint.Value;
                                _previousConstraint = null;
                            }
                        }
                        break;
                    case "ConstraintDate":
                        var constraintDate = (DateTime)e.Value;
                        // DateTime.MinValue marks a removed constraint date and is stored as null.
                        // RemoveConstraint relies on this.
                        if (constraintDate == DateTime.MinValue)
                        {
                            SchedulingBusinessObject.ConstraintDate = null;
                        }
                        else
                        {
                            SchedulingBusinessObject.ConstraintDate = constraintDate;
                        }
                        break;
                }
            }

            // After any accepted change, the current constraint, parent id, summary flag and
            // critical flag are copied to the business object.
            ActualStartTime = DateTime.MinValue;
            SchedulingBusinessObject.Constraint = Constraint;
            SchedulingBusinessObject.ParentPlanningId = GetParentActivityId();
            SchedulingBusinessObject.IsGrouping = IsSummary;
            SchedulingBusinessObject.IsCritical = Critical;

            // Only an unsorted model's row index is written as PositionNumber.
            if (!CurrentGanttModel.IsSorted)
            {
                SchedulingBusinessObject.PositionNumber = CurrentGanttModel.GetActivityPosition(this);
            }

            // Clears the cached totals, strings and icons here and on every ancestor, so they are
            // recomputed from the new values.
            ResetCache();
        }

        internal void SchedulingBusinessObject_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            // Wenn die Aktivität lokal noch nicht im Modell vorhanden ist, wenn sie von der Datenbank hinzu gefügt wird
            if (!this.IsInModel)
            {
                return;
            }

            var schedulingObject = sender as ISchedulingPlanning;

            // Changes on a business object flagged as merged are not mirrored into the activity.
            if ((schedulingObject as BusinessObject)?.IsMerged ?? false)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case "StartTime":
                    // StartTime and EndTime read from the business object, so the interval is
                    // rebuilt from the stored values after either one changes.
                    SchedulingBusinessObject.TimeInterval = new DateTimeInterval(StartTime, EndTime);
                    break;
                case "EndTime":
                    SchedulingBusinessObject.TimeInterval = new DateTimeInterval(StartTime, EndTime);
                    break;
                case "CalendarId":
                    this.Calendar = schedulingObject.Calendar;
                    break;
                case "IsMilestone":
                case "IsGrouping":
                case "Location":
                // These four properties all resync Duration from the planning, notify the base
                // with the original property name and raise Update.
                case "DurationTicks":
                    this.Duration = schedulingObject.Duration;
                    base.OnActivityChanged(new ActivitiesChangeEventArgs(this, e.PropertyName, e.NewValue, e.OldValue));
                    OnRefresh(e);
                    break;
                case NAME_PROPERTYNAME:
                    base.OnActivityChanged(new ActivitiesChangeEventArgs(this, NAME_PROPERTYNAME, e.NewValue, e.OldValue));
                    OnRefresh(e);
                    // Assigning Name also writes it back to the business object and to the base
                    // activity through the Name setter.
                    Name = schedulingObject.Name;
                    break;
                // These properties and AutomaticPSPCode need no activity update, so they are
                // ignored.
                case "ColorFlag":
                case "CustomColor":
                case "TextRTF":
                case "PSPCode":
                    break;
                case "ConstraintType":
                    this.Constraint = schedulingObject.Constraint;
                    break;
                case "ConstraintDate":
                    // A null constraint date leaves the activity's current constraint date
                    // unchanged.
                    if (schedulingObject.ConstraintDate != null)
                    {
                        this.ConstraintDate = schedulingObject.ConstraintDate.Value;
                    }
                    break;
                case PROGRESS_PROPERTYNAME:
                    base.OnActivityChanged(new ActivitiesChangeEventArgs(this, e.PropertyName, e.NewValue, e.OldValue));
                    OnRefresh(e);
                    // The new value is taken as an int percentage. A missing progress counts as 0.
                    SetWorkComplete(((int?)e.NewValue ?? 0) / 100f);
                    break;
                // DisplayName changes are reported to the base under the Name property and then
                // handled like a name change.
                case "DisplayName":
                    base.OnActivityChanged(new ActivitiesChangeEventArgs(this, NAME_PROPERTYNAME, e.NewValue, e.OldValue));
                    OnRefresh(e);
                    Name = schedulingObject.Name;
                    break;
                case "AutomaticPSPCode":
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Lookup and insertion happen inside one lock, so concurrent callers cannot add the same
        /// key twice. On a miss the image is loaded from the image resources and stored, even if
        /// the loader returns null.
        /// </summary>
        private Image GetImage(string key)
        {
            Image image;
            lock (_images)
            {
                if (!_images.TryGetValue(key, out image))
                {
                    image = IQResourceManager.ImagesResources.GetImage(key);
                    _images.Add(key, image);
                }
            }

            return image;
        }


        /// <summary>
        /// Clears every per-instance cache except the critical text, then repeats on the parent
        /// chain up to the root.
        /// </summary>
        public void ResetCache()
        {
            _childTimeTrackingDuration = null;
            _childWorkLoad = null;

            _hasLinksImage = null;
            _hasResourcesImage = null;
            _automaticPSPCode = null;
            _timeTrackingDurationString = null;
            _timeTrackingWorkAmoutString = null;
            _relatedDocuments = null;

            if (Parent != null)
            {
                (Parent as SchedulingPlanning).ResetCache();
            }
        }

        /// <summary>
        /// After the base applies the interval, it is mirrored to the business object so both share
        /// the same start and end.
        /// </summary>
        protected override void SetTimeInterval(PrineNex.Common.Gantt.DateTimeInterval interval)
        {
            base.SetTimeInterval(interval);
            SchedulingBusinessObject.TimeInterval = interval;
        }

        /// <summary>
        /// Returns null for top-level plannings; otherwise it returns the parent planning's id.
        /// </summary>
        private Guid? GetParentActivityId()
        {
            if (Parent == null)
            {
                return null;
            }

            return (Parent as SchedulingPlanning).PlanningId;
        }

        /// <summary>
        /// Sets a field named "_isInModel" by reflection on the runtime type. If no such field is
        /// found with those binding flags, the call does nothing.
        /// </summary>
        internal void SetIsInModel(bool value)
        {
            var field = this.GetType().GetField("_isInModel", BusinessObjectBindingFlags.InstanceFields);
            if (field != null)
            {
                field.SetValue(this, value);
            }
        }

        [PromptName(PREDECESSORS_PROPERTYNAME)]
        public string Predecessors
        {
            get
            {
                string predecessors = string.Empty;
                // Joins the names of the source activities of incoming dependencies with "; ". It
                // is empty when there are none.
                if (ToConstraints != null)
                {
                    predecessors = string.Join("; ", (from SchedulingPlanningDependency r in ToConstraints select r.FromActivity.Name));
                }
                return predecessors;
            }
        }

        [PromptName(SUCCESSOR_PROPERTYNAME)]
        public string Successor
        {
            get
            {
                string successors = string.Empty;
                // Joins the names of the target activities of outgoing dependencies with "; ".
                if (FromConstraints != null)
                {
                    successors = string.Join("; ", (from SchedulingPlanningDependency r in FromConstraints select r.ToActivity.Name));
                }
                return successors;
            }
        }

        [PromptName("DoneDate")]
        public DateTime? DoneDate
        {
            get
            {
                if (SchedulingBusinessObject.DoneDate == null)
                {
                    return null;
                }
                else
                {
                    return (DateTime)SchedulingBusinessObject.DoneDate;
                }
            }
        }

        public string LockedBySid
        {
            get
            {
                return SchedulingBusinessObject.LockedBySid;
            }
        }

        public string LockedByDisplayName
        {
            get
            {
                // Empty when the planning is not locked, or when LockedBySid equals
                // BusinessObjectBase.CurrentLockedValue. Otherwise the locker's display name is
                // looked up by that sid.
                if (SchedulingBusinessObject.LockedBySid != null && SchedulingBusinessObject.LockedBySid != BusinessObjectBase.CurrentLockedValue)
                {
                    return Contact.GetEditorBySid(this.LockedBySid).DisplayName;
                }

                return string.Empty;
            }
        }

        public IEnumerable<string> UnreadComments
        {
            get
            {
                return SchedulingBusinessObject.UnreadComments;
            }
        }

        public bool HasDocuments
        {
            get
            {
                return SchedulingBusinessObject.HasDocuments;
            }
        }

        public bool HasPlanningReservations
        {
            get
            {
                return SchedulingBusinessObject.HasPlanningReservations;
            }
        }

        /// <summary>
        /// Shows GetToolTipText in an HTML-enabled super tooltip at the mouse position. The
        /// monospaced font keeps the labels, padded to 20 characters, lined up in a column.
        /// </summary>
        public void ShowCustomToolTip(ToolTipController controller)
        {
            var tooltip = new ToolTipControllerShowEventArgs();
            var supperTip = new SuperToolTip();

            var toolTipItem = new ToolTipItem();
            toolTipItem.Text = GetToolTipText();
            toolTipItem.AllowHtmlText = DefaultBoolean.True;
            toolTipItem.Font = new Font("Consolas", 8.25F, FontStyle.Regular);
            toolTipItem.Appearance.Options.UseImage = false;
            toolTipItem.Appearance.Options.UseTextOptions = true;
            toolTipItem.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            toolTipItem.MaxWidth = 600;

            supperTip.MaxWidth = 600;
            supperTip.FixedTooltipWidth = false;
            supperTip.AllowHtmlText = DefaultBoolean.True;
            supperTip.Items.Add(toolTipItem);

            tooltip.SuperTip = supperTip;

            tooltip.AutoHide = true;
            tooltip.ToolTipType = ToolTipType.SuperTip;
            tooltip.AllowHtmlText = DefaultBoolean.True;

            controller.ShowHint(tooltip, System.Windows.Forms.Control.MousePosition);
        }

        public string GetToolTipText()
        {
            var sb = $"<b>{Name}</b>{Environment.NewLine}";
            // Milestones show a single time row; other plannings show start and end rows.
            if (IsMilestone)
            {
                sb += $"{ResourceManager.GetString("CALENDAR_TOOLTIP_TIME_KEY").PadRight(20)} {StartTime.ToShortDateTimeString()}{Environment.NewLine}";
            }
            else
            {
                sb += $"{ResourceManager.GetString("CALENDAR_TOOLTIP_START_KEY").PadRight(20)} {StartTime.ToShortDateTimeString()}{Environment.NewLine}";
                sb += $"{ResourceManager.GetString("CALENDAR_TOOLTIP_END_KEY").PadRight(20)} {EndTime.ToShortDateTimeString()}{Environment.NewLine}";
            }

            if (!string.IsNullOrEmpty(Location))
            {
                sb += $"{ResourceManager.GetString("CALENDAR_TOOLTIP_LOCATION_KEY").PadRight(20)} {Location}{Environment.NewLine}";
            }

            if (!string.IsNullOrEmpty(Project.ProjectName))
            {
                sb += $"{ResourceManager.GetString("CALENDAR_TOOLTIP_PROJECT_KEY").PadRight(20)} {Project.ProjectName}{Environment.NewLine}";
            }

            if (Project.ManagerContactCount > 0)
            {
                sb += $"{ResourceManager.GetString("CALENDAR_TOOLTIP_PROJECTMANAGER_KEY").PadRight(20)} ";

                var managersString = string.Empty;
                // Each manager becomes an href link carrying the contact id, followed by ", ". The
                // trailing separator is removed below, so two managers give "<href=id1>A</href>,
                // <href=id2>B</href>".
                foreach (Contact manager in Project.ManagerContacts)
                {
                    managersString += "<href=" + manager.ContactId + ">" + manager.DisplayName + "</href>, ";
                }

                if (managersString.Length > 2)
                {
                    managersString = managersString.Substring(0, managersString.Length - 2);
                }

                sb += managersString;
            }

            return sb;
        }

        /// <summary>
        /// Returns null when the activity is null or when it wraps a different business object
        /// type. The same holds for the Planning conversion below.
        /// </summary>
        public static implicit operator PlanningReservation(SchedulingPlanning planning)
        {
            return planning?.SchedulingBusinessObject as PlanningReservation;
        }

        public static implicit operator Planning(SchedulingPlanning planning)
        {
            return planning?.SchedulingBusinessObject as Planning;
        }

        /// <summary>
        /// Depth-first search by PlanningId through all descendants, not only direct children. The
        /// activity itself is matched only if it also appears among its descendants.
        /// </summary>
        public bool IsChildActivity(SchedulingPlanning activity)
        {
            foreach (SchedulingPlanning child in ChildActivities)
            {
                if (child.PlanningId == activity.PlanningId)
                {
                    return true;
                }

                if (child.IsChildActivity(activity))
                {
                    return true;
                }
            }

            return false;
        }

        private DateTime ValidateSummaryDateTime(DateTime value, Func<IEnumerable<IGanttActivity>, DateTime> dateFunc)
        {
            if (IsSummary)
            {
                // A value is replaced only when at least one child is a non-publication and the
                // counts differ. Example: three children, one of them a publication, give a count
                // of 2, so the value comes from those two. When no child is a publication, the
                // value is kept.
                var activities = ChildActivities.OfType<IGanttActivity>().Where(a => !a.IsPublication);
                var count = activities.Count();

                if (count > 0 && count != this.ChildActivities.Count)
                {
                    value = dateFunc(activities);
                }
            }

            return value;

        }

        private DateTime ValidateDateTime(DateTime value, DateTime currentValue)
        {
            // A date of DateTime.MinValue means "unset": the current value is kept, or the current
            // time is used if that is unset too.
            if (value.Date == DateTime.MinValue.Date)
            {
                if (currentValue.Date != DateTime.MinValue.Date)
                {
                    value = currentValue;
                }
                else
                {
                    value = DateTime.Now;
                }
            }

            return value;
        }

        public static IQGanttChartViewDefaultLayout DefaultLayout
        {
            get
            {
                // Built on first access: the Name column is 275 wide and editable, Start and End
                // are editable, and progress is formatted so 45 shows as "45 %". The numeric text
                // columns are right-aligned.
                if (_defaultLayout == null)
                {
                    _defaultLayout = new IQGanttChartViewDefaultLayout();
                    _defaultLayout.AddDefaultColumn(NAME_PROPERTYNAME, 275);
                    _defaultLayout.AddEditableColumn(NAME_PROPERTYNAME);
                    _defaultLayout.AddEditableColumn(STARTTIME_PROPERTYNAME);
                    _defaultLayout.AddEditableColumn(ENDTIME_PROPERTYNAME);
                    _defaultLayout.AddFormatColumn(PROGRESS_PROPERTYNAME, "0 \"%\"");
                    _defaultLayout.AddAlignmentColumn(PROGRESS_PROPERTYNAME, StringAlignment.Far);
                    _defaultLayout.AddAlignmentColumn(DURATIONSTRING_PROPERTYNAME, StringAlignment.Far);
                    _defaultLayout.AddAlignmentColumn(WORKDURATIONSTRING_PROPERTYNAME, StringAlignment.Far);
                    _defaultLayout.AddAlignmentColumn(WORKAMOUNTSTRING_PROPERTYNAME, StringAlignment.Far);
                    _defaultLayout.AddAlignmentColumn(TIMETRACKINGDURATIONSTRING_PROPERTYNAME, StringAlignment.Far);
                    _defaultLayout.AddAlignmentColumn(TIMETRACKINGWORKAMOUNTSTRING_PROPERTYNAME, StringAlignment.Far);
                    _defaultLayout.AddAlignmentColumn(AUTOMATICPSPCODE_PROPERTYNAME, StringAlignment.Far);

                }

                return _defaultLayout;
            }
        }

        public void RemoveConstraint()
        {
            // The StartTime and EndTime setters do not write base times for reservations, and they
            // would turn MinValue into the current time. The base fields _startTime and _endTime
            // are therefore cleared directly.
            if (IsReservation)
            {
                SchedulingBusinessObject.StartTime = DateTime.MinValue;
                this.StartTime = SchedulingBusinessObject.StartTime;

                SchedulingBusinessObject.EndTime = DateTime.MinValue;
                this.EndTime = SchedulingBusinessObject.EndTime;

                this._startTime = SchedulingBusinessObject.StartTime;
                this._endTime = SchedulingBusinessObject.EndTime;
            }
            else
            {
                var model = CurrentGanttModel as SchedulingGanttModel;
                // Under backward scheduling the default constraint is AsLateAsPossible; otherwise
                // it is AsSoonAsPossible. A MinValue date is what OnActivityChanged stores as a
                // null constraint date.
                if (model != null && model.BackwardScheduling)
                {
                    Constraint = ActivityConstraintType.AsLateAsPossible;
                    this.ConstraintDate = DateTime.MinValue;

                }
                else
                {
                    Constraint = ActivityConstraintType.AsSoonAsPossible;
                    ConstraintDate = DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// The constraint is set last, so adjustments the StartTime setter makes to Constraint are
        /// overwritten by the requested one. The two methods below follow the same order.
        /// </summary>
        internal void SetStartDateInternal(DateTime startTime, TimeSpan duration, ActivityConstraintType constraint)
        {
            StartTime = startTime;
            Duration = duration;
            Constraint = constraint;
        }

        internal void SetEndDateInternal(DateTime endTime, TimeSpan duration, ActivityConstraintType constraint)
        {
            EndTime = endTime;
            Duration = duration;
            Constraint = constraint;
        }

        internal void SetDurationInternal(DateTime startTime, DateTime endTime, TimeSpan duration, ActivityConstraintType constraint)
        {
            StartTime = startTime;
            EndTime = endTime;
            Duration = duration;
            Constraint = constraint;
        }

        public bool IsCustomConstraint
        {
            get
            {
                // Read-only plannings, publications and summaries never report a custom
                // constraint, whatever the business object holds.
                if (ReadOnly || IsPublication || IsSummary)
                {
                    return false;
                }

                return SchedulingBusinessObject.IsCustomConstraint;
            }
        }
    }
}
