// Stands in for the maker's framework PrineNex.Common (not available): an activity (task,
// summary or milestone) of the scheduling model.
using System;
using System.Collections;
using System.Collections.Generic;

namespace PrineNex.Common.Gantt.Data
{
	/// <summary>
	/// An activity scheduled by its model. Property changes go through OnActivityChanging (which
	/// must accept them) and OnActivityChanged (which lets the model record them for undo and
	/// reschedule). The scheduler writes computed dates through SetTimeInterval.
	/// </summary>
	[Serializable]
	public class SchedulingActivity : GanttModelItem, IActivity, ICloneable
	{
		protected DateTime _startTime;
		protected DateTime _endTime;
		private TimeSpan _duration;
		private bool _milestone;
		private float _workComplete;
		private ActivityConstraintType _constraint = ActivityConstraintType.AsSoonAsPossible;
		private DateTime _constraintDate = DateTime.MinValue;
		private WorkCalendar _calendar;
		private bool _critical;
		private IActivity _parent;
		private ActivityCollection _childActivities;
		private List<IConstraint> _fromConstraints = new List<IConstraint>();
		private List<IConstraint> _toConstraints = new List<IConstraint>();

		public SchedulingActivity(ProjectSchedulingModel model)
			: base(model)
		{
			_childActivities = new ActivityCollection(model, this);
			_startTime = model != null && model.StartDate != DateTime.MinValue ? model.StartDate : DateTime.Today;
			_endTime = _startTime;
		}

		#region Properties

		public override string Name
		{
			get { return base.Name; }
			set { ChangeProperty("Name", value, base.Name, v => SetName((string)v)); }
		}

		/// <summary>
		/// Setting the start binds the activity to it: the constraint becomes Start No Earlier Than
		/// at that date, as when a bar is moved in a chart.
		/// </summary>
		public virtual DateTime StartTime
		{
			get { return _startTime; }
			set
			{
				ProjectSchedulingModel model = Model;
				bool macro = model != null && model.BeginChangeMacro();
				try
				{
					Constraint = ActivityConstraintType.StartNoEarlierThan;
					ConstraintDate = value;
					ChangeProperty("StartTime", value, _startTime, v =>
					{
						_startTime = (DateTime)v;
						_endTime = Milestone ? _startTime : ActivityCalendar.Add(_startTime, Duration);
					});
				}
				finally
				{
					if (macro)
						model.EndChangeMacro();
				}
			}
		}

		/// <summary>
		/// Setting the end changes the duration to the working time from the start. A milestone, or
		/// an activity bound by a finish constraint, moves its finish constraint date with it.
		/// </summary>
		public virtual DateTime EndTime
		{
			get { return _endTime; }
			set
			{
				ProjectSchedulingModel model = Model;
				bool macro = model != null && model.BeginChangeMacro();
				try
				{
					ActivityConstraintType constraint = Constraint;
					if (constraint == ActivityConstraintType.FinishOn || constraint == ActivityConstraintType.FinishNoLaterThan || constraint == ActivityConstraintType.FinishNoEarlierThan)
						ConstraintDate = value;
					ChangeProperty("EndTime", value, _endTime, v =>
					{
						_endTime = (DateTime)v;
						if (Milestone)
						{
							_startTime = _endTime;
						}
						else
						{
							TimeSpan work = ActivityCalendar.WorkBetween(StartTime, _endTime);
							_duration = work < TimeSpan.Zero ? TimeSpan.Zero : work;
						}
					});
				}
				finally
				{
					if (macro)
						model.EndChangeMacro();
				}
			}
		}

		/// <summary>Working time of the activity.</summary>
		public virtual TimeSpan Duration
		{
			get { return _duration; }
			set
			{
				ChangeProperty("Duration", value, _duration, v =>
				{
					_duration = (TimeSpan)v;
					_endTime = Milestone ? StartTime : ActivityCalendar.Add(StartTime, _duration);
				});
			}
		}

		public virtual bool Milestone
		{
			get { return _milestone; }
			set { ChangeProperty("Milestone", value, _milestone, v => _milestone = (bool)v); }
		}

		public virtual float WorkComplete
		{
			get { return _workComplete; }
			set { ChangeProperty("WorkComplete", value, _workComplete, v => _workComplete = (float)v); }
		}

		public ActivityConstraintType Constraint
		{
			get { return _constraint; }
			set { ChangeProperty("Constraint", value, _constraint, v => _constraint = (ActivityConstraintType)v); }
		}

		/// <summary>Date of a dated constraint; DateTime.MinValue when there is none.</summary>
		public DateTime ConstraintDate
		{
			get { return _constraintDate; }
			set { ChangeProperty("ConstraintDate", value, _constraintDate, v => _constraintDate = (DateTime)v); }
		}

		/// <summary>
		/// The calendar the activity's working time is counted in; the model calendar when none is
		/// set. A change of the calendar reschedules the model.
		/// </summary>
		public WorkCalendar Calendar
		{
			get { return _calendar; }
			set
			{
				ChangeProperty("Calendar", value, _calendar, v =>
				{
					RemoveCalendarChangedEvent();
					_calendar = (WorkCalendar)v;
					if (_calendar != null)
					{
						_calendar.Changed += Calendar_Changed;
						_startTime = _calendar.NextWorkingTime(_startTime);
						_endTime = Milestone ? _startTime : _calendar.Add(_startTime, _duration);
					}
				});
			}
		}

		/// <summary>True when the activity lies on the critical path (no slack).</summary>
		public bool Critical
		{
			get { return _critical; }
			internal set { _critical = value; }
		}

		public DateTime ActualStartTime { get; set; }

		public virtual bool IsSummary
		{
			get { return _childActivities.Count > 0; }
		}

		public virtual bool IsReservation
		{
			get { return false; }
		}

		public IActivity Parent
		{
			get { return _parent; }
		}

		public IActivityCollection ChildActivities
		{
			get { return _childActivities; }
		}

		public ICollection FromConstraints
		{
			get { return _fromConstraints; }
		}

		public ICollection ToConstraints
		{
			get { return _toConstraints; }
		}

		public DateTimeInterval TimeInterval
		{
			get { return new DateTimeInterval(StartTime, EndTime); }
			set
			{
				StartTime = value.Start;
				EndTime = value.End;
			}
		}

		internal WorkCalendar ActivityCalendar
		{
			get { return _calendar ?? (Model != null ? Model.Calendar : null) ?? WorkCalendar.Standard; }
		}

		internal List<IConstraint> OutgoingConstraints
		{
			get { return _fromConstraints; }
		}

		internal List<IConstraint> IncomingConstraints
		{
			get { return _toConstraints; }
		}

		#endregion

		#region Methods

		internal void SetParent(IActivity parent)
		{
			_parent = parent;
		}

		/// <summary>Sets the milestone flag without any notification.</summary>
		protected void SetMilestone(bool milestone)
		{
			_milestone = milestone;
		}

		/// <summary>Sets the completed share (0..1) without any notification.</summary>
		protected void SetWorkComplete(float workComplete)
		{
			_workComplete = workComplete;
		}

		/// <summary>
		/// A copy with the same id, texts, dates, duration, constraint and calendar, outside the
		/// model: no parent, no children, no dependencies, not critical. Fields of derived types
		/// are copied as they are (shallow).
		/// </summary>
		public virtual object Clone()
		{
			var clone = (SchedulingActivity)MemberwiseClone();
			clone._isInModel = false;
			clone._parent = null;
			clone._critical = false;
			clone._childActivities = new ActivityCollection(Model, clone);
			clone._fromConstraints = new List<IConstraint>();
			clone._toConstraints = new List<IConstraint>();
			if (clone._calendar != null)
				clone._calendar.Changed += clone.Calendar_Changed;
			return clone;
		}

		/// <summary>Stops listening to changes of the calendar.</summary>
		protected void RemoveCalendarChangedEvent()
		{
			if (_calendar != null)
				_calendar.Changed -= Calendar_Changed;
		}

		/// <summary>
		/// Writes scheduled dates; the scheduler calls it, no change notification is raised.
		/// </summary>
		protected virtual void SetTimeInterval(DateTimeInterval interval)
		{
			_startTime = interval.Start;
			_endTime = interval.End;
		}

		internal void ApplyTimeInterval(DateTimeInterval interval)
		{
			SetTimeInterval(interval);
		}

		/// <summary>
		/// Asks whether a change may be made; a change is dropped unless this base method ran and
		/// Cancel stayed false.
		/// </summary>
		protected virtual void OnActivityChanging(ActivitiesChangeEventArgs e)
		{
			e.Accepted = true;
		}

		/// <summary>
		/// Tells the model about a made change, so it records it for undo and reschedules.
		/// </summary>
		protected virtual void OnActivityChanged(ActivitiesChangeEventArgs e)
		{
			if (Model != null && IsInModel)
				Model.OnActivityChangedInternal(this, e);
		}

		internal bool AcceptsChange(ActivitiesChangeEventArgs e)
		{
			OnActivityChanging(e);
			return e.Accepted && !e.Cancel;
		}

		internal void RaiseActivityChanged(ActivitiesChangeEventArgs e)
		{
			OnActivityChanged(e);
		}

		private void ChangeProperty(string property, object value, object oldValue, Action<object> apply)
		{
			if (Equals(value, oldValue))
				return;
			var e = new ActivitiesChangeEventArgs(this, property, value, oldValue);
			if (!AcceptsChange(e))
				return;
			apply(e.Value);
			OnActivityChanged(e);
		}

		private void Calendar_Changed(object sender, EventArgs e)
		{
			if (Model != null && IsInModel)
				Model.RequestSchedule();
		}

		#endregion
	}
}
