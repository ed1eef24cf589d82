/*
 * Represents one scheduled activity as a persisted business object linked to the Gantt scheduling
 * layer. While attached, each persisted setter raises a cancelable Changing event and then a
 * Changed event. Init hooks two Changed handlers: one keeps DoneDate, the scheduling wrapper and
 * the project in step, and the other notifies recipients and work package resources. Related lists
 * come from the parent when it implements IGanttModelBusinessObject and otherwise from DataModel
 * queries; their Inserted/Removed handlers register items in DataModel or delete them there.
 * SetGanttModel supplies the model that a lazily built SchedulingPlanning wraps, and LockObject
 * locks related plannings in deferred batches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Gantt;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.Common.Resources;
using PrineNex.Common.Threading;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Collections.Comparer;
using PrineNex.Common;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// BusinessObject für Planning
    /// </summary>
    [Serializable]
    [PrineNex.Common.Data.BusinessObjects.DoNotObfuscateType]
    [PrineNex.Common.Data.BusinessObjects.MetaData.TableInfo(typeof(Planning), true)]
    [PrineNex.Common.Data.BusinessObjects.MetaData.IndexInfo("PlanningId", "DisplayName")]
    [PrineNex.Common.Data.BusinessObjects.ExpandTableName("CustomExpand", typeof(Planning))]
    [PrineNex.Common.Data.BusinessObjects.MemberVisibility(Section.Serialization, "DurationTicks", "IsCollapsed", "ConstraintType", "CustomColor")]
    public class Planning : BusinessObjectBase, INotificationBusinessObject, ISynchronizable,
        PrineNex.Common.Gantt.Data.IActivity, ICloneable, IComparable, PrineNex.GarraTo.Data.Gantt.ISchedulingPlanning
    {

        #region Property PlanningId

        /// <summary>
        /// Propertyname constant for PlanningId
        /// </summary>
        public const string PLANNINGID_PROPERTYNAME = "PlanningId";
        /// <summary>
        /// Storagefield for property PlanningId
        /// </summary>
        [PropertyName(PLANNINGID_PROPERTYNAME)]
        [ColumnInfo(true)]
        private Guid _planningId;

        #endregion

        #region Property ProjectId

        /// <summary>
        /// Propertyname constant for ProjectId
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        /// <summary>
        /// Storagefield for property ProjectId
        /// </summary>
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo]
        private Guid _projectId;

        #endregion

        #region Property DisplayName

        /// <summary>
        /// Propertyname constant for DisplayName
        /// </summary>
        public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";
        /// <summary>
        /// Storagefield for property DisplayName
        /// </summary>
        [PropertyName(DISPLAYNAME_PROPERTYNAME)]
        [ColumnInfo]
        private string _displayName;

        #endregion

        #region Property ParentPlanningId

        /// <summary>
        /// Propertyname constant for ParentPlanningId
        /// </summary>
        public const string PARENTPLANNINGID_PROPERTYNAME = "ParentPlanningId";
        /// <summary>
        /// Storagefield for property ParentPlanningId
        /// </summary>
        [PropertyName(PARENTPLANNINGID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _parentPlanningId;

        #endregion

        #region Property PositionNumber

        /// <summary>
        /// Propertyname constant for PositionNumber
        /// </summary>
        public const string POSITIONNUMBER_PROPERTYNAME = "PositionNumber";
        /// <summary>
        /// Storagefield for property PositionNumber
        /// </summary>
        [PropertyName(POSITIONNUMBER_PROPERTYNAME)]
        [ColumnInfo]
        private Int32 _positionNumber;

        #endregion

        #region Property MindMapNodeId

        /// <summary>
        /// Propertyname constant for MindMapNodeId
        /// </summary>
        public const string MINDMAPNODEID_PROPERTYNAME = "MindMapNodeId";
        /// <summary>
        /// Storagefield for property MindMapNodeId
        /// </summary>
        [PropertyName(MINDMAPNODEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _mindMapNodeId;

        #endregion

        #region Property PlanningTypeId

        /// <summary>
        /// Propertyname constant for PlanningTypeId
        /// </summary>
        public const string PLANNINGTYPEID_PROPERTYNAME = "PlanningTypeId";
        /// <summary>
        /// Storagefield for property PlanningTypeId
        /// </summary>
        [PropertyName(PLANNINGTYPEID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _planningTypeId;

        #endregion

        #region Property Location

        /// <summary>
        /// Propertyname constant for Location
        /// </summary>
        public const string LOCATION_PROPERTYNAME = "Location";
        /// <summary>
        /// Storagefield for property Location
        /// </summary>
        [PropertyName(LOCATION_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private string _location;

        #endregion

        #region Property PSPCode

        /// <summary>
        /// Propertyname constant for PSPCode
        /// </summary>
        public const string PSPCODE_PROPERTYNAME = "PSPCode";
        /// <summary>
        /// Storagefield for property PSPCode
        /// </summary>
        [PropertyName(PSPCODE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private string _pSPCode;

        #endregion

        #region Property ColorFlag

        /// <summary>
        /// Propertyname constant for ColorFlag
        /// </summary>
        public const string COLORFLAG_PROPERTYNAME = "ColorFlag";
        /// <summary>
        /// Storagefield for property ColorFlag
        /// </summary>
        [PropertyName(COLORFLAG_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Nullable<Int32> _colorFlag;

        #endregion

        #region Property CustomColor

        /// <summary>
        /// Propertyname constant for CustomColor
        /// </summary>
        public const string CUSTOMCOLOR_PROPERTYNAME = "CustomColor";
        /// <summary>
        /// Storagefield for property CustomColor
        /// </summary>
        [PropertyName(CUSTOMCOLOR_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Nullable<Int32> _customColor;

        #endregion

        #region Property Progress

        /// <summary>
        /// Propertyname constant for Progress
        /// </summary>
        public const string PROGRESS_PROPERTYNAME = "Progress";
        /// <summary>
        /// Storagefield for property Progress
        /// </summary>
        [PropertyName(PROGRESS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Nullable<Int32> _progress;

        #endregion

        #region Property CalendarId

        /// <summary>
        /// Propertyname constant for CalendarId
        /// </summary>
        public const string CALENDARID_PROPERTYNAME = "CalendarId";
        /// <summary>
        /// Storagefield for property CalendarId
        /// </summary>
        [PropertyName(CALENDARID_PROPERTYNAME)]
        [ColumnInfo]
        private Guid _calendarId;

        #endregion

        #region Property ConstraintType

        /// <summary>
        /// Propertyname constant for ConstraintType
        /// </summary>
        public const string CONSTRAINTTYPE_PROPERTYNAME = "ConstraintType";
        /// <summary>
        /// Storagefield for property ConstraintType
        /// </summary>
        [PropertyName(CONSTRAINTTYPE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Nullable<Int32> _constraintType;

        #endregion

        #region Property ConstraintDate

        /// <summary>
        /// Propertyname constant for ConstraintDate
        /// </summary>
        public const string CONSTRAINTDATE_PROPERTYNAME = "ConstraintDate";
        /// <summary>
        /// Storagefield for property ConstraintDate
        /// </summary>
        [PropertyName(CONSTRAINTDATE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Nullable<DateTime> _constraintDate;

        #endregion

        #region Property StartDateTime

        /// <summary>
        /// Propertyname constant for StartDateTime
        /// </summary>
        public const string STARTDATETIME_PROPERTYNAME = "StartDateTime";
        /// <summary>
        /// Storagefield for property StartDateTime
        /// </summary>
        [PropertyName(STARTDATETIME_PROPERTYNAME)]
        [ColumnInfo]
        private DateTime _startDateTime;

        #endregion

        #region Property EndDateTime

        /// <summary>
        /// Propertyname constant for EndDateTime
        /// </summary>
        public const string ENDDATETIME_PROPERTYNAME = "EndDateTime";
        /// <summary>
        /// Storagefield for property EndDateTime
        /// </summary>
        [PropertyName(ENDDATETIME_PROPERTYNAME)]
        [ColumnInfo]
        private DateTime _endDateTime;

        #endregion

        #region Property IsFixed

        /// <summary>
        /// Propertyname constant for IsFixed
        /// </summary>
        public const string ISFIXED_PROPERTYNAME = "IsFixed";
        /// <summary>
        /// Storagefield for property IsFixed
        /// </summary>
        [PropertyName(ISFIXED_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Nullable<bool> _isFixed;

        #endregion

        #region Property IsMilestone

        /// <summary>
        /// Propertyname constant for IsMilestone
        /// </summary>
        public const string ISMILESTONE_PROPERTYNAME = "IsMilestone";
        /// <summary>
        /// Storagefield for property IsMilestone
        /// </summary>
        [PropertyName(ISMILESTONE_PROPERTYNAME)]
        [ColumnInfo]
        private bool _isMilestone;

        #endregion

        #region Property IsGrouping

        /// <summary>
        /// Propertyname constant for IsGrouping
        /// </summary>
        public const string ISGROUPING_PROPERTYNAME = "IsGrouping";
        /// <summary>
        /// Storagefield for property IsGrouping
        /// </summary>
        [PropertyName(ISGROUPING_PROPERTYNAME)]
        [ColumnInfo]
        private bool _isGrouping;

        #endregion

        #region Property DoneDate

        /// <summary>
        /// Propertyname constant for DoneDate
        /// </summary>
        public const string DONEDATE_PROPERTYNAME = "DoneDate";
        /// <summary>
        /// Storagefield for property DoneDate
        /// </summary>
        [PropertyName(DONEDATE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Nullable<DateTime> _doneDate;

        #endregion

        #region Property IsCollapsed

        /// <summary>
        /// Propertyname constant for IsCollapsed
        /// </summary>
        public const string ISCOLLAPSED_PROPERTYNAME = "IsCollapsed";
        /// <summary>
        /// Storagefield for property IsCollapsed
        /// </summary>
        [PropertyName(ISCOLLAPSED_PROPERTYNAME)]
        [ColumnInfo]
        private bool _isCollapsed;

        #endregion

        #region Property IsCritical

        /// <summary>
        /// Propertyname constant for IsCritical
        /// </summary>
        public const string ISCRITICAL_PROPERTYNAME = "IsCritical";
        /// <summary>
        /// Storagefield for property IsCritical
        /// </summary>
        [PropertyName(ISCRITICAL_PROPERTYNAME)]
        [ColumnInfo]
        private bool _isCritical;

        #endregion

        #region Property LockedBySid

        /// <summary>
        /// Propertyname constant for LockedBySid
        /// </summary>
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
        /// <summary>
        /// Storagefield for property LockedBySid
        /// </summary>
        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private string _lockedBySid;

        #endregion

        #region Property PlanningSnapshotId

        /// <summary>
        /// Propertyname constant for PlanningSnapshotId
        /// </summary>
        public const string PLANNINGSNAPSHOTID_PROPERTYNAME = "PlanningSnapshotId";
        /// <summary>
        /// Storagefield for property PlanningSnapshotId
        /// </summary>
        [PropertyName(PLANNINGSNAPSHOTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _planningSnapshotId;

        #endregion

        #region Property OriginalPlanningId

        /// <summary>
        /// Propertyname constant for OriginalPlanningId
        /// </summary>
        public const string ORIGINALPLANNINGID_PROPERTYNAME = "OriginalPlanningId";
        /// <summary>
        /// Storagefield for property OriginalPlanningId
        /// </summary>
        [PropertyName(ORIGINALPLANNINGID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _originalPlanningId;

        #endregion

        #region Property IsProjectGrouping

        /// <summary>
        /// Propertyname constant for IsProjectGrouping
        /// </summary>
        public const string ISPROJECTGROUPING_PROPERTYNAME = "IsProjectGrouping";
        /// <summary>
        /// Storagefield for property IsProjectGrouping
        /// </summary>
        [PropertyName(ISPROJECTGROUPING_PROPERTYNAME)]
        [ColumnInfo]
        private bool _isProjectGrouping;

        #endregion

        #region Property IsVIP

        /// <summary>
        /// Propertyname constant for IsVIP
        /// </summary>
        public const string ISVIP_PROPERTYNAME = "IsVIP";
        /// <summary>
        /// Storagefield for property IsVIP
        /// </summary>
        [PropertyName(ISVIP_PROPERTYNAME)]
        [ColumnInfo]
        private bool _isVIP;

        #endregion

        #region Property DurationTicks

        /// <summary>
        /// Propertyname constant for DurationTicks
        /// </summary>
        public const string DURATIONTICKS_PROPERTYNAME = "DurationTicks";
        /// <summary>
        /// Storagefield for property DurationTicks
        /// </summary>
        [PropertyName(DURATIONTICKS_PROPERTYNAME)]
        [ColumnInfo]
        private Int64 _durationTicks;

        #endregion

        #region Property DescriptionId

        /// <summary>
        /// Propertyname constant for DescriptionId
        /// </summary>
        public const string DESCRIPTIONID_PROPERTYNAME = "DescriptionId";
        /// <summary>
        /// Storagefield for property DescriptionId
        /// </summary>
        [PropertyName(DESCRIPTIONID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _descriptionId;

        #endregion

        #region NavigationProperty PlanningPublication

        /// <summary>
        /// Propertyname constant for PlanningPublication
        /// </summary>
        public const string PLANNINGPUBLICATION_PROPERTYNAME = "PlanningPublication";
        /// <summary>
        /// Storagefield for property PlanningPublication
        /// </summary>
        [PropertyName(PLANNINGPUBLICATION_PROPERTYNAME)]
        private BusinessObjectList<PlanningPublication> _planningPublication;

        /// <summary>
        /// Before it returns the list, the getter asks the base hook
        /// OnNavigationPropertyBeforeAccess whether access is allowed. When access is denied it
        /// hands back a new empty list that is not stored, so anything added to that list is not
        /// kept on this planning. When access is allowed the list is created on first use and then
        /// cached, together with its Inserted and Removed subscriptions.
        /// </summary>
        [NavigationInfo("PlanningPublication")]
        public virtual BusinessObjectList<PlanningPublication> PlanningPublication
        {
            get
            {
                BusinessObjectNavigationPropertyBeforeAcessEventArgs args = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(PLANNINGPUBLICATION_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(args);
                // A denied access returns before the null check below, so a denied read never
                // creates or caches _planningPublication.
                if (!args.AllowAccess)
                    return new BusinessObjectList<PlanningPublication>();

                if (_planningPublication == null)
                {
                    _planningPublication = new BusinessObjectList<PlanningPublication>();
                    _planningPublication.Inserted += PlanningPublication_Inserted;
                    _planningPublication.Removed += PlanningPublication_Removed;
                }

                return _planningPublication;
            }
            private set
            {
                _planningPublication = value;
            }
        }

        private void PlanningPublication_Inserted(object sender, ObserverListInsertEventArgs<PlanningPublication> e)
        {
        }

        private void PlanningPublication_Removed(object sender, ObserverListRemoveEventArgs<PlanningPublication> e)
        {
        }

        #endregion

        #region AutoGenerateOther
        /// <summary>
        /// Gets the PlanningReservationId of this BusinessObject. 
        /// </summary>
        public Guid? PlanningReservationId
        {
            // Always null for this type. It matches IsReservation, which also always returns false
            // for a Planning.
            get { return null; }
        }

        private BusinessObjectList<OutlookElement> _outlookItems;
        /// <summary>
        /// Backing cache for WorkPackages. The getter fills it on first use, InitLists replaces it
        /// with an empty list, and it is internal, so other types in this assembly can read it
        /// directly without going through the lazy loader.
        /// </summary>
        internal BusinessObjectList<PlanningReservation> _workPackages;
        private RecipientCollection _recipients;
        /// <summary>
        /// Cached result of ReadOnly: null until the permission check has run once. After that the
        /// getter only adds the foreign-lock check, so a true value never reverts to false on this
        /// instance.
        /// </summary>
        private Nullable<bool> _readOnly;
        /// <summary>
        /// A value of zero ticks means the difference has not been computed yet; the
        /// InitTimeDifference getter fills it from EndTime minus StartTime on first read.
        /// </summary>
        private TimeSpan _initTimeDifference;
        private int _absolutePosition;
        private int _level;
        /// <summary>
        /// Not serialized, so after deserialization it is null and Configuration creates a fresh
        /// default instance on the next read.
        /// </summary>
        [NonSerialized]
        private OtherConfiguration _configuration;

        public const string NAME_PROPERTYNAME = "Name";
        public const string STARTTIME_PROPERTYNAME = "StartTime";
        public const string ENDTIME_PROPERTYNAME = "EndTime";

        /// <summary>
        /// Set only through SetGanttModel, which rejects null. Until that call GanttModel is null,
        /// and Planning_PropertyValueChanged then returns early without doing scheduling work.
        /// </summary>
        private IGanttModel _ganttModel;
        /// <summary>
        /// Cache for Parent. The Parent getter checks it against ParentPlanningId on every read and
        /// replaces or clears it, so SetParent only lasts while the ids agree.
        /// </summary>
        private Planning _parentPlanning;
        private bool _isInModel;
        /// <summary>
        /// Lazily created wrapper used for scheduling. It is not serialized, and it is discarded by
        /// SetGanttModel when the model differs, by ResetSchedulingPlanning and by OnRefreshed, so
        /// the next SchedulingPlanning read builds a new one.
        /// </summary>
        [NonSerialized]
        private SchedulingPlanning _schedulingPlanning;
        private bool _modifyCreatedItem;
        [NonSerialized]
        private System.Windows.Forms.ImageList _resourceImageCollection;
        /// <summary>
        /// Field behind BackwardScheduling. SetSchedulingMode writes it directly, while the
        /// property setter also raises a change event and updates the Gantt model.
        /// </summary>
        private bool _backwardScheduling;
        /// <summary>
        /// Cache of incoming dependency relations, where this planning is the ToPlanningId side. It
        /// is filled by FromDependencies, replaced by InitLists and cleared by OnRefreshed.
        /// </summary>
        private BusinessObjectList<PlanningConstraintRelation> _fromDependencies;

        public const string BACKWARDSCHEDULING_PROPERTYNAME = "BackwardScheduling";

        private Guid objectId = Guid.NewGuid();
        private Dictionary<Guid, Planning> _items = new Dictionary<Guid, Planning>();

        internal BusinessObjectList<OutlookElement> OutlookItems
        {
            get
            {
                // The loaded list is cached for the life of the object. Outlook elements added
                // later for this PlanningId do not show up here until a new instance is created.
                if (_outlookItems == null)
                {
                    Contact contact = PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact;
                    _outlookItems = OutlookElement.GetLoader().Where(element => element.PlanningId == this.PlanningId);
                }
                return _outlookItems;
            }
        }

        /// <summary>
        /// Gets a value indicating whether all work packages are done.
        /// </summary>
        public bool AllWorkpackagesCompleted
        {
            // A package counts as open when IsDone is false or null. With no work packages at all,
            // Exists finds nothing and the property returns true.
            get { return !WorkPackages.Exists(wp => wp.IsDone != true); }
        }

        /// <summary>
        /// Gets a value indicating whether any work package is billed.
        /// </summary>
        public bool AnyWorkPackageBilled
        {
            // Returns false when there are no work packages, because Any over an empty sequence
            // yields false.
            get { return WorkPackages.Any(resource => resource.IsBilled); }
        }

        /// <summary>
        /// Only controls whether the ClusterColor getter returns the stored cluster color or null.
        /// </summary>
        public bool External { get; set; }

        /// <summary>
        /// Convenience property for showing the name in report templates (avoid showing row numbers)
        /// </summary>
        [MemberVisibility(Section.Gantt)]
        public string ResourceDisplayName
        {
            get
            {
                // Resource names are made distinct and sorted before they are joined. For example,
                // packages for resources B, A and B give "A; B". With no resources the result is
                // an empty string.
                return String.Join("; ", Resources.Select(resource => resource.DisplayName).Distinct().OrderBy(n => n));
            }
        }

        /// <summary>
        /// Gets the total amount of work of this planning. Only to be set by the Resource.
        /// </summary>
        [MemberVisibility(Section.Gantt)]
        public double TotalWorkAmount
        {
            // Returns the same value as WorkAmount, so summary plannings report 0 here as well.
            get { return WorkAmount; }
        }

        /// <summary>
        /// Gets the amount of work of this planning.
        /// </summary>
        [MemberVisibility(Section.Gantt)]
        public double WorkAmount
        {
            get
            {
                double n = 0;

                // A summary planning (IsGrouping) always reports 0, whatever work packages it has.
                // Otherwise the amounts of all packages are added up; for example, packages of 3
                // and 4.5 give 7.5.
                if (!IsSummary)
                {
                    foreach (var resource in WorkPackages)
                        n = n + resource.WorkAmount;
                }

                return n;
            }
        }

        /// <summary>
        /// Gets the <see cref="PrineNex.GarraTo.Data.BusinessObjects.Contact"/>s of the reservations, if available.
        /// </summary>
        public BusinessObjectList<Contact> Resources
        {
            get
            {
                // Packages without a resource are skipped, and no Distinct is applied, so a
                // contact assigned through two packages appears twice. A new list is built on
                // every read, so adding a contact to it does not create a work package.
                var resources = WorkPackages.Where(workPackage => workPackage.Resource != null).Select(workPackage => workPackage.Resource);

                return new BusinessObjectList<Contact>(resources);
            }
        }

        /// <summary>
        /// Returns the Reservations connected to this task.
        /// </summary>
        public ICollection Reservations
        {
            get
            {
                // Returns the same list instance as WorkPackages, typed as the non-generic
                // ICollection used by the Gantt activity interface.
                return WorkPackages;
            }
        }

        /// <summary>
        /// Gets the Work of this <see cref="PrineNex.GarraTo.Data.BusinessObjects.PlanningReservation"/>.
        /// </summary>
        [MemberVisibility(Section.Member | Section.Gantt)]
        public BusinessObjectList<PlanningReservation> WorkPackages
        {
            get
            {
                if (_workPackages == null)
                {
                    _workPackages = new BusinessObjectList<PlanningReservation>();

                    // Hidden plannings, project summary rows and publication plannings keep the
                    // empty list and never query for packages. IsReservation is always false on
                    // this type, so it never excludes anything here.
                    if (!Hidden && !IsProjectSummary && !IsPublication && !IsReservation)
                    {
                        // When the parent is a Gantt model business object, its already loaded
                        // WorkPackages collection is filtered by PlanningId. Otherwise a DataModel
                        // query loads the packages from storage.
                        IEnumerable<PlanningReservation> cur = RootBusinessObject == null
                            ? (IEnumerable<PlanningReservation>)DataModel.GetLoader<PrineNex.GarraTo.Data.BusinessObjects.PlanningReservation>().Where(reservation => reservation.PlanningId == this.PlanningId)
                            : RootBusinessObject.WorkPackages.Where(reservation => reservation.PlanningId == this.PlanningId);
                        // The packages are ordered by PositionNumber, so WorkPackages[i] follows
                        // the stored position order at load time.
                        _workPackages = new BusinessObjectList<PlanningReservation>(cur.OrderBy(wp => wp.PositionNumber));
                        foreach (PlanningReservation planningReservation in _workPackages)
                        {
                            // Each loaded package gets its back-reference and the current Gantt
                            // model. This happens before the Inserted handler is attached, so
                            // loading does not renumber packages or register them again in
                            // DataModel.
                            planningReservation.Activity = this;
                            if (GanttModel != null)
                                planningReservation.SetGanttModel(GanttModel);
                        }
                    }

                    // The handlers are attached in every case, including the empty list kept for
                    // hidden, summary or publication plannings, so later adds to that list still
                    // run the insert logic.
                    _workPackages.Inserted += _workPackages_Inserted;
                    _workPackages.Removed += _workPackages_Removed;
                }

                return _workPackages;
            }
        }

        /// <summary>
        /// Gets the Actions of this <see cref="PrineNex.GarraTo.Data.BusinessObjects.Planning"/>.
        /// </summary>
        public BusinessObjectList<PrineNex.GarraTo.Data.BusinessObjects.Action> Actions
        {
            get
            {
                // A new list is built from a DataModel query on every read and is matched on
                // PhaseId. TimeTrackingDuration instead reads Project.Actions.
                return new BusinessObjectList<Action>(
                    DataModel.GetLoader<PrineNex.GarraTo.Data.BusinessObjects.Action>().Where(a => a.PhaseId == this.PlanningId));
            }
        }

        /// <summary>
        /// Convenience property only for reporting
        /// </summary>
        [MemberVisibility(Section.Reporting)]
        public List<PrineNex.GarraTo.Data.BusinessObjects.ReportResource> ReportResources
        {
            get
            {
                // Builds one ReportResource per work package that has a resource. The planned
                // amount comes from the package's WorkAmount and the assigned amount from its
                // TimeTrackingDuration. A package with IsDone null is reported as not done.
                List<ReportResource> reportResources = new List<ReportResource>();

                foreach (PlanningReservation workPackage in Reservations)
                {
                    if (workPackage.Resource != null)
                    {
                        ReportResource reportResource = new ReportResource(workPackage.Resource);
                        reportResource.SetParentBusinessObject(this);
                        reportResource.PlannedWorkAmount = workPackage.WorkAmount;
                        reportResource.AssignedWorkAmount = workPackage.TimeTrackingDuration;
                        reportResource.IsDone = workPackage.IsDone == true ? true : false;
                        reportResources.Add(reportResource);
                    }
                }
                return reportResources;
            }
        }

        /// <summary>
        /// Detaches the removed package from this planning but keeps its ProjectId, then re-sorts
        /// the remaining packages and renumbers them from 0 without gaps. For example, positions 0,
        /// 2 and 3 become 0, 1 and 2. The removed resource is notified, the package is registered
        /// again with DataModel rather than deleted, and the scheduling cache is reset.
        /// </summary>
        private void _workPackages_Removed(object sender, ObserverListRemoveEventArgs<PlanningReservation> e)
        {
            PlanningReservation wp = e.Item;
            wp.Activity = null;
            wp.ProjectId = ProjectId;

            WorkPackages.Sort(new IQLinqComparer<PlanningReservation>((r) => r.PositionNumber));
            for (int i = 0; i < WorkPackages.Count; i++)
            {
                // Each assignment goes through the PositionNumber setter of PlanningReservation,
                // so a package whose number actually changes may raise its own change events.
                WorkPackages[i].PositionNumber = i;
            }

            wp.DefaultRecipients.Add(wp.Resource, ChangeStates.Modified);
            Recipients.Update(ChangeStates.Modified);
            DataModel.Add(wp);
            ResetCache();
        }

        /// <summary>
        /// Binds an inserted package to this planning and its project. A position of -1 means
        /// "append": it becomes Count - 1, so with four packages in the list, including the new
        /// one, it gets 3. For any other position, every other package at or above that number
        /// moves up by one, so inserting at 1 into 0, 1, 2 turns the old 1 and 2 into 2 and 3.
        /// </summary>
        private void _workPackages_Inserted(object sender, ObserverListInsertEventArgs<PlanningReservation> e)
        {
            PlanningReservation workPackage = e.Item;

            workPackage.Activity = this;
            workPackage.ProjectId = ProjectId;
            if (workPackage.PositionNumber == -1)
                workPackage.PositionNumber = WorkPackages.Count - 1;
            else
            {
                var workPackages = WorkPackages.Where(wp => wp.PlanningReservationId != workPackage.PlanningReservationId && wp.PositionNumber >= workPackage.PositionNumber).OrderBy(wp => workPackage.PositionNumber).ToList();
                for (int i = 0; i < workPackages.Count; i++)
                {
                    workPackages[i].PositionNumber += 1;
                }
            }
            if (GanttModel != null)
                workPackage.SetGanttModel(GanttModel);

            // Keeps the root object's overall WorkPackages collection in step, so that later
            // WorkPackages loads through the root also find this package.
            if (RootBusinessObject != null && !RootBusinessObject.WorkPackages.Contains(workPackage))
            {
                RootBusinessObject.WorkPackages.Add(workPackage);
            }
            Recipients.Update(ChangeStates.Modified);
            DataModel.Add(workPackage);
            ResetCache();
        }

        /// <summary>
        /// Except in the Manager application and in setup mode, the Outlook synchronization is
        /// queued through IQAppDomain.BeginInvoke, so OnSaved returns before the synchronization
        /// has run.
        /// </summary>
        public override void OnSaved()
        {
            base.OnSaved();
            if (AppConfig.Application != AppKeys.Manager && !IsSetupMode)
                IQAppDomain.BeginInvoke(() => OutlookElement.UpdateSynchronization(this));
        }

        #endregion

        #region ReportingProperties

        /// <summary>
        /// (Convenience property for reporting.)
        /// </summary>
        [MemberVisibility(Section.Reporting)]
        public ElementTypes ElementType
        {
            get
            {
                // A planning flagged as both milestone and grouping is reported as MileStone,
                // because this check comes first.
                if (IsMilestone)
                    return ElementTypes.MileStone;
                if (IsGrouping)
                    return ElementTypes.Summary;

                return ElementTypes.Activity;
            }
        }

        #endregion ReportingProperties

        #region Notifications

        /// <summary>
        /// Gets the recipients of notifications about this planning.
        /// </summary>
        public RecipientCollection Recipients
        {
            get
            {
                if (_recipients == null)
                {
                    // Built once, on the first read, from the Project at that moment. A later
                    // change of project does not reload the recipients.
                    _recipients = new RecipientCollection(this);
                    _recipients.LoadAll(Project);
                }
                return _recipients;
            }
        }

        protected override void OnStateChanged(BusinessObjectStateChangedEventArgs e)
        {
            base.OnStateChanged(e);

            // When the planning becomes Deleted, its recipients receive a Deleted notice, and the
            // resource of every work package is queued with ResourceRemoved.
            if (e.CurrentState == BusinessObjectState.Deleted)
            {
                Recipients.Update(ChangeStates.Deleted);
                foreach (PlanningReservation workPackage in WorkPackages)
                {
                    workPackage.DefaultRecipients.Add(workPackage.Resource, ChangeStates.ResourceRemoved);
                }
            }
        }

        public override void OnPropertyValueChanged(BusinessObjectPropertyValueChangedEventArgs args)
        {
            // For hidden plannings the base implementation is not called, so whatever the base
            // class does on property changes is skipped for them.
            if (Hidden)
                return;

            base.OnPropertyValueChanged(args);
        }

        /// <summary>
        /// This handler is subscribed both to this planning and to InnerDescription, which is why
        /// the description's "TextRTF" property name is checked below. Progress reaching 100 sends
        /// Done notices, queues every resource and notifies successors, then returns. Other changes
        /// to dates, name, progress or text send Modified notices.
        /// </summary>
        private void UpdateNotification(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (IsSetupMode)
                return;

            if (e.PropertyName == PROGRESS_PROPERTYNAME && Progress == 100)
            {
                Recipients.Update(ChangeStates.Done);
                foreach (PlanningReservation workPackage in WorkPackages)
                {
                    workPackage.DefaultRecipients.Add(workPackage.Resource, ChangeStates.Modified);
                }
                // Successors that already have Progress 100 are passed over, and their own
                // successors are checked instead.
                NotifySuccessors(ChangeStates.PredecessorDone, p => p.Progress != 100);
                return;
            }

            if (e.PropertyName == STARTDATETIME_PROPERTYNAME || e.PropertyName == ENDDATETIME_PROPERTYNAME
                || e.PropertyName == DISPLAYNAME_PROPERTYNAME || e.PropertyName == PROGRESS_PROPERTYNAME || e.PropertyName == "TextRTF")
            {
                Recipients.Update(ChangeStates.Modified, e);

                // A change of start or end also moves the reminder dates of every package that is
                // not done to the new StartTime and EndTime, and recomputes each package's
                // duration.
                if (e.PropertyName == STARTDATETIME_PROPERTYNAME || e.PropertyName == ENDDATETIME_PROPERTYNAME)
                {
                    foreach (PlanningReservation workPackage in WorkPackages.Where(wp => wp.IsDone != true))
                    {
                        workPackage.DefaultRecipients.Add(workPackage.Resource, ChangeStates.Modified);
                        workPackage.StartReminderDateTime = StartTime;
                        workPackage.EndReminderDateTime = EndTime;
                        workPackage.UpdateDuration();
                    }
                }
            }
        }

        /// <summary>
        /// Walks the outgoing dependencies. A successor that fails the condition is not notified;
        /// the walk continues to its successors. A successor that meets the condition is notified,
        /// its unfinished packages' resources are queued, and the walk stops on that branch. For a
        /// chain A→B→C where B is already done, calling this on A for PredecessorDone notifies C
        /// and not B.
        /// </summary>
        internal void NotifySuccessors(ChangeStates state, Func<Planning, bool> condition)
        {
            foreach (Planning successor in GetSuccessors())
            {
                if (!condition(successor))
                {
                    successor.NotifySuccessors(state, condition);
                }
                else
                {
                    successor.Recipients.Update(state);
                    foreach (PlanningReservation workPackage in successor.WorkPackages)
                    {
                        if (workPackage.IsDone != true)
                            workPackage.DefaultRecipients.Add(workPackage.Resource, state);
                    }
                }
            }
        }

        #endregion Notifications

        #region Property CustomExpands

        /// <summary>
        /// WPF Clustering - Color
        /// </summary>
        public int? _clusterColor;

        #endregion

        #region Additional properties

        /// <summary>
        /// CustomColor holds an ARGB integer. Init sets it to the ARGB value of Color.Transparent,
        /// so a new planning reports Transparent unless a color is assigned.
        /// </summary>
        [MemberVisibility(Section.Gantt)]
        public Color ReportColor
        {
            get
            {
                if (CustomColor.HasValue)
                    return Color.FromArgb(CustomColor.Value);

                return Color.Transparent;
            }
        }

        /// <summary>
        /// Always returns a new empty list.
        /// </summary>
        public IEnumerable<string> UnreadComments
        {
            get { return new List<string>(); }
        }

        public bool HasDocuments
        {
            get
            {
                // Builds the whole Documents list on each call just to test whether it has any
                // entries.
                if (Documents.Count > 0)
                    return true;
                return false;
            }
        }

        public bool HasPlanningReservations
        {
            get { return WorkPackages.Count > 0; }
        }

        /// <summary>
        /// The getter exposes the stored value only when External is true and returns null
        /// otherwise. The setter always stores the value. On a real change it notifies only the
        /// scheduling wrapper through OnPlanningRefresh; OnPropertyValueChanged is not called, so
        /// the object state is not marked changed.
        /// </summary>
        public int? ClusterColor
        {
            get
            {
                if (External)
                    return _clusterColor;
                return null;
            }
            set
            {
                int? oldValue = _clusterColor;
                _clusterColor = value;
                if (oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CLUSTERCOLOR_PROPERTYNAME, oldValue, value);
                    OnPlanningRefresh(this, args);
                }
            }
        }

        public bool IsCustomConstraint
        {
            // True for every constraint except None and AsLateAsPossible. A null ConstraintType
            // maps to None through Constraint, so it is not custom.
            get { return Constraint != ActivityConstraintType.None && Constraint != ActivityConstraintType.AsLateAsPossible; }
        }

        /// <summary>
        /// Written by Planning_PropertyValueChanged while the model is loading. It records the
        /// previous start date when an incoming dependency comes from another project.
        /// </summary>
        public Nullable<DateTime> ViolatedConstraintDate { get; internal set; }

        [PromptName("ColorFlagImage", "ColorFlag", false, false)]
        public Image ColorFlagImage
        {
            get
            {
                // The flag values 1, 2 and 3 select the green, yellow and red flag images. The
                // default 0 set by Init, null and any other value give no image.
                switch (ColorFlag)
                {
                    case 1:
                        return ((IQResourceManager)IQResourceManager.ImagesResources).GetImage("GANTTICONS_FLAG_GREEN");
                    case 2:
                        return ((IQResourceManager)IQResourceManager.ImagesResources).GetImage("GANTTICONS_FLAG_YELLOW");
                    case 3:
                        return ((IQResourceManager)IQResourceManager.ImagesResources).GetImage("GANTTICONS_FLAG_RED");
                }
                return null;
            }
        }

        [MemberVisibility(Section.Scripting)]
        public string AutomaticPSPCode
        {
            get
            {
                if (!ParentPlanningId.HasValue)
                {
                    // For top-level plannings the code is PositionNumber + 1. If any planning
                    // under the root still has position -1, every code moves up by one, so
                    // position -1 gives "1" and position 0 gives "2".
                    if (RootBusinessObject != null && RootBusinessObject.Plannings.Any(p => p.PositionNumber == -1))
                        return (PositionNumber + 2).ToString();

                    return (PositionNumber + 1).ToString();
                }

                // For children the parent's code is extended recursively. A child at position 2
                // under a parent coded "3" becomes "3.3". If the parent cannot be resolved to a
                // Planning, the code is empty.
                if (Parent is Planning)
                    return (Parent as Planning).AutomaticPSPCode + "." + (PositionNumber + 1).ToString();

                return String.Empty;
            }
        }

        public bool IsPublication
        {
            // Set only through SetPublication. A planning with a publication skips loading work
            // packages and takes its documents and custom expands from that publication.
            get { return Publication != null; }
        }

        public PlanningPublication Publication
        {
            get { return _publication; }
        }

        public string PublicationInfo
        {
            get
            {
                // A publication copy shows the name of its source project. A source planning
                // instead lists the project names of all its publications, one per line separated
                // by CRLF.
                if (Publication != null)
                    return Publication.SourceProject.Name;

                if (Publications != null && Publications.Count > 0)
                    return String.Join("\r\n", Publications.Select(p => p.ProjectName));

                return String.Empty;
            }
        }

        public bool HasPublications
        {
            get { return Publications != null && Publications.Count > 0; }
        }

        public BusinessObjectList<PlanningPublication> Publications
        {
            get
            {
                // Loaded once from the project's SourcePlanningPublications, keeping those whose
                // source planning has this PlanningId. Without a project the list stays empty, but
                // the Inserted/Removed handlers are attached either way.
                if (_publications == null)
                {
                    _publications = new BusinessObjectList<PlanningPublication>();
                    if (Project != null)
                        _publications = new BusinessObjectList<PlanningPublication>(Project.SourcePlanningPublications.Where(p => p.SourcePlanning.PlanningId == PlanningId));

                    _publications.Inserted += Publications_Inserted;
                    _publications.Removed += Publications_Removed;
                }
                return _publications;
            }
        }

        public bool ReadOnly
        {
            get
            {
                // With no Gantt model business object as parent, the planning is always read-only,
                // and this result is not cached.
                if (RootBusinessObject == null)
                    return true;

                // The permission result is cached on the first read. A foreign lock found later
                // turns the cached value to true, and since only this check and the lock check
                // ever write it, it then stays true.
                if (!_readOnly.HasValue)
                    _readOnly = !RootBusinessObject.Permission.PlanningModifyAllowed;

                if (_readOnly != true && IsForeignLocked)
                    _readOnly = true;

                return _readOnly.Value;
            }
        }

        public bool IsReservation
        {
            get { return false; }
        }

        /// <summary>
        /// Hidden plannings get no loaded work packages, skip the base change handling and skip
        /// Planning_PropertyValueChanged.
        /// </summary>
        public bool Hidden { get; set; }

        [PromptName("TimeTrackingDuration")]
        public double TimeTrackingDuration
        {
            get
            {
                // Adds up DurationHours of the project's actions whose PhaseId equals this
                // PlanningId. It reads Project.Actions, not the DataModel query used by Actions.
                return Project.Actions.Where(action => action.PhaseId == PlanningId).Sum(action => action.DurationHours);
            }
        }

        [PromptName("RelatedDocuments")]
        public string RelatedDocuments
        {
            // The file names of Documents joined with "; ". This builds the document list on every
            // read.
            get { return String.Join("; ", Documents.Select(d => d.FileName)); }
        }

        [MemberVisibility(Section.Reporting)]
        public List<Document> ReportDocuments
        {
            get { return Documents.ToList(); }
        }

        public override IObserverList CustomExpands
        {
            get
            {
                // A publication copy uses the custom expands of its publication instead of its
                // own.
                if (Publication != null)
                    return Publication.CustomExpands;

                return base.CustomExpands;
            }
        }

        [MemberVisibility(Section.Member)]
        public BusinessObjectList<Document> Documents
        {
            get
            {
                var documents = new BusinessObjectList<Document>();
                // For a publication copy, the publication's own document list is returned
                // directly. Otherwise a new list is built from the project's documents that are
                // linked to this PlanningId, so adding to that list does not create a link.
                if (Publication != null)
                {
                    documents = Publication.Documents;
                }
                else if (Project != null)
                {
                    for (int i = 0; i < Project.Documents.Count; i++)
                    {
                        Document document = Project.Documents[i];
                        if (document.IsRelatedBusinessObject(PlanningId))
                            documents.Add(document);
                    }
                }
                return documents;
            }
        }

        internal SchedulingPlanning SchedulingPlanning
        {
            get
            {
                // Created on first use and bound to this planning. After SetGanttModel with a
                // different model, ResetSchedulingPlanning or OnRefreshed, the next read creates a
                // fresh instance.
                if (_schedulingPlanning == null)
                    _schedulingPlanning = new SchedulingPlanning(this);

                return _schedulingPlanning;
            }
        }

        [MemberVisibility(Section.Gantt)]
        public virtual double? AdditionalCost
        {
            // The getter always returns 0 and the setter discards its value. The property is
            // virtual, so derived types can supply real costs.
            get { return 0d; }
            set { }
        }

        [MemberVisibility(Section.Gantt)]
        public int ResourceCount
        {
            // Counts only packages that have a resource, because it builds the full
            // ReportResources list.
            get { return ReportResources.Count; }
        }

        [MemberVisibility(Section.Gantt)]
        public double DurationHours
        {
            // Converts Duration, which is calendar working time or stored ticks, into hours; 1.5
            // days of ticks give 36.
            get { return Duration.TotalHours; }
        }

        [MemberVisibility(Section.Gantt)]
        public double DurationWorkingHours
        {
            // Returns the same value as DurationHours.
            get { return DurationHours; }
        }

        public TimeSpan? WorkingDuration
        {
            get { return Duration; }
        }

        [MemberVisibility(Section.Gantt)]
        public int AbsolutePosition
        {
            // A plain field with no events. TemplatePosition returns the same value.
            get { return _absolutePosition; }
            set { _absolutePosition = value; }
        }

        public ActivityConstraintType Constraint
        {
            get
            {
                // A null stored ConstraintType reads as None. Any stored integer is cast to the
                // enum without a range check.
                if (ConstraintType.HasValue)
                    return (ActivityConstraintType)ConstraintType.Value;

                return ActivityConstraintType.None;
            }
            set
            {
                ConstraintType = (int)value;
            }
        }

        [MemberVisibility(Section.Gantt)]
        public bool FixedIndirect
        {
            // Always false for this type.
            get { return false; }
        }

        public virtual bool BackwardScheduling
        {
            get
            {
                return _backwardScheduling;
            }
            set
            {
                bool oldValue = _backwardScheduling;
                // A real change on an unchanged object marks it Modified first, so that the change
                // is persisted.
                if (_backwardScheduling != value && IsUnchanged)
                    ObjectState = BusinessObjectState.Modified;

                _backwardScheduling = value;

                if (oldValue != value)
                {
                    // Raises only the Changed event. Unlike the generated setters there is no
                    // Changing event, so the change cannot be cancelled.
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(BACKWARDSCHEDULING_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);

                    SchedulingGanttModel ganttModel = GanttModel as SchedulingGanttModel;
                    // Pushes the new direction to the SchedulingGanttModel. The inequality test
                    // prevents writing a value the model already has.
                    if (ganttModel != null && ganttModel.BackwardScheduling != value)
                        ganttModel.BackwardScheduling = value;
                }
            }
        }

        [MemberVisibility(Section.Gantt)]
        public TimeSpan InitTimeDifference
        {
            get
            {
                // Computed lazily as calendar time (EndTime minus StartTime), not working time:
                // 08:00 to 17:00 on the same day gives 9 hours. A span that really is zero is
                // recomputed on every read.
                if (_initTimeDifference.Ticks == 0)
                    _initTimeDifference = EndTime - StartTime;

                return _initTimeDifference;
            }
            set
            {
                _initTimeDifference = value;
            }
        }

        public PlanningObjectRelationView RelationInfo { get; set; }

        [MemberVisibility(Section.Reporting)]
        public int Level
        {
            get { return GetLevel(); }
        }

        public OtherConfiguration Configuration
        {
            get
            {
                // Created on first use. The field is not serialized, so a deserialized planning
                // starts again with a default configuration.
                if (_configuration == null)
                    _configuration = new OtherConfiguration();

                return _configuration;
            }
        }

        [MemberVisibility(Section.Gantt)]
        public int TemplatePosition
        {
            get { return AbsolutePosition; }
        }

        protected virtual bool AutoComputeSummary
        {
            get { return true; }
        }

        public override Description InnerDescription
        {
            get
            {
                // Reading this property has side effects. If no description exists, or the
                // planning is still newly created, a new Description is created, its id is written
                // to DescriptionId and it is added to DataModel. UpdateNotification is attached to
                // whichever description ends up cached.
                if (_innerDescription == null)
                {
                    if (!IsCreated)
                        _innerDescription = DataModel.GetQueryable<Description>().FirstOrDefault(d => d.DescriptionId == DescriptionId);

                    if (_innerDescription == null)
                    {
                        _innerDescription = new Description();
                        DescriptionId = _innerDescription.DescriptionId;
                        DataModel.Add(_innerDescription);
                    }
                    _innerDescription.PropertyValueChanged += UpdateNotification;
                }
                return _innerDescription;
            }
        }

        [MemberVisibility(Section.Web)]
        public string DescriptionHTML
        {
            // Reads and writes go to InnerDescription, so even reading this on a planning without
            // a description creates and registers one.
            get { return InnerDescription.TextHTML; }
            set { InnerDescription.TextHTML = value; }
        }

        [MemberVisibility(Section.Web | Section.Member | Section.Gantt)]
        public string DescriptionRTF
        {
            // Same pass-through as DescriptionHTML. Changes reach UpdateNotification through the
            // description's own change event as "TextRTF".
            get { return InnerDescription.TextRTF; }
            set { InnerDescription.TextRTF = value; }
        }

        [MemberVisibility(Section.Web | Section.Gantt)]
        public string Description
        {
            // Plain-text view of the same description object. Reading it also creates a
            // description when there is none.
            get { return InnerDescription.Text; }
            set { InnerDescription.Text = value; }
        }

        #endregion Additional properties

        #region PublicMethods

        /// <summary>
        /// Initalizes a new instance of the <see cref="Planning"/> class.
        /// </summary>
        public Planning()
        {
            // Each instance gets a fresh id at construction. The deserialization constructor does
            // not run this and relies on the base class to restore the fields.
            _planningId = Guid.NewGuid();
        }

        /// <summary>
        /// Initalizes a new instance of the <see cref="Planning"/> class.
        /// </summary>
        public Planning(BusinessObject parent)
            : this()
        {
            // Runs the default constructor first, so the new id exists before the parent is set.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Planning"/> class.
        /// </summary>
        public Planning(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // A deserialized planning is marked Added and not left in a loaded state.
            ObjectState = BusinessObjectState.Added;
        }

        /// <summary>
        /// Gets a data loader for <see cref="Planning"/>s.
        /// </summary>
        public static BusinessObjectDataLoader<Planning> GetLoader()
        {
            // Each call creates a new GarraToPMModel to get its loader.
            return new GarraToPMModel().GetLoader<Planning>();
        }

        /// <summary>
        /// Gets or sets the PlanningId of this Activity. 
        /// </summary>
        [FieldName("_planningId")]
        [PromptName("PlanningId")]
        [ColumnInfo(true)]
        public virtual Guid PlanningId
        {
            get
            {
                return _planningId;
            }
            // The setter is private, so outside code cannot reassign the id. It follows the
            // pattern shared by every persisted setter below: when attached and the value changes,
            // raise Changing and stop if cancelled, then store, then raise Changed. Detached
            // objects, or equal values, are stored without any event.
            private set
            {
                Guid oldValue = _planningId;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _planningId = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the ProjectId of this Activity. 
        /// </summary>
        [FieldName("_projectId")]
        [PromptName("ProjectId")]
        [ColumnInfo]
        public virtual Guid ProjectId
        {
            get
            {
                return _projectId;
            }
            // The work package handlers copy this value onto packages only when they are inserted
            // or removed, so a later change does not reach packages already in the list. Project
            // re-resolves itself when its ProjectId no longer matches.
            set
            {
                Guid oldValue = _projectId;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _projectId = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the DisplayName of this Activity. 
        /// </summary>
        [FieldName("_displayName")]
        [PromptName("DisplayName")]
        [ColumnInfo(false, false, 255)]
        public virtual string DisplayName
        {
            get
            {
                return _displayName;
            }
            // A value of null is accepted here. The Name setter maps null to an empty string
            // before it delegates to this property.
            set
            {
                string oldValue = _displayName;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _displayName = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the ParentPlanningId of this Activity. 
        /// </summary>
        [FieldName("_parentPlanningId")]
        [PromptName("ParentPlanningId")]
        [ColumnInfo(false, true)]
        public virtual Guid? ParentPlanningId
        {
            get
            {
                return _parentPlanningId;
            }
            // Setting this to null also clears the cached parent planning in
            // Planning_PropertyValueChanged, if that handler runs for this object.
            set
            {
                Guid? oldValue = _parentPlanningId;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PARENTPLANNINGID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _parentPlanningId = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PARENTPLANNINGID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the PositionNumber of this Activity. 
        /// </summary>
        [FieldName("_positionNumber")]
        [PromptName("PositionNumber")]
        [ColumnInfo]
        public virtual Int32 PositionNumber
        {
            get
            {
                return _positionNumber;
            }
            // Init sets the field directly to -1. AutomaticPSPCode and CompareTo both read this
            // value, and -1 sorts before 0.
            set
            {
                Int32 oldValue = _positionNumber;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(POSITIONNUMBER_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _positionNumber = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(POSITIONNUMBER_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the MindMapNodeId of this Activity. 
        /// </summary>
        [FieldName("_mindMapNodeId")]
        [PromptName("MindMapNodeId")]
        [ColumnInfo(false, true)]
        public virtual Guid? MindMapNodeId
        {
            get
            {
                return _mindMapNodeId;
            }
            // Set by ConvertMindMapToPlanning to point back at the mind map node the planning was
            // created from.
            set
            {
                Guid? oldValue = _mindMapNodeId;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPNODEID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _mindMapNodeId = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPNODEID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the PlanningTypeId of this Activity. 
        /// </summary>
        [FieldName("_planningTypeId")]
        [PromptName("PlanningTypeId")]
        [ColumnInfo(false, true)]
        public virtual Guid? PlanningTypeId
        {
            get
            {
                return _planningTypeId;
            }
            set
            {
                Guid? oldValue = _planningTypeId;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGTYPEID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _planningTypeId = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGTYPEID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the Location of this Activity. 
        /// </summary>
        [FieldName("_location")]
        [PromptName("Location")]
        [ColumnInfo(false, true, 255)]
        public virtual string Location
        {
            get
            {
                return _location;
            }
            set
            {
                string oldValue = _location;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(LOCATION_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _location = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(LOCATION_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the PSPCode of this Activity. 
        /// </summary>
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
                string oldValue = _pSPCode;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PSPCODE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _pSPCode = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PSPCODE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the ColorFlag of this Activity. 
        /// </summary>
        [FieldName("_colorFlag")]
        [PromptName("ColorFlag")]
        [ColumnInfo(false, true)]
        public virtual Nullable<Int32> ColorFlag
        {
            get
            {
                return _colorFlag;
            }
            // Init sets 0, which ColorFlagImage maps to no image. Only 1 to 3 select a flag.
            set
            {
                Nullable<Int32> oldValue = _colorFlag;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(COLORFLAG_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _colorFlag = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(COLORFLAG_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the CustomColor of this Activity. 
        /// </summary>
        [FieldName("_customColor")]
        [PromptName("CustomColor")]
        [ColumnInfo(false, true)]
        public virtual Nullable<Int32> CustomColor
        {
            get
            {
                return _customColor;
            }
            // Holds an ARGB integer as produced by Color.ToArgb. ReportColor turns it back into a
            // Color.
            set
            {
                Nullable<Int32> oldValue = _customColor;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CUSTOMCOLOR_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _customColor = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CUSTOMCOLOR_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the Progress of this Activity. 
        /// </summary>
        [FieldName("_progress")]
        [PromptName("Progress")]
        [ColumnInfo(false, true)]
        public virtual Nullable<Int32> Progress
        {
            get
            {
                return _progress;
            }
            // A change raises Changed, and both handlers subscribed in Init react:
            // Planning_PropertyValueChanged stamps or clears DoneDate, and UpdateNotification
            // sends notices. WorkComplete writes through this setter.
            set
            {
                Nullable<Int32> oldValue = _progress;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PROGRESS_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _progress = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PROGRESS_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the CalendarId of this Activity. 
        /// </summary>
        [FieldName("_calendarId")]
        [PromptName("CalendarId")]
        [ColumnInfo]
        public virtual Guid CalendarId
        {
            get
            {
                return _calendarId;
            }
            // Guid.Empty makes Calendar fall back to the model's default work calendar.
            // SetWorkCalendar(null) writes that value.
            set
            {
                Guid oldValue = _calendarId;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CALENDARID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _calendarId = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CALENDARID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the ConstraintType of this Activity. 
        /// </summary>
        [FieldName("_constraintType")]
        [PromptName("ConstraintType")]
        [ColumnInfo(false, true)]
        public virtual Nullable<Int32> ConstraintType
        {
            get
            {
                return _constraintType;
            }
            // Constraint and SetContstraint write through this setter. SetContstraint also copies
            // the value into an existing scheduling wrapper.
            set
            {
                Nullable<Int32> oldValue = _constraintType;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CONSTRAINTTYPE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _constraintType = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CONSTRAINTTYPE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the ConstraintDate of this Activity. 
        /// </summary>
        [FieldName("_constraintDate")]
        [PromptName("ConstraintDate")]
        [ColumnInfo(false, true)]
        public virtual Nullable<DateTime> ConstraintDate
        {
            get
            {
                return _constraintDate;
            }
            set
            {
                Nullable<DateTime> oldValue = _constraintDate;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CONSTRAINTDATE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _constraintDate = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CONSTRAINTDATE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the StartDateTime of this Activity. 
        /// </summary>
        [FieldName("_startDateTime")]
        [PromptName("StartDateTime")]
        [ColumnInfo]
        public virtual DateTime StartDateTime
        {
            get
            {
                return _startDateTime;
            }
            // StartTime writes through this setter. A change reaches UpdateNotification, which
            // moves package reminders, and Planning_PropertyValueChanged, which during loading may
            // record ViolatedConstraintDate.
            set
            {
                DateTime oldValue = _startDateTime;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _startDateTime = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the EndDateTime of this Activity. 
        /// </summary>
        [FieldName("_endDateTime")]
        [PromptName("EndDateTime")]
        [ColumnInfo]
        public virtual DateTime EndDateTime
        {
            get
            {
                return _endDateTime;
            }
            // EndTime and TimeInterval write through this setter. It triggers the same reminder
            // and duration updates as StartDateTime.
            set
            {
                DateTime oldValue = _endDateTime;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _endDateTime = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the IsFixed of this Activity. 
        /// </summary>
        [FieldName("_isFixed")]
        [PromptName("IsFixed")]
        [ColumnInfo(false, true)]
        public virtual Nullable<bool> IsFixed
        {
            get
            {
                return _isFixed;
            }
            set
            {
                Nullable<bool> oldValue = _isFixed;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISFIXED_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _isFixed = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISFIXED_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the IsMilestone of this Activity. 
        /// </summary>
        [FieldName("_isMilestone")]
        [PromptName("IsMilestone")]
        [ColumnInfo]
        public virtual bool IsMilestone
        {
            get
            {
                return _isMilestone;
            }
            // A milestone with DurationTicks 0 keeps Duration at zero, while a non-milestone with
            // 0 ticks falls back to calendar working time.
            set
            {
                bool oldValue = _isMilestone;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISMILESTONE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _isMilestone = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISMILESTONE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the IsGrouping of this Activity. 
        /// </summary>
        [FieldName("_isGrouping")]
        [PromptName("IsGrouping")]
        [ColumnInfo]
        public virtual bool IsGrouping
        {
            get
            {
                return _isGrouping;
            }
            // Drives IsSummary. Groupings report WorkAmount 0, always take their Duration from the
            // calendar and ignore the Duration setter.
            set
            {
                bool oldValue = _isGrouping;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISGROUPING_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _isGrouping = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISGROUPING_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the DoneDate of this Activity. 
        /// </summary>
        [FieldName("_doneDate")]
        [PromptName("DoneDate")]
        [ColumnInfo(false, true)]
        public virtual Nullable<DateTime> DoneDate
        {
            get
            {
                return _doneDate;
            }
            set
            {
                Nullable<DateTime> oldValue = _doneDate;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DONEDATE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _doneDate = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DONEDATE_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the IsCollapsed of this Activity. 
        /// </summary>
        [FieldName("_isCollapsed")]
        [PromptName("IsCollapsed")]
        [ColumnInfo]
        public virtual bool IsCollapsed
        {
            get
            {
                return _isCollapsed;
            }
            // Read-only plannings do not keep this change marked as pending, because
            // Planning_PropertyValueChanged returns early for them.
            set
            {
                bool oldValue = _isCollapsed;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISCOLLAPSED_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _isCollapsed = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISCOLLAPSED_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the IsCritical of this Activity. 
        /// </summary>
        [FieldName("_isCritical")]
        [PromptName("IsCritical")]
        [ColumnInfo]
        public virtual bool IsCritical
        {
            get
            {
                return _isCritical;
            }
            set
            {
                bool oldValue = _isCritical;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISCRITICAL_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _isCritical = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISCRITICAL_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the LockedBySid of this Activity. 
        /// </summary>
        [FieldName("_lockedBySid")]
        [PromptName("LockedBySid")]
        [ColumnInfo(false, true, 255)]
        public override string LockedBySid
        {
            get
            {
                return _lockedBySid;
            }
            // Unlike the other persisted properties, this override raises no Changing or Changed
            // event, so a new lock owner neither marks the object modified nor notifies anyone.
            set
            {
                _lockedBySid = value;
            }
        }
        /// <summary>
        /// Gets or sets the PlanningSnapshotId of this Activity. 
        /// </summary>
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
                Guid? oldValue = _planningSnapshotId;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _planningSnapshotId = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the OriginalPlanningId of this Activity. 
        /// </summary>
        [FieldName("_originalPlanningId")]
        [PromptName("OriginalPlanningId")]
        [ColumnInfo(false, true)]
        public virtual Guid? OriginalPlanningId
        {
            get
            {
                return _originalPlanningId;
            }
            set
            {
                Guid? oldValue = _originalPlanningId;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ORIGINALPLANNINGID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _originalPlanningId = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ORIGINALPLANNINGID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the IsProjectGrouping of this Activity. 
        /// </summary>
        [FieldName("_isProjectGrouping")]
        [PromptName("IsProjectGrouping")]
        [ColumnInfo]
        public virtual bool IsProjectGrouping
        {
            get
            {
                return _isProjectGrouping;
            }
            // Drives IsProjectSummary. Such rows show the project's name, load no work packages
            // and map position changes to the project's cluster ordinal.
            set
            {
                bool oldValue = _isProjectGrouping;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISPROJECTGROUPING_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _isProjectGrouping = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISPROJECTGROUPING_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the IsVIP of this Activity. 
        /// </summary>
        [FieldName("_isVIP")]
        [PromptName("IsVIP")]
        [ColumnInfo]
        public virtual bool IsVIP
        {
            get
            {
                return _isVIP;
            }
            set
            {
                bool oldValue = _isVIP;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISVIP_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _isVIP = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISVIP_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the DurationTicks of this Activity. 
        /// </summary>
        [FieldName("_durationTicks")]
        [PromptName("DurationTicks")]
        [ColumnInfo]
        public virtual Int64 DurationTicks
        {
            get
            {
                return _durationTicks;
            }
            // Used by Duration only when the planning is not a grouping, and for a non-milestone
            // only when the value is non-zero. The Duration setter ignores groupings.
            set
            {
                Int64 oldValue = _durationTicks;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DURATIONTICKS_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _durationTicks = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DURATIONTICKS_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Gets or sets the DescriptionId of this Activity. 
        /// </summary>
        [FieldName("_descriptionId")]
        [PromptName("DescriptionId")]
        [ColumnInfo(false, true)]
        public virtual Guid? DescriptionId
        {
            get
            {
                return _descriptionId;
            }
            // Written by InnerDescription when it creates a description, and by CopyDescription.
            // Both then point at a description registered in DataModel.
            set
            {
                Guid? oldValue = _descriptionId;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanging(args);
                        if (args.Cancel)
                        {
                            return;
                        }
                    }

                _descriptionId = value;

                if (IsAttached)
                    if ((oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);
                        OnPropertyValueChanged(args);
                    }
            }
        }
        /// <summary>
        /// Initalizes a new instance of the <see cref="Planning"/> class for gantt view.
        /// </summary>
        public Planning(SchedulingBaseModel ganttModel) : this(ganttModel, null) { }

        /// <summary>
        /// Initalizes a new instance of the <see cref="Planning"/> class.
        /// </summary>
        public Planning(SchedulingBaseModel ganttModel, BusinessObject parent) : this(parent)
        {
            // This constructor requires a model. It first runs the parent-taking constructor, so
            // the id and parent are in place before SetGanttModel runs.
            if (ganttModel == null)
                throw new ArgumentNullException("null");

            SetGanttModel(ganttModel);
        }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        protected override void Init()
        {
            // Defaults are written to the fields directly, so they raise no change events.
            // Position -1 marks the planning as not yet placed, and CustomColor starts as the ARGB
            // value of Transparent.
            base.Init();

            _positionNumber = -1;
            _progress = 0;
            _colorFlag = 0;
            _pSPCode = string.Empty;
            _constraintType = 0;
            _customColor = Color.Transparent.ToArgb();
            
            IsCollapsed = false;

            // Two handlers are hooked to the planning's own Changed event. RemoveEvents detaches
            // only the first, so notifications keep running after it is called.
            PropertyValueChanged += Planning_PropertyValueChanged;
            PropertyValueChanged += UpdateNotification;
        }


        /// <summary>
        /// Remove acting events on Activity edit
        /// </summary>
        public void RemoveEvents()
        {
            // Only the scheduling and state handler is removed. UpdateNotification stays
            // subscribed to both this planning and its description.
            PropertyValueChanged -= Planning_PropertyValueChanged;
        }

        /// <summary>
        /// Gets the member icon.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <returns></returns>
        public override Image GetMemberIcon(Size size)
        {
            // Scales the shared Gantt chart icon to the requested size; the final argument is
            // passed through to ImageUtils.ResizeImage.
            return ImageUtils.ResizeImage(BusinessObjectIcons.Gantt_Chart, size, true);
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Returns DisplayName unchanged, so the result is null when no name has been set.
            return DisplayName;
        }

        private IGanttModel GetGanttModel() { return _ganttModel; }

        /// <summary>
        /// Sets the gantt model of this planning.
        /// </summary>
        /// <param name="model"></param>
        public void SetGanttModel(IGanttModel model)
        {
            // A null model is rejected. When the existing scheduling wrapper belongs to another
            // model it is dropped, so the next SchedulingPlanning read builds one bound to the new
            // model.
            if (model == null)
                throw new ArgumentNullException("model");

            _ganttModel = model;

            if (_schedulingPlanning != null && _schedulingPlanning.GanttModel != model)
                _schedulingPlanning = null;
        }

        /// <summary>
        /// To Reset the SchedulingPlanning si that it will be new created after loading relations e.g.
        /// </summary>
        public void ResetSchedulingPlanning()
        {
            // Only clears the field. The wrapper is rebuilt on the next SchedulingPlanning read or
            // implicit conversion, for example after dependency relations have been loaded.
            _schedulingPlanning = null;
        }

        /// <summary>
        /// Sets the scheduling direction.
        /// </summary>
        /// <param name="backward"></param>
        public void SetSchedulingMode(bool backward)
        {
            // Writes the field directly. Unlike the BackwardScheduling setter it raises no event,
            // does not mark the object modified and does not update the Gantt model.
            _backwardScheduling = backward;
        }

        /// <summary>
        /// Sets the parent planning.
        /// </summary>
        /// <param name="planning"></param>
        public void SetParent(Planning planning)
        {
            // Fills the Parent cache. The Parent getter keeps it only while it matches
            // ParentPlanningId; otherwise it clears or replaces it.
            _parentPlanning = planning;
        }

        /// <summary>
        /// Gets the direct predecessors.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Planning> GetPredecessors()
        {
            // Direct predecessors are the FromActivity ends of the incoming relations returned by
            // FromConstraints. A relation whose FromActivity is not a Planning is skipped.
            var list = new List<Planning>();

            foreach (PlanningConstraintRelation dependency in FromConstraints)
            {
                var predecessor = dependency.FromActivity as Planning;
                if (predecessor != null)
                    list.Add(predecessor);
            }

            return list;
        }

        /// <summary>
        /// Gets all predecessors.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Planning> GetAllPredecessors()
        {
            return GetAllPredecessors(this);
        }

        /// <summary>
        /// Gets all predecessors of the given planning.
        /// </summary>
        /// <param name="planning"></param>
        /// <returns></returns>
        public IEnumerable<Planning> GetAllPredecessors(Planning planning)
        {
            // Depth-first walk over predecessors, keyed by PlanningId so that each planning
            // appears once. The dictionary is local to each call, so a planning reachable by two
            // paths is walked once per path. For C←B←A, the result for C is {B, A}.
            var items = new Dictionary<Guid, Planning>();

            foreach (var pp in planning.GetPredecessors())
            {
                if (!items.ContainsKey(pp.PlanningId))
                    items.Add(pp.PlanningId, pp);

                foreach (var ppp in GetAllPredecessors(pp))
                {
                    if (!items.ContainsKey(ppp.PlanningId))
                        items.Add(ppp.PlanningId, ppp);
                }
            }

            // Returns a projection over the dictionary's values. It is built only when enumerated,
            // but the dictionary is already complete by then.
            return (from item in items.Values select item);
        }

        /// <summary>
        /// Gets the direct successors.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Planning> GetSuccessors()
        {
            // Direct successors are the ToActivity ends of the outgoing relations from
            // ToConstraints. A relation whose ToActivity is not a Planning is skipped.
            var list = new List<Planning>();

            foreach (PlanningConstraintRelation dependency in ToConstraints)
            {
                var successor = dependency.ToActivity as Planning;
                if (successor != null)
                    list.Add(successor);
            }

            return list;
        }

        /// <summary>
        /// Gets all successors.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Planning> GetAllSuccessors()
        {
            // Starts the walk with a fresh dictionary. The overload below fills that same
            // dictionary through every level of recursion.
            return GetAllSuccessors(this, new Dictionary<Guid, Planning>());
        }

        /// <summary>
        /// Gets all successors of the given planning.
        /// </summary>
        /// <param name="planning"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public IEnumerable<Planning> GetAllSuccessors(Planning planning, Dictionary<Guid, Planning> items)
        {
            // Each direct successor is added once by PlanningId and then walked recursively into
            // the shared dictionary. For A→B→C, calling this on A gives B and C.
            foreach (var pp in planning.GetSuccessors())
            {
                if (!items.ContainsKey(pp.PlanningId))
                    items.Add(pp.PlanningId, pp);

                foreach (var ppp in GetAllSuccessors(pp, items))
                {
                    if (!items.ContainsKey(pp.PlanningId))
                        items.Add(pp.PlanningId, pp);
                }
            }
            return (from item in items.Values select item);
        }

        /// <summary>
        /// We need this information to check if the element should be added or modified in the server 
        /// It prevents the error that a planning item will be modified before it was created or will be
        /// created several times.
        /// </summary>
        public bool GetModifyCreatedItem()
        {
            return _modifyCreatedItem;
        }

        /// <summary>
        /// We need this information to check if the element should be added or modified in the server 
        /// It prevents the error that a planning item will be modified before it was created or will be
        /// created several times.
        /// </summary>
        /// <param name="value"></param>
        public void SetModifyCreatedItem(bool value)
        {
            _modifyCreatedItem = value;
        }

        /// <summary>
        /// Sets whether this planning is in the model.
        /// </summary>
        /// <param name="value"></param>
        public void SetIsInModel(bool value)
        {
            // The only writer of IsInModel, which serialization can see but which is not persisted
            // as a column.
            _isInModel = value;
        }

        private int GetLevel()
        {
            return GetLevel(0);
        }

        /// <summary>
        /// Counts parent steps: a top-level planning is 0, its child 1 and a grandchild 2. Each
        /// step resolves Parent again, which can load the parent when it is not cached.
        /// </summary>
        private int GetLevel(int baseLevel)
        {
            if (Parent is Planning)
            {
                baseLevel++;
                return (Parent as Planning).GetLevel(baseLevel);
            }
            else
                return baseLevel;
        }


        #endregion

        #region public properties for ganttview

        /// <summary>
        /// Gets or sets a value indicating whether [adjusting].
        /// </summary>
        /// <value><c>true</c> if [adjusting]; otherwise, <c>false</c>.</value>
        [MemberVisibility(Section.Serialization)]
        public bool Adjusting { get; set; }

        /// <summary>
        /// Gets the child activitys.
        /// </summary>
        /// <value>The child activitys.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IActivityCollection ChildActivities
        {
            get
            {
                // Reading this creates the scheduling wrapper if it does not exist yet.
                return SchedulingPlanning.ChildActivities;
            }
        }

        /// <summary>
        /// Gets the duration.
        /// </summary>
        /// <value>The duration.</value>
        [MemberVisibility(Section.Gantt)]
        [System.ComponentModel.RefreshProperties(RefreshProperties.All)]
        public TimeSpan Duration
        {
            get
            {
                TimeSpan ret = TimeSpan.Zero;

                // Operator precedence reads this as (no stored ticks and not a milestone) or
                // grouping. Groupings always use the calendar's working time between start and
                // end, as do non-milestones with zero ticks. Everything else uses the stored
                // ticks, so a milestone with zero ticks gives zero.
                if (DurationTicks == 0 && IsMilestone == false || IsGrouping == true)
                {
                    // get correct duration
                    ret = new TimeSpan(Calendar.WorkBetween(StartTime, EndTime).Ticks);
                }
                else
                {
                    ret = new TimeSpan(DurationTicks);
                }

                // Negative results, such as an end before the start, are clamped to zero.
                if (ret.Ticks <= 0)
                    ret = TimeSpan.Zero;

                return ret;
            }
            set
            {
                // Writes for groupings are ignored, because their duration always comes from the
                // calendar.
                if (!IsGrouping)
                {
                    DurationTicks = value.Ticks;
                }
            }
        }

        /// <summary>
        /// Gets or sets the end time.
        /// </summary>
        /// <value>The end time.</value>
        [MemberVisibility(Section.Gantt)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.RefreshProperties(RefreshProperties.All)]
        public DateTime EndTime
        {
            get
            {
                // Alias for EndDateTime, so change events carry the EndDateTime property name.
                return EndDateTime;
            }
            set
            {
                EndDateTime = value;
            }
        }

        private void Dependencies_Removed(object sender, ObserverListRemoveEventArgs<PlanningConstraintRelation> e)
        {
            // A removed incoming relation is taken out of the root's collection by id and deleted
            // from DataModel. Removed work packages, by contrast, are registered again and not
            // deleted.
            if (RootBusinessObject != null && RootBusinessObject.PlanningDependencies.Contains(e.Item.PlanningConstraintRelationId))
                RootBusinessObject.PlanningDependencies.Remove(e.Item.PlanningConstraintRelationId);

            DataModel.Delete(e.Item);
        }

        private void Dependencies_Inserted(object sender, ObserverListInsertEventArgs<PlanningConstraintRelation> e)
        {
            // An inserted relation joins the root's collection if it is missing and is registered
            // with DataModel. It then takes this planning's parent and Gantt model, so that it can
            // be scheduled with them.
            if (RootBusinessObject != null && !RootBusinessObject.PlanningDependencies.Contains(e.Item.PlanningConstraintRelationId))
                RootBusinessObject.PlanningDependencies.Add(e.Item);

            DataModel.Add(e.Item);
            if (base.Parent != null)
                e.Item.SetParentBusinessObject(base.Parent);

            if (GanttModel != null)
                e.Item.SetGanttModel(GanttModel);
        }

        /// <summary>
        /// Gets the from dependencys.
        /// </summary>
        /// <value>The from dependencys.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [MemberVisibility(Section.Member)]
        public ICollection FromConstraints
        {
            get
            {
                // Returns the incoming relations, the same cached list as FromDependencies.
                return FromDependencies;
            }
        }

        public BusinessObjectList<PlanningConstraintRelation> FromDependencies
        {
            get
            {
                if (_fromDependencies == null)
                {
                    // Incoming relations are those whose ToPlanningId is this planning. They come
                    // from the root's collection when a root exists and otherwise from a DataModel
                    // query, and are cached until OnRefreshed or InitLists replaces them.
                    _fromDependencies = RootBusinessObject != null
                                            ? RootBusinessObject.PlanningDependencies.FindAll(planningDependencies => planningDependencies.ToPlanningId == PlanningId)
                                            : DataModel.GetLoader<PrineNex.GarraTo.Data.BusinessObjects.PlanningConstraintRelation>().Where(
                                                planningDependencies => planningDependencies.ToPlanningId == PlanningId);
                    _fromDependencies.Inserted += Dependencies_Inserted;
                    _fromDependencies.Removed += Dependencies_Removed;
                }

                return _fromDependencies;
            }
        }

        /// <summary>
        /// Gets the gantt model.
        /// </summary>
        /// <value>The gantt model.</value>
        public IGanttModel GanttModel
        {
            get
            {
                // Null until SetGanttModel is called, whether directly, through the Gantt
                // constructors or through CopyHook.
                return _ganttModel;
            }
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ID
        {
            // The id as a string for the Gantt control.
            get { return PlanningId.ToString(); }
            // this is nessesary for dragdrop of tasks in gnatt chart
            set { if (Guid.Empty == PlanningId) _planningId = new Guid(); }
        }

        /// <summary>
        /// Gets or sets the info.
        /// </summary>
        /// <value>The info.</value>
        [MemberVisibility(Section.Gantt)]
        [DefaultValue("")]
        public string Info { get; set; }

        /// <summary>
        /// Gets or sets the phantom id.
        /// </summary>
        /// <value>The phantom id.</value>
        public string PhantomId { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is in model.
        /// </summary>
        /// <value><c>true</c> if this instance is in model; otherwise, <c>false</c>.</value>
        [GanttProperty(false)]
        [MemberVisibility(Section.Serialization)]
        public bool IsInModel
        {
            get
            {
                // Only SetIsInModel changes this value.
                return _isInModel;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is summary.
        /// </summary>
        /// <value><c>true</c> if this instance is summary; otherwise, <c>false</c>.</value>
        [MemberVisibility(Section.Gantt)]
        public bool IsSummary
        {
            get
            {
                // Alias for IsGrouping.
                return IsGrouping;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is project summary.
        /// </summary>
        /// <value><c>true</c> if this instance is project summary; otherwise, <c>false</c>.</value>
        [MemberVisibility(Section.Gantt)]
        public bool IsProjectSummary
        {
            get
            {
                // Alias for IsProjectGrouping.
                return IsProjectGrouping;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Planning"/> is milestone.
        /// </summary>
        /// <value><c>true</c> if milestone; otherwise, <c>false</c>.</value>
        [MemberVisibility(Section.Gantt)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(false)]
        public bool Milestone
        {
            // Alias for IsMilestone, going through its setter and events.
            get { return IsMilestone; }
            set { IsMilestone = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MemberVisibility(Section.Reporting)]
        public string Name
        {
            get 
            {
                // Project summary rows show the project's name. If reading the project is not
                // permitted, they show the localized RESOURCE_ALLOCATED text instead. All other
                // plannings show DisplayName.
                if (IsProjectSummary && Project != null)
                {
                    if (!Project.Permission.ProjectReadAllowed)
                        return ResourceManager.GetString("RESOURCE_ALLOCATED");
                    return Project.Name;
                }
                return DisplayName;
            }
            set
            {
                // Null is stored as an empty string. On a project summary row the stored
                // DisplayName is not what the getter returns.
                if (value == null)
                    value = String.Empty;
                DisplayName = value;
            }
        }

        /// <summary>
        /// Gets the parent as gantt model business object.
        /// </summary>
        private IGanttModelBusinessObject RootBusinessObject
        {
            // Null whenever the parent does not implement IGanttModelBusinessObject. Many members
            // then switch from the root's loaded collections to DataModel queries, and ReadOnly
            // becomes true.
            get { return base.Parent as IGanttModelBusinessObject; }
        }

        /// <summary>
        /// Gets the parent activity.
        /// </summary>
        public new IActivity Parent
        {
            get
            {
                // Guid.Empty is treated like null: no parent, and the cache is cleared.
                if (ParentPlanningId == Guid.Empty || ParentPlanningId == null)
                {
                    _parentPlanning = null;
                }
                else
                {
                    // The parent is looked up again only when the cache is empty or points at
                    // another id. It is found in the root's plannings, then in a
                    // SchedulingBaseModel, and finally loaded from storage.
                    if (_parentPlanning == null || !_parentPlanning.PlanningId.Equals(ParentPlanningId))
                    {
                        if (RootBusinessObject != null)
                            _parentPlanning = RootBusinessObject.Plannings[(Guid)ParentPlanningId];
                        else
                        {
                            SchedulingBaseModel isbModel = GanttModel as SchedulingBaseModel;
                            if (isbModel != null)
                                _parentPlanning = isbModel.FindPlanning((Guid)ParentPlanningId);
                            else// falls Planning aus der Datenbank und somit GanttModel == null - ist ein SchedulingGanttModel, welches kein IGanttModelBusinessObject ist
                                _parentPlanning = GetLoader().LoadSingle((Guid)ParentPlanningId);
                        }
                    }
                }
                return _parentPlanning;
            }
        }

        /// <summary>
        /// Is the <see cref="Planning"/> overdue.
        /// </summary>
        public bool Overdue
        {
            get
            {
                // A null Progress counts as unfinished. The end date is compared with local
                // DateTime.Now.
                return Progress != 100 && EndDateTime < DateTime.Now;
            }
        }

        /// <summary>
        /// Gets the assigned work amount.
        /// </summary>
        /// <value>The assigned work amount.</value>
        [MemberVisibility(Section.Gantt)]
        public double AssignedWorkAmount
        {
            get
            {
                // Returns TimeTrackingDuration, the hours booked on actions for this planning.
                return TimeTrackingDuration;
            }
        }

        /// <summary>
        /// Convenience property only for reporting
        /// </summary>
        [Obsolete("Convenience property only for reporting")]
        [MemberVisibility(Section.Gantt)]
        public string GroupName
        {
            get
            {
                // Always empty.
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        [MemberVisibility(Section.Gantt)]
        [System.ComponentModel.RefreshProperties(RefreshProperties.All)]
        public DateTime StartTime
        {
            get
            {
                // Alias for StartDateTime, so change events carry the StartDateTime property name.
                return StartDateTime;
            }
            set
            {
                StartDateTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the reservation unit.
        /// </summary>
        /// <value>The reservation unit.</value>
        public float ReservationUnit { get; set; }

        /// <summary>
        /// Gets or sets the workcalendar.
        /// </summary>
        /// <value>The workcalendar.</value>
        public PrineNex.GarraTo.Data.Gantt.WorkCalendar Calendar
        {
            get
            {
                // Without a SchedulingBaseModel, a new WorkCalendar is built on every read from
                // the calendar cache. If CalendarId is not cached, it falls back to the default
                // calendar id.
                SchedulingBaseModel isbModel = GanttModel as SchedulingBaseModel;
                if (isbModel == null)
                    return new PrineNex.GarraTo.Data.Gantt.WorkCalendar(PrineNex.GarraTo.Data.BusinessObjects.Caching.BusinessObjectCache.Calendars[CalendarId] ??
                        PrineNex.GarraTo.Data.BusinessObjects.Caching.BusinessObjectCache.Calendars[PrineNex.GarraTo.Data.BusinessObjects.Calendar.DefaultCalendarId]);

                // With a scheduling model, an empty or unknown CalendarId resolves to the model's
                // default work calendar.
                if (CalendarId == Guid.Empty)
                    return isbModel.DefaultWorkCalendar;

                PrineNex.GarraTo.Data.Gantt.WorkCalendar cal = isbModel.FindCalendar(CalendarId);
                if (cal == null)
                    return isbModel.DefaultWorkCalendar;

                return cal;
            }
            set
            {
                // Null is ignored here. Use SetWorkCalendar(null) to reset CalendarId to
                // Guid.Empty.
                if (value != null)
                    CalendarId = value.CalendarId;
            }
        }

        /// <summary>
        /// Gets the name of the WorkCalendar.
        /// </summary>
        [MemberVisibility(Section.Gantt)]
        public string CalendarName
        {
            get
            {
                // Reads Calendar, which may build a new WorkCalendar each time when no scheduling
                // model is attached.
                return Calendar.CalendarName;
            }
        }

        /// <summary>
        /// Gets or sets the time interval.
        /// </summary>
        /// <value>The time interval.</value>
        [GanttProperty(false)]
        [MemberVisibility(Section.Reporting)]
        [System.ComponentModel.RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeInterval TimeInterval
        {
            get
            {
                // A new interval value is built on every read.
                return new DateTimeInterval(StartDateTime, EndDateTime);
            }
            set
            {
                // Start is written before End, and each write raises its own events. A handler
                // fired by the first write therefore sees the new start with the old end.
                this.StartDateTime = value.Start;
                this.EndDateTime = value.End;
            }
        }

        /// <summary>
        /// Returns the completed working time. Blank work between start and now will not be counted
        /// </summary>
        [MemberVisibility(Section.Gantt)]
        public double CompletedWorkingHours
        {
            get
            {
                // The current time is clamped into the range from start to end. Before the start
                // the result is 0, after the end it is the full working time, and in between it is
                // the calendar's working hours from start to now.
                DateTime now = DateTime.Now;

                if (now > EndDateTime)
                    now = EndDateTime;
                if (now < StartDateTime)
                    now = StartDateTime;

                return Calendar.WorkBetween(StartDateTime, now).TotalHours;
            }
        }

        /// <summary>
        /// Gets the links to other activities.
        /// </summary>
        [MemberVisibility(Section.Member)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ICollection ToConstraints
        {
            get
            {
                // Outgoing relations, where FromPlanningId is this planning. They are queried anew
                // on every read and, unlike FromDependencies, have no Inserted/Removed handlers,
                // so changes to the returned list are not registered anywhere.
                return GetToDependencies();
            }
        }
        /// <summary>
        /// Gets or sets the work complete.
        /// </summary>
        /// <returns></returns>
        [MemberVisibility(Section.Gantt)]
        [DefaultValue(0f)]
        [TypeConverter(typeof(FloatPercentConverter))]
        public float WorkComplete
        {
            // Progress 45 reads as 0.45, and null reads as 0. Writing 0.456 gives
            // Convert.ToInt32(45.6), which is 46, because the value is rounded to the nearest
            // integer.
            get { return (Progress ?? 0) / 100f; }
            set { Progress = Convert.ToInt32((value * 100)); }
        }
        #endregion

        #region internal methods

        internal virtual void OnPlanningRefresh(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            // Forwards to the scheduling wrapper only if one already exists. It does not create a
            // wrapper.
            if (_schedulingPlanning != null)
                _schedulingPlanning.OnRefresh(e);
        }

        /// <summary>
        /// Resets the cache of the scheduling planning.
        /// </summary>
        public void ResetCache()
        {
            // Resets the wrapper's cache only if the wrapper exists. The work package and
            // publication handlers call this after each change.
            if (_schedulingPlanning != null)
                _schedulingPlanning.ResetCache();
        }
        #endregion internal methods

        #region private methods

        private void Planning_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            // Returns early for read-only, hidden or model-less plannings, and for plannings in a
            // resource model. Because ReadOnly is true without a root object, plannings whose
            // parent is not a Gantt model business object never get past this check.
            if (ReadOnly || Hidden || GanttModel == null || GanttModel is SchedulingResourceModel)
                return;

            SchedulingBaseModel isbModel = GanttModel as SchedulingBaseModel;
            // While the scheduling model is loading, only one case is handled: a start date change
            // on a planning with an incoming dependency from another project records the previous
            // start as ViolatedConstraintDate. Everything else, including the project and cache
            // updates below, is skipped.
            if (isbModel != null && isbModel.IsLoading == true)
            {
                if (e.PropertyName == STARTDATETIME_PROPERTYNAME
                    && FromDependencies.Any(c => c.FromPlanning != null && c.FromPlanning.ProjectId != ProjectId))
                {
                    ViolatedConstraintDate = (DateTime)e.OldValue;
                }
                return;
            }

            // Forwards the change to an existing scheduling wrapper before the type-specific
            // handling below.
            if (_schedulingPlanning != null)
                _schedulingPlanning.SchedulingBusinessObject_PropertyValueChanged(sender, e);

            if (IsProjectSummary)
            {
                if (e.PropertyName == Planning.POSITIONNUMBER_PROPERTYNAME)
                {
                    // On a project summary row, a position change is copied to the project's
                    // cluster relation as its ordinal position.
                    if (Project != null && Project.Cluster != null)
                    {
                        ProjectClusterRelation pcr = Project.Cluster[ProjectId];
                        if (pcr != null)
                            pcr.OrdinalPosition = (int)e.NewValue;
                    }
                }
            }
            else if (PARENTPLANNINGID_PROPERTYNAME == e.PropertyName)
            {
                // Clearing the parent id clears the cached parent. A non-null value is resolved
                // later by the Parent getter.
                if (e.NewValue == null) _parentPlanning = null;
            }
            else
                if (ISCOLLAPSED_PROPERTYNAME.Equals(e.PropertyName) || ISCRITICAL_PROPERTYNAME.Equals(e.PropertyName))
                {
                    if (ReadOnly)
                        ObjectState = BusinessObjectState.Unchanged;
                }
                else
                    if (PROGRESS_PROPERTYNAME == e.PropertyName || STARTDATETIME_PROPERTYNAME == e.PropertyName || ENDDATETIME_PROPERTYNAME == e.PropertyName)
                    {
                        if (PROGRESS_PROPERTYNAME == e.PropertyName)
                        {
                            // DoneDate follows Progress. It is stamped once, on the first reach of
                            // 100, and cleared as soon as Progress drops below 100. A null
                            // Progress counts as below 100.
                            if ((e.NewValue as int?) == 100 && DoneDate == null)
                            {
                                DoneDate = DateTime.Now;
                            }
                            else if ((e.NewValue as int?) != 100 && DoneDate != null)
                            {
                                DoneDate = null;
                            }
                        }
                    }
            // Every change that passes the checks above tells the project that a planning was
            // modified and resets the scheduling cache.
            if (Project != null)
                Project.OnPlanningModified();
            ResetCache();
        }

        /// <summary>
        /// After the base copy, takes over the source's Gantt model. It then copies work packages,
        /// document links and the description, in that order.
        /// </summary>
        public override void CopyHook<T>(T sourceObject)
        {
            base.CopyHook<T>(sourceObject);

            var sourceNode = sourceObject as Planning;
            if (sourceNode == null) return;

            if (sourceNode.GanttModel != null)
                SetGanttModel(sourceNode.GanttModel as SchedulingBaseModel);

            CopyReservations(sourceNode);
            CopyDocumentLinks(sourceNode);
            CopyDescription(sourceNode);
        }

        private void CopyDescription(Planning sourceNode)
        {
            // The copied description is assigned to the field directly, so InnerDescription does
            // not create a second one. It is hooked to UpdateNotification, registered in DataModel
            // and referenced through DescriptionId.
            _innerDescription = ((Description)sourceNode.InnerDescription).Copy<Description>();
            _innerDescription.PropertyValueChanged += UpdateNotification;
            DataModel.Add(_innerDescription);
            DescriptionId = _innerDescription.DescriptionId;
        }

        private void CopyDocumentLinks(Planning orginalPlanning)
        {
            // Without permission to modify documents, no links are copied.
            if (!Project.Permission.DocumentModifyAllowed)
                return;

            // Iterates over a snapshot of the source's documents. Only documents of this
            // planning's project are linked, and each existing document gets an extra link; no
            // file is duplicated.
            foreach (Document orginalDocument in orginalPlanning.Documents.ToList())
            {
                if (orginalDocument.Project == Project)
                {
                    orginalDocument.AddBusinessObjectLink(this, null);
                }
            }
        }

        private void CopyReservations(Planning orginalPlanning)
        {
            // Without permission to modify work packages, nothing is copied.
            if (!Project.Permission.WorkPackageModifyAllowed)
                return;

            var containedResources = new List<Contact>();
            // Each source package is copied into a new reservation with this planning's parent.
            // Adding it to WorkPackages runs _workPackages_Inserted, which sets the project and
            // position and registers the copy in DataModel.
            foreach (PlanningReservation orginalRes in orginalPlanning.WorkPackages)
            {
                PlanningReservation newReservation = orginalRes.Copy(new PlanningReservation(base.Parent));
                newReservation.Activity = this;
                WorkPackages.Add(newReservation);
            }
        }

        /// <summary>
        /// Converts <see cref="MindMapNode"/> to <see cref="Planning"/>.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="duration"></param>
        public void ConvertMindMapToPlanning(MindMapNode node, TimeSpan duration)
        {
            var modDate = DateTime.Now;
            // The object is marked Added before the fields are filled, so the converted node is
            // treated as a new planning.
            ObjectState = BusinessObjectState.Added;

            // Null or empty texts from the node become empty strings. A null ColorFlag becomes 0,
            // which shows no flag.
            Name = (node.Description != null) ? node.Description : String.Empty;
            Description = (!String.IsNullOrEmpty(node.LongDescription)) ? node.LongDescription : String.Empty;
            DescriptionRTF = (!String.IsNullOrEmpty(node.LongDescriptionRTF)) ? node.LongDescriptionRTF : String.Empty;
            IsFixed = false;
            Location = String.Empty;
            PSPCode = String.Empty;
            ColorFlag = (node.ColorFlag != null) ? node.ColorFlag : 0;
            Progress = node.Progress;
            // A null or WhiteSmoke node color becomes Transparent, the same default Init uses. Any
            // other node color is taken over as is.
            CustomColor = (node.NodeColor == null) || (node.NodeColor == Color.WhiteSmoke.ToArgb())
                              ? Color.Transparent.ToArgb()
                              : node.NodeColor;

            // The given duration is stored as ticks. Since a new planning is not a grouping,
            // Duration then returns this value whenever it is non-zero.
            DurationTicks = duration.Ticks;
            Constraint = ActivityConstraintType.None;
            MindMapNodeId = node.MindMapNodeId;

            CopyNodeLinksToPlanning(node);
        }

        private void CopyNodeLinksToPlanning(MindMapNode node)
        {
            // Adds a link from each document of the node to this planning, iterating over a
            // snapshot of the node's documents.
            foreach (Document orginalDocument in node.Documents.ToList())
            {
                orginalDocument.AddBusinessObjectLink(this, null);
            }
        }
        #endregion private methods
        public object Clone()
        {
            // After the base clone, every public event whose backing field is found by name on the
            // runtime type has all its subscribers removed from the clone. The clone therefore
            // starts without the original's handlers for those events. GetField with these flags
            // returns only fields declared on that type itself.
            Planning cloneActivity = base.Clone<Planning>();
            foreach (System.Reflection.EventInfo info in this.GetType().GetEvents())
            {
                System.Reflection.FieldInfo fieldInfo = this.GetType().GetField(info.Name, System.Reflection.BindingFlags.Instance | BindingFlags.NonPublic);
                if (fieldInfo != null)
                {
                    System.Delegate eventHandler = fieldInfo.GetValue(cloneActivity) as Delegate;
                    if (eventHandler != null)
                    {
                        foreach (Delegate subscribe in eventHandler.GetInvocationList())
                            info.GetRemoveMethod().Invoke(cloneActivity, new object[] { subscribe });
                    }
                }
            }
            return cloneActivity;
        }

        private string _projectName;
        [MemberVisibility(Section.Reporting)]
        public string ProjectName
        {
            get
            {
                // Resolved once from the parent business object and then cached for the life of
                // the instance.
                if (_projectName == null)
                    _projectName = GetParentBusinessObjectName();

                return _projectName;
            }
        }

        private string _projectNumber;

        [MemberVisibility(Section.Reporting)]
        public string ProjectNumber
        {
            get
            {
                // Cached in the same way as ProjectName: resolved on the first read and never
                // refreshed.
                if (_projectNumber == null)
                    _projectNumber = GetParentBusinessObjectNumber();

                return _projectNumber;
            }
        }

        private Project _project;

        [FieldName("_parent")]
        public Project Project
        {
            get
            {
                // Searched again when nothing is cached or when the cached project's id no longer
                // matches ProjectId.
                if (_project == null || _project.ProjectId != ProjectId)
                    _project = FindParentProject();

                return _project;
            }
        }

        /// <summary>
        /// Gets the project view the beginning to get the project view/owner.
        /// </summary>

        [MemberVisibility(Section.Scripting)]
        public ProjectView ProjectView
        {
            get
            {
                // Null when the parent business object is not a ProjectView.
                return base.Parent as ProjectView;
            }
        }

        public void SetWorkCalendar(PrineNex.GarraTo.Data.Gantt.WorkCalendar calendar)
        {
            // A non-null calendar is added to the SchedulingGanttModel if the model does not know
            // it yet, so that Calendar can find it by id. Null resets CalendarId to Guid.Empty,
            // which selects the default calendar.
            if (calendar != null)
            {
                PrineNex.GarraTo.Data.Gantt.SchedulingGanttModel gm = GanttModel as PrineNex.GarraTo.Data.Gantt.SchedulingGanttModel;
                if (gm != null)
                {
                    if (gm.FindCalendar(calendar.CalendarId) == null)
                        gm.Calendars.Add(calendar);
                }
                CalendarId = calendar.CalendarId;
            }
            else
                CalendarId = Guid.Empty;
        }

        #region PlanningPublications
        private BusinessObjectList<PlanningPublication> _publications;

        public const string CLUSTERCOLOR_PROPERTYNAME = "ClusterColor";
        public const string COLORFLAGIMAGE_PROPERTYNAME = "ColorFlagImage";

        public const string PUBLICATIONS_PROPERTYNAME = "Publications";

        private void Publications_Inserted(object sender, ObserverListInsertEventArgs<PlanningPublication> e)
        {
            // A new publication is registered in DataModel, the scheduling wrapper is told about
            // it under the Publications name, and the item is prepared and queued in the project's
            // notifications.
            DataModel.Add(e.Item);
            OnPlanningRefresh(this, new BusinessObjectPropertyValueChangedEventArgs(PUBLICATIONS_PROPERTYNAME, null, e.Item));
            e.Item.OnPrepareNotify();
            Project.Notifications.Add(e.Item);
        }

        private void Publications_Removed(object sender, ObserverListRemoveEventArgs<PlanningPublication> e)
        {
            // A removed publication is deleted from DataModel, the scheduling wrapper is told
            // about the change, and the publication is taken out of the project's notifications.
            DataModel.Delete(e.Item);
            OnPlanningRefresh(this, new BusinessObjectPropertyValueChangedEventArgs(PUBLICATIONS_PROPERTYNAME, null, e.Item));
            Project.Notifications.Remove(e.Item);
        }
        /// <summary>
        /// Publication this planning belongs to
        /// </summary>
        private PlanningPublication _publication;
        #endregion PlanningPublications

        #region LockCode
        protected override void LockObject()
        {
            // The Manager application never locks plannings. Nor does a planning that has a
            // project and a Gantt model but lacks permission to modify plannings.
            if (AppConfig.Application == AppKeys.Manager)
                return;
            if (this.Project != null && GanttModel != null && !this.Project.Permission.PlanningModifyAllowed)
            {
                return;
            }
            if (!_isUpdateLock)
            {
                // The lock set is this planning plus its predecessors, successors and ancestors,
                // together with their dependencies. Plannings that are newly created or already
                // locked by anyone are left out below.
                BusinessObjectList<Planning> lockPlannings = GetLockDependencies();
                lockPlannings.Add(this);

                List<ExpressionCollection<Planning>> conditions = new List<ExpressionCollection<Planning>>();
                int i = 0;
                var exprCol = new ExpressionCollection<Planning>() { Operation = ExpressionOperation.Or };
                foreach (Planning planning in lockPlannings.Where(p => !p.IsCreated && !p.IsOwnLocked && !p.IsForeignLocked))
                {
                    exprCol.Add(p => p.PlanningId == planning.PlanningId);
                    // The update-lock flag is raised on each candidate before the deferred call,
                    // so that LockObject on those plannings skips repeated lock work until this
                    // lock completes.
                    planning._isUpdateLock = true;
                    i++;
                    // A batch is closed once its counter exceeds 2000, so batches hold 2001
                    // conditions. For example, 4500 candidates give batches of 2001, 2001 and 498.
                    if (i > 2000)
                    { 
                        conditions.Add(exprCol);
                        exprCol = new ExpressionCollection<Planning>() { Operation = ExpressionOperation.Or };
                        i = 0;
                    }
                }
                if (exprCol.Count > 0)
                    conditions.Add(exprCol);
                // Nothing is queued when no candidate remained after filtering.
                if (conditions.Count > 0 && conditions[0].Count > 0)
                {
                    // Locking runs later on the app domain's dispatcher, using its own
                    // GarraToPMModel built from this model's DataConfiguration. The caller
                    // therefore returns before any lock is held.
                    IQAppDomain.BeginInvoke(() =>
                    {
                        using (PrineNex.GarraTo.Data.BusinessObjects.GarraToPMModel dataModel = new PrineNex.GarraTo.Data.BusinessObjects.GarraToPMModel(DataModel.DataConfiguration))
                        {
                            foreach (var exprCollection in conditions)
                            {
                                foreach (Planning p in dataModel.GetLoader<Planning>().Where(exprCollection))
                                {
                                    // Each planning loaded by the separate model is locked there
                                    // first. Only if that succeeds is the in-memory instance with
                                    // the same id also marked locked and its update-lock flag
                                    // cleared.
                                    if (p.SetMyLock(LockMode.Lock))
                                    {
                                        var nextPlanning = lockPlannings[p.PlanningId];
                                        if (nextPlanning != null)
                                        {
                                            nextPlanning.SetMyLock(LockMode.Lock);
                                            nextPlanning._isUpdateLock = false;
                                        }
                                    }
                                }
                            }
                            // Commits the lock changes of the separate model before it is
                            // disposed.
                            dataModel.Commit(true);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Determines the <see cref="Planning"/>s,
        /// which are allowed to lock, due to the high number of business object
        /// locks necessary to lock them (incoming <see cref="PlanningConstraintRelation"/>s).
        /// This functionality tries to to achieve a good relation
        /// between lock and system performance.
        /// </summary>
        private BusinessObjectList<Planning> GetLockDependencies()
        {
            // Combines the lock predecessors, the transitive successors and, recursively, the
            // parent with its own dependencies. Nothing is deduplicated, so the same planning can
            // appear more than once.
            var lockPlannings = new BusinessObjectList<Planning>();
            lockPlannings.AddRange(GetLockPredecessors());
            lockPlannings.AddRange(GetLockSuccessors());

            if (Parent is Planning)
            {
                Planning parentPlanning = (Parent as Planning);
                lockPlannings.Add(parentPlanning);
                lockPlannings.AddRange(parentPlanning.GetLockDependencies());
            }

            return lockPlannings;
        }

        private BusinessObjectList<Planning> GetLockPredecessors()
        {
            var lockPredecessors = new BusinessObjectList<Planning>();

            // Each transitive predecessor is added together with its own lock predecessors, so
            // deeper ones repeat. For C←B←A, the list for C is B, A and then A again through B.
            foreach (var planning in GetAllPredecessors())
            {
                lockPredecessors.Add(planning);
                lockPredecessors.AddRange(planning.GetLockPredecessors());
            }

            return lockPredecessors;
        }

        private BusinessObjectList<Planning> GetLockSuccessors()
        {
            var lockSuccessors = new BusinessObjectList<Planning>();

            // Adds each transitive successor once, as returned by GetAllSuccessors.
            foreach (var planning in GetAllSuccessors())
            {
                lockSuccessors.Add(planning);
            }

            return lockSuccessors;
        }

        #endregion LockCode

        #region Conversions

        public static implicit operator SchedulingPlanning(Planning planning)
        {
            // Returns the lazily created scheduling wrapper, creating it on first conversion.
            return planning.SchedulingPlanning;
        }

        #endregion

        internal void SetPublication(PlanningPublication publication)
        {
            // The only writer of the publication, which IsPublication, Documents, CustomExpands
            // and the WorkPackages loader all depend on.
            _publication = publication;
        }

        public void SetContstraint(ActivityConstraintType constraintType, Nullable<DateTime> constraintDate)
        {
            // The persisted fields are written first. An existing scheduling wrapper then receives
            // the same values, with a null date passed as DateTime.MinValue.
            Constraint = constraintType;
            ConstraintDate = constraintDate;
            if (_schedulingPlanning != null)
            {
                _schedulingPlanning.Constraint = constraintType;
                _schedulingPlanning.ConstraintDate = constraintDate.HasValue ? constraintDate.Value : DateTime.MinValue;
            }
        }

        public void InitLists()
        {
            // Replaces both caches with empty lists. The dependency list gets its handlers, but
            // the work package list does not, so later adds to it skip _workPackages_Inserted, and
            // WorkPackages will not reload while the list is non-null.
            _fromDependencies = new BusinessObjectList<PlanningConstraintRelation>();
            _fromDependencies.Inserted += Dependencies_Inserted;
            _fromDependencies.Removed += Dependencies_Removed;
            _workPackages = new BusinessObjectList<PlanningReservation>();
        }

        public BusinessObjectList<PlanningConstraintRelation> GetToDependencies()
        {
            // The same selection as ToConstraints: from the root's collection when a root exists,
            // otherwise from a DataModel query.
            return RootBusinessObject == null
                ? DataModel.GetLoader<PrineNex.GarraTo.Data.BusinessObjects.PlanningConstraintRelation>().Where(
                    planningDependencies => planningDependencies.FromPlanningId == PlanningId)
                : RootBusinessObject.PlanningDependencies.FindAll(planningDependencies => planningDependencies.FromPlanningId == PlanningId);
        }

        public override void OnRefreshed()
        {
            base.OnRefreshed();

            // After a refresh the scheduling wrapper is dropped, and the incoming dependency cache
            // is detached and cleared, so both are rebuilt from the refreshed data on next use.
            // Work packages are not reset here.
            ResetSchedulingPlanning();

            if (_fromDependencies != null)
            {
                _fromDependencies.Inserted -= Dependencies_Inserted;
                _fromDependencies.Removed -= Dependencies_Removed;
                _fromDependencies = null;
            }
        }

        #region IComparable Members

        int IComparable.CompareTo(object obj)
        {
            // A null argument or an object of another runtime type compares as greater. Otherwise
            // plannings order by PositionNumber, so -1 sorts before 0.
            if (obj == null || obj.GetType() != this.GetType())
                return 1;

            Planning other = (Planning)obj;
            return this.PositionNumber.CompareTo(other.PositionNumber);
        }
        #endregion
    }
}
