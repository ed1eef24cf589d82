/*
 * Holds one work package (a reservation of a contact on a planning inside a project) as a
 * persisted business object with change-notified properties and lazily cached links to related
 * objects. Each public setter raises a cancellable changing event and a changed event, but only
 * while the object is attached and the value really differs. Init subscribes two handlers to the
 * changed event. PlanningReservation_PropertyValueChanged derives dependent values and forwards
 * changes to the scheduling adapter. UpdateEventType recomputes reminders and records change
 * states in the two recipient collections. Project, Status, Group, Resource, Activity, notes and
 * the description are cached in fields: most are reloaded when the stored id no longer matches,
 * and LoadFromResultSet can fill them in one pass from a mixed result set.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Infrastructure;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Data;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Gantt;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Resources;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.Common.Threading;
using SchedulingReservation = PrineNex.GarraTo.Data.Gantt.SchedulingReservation;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Instances are serializable, but both scheduling adapters are NonSerialized, so a
	/// deserialized copy rebuilds them on first use. The serialization constructor sets the state
	/// to Created, and that makes the note, read-note and description loaders skip their database
	/// queries.
	/// </summary>
	[Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(PlanningReservation), true)]
	[IndexInfo("DoneDate")]
	[ExpandTableName("CustomExpand", typeof(PlanningReservation))]
	public class PlanningReservation : BusinessObjectBase, INotificationBusinessObject, IBusinessObject, IReservation, ISchedulingPlanning,
	                                   IRangeBusinessObject, IComparable<PlanningReservation>, ISynchronizable, IStoredProcedure
	{
		/// <summary>
		/// Each *_PROPERTYNAME constant is the name carried in the changing and changed event args.
		/// The handlers below compare e.PropertyName against these constants, so renaming a value
		/// changes which branch fires, both here and for any subscriber that matches on the string.
		/// </summary>
		public const string PLANNINGRESERVATIONID_PROPERTYNAME = "PlanningReservationId";
		/// <summary>
		/// The key gets a new Guid in the parameterless constructor, and its setter is private. An
		/// instance therefore has an id before it is attached or saved, and the note, read-note and
		/// document queries below filter on it.
		/// </summary>
		[PropertyName(PLANNINGRESERVATIONID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: true, readOnly: false)]
		private Guid _planningReservationId;

		public const string PLANNINGID_PROPERTYNAME = "PlanningId";
		[PropertyName(PLANNINGID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private Guid? _planningId;

		public const string CONTACTID_PROPERTYNAME = "ContactId";
		[PropertyName(CONTACTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private Guid? _contactId;

		public const string WORKAMOUNT_PROPERTYNAME = "WorkAmount";
		[PropertyName(WORKAMOUNT_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private double _workAmount;

		public const string ISDONE_PROPERTYNAME = "IsDone";
		[PropertyName(ISDONE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private bool? _isDone;

		public const string DONEDATE_PROPERTYNAME = "DoneDate";
		[PropertyName(DONEDATE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private DateTime? _doneDate;

		public const string NAME_PROPERTYNAME = "Name";
		[PropertyName(NAME_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private string _name;

		public const string GROUPID_PROPERTYNAME = "GroupId";
		[PropertyName(GROUPID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private Guid _groupId;

		public const string COSTPERHOUR_PROPERTYNAME = "CostPerHour";

		public const string SECONDARYCOSTPERHOUR_PROPERTYNAME = "SecondaryCostPerHour";
		/// <summary>
		/// A null hourly cost is meaningful: GetPricePerUnit then falls back to the group's
		/// purchase price, and SecondaryCostPerHour falls back to the group's disposition price in
		/// the same way.
		/// </summary>
		[PropertyName(COSTPERHOUR_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private double? _costPerHour;

		[PropertyName(SECONDARYCOSTPERHOUR_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private double? _secondaryCostPerHour;

		public const string BUDGETDESCRIPTION_PROPERTYNAME = "BudgetDescription";
		[PropertyName(BUDGETDESCRIPTION_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private string _budgetDescription;

		public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";
		[PropertyName(ORDINALPOSITION_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private int _ordinalPosition;

		public const string CONSECUTIVENUMBER_PROPERTYNAME = "ConsecutiveNumber";
		[PropertyName(CONSECUTIVENUMBER_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private int _consecutiveNumber;

		public const string ISBILLED_PROPERTYNAME = "IsBilled";
		[PropertyName(ISBILLED_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private bool _isBilled;

		public const string ISBILLABLE_PROPERTYNAME = "IsBillable";
		[PropertyName(ISBILLABLE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private bool _isBillable;

		/// <summary>
		/// Set automatically to the current time when the package is marked done while not billed
		/// and no provision date exists yet. It is never cleared when the done flag is reverted.
		/// </summary>
		public const string PROVISIONDATE_PROPERTYNAME = "ProvisionDate";
		[PropertyName(PROVISIONDATE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private DateTime? _provisionDate;

		public const string PERFORMEDBYCONTACTID_PROPERTYNAME = "PerformedByContactId";
		[PropertyName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private Guid _performedByContactId;

		public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";
		[PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private Guid _changedByContactId;

		public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
		[PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private Guid _createdByContactId;

		public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
		[PropertyName(CREATEDDATE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private DateTime _createdDate;

		public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";
		[PropertyName(CHANGEDDATE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private DateTime _changedDate;

		public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
		[PropertyName(LOCKEDBYSID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private string _lockedBySid;

		public const string POSITIONNUMBER_PROPERTYNAME = "PositionNumber";
		[PropertyName(POSITIONNUMBER_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private int _positionNumber;

		/// <summary>
		/// Both reminder fields are written by UpdateEventType, either from this package's own
		/// dates or from the planning's dates.
		/// </summary>
		public const string STARTREMINDERDATETIME_PROPERTYNAME = "StartReminderDateTime";
		[PropertyName(STARTREMINDERDATETIME_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private DateTime? _startReminderDateTime;

		public const string ENDREMINDERDATETIME_PROPERTYNAME = "EndReminderDateTime";
		[PropertyName(ENDREMINDERDATETIME_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private DateTime? _endReminderDateTime;

		public const string MINDMAPNODEID_PROPERTYNAME = "MindMapNodeId";
		[PropertyName(MINDMAPNODEID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private Guid? _mindMapNodeId;

		public const string PLANNINGRESERVATIONSTATUSID_PROPERTYNAME = "PlanningReservationStatusId";
		[PropertyName(PLANNINGRESERVATIONSTATUSID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private Guid _planningReservationStatusId;

		public const string PROJECTID_PROPERTYNAME = "ProjectId";
		[PropertyName(PROJECTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private Guid? _projectId;

		public const string DUEDATE_PROPERTYNAME = "DueDate";
		[PropertyName(DUEDATE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private DateTime? _dueDate;

		public const string CARDPOSITIONNUMBER_PROPERTYNAME = "CardPositionNumber";
		[PropertyName(CARDPOSITIONNUMBER_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private int _cardPositionNumber;

		public const string POSITIONORDEREDBYCONTACT_PROPERTYNAME = "PositionOrderedByContact";
		[PropertyName(POSITIONORDEREDBYCONTACT_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private int? _positionOrderedByContact;

		/// <summary>
		/// A null own start or end means the package inherits the planning's dates through
		/// StartTime and EndTime. IsCustomConstraint is true as soon as either one is set.
		/// </summary>
		public const string STARTDATETIME_PROPERTYNAME = "StartDateTime";
		[PropertyName(STARTDATETIME_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private DateTime? _startDateTime;

		public const string ENDDATETIME_PROPERTYNAME = "EndDateTime";
		[PropertyName(ENDDATETIME_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private DateTime? _endDateTime;

		public const string COLORFLAG_PROPERTYNAME = "ColorFlag";
		[PropertyName(COLORFLAG_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private int? _colorFlag;

		public const string ISCUSTOMCOSTPERHOUR_PROPERTYNAME = "IsCustomCostPerHour";
		[PropertyName(ISCUSTOMCOSTPERHOUR_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		private bool _isCustomCostPerHour;

		public const string CUSTOMCOLOR_PROPERTYNAME = "CustomColor";
		[PropertyName(CUSTOMCOLOR_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private int? _customColor;

		public const string ISREAD_PROPERTYNAME = "IsRead";
		[PropertyName(ISREAD_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private bool? _isRead;

		/// <summary>
		/// Maintained by the ContactId branch of PlanningReservation_PropertyValueChanged. It holds
		/// the current contact whenever the package is given to someone else.
		/// </summary>
		public const string ASSIGNEDBYCONTACTID_PROPERTYNAME = "AssignedByContactId";
		[PropertyName(ASSIGNEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private Guid? _assignedByContactId;

		public const string DESCRIPTIONID_PROPERTYNAME = "DescriptionId";
		[PropertyName(DESCRIPTIONID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		private Guid? _descriptionId;

		/// <summary>
		/// Read markers of the current contact for this package's notes. ReadWorkPackageNotes loads
		/// them once and caches them.
		/// </summary>
		private BusinessObjectList<ReadObject> _readNoteRelationObjects;


		/// <summary>
		/// Both recipient collections are created on first access and collect change states until
		/// they are consumed. Recipients merges them into a fresh collection on each read.
		/// </summary>
		private PrineNex.GarraTo.Data.BusinessObjects.Collections.RecipientCollection _defaultRecipients;
		private PrineNex.GarraTo.Data.BusinessObjects.Collections.RecipientCollection _additionalRecipients;

		private PlanningReservationStatus _status;
		private MindMapNode _mindMapNode;
		private Group _group;

		/// <summary>
		/// SetGanttModel discards this adapter when it belongs to a different Gantt model, and the
		/// SchedulingReservation property recreates it on demand.
		/// </summary>
		[NonSerialized] private SchedulingReservation _schedulingReservation; //Performance slow Serialisation

		/// <summary>
		/// Cached working time between start and end; null means the Duration getter recomputes it
		/// from the calendar. UpdateDuration clears it, and the Calculate* methods call
		/// UpdateDuration after moving dates.
		/// </summary>
		public TimeSpan? _duration;
		private Project _project;
		private Planning _activity;
		private Contact _resource;
		private IGanttModel _model;
		/// <summary>
		/// Set only by LoadFromResultSet. While it is true, Activity returns the loaded planning as
		/// it is, even null, and never looks it up in the project.
		/// </summary>
		private bool _fromResultSet;
		/// <summary>
		/// Only written through SetIsInModel and only read through IsInModel.
		/// </summary>
		private bool _inModel;
		private BusinessObjectList<PlanningReservationNoteRel> _notes;
		private BusinessObjectList<Document> _globalDocuments;
		private Contact _performedBy;

		public const string GROUPNAME_PROPERTYNAME = "GroupName";
		public const string STATEIMAGE_PROPERTYNAME = "StateImage";
		public const string RESOURCEDISPLAYNAMEORDEFAULT_PROPERTYNAME = "ResourceDisplayNameOrDefault";
		public const string RESOURCEIMAGE_PROPERTYNAME = "ResourceImage";
		public const string RESOURCEDISPLAYNAME_PROPERTYNAME = "ResourceDisplayName";
		public const string PLANNINGNAME_PROPERTYNAME = "PlanningName";
		public const string PLANNINGSTARTDATETIME_PROPERTYNAME = "PlanningStartDateTime";
		public const string PLANNINGENDDATETIME_PROPERTYNAME = "PlanningEndDateTime";
		public const string PLANNING_ALLOCATION_PROPERTYNAME = "PlanningAllocation";
		public const string WORKAMOUNTTEXT_PROPERTYNAME = "WorkAmountText";
		public const string PARENTDISPLAYID_PROPERTYNAME = "ParentDisplayId";

		/// <summary>
		/// Created only on demand by SchedulingPlanning. The Calculate* methods, ResetCache and the
		/// property-changed handler forward to it only if it already exists.
		/// </summary>
		[NonSerialized] private SchedulingPlanning _schedulingPlanning;

		#region Public Butiness Properties

		[FieldName("_planningReservationId")]
		[PromptName(PLANNINGRESERVATIONID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: true, readOnly: false)]
		public virtual Guid PlanningReservationId
		{
			get { return _planningReservationId; }
			// Every notified setter in this class follows this pattern. When attached and the
			// value differs, a changing event fires first, and a handler that sets Cancel keeps
			// the old value with no changed event. Otherwise the field is written and a changed
			// event runs the handlers subscribed in Init. Detached objects take values silently.
			private set
			{
				var oldValue = _planningReservationId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_planningReservationId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_planningId")]
		[PromptName(PLANNINGID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual Guid? PlanningId
		{
			get { return _planningId; }
			// A new PlanningId makes UpdateEventType recompute the reminders and add a Done entry
			// if IsDone is true, or a RevertDoneState entry otherwise. Activity keeps its cached
			// planning until it is set again.
			set
			{
				var oldValue = _planningId;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_planningId = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}


		[FieldName("_contactId")]
		[PromptName(CONTACTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual Guid? ContactId
		{
			get { return _contactId; }
			// A new contact id triggers two things. PlanningReservation_PropertyValueChanged sets
			// or clears AssignedByContactId, and UpdateEventType adds a Delegated entry when the
			// new contact is not the current one.
			set
			{
				var oldValue = _contactId;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_contactId = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_workAmount")]
		[PromptName(WORKAMOUNT_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual double WorkAmount
		{
			get { return _workAmount; }
			// A changed amount adds Modified recipients unless the package is done, refreshes the
			// scheduling adapter, and alters PlanningAllocation and WorkAmountText.
			set
			{
				var oldValue = _workAmount;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(WORKAMOUNT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}

				this._workAmount = value;

				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(WORKAMOUNT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_isDone")]
		[PromptName(ISDONE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual bool? IsDone
		{
			get { return _isDone; }
			// Setting this to true on an attached object starts a chain. The state handler sets
			// DoneDate, whose own changed event adds a Done recipient entry, and may set
			// ProvisionDate. UpdateEventType then checks whether every work package of the
			// planning is done.
			set
			{
				var oldValue = _isDone;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISDONE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_isDone = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISDONE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}




		[FieldName("_doneDate")]
		[PromptName(DONEDATE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual DateTime? DoneDate
		{
			get { return _doneDate; }
			set
			{
				var oldValue = _doneDate;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(DONEDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_doneDate = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(DONEDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_name")]
		[PromptName(NAME_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true, maxSize: 255)]
		public virtual string Name
		{
			get { return _name; }
			// On a rename the state handler carries the new name into BudgetDescription only if
			// BudgetDescription still equals the old name. For example, renaming "A" to "B" turns
			// a budget text of "A" into "B", while "Custom" stays.
			set
			{
				var oldValue = _name;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_name = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_groupId")]
		[PromptName(GROUPID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual Guid GroupId
		{
			get { return _groupId; }
			// Group and GroupName look the group up again from the cache once this id differs from
			// the cached group's id. The group supplies the fallback prices.
			set
			{
				var oldValue = _groupId;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_groupId = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_costPerHour")]
		[PromptName(COSTPERHOUR_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual double? CostPerHour
		{
			get { return _costPerHour; }
			set
			{
				var oldValue = _costPerHour;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(COSTPERHOUR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
					{
						return;
					}
				}
				_costPerHour = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(COSTPERHOUR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}


		[FieldName("_secondaryCostPerHour")]
		[PromptName(SECONDARYCOSTPERHOUR_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual double? SecondaryCostPerHour
		{
			get { return _secondaryCostPerHour; }
            set
			{
				var oldValue = _secondaryCostPerHour;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(SECONDARYCOSTPERHOUR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
					{
						return;
					}
				}
				_secondaryCostPerHour = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(SECONDARYCOSTPERHOUR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_budgetDescription")]
		[PromptName(BUDGETDESCRIPTION_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false, maxSize: 255)]
		public virtual string BudgetDescription
		{
			get { return _budgetDescription; }
			set
			{
				var oldValue = _budgetDescription;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(BUDGETDESCRIPTION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_budgetDescription = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(BUDGETDESCRIPTION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_ordinalPosition")]
		[PromptName(ORDINALPOSITION_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual int OrdinalPosition
		{
			get { return _ordinalPosition; }
			set
			{
				var oldValue = _ordinalPosition;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_ordinalPosition = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_consecutiveNumber")]
		[PromptName(CONSECUTIVENUMBER_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual int ConsecutiveNumber
		{
			get { return _consecutiveNumber; }
			set
			{
				var oldValue = _consecutiveNumber;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_consecutiveNumber = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_isBilled")]
		[PromptName(ISBILLED_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual bool IsBilled
		{
			get { return _isBilled; }
			set
			{
				var oldValue = _isBilled;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_isBilled = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_isBillable")]
		[PromptName(ISBILLABLE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual bool IsBillable
		{
			get { return _isBillable; }
			set
			{
				var oldValue = _isBillable;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_isBillable = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}





		[FieldName("_provisionDate")]
		[PromptName(PROVISIONDATE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual DateTime? ProvisionDate
		{
			get { return _provisionDate; }
			set
			{
				var oldValue = _provisionDate;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROVISIONDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_provisionDate = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROVISIONDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_performedByContactId")]
		[PromptName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual Guid PerformedByContactId
		{
			get { return _performedByContactId; }
			set
			{
				var oldValue = _performedByContactId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_performedByContactId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_changedByContactId")]
		[PromptName(CHANGEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual Guid ChangedByContactId
		{
			get { return _changedByContactId; }
			set
			{
				var oldValue = _changedByContactId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_changedByContactId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_createdByContactId")]
		[PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual Guid CreatedByContactId
		{
			get { return _createdByContactId; }
			set
			{
				var oldValue = _createdByContactId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_createdByContactId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_createdDate")]
		[PromptName(CREATEDDATE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual DateTime CreatedDate
		{
			get { return _createdDate; }
			set
			{
				var oldValue = _createdDate;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_createdDate = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_changedDate")]
		[PromptName(CHANGEDDATE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual DateTime ChangedDate
		{
			get { return _changedDate; }
			set
			{
				var oldValue = _changedDate;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_changedDate = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// This setter writes the field directly, so a lock owner change raises no changing or
		/// changed events and triggers none of the handlers.
		/// </summary>
		[FieldName("_lockedBySid")]
		[PromptName(LOCKEDBYSID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true, maxSize: 255)]
		public override string LockedBySid
		{
			get { return _lockedBySid; }
			set { this._lockedBySid = value; }
		}

		[FieldName("_positionNumber")]
		[PromptName(POSITIONNUMBER_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual int PositionNumber
		{
			get { return _positionNumber; }
			set
			{
				var oldValue = _positionNumber;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(POSITIONNUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_positionNumber = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(POSITIONNUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_startReminderDateTime")]
		[PromptName(STARTREMINDERDATETIME_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual DateTime? StartReminderDateTime
		{
			get { return _startReminderDateTime; }
			set
			{
				var oldValue = _startReminderDateTime;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(STARTREMINDERDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_startReminderDateTime = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(STARTREMINDERDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_endReminderDateTime")]
		[PromptName(ENDREMINDERDATETIME_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual DateTime? EndReminderDateTime
		{
			get { return _endReminderDateTime; }
			set
			{
				var oldValue = _endReminderDateTime;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ENDREMINDERDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_endReminderDateTime = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ENDREMINDERDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_mindMapNodeId")]
		[PromptName(MINDMAPNODEID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual Guid? MindMapNodeId
		{
			get { return _mindMapNodeId; }
			set
			{
				var oldValue = _mindMapNodeId;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPNODEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_mindMapNodeId = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPNODEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// Status resolves this id through the project's work-package statuses. SetState changes
		/// the status by moving the package between status lists, not by writing this id here.
		/// </summary>
		[FieldName("_planningReservationStatusId")]
		[PromptName(PLANNINGRESERVATIONSTATUSID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual Guid PlanningReservationStatusId
		{
			get { return _planningReservationStatusId; }
			set
			{
				var oldValue = _planningReservationStatusId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONSTATUSID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_planningReservationStatusId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONSTATUSID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_projectId")]
		[PromptName(PROJECTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual Guid? ProjectId
		{
			get { return _projectId; }
			set
			{
				var oldValue = _projectId;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_projectId = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_dueDate")]
		[PromptName(DUEDATE_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual DateTime? DueDate
		{
			get { return _dueDate; }
			set
			{
				var oldValue = _dueDate;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(DUEDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_dueDate = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(DUEDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_cardPositionNumber")]
		[PromptName(CARDPOSITIONNUMBER_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual int CardPositionNumber
		{
			get { return _cardPositionNumber; }
			set
			{
				var oldValue = _cardPositionNumber;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CARDPOSITIONNUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_cardPositionNumber = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CARDPOSITIONNUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_positionOrderedByContact")]
		[PromptName(POSITIONORDEREDBYCONTACT_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual int? PositionOrderedByContact
		{
			get { return _positionOrderedByContact; }
			set
			{
				var oldValue = _positionOrderedByContact;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(POSITIONORDEREDBYCONTACT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_positionOrderedByContact = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(POSITIONORDEREDBYCONTACT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// The StartTime setter writes here and turns DateTime.MinValue into null, so the package
		/// goes back to following the planning's start.
		/// </summary>
		[FieldName("_startDateTime")]
		[PromptName(STARTDATETIME_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual DateTime? StartDateTime
		{
			get { return _startDateTime; }
			set
			{
				var oldValue = _startDateTime;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_startDateTime = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_endDateTime")]
		[PromptName(ENDDATETIME_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual DateTime? EndDateTime
		{
			get { return _endDateTime; }
			set
			{
				var oldValue = _endDateTime;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_endDateTime = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_colorFlag")]
		[PromptName(COLORFLAG_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual int? ColorFlag
		{
			get { return _colorFlag; }
			set
			{
				var oldValue = _colorFlag;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(COLORFLAG_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_colorFlag = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(COLORFLAG_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_isCustomCostPerHour")]
		[PromptName(ISCUSTOMCOSTPERHOUR_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: false)]
		public virtual bool IsCustomCostPerHour
		{
			get { return _isCustomCostPerHour; }
			set
			{
				var oldValue = _isCustomCostPerHour;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISCUSTOMCOSTPERHOUR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_isCustomCostPerHour = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISCUSTOMCOSTPERHOUR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// When set, this ARGB integer takes precedence over the status color in Color.
		/// </summary>
		[FieldName("_customColor")]
		[PromptName(CUSTOMCOLOR_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual int? CustomColor
		{
			get { return _customColor; }
			set
			{
				var oldValue = _customColor;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CUSTOMCOLOR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_customColor = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CUSTOMCOLOR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_isRead")]
		[PromptName(ISREAD_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual bool? IsRead
		{
			get { return _isRead; }
			set
			{
				var oldValue = _isRead;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISREAD_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_isRead = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISREAD_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_assignedByContactId")]
		[PromptName(ASSIGNEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual Guid? AssignedByContactId
		{
			get { return _assignedByContactId; }
			set
			{
				var oldValue = _assignedByContactId;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ASSIGNEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_assignedByContactId = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ASSIGNEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_descriptionId")]
		[PromptName(DESCRIPTIONID_PROPERTYNAME)]
		[ColumnInfo(primaryKey: false, readOnly: true)]
		public virtual Guid? DescriptionId
		{
			get { return _descriptionId; }
			set
			{
				var oldValue = _descriptionId;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) { return; }
				}
				_descriptionId = value;
				if (IsAttached && (oldValue != value))
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

        
		/// <summary>
		/// Runs for this object's own property changes and also for its description's changes,
		/// which is why "TextRTF" is matched as a plain string. It turns each change into change
		/// states on the recipient collections.
		/// </summary>
		public void UpdateEventType(object sender,
			BusinessObjectPropertyValueChangedEventArgs e)
		{
			// In setup mode no reminders are recomputed and no recipients are recorded.
			if (BusinessObject.IsSetupMode) { return; }

			if ((e.PropertyName == NAME_PROPERTYNAME)
			    || (e.PropertyName == CONTACTID_PROPERTYNAME)
			    || (e.PropertyName == PLANNINGID_PROPERTYNAME)
			    || (e.PropertyName == PLANNINGRESERVATIONSTATUSID_PROPERTYNAME)
			    || (e.PropertyName == WORKAMOUNT_PROPERTYNAME)
			    || (e.PropertyName == STARTDATETIME_PROPERTYNAME)
			    || (e.PropertyName == ENDDATETIME_PROPERTYNAME)
			    || (e.PropertyName == "TextRTF"))
			{
				// Both reminders follow StartDateTime alone. When it has a value they take
				// StartDateTime and EndDateTime, so the end reminder can be null if only the start
				// is set. Otherwise both take the planning's dates, which are null without an
				// activity.
				StartReminderDateTime = this.StartDateTime.HasValue ? StartDateTime : PlanningStartDateTime;
                EndReminderDateTime = this.StartDateTime.HasValue ? EndDateTime : PlanningEndDateTime;

			}


			if ((e.PropertyName == NAME_PROPERTYNAME)
			    || (e.PropertyName == PLANNINGRESERVATIONSTATUSID_PROPERTYNAME)
			    || (e.PropertyName == WORKAMOUNT_PROPERTYNAME)
			    || (e.PropertyName == "TextRTF"))
			{
				// IsDone != true also covers null, so an undetermined done state is treated as not
				// done.
				if ((IsDone != true))
				{
					this.DefaultRecipients.Add(this.Resource, ChangeStates.Modified, e);
					this.AdditionalRecipients.Update(ChangeStates.Modified, e);
				}
			}
			else if ((e.PropertyName == DONEDATE_PROPERTYNAME)
			         || (e.PropertyName == PLANNINGID_PROPERTYNAME))
			{
				// The Done path passes no event args to the additional recipients. The revert path
				// records RevertDoneState for the resource and Modified with the args.
				if (IsDone == true)
				{
					this.DefaultRecipients.Add(this.Resource, ChangeStates.Done, e);
					this.AdditionalRecipients.Update(ChangeStates.Done);
				}
				else
				{
					this.DefaultRecipients.Add(this.Resource, ChangeStates.RevertDoneState, e);
					this.AdditionalRecipients.Update(ChangeStates.Modified, e);
				}
			}

			// Date changes add Modified entries even for a done package, unlike the name, status
			// and amount block above.
			if ((e.PropertyName == STARTDATETIME_PROPERTYNAME)
			    || (e.PropertyName == ENDDATETIME_PROPERTYNAME))
			{
				DefaultRecipients.Add(Resource, ChangeStates.Modified, e);
				AdditionalRecipients.Update(ChangeStates.Modified, e);
			}

			if (e.PropertyName == CONTACTID_PROPERTYNAME)
			{
				// Clearing the contact or assigning it to the current contact adds no Delegated
				// entry.
				if (ContactId.HasValue && (ContactId != Contact.CurrentContact.ContactId))
				{
					DefaultRecipients.Add(Resource, ChangeStates.Delegated, e);
				}
			}

			// Successor notification happens only when this change completed the last open work
			// package of the planning. The predicate passed is true for plannings that still have
			// at least one work package not done.
			if ((e.PropertyName == ISDONE_PROPERTYNAME) && IsDone == true && Planning != null)
			{
				if (Planning.WorkPackages.All(wp => wp.IsDone == true))
				{
					Planning.NotifySuccessors(ChangeStates.PredecessorWorkPackagesDone,
					                          p => !p.WorkPackages.All(wp => wp.IsDone == true));
				}
			}
            
        }

		/// <summary>
		/// Walks the planning's successors recursively. A successor whose Progress is not 100 gets
		/// the event recorded for each of its work packages' resources. A completed successor is
		/// passed over, and its own successors are visited instead. For example, with
		/// A→B(100%)→C(40%), C's packages are notified and B's are not.
		/// </summary>
		private void NotifySuccessors(ChangeStates eventType, Planning planning)
		{
			foreach (var successor in planning.GetSuccessors())
			{
				if (successor.Progress != 100)
				{
					foreach (
						var workPackage in
							successor.WorkPackages)
					{
						workPackage.DefaultRecipients.Add(
							workPackage.Resource, eventType);
					}
				}
				else
				{
					NotifySuccessors(eventType, successor);
				}
			}
		}

		/// <summary>
		/// The base handler runs first. When the new state is Deleted, a Deleted entry goes to the
		/// resource and to every additional recipient.
		/// </summary>
		protected override void OnStateChanged(BusinessObjectStateChangedEventArgs e)
		{
			base.OnStateChanged(e);
			if (e.CurrentState == BusinessObjectState.Deleted)
			{
				DefaultRecipients.Add(Resource, ChangeStates.Deleted);
				AdditionalRecipients.Update(ChangeStates.Deleted);
			}
		}

		#region Notification Interface

		public ElementTypes ElementType
		{
			get { return ElementTypes.WorkPackage; }
		}

		/// <summary>
		/// A new collection is built on every read, with the additional recipients added first and
		/// then the default ones. Adding to the returned collection does not change the two cached
		/// lists.
		/// </summary>
		public RecipientCollection Recipients
		{
			get
			{
				var recipients = new RecipientCollection(this);
				recipients.AddRange(AdditionalRecipients);
				recipients.AddRange(DefaultRecipients);
				return recipients;
			}
		}

		public RecipientCollection DefaultRecipients
		{
			get
			{
				// The default list is seeded with the current Resource at state None, so later Add
				// calls for the same resource record changes against an existing entry.
				if (_defaultRecipients == null)
				{
					_defaultRecipients = new RecipientCollection(this);
					_defaultRecipients.Add(Resource, ChangeStates.None);
				}
				return _defaultRecipients;
			}
		}

		public RecipientCollection AdditionalRecipients
		{
			get
			{
				if (_additionalRecipients == null)
				{
					// Filled from the project on first access. The project is resolved at that
					// moment, so the list reflects the project current at first use.
					_additionalRecipients = new RecipientCollection(this, true);
					
					_additionalRecipients.LoadAll(Project);
				}
				return _additionalRecipients;
			}
		}

		#endregion

		#endregion

		#region ISchedulingPlanning Members

		/// <summary>
		/// Clearing the cache is enough, because the Duration getter recomputes on its next read
		/// from the then-current StartTime, EndTime and Calendar.
		/// </summary>
		internal void UpdateDuration()
		{
			_duration = null;
		}

		/// <summary>
		/// The order matters. StartTime is set first and the cache is cleared, so the Duration
		/// passed on is recomputed from the new start and the existing end. For example, moving the
		/// start from Monday to Tuesday with a Friday end passes four working days instead of five.
		/// </summary>
		public void CalculateStart(DateTime startDate)
		{
			StartTime = startDate;
			UpdateDuration();
			if (_schedulingPlanning != null)
			{
				_schedulingPlanning.SetStartDateInternal(startDate, Duration, Constraint);
			}
		}

		/// <summary>
		/// Same order as CalculateStart: the new end is stored and the duration is recomputed
		/// before the adapter is told.
		/// </summary>
		public void CalculateEnd(DateTime endDate)
		{
			EndTime = endDate;
			UpdateDuration();
			if (_schedulingPlanning != null)
			{
				_schedulingPlanning.SetEndDateInternal(endDate, Duration, Constraint);
			}
		}

		/// <summary>
		/// Both dates are stored before the cache is cleared, so the duration handed to the adapter
		/// spans exactly startDate to endDate on the planning's calendar.
		/// </summary>
		public void CalculateDuration(DateTime startDate, DateTime endDate)
		{
			StartTime = startDate;
			EndTime = endDate;
			UpdateDuration();
			if (_schedulingPlanning != null)
			{
				_schedulingPlanning.SetDurationInternal(startDate, endDate, Duration, Constraint);
			}
		}

		#endregion

		#region Unread Comments (Report Properties)

		/// <summary>
		/// Gets the Unread Created Notes.
		/// </summary>
		/// <returns>
		/// Liste mit den neuen Kommentaren.
		/// </returns>
		public IEnumerable<string> UnreadComments
		{
			// The query is lazy and is evaluated on each enumeration. Entries run newest first and
			// look like "Name (short date time)" followed by a line break, two spaces and the
			// short description.
			get
			{
				return Notes
					.Where(n => !n.IsRead)
					.OrderByDescending(n => n.CreatedDateTime)
					.Select(
						n =>
						n.CreatedByName + " (" + n.CreatedDateTime.ToShortDateTimeString() + ")\r\n  " + n.ShortDescription);
			}
		}

		#endregion

		#region IBusinessObject Members

		#region IgnoreLock

		/// <summary>
		/// When set, IsLockable reports false and the base lock logic is bypassed for this
		/// instance.
		/// </summary>
		public bool IgnoreLock { get; set; }

		protected override bool IsLockable
		{
			get
			{
				return IgnoreLock ? false : base.IsLockable;
			}
		}

		public string PhantomId { get; set; }

		#endregion

		public bool HasDocuments
		{
			// Documents rebuilds its list by scanning all project documents on every call, so this
			// check costs a full scan.
			get { return Documents.Count > 0; }
		}



		public bool HasPlanningReservations
		{
			// Constant false for this class.
			get { return false; }
		}

		#endregion

		#region Zugeordneted Personen (Report Properties)

		/// <summary>
		/// Gets the name of the contact who performed the workpackage.
		/// </summary>
		/// <returns>
		/// Contactname.
		/// </returns>
		[PromptName("PerformedByName")]
		[MemberVisibility(Section.Report | Section.Grid)]
		public string PerformedByName
		{
			get
			{
				if (PerformedBy != null && PerformedBy.DisplayName != null)
				{
					return PerformedBy.DisplayName;
				}
				else
				{
					return string.Empty;
				}
			}
		}

		[MemberVisibility(Section.Report | Section.Grid)]
		public Contact PerformedBy
		{
			get
			{
				// The cached contact is replaced whenever its id no longer equals
				// PerformedByContactId, including after the Resource setter moved the performer.
				if (_performedBy == null || _performedBy.ContactId != PerformedByContactId)
				{
					_performedBy = BusinessObjectCache.GetContactById(PerformedByContactId);
				}
				return _performedBy;
			}
		}

		#region Status Report Properties

		/// <summary>
		/// Gets the name of the work packages's status.
		/// </summary>
		/// <returns>
		/// Statusname.
		/// </returns>
		[MemberVisibility(Section.Report | Section.Grid)]
		public string StatusName
		{
			get { return (Status == null) ? string.Empty : Status.Name; }
		}

		#endregion

		/// <summary>
		/// Gets the arbeitspaket color.
		/// </summary>
		/// <value>The color.</value>
		[MemberVisibility(Section.Report | Section.Grid)]
		public Color Color
		{
			get
			{
				// Color choice order: the custom ARGB value, then the status color, then
				// Transparent when no status resolves.
				if (CustomColor.HasValue)
				{
					return Color.FromArgb(CustomColor.Value);
				}
				return Status != null ? Color.FromArgb(Status.Color) : Color.Transparent;
			}
		}

		public PlanningReservationStatus Status
		{
			get
			{
				// The status is looked up again only when the cache is empty or stale. Without a
				// project, whatever status was cached before is returned unchanged.
				if (_status == null || _status.PlanningReservationStatusId != PlanningReservationStatusId)
				{
					if (Project != null)
					{
						_status = Project.WorkPackageStatuses[PlanningReservationStatusId];
					}
				}
				return _status;
			}
		}

		#region mind map node

		[MemberVisibility(Section.Report | Section.Grid)]
		public MindMapNode MindMapNode
		{
			get
			{
				// Searches each mind map of the project and stops at the first map whose Nodes
				// lookup yields a non-null node. Without a node id or a project, the previously
				// cached node is kept.
				if (_mindMapNode == null || _mindMapNode.MindMapNodeId != MindMapNodeId)
				{
					if (MindMapNodeId.HasValue && Project != null)
					{
						foreach (var mindMap in Project.MindMaps)
						{
							_mindMapNode = mindMap.Nodes[MindMapNodeId.Value];
							if (_mindMapNode != null)
							{
								break;
							}
						}
					}
				}
				return _mindMapNode;
			}
		}

		#endregion

		[FieldName("_parent")]
		public Project Project
		{
			get
			{
				// Reloaded through FindParentProject whenever nothing is cached or the cached
				// project's id differs from ProjectId. This also drops a project injected by
				// LoadFromResultSet if the ids disagree.
				if (_project == null || _project.ProjectId != ProjectId)
				{
					_project = FindParentProject();
				}
				return _project;
			}
		}

		public Group Group
		{
			get
			{
				// Unlike Status, this lookup runs even for Guid.Empty, so the result depends on
				// what the group cache returns for that key.
				if (_group == null || _group.GroupId != GroupId)
				{
					_group = BusinessObjectCache.Groups[GroupId];
				}
				return _group;
			}
		}

		#region Report-Properties

		[MemberVisibility(Section.Report | Section.Grid)]
		[PromptName("Unit")]
		public string Unit
		{
			get { return ResourceManager.GetString("RESOURCECONTACT_UNIT"); }
		}

		[MemberVisibility(Section.Report | Section.Grid)]
		[PromptName("GroupName")]
		public string GroupName
		{
			get
			{
				return Group != null ? Group.Name : string.Empty;
			}
		}



		/// <summary>
		/// Gets a value indicating whether the workpackage is assigned to a planning.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if the workpackage assigned to a planning; otherwise, <c>false</c>.
		/// </value>
		[MemberVisibility(Section.Report | Section.Grid)]
		public bool IsAssignedToActivity
		{
			get { return (Planning != null); }
		}

		[MemberVisibility(Section.Report | Section.Grid)]
		public Planning Planning
		{
			// The Activity setter only ever stores Planning instances, so this cast holds for
			// values set through it or through the project lookup.
			get { return (Activity != null) ? (Planning) Activity : null; }
		}

		#endregion

		#region Description

		/// <summary>
		/// Loaded once. For a stored object it queries the description by DescriptionId. If none is
		/// found, or the object is new, a fresh description is created, its id is stored through
		/// the notified setter and it is added to the model. UpdateEventType is then subscribed so
		/// text edits produce notifications.
		/// </summary>
		public override Description InnerDescription
		{
			get
			{
				if (_innerDescription == null)
				{
					if (!IsCreated)
					{
						// The data model is locked for the query so that concurrent description
						// loads do not query the shared model at the same time.
						lock (DataModel)
						{
							_innerDescription = DataModel.GetQueryable<Description>().FirstOrDefault(d => d.DescriptionId == DescriptionId);
						}
					}
					if (_innerDescription == null)
					{
						_innerDescription = new Description();
						DescriptionId = _innerDescription.DescriptionId;
						DataModel.Add(_innerDescription);
					}

					// This subscription is what lets a "TextRTF" change reach UpdateEventType. It
					// is attached only once, inside the null check.
					_innerDescription.PropertyValueChanged += UpdateEventType;
				}
				return _innerDescription;
			}
		}

		[MemberVisibility(Section.Web)]
		public string DescriptionHTML
		{
			// Any read or write through these wrappers forces InnerDescription to load or create
			// the description first.
			get { return InnerDescription.TextHTML; }
			set { InnerDescription.TextHTML = value; }
		}


		[MemberVisibility(Section.Report | Section.Grid | Section.Detail | Section.Web)]
		public string DescriptionRTF
		{
			get { return InnerDescription.TextRTF; }
			set { InnerDescription.TextRTF = value; }
		}

		/// <summary>
		/// Kommentar
		/// </summary>
		[MemberVisibility(Section.Report | Section.Grid | Section.Web)]
		public string Description
		{
			get { return InnerDescription.Text; }
			set { InnerDescription.Text = value; }
		}

		#endregion

		#region Note Relation

		[MemberVisibility(Section.Report | Section.Grid)]
		public int NotesCount
		{
			get { return ReportNotes.Count; }
		}

		[MemberVisibility(Section.Report | Section.Grid)]
		public BusinessObjectList<PlanningReservationNoteRel> ReportNotes
		{
			get { return Notes; }
		}

		#region Read Note

		/// <summary>
		/// Joins read markers to this package's note relations, keeping markers created by the
		/// current contact whose ObjectId matches a relation id. A created object keeps the empty
		/// list.
		/// </summary>
		internal BusinessObjectList<ReadObject> ReadWorkPackageNotes
		{
			get
			{
				if (_readNoteRelationObjects == null)
				{
					_readNoteRelationObjects = new BusinessObjectList<ReadObject>();
					if (!IsCreated)
					{
						var authenticatedContact = Contact.CurrentContact;
						_readNoteRelationObjects = DataModel.GetLoader<ReadObject>()
							.Join<PlanningReservationNoteRel, Guid>(relation => relation.PlanningReservationNoteRelId,
							                                        readObject => readObject.ObjectId ,
																	readObject => readObject.CreatedByContactId == authenticatedContact.ContactId,
																	relation => relation.PlanningReservationId == PlanningReservationId);
						
					}
				}
				return _readNoteRelationObjects;
			}
		}

		#endregion

		/// <summary>
		/// Shared cache with PlanningReservationNotes: whichever getter runs first decides how
		/// _notes is filled. Here the project's loaded note relations are preferred over a database
		/// query, and the result is sorted and parented. Its notes are registered with project
		/// notifications, and the insert and remove handlers are attached once.
		/// </summary>
		public BusinessObjectList<PlanningReservationNoteRel> Notes
		{
			get
			{
				if (_notes == null)
				{
					_notes = new BusinessObjectList<PlanningReservationNoteRel>();
					if (!IsCreated)
					{
						_notes = Project != null
							? new BusinessObjectList<PlanningReservationNoteRel>(Project.WorkPackageNotes.Where(relation => relation.PlanningReservationId == PlanningReservationId))
							: DataModel.GetLoader<PlanningReservationNoteRel>().Where(relation => relation.PlanningReservationId == PlanningReservationId);
						_notes.Sort();
						_notes.SetParentBusinessObject(this);
					}
					// This also runs for created objects, but their list is still empty at this
					// point, so nothing is registered.
					if (Project != null)
					{
						foreach (var noteRelation in _notes)
						{
							Project.Notifications.Add(noteRelation.InnerNote);
						}
					}
					// Once attached, every later Add or Remove on the list persists or deletes
					// through DataModel via the two handlers below.
					_notes.Inserted += _notes_Inserted;
					_notes.Removed += _notes_Removed;
				}

				return _notes;
			}
		}

		[MemberVisibility(Section.Report | Section.Grid)]
		public string LastNote
		{
			get
			{
				// Reading LastNote sorts the shared list in place as a side effect, then returns
				// the note of the last element after sorting.
				if (PlanningReservationNotes.Count > 0)
				{
					PlanningReservationNotes.Sort();
					return PlanningReservationNotes[PlanningReservationNotes.Count - 1].InnerNote.Note;
				}
				return string.Empty;
			}
		}

		[MemberVisibility(Section.Report | Section.Grid)]
		public string LastNoteRTF
		{
			get
			{
				if (PlanningReservationNotes.Count > 0)
				{
					PlanningReservationNotes.Sort();
					return PlanningReservationNotes[PlanningReservationNotes.Count - 1].InnerNote.NoteRTF;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Fills the same _notes field as Notes, but always through the data loader. It sets the
		/// parent on each relation and skips the project notification registration that Notes
		/// performs.
		/// </summary>
		public BusinessObjectList<PlanningReservationNoteRel> PlanningReservationNotes
		{
			get
			{
				if (_notes == null)
				{
					_notes = DataModel.GetLoader<PlanningReservationNoteRel>().Where(relation => relation.PlanningReservationId == PlanningReservationId);
					_notes.Sort();
					foreach (var relPlanningReservationNoteRel in _notes)
					{
						relPlanningReservationNoteRel.SetParentBusinessObject(this);
					}
					_notes.Inserted += _notes_Inserted;
					_notes.Removed += _notes_Removed;
				}

				return _notes;
			}
		}

			/// <summary>
			/// A relation added to the list is stamped with this package's id and parent, and both
			/// the relation and its inner note are queued in the data model. It is therefore saved
			/// with the next SaveChanges of that model.
			/// </summary>
			private void _notes_Inserted(object sender, ObserverListInsertEventArgs<PlanningReservationNoteRel> e)
			{
				e.Item.PlanningReservationId = PlanningReservationId;
				e.Item.SetParentBusinessObject(this);
				DataModel.Add(e.Item);
				DataModel.Add(e.Item.InnerNote);

				// Project notifications and trace entries are written for every application except
				// GarraTo itself.
				if (AppConfig.Application != AppKeys.GarraTo
				    && Project != null)
				{
					Project.Notifications.Add(e.Item.InnerNote);

					Project.AddTraceEntry("Note", e.Item).ChangedValue = e.Item.Note;
				}
			}


			/// <summary>
			/// Removing a relation deletes it and its note, and then either drops the matching
			/// "Note" trace or records an ObjectState trace.
			/// </summary>
			private void _notes_Removed(object sender, ObserverListRemoveEventArgs<PlanningReservationNoteRel> e)
			{
				DataModel.Delete(e.Item);
				if (e.Item.InnerNote != null)
				{
					DataModel.Delete(e.Item.InnerNote);
				}
				RemoveNoteRelationTraceEntry(e.Item);
			}

		#endregion

		#region Scheduling Reservation

		[MemberVisibility(Section.Grid)]
		[PromptName("StateImage")]
		public Image StateImage
		{
			get
			{
				if (IsDone == true)
				{
					return IQResourceManager.ImagesResources.GetImage("DONE");
				}
				return null;
			}
		}

		[PromptName("ResourceDisplayNameOrDefault")]
		public string ResourceDisplayNameOrDefault
		{
			get
			{
				return Resource != null ? Resource.DisplayName : ResourceManager.GetString("SELECT_RESOURCE");
			}
		}

		[MemberVisibility(Section.Report | Section.Grid)]
		[PromptName("ResourceImage", "Image")]
		public Image ResourceImage
		{
			get { return Resource != null ? Resource.DecryptedImage : BusinessObjectIcons.defaultContactImage; }
		}

		/// <summary>
		/// Gets a value indicating whether the resource is the current contact.
		/// </summary>
		public bool AssignedToMe
		{
			get
			{
				if (Resource != null)
				{
					var user = Contact.CurrentContact;
					return Resource.ContactId == user.ContactId;
				}
				else
				{
					return false;
				}
			}
		}


		[MemberVisibility(Section.Report | Section.Grid)]
		[PromptName("ResourceDisplayName")]
		public string ResourceDisplayName
		{
			get
			{
				return Resource != null ? Resource.DisplayName : string.Empty;
			}
		}

		[MemberVisibility(Section.Report | Section.Grid)]
		[PromptName("PlanningName")]
		public string PlanningName
		{
			get
			{
				return (Activity != null) ? Activity.Name : string.Empty;
			}
		}


		[MemberVisibility(Section.Report | Section.Grid)]
		[PromptName("PlanningStartDateTime")]
		public DateTime? PlanningStartDateTime
		{
			get
			{
				return Activity != null ? (DateTime?)Activity.StartTime : null;
			}
		}

		[MemberVisibility(Section.Report | Section.Grid)]
		[PromptName("PlanningEndDateTime")]
		public DateTime? PlanningEndDateTime
		{
			get
			{
				return Activity != null ? (DateTime?)Activity.EndTime : null;
			}
		}

		/// <summary>
		/// Percentage of working time covered by the work amount. For example, 20 hours of work
		/// over a 40-hour duration gives 20 / 40 × 100 = 50. A zero duration, which also covers a
		/// missing calendar or reversed dates, returns 0 instead of dividing.
		/// </summary>
		public double PlanningAllocation
		{
			get
			{
				if (Duration == TimeSpan.Zero)
				{
					return 0;
				}

				return WorkAmount / Duration.TotalHours * 100;
			}
		}

		#endregion

		#endregion

		#region Constructors

		/// <summary>
		/// All three arguments are checked before any state is touched. The chained parameterless
		/// constructor has already assigned the new id.
		/// </summary>
		public PlanningReservation(
			IGanttModel model,
			Planning activity,
			Contact resource)
			: this()
		{
			if (model == null)
			{
				throw new ArgumentNullException("model", "The model of a reservation cannot be null !");
			}
			if (activity == null)
			{
				throw new ArgumentNullException("activity", "The activity of the reservation cannot be null !");
			}
			if (resource == null)
			{
				throw new ArgumentNullException("resource", "The resource of the reservation cannot be null !");
			}
			
			InitPlanningReservation(model, activity, resource);
		}
	
		/// <summary>
		/// The cache fields are written directly, then the ids go through the notified setters, and
		/// ProjectId is copied from the planning. Neither planning nor resource is null-checked
		/// here. SetGanttModel throws for a null model after the ids are already set.
		/// </summary>
		public void InitPlanningReservation(IGanttModel model, Planning planning, Contact resource)
		{
			_activity = planning;
			_resource = resource;
			ContactId = resource.ContactId;
			PlanningId = planning.PlanningId;
			ProjectId = planning.ProjectId;
			SetGanttModel(model);
		}

		public PlanningReservation()
		{
			// Each new instance gets a fresh key. Loaded instances receive their stored key
			// through the private setter or field mapping.
			_planningReservationId = Guid.NewGuid();
		}

		public PlanningReservation(BusinessObject parent)
			: this()
		{
			SetParentBusinessObject(parent);
		}

		/// <summary>
		/// Marking the object Created makes the lazy loaders treat it as new: the note, read-note
		/// and description getters then skip their database queries.
		/// </summary>
		public PlanningReservation(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ObjectState = BusinessObjectState.Created;
		}

		/// <summary>
		/// A new data model instance is created for each call, so loaders from separate calls do
		/// not share a context.
		/// </summary>
		public static BusinessObjectDataLoader<PlanningReservation> GetLoader()
		{
			return new GarraToPMModel().GetLoader<PlanningReservation>();
		}

		/// <summary>
		/// The defaults are written to the fields directly, so no events fire while initializing.
		/// Not done and billable, budget text of a single space, Units 1. The state handler is
		/// subscribed before UpdateEventType.
		/// </summary>
		protected override void Init()
		{
			base.Init();

			_workAmount = 0;
			_isDone = false;
			_isBillable = true;
			_budgetDescription = " ";
			Info = string.Empty;
			Units = 1;

			this.PropertyValueChanged += PlanningReservation_PropertyValueChanged;
			this.PropertyValueChanged += UpdateEventType;
		}

		#endregion

		#region BusinessObject Overrides

		/// <summary>
		/// Returns the first matching text in a fixed order: base fields, resource, work amount,
		/// group name, activity dates, then note contents. The work amount and date checks are
		/// case-sensitive, while the group name comparison lowercases both sides. Null means no
		/// match.
		/// </summary>
		public override string ContainsString(string searchString)
		{
			var ret = base.ContainsString(searchString);
			if ((ret == null) && Resource != null)
			{
				ret = Resource.ContainsString(searchString);
			}
			if ((ret == null) && WorkAmount.ToString().Contains(searchString))
			{
				ret = WorkAmount.ToString();
			}
			// GroupName is never null because it returns an empty string without a group, and an
			// empty string matches only an empty search string.
			if ((ret == null) && GroupName.ToString().ToLower().Contains(searchString.ToLower()))
			{
				ret = GroupName.ToString();
			}
			if (ret == null && _activity != null)
			{
				// Both date checks run. When the search text occurs in both the start and end
				// text, the end date string wins because it is assigned second.
				if (_activity.StartDateTime.ToString().Contains(searchString))
				{
					ret = _activity.StartDateTime.ToString();
				}
				if (_activity.EndDateTime.ToString().Contains(searchString))
				{
					ret = _activity.EndDateTime.ToString();
				}

			}
			// Notes are searched last and only while nothing has matched. The loop stops at the
			// first note whose content matches.
			if (ret == null)
			{
				foreach (var note in Notes)
				{
					ret = note.InnerNote.ContainsString(searchString);
					if (ret != null) { break; }
				}
			}
			return ret;
		}

		public override void OnSaving()
		{
			// The email-relation cleanup runs after the base saving logic and only when a project
			// is resolvable.
			base.OnSaving();
			//if a reservation is being deleted we need to delete the relations too (emails)
			if (IsDeleted && Project != null)
			{
				// Every email relation of the project whose ObjectId is this reservation's id is
				// queued for deletion in the same model.
				DataModel.Delete(Project.EmailRelations.Where(relation => relation.ObjectId == PlanningReservationId));
			}
		}

		public override void OnSaved()
		{
			base.OnSaved();
			if (AppConfig.Application != AppKeys.GarraTo && !BusinessObject.IsSetupMode)
			{
				// The mail-client synchronization is queued asynchronously after the save and is
				// skipped in GarraTo and in setup mode.
				IQAppDomain.BeginInvoke(() => OutlookElement.UpdateSynchronization(this));
			}
		}

		#region Notes

		/// <summary>
		/// Removal either undoes the insert trace or records a removal. If a "Note" trace exists
		/// for the relation it is deleted and nothing else is logged. Otherwise an ObjectState
		/// trace entry is added to the project.
		/// </summary>
		private void RemoveNoteRelationTraceEntry(PlanningReservationNoteRel noteRelation)
		{
			ProjectTrace trace = GetNoteTrace("Note", noteRelation);
			if (trace != null)
			{
				DataModel.Delete(trace);
				return;
			}
			if (Project != null)
			{
				Project.AddTraceEntry("ObjectState", noteRelation);
			}
		}

		/// <summary>
		/// The changed-field name is taken from the relation type's property through reflection, so
		/// the property must exist on the relation type. The query then filters traces by project,
		/// field name and relation id and returns the first one, or null.
		/// </summary>
		private ProjectTrace GetNoteTrace(string propertyName,
		                                                 PlanningReservationNoteRel noteRelation)
		{
			var pInfo = noteRelation.GetType().GetProperty(propertyName);

			return (from t in ProjectTrace.GetLoader().LoadAll<bool>(t => t.ProjectId == ProjectId
			                                                              && t.ChangedField == pInfo.Name
			                                                              && t.BusinessObjectId == noteRelation.PlanningReservationNoteRelId)
			        select t).FirstOrDefault();
		}

		#endregion

		/// <summary>
		/// Setzt alle Noten des Arbeitspakets auf gelesen.
		/// </summary>
		public void SetNotesAsRead()
		{
			// An empty note list returns before any context is opened, so nothing is saved.
			if (this.Notes.Count == 0)
			{
				return;
			}
			
			// Locking on the instance serializes concurrent calls for the same package, so they do
			// not add duplicate read markers.
			lock (this)
			{
				using (var context = new GarraToPMModel())
				{
					foreach (var note in this.Notes.Where(n => !n.IsRead))
					{
						var readObject = ReadObject.GetReadState(note);

						context.Add(readObject);

						if (Project != null)
						{
							// The note id is also removed from the project's unread set so that
							// project-level counters match without reloading.
							Project.UnreadWorkPackageNotes.Remove(note.PlanningReservationNoteRelId);
						}
					}
					// All read markers are saved in one call on a separate data model, independent
					// of this object's own DataModel.
					context.SaveChanges();
				}
			}
		}

		/// <summary>
		/// done selects the last status of the project's status list and not-done selects the
		/// first. The package is moved from the old status's list to the new one only when they
		/// differ. Without a project or with no statuses, nothing changes.
		/// </summary>
		public void SetState(bool done)
		{
			if (Project == null || Project.WorkPackageStatuses.Count == 0)
			{
				return;
			}

			PlanningReservationStatus oldStatus = Status;
			PlanningReservationStatus newStatus = Project != null ? (done ? Project.WorkPackageStatuses.Last() : Project.WorkPackageStatuses.First()) : Status;

			if (oldStatus == null && newStatus == null)
			{
				return;
			}

			// If the new status is already the current one, nothing is moved, so a repeated call
			// with the same flag leaves the lists unchanged.
			if (oldStatus != newStatus)
			{
				if (oldStatus != null)
				{
					oldStatus.WorkPackages.Remove(this);
				}
				newStatus.WorkPackages.Add(this);
			}
		}

		#region ISchedulingReservation Members

		/// <summary>
		/// The model is always stored. Either adapter bound to another model is discarded so its
		/// getter rebuilds it against the new model. The null check runs before anything is
		/// changed.
		/// </summary>
		public void SetGanttModel(IGanttModel model)
		{
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}

			_model = model;

			if (_schedulingPlanning != null && _schedulingPlanning.GanttModel != model)
			{
				_schedulingPlanning = null;
			}

			if (_schedulingReservation != null && _schedulingReservation.GanttModel != model)
			{
				_schedulingReservation = null;
			}
		}

		public void SetIsInModel(bool isInModel)
		{
			_inModel = isInModel;
		}

		/// <summary>
		/// First derives dependent values for the changed property. It then resets the planning's
		/// cache on every change, forwards the event to the scheduling adapter if one exists, and
		/// refreshes that adapter for name and work amount changes.
		/// </summary>
		private void PlanningReservation_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case ISDONE_PROPERTYNAME:
					if (IsDone == true)
					{
						// Writing DoneDate here raises a nested changed event, so UpdateEventType
						// sees a DONEDATE change before it sees the original IsDone change.
						DoneDate = DateTime.Now;

						// The provision date is stamped only once, for unbilled work. A package
						// already billed, or one that already has a date, keeps its value.
						if (ProvisionDate == null && IsBilled == false)
						{
							ProvisionDate = DateTime.Now;
						}
					}
					else
					{
						DoneDate = null;
					}
					break;

				case NAME_PROPERTYNAME:
					if (BudgetDescription == e.OldValue as string)
					{
						BudgetDescription = e.NewValue as string;
					}
					break;

				case CONTACTID_PROPERTYNAME:
					// With current contact C: assigning contact X≠C sets AssignedBy to C.
					// Assigning C while AssignedBy is C clears it. Assigning C while AssignedBy is
					// some other contact leaves it unchanged. Clearing ContactId changes nothing.
					Guid authContactId = Contact.CurrentContact.ContactId;
					if (ContactId.HasValue && (ContactId != authContactId))
					{
						AssignedByContactId = authContactId;
					}
					if ((ContactId.HasValue && (ContactId == authContactId)) && (AssignedByContactId.HasValue && (AssignedByContactId == authContactId)))
					{
						AssignedByContactId = null;
					}
					break;
			}

			// Any property change invalidates the parent planning's cached aggregates, for example
			// totals over its work packages.
			if (Planning != null)
			{
				Planning.ResetCache();
			}

			if (_schedulingPlanning != null)
			{
				_schedulingPlanning.SchedulingBusinessObject_PropertyValueChanged(sender, e);
				if (e.PropertyName == NAME_PROPERTYNAME || e.PropertyName == WORKAMOUNT_PROPERTYNAME)
				{
					_schedulingPlanning.OnRefresh(e);
				}
			}
		}

		public override Image GetMemberIcon(Size size)
		{
			return BusinessObjectIcons.WorkPackage.ResizeImage(size, true);
		}

		#endregion

		#region ToString

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current object.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current object.
		/// </returns>
		public override string ToString()
		{
			return Name;
		}

		#endregion

		/// <summary>
		/// Without work-package modify permission on the project, the base lock is not taken at
		/// all. Without a project, the base lock runs.
		/// </summary>
		protected override void LockObject()
		{
			if (Project != null && !Project.Permission.WorkPackageModifyAllowed)
			{
				return;
			}

			base.LockObject();
		}

		#region hooks

		/// <summary>
		/// Runs after the base copy. The order is recipients, document links, notes, then
		/// description, each taken from the source. The source must be a PlanningReservation: any
		/// other type yields null here, and the helpers dereference it.
		/// </summary>
		public override void CopyHook<T>(T sourceObject)
		{
			base.CopyHook(sourceObject);

			PlanningReservation sourceWorkPackage = sourceObject as PlanningReservation;

			if (Resource != null)
			{
				DefaultRecipients.Add(Resource, ChangeStates.ResourceAdded);
			}

			CopyDocumentLinks(sourceWorkPackage);

			CopyNotes(sourceWorkPackage);

			CopyDescription(sourceWorkPackage);
		}

		/// <summary>
		/// The copied description replaces this object's own and gets the same UpdateEventType
		/// subscription that InnerDescription adds. It is added to this model, and its id is stored
		/// through the notified setter.
		/// </summary>
		private void CopyDescription(PlanningReservation sourceWorkPackage)
		{
			_innerDescription = sourceWorkPackage.InnerDescription.Copy<Description>();
			_innerDescription.PropertyValueChanged += UpdateEventType;

			DataModel.Add(_innerDescription);
			DescriptionId = _innerDescription.DescriptionId;
		}

		private void CopyNotes(PlanningReservation sourceWorkPackage)
		{
			// Each copy is added through Notes, so the Inserted handler stamps it with this
			// package's id and parent and queues the relation and its note in this data model.
			foreach (var noteRelation in sourceWorkPackage.Notes)
			{
				PlanningReservationNoteRel newRelation = new PlanningReservationNoteRel(this);
				newRelation.SetDataModel(DataModel);
				newRelation = noteRelation.Copy<PlanningReservationNoteRel>();
				Notes.Add(newRelation);
			}
		}

		/// <summary>
		/// Only documents of the same project get a link to the copy, and only when the project
		/// allows document changes. The source list is materialised first because Documents is
		/// rebuilt on each read.
		/// </summary>
		private void CopyDocumentLinks(PlanningReservation sourceWorkPackage)
		{
			if (Project == null || !Project.Permission.DocumentModifyAllowed) { return; }

			foreach (Document document in sourceWorkPackage.Documents.ToList())
			{
				if (document.Project == Project)
				{
					document.AddBusinessObjectLink(this, null);
				}

			}
		}

		#endregion

		/// <summary>
		/// Price precedence: no budget read permission (when checked) gives 0, then the own
		/// CostPerHour, then the group's purchase price, then 0. For example, a null CostPerHour
		/// with a group price of 80 returns 80.
		/// </summary>
		public double GetPricePerUnit(bool usePermission)
		{
			if (usePermission && Project != null && !Project.Permission.BudgetReadAllowed)
			{
				return 0;
			}

			if (CostPerHour.HasValue)
			{
				return CostPerHour.Value;
			}

			if (Group != null)
			{
				if (Group.PurchasePrice.HasValue)
				{
					return Group.PurchasePrice.Value;
				}
			}

			return 0;
		}

		/// <summary>
		/// Without budget modify permission, the call is ignored and gives no signal to the caller.
		/// IsCustomCostPerHour is not touched here.
		/// </summary>
		public void SetPricePerUnit(double value, bool usePermission)
		{
			if (usePermission && Project != null && !Project.Permission.BudgetModifyAllowed)
			{
				return;
			}

			CostPerHour = value;
		}

		/// <summary>
		/// Mirrors GetPricePerUnit, using SecondaryCostPerHour and the group's disposition price.
		/// </summary>
		public double GetSecondaryPricePerUnit(bool usePermission)
		{
			if (usePermission && Project != null && !Project.Permission.BudgetReadAllowed)
			{
				return 0;
			}

			if (SecondaryCostPerHour.HasValue)
			{
				return SecondaryCostPerHour.Value;
			}

			if (Group != null)
			{
				if (Group.DispositionPrice.HasValue)
				{
					return Group.DispositionPrice.Value;
				}
			}

			return 0;
		}
		/// <summary>
		/// Mirrors SetPricePerUnit for the secondary cost, with the same silent return when budget
		/// modify permission is missing.
		/// </summary>
		public void SetSecondaryPricePerUnit(double value, bool usePermission)
		{
			if (usePermission && Project != null && !Project.Permission.BudgetModifyAllowed)
			{
				return;
			}

			SecondaryCostPerHour = value;
		}

		#region ISchedulingPlanning Members

		/// <summary>
		/// The planning's cache is reset only when a scheduling adapter exists for this package.
		/// </summary>
		public void ResetCache()
		{
			if (_schedulingPlanning != null)
			{
				_schedulingPlanning.ResetCache();
				if (Planning != null)
				{
					Planning.ResetCache();
				}
			}
		}



		/// <summary>
		/// True when the given time lies outside the planning's span. For example, with a planning
		/// from the 1st to the 10th, the 12th and the prior 30th are critical, while the 5th is
		/// not. DateTime.MinValue and a missing planning give false.
		/// </summary>
		public bool IsTimeCritical(DateTime dateTime)
		{
			return dateTime != DateTime.MinValue && Planning != null
			       && (Planning.EndDateTime < dateTime || Planning.StartTime > dateTime);
		}

		#endregion

		/// <summary>
		/// Returns the lazily created adapter, so repeated conversions of one instance yield the
		/// same object until SetGanttModel discards it.
		/// </summary>
		public static implicit operator SchedulingReservation(PlanningReservation reservation)
		{
			return reservation.SchedulingReservation;
		}

		/// <summary>
		/// Builds a stand-alone planning from a copy of this package. An ASAP constraint is dated
		/// at its start. Missing dates become DateTime.MinValue. The result is marked Unchanged and
		/// holds a clone of this package as its only added work package.
		/// </summary>
		public static implicit operator Planning(PlanningReservation reservation)
		{
			var planning = reservation.Copy<Planning>();
			planning.ConstraintDate = reservation.StartDateTime;
			planning.ConstraintType = 0;
			// With both own dates set, the duration comes from the standard calendar between them,
			// for example 1st 08:00 to 3rd 17:00. Otherwise it comes from this package's Duration,
			// which uses the planning's calendar.
			planning.Duration = reservation.StartDateTime.HasValue && reservation.EndDateTime.HasValue
				? PrineNex.Common.Gantt.WorkCalendar.Standard.WorkBetween(reservation.StartDateTime.Value, reservation.EndDateTime.Value)
				: reservation.Duration;
			planning.EndDateTime = reservation.EndDateTime ?? DateTime.MinValue;
			planning.Milestone = false;
			planning.ObjectState = BusinessObjectState.Unchanged;
			planning.StartDateTime = reservation.StartDateTime ?? DateTime.MinValue;
			((List<PlanningReservation>)planning.WorkPackages).Add(reservation.Clone<PlanningReservation>());
			return planning;
		}


		#endregion

		#region ISchedulingReservation

		/// <summary>
		/// Gets the activity.
		/// </summary>
		/// <value>The activity.</value>
		public IActivity Activity
		{
			get
			{
				//Wenn die Ressource vom Result Set kommt, Cache nicht benutzen!!!
				if (_fromResultSet)
				{
					// A result-set object is given exactly the planning that was loaded with it,
					// and never one from the project lookup.
					return _activity;
				}

				// Looked up only while nothing is cached. A later PlanningId change made without
				// the setter below leaves the old planning cached.
				if (_activity == null)
				{
					if (PlanningId.HasValue && Project != null)
					{
						_activity = Project.Plannings[(Guid)PlanningId];
					}
				}
				return _activity;
			}
			// The value must be a Planning, otherwise the cast throws. The id is written through
			// the notified setter, so handlers see the change.
			set
			{
				if (value != null)
				{
					var plan = (Planning) value;
					_activity = plan;
					PlanningId = plan.PlanningId;
				}
				else
				{
					_activity = null;
					PlanningId = null;
				}
			}
		}

		/// <summary>
		/// Any IResource other than a Contact fails the cast. The class setter then runs the full
		/// recipient bookkeeping.
		/// </summary>
		IResource IReservation.Resource
		{
			get { return Resource; }
			set { Resource = (Contact)value; }
		}

		[GanttProperty(false)]
		public IGanttModel GanttModel
		{
			get { return _model; }
		}

		/// <summary>
		/// Gets a value indicating whether the model is  in Model.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if the model is  in Model; otherwise, <c>false</c>.
		/// </value>
		[GanttProperty(false)]
		public bool IsInModel
		{
			get { return _inModel; }
		}

		public string Info { get; set; }

		public float Units { get; set; }

		[MemberVisibility(Section.Report | Section.Grid)]
		public Contact Resource
		{
			// The cache is refreshed only with a contact that is not in the Created state.
			// Otherwise the previous contact is kept. A loaded contact receives this package's
			// Gantt model, and a null ContactId clears the cache.
			get
			{
				if (ContactId.HasValue)
				{
					if (_resource == null || _resource.ContactId != ContactId.Value)
					{
						Contact nr = BusinessObjectCache.GetContactById(ContactId.Value);
						if (nr != null && !nr.IsCreated)
						{
							_resource = nr;
							if (GanttModel != null)
							{
								_resource.SetGanttModel(GanttModel);
							}
						}
					}
				}
				else
				{
					_resource = null;
				}

				return _resource;
			}
			// On a real change, the old resource is recorded as removed and the new one as added,
			// and additional recipients get a Modified entry with the "Resource" display names.
			set
			{
				try
				{
					var oldResource = _resource;
					if (oldResource != value)
					{
						DefaultRecipients.Add(oldResource, ChangeStates.ResourceRemoved);
						DefaultRecipients.Add(value, ChangeStates.ResourceAdded);

						AdditionalRecipients.Update(ChangeStates.Modified,
						                            new BusinessObjectPropertyValueChangedEventArgs(
						                            	"Resource",
						                            	oldResource != null ? oldResource.DisplayName : null,
						                            	value != null ? value.DisplayName : null));

						// The performer follows the resource only when it was empty or pointed at
						// the old resource. For example, with performer P equal to old resource
						// R1, switching to R2 sets the performer to R2. If the performer was
						// someone else, it stays.
						if (PerformedByContactId != Guid.Empty)
						{
							Guid oldPerformedByContactId = oldResource != null ? oldResource.ContactId : Guid.Empty;
							if (PerformedByContactId == oldPerformedByContactId)
							{
								PerformedByContactId = value != null ? value.ContactId : Guid.Empty;
							}
						}
						else
						{
							PerformedByContactId = value != null ? value.ContactId : Guid.Empty;
						}
					}
				}
				finally
				{
					// Running in finally guarantees that ContactId and the cache are updated even
					// if the notification bookkeeping throws. The ContactId setter then runs its
					// own change handlers.
					ContactId = value != null ? value.ContactId : (Guid?)null;
					_resource = value;
				}
			}
		}

		/// <summary>
		/// Created on first access and then reused until SetGanttModel discards it for a different
		/// model.
		/// </summary>
		private SchedulingReservation SchedulingReservation
		{
			get
			{
				if (_schedulingReservation == null)
				{
					_schedulingReservation = new SchedulingReservation(this);
				}
				return _schedulingReservation;
			}
		}

		[PromptName("WorkAmountText")]
		public string WorkAmountText
		{
			get
			{
				// Uses the singular resource text only for exactly 1, with N2 formatting in the
				// current culture. For example, 1 gives "1.00" with the _Single text, and 2.5
				// gives "2.50" with the _Multi text.
				var appendix = WorkAmount != 1 ? "_Multi" : "_Single";
				return WorkAmount.ToString("N2") + " " + ResourceManager.GetString(WORKAMOUNTTEXT_PROPERTYNAME + appendix);
			}
		}

		public Guid ParentDisplayId { get; set; }

		#endregion

		#region ISchedulingPlanning

		/// <summary>
		/// Once this adapter exists, the Calculate* methods, ResetCache and every property change
		/// are forwarded to it.
		/// </summary>
		internal SchedulingPlanning SchedulingPlanning
		{
			get
			{
				if (_schedulingPlanning == null)
				{
					_schedulingPlanning = new SchedulingPlanning(this);
				}
				return _schedulingPlanning;
			}
		}

		public static implicit operator SchedulingPlanning(PlanningReservation reservation)
		{
			return reservation.SchedulingPlanning;
		}

		#endregion

		#region IBusinessPlanning Members

		public string PublicationInfo
		{
			get { return string.Empty; }
		}

		public bool IsPublication
		{
			get { return false; }
		}

		public bool HasPublications
		{
			get { return false; }
		}

		#endregion

		#region IPlanning Members

		private bool? _readOnly;

		/// <summary>
		/// Without a project the result is true and not cached. With a project, the permission
		/// check runs once and is cached for the lifetime of the instance.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				if (Project == null)
				{
					return true;
				}
				if (!_readOnly.HasValue)
				{
					_readOnly = !Project.Permission.PlanningModifyAllowed || !Project.Permission.WorkPackageModifyAllowed;
				}
				return _readOnly.Value;
			}
		}

		public bool Hidden { get; set; }

		public bool IsCritical
		{
			get { return false; }
			set { }
		}

		#endregion

		#region IProjectPlanning Members

		/// <summary>
		/// Goes through StartTime and EndTime, so reading applies their fallbacks and writing
		/// DateTime.MinValue clears the own dates.
		/// </summary>
		public DateTimeInterval TimeInterval
		{
			get
			{
				return new DateTimeInterval(StartTime, EndTime);
			}
			set
			{
				StartTime = value.Start;
				EndTime = value.End;
			}
		}
		
		public bool IsCustomConstraint
		{
			get { return StartDateTime.HasValue || EndDateTime.HasValue; }
		}

		/// <summary>
		/// Fallback chain: own start, then the planning's start, then DateTime.Now. The setter maps
		/// DateTime.MinValue to null.
		/// </summary>
		public DateTime StartTime
		{
			get { return StartDateTime.HasValue ? StartDateTime.Value : PlanningStartDateTime != null ? PlanningStartDateTime.Value : DateTime.Now; }
			set { StartDateTime = value == DateTime.MinValue ? (DateTime?)null : value; }
		}

		public DateTime EndTime
		{
			get { return EndDateTime.HasValue ? EndDateTime.Value : PlanningEndDateTime != null ? PlanningEndDateTime.Value : DateTime.Now; }
			set { EndDateTime = value == DateTime.MinValue ? (DateTime?)null : value; }
		}

		/// <summary>
		/// The computed value is cached until UpdateDuration clears it. A missing calendar,
		/// MinValue dates or a start after the end return zero without caching, so later reads try
		/// again.
		/// </summary>
		public TimeSpan Duration
		{
			get
			{
				if (_duration == null)
				{
					if (Calendar == null || StartTime == DateTime.MinValue || EndTime == DateTime.MinValue || StartTime > EndTime)
					{
						return TimeSpan.Zero;
					}
					_duration = Calendar.WorkBetween(StartTime, EndTime);
				}
				return _duration.Value;
			}
			// An assigned value stays in effect until the next UpdateDuration call. It is not
			// checked against the dates.
			set
			{
				_duration = value;
			}
		}

		public PrineNex.GarraTo.Data.Gantt.WorkCalendar Calendar
		{
			// The calendar always comes from the planning. With no planning, Duration and
			// PlanningAllocation are zero.
			get { return Planning != null ? Planning.Calendar : null; }
			set { }
		}

		public PrineNex.Common.Gantt.Data.ActivityConstraintType Constraint
		{
			// Always ASAP. The setter ignores any value, and this is the constraint passed to the
			// adapter by the Calculate* methods.
			get { return ActivityConstraintType.ASAP; }
			set { }
		}

		public DateTime? ConstraintDate
		{
			get { return Planning != null ? Planning.ConstraintDate : null; }
			set { }
		}

		public string AutomaticPSPCode
		{
			get { return String.Empty; }
		}
		
		public bool AnyWorkPackageBilled
		{
			get { return IsBilled; }
		}

		public bool IsMilestone
		{
			get { return false; }
			set { }
		}

		public int? Progress
		{
			// Progress is binary: done gives 100, otherwise 0. Setting 100 marks the package done,
			// while any other value, including 50 or null, sets IsDone to false.
			get { return IsDone == true ? 100 : 0; }
			set { IsDone = value == 100; }
		}

		#endregion

		#region IProject Members

		/// <summary>
		/// Cached after the first read, and pre-filled by LoadFromResultSet. It selects documents
		/// joined to a relation whose ObjectId is this package's id.
		/// </summary>
		public BusinessObjectList<Document> GlobalDocuments
		{
			get
			{
				if (_globalDocuments == null)
				{
					var docDocument = DataModel.GetQueryable<Document>();
					var dlrDocument = DataModel.GetQueryable<DocumentObjectRelation>();

					var source = from document in docDocument
								join relation in dlrDocument on document.DocumentId equals relation.DocumentId
							 where relation.ObjectId == PlanningReservationId
							 select document;

					// Include eagerly loads each document's folder with the query rather than on
					// later access.
					source = source.Include("DocumentFolder");

					_globalDocuments = new BusinessObjectList<Document>(source);
				}
				return _globalDocuments;
			}
		}

		[MemberVisibility(Section.Detail)]
		public BusinessObjectList<Document> Documents
		{
			// Built fresh on every read by asking each project document whether it relates to this
			// object, then sorted. Without a project the list is empty.
			get
			{
				var ret = new BusinessObjectList<Document>();

				if (Project != null)
				{
					for (int i = 0; i < Project.Documents.Count; i++)
					{
						Document document = Project.Documents[i];
						if (document.IsRelatedBusinessObject(this))
						{
							ret.Add(document);
						}
					}
				}
				ret.Sort();
				return ret;
			}
		}

		/// <summary>
		/// Same scan as Documents, over the project's checklists, but the result is not sorted.
		/// </summary>
		public BusinessObjectList<CheckList> CheckLists
		{
			get
			{
				var ret = new BusinessObjectList<CheckList>();
				if (Project != null)
				{
					for (int i = 0; i < Project.CheckLists.Count; i++)
					{
						CheckList checkList = Project.CheckLists[i];
						if (checkList.IsRelatedBusinessObject(this))
						{
							ret.Add(checkList);
						}
					}
				}
				return ret;
			}
		}

		#endregion

		#region IProjectAction Members

		[MemberVisibility(Section.Report | Section.Grid)]
		public double AssignedWorkAmount
		{
			get { return TimeTrackingDuration; }
		}

		/// <summary>
		/// Sums DurationHours of the project's actions booked on this package. With no project or
		/// no actions, the result is 0.
		/// </summary>
		public double TimeTrackingDuration
		{
			get
			{
				if (Project == null)
				{
					return 0;
				}
				var query = from action in Project.Actions
				            where action.PlanningReservationId == PlanningReservationId
				            select action.DurationHours;
				return query.Sum();
			}
		}

		#endregion

		#region IPlanning Members

		/// <summary>
		/// Gets the report documents.
		/// </summary>
		/// <value>The report documents.</value>
		[MemberVisibility(Section.Report)]
		public List<Document> ReportDocuments
		{
			get { return Documents.ToList(); }
		}

		[PromptName("RelatedDocuments")]
		public string RelatedDocuments
		{
			get { return string.Join("; ", Documents.Select(d => d.FileName)); }
		}

		public float ReservationUnit { get; set; }

		public bool BackwardScheduling
		{
			get { return Planning != null && Planning.BackwardScheduling; }
			set { }
		}

		public int? ClusterColor
		{
			get { return Planning != null ? Planning.ClusterColor : null; }
		}

		public bool IsProjectSummary
		{
			get { return false; }
		}

		public bool IsReservation
		{
			get { return true; }
		}

		public string Location
		{
			get { return string.Empty; }
			set { }
		}

		public string PSPCode
		{
			get { return string.Empty; }
			set { }
		}

		/// <summary>
		/// Reports the owning planning as the parent. Assignments are ignored.
		/// </summary>
		public Guid? ParentPlanningId
		{
			get { return PlanningId; }
			set { }
		}

		public bool IsGrouping
		{
			get { return false; }
			set { }
		}

		public bool External
		{
			get { return Planning != null && Planning.External; }
		}

		public bool IsCollapsed
		{
			get { return false; }
			set { }
		}

		public bool AllWorkpackagesCompleted
		{
			get { return (IsDone == true); }
		}

		public bool IsVIP
		{
			get { return false; }
			set { }
		}

		#endregion

		#region IChangeHistory Members

		/// <summary>
		/// Holds at most one entry, the current resource.
		/// </summary>
		public BusinessObjectList<Contact> Resources
		{
			get
			{
				var ret = new BusinessObjectList<Contact>();

				if (Resource != null)
				{
					ret.Add(Resource);
				}
				return ret;
			}
		}

		#endregion

		#region IRangeBusinessObject Members

		/// <summary>
		/// Fixed window relative to now: two days before the current time.
		/// </summary>
		DateTime IRangeBusinessObject.ProjectPlannedStartDate
		{
			get { return DateTime.Now.AddDays(-2); }
		}

		DateTime IRangeBusinessObject.ProjectPlannedEndDate
		{
			// Uses the project's planned end when there is one, otherwise a week from now.
			get { return Project != null && Project.PlannedEndDate.HasValue ? Project.PlannedEndDate.Value : DateTime.Now.AddDays(7); }
		}

		DateTime IRangeBusinessObject.PlanningStartDate
		{
			get { return Planning == null ? DateTime.Now : Planning.StartTime; }
		}

		DateTime IRangeBusinessObject.PlanningEndDate
		{
			get { return Planning == null ? DateTime.Now.AddDays(1) : Planning.EndTime; }
		}

		#endregion

		#region IComparable<WorkPackage> Members

		/// <summary>
		/// Orders by PositionNumber. Any instance sorts after null.
		/// </summary>
		int IComparable<PlanningReservation>.CompareTo(PlanningReservation other)
		{
			if (other == null)
			{
				return 1;
			}
			return PositionNumber.CompareTo(other.PositionNumber);
		}

		#endregion

		#region ISynchronizable Members

		Guid ISynchronizable.PlanningId
		{
			// A package with no planning reports Guid.Empty here.
			get { return PlanningId ?? Guid.Empty; }
		}

		Guid? ISynchronizable.PlanningReservationId
		{
			get { return PlanningReservationId; }
		}

		#endregion

		#region IResultSetCreated 

		/// <summary>
		/// Fills the caches from one mixed result set: the first Project, the custom expands, the
		/// first Description, all Documents and the first Planning. Fields are written directly, so
		/// no change events fire.
		/// </summary>
		public void LoadFromResultSet(IEnumerable resultSet)
		{
			var project = resultSet.OfType<Project>().FirstOrDefault();
			if (project != null)
			{
				project.SetDataModel(DataModel);
				_project = project;
				SetParentBusinessObject(project);
			}
			
			// All CustomExpand rows in the set go to the custom expands, not just the first.
			_customExpands = GetCustomExpands(resultSet.OfType<CustomExpand>());

			var description = resultSet.OfType<Description>().FirstOrDefault();
			// A missing description is created, given an id and added to the model, and then wired
			// like InnerDescription does.
			if (description == null)
			{
				description = new Description();
				_descriptionId = description.DescriptionId;
				DataModel.Add(description);
			}
			description.SetParentBusinessObject(this);
			description.PropertyValueChanged += UpdateEventType;

			this._innerDescription = description;

			_globalDocuments = new BusinessObjectList<Document>(resultSet.OfType<Document>());

			_activity = resultSet.OfType<Planning>().FirstOrDefault();

			// From now on Activity returns the planning from this set, even when none was present.
			_fromResultSet = true;
		}
		#endregion
		#region IStoredProcedure

		/// <summary>
		/// Nothing runs here: the caller invokes the returned delegate with its model and
		/// parameters. A model of another type makes the as-cast yield null and the call throw.
		/// </summary>
		public Func<IDataModel, object[], IEnumerable> ExecuteFunc()
		{
			// The first parameter must be the package id as a Guid. An optional second parameter
			// is passed through as a string. The model must be a GarraToPMModel.
			return (m, p) => (m as GarraToPMModel).GetWorkPackage((Guid)p[0], p.Length > 1 ? (string)p[1] : null);
		}

		/// <summary>
		/// The explicit interface member forwards to the base SetDataModel, so callers holding only
		/// the interface can assign the model.
		/// </summary>
		void IStoredProcedure.SetDataModel(IDataModel dataModel)
		{
			base.SetDataModel(dataModel);
		}

        #endregion
    }
}
