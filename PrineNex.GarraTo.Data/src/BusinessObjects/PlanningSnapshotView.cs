/*
 * Maps each row of a read-only database view into a business object. The view joins plannings to
 * their projects and, where one exists, to their snapshot, and each view column gets a backing
 * field and a change-notifying property. Setters raise a cancellable changing event and then a
 * changed event, but only while the object is attached and the value really differs; assignments
 * made while detached raise nothing. Computed properties build export values from the mapped
 * columns, from an Actions list and from a ParentPlanning link that callers wire through
 * SetParentPlanning. Those values include a dotted position code, hour figures and snapshot
 * labels. Custom expands for loaded rows are filtered out of a view cache, which instances of this
 * type share through the data model's Cache slot.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
	using System;
	using System.Runtime.Serialization;

	using PrineNex.Common.Data.BusinessObjects;
	using PrineNex.Common.Data.BusinessObjects.MetaData;
	using PrineNex.Common.Collections.Generics;
    using System.Linq;
    using PrineNex.GarraTo.Data.BusinessObjects.Caching;

    
    // The view's SELECT inner-joins Planning to Project, so a planning whose ProjectId finds no
    // project produces no row at all. The left outer join to PlanningSnapshot keeps plannings
    // without a matching snapshot and leaves SnapshotDate null for them. IsRequest, IsArchived and
    // IsRecycled come from the Project table, so every planning row of one project carries the
    // same three values.
    [Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(PlanningSnapshotView), true,true)]
	[ViewMetaData(
	@"VIEW
                        $PlanningSnapshotView$ AS SELECT
                        $Planning$.$PlanningId$, 
                        $Planning$.$ProjectId$, 
                        $Planning$.$DisplayName$, 
                        $Planning$.$ParentPlanningId$, 
                        $Planning$.$PositionNumber$, 
                        $Planning$.$MindMapNodeId$, 
                        $Planning$.$PlanningTypeId$, 
                        $Planning$.$Location$, 
                        $Planning$.$PSPCode$,
                        $Planning$.$ColorFlag$, 
                        $Planning$.$CustomColor$, 
                        $Planning$.$Progress$, 
                        $Planning$.$CalendarId$, 
                        $Planning$.$ConstraintType$, 
                        $Planning$.$ConstraintDate$, 
                        $Planning$.$DurationTicks$, 
                        $Planning$.$StartDateTime$, 
                        $Planning$.$EndDateTime$, 
                        $Planning$.$IsFixed$,
                        $Planning$.$IsMilestone$, 
                        $Planning$.$IsGrouping$, 
                        $Planning$.$DoneDate$, 
                        $Planning$.$IsCollapsed$, 
                        $Planning$.$IsCritical$, 
                        $Planning$.$LockedBySid$, 
                        $Planning$.$PlanningSnapshotId$, 
                        $Planning$.$OriginalPlanningId$, 
                        $Planning$.$IsProjectGrouping$, 
                        $Planning$.$IsVIP$, 
                        $PlanningSnapshot$.$CreatedDateTime$ AS $SnapshotDate$, 
                        $Project$.$IsRequest$, 
                        $Project$.$IsArchived$, 
                        $Project$.$IsRecycled$
                      FROM $Planning$ INNER JOIN
                         $Project$ ON $Planning$.$ProjectId$ = $Project$.$ProjectId$ LEFT OUTER JOIN
                         $PlanningSnapshot$ ON $Planning$.$PlanningSnapshotId$ = $PlanningSnapshot$.$PlanningSnapshotId$")]
    [ExpandTableName("CustomExpand", typeof(Planning))]
    [MemberVisibility(default(Section), "PlanningTypeId")]
	public class PlanningSnapshotView : BusinessObjectBase
	{
		#region Fields

		// Each *_PROPERTYNAME constant holds the same text as the PropertyName attribute on the
		// field after it, and the setters put that constant into their event args. Renaming one
		// without the other makes the name reported in change events disagree with the field's
		// attribute.
		public const string PLANNINGID_PROPERTYNAME = "PlanningId";
		// PlanningId is the only field whose first ColumnInfo flag is true. Across the class, the
		// second flag is true on every Nullable<T> field and false on every non-nullable
		// value-type field; for strings it varies per column.
		[PropertyName("PlanningId")]
		[ColumnInfo(true, false)]
		private System.Guid _planningId;
		// ProjectId is the view's join key to Project, so every row produced by the view has a
		// ProjectId that matched a project.
		public const string PROJECTID_PROPERTYNAME = "ProjectId";
		[PropertyName("ProjectId")]
		[ColumnInfo(false, false)]
		private System.Guid _projectId;
		public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";
		[PropertyName("DisplayName")]
		[ColumnInfo(false, false)]
		private string _displayName;
		// A null ParentPlanningId makes AutomaticPSPCode treat the row as top level and number it
		// from PositionNumber alone.
		public const string PARENTPLANNINGID_PROPERTYNAME = "ParentPlanningId";
		[PropertyName("ParentPlanningId")]
		[ColumnInfo(false, true)]
		private System.Nullable<System.Guid> _parentPlanningId;
		// AutomaticPSPCode adds one to PositionNumber, so position 0 shows as "1" and position 2
		// as "3".
		public const string POSITIONNUMBER_PROPERTYNAME = "PositionNumber";
		[PropertyName("PositionNumber")]
		[ColumnInfo(false, false)]
		private int _positionNumber;
		public const string MINDMAPNODEID_PROPERTYNAME = "MindMapNodeId";
		[PropertyName("MindMapNodeId")]
		[ColumnInfo(false, true)]
		private System.Nullable<System.Guid> _mindMapNodeId;
		public const string PLANNINGTYPEID_PROPERTYNAME = "PlanningTypeId";
		[PropertyName("PlanningTypeId")]
		[ColumnInfo(false, true)]
		private System.Nullable<System.Guid> _planningTypeId;
		public const string LOCATION_PROPERTYNAME = "Location";
		[PropertyName("Location")]
		[ColumnInfo(false, true)]
		private string _location;
		public const string PSPCODE_PROPERTYNAME = "PSPCode";
		[PropertyName("PSPCode")]
		[ColumnInfo(false, true)]
		private string _pSPCode;
		public const string COLORFLAG_PROPERTYNAME = "ColorFlag";
		[PropertyName("ColorFlag")]
		[ColumnInfo(false, true)]
		private System.Nullable<int> _colorFlag;
		public const string CUSTOMCOLOR_PROPERTYNAME = "CustomColor";
		[PropertyName("CustomColor")]
		[ColumnInfo(false, true)]
		private System.Nullable<int> _customColor;
		public const string PROGRESS_PROPERTYNAME = "Progress";
		[PropertyName("Progress")]
		[ColumnInfo(false, true)]
		private System.Nullable<int> _progress;
		public const string CALENDARID_PROPERTYNAME = "CalendarId";
		[PropertyName("CalendarId")]
		[ColumnInfo(false, false)]
		private System.Guid _calendarId;
		public const string CONSTRAINTTYPE_PROPERTYNAME = "ConstraintType";
		[PropertyName("ConstraintType")]
		[ColumnInfo(false, true)]
		private System.Nullable<int> _constraintType;
		public const string CONSTRAINTDATE_PROPERTYNAME = "ConstraintDate";
		[PropertyName("ConstraintDate")]
		[ColumnInfo(false, true)]
		private System.Nullable<System.DateTime> _constraintDate;
		// DurationHours reads this value through TimeSpan.FromTicks, so it counts 100-nanosecond
		// ticks: one hour is 36,000,000,000.
		public const string DURATIONTICKS_PROPERTYNAME = "DurationTicks";
		[PropertyName("DurationTicks")]
		[ColumnInfo(false, false)]
		private long _durationTicks;
		public const string STARTDATETIME_PROPERTYNAME = "StartDateTime";
		[PropertyName("StartDateTime")]
		[ColumnInfo(false, false)]
		private System.DateTime _startDateTime;
		public const string ENDDATETIME_PROPERTYNAME = "EndDateTime";
		[PropertyName("EndDateTime")]
		[ColumnInfo(false, false)]
		private System.DateTime _endDateTime;
		public const string ISFIXED_PROPERTYNAME = "IsFixed";
		[PropertyName("IsFixed")]
		[ColumnInfo(false, true)]
		private System.Nullable<bool> _isFixed;
		public const string ISMILESTONE_PROPERTYNAME = "IsMilestone";
		[PropertyName("IsMilestone")]
		[ColumnInfo(false, false)]
		private bool _isMilestone;
		public const string ISGROUPING_PROPERTYNAME = "IsGrouping";
		[PropertyName("IsGrouping")]
		[ColumnInfo(false, false)]
		private bool _isGrouping;
		public const string DONEDATE_PROPERTYNAME = "DoneDate";
		[PropertyName("DoneDate")]
		[ColumnInfo(false, true)]
		private System.Nullable<System.DateTime> _doneDate;
		public const string ISCOLLAPSED_PROPERTYNAME = "IsCollapsed";
		[PropertyName("IsCollapsed")]
		[ColumnInfo(false, false)]
		private bool _isCollapsed;
		public const string ISCRITICAL_PROPERTYNAME = "IsCritical";
		[PropertyName("IsCritical")]
		[ColumnInfo(false, false)]
		private bool _isCritical;
		public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
		[PropertyName("LockedBySid")]
		[ColumnInfo(false, true)]
		private string _lockedBySid;
		// When PlanningSnapshotId is null, Snapshot returns an empty string, and the view's left
		// join finds no snapshot, so SnapshotDate is null too.
		public const string PLANNINGSNAPSHOTID_PROPERTYNAME = "PlanningSnapshotId";
		[PropertyName("PlanningSnapshotId")]
		[ColumnInfo(false, true)]
		private System.Nullable<System.Guid> _planningSnapshotId;
		// When OriginalPlanningId holds a value, SeriesIdentifier uses it instead of the row's own
		// key.
		public const string ORIGINALPLANNINGID_PROPERTYNAME = "OriginalPlanningId";
		[PropertyName("OriginalPlanningId")]
		[ColumnInfo(false, true)]
		private System.Nullable<System.Guid> _originalPlanningId;
		public const string ISPROJECTGROUPING_PROPERTYNAME = "IsProjectGrouping";
		[PropertyName("IsProjectGrouping")]
		[ColumnInfo(false, false)]
		private bool _isProjectGrouping;
		public const string ISVIP_PROPERTYNAME = "IsVIP";
		[PropertyName("IsVIP")]
		[ColumnInfo(false, false)]
		private bool _isVIP;
		// SnapshotDate is the joined snapshot's CreatedDateTime, renamed by the view's AS clause;
		// it is null whenever the left join matched no snapshot.
		public const string SNAPSHOTDATE_PROPERTYNAME = "SnapshotDate";
		[PropertyName("SnapshotDate")]
		[ColumnInfo(false, true)]
		private System.Nullable<System.DateTime> _snapshotDate;
		public const string ISREQUEST_PROPERTYNAME = "IsRequest";
		[PropertyName("IsRequest")]
		[ColumnInfo(false, false)]
		private bool _isRequest;
		public const string ISARCHIVED_PROPERTYNAME = "IsArchived";
		[PropertyName("IsArchived")]
		[ColumnInfo(false, false)]
		private bool _isArchived;
		// IsRecycled is nullable here while IsArchived is not. Both flags are handed to the view
		// cache constructor when this instance is the one that creates the cache.
		public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";
		[PropertyName("IsRecycled")]
		[ColumnInfo(false, true)]
		private System.Nullable<bool> _isRecycled;
		public const string ACTIONS_PROPERTYNAME = "Actions";
		// Actions carries a PropertyName attribute but no ColumnInfo, and the view selects no such
		// column; the list is created lazily by the Actions getter.
		[PropertyName("Actions")]
		private BusinessObjectList<Action> _actions;
		// Excluded from serialization, so a deserialized instance starts with null here and the
		// Cache getter finds or builds a cache on first use.
		[NonSerialized]
		private BusinessObjectViewCache _cache;
		// Backing value for MinDate. It stays null until the MinDate setter runs, and while it is
		// null MinDate reads EndDateTime. It has no mapping attributes, unlike the column fields.
		private DateTime? _mindDate;
        
        #endregion

        #region Constructors

        // Every new instance gets a fresh random PlanningId, so it has a distinct key before
        // anything else is assigned. The field is written directly, so no change events fire here.
        public PlanningSnapshotView()
		{
			_planningId = System.Guid.NewGuid();
		}

		// Chains to the parameterless constructor first, so the new PlanningId exists before
		// SetParentBusinessObject links the parent.
		public PlanningSnapshotView(BusinessObject parent)
			: this()
		{
			SetParentBusinessObject(parent);
		}

		// The base constructor restores the serialized state, and ObjectState is set afterwards.
		// As a result every deserialized instance ends up ReadOnly, whatever state it had when it
		// was written.
		public PlanningSnapshotView(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ObjectState = BusinessObjectState.ReadOnly;
		}

		#endregion

		#region Methods

		// Creates a new GarraToPMModel on every call and asks it for a loader typed to this view;
		// nothing is kept between calls.
		public static BusinessObjectDataLoader<PlanningSnapshotView> GetLoader()
		{
			return new GarraToPMModel().GetLoader<PlanningSnapshotView>();
		}

		#endregion

		#region Properties
		// The setter is private, so outside code can only read the key. Inside the class it
		// follows the same event pattern as the public setters.
		[FieldName("_planningId")]
		[PromptName("PlanningId")]
		[ColumnInfo(true, false)]
		virtual public System.Guid PlanningId
		{
			get
			{
				return _planningId;
			}
			private set
			{
				// When attached and the value differs, the changing event is raised before the
				// field is touched, and a handler can veto the change through Cancel. Otherwise
				// the field is written and a changed event with the old and new values follows.
				// When detached, or when the value is equal, the field is written with no events.
				System.Guid oldValue = _planningId;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					// Returning here skips both the assignment and the changed event, so a
					// cancelled change leaves the object exactly as it was.
					if(args.Cancel) return;
				}
				_planningId = value;
				// IsAttached is read again after the assignment, so if a changing handler detached
				// the object, the field is still written but no changed event is raised.
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_projectId")]
		[PromptName("ProjectId")]
		[ColumnInfo(false, false)]
		virtual public System.Guid ProjectId
		{
			get
			{
				return _projectId;
			}
			set
			{
				System.Guid oldValue = _projectId;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_projectId = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_displayName")]
		[PromptName("DisplayName")]
		[ColumnInfo(false, false, 255)]
		virtual public string DisplayName
		{
			get
			{
				return _displayName;
			}
			set
			{
				string oldValue = _displayName;
				// String != compares contents, so null versus "" counts as a change and raises
				// events, and so does a change only in letter case.
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_displayName = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_parentPlanningId")]
		[PromptName("ParentPlanningId")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<System.Guid> ParentPlanningId
		{
			get
			{
				return _parentPlanningId;
			}
			set
			{
				System.Nullable<System.Guid> oldValue = _parentPlanningId;
				// Nullable values are compared in two parts: the unwrapped values, with null read
				// as the default, and HasValue. For example, old null and new Guid.Empty unwrap to
				// the same Guid.Empty, but HasValue differs, so events fire. Old X and new X fail
				// both tests, so nothing fires.
				if(IsAttached && ((_parentPlanningId.HasValue ? _parentPlanningId.Value : default(System.Guid)) != (value.HasValue ? value.Value : default(System.Guid)) || (_parentPlanningId.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PARENTPLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_parentPlanningId = value;
				// The same two-part test runs after assignment, with oldValue and the updated
				// field in swapped positions, so it matches the decision made before the write
				// unless IsAttached changed meanwhile.
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.Guid)) != (_parentPlanningId.HasValue ? _parentPlanningId.Value : default(System.Guid)) || (oldValue.HasValue != _parentPlanningId.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PARENTPLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_positionNumber")]
		[PromptName("PositionNumber")]
		[ColumnInfo(false, false)]
		virtual public int PositionNumber
		{
			get
			{
				return _positionNumber;
			}
			set
			{
				int oldValue = _positionNumber;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(POSITIONNUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_positionNumber = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(POSITIONNUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_mindMapNodeId")]
		[PromptName("MindMapNodeId")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<System.Guid> MindMapNodeId
		{
			get
			{
				return _mindMapNodeId;
			}
			set
			{
				System.Nullable<System.Guid> oldValue = _mindMapNodeId;
				if(IsAttached && ((_mindMapNodeId.HasValue ? _mindMapNodeId.Value : default(System.Guid)) != (value.HasValue ? value.Value : default(System.Guid)) || (_mindMapNodeId.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPNODEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_mindMapNodeId = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.Guid)) != (_mindMapNodeId.HasValue ? _mindMapNodeId.Value : default(System.Guid)) || (oldValue.HasValue != _mindMapNodeId.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPNODEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_planningTypeId")]
		[PromptName("PlanningTypeId")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<System.Guid> PlanningTypeId
		{
			get
			{
				return _planningTypeId;
			}
			set
			{
				System.Nullable<System.Guid> oldValue = _planningTypeId;
				if(IsAttached && ((_planningTypeId.HasValue ? _planningTypeId.Value : default(System.Guid)) != (value.HasValue ? value.Value : default(System.Guid)) || (_planningTypeId.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGTYPEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_planningTypeId = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.Guid)) != (_planningTypeId.HasValue ? _planningTypeId.Value : default(System.Guid)) || (oldValue.HasValue != _planningTypeId.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGTYPEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_location")]
		[PromptName("Location")]
		[ColumnInfo(false, true, 255)]
		virtual public string Location
		{
			get
			{
				return _location;
			}
			set
			{
				string oldValue = _location;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(LOCATION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_location = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(LOCATION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_pSPCode")]
		[PromptName("PSPCode")]
		[ColumnInfo(false, true, 50)]
		virtual public string PSPCode
		{
			get
			{
				return _pSPCode;
			}
			set
			{
				string oldValue = _pSPCode;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PSPCODE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_pSPCode = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PSPCODE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_colorFlag")]
		[PromptName("ColorFlag")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<int> ColorFlag
		{
			get
			{
				return _colorFlag;
			}
			set
			{
				System.Nullable<int> oldValue = _colorFlag;
				// With int defaults, moving ColorFlag from null to 0 still counts as a change,
				// because only the HasValue part of the test differs.
				if(IsAttached && ((_colorFlag.HasValue ? _colorFlag.Value : default(System.Int32)) != (value.HasValue ? value.Value : default(System.Int32)) || (_colorFlag.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(COLORFLAG_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_colorFlag = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.Int32)) != (_colorFlag.HasValue ? _colorFlag.Value : default(System.Int32)) || (oldValue.HasValue != _colorFlag.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(COLORFLAG_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_customColor")]
		[PromptName("CustomColor")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<int> CustomColor
		{
			get
			{
				return _customColor;
			}
			set
			{
				System.Nullable<int> oldValue = _customColor;
				if(IsAttached && ((_customColor.HasValue ? _customColor.Value : default(System.Int32)) != (value.HasValue ? value.Value : default(System.Int32)) || (_customColor.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CUSTOMCOLOR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_customColor = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.Int32)) != (_customColor.HasValue ? _customColor.Value : default(System.Int32)) || (oldValue.HasValue != _customColor.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CUSTOMCOLOR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_progress")]
		[PromptName("Progress")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<int> Progress
		{
			get
			{
				return _progress;
			}
			set
			{
				System.Nullable<int> oldValue = _progress;
				// Progress is nullable, so clearing it to null when it held 0 raises events
				// through the HasValue check even though both unwrap to 0.
				if(IsAttached && ((_progress.HasValue ? _progress.Value : default(System.Int32)) != (value.HasValue ? value.Value : default(System.Int32)) || (_progress.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PROGRESS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_progress = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.Int32)) != (_progress.HasValue ? _progress.Value : default(System.Int32)) || (oldValue.HasValue != _progress.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PROGRESS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_calendarId")]
		[PromptName("CalendarId")]
		[ColumnInfo(false, false)]
		virtual public System.Guid CalendarId
		{
			get
			{
				return _calendarId;
			}
			set
			{
				System.Guid oldValue = _calendarId;
				// A CalendarId of Guid.Empty is accepted like any other value; the setter only
				// compares old and new.
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CALENDARID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_calendarId = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CALENDARID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_constraintType")]
		[PromptName("ConstraintType")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<int> ConstraintType
		{
			get
			{
				return _constraintType;
			}
			set
			{
				System.Nullable<int> oldValue = _constraintType;
				if(IsAttached && ((_constraintType.HasValue ? _constraintType.Value : default(System.Int32)) != (value.HasValue ? value.Value : default(System.Int32)) || (_constraintType.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CONSTRAINTTYPE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_constraintType = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.Int32)) != (_constraintType.HasValue ? _constraintType.Value : default(System.Int32)) || (oldValue.HasValue != _constraintType.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CONSTRAINTTYPE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_constraintDate")]
		[PromptName("ConstraintDate")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<System.DateTime> ConstraintDate
		{
			get
			{
				return _constraintDate;
			}
			set
			{
				System.Nullable<System.DateTime> oldValue = _constraintDate;
				// DateTime inequality compares ticks and ignores Kind, so two dates that differ
				// only in Kind count as equal here and raise no events.
				if(IsAttached && ((_constraintDate.HasValue ? _constraintDate.Value : default(System.DateTime)) != (value.HasValue ? value.Value : default(System.DateTime)) || (_constraintDate.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CONSTRAINTDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_constraintDate = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.DateTime)) != (_constraintDate.HasValue ? _constraintDate.Value : default(System.DateTime)) || (oldValue.HasValue != _constraintDate.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CONSTRAINTDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_durationTicks")]
		[PromptName("DurationTicks")]
		[ColumnInfo(false, false)]
		virtual public long DurationTicks
		{
			get
			{
				return _durationTicks;
			}
			set
			{
				long oldValue = _durationTicks;
				// Ticks are compared as raw longs; the setter accepts negative values and does no
				// range check.
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DURATIONTICKS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_durationTicks = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DURATIONTICKS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_startDateTime")]
		[PromptName("StartDateTime")]
		[ColumnInfo(false, false)]
		virtual public System.DateTime StartDateTime
		{
			get
			{
				return _startDateTime;
			}
			set
			{
				System.DateTime oldValue = _startDateTime;
				// StartDateTime and EndDateTime are set independently; no setter here checks their
				// order against each other or against DurationTicks.
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_startDateTime = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_endDateTime")]
		[PromptName("EndDateTime")]
		[ColumnInfo(false, false)]
		virtual public System.DateTime EndDateTime
		{
			get
			{
				return _endDateTime;
			}
			set
			{
				System.DateTime oldValue = _endDateTime;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_endDateTime = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_isFixed")]
		[PromptName("IsFixed")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<bool> IsFixed
		{
			get
			{
				return _isFixed;
			}
			set
			{
				System.Nullable<bool> oldValue = _isFixed;
				// For the nullable bool, a move from null to false is a change because HasValue
				// differs, although both unwrap to false.
				if(IsAttached && ((_isFixed.HasValue ? _isFixed.Value : default(System.Boolean)) != (value.HasValue ? value.Value : default(System.Boolean)) || (_isFixed.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISFIXED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_isFixed = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.Boolean)) != (_isFixed.HasValue ? _isFixed.Value : default(System.Boolean)) || (oldValue.HasValue != _isFixed.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISFIXED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_isMilestone")]
		[PromptName("IsMilestone")]
		[ColumnInfo(false, false)]
		virtual public bool IsMilestone
		{
			get
			{
				return _isMilestone;
			}
			set
			{
				bool oldValue = _isMilestone;
				// Plain bool properties use the simple inequality test, so setting the same value
				// twice raises events only the first time.
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISMILESTONE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_isMilestone = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISMILESTONE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_isGrouping")]
		[PromptName("IsGrouping")]
		[ColumnInfo(false, false)]
		virtual public bool IsGrouping
		{
			get
			{
				return _isGrouping;
			}
			set
			{
				bool oldValue = _isGrouping;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISGROUPING_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_isGrouping = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISGROUPING_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_doneDate")]
		[PromptName("DoneDate")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<System.DateTime> DoneDate
		{
			get
			{
				return _doneDate;
			}
			set
			{
				System.Nullable<System.DateTime> oldValue = _doneDate;
				if(IsAttached && ((_doneDate.HasValue ? _doneDate.Value : default(System.DateTime)) != (value.HasValue ? value.Value : default(System.DateTime)) || (_doneDate.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DONEDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_doneDate = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.DateTime)) != (_doneDate.HasValue ? _doneDate.Value : default(System.DateTime)) || (oldValue.HasValue != _doneDate.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DONEDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_isCollapsed")]
		[PromptName("IsCollapsed")]
		[ColumnInfo(false, false)]
		virtual public bool IsCollapsed
		{
			get
			{
				return _isCollapsed;
			}
			set
			{
				bool oldValue = _isCollapsed;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISCOLLAPSED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_isCollapsed = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISCOLLAPSED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_isCritical")]
		[PromptName("IsCritical")]
		[ColumnInfo(false, false)]
		virtual public bool IsCritical
		{
			get
			{
				return _isCritical;
			}
			set
			{
				bool oldValue = _isCritical;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISCRITICAL_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_isCritical = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISCRITICAL_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		// LockedBySid overrides a base property and, unlike the other mapped properties, assigns
		// directly. It raises no changing or changed event and offers no cancel, even when the
		// object is attached.
		[FieldName("_lockedBySid")]
		[PromptName("LockedBySid")]
		[ColumnInfo(false, true, 255)]
		override public string LockedBySid
		{
			get
			{
				return _lockedBySid;
			}
			set
			{
				_lockedBySid = value;
			}
		}

		[FieldName("_planningSnapshotId")]
		[PromptName("PlanningSnapshotId")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<System.Guid> PlanningSnapshotId
		{
			get
			{
				return _planningSnapshotId;
			}
			set
			{
				System.Nullable<System.Guid> oldValue = _planningSnapshotId;
				// Assigning a new snapshot id does not refresh SnapshotDate; that value only comes
				// from the view's join when the row is loaded.
				if(IsAttached && ((_planningSnapshotId.HasValue ? _planningSnapshotId.Value : default(System.Guid)) != (value.HasValue ? value.Value : default(System.Guid)) || (_planningSnapshotId.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_planningSnapshotId = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.Guid)) != (_planningSnapshotId.HasValue ? _planningSnapshotId.Value : default(System.Guid)) || (oldValue.HasValue != _planningSnapshotId.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_originalPlanningId")]
		[PromptName("OriginalPlanningId")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<System.Guid> OriginalPlanningId
		{
			get
			{
				return _originalPlanningId;
			}
			set
			{
				System.Nullable<System.Guid> oldValue = _originalPlanningId;
				if(IsAttached && ((_originalPlanningId.HasValue ? _originalPlanningId.Value : default(System.Guid)) != (value.HasValue ? value.Value : default(System.Guid)) || (_originalPlanningId.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ORIGINALPLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_originalPlanningId = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.Guid)) != (_originalPlanningId.HasValue ? _originalPlanningId.Value : default(System.Guid)) || (oldValue.HasValue != _originalPlanningId.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ORIGINALPLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_isProjectGrouping")]
		[PromptName("IsProjectGrouping")]
		[ColumnInfo(false, false)]
		virtual public bool IsProjectGrouping
		{
			get
			{
				return _isProjectGrouping;
			}
			set
			{
				bool oldValue = _isProjectGrouping;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISPROJECTGROUPING_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_isProjectGrouping = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISPROJECTGROUPING_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_isVIP")]
		[PromptName("IsVIP")]
		[ColumnInfo(false, false)]
		virtual public bool IsVIP
		{
			get
			{
				return _isVIP;
			}
			set
			{
				bool oldValue = _isVIP;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISVIP_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_isVIP = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISVIP_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_snapshotDate")]
		[PromptName("SnapshotDate")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<System.DateTime> SnapshotDate
		{
			get
			{
				return _snapshotDate;
			}
			set
			{
				System.Nullable<System.DateTime> oldValue = _snapshotDate;
				// SnapshotDate is derived by the view from the snapshot table, yet this setter
				// still accepts assignments and raises the usual events.
				if(IsAttached && ((_snapshotDate.HasValue ? _snapshotDate.Value : default(System.DateTime)) != (value.HasValue ? value.Value : default(System.DateTime)) || (_snapshotDate.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(SNAPSHOTDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_snapshotDate = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.DateTime)) != (_snapshotDate.HasValue ? _snapshotDate.Value : default(System.DateTime)) || (oldValue.HasValue != _snapshotDate.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(SNAPSHOTDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_isRequest")]
		[PromptName("IsRequest")]
		[ColumnInfo(false, false)]
		virtual public bool IsRequest
		{
			get
			{
				return _isRequest;
			}
			set
			{
				bool oldValue = _isRequest;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_isRequest = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_isArchived")]
		[PromptName("IsArchived")]
		[ColumnInfo(false, false)]
		virtual public bool IsArchived
		{
			get
			{
				return _isArchived;
			}
			set
			{
				bool oldValue = _isArchived;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_isArchived = value;
				if(IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		[FieldName("_isRecycled")]
		[PromptName("IsRecycled")]
		[ColumnInfo(false, true)]
		virtual public System.Nullable<bool> IsRecycled
		{
			get
			{
				return _isRecycled;
			}
			set
			{
				System.Nullable<bool> oldValue = _isRecycled;
				if(IsAttached && ((_isRecycled.HasValue ? _isRecycled.Value : default(System.Boolean)) != (value.HasValue ? value.Value : default(System.Boolean)) || (_isRecycled.HasValue != value.HasValue)))
				{
					BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(args);
					if(args.Cancel) return;
				}
				_isRecycled = value;
				if(IsAttached && ((oldValue.HasValue ? oldValue.Value : default(System.Boolean)) != (_isRecycled.HasValue ? _isRecycled.Value : default(System.Boolean)) || (oldValue.HasValue != _isRecycled.HasValue)))
				{
					BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(args);
				}
			}
		}

		// Returns "" when there is no snapshot id, otherwise the Guid's default string form; for
		// example, a row outside any snapshot exports as an empty cell.
		[MemberVisibility(Section.Export)]
		public string Snapshot
		{
			get
			{
				if (!PlanningSnapshotId.HasValue)
					return string.Empty;

				return PlanningSnapshotId.ToString();
			}
		}

		// Any rows with the same OriginalPlanningId yield the same identifier. A row without one
		// falls back to the base PrimaryKeyValue as text, so it forms a series of its own.
		[MemberVisibility(Section.Export)]
		public string SeriesIdentifier
		{
			get
			{
				if (!OriginalPlanningId.HasValue)
					return PrimaryKeyValue.ToString();

				return OriginalPlanningId.ToString();
			}
		}

        // Exported as the stored override when MinDate was ever set, otherwise as the current
        // EndDateTime, so changes to EndDateTime show through until the first assignment.
        [MemberVisibility(Section.Export)]
        public DateTime MinDate
        {
            get { return _mindDate ?? EndDateTime; }
            // The setter takes a non-nullable DateTime, so once a value is stored this property
            // offers no way back to the EndDateTime fallback.
            set { _mindDate = value; }
        }

        public DateTime SnapDate
        {
            // Without a snapshot date this reads DateTime.Now, so it is local time and two reads
            // can return different values.
            get { return SnapshotDate ?? DateTime.Now; }
        }

        [MemberVisibility(Section.Export)]
		public double DurationHours
		{
			get
			{

				// Ticks become hours and are rounded to two decimals. For example, 48,000,000,000
				// ticks is 1 h 20 min, or 1.3333 hours, which exports as 1.33. Math.Round without
				// a mode rounds midpoints to even.
				return Math.Round(TimeSpan.FromTicks(DurationTicks).TotalHours, 2);

			}
		}

		[MemberVisibility(Section.Export)]
		public ProjectView Project
		{
			// Yields null when there is no parent or when the parent set through the constructor
			// is some other business object type.
			get { return Parent as ProjectView; }
		}

		[FieldName("_actions")]
        public BusinessObjectList<Action> Actions
        {
            get
            {
                // The list is created on the first read and the same instance is returned after
                // that, so callers never see null and may add to it directly.
                if (_actions == null)
                {
                    _actions = new BusinessObjectList<Action>();
                }
                return _actions;
            }
        }

		// Written only by SetParentPlanning and not derived from ParentPlanningId. Until a caller
		// links it, a child row has an id but no ParentPlanning.
		public PlanningSnapshotView ParentPlanning { get; private set; } 


        [MemberVisibility(Section.Export)]
        public string AutomaticPSPCode
        {
            get
            {
                // A top-level row's code is just its one-based position: PositionNumber 0 gives
                // "1".
                if (ParentPlanningId == null)
                {
                    return (PositionNumber + 1).ToString();
                }
                // The code is built recursively up the ParentPlanning chain. For example, a root
                // at position 0 gives "1", its child at position 2 gives "1.3", and that child's
                // child at position 0 gives "1.3.1". If an ancestor has a ParentPlanningId but no
                // linked ParentPlanning, its code is "", so its child becomes ".3". The chain must
                // end at a row with a null ParentPlanningId, or the recursion never stops.
                return ParentPlanning != null ? ParentPlanning.AutomaticPSPCode + "." + (PositionNumber + 1) : string.Empty;
            }
        }


        [MemberVisibility(Section.Export)]
        public double ActualHours
        {
            // Sums the DurationHours each Action reports. An empty list gives 0, and reading this
            // property creates the Actions list if it did not exist.
            get { return Actions.Sum(a => a.DurationHours); }
        }

        internal BusinessObjectViewCache Cache
		{
			get
			{
                // If the cache does not exist already create it
                if (_cache == null)
                {
                    // The cache is looked up once per instance, and the reference is then kept in
                    // _cache.
                    var type = typeof (PlanningSnapshotView);
                    // If the DataModel cache is of the correct type use it
                    // otherwise create a new one
                    _cache = DataModel.Cache as BusinessObjectViewCache;

                    // Reuse only checks BusinessObjectType. A cache of this type that was built by
                    // an earlier instance with other IsRecycled or IsArchived values is therefore
                    // reused as it is.
                    if (_cache == null || _cache.BusinessObjectType != type)
                    {
                        // A new cache is built with this instance's flags and written back into
                        // DataModel.Cache. It replaces whatever that slot held, so later instances
                        // of this type find and share it.
                        _cache =  new BusinessObjectViewCache(type, IsRecycled, IsArchived);
                        DataModel.Cache = _cache;
                    }
                }
                return _cache;
			}


		}


		public override IObserverList CustomExpands
		{
			get
			{
                // The list is built only once per instance; later reads return the stored list
                // without filtering again.
                if (_customExpands == null)
                {
                    if (IsCreated)
                    {
                        // Objects that are newly created rather than loaded take the base
                        // implementation and never touch the view cache.
                        _customExpands = base.CustomExpands;
                    }
                    else
                    {
                        // Loaded rows pick out the cached custom expands whose ObjectId equals
                        // this row's PlanningId; the first read here also creates or finds the
                        // shared cache.
                        var customExpands = Cache.CustomExpands.Where(customExpand => customExpand.ObjectId == PlanningId);
                        _customExpands = new BusinessObjectList<CustomExpand>(customExpands);
                    }
                    
                }
                return _customExpands;
			}
		}

        public void SetParentPlanning(PlanningSnapshotView planning)
        {
            // Only stores the reference: it raises no events and does not check the planning
            // against ParentPlanningId. AutomaticPSPCode uses this link when it builds the dotted
            // code.
            ParentPlanning = planning;
        }


        #endregion

    }
}
