/*
 * Maps each row of a database view into a business object, one row per planning reservation. The
 * view inner-joins PlanningReservation to Project, so every row has a project, and
 * left-outer-joins Planning, so rows whose reservation has no planning get null planning columns.
 * That is why PlanningId, PlanningSnapshotId, StartDateTime and EndDateTime are nullable. All
 * eleven setters follow one pattern: when the object is attached and the value differs, raise a
 * cancelable changing event, assign the field, then raise a changed event. GetLoader hands out the
 * loader used to fetch rows, and Duration derives a TimeSpan from WorkAmount on each read.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;


namespace PrineNex.GarraTo.Data.BusinessObjects
{
	#region PlanningReservationDurView

	/// <summary>
	/// Vordefinierte Ansicht auf die Datenbankfelder (ColumnInfoAttribute) der Tabelle PlanningReservation.
	/// </summary>
	[Serializable(), DoNotObfuscateType, TableInfo(typeof(PlanningReservationDurView), false, true)]
	[ViewMetaData(@"
                VIEW $PlanningReservationDurView$ AS SELECT $Project$.$IsRecycled$, $Project$.$IsArchived$, $PlanningReservation$.$IsDone$,
                $PlanningReservation$.$PlanningReservationId$, $Project$.$IsRequest$,
                $Planning$.$PlanningSnapshotId$, $Project$.$ProjectId$, $Planning$.$PlanningId$,
                $PlanningReservation$.$WorkAmount$,
                $Planning$.$EndDateTime$, 
                $Planning$.$StartDateTime$
                FROM $Project$
                INNER JOIN $PlanningReservation$ ON $Project$.$ProjectId$ = $PlanningReservation$.$ProjectId$ LEFT OUTER JOIN
                $Planning$ ON $PlanningReservation$.$PlanningId$ = $Planning$.$PlanningId$")]

	public class PlanningReservationDurView : PrineNex.GarraTo.Data.BusinessObjects.BusinessObjectBase
	{
		#region Property Metadata
		/// <summary>Internal name of the IsRecycled persistence property.</summary>
		public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";
		/// <summary>Internal name of the IsArchived persistence property.</summary>
		public const string ISARCHIVED_PROPERTYNAME = "IsArchived";
		/// <summary>Internal name of the IsDone persistence property.</summary>
		public const string ISDONE_PROPERTYNAME = "IsDone";
		/// <summary>Internal name of the PlanningReservationId persistence property.</summary>
		public const string PLANNINGRESERVATIONID_PROPERTYNAME = "PlanningReservationId";
		/// <summary>Internal name of the IsRequest persistence property.</summary>
		public const string ISREQUEST_PROPERTYNAME = "IsRequest";
		/// <summary>Internal name of the PlanningSnapshotId persistence property.</summary>
		public const string PLANNINGSNAPSHOTID_PROPERTYNAME = "PlanningSnapshotId";
		/// <summary>Internal name of the ProjectId persistence property.</summary>
		public const string PROJECTID_PROPERTYNAME = "ProjectId";
		/// <summary>Internal name of the PlanningId persistence property.</summary>
		public const string PLANNINGID_PROPERTYNAME = "PlanningId";
		/// <summary>Internal name of the WorkAmount persistence property.</summary>
		public const string WORKAMOUNT_PROPERTYNAME = "WorkAmount";
		/// <summary>Internal name of the EndDateTime persistence property.</summary>
		public const string ENDDATETIME_PROPERTYNAME = "EndDateTime";
		/// <summary>Internal name of the StartDateTime persistence property.</summary>
		public const string STARTDATETIME_PROPERTYNAME = "StartDateTime";
		#endregion

		#region Property Fields
		/// <summary>
		/// In each field here, the second ColumnInfo argument is true exactly when the field type
		/// is Nullable, so a nullable field must be declared with true and a plain value type with
		/// false.
		/// </summary>
		[PropertyName(ISRECYCLED_PROPERTYNAME), ColumnInfo(false, true)]
		private System.Nullable<System.Boolean> _isRecycled;
		/// <summary>
		/// IsArchived and IsRequest come from Project, so an inner-joined project row always
		/// supplies them, and they can be plain booleans.
		/// </summary>
		[PropertyName(ISARCHIVED_PROPERTYNAME), ColumnInfo(false, false)]
		private System.Boolean _isArchived;
		[PropertyName(ISDONE_PROPERTYNAME), ColumnInfo(false, true)]
		private System.Nullable<System.Boolean> _isDone;
		/// <summary>
		/// This is the only field whose first ColumnInfo argument is true. It is also the only one
		/// preset in the constructor and the only one with a private setter.
		/// </summary>
		[PropertyName(PLANNINGRESERVATIONID_PROPERTYNAME), ColumnInfo(true, false)]
		private System.Guid _planningReservationId;
		[PropertyName(ISREQUEST_PROPERTYNAME), ColumnInfo(false, false)]
		private System.Boolean _isRequest;
		/// <summary>
		/// PlanningSnapshotId and the two date fields below come from the left-joined Planning
		/// table, so they hold null on a row with no matching planning.
		/// </summary>
		[PropertyName(PLANNINGSNAPSHOTID_PROPERTYNAME), ColumnInfo(false, true)]
		private System.Nullable<System.Guid> _planningSnapshotId;
		[PropertyName(PROJECTID_PROPERTYNAME), ColumnInfo(false, false)]
		private System.Guid _projectId;
		/// <summary>
		/// PlanningId is nullable here because of the left join; PlanningReservationCountView uses
		/// an inner join and declares its PlanningId as a plain Guid.
		/// </summary>
		[PropertyName(PLANNINGID_PROPERTYNAME), ColumnInfo(false, true)]
		private System.Nullable<System.Guid> _planningId;
		/// <summary>
		/// WorkAmount is the only numeric value in the view and the only input to Duration.
		/// </summary>
		[PropertyName(WORKAMOUNT_PROPERTYNAME), ColumnInfo(false, false)]
		private System.Double _workAmount;
		[PropertyName(ENDDATETIME_PROPERTYNAME), ColumnInfo(false, true)]
		private System.Nullable<System.DateTime> _endDateTime;
		[PropertyName(STARTDATETIME_PROPERTYNAME), ColumnInfo(false, true)]
		private System.Nullable<System.DateTime> _startDateTime;
		#endregion

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public PlanningReservationDurView()
		{
			#region Preset Property Fields
			// A fresh instance gets a non-empty id before anything is loaded. Every other field
			// keeps its default: null for the nullable ones, false for the booleans, 0.0 for
			// WorkAmount.
			_planningReservationId = System.Guid.NewGuid();
			#endregion
		}

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="parent">Parent business object.</param>
		public PlanningReservationDurView(PrineNex.Common.Data.BusinessObjects.BusinessObject parent): this()
		{
			#region Init Parent Object
			// Runs after this(), so the id is already preset when the parent is attached.
			SetParentBusinessObject(parent);
			#endregion
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data. </param>
		/// <param name="context">The destination (see StreamingContext) for this serialization.</param>
		public PlanningReservationDurView(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		#region DataLoader

		/// <summary>
		/// Lade-Komponente f&uuml;r gemappte Entit&auml;ten. 
		/// </summary>
		/// <remarks>Unabh&auml;ngig von der tats&auml;chlichen Typ-Zuweisung muss diese Methode &uuml;berschrieben werden!</remarks>
		public static new PrineNex.Common.Data.BusinessObjects.BusinessObjectDataLoader<PlanningReservationDurView> GetLoader()
		{
			// Each call builds a new GarraToPMModel just to get a typed loader. Because the method
			// hides the base one with new, not override, a call made through the base type name
			// reaches the base GetLoader, not this one.
			return new GarraToPMModel().GetLoader<PlanningReservationDurView>();
		}
		#endregion

		/// <summary>
		/// Persistence properties:
		/// Internal name of the IsRecycled persistence property.
		/// </summary>
		[FieldName("_isRecycled"), PromptName(ISRECYCLED_PROPERTYNAME, null, false, false), ColumnInfo(false, true)]
		public virtual System.Nullable<System.Boolean> IsRecycled
		{
			// Returns the field directly; no event is raised on read.
			get {return _isRecycled;}
			set
			{
				System.Nullable<System.Boolean> oldValue = _isRecycled;
				// When the object is not attached, the field is assigned silently and neither
				// event is raised. For nullable values, != is lifted: old null and new false count
				// as different and raise events, while null over null does not.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
					// Handlers see both the old and the proposed value before anything changes, so
					// they can veto the change.
					OnPropertyValueChanging(e0);

					// A canceled change returns before assignment, so the old value stays and no
					// changed event follows.
					if (e0.Cancel)
						return;
				}

				// Assignment happens whether or not the object is attached; only the events depend
				// on IsAttached.
				_isRecycled = value;

				// The same test repeats after assignment, using oldValue captured before the
				// write, so the changed event reports the value that was replaced.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
					// Raised only after the field already holds the new value, so handlers that
					// read IsRecycled see the update.
					OnPropertyValueChanged(e1);
				}
			}
		}


		/// <summary>
		/// Persistence properties:
		/// Internal name of the IsArchived persistence property.
		/// </summary>
		[FieldName("_isArchived"), PromptName(ISARCHIVED_PROPERTYNAME, null, false, false), ColumnInfo(false, false)]
		public virtual System.Boolean IsArchived
		{
			get {return _isArchived;}
			set
			{
				System.Boolean oldValue = _isArchived;
				// For plain booleans the only change is a flip, so setting IsArchived to its
				// current value never raises an event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_isArchived = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}


		/// <summary>
		/// Persistence properties:
		/// Internal name of the IsDone persistence property.
		/// </summary>
		[FieldName("_isDone"), PromptName(ISDONE_PROPERTYNAME, null, false, false), ColumnInfo(false, true)]
		public virtual System.Nullable<System.Boolean> IsDone
		{
			get {return _isDone;}
			set
			{
				System.Nullable<System.Boolean> oldValue = _isDone;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(ISDONE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_isDone = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(ISDONE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}


		/// <summary>
		/// Persistence properties:
		/// Internal name of the PlanningReservationId persistence property.
		/// </summary>
		[FieldName("_planningReservationId"), PromptName(PLANNINGRESERVATIONID_PROPERTYNAME, null, false, false), ColumnInfo(true, false)]
		public virtual System.Guid PlanningReservationId
		{
			get {return _planningReservationId;}
			// The private setter keeps outside code from replacing the id preset in the
			// constructor.
			private set
			{
				System.Guid oldValue = _planningReservationId;
				// Guid comparison is by value, so assigning an equal Guid held in a different
				// variable raises no events.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_planningReservationId = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}


		/// <summary>
		/// Persistence properties:
		/// Internal name of the IsRequest persistence property.
		/// </summary>
		[FieldName("_isRequest"), PromptName(ISREQUEST_PROPERTYNAME, null, false, false), ColumnInfo(false, false)]
		public virtual System.Boolean IsRequest
		{
			get {return _isRequest;}
			set
			{
				System.Boolean oldValue = _isRequest;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_isRequest = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}


		/// <summary>
		/// Persistence properties:
		/// Internal name of the PlanningSnapshotId persistence property.
		/// </summary>
		[FieldName("_planningSnapshotId"), PromptName(PLANNINGSNAPSHOTID_PROPERTYNAME, null, false, false), ColumnInfo(false, true)]
		public virtual System.Nullable<System.Guid> PlanningSnapshotId
		{
			get {return _planningSnapshotId;}
			set
			{
				System.Nullable<System.Guid> oldValue = _planningSnapshotId;
				// Setting PlanningSnapshotId to null when it has a value counts as a change and
				// raises both events with a null new value.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_planningSnapshotId = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}


		/// <summary>
		/// Persistence properties:
		/// Internal name of the ProjectId persistence property.
		/// </summary>
		[FieldName("_projectId"), PromptName(PROJECTID_PROPERTYNAME, null, false, false), ColumnInfo(false, false)]
		public virtual System.Guid ProjectId
		{
			get {return _projectId;}
			set
			{
				System.Guid oldValue = _projectId;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_projectId = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}


		/// <summary>
		/// Persistence properties:
		/// Internal name of the PlanningId persistence property.
		/// </summary>
		[FieldName("_planningId"), PromptName(PLANNINGID_PROPERTYNAME, null, false, false), ColumnInfo(false, true)]
		public virtual System.Nullable<System.Guid> PlanningId
		{
			get {return _planningId;}
			set
			{
				System.Nullable<System.Guid> oldValue = _planningId;
				// The same lifted comparison applies to the nullable Guid: for example, old null
				// and new some Guid differ, and both events fire when attached.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_planningId = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}


		/// <summary>
		/// Persistence properties:
		/// Internal name of the WorkAmount persistence property.
		/// </summary>
		[FieldName("_workAmount"), PromptName(WORKAMOUNT_PROPERTYNAME, null, false, false), ColumnInfo(false, false)]
		public virtual System.Double WorkAmount
		{
			get {return _workAmount;}
			set
			{
				System.Double oldValue = _workAmount;
				// With doubles, NaN != NaN is true, so assigning NaN over NaN raises both events
				// every time; 0.0 and -0.0 compare equal and raise none.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(WORKAMOUNT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_workAmount = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(WORKAMOUNT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}


		/// <summary>
		/// Persistence properties:
		/// Internal name of the EndDateTime persistence property.
		/// </summary>
		[FieldName("_endDateTime"), PromptName(ENDDATETIME_PROPERTYNAME, null, false, false), ColumnInfo(false, true)]
		public virtual System.Nullable<System.DateTime> EndDateTime
		{
			get {return _endDateTime;}
			set
			{
				System.Nullable<System.DateTime> oldValue = _endDateTime;
				// DateTime equality compares ticks only, so changing only the Kind of an equal
				// timestamp raises no events.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_endDateTime = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(ENDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}


		/// <summary>
		/// Persistence properties:
		/// Internal name of the StartDateTime persistence property.
		/// </summary>
		[FieldName("_startDateTime"), PromptName(STARTDATETIME_PROPERTYNAME, null, false, false), ColumnInfo(false, true)]
		public virtual System.Nullable<System.DateTime> StartDateTime
		{
			get {return _startDateTime;}
			set
			{
				System.Nullable<System.DateTime> oldValue = _startDateTime;
				// StartDateTime follows the same rules as EndDateTime; the setter does not check
				// that the start comes before the end.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e0 = new BusinessObjectPropertyValueChangingEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e0);

					if (e0.Cancel)
						return;
				}

				_startDateTime = value;

				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e1 = new BusinessObjectPropertyValueChangedEventArgs(STARTDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e1);
				}
			}
		}

		/// <summary>
		/// Duration has no field, no setter and no persistence attributes, so it is computed on
		/// every read rather than loaded from the view.
		/// </summary>
		public TimeSpan Duration
		{
			get
			{
				// The result depends only on WorkAmount, so it changes whenever WorkAmount is set,
				// canceled changes excepted. The null planning dates do not affect it.
				return WorkingTime.FromDuration(WorkAmount);
			}
		}

	}
	#endregion
}
