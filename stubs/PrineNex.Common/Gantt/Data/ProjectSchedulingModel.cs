// Stands in for the maker's framework PrineNex.Common (not available): the scheduling model with
// its forward/backward scheduler over dependencies and work calendars.
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

namespace PrineNex.Common.Gantt.Data
{
	/// <summary>
	/// Activities, dependencies, resources, reservations and calendars of a project. Every change
	/// reschedules the model, or, inside a schedule session, the session end does it once.
	/// Scheduling runs forward from StartDate (earliest dates) and backward from the project finish
	/// (latest dates): As-Late-As-Possible activities, and all activities when StartDate is
	/// DateTime.MinValue, take their latest dates. Summaries span their children.
	/// </summary>
	[Serializable]
	public class ProjectSchedulingModel : IGanttModel, IDisposable
	{
		private readonly ActivityCollection _activities;
		private readonly ConstraintCollection _constraints;
		private readonly ResourceCollection _resources;
		private readonly ReservationCollection _reservations;
		private readonly CalendarCollection _baseCalendars = new CalendarCollection();
		private WorkCalendar _calendar;
		private DateTime _startDate = DateTime.Today;
		private DateTime _endDate = DateTime.MinValue;
		private int _sessionDepth;
		private bool _scheduleRequested;
		private bool _scheduling;
		private bool _undoing;
		private int _macroDepth;
		private List<object> _macroCommands;
		[NonSerialized]
		private List<GanttModelUndoManager> _undoManagers = new List<GanttModelUndoManager>();

		public ProjectSchedulingModel()
		{
			_activities = new ActivityCollection(this, null);
			_constraints = new ConstraintCollection(this);
			_resources = new ResourceCollection(this, null);
			_reservations = new ReservationCollection(this);
			_baseCalendars.Changed += (s, e) => RequestSchedule();
		}

		#region Properties

		public IActivityCollection Activities
		{
			get { return _activities; }
		}

		public IConstraintCollection Constraints
		{
			get { return _constraints; }
		}

		public IResourceCollection Resources
		{
			get { return _resources; }
		}

		public IReservationCollection Reservations
		{
			get { return _reservations; }
		}

		/// <summary>All activities, each followed by its descendants.</summary>
		public IEnumerable<IActivity> AllActivities
		{
			get { return Flatten(_activities.ToList()); }
		}

		/// <summary>All resources, each followed by its descendants.</summary>
		public IEnumerable<IResource> AllResources
		{
			get { return FlattenResources(_resources.ToList()); }
		}

		public CalendarCollection BaseCalendars
		{
			get { return _baseCalendars; }
		}

		public CalendarCollection Calendars
		{
			get { return _baseCalendars; }
		}

		/// <summary>
		/// The model calendar, used by activities without a calendar of their own; the first base
		/// calendar, or the standard calendar, when none is set.
		/// </summary>
		public WorkCalendar Calendar
		{
			get { return _calendar ?? (_baseCalendars.Count > 0 ? _baseCalendars[0] : WorkCalendar.Standard); }
			set
			{
				_calendar = value;
				RequestSchedule();
			}
		}

		/// <summary>
		/// Project start; activities are not scheduled before it. DateTime.MinValue schedules the
		/// whole project back from its finish.
		/// </summary>
		public DateTime StartDate
		{
			get { return _startDate; }
			set
			{
				if (_startDate == value)
					return;
				_startDate = value;
				RequestSchedule();
			}
		}

		/// <summary>The project finish: the latest end of the last schedule.</summary>
		public DateTime EndDate
		{
			get { return _endDate == DateTime.MinValue ? _startDate : _endDate; }
		}

		public bool AutomaticResourceLeveling { get; set; }

		public bool InScheduleSession
		{
			get { return _sessionDepth > 0; }
		}

		#endregion

		#region Sessions

		/// <summary>
		/// Starts a session; changes inside it are scheduled once when the outermost session ends.
		/// </summary>
		public void BeginScheduleSession()
		{
			_sessionDepth++;
		}

		public void EndScheduleSession()
		{
			if (_sessionDepth > 0)
				_sessionDepth--;
			if (_sessionDepth == 0 && _scheduleRequested)
				Schedule();
		}

		public virtual void EndUpdate()
		{
			EndScheduleSession();
		}

		internal void RequestSchedule()
		{
			_scheduleRequested = true;
			if (_sessionDepth == 0 && !_scheduling)
				Schedule();
		}

		protected virtual void OnBeginSchedule(EventArgs e)
		{
		}

		protected virtual void OnEndSchedule(EventArgs e)
		{
		}

		#endregion

		#region Factories and lookups

		public virtual IActivity NewActivity()
		{
			return new SchedulingActivity(this);
		}

		public virtual IConstraint NewConstraint(IActivity fromActivity, IActivity toActivity, ConstraintType type)
		{
			return new SchedulingConstraint(this, fromActivity, toActivity, type);
		}

		public virtual IReservation NewReservation(IActivity activity, IResource resource)
		{
			return new SchedulingReservation(this, activity, resource);
		}

		public virtual IResource NewResource()
		{
			return new SchedulingResource(this);
		}

		public IActivity FindActivity(string id)
		{
			return AllActivities.FirstOrDefault(a => string.Equals(a.ID, id, StringComparison.OrdinalIgnoreCase));
		}

		public IConstraint FindConstraint(string fromActivityId, string toActivityId)
		{
			return _constraints.FirstOrDefault(c => c.FromActivity != null && c.ToActivity != null
				&& string.Equals(c.FromActivity.ID, fromActivityId, StringComparison.OrdinalIgnoreCase)
				&& string.Equals(c.ToActivity.ID, toActivityId, StringComparison.OrdinalIgnoreCase));
		}

		#endregion

		#region Notifications for derived models

		protected virtual void OnActivityAdded(IActivity activity)
		{
		}

		protected virtual void OnActivityRemoved(IActivity activity)
		{
		}

		protected virtual void OnConstraintAdded(IConstraint constraint)
		{
		}

		protected virtual void OnConstraintRemoved(IConstraint constraint)
		{
		}

		protected virtual void OnResourceAdded(IResource resource)
		{
		}

		protected virtual void OnResourceRemoved(IResource resource)
		{
		}

		protected virtual void OnReservationAdded(IReservation reservation)
		{
		}

		protected virtual void OnReservationRemoved(IReservation reservation)
		{
		}

		#endregion

		#region Collection changes

		internal void OnActivityInserted(IGanttCollection collection, IActivity activity, int index)
		{
			SetInModel(activity, true);
			OnActivityAdded(activity);
			RecordCollectionChange(collection, activity, index, true);
			RequestSchedule();
		}

		internal void OnActivityRemovedFrom(IGanttCollection collection, IActivity activity, int index)
		{
			bool macro = BeginChangeMacro();
			try
			{
				// Dependencies and reservations of the activity and its descendants go with it.
				var removed = new HashSet<IActivity>(Flatten(new[] { activity }));
				foreach (IConstraint constraint in _constraints.Where(c => removed.Contains(c.FromActivity) || removed.Contains(c.ToActivity)).ToList())
					_constraints.Remove(constraint);
				foreach (IReservation reservation in _reservations.Where(r => removed.Contains(r.Activity)).ToList())
					_reservations.Remove(reservation);
				SetInModel(activity, false);
				OnActivityRemoved(activity);
				RecordCollectionChange(collection, activity, index, false);
			}
			finally
			{
				if (macro)
					EndChangeMacro();
			}
			RequestSchedule();
		}

		/// <summary>
		/// Refuses a dependency without both ends, to itself, between an activity and its own
		/// summary, twice between the same activities, or closing a loop.
		/// </summary>
		internal void ValidateConstraint(IConstraint constraint)
		{
			IActivity from = constraint.FromActivity;
			IActivity to = constraint.ToActivity;
			if (from == null || to == null)
				throw new ArgumentException("A dependency needs both of its activities.");
			if (from == to)
				throw new BadConstraintPathException("An activity cannot depend on itself.");
			if (IsAncestor(from, to) || IsAncestor(to, from))
				throw new BadConstraintPathException("An activity cannot depend on its own summary.");
			if (_constraints.Any(c => c.FromActivity == from && c.ToActivity == to))
				throw new InvalidOperationException("The dependency already exists.");

			// A loop exists when the new predecessor is reachable from the new successor.
			Dictionary<IActivity, List<IActivity>> successors = BuildSuccessors(_constraints);
			var targets = new HashSet<IActivity>(Leaves(from));
			var stack = new Stack<IActivity>(Leaves(to));
			var seen = new HashSet<IActivity>();
			while (stack.Count > 0)
			{
				IActivity current = stack.Pop();
				if (targets.Contains(current))
					throw new BadConstraintPathException("The dependency would close a loop.");
				if (!seen.Add(current))
					continue;
				List<IActivity> next;
				if (successors.TryGetValue(current, out next))
				{
					foreach (IActivity n in next)
						stack.Push(n);
				}
			}
		}

		internal void OnConstraintInserted(IConstraint constraint, int index)
		{
			var schedulingConstraint = constraint as SchedulingConstraint;
			if (schedulingConstraint != null)
				schedulingConstraint.SetInModel(true);
			var from = constraint.FromActivity as SchedulingActivity;
			if (from != null)
				from.OutgoingConstraints.Add(constraint);
			var to = constraint.ToActivity as SchedulingActivity;
			if (to != null)
				to.IncomingConstraints.Add(constraint);
			OnConstraintAdded(constraint);
			RecordCollectionChange(_constraints, constraint, index, true);
			RequestSchedule();
		}

		internal void OnConstraintRemovedFrom(IConstraint constraint, int index)
		{
			var schedulingConstraint = constraint as SchedulingConstraint;
			if (schedulingConstraint != null)
				schedulingConstraint.SetInModel(false);
			var from = constraint.FromActivity as SchedulingActivity;
			if (from != null)
				from.OutgoingConstraints.Remove(constraint);
			var to = constraint.ToActivity as SchedulingActivity;
			if (to != null)
				to.IncomingConstraints.Remove(constraint);
			OnConstraintRemoved(constraint);
			RecordCollectionChange(_constraints, constraint, index, false);
			RequestSchedule();
		}

		internal void OnReservationInserted(IReservation reservation, int index)
		{
			var item = reservation as GanttModelItem;
			if (item != null)
				item.SetInModel(true);
			var resource = reservation.Resource as GanttResource;
			if (resource != null && !resource.ReservationList.Contains(reservation))
				resource.ReservationList.Add(reservation);
			OnReservationAdded(reservation);
			RecordCollectionChange(_reservations, reservation, index, true);
		}

		internal void OnReservationRemovedFrom(IReservation reservation, int index)
		{
			var item = reservation as GanttModelItem;
			if (item != null)
				item.SetInModel(false);
			var resource = reservation.Resource as GanttResource;
			if (resource != null)
				resource.ReservationList.Remove(reservation);
			OnReservationRemoved(reservation);
			RecordCollectionChange(_reservations, reservation, index, false);
		}

		internal void OnResourceInserted(IGanttCollection collection, IResource resource, int index)
		{
			SetInModel(resource, true);
			OnResourceAdded(resource);
			RecordCollectionChange(collection, resource, index, true);
		}

		internal void OnResourceRemovedFrom(IGanttCollection collection, IResource resource, int index)
		{
			SetInModel(resource, false);
			OnResourceRemoved(resource);
			RecordCollectionChange(collection, resource, index, false);
		}

		private void SetInModel(IActivity activity, bool value)
		{
			var item = activity as GanttModelItem;
			if (item != null)
				item.SetInModel(value);
			var scheduling = activity as SchedulingActivity;
			if (scheduling != null)
			{
				foreach (IActivity child in scheduling.ChildActivities)
					SetInModel(child, value);
			}
		}

		private void SetInModel(IResource resource, bool value)
		{
			var item = resource as GanttResource;
			if (item == null)
				return;
			item.SetInModel(value);
			foreach (IResource child in item.ChildResources)
				SetInModel(child, value);
		}

		#endregion

		#region Property changes and undo

		internal void OnActivityChangedInternal(SchedulingActivity activity, ActivitiesChangeEventArgs e)
		{
			if (_scheduling)
				return;
			// A change named after a field of the record behind the activity (no property of the
			// activity) is undone through the activity property it was copied into.
			if (activity.GetType().GetProperty(e.Property, BindingFlags.Public | BindingFlags.Instance) != null)
				Record(new PropertyUndoCommand(activity, e.Property, e.OldValue));
			RequestSchedule();
		}

		internal void OnConstraintChangedInternal(SchedulingConstraint constraint, string property, object oldValue)
		{
			if (_scheduling)
				return;
			Record(new PropertyUndoCommand(constraint, property, oldValue));
			RequestSchedule();
		}

		/// <summary>
		/// Groups the changes made until EndChangeMacro into one undo step; false when a group is
		/// already open.
		/// </summary>
		internal bool BeginChangeMacro()
		{
			if (_undoing || _scheduling)
				return false;
			if (_macroDepth++ == 0)
				_macroCommands = new List<object>();
			return true;
		}

		internal void EndChangeMacro()
		{
			if (--_macroDepth > 0)
				return;
			List<object> commands = _macroCommands;
			_macroCommands = null;
			if (commands.Count == 1)
				Notify(commands[0]);
			else if (commands.Count > 1)
				Notify(new MacroUndoCommand(commands));
		}

		/// <summary>
		/// Collection changes are undoable when made outside a schedule session (loading runs in
		/// one), or as part of a grouped change.
		/// </summary>
		private void RecordCollectionChange(IGanttCollection collection, object item, int index, bool added)
		{
			if (_sessionDepth > 0 && _macroDepth == 0)
				return;
			Record(new CollectionUndoCommand(collection, item, index, added));
		}

		private void Record(object command)
		{
			if (_undoing || _scheduling)
				return;
			if (_macroDepth > 0)
				_macroCommands.Add(command);
			else
				Notify(command);
		}

		private void Notify(object command)
		{
			foreach (GanttModelUndoManager manager in UndoManagers.ToList())
				manager.OnModelChanged(command);
		}

		private List<GanttModelUndoManager> UndoManagers
		{
			get { return _undoManagers ?? (_undoManagers = new List<GanttModelUndoManager>()); }
		}

		internal void RegisterUndoManager(GanttModelUndoManager manager)
		{
			if (!UndoManagers.Contains(manager))
				UndoManagers.Add(manager);
		}

		internal void UnregisterUndoManager(GanttModelUndoManager manager)
		{
			if (!UndoManagers.Remove(manager))
				throw new InvalidOperationException("Can unregister undo manager : not registered");
		}

		/// <summary>
		/// Runs an undo: its changes are not recorded and the model is rescheduled afterwards.
		/// </summary>
		internal void RunUndo(Action undo)
		{
			bool previous = _undoing;
			_undoing = true;
			BeginScheduleSession();
			try
			{
				undo();
			}
			finally
			{
				_undoing = previous;
				_scheduleRequested = true;
				EndScheduleSession();
			}
		}

		#endregion

		#region Scheduling

		/// <summary>
		/// Schedules the model; a request made while scheduling runs it once more afterwards.
		/// </summary>
		internal void Schedule()
		{
			if (_scheduling)
			{
				_scheduleRequested = true;
				return;
			}
			for (int pass = 0; pass < 5 && (_scheduleRequested || pass == 0); pass++)
			{
				_scheduleRequested = false;
				_scheduling = true;
				try
				{
					OnBeginSchedule(EventArgs.Empty);
					new Scheduler(this).Run();
				}
				finally
				{
					_scheduling = false;
				}
				OnEndSchedule(EventArgs.Empty);
				if (_sessionDepth > 0)
					break;
			}
		}

		internal void SetEndDate(DateTime endDate)
		{
			_endDate = endDate;
		}

		internal static IEnumerable<IActivity> Flatten(IEnumerable<IActivity> activities)
		{
			foreach (IActivity activity in activities)
			{
				yield return activity;
				IActivityCollection children = activity.ChildActivities;
				if (children != null && children.Count > 0 && activity is SchedulingActivity)
				{
					foreach (IActivity child in Flatten(children.ToList()))
						yield return child;
				}
			}
		}

		private static IEnumerable<IResource> FlattenResources(IEnumerable<IResource> resources)
		{
			foreach (IResource resource in resources)
			{
				yield return resource;
				IResourceCollection children = resource.ChildResources;
				if (children != null && children.Count > 0)
				{
					foreach (IResource child in FlattenResources(children.ToList()))
						yield return child;
				}
			}
		}

		internal static bool IsReservation(IActivity activity)
		{
			var scheduling = activity as SchedulingActivity;
			return scheduling != null && scheduling.IsReservation;
		}

		internal static bool IsSummary(IActivity activity)
		{
			return activity is SchedulingActivity && activity.IsSummary;
		}

		/// <summary>
		/// The activities a dependency on the given one binds: itself, or the leaf activities below
		/// a summary (reservations are never scheduled).
		/// </summary>
		internal static List<IActivity> Leaves(IActivity activity)
		{
			if (!IsSummary(activity))
				return IsReservation(activity) ? new List<IActivity>() : new List<IActivity> { activity };
			return Flatten(activity.ChildActivities.ToList()).Where(a => !IsSummary(a) && !IsReservation(a)).ToList();
		}

		internal static Dictionary<IActivity, List<IActivity>> BuildSuccessors(IEnumerable<IConstraint> constraints)
		{
			var successors = new Dictionary<IActivity, List<IActivity>>();
			foreach (IConstraint constraint in constraints)
			{
				if (constraint.FromActivity == null || constraint.ToActivity == null)
					continue;
				List<IActivity> targets = Leaves(constraint.ToActivity);
				foreach (IActivity source in Leaves(constraint.FromActivity))
				{
					List<IActivity> list;
					if (!successors.TryGetValue(source, out list))
						successors[source] = list = new List<IActivity>();
					list.AddRange(targets);
				}
			}
			return successors;
		}

		private static bool IsAncestor(IActivity ancestor, IActivity activity)
		{
			for (IActivity parent = activity.Parent; parent != null; parent = parent.Parent)
			{
				if (parent == ancestor)
					return true;
			}
			return false;
		}

		#endregion

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (IActivity activity in AllActivities)
				{
					var item = activity as GanttModelItem;
					if (item != null)
						item.SetInModel(false);
				}
			}
		}
	}
}
