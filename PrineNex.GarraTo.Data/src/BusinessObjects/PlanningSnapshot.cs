/*
 * A persisted snapshot of a project's plannings that can also write its saved state back onto the
 * live project. Each scalar column is a private field tagged with a property name, and a property
 * exposes it; while the object is attached, the setter raises a changing event that can be
 * cancelled and then a changed event. Plannings, dependencies, work packages, the creator contact,
 * the parent project and the gantt model are each loaded on first access and cached in fields.
 * Restore first removes live plannings that the snapshot does not know. ApplyPlanningChanges then
 * copies the snapshot fields onto the originals and builds a map from snapshot planning ids to
 * live planning ids. ApplyChildElementChanges uses that map to rebuild parents, dependencies, work
 * packages and document links. CopyHook fills a copied snapshot with plannings, and CompareTo
 * orders snapshots by creation time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Gantt;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Planning snapshot
	/// </summary>
	[Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(PlanningSnapshot))]
	public class PlanningSnapshot : BusinessObjectBase, IGanttModelBusinessObject, IComparable
	{
		#region Constants

		/// <summary>
		/// These names are shared by the field attributes, the prompt names and the change event
		/// arguments, so changing one constant changes all three uses.
		/// </summary>
		public const string PLANNINGSNAPSHOTID_PROPERTYNAME = "PlanningSnapshotId";
		public const string PROJECTID_PROPERTYNAME = "ProjectId";
		public const string NAME_PROPERTYNAME = "Name";
		public const string PLANNEDSTARTDATE_PROPERTYNAME = "PlannedStartDate";
		public const string PLANNEDENDDATE_PROPERTYNAME = "PlannedEndDate";
		public const string BACKWARDSCHEDULING_PROPERTYNAME = "BackwardScheduling";
		public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";
		public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

		#endregion

		#region Fields

		#region PlanningSnapshotId

		/// <summary>
		/// Plannings are loaded by matching their PlanningSnapshotId against this key, and CopyHook
		/// stamps it onto copied plannings.
		/// </summary>
		[PropertyName(PLANNINGSNAPSHOTID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		private Guid _planningSnapshotId;

		#endregion

		#region ProjectId

		/// <summary>
		/// Stored project key; the Project property does not read it and resolves the project from
		/// Parent instead.
		/// </summary>
		[PropertyName(PROJECTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private Guid _projectId;

		#endregion

		#region Name

		[PropertyName(NAME_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private string _name;

		#endregion

		#region PlannedStartDate

		/// <summary>
		/// Restore writes this back to the project only when BackwardScheduling is false.
		/// </summary>
		[PropertyName(PLANNEDSTARTDATE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _plannedStartDate;

		#endregion

		#region PlannedEndDate

		/// <summary>
		/// Restore writes this back to the project only when BackwardScheduling is true.
		/// </summary>
		[PropertyName(PLANNEDENDDATE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _plannedEndDate;

		#endregion
		
		#region BackwardScheduling

		/// <summary>
		/// Passed to every loaded planning through SetSchedulingMode, and copied onto the project
		/// by Restore.
		/// </summary>
		[PropertyName(BACKWARDSCHEDULING_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private bool _backwardScheduling;

		#endregion

		#region CreatedDateTime

		/// <summary>
		/// Sort key for CompareTo and the date shown in ToolTip.
		/// </summary>
		[PropertyName(CREATEDDATETIME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _createdDateTime;
		
		#endregion

		#region CreatedByContactId

		/// <summary>
		/// CreatedBy uses this key to look up the contact in BusinessObjectCache.
		/// </summary>
		[PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _createdByContactId;

		#endregion

		/// <summary>
		/// Null until the Plannings getter first runs; after that it holds the list with its insert
		/// and remove handlers attached.
		/// </summary>
		private BusinessObjectList<Planning> _plannings;

		/// <summary>
		/// Built once from Plannings on first access to GanttModel; nothing in this class clears it
		/// afterwards.
		/// </summary>
		private SchedulingGanttModel _currentGanttModel;

		/// <summary>
		/// Lazy caches behind PlanningDependencies, WorkPackages and CreatedBy; null means the
		/// value has not been loaded yet.
		/// </summary>
		public BusinessObjectList<PlanningConstraintRelation> _planningDependencies;
		public BusinessObjectList<PlanningReservation> _workPackages;
		public Contact _createdBy;

		/// <summary>
		/// Cached result of casting Parent to Project.
		/// </summary>
		private Project _project;
        
		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of the class
		/// </summary>        
        public PlanningSnapshot()
		{
			// Every new instance gets a fresh key; the deserialization constructor does not chain
			// to this one.
			_planningSnapshotId = Guid.NewGuid();
		}

		/// <summary>
		/// Setting the parent here is what lets Project, and through it Permission and Restore,
		/// find the owning project.
		/// </summary>
		public PlanningSnapshot(BusinessObject parent) : this()
		{
			SetParentBusinessObject(parent);
		}

		/// <summary>
		/// This constructor is called during the deserialization process
		/// </summary>
#pragma warning disable 168
        public PlanningSnapshot(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Deserialized instances start in the Undefined state rather than the state used for
			// new objects.
			ObjectState = BusinessObjectState.Undefined;            
		}
#pragma warning restore 168

		#endregion

		#region Methods

		public static BusinessObjectDataLoader<PlanningSnapshot> GetLoader()
		{
			// Each call creates a new GarraToPMModel just to obtain the loader.
			return new GarraToPMModel().GetLoader<PlanningSnapshot>();
		}

		#endregion

		#region Properties

		#region PlanningSnapshotId

		[FieldName("_planningSnapshotId")]
		[PromptName(PLANNINGSNAPSHOTID_PROPERTYNAME)]
		[ColumnInfo(true, false)]		
		public virtual Guid PlanningSnapshotId
		{
			get { return _planningSnapshotId; }
			// The setter is private, so the key cannot be changed from outside. As in every setter
			// here, events fire only when the object is attached and the value really changes; if
			// a handler sets Cancel, the field keeps its old value and no changed event fires.
			// Detached objects are assigned silently.
			private set
			{
				Guid oldValue = _planningSnapshotId;
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) return;
				}

				_planningSnapshotId = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGSNAPSHOTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		#endregion

		#region ProjectId

		[FieldName("_projectId")]
		[PromptName(PROJECTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual Guid ProjectId
		{
			get { return _projectId; }
			set
			{
				Guid oldValue = _projectId;
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) return;
				}

				_projectId = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		#endregion

		#region Name

		[FieldName("_name")]
		[PromptName(NAME_PROPERTYNAME)]
		[ColumnInfo(false, false, 255)]
		public virtual String Name
		{
			get { return _name; }
			set
			{
				String oldValue = _name;
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs eventArgs = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) return;
				}

				_name = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs eventArgs = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		#endregion

		#region PlannedStartDate

		[FieldName("_plannedStartDate")]
		[PromptName(PLANNEDSTARTDATE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual DateTime? PlannedStartDate
		{
			get { return _plannedStartDate; }
			set
			{
				DateTime? oldValue = _plannedStartDate;
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PLANNEDSTARTDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) return;
				}

				_plannedStartDate = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PLANNEDSTARTDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		#endregion

		#region PlannedEndDate

		[FieldName("_plannedEndDate")]
		[PromptName(PLANNEDENDDATE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual DateTime? PlannedEndDate
		{
			get { return _plannedEndDate; }
			set
			{
				DateTime? oldValue = _plannedEndDate;
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PLANNEDENDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) return;
				}

				_plannedEndDate = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PLANNEDENDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		#endregion

		#region BackwardScheduling

		[FieldName("_backwardScheduling")]
		[PromptName(BACKWARDSCHEDULING_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual bool BackwardScheduling
		{
			get { return _backwardScheduling; }
			set
			{
				bool oldValue = _backwardScheduling;
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs eventArgs = new BusinessObjectPropertyValueChangingEventArgs(BACKWARDSCHEDULING_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) return;
				}

				_backwardScheduling = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs eventArgs = new BusinessObjectPropertyValueChangedEventArgs(BACKWARDSCHEDULING_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		#endregion

		#region CreatedDateTime

		[FieldName("_createdDateTime")]
		[PromptName(CREATEDDATETIME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual DateTime? CreatedDateTime
		{
			get { return _createdDateTime; }
			set
			{
				DateTime? oldValue = _createdDateTime;
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) return;
				}

				_createdDateTime = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATETIME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		#endregion

		#region CreatedByContactId

		[FieldName("_createdByContactId")]
		[PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual Guid? CreatedByContactId
		{
			get { return _createdByContactId; }
			set
			{
				Guid? oldValue = _createdByContactId;
				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangingEventArgs eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel) return;
				}

				_createdByContactId = value;

				if (IsAttached && (oldValue != value))
				{
					BusinessObjectPropertyValueChangedEventArgs eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		#endregion

		/// <summary>
		/// Gets the parent project (Participates in the permission check)
		/// </summary>
		public Project Project
		{
			get
			{
				// If Parent is not a Project the field stays null, the cast is retried on every
				// access, and Permission and Restore then have no project to use.
				if (_project == null) _project = Parent as Project;

				return _project;
			}
		}

		/// <summary>
		/// Permission for this planning (Participates in the permission check)
		/// </summary>
		public Security.ProjectPermission Permission
		{
			get
			{
				// Requires the parent to be a Project; this getter does not check for null.
				return Project.Permission;
			}
		}

		public Contact CreatedBy
		{
			get
			{
				// When there is no contact id, or the cache returns null, nothing is cached and
				// the lookup is repeated on the next access.
				if (_createdBy == null)
				{
					if (CreatedByContactId.HasValue)
					{
						_createdBy = BusinessObjectCache.GetContactById(CreatedByContactId.Value);
					}
				}

				return _createdBy;
			}
		}

		/// <summary>
		/// Tooltip
		/// </summary>
		public string ToolTip
		{
			get
			{
				// With a creator and a date the result is "<display name> - <short date>"; with
				// only a date it is just the date; with neither it is an empty string. The date
				// format follows the current culture.
				string toolTip = string.Empty;
                if (CreatedBy != null)
                {
                    toolTip = CreatedBy.DisplayName + " - ";
                }
				if (CreatedDateTime!=null && CreatedDateTime.HasValue)
				{
					toolTip += CreatedDateTime.Value.ToShortDateString();
				}

				return toolTip;
			}
		}

		/// <summary>
		/// Gets the gantt model of the snapshot plannings
		/// </summary>
		public SchedulingGanttModel GanttModel
		{
			get
			{
				// Binding reads Plannings, which triggers that list's own lazy load if it has not
				// run yet.
				if (_currentGanttModel == null)
				{
					_currentGanttModel = new SchedulingGanttModel(this);
					_currentGanttModel.DataBind(Plannings);
				}

				return _currentGanttModel;
			}
		}

		/// <summary>
		/// Gets the plannings
		/// </summary>
		public BusinessObjectList<Planning> Plannings
		{
			get
			{
				// A newly created snapshot has nothing stored, so it keeps the empty list;
				// otherwise the list is replaced by the loader's query for this snapshot's key.
				if (_plannings == null)
				{
					_plannings = new BusinessObjectList<Planning>();
					if (!IsCreated)
					{
						_plannings =
							DataModel.GetLoader<Planning>().Where(planning => planning.PlanningSnapshotId == PlanningSnapshotId);
					}

					foreach (Planning planning in _plannings)
					{
						// Every loaded planning takes this snapshot's scheduling direction and
						// this snapshot as parent.
						planning.SetSchedulingMode(BackwardScheduling);
						planning.SetParentBusinessObject(this);
					}

					// The handlers are attached only after loading, so loaded items do not reach
					// them; later inserts and removals become DataModel adds and deletes.
					_plannings.Inserted += _plannings_Inserted;
					_plannings.Removed += _plannings_Removed;
				}

				return _plannings;
			}
		}

		/// <summary>
		/// Gets the planning dependencies
		/// </summary>
		public BusinessObjectList<PlanningConstraintRelation> PlanningDependencies
		{
			get
			{
				if (_planningDependencies == null)
				{
					_planningDependencies = new BusinessObjectList<PlanningConstraintRelation>();
					if (!IsCreated)
					{
						// Locking DataModel serializes this query with other code that locks the
						// same model. The join keeps only relations whose FromPlanningId is a
						// planning of this snapshot.
						lock (DataModel)
						{
							var queryResults = from relation in DataModel.GetQueryable<PlanningConstraintRelation>()
											   join planning in DataModel.GetQueryable<Planning>() on relation.FromPlanningId equals planning.PlanningId
											   where planning.PlanningSnapshotId == PlanningSnapshotId
											   select relation;

							_planningDependencies = new BusinessObjectList<PlanningConstraintRelation>(queryResults, this);
						}
					}
				}

				return _planningDependencies;
			}
		}

		public BusinessObjectList<PlanningReservation> WorkPackages
		{
			get
			{
				if (_workPackages == null)
				{
					_workPackages = new BusinessObjectList<PlanningReservation>();

					if (!IsCreated)
					{
						lock (DataModel)
						{
							// Same pattern as PlanningDependencies: reservations are kept when
							// their PlanningId is a planning of this snapshot.
							var queryResults = from reservation in DataModel.GetQueryable<PlanningReservation>()
											   join planning in DataModel.GetQueryable<Planning>() on reservation.PlanningId equals planning.PlanningId
											   where planning.PlanningSnapshotId == PlanningSnapshotId
											   select reservation;

							_workPackages = new BusinessObjectList<PlanningReservation>(queryResults, this);
						}
					}
				}

				return _workPackages;
			}
		}

		private void _plannings_Removed(object sender, ObserverListRemoveEventArgs<Planning> e)
		{
			// Removing a planning from the list deletes it from the data model.
			DataModel.Delete(e.Item);
		}

		private void _plannings_Inserted(object sender, ObserverListInsertEventArgs<Planning> e)
		{
			// The planning's outgoing dependencies are added to the model before the planning
			// itself.
			e.Item.PlanningSnapshotId = PlanningSnapshotId;

			foreach (PlanningConstraintRelation planningConstraintRelation in e.Item.FromDependencies) DataModel.Add(planningConstraintRelation);
				
			DataModel.Add(e.Item);
		}

		/// <summary>
		/// Restores the snapshot by deleting no existing planning and adding unknown planning snapshots
		/// </summary>
		public void Restore()
		{
			// Does nothing when the parent is not a Project. The loading flag, the schedule
			// session and the undo macro are opened in this order, and the finally block closes
			// them even if an exception is thrown, so the project's gantt model is not left in
			// loading mode.
			if (Project != null)
			{
				try
				{
					Project.GanttModel.IsLoading = true;
					Project.GanttModel.BeginScheduleSession();
					Project.GanttModel.UndoManager.BeginMacro();

					//Restore existing plannings
					for (int i = Project.Plannings.Count - 1; i >= 0; i--)
					{
						// The loop runs backwards because RemoveAt shifts later items down.
						// Project summary plannings are only reset and are never removed.
						Planning planning = Project.Plannings[i];
							
						//Reset planning summary
						if (planning.IsProjectSummary)
						{
							planning.ResetSchedulingPlanning();

							continue;
						}

						//Delete Planning if not existing in snapshot
						if (!Plannings.Exists(sp => sp.OriginalPlanningId == planning.PlanningId))
						{
							// A live planning is removed when no snapshot planning has it as
							// OriginalPlanningId.
							Project.Plannings.RemoveAt(i);
						}
					}

					// Must run before ApplyChildElementChanges, which needs both the returned id
					// map and the restored plannings present in Project.Plannings.
					var changeTablePlannings = ApplyPlanningChanges();

					ApplyChildElementChanges(changeTablePlannings);

					//Restore project values
					Project.BackwardScheduling = BackwardScheduling;

					// Only the date that anchors the chosen scheduling direction is restored; the
					// other project date is left as it is.
					if (BackwardScheduling)
						Project.PlannedEndDate = PlannedEndDate;
					else
						Project.PlannedStartDate = PlannedStartDate;
                    
					// Rebinding with the project's ClusterPlannings happens after all plannings,
					// parents and dependencies have been changed.
					Project.GanttModel.DataBind(Project.ClusterPlannings,true);
				}
				catch
				{
					throw;
				}
				finally
				{
					// Closing order: end the schedule session, recompute the model bounds, end the
					// undo macro, then clear the loading flag.
					Project.GanttModel.EndScheduleSession();
					Project.GanttModel.ScheduleModelBounds();
					Project.GanttModel.UndoManager.EndMacro();

					Project.GanttModel.IsLoading = false;
				}
			}
		}

		/// <summary>
		/// Applies the plannings.
		/// </summary>
		/// <returns>A table of the changed plannings</returns>
		private Dictionary<Guid, Guid> ApplyPlanningChanges()
		{
			// Maps each restored snapshot planning id to the live planning id. Example: snapshot
			// planning S with OriginalPlanningId O gives the entry S→O, because the live planning
			// is forced to key O before the entry is added.
			Dictionary<Guid, Guid> changeTablePlannings = new Dictionary<Guid, Guid>();

			//Apply the planning properties
			for (int i = 0; i < Plannings.Count; i++)
			{
				Planning currentSnapshotPlanning = Plannings[i];

				//Summary elements have no original id
				if (!(currentSnapshotPlanning.OriginalPlanningId != null && !currentSnapshotPlanning.IsProjectSummary)) continue;
				// Summary plannings and plannings without an OriginalPlanningId are skipped and
				// never enter the map.
				Guid originalPlanningId = currentSnapshotPlanning.OriginalPlanningId.Value;

				//Try to find original planning on current gantt model
				Planning originalPlanning = Project.Plannings[originalPlanningId];

				//Load planning from DB if not available and not created
				if (originalPlanning == null)
				{
					// Not in the project's current list, so the original is looked up in the
					// database.
					originalPlanning = DataModel.GetLoader<Planning>().LoadSingle(originalPlanningId);

					//Create a new planning if no original planning is found
					if (originalPlanning == null)
					{
						// No stored original exists, so a new planning is built from the snapshot;
						// its key is set to the original id further down.
						originalPlanning = new Planning();
						ApplyValues(originalPlanning, currentSnapshotPlanning);
					}

					// The gantt model is set before the planning is added to the project's list.
					originalPlanning.SetGanttModel(Project.GanttModel);
					Project.Plannings.Add(originalPlanning);
				}

                //Update planning fields
                ApplyValues(originalPlanning, currentSnapshotPlanning);

				// Links the planning back to the project, forces its key to the original id,
				// resets scheduling, and clears both snapshot references so it becomes a live
				// planning again.
				originalPlanning.SetParentBusinessObject(Project);
				originalPlanning.SetPrimaryKeyValue(originalPlanningId);
				originalPlanning.ResetSchedulingPlanning();
				originalPlanning.PlanningSnapshotId = null;
				originalPlanning.OriginalPlanningId = null;

				//Add planning to change table
				changeTablePlannings.Add(currentSnapshotPlanning.PlanningId, originalPlanning.PlanningId);
			}

			return changeTablePlannings;
		}
        
		/// <summary>
		/// Copies, by reflection, every metadata field that carries ColumnInfo, except primary keys
		/// and the LOCKEDBYSID field. Fields without ColumnInfo, such as cached lists, are not
		/// copied. Writing the fields directly skips the property setters, so no change events
		/// fire. Reference values are assigned as references.
		/// </summary>
		private void ApplyValues<T>(T targetObject, T sourceObject) where T : BusinessObject
		{
			foreach (FieldInfo fieldInfo in new BusinessObjectMetaData(typeof(T)).FieldInfos)
			{
				if (fieldInfo.Name == BusinessObject.LOCKEDBYSID_FIELD) continue;

				ColumnInfoAttribute columnInfo = Attribute.GetCustomAttribute(fieldInfo, typeof(ColumnInfoAttribute)) as ColumnInfoAttribute;
				if (columnInfo == null || columnInfo.IsPrimaryKey) continue;

				object originalValue = fieldInfo.GetValue(sourceObject);

				fieldInfo.SetValue(targetObject, originalValue);
			}
		}

		/// <summary>
		/// Applies the child elements.
		/// </summary>
		/// <param name="changeTablePlannings">The changed plannings.</param>
		private void ApplyChildElementChanges(Dictionary<Guid, Guid> changeTablePlannings)
		{
			// The first planning flagged IsProjectGrouping becomes the parent for plannings whose
			// snapshot parent is not in the map. All project dependencies are then cleared, and
			// ApplyDependencyChanges adds back only those between restored plannings.
			Planning projectGrouping = Project.Plannings.Where(planning => planning.IsProjectGrouping).FirstOrDefault();

			//Apply the dependencies
			Project.PlanningDependencies.Clear();

			//Apply child elements
			foreach (Planning snapshotPlanning in Plannings)
			{
				//Summary elements have no original id
				if (!(snapshotPlanning.OriginalPlanningId != null && !snapshotPlanning.IsProjectSummary)) continue;
				Guid originalPlanningId = snapshotPlanning.OriginalPlanningId.Value;

				//Try to find original planning on current gantt model
				Planning originalPlanning = Project.Plannings[originalPlanningId];

				// Skips any snapshot planning whose original is not in the project's list.
				if (originalPlanning == null) continue;

				// Example: with the map entry P'→P, a snapshot planning whose parent is P' gets
				// parent P. A parent that is not mapped, such as a summary, gives the grouping
				// planning's id, or null if there is no grouping.
				if (snapshotPlanning.ParentPlanningId!=null && changeTablePlannings.ContainsKey(snapshotPlanning.ParentPlanningId.Value))
				{
					originalPlanning.ParentPlanningId = changeTablePlannings[snapshotPlanning.ParentPlanningId.Value];
				}
				else
				{
					originalPlanning.ParentPlanningId = projectGrouping != null ? projectGrouping.PlanningId : (Guid?)null;

				}

				// Work packages, then documents, then dependencies are rebuilt for each restored
				// planning.
				ApplyWorkPackageChanges(snapshotPlanning, originalPlanning);
                ApplyDocumentChanges(snapshotPlanning, originalPlanning);
				ApplyDependencyChanges(changeTablePlannings, snapshotPlanning, originalPlanning);

			}
		}

		/// <summary>
		/// Applies the dependency changes.
		/// </summary>
		/// <param name="changeTablePlannings">The change table.</param>
		/// <param name="snapshotPlanning">The snapshot planning.</param>
		/// <param name="originalPlanning">The original planning.</param>
		private void ApplyDependencyChanges(Dictionary<Guid, Guid> changeTablePlannings, Planning snapshotPlanning, Planning originalPlanning)
		{
			// Removes all outgoing dependencies, going backwards so indices stay valid, then
			// recreates the snapshot ones. Example: snapshot relation S1→S2 with map entries S1→O1
			// and S2→O2 becomes a new relation O1→O2. A relation is dropped when either end is
			// missing from the map.
			for (int i = originalPlanning.FromDependencies.Count - 1; i >= 0; i--)
			{
				originalPlanning.FromDependencies.RemoveAt(i);
			}

			foreach (PlanningConstraintRelation snapshotRelation in snapshotPlanning.FromDependencies)
			{
				if (changeTablePlannings.ContainsKey(snapshotRelation.FromPlanningId) && changeTablePlannings.ContainsKey(snapshotRelation.ToPlanningId))
				{
					PlanningConstraintRelation originalRelation = new PlanningConstraintRelation();
					ApplyValues(originalRelation, snapshotRelation);

					originalRelation.FromPlanningId = changeTablePlannings[snapshotRelation.FromPlanningId];
					originalRelation.ToPlanningId = changeTablePlannings[snapshotRelation.ToPlanningId];

					originalRelation.SetParentBusinessObject(Project);

					originalPlanning.FromDependencies.Add(originalRelation);
				}

			}
		}

		private void ApplyWorkPackageChanges(Planning snapshotPlanning, Planning originalPlanning)
		{
			// Without WorkPackageModifyAllowed, the planning's work packages are left untouched.
			if (!Project.Permission.WorkPackageModifyAllowed) return;

			for (int i = originalPlanning.WorkPackages.Count - 1; i >= 0; i--)
			{
				// Each existing reservation is removed from both the planning's list and the
				// project's list.
				PlanningReservation reservation = originalPlanning.WorkPackages[i];
				originalPlanning.WorkPackages.Remove(reservation);
				originalPlanning.Project.WorkPackages.Remove(reservation);
			}

			foreach (PlanningReservation snapshotReservation in snapshotPlanning.WorkPackages)
			{
				// Each snapshot reservation becomes a new reservation with copied column values,
				// re-pointed to the original planning.
				PlanningReservation originalReservation = new PlanningReservation();
				ApplyValues(originalReservation, snapshotReservation);

				originalReservation.PlanningId = originalPlanning.PlanningId;

				originalReservation.SetParentBusinessObject(Project);
				originalPlanning.WorkPackages.Add(originalReservation);

                //Set Documents
                if (Project.Permission.DocumentModifyAllowed)
                {
                    // Only allowed with DocumentModifyAllowed; the snapshot reservation's
                    // documents are linked to the new reservation, not copied.
                    foreach (Document document in snapshotReservation.Documents)
                    {
                        document.AddBusinessObjectLink(originalReservation, null);
                    }
                }
			}
		}

        private void ApplyDocumentChanges(Planning snapshotPlanning, Planning originalPlanning)
        {
            // Without DocumentModifyAllowed, the planning's documents are left as they are.
            // Otherwise its document list is emptied and the snapshot planning's documents are
            // linked to it.
            if (!Project.Permission.DocumentModifyAllowed) return;

            for (int i = originalPlanning.Documents.Count - 1; i >= 0; i--)
            {
                originalPlanning.Documents.RemoveAt(i);
            }

            foreach (Document snapshotDocument in snapshotPlanning.Documents)
            {
	            snapshotDocument.AddBusinessObjectLink(originalPlanning, null);
            }                  
        }

		#endregion

        /// <summary>
        /// This method is called in the copyConstructor.
        /// </summary>
        public override void CopyHook<T>(T sourceObject)
        {
            // Assumes the source is a PlanningSnapshot. Each copied planning is stamped with this
            // snapshot's key and added through Plannings, so the Inserted handler also adds it to
            // the data model.
            base.CopyHook(sourceObject);
			foreach (Planning planning in (((object)sourceObject as PlanningSnapshot).Plannings).CopyPlannings(this, false))
			{
				planning.PlanningSnapshotId = PlanningSnapshotId;
				Plannings.Add(planning);
			}

        }

		/// <summary>
		/// A null argument or an object of another type sorts before this one (the method returns
		/// 1). Undated snapshots sort after dated ones: if this one is dated and the other is not,
		/// the result is -1; if both are undated, the result is 0. Otherwise snapshots compare by
		/// CreatedDateTime.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			if (obj == null) return 1;

			if (obj.GetType() != GetType()) return 1;

			var other = (PlanningSnapshot)obj;

			var otherStartDate = other.CreatedDateTime;
			if (otherStartDate == null) return CreatedDateTime == null ? 0 : -1;

			var startDate = CreatedDateTime;
			if (startDate == null) return 1;

			return startDate.Value.CompareTo(otherStartDate.Value);
		}
	}
}
