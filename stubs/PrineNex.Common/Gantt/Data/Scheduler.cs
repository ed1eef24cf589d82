// Stands in for the maker's framework PrineNex.Common (not available): the scheduling pass of
// ProjectSchedulingModel (critical path method over working time).
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineNex.Common.Gantt.Data
{
	/// <summary>
	/// One scheduling pass. A forward pass gives each leaf activity its earliest dates from the
	/// project start, its predecessors (with lags) and its constraint; a backward pass gives its
	/// latest dates from the project finish and its successors. Activities take their earliest
	/// dates, As-Late-As-Possible ones (and all when the project start is open) their latest
	/// dates; summaries then span their children. Reservations, activities of other kinds and
	/// activities refusing a change keep their dates and only bind the others.
	/// </summary>
	internal class Scheduler
	{
		private static readonly DateTime Unset = DateTime.MinValue;
		private static readonly TimeSpan Tolerance = TimeSpan.FromMinutes(1);

		private readonly ProjectSchedulingModel _model;
		private readonly Dictionary<IActivity, DateTime> _es = new Dictionary<IActivity, DateTime>();
		private readonly Dictionary<IActivity, DateTime> _ef = new Dictionary<IActivity, DateTime>();
		private readonly Dictionary<IActivity, DateTime> _ls = new Dictionary<IActivity, DateTime>();
		private readonly Dictionary<IActivity, DateTime> _lf = new Dictionary<IActivity, DateTime>();
		private readonly HashSet<IActivity> _fixed = new HashSet<IActivity>();

		public Scheduler(ProjectSchedulingModel model)
		{
			_model = model;
		}

		public void Run()
		{
			List<IActivity> all = _model.AllActivities.ToList();
			var inModel = new HashSet<IActivity>(all);
			List<IActivity> leaves = all.Where(a => !ProjectSchedulingModel.IsSummary(a) && !ProjectSchedulingModel.IsReservation(a)).ToList();
			List<IConstraint> constraints = _model.Constraints.Where(c => inModel.Contains(c.FromActivity) && inModel.Contains(c.ToActivity)).ToList();

			foreach (IActivity activity in all)
			{
				var scheduling = activity as SchedulingActivity;
				if (scheduling == null || scheduling.IsReservation
					|| !scheduling.AcceptsChange(new ActivitiesChangeEventArgs(activity, "TimeInterval", null, null)))
					_fixed.Add(activity);
			}

			var incoming = leaves.ToDictionary(a => a, a => new List<IConstraint>());
			var outgoing = leaves.ToDictionary(a => a, a => new List<IConstraint>());
			foreach (IConstraint constraint in constraints)
			{
				foreach (IActivity target in ProjectSchedulingModel.Leaves(constraint.ToActivity))
					incoming[target].Add(constraint);
				foreach (IActivity source in ProjectSchedulingModel.Leaves(constraint.FromActivity))
					outgoing[source].Add(constraint);
			}
			List<IActivity> order = TopologicalOrder(leaves, ProjectSchedulingModel.BuildSuccessors(constraints));

			foreach (IActivity activity in order)
				Forward(activity, incoming[activity]);

			DateTime projectFinish = order.Select(a => _ef[a]).Where(d => d != Unset).DefaultIfEmpty(_model.StartDate).Max();
			for (int i = order.Count - 1; i >= 0; i--)
				Backward(order[i], outgoing[order[i]], projectFinish);

			var critical = new Dictionary<IActivity, bool>();
			var intervals = new Dictionary<IActivity, DateTimeInterval>();
			foreach (IActivity activity in order)
			{
				if (_fixed.Contains(activity))
				{
					intervals[activity] = new DateTimeInterval(activity.StartTime, activity.EndTime);
					critical[activity] = false;
					continue;
				}
				bool open = _es[activity] == Unset;
				bool late = open || activity.Constraint == ActivityConstraintType.AsLateAsPossible;
				DateTimeInterval interval = late ? new DateTimeInterval(_ls[activity], _lf[activity]) : new DateTimeInterval(_es[activity], _ef[activity]);
				// Without any date to count from, the activity keeps its dates.
				intervals[activity] = interval.Start == Unset ? new DateTimeInterval(activity.StartTime, activity.EndTime) : interval;
				critical[activity] = !open && _ls[activity] - _es[activity] < Tolerance;
			}

			// Summaries, deepest first, span the activities below them.
			foreach (IActivity summary in all.Where(ProjectSchedulingModel.IsSummary).OrderByDescending(Depth))
			{
				List<IActivity> children = summary.ChildActivities.Where(c => !ProjectSchedulingModel.IsReservation(c)).ToList();
				if (children.Count == 0)
					continue;
				DateTime start = children.Min(c => intervals.ContainsKey(c) ? intervals[c].Start : c.StartTime);
				DateTime end = children.Max(c => intervals.ContainsKey(c) ? intervals[c].End : c.EndTime);
				intervals[summary] = new DateTimeInterval(start, end);
				critical[summary] = children.Any(c => critical.ContainsKey(c) && critical[c]);
			}

			foreach (KeyValuePair<IActivity, DateTimeInterval> pair in intervals)
			{
				var activity = pair.Key as SchedulingActivity;
				if (activity == null || _fixed.Contains(activity))
					continue;
				activity.Critical = critical[activity];
				var old = new DateTimeInterval(activity.StartTime, activity.EndTime);
				if (old.Start == pair.Value.Start && old.End == pair.Value.End)
					continue;
				activity.ApplyTimeInterval(pair.Value);
				activity.RaiseActivityChanged(new ActivitiesChangeEventArgs(activity, "TimeInterval", pair.Value, old));
			}

			_model.SetEndDate(intervals.Values.Select(i => i.End).Where(d => d != Unset).DefaultIfEmpty(Unset).Max());
		}

		private void Forward(IActivity activity, List<IConstraint> incoming)
		{
			if (_fixed.Contains(activity))
			{
				_es[activity] = activity.StartTime;
				_ef[activity] = activity.EndTime;
				return;
			}
			WorkCalendar calendar = CalendarOf(activity);
			TimeSpan duration = DurationOf(activity);
			DateTime start = _model.StartDate;
			foreach (IConstraint constraint in incoming)
			{
				DateTime fromStart, fromEnd;
				EarlyDates(constraint.FromActivity, out fromStart, out fromEnd);
				switch (Kind(constraint))
				{
					case ConstraintType.FinishToStart:
						start = Later(start, Shift(calendar, fromEnd, constraint, 1));
						break;
					case ConstraintType.StartToStart:
						start = Later(start, Shift(calendar, fromStart, constraint, 1));
						break;
					case ConstraintType.FinishToFinish:
						start = Later(start, Back(calendar, Shift(calendar, fromEnd, constraint, 1), duration));
						break;
					default:
						start = Later(start, Back(calendar, Shift(calendar, fromStart, constraint, 1), duration));
						break;
				}
			}
			// A dated start constraint of a summary holds for everything below it.
			for (IActivity parent = activity.Parent; parent != null; parent = parent.Parent)
			{
				var summary = parent as SchedulingActivity;
				if (summary != null && summary.ConstraintDate != Unset
					&& (summary.Constraint == ActivityConstraintType.StartNoEarlierThan || summary.Constraint == ActivityConstraintType.StartOn))
					start = Later(start, summary.ConstraintDate);
			}

			DateTime date = ConstraintDateOf(activity);
			DateTime end;
			ActivityConstraintType type = date == Unset ? ActivityConstraintType.AsSoonAsPossible : activity.Constraint;
			switch (type)
			{
				case ActivityConstraintType.StartOn:
					start = date;
					end = Forth(calendar, start, duration);
					break;
				case ActivityConstraintType.FinishOn:
					end = date;
					start = Back(calendar, end, duration);
					break;
				case ActivityConstraintType.StartNoEarlierThan:
					start = Snap(calendar, Later(start, date), duration);
					end = Forth(calendar, start, duration);
					break;
				case ActivityConstraintType.StartNoLaterThan:
					start = Snap(calendar, start, duration);
					if (start == Unset || start > date)
						start = date;
					end = Forth(calendar, start, duration);
					break;
				case ActivityConstraintType.FinishNoEarlierThan:
					start = Snap(calendar, start, duration);
					end = Forth(calendar, start, duration);
					if (end < date)
					{
						end = date;
						start = Back(calendar, end, duration);
					}
					break;
				case ActivityConstraintType.FinishNoLaterThan:
					start = Snap(calendar, start, duration);
					end = Forth(calendar, start, duration);
					if (start == Unset || end > date)
					{
						end = date;
						start = Back(calendar, end, duration);
					}
					break;
				default:
					start = Snap(calendar, start, duration);
					end = Forth(calendar, start, duration);
					break;
			}
			_es[activity] = start;
			_ef[activity] = end;
		}

		private void Backward(IActivity activity, List<IConstraint> outgoing, DateTime projectFinish)
		{
			if (_fixed.Contains(activity))
			{
				_ls[activity] = _es[activity];
				_lf[activity] = _ef[activity];
				return;
			}
			WorkCalendar calendar = CalendarOf(activity);
			TimeSpan duration = DurationOf(activity);
			DateTime end = projectFinish;
			foreach (IConstraint constraint in outgoing)
			{
				DateTime toStart, toEnd;
				LateDates(constraint.ToActivity, out toStart, out toEnd);
				switch (Kind(constraint))
				{
					case ConstraintType.FinishToStart:
						end = Earlier(end, Shift(calendar, toStart, constraint, -1));
						break;
					case ConstraintType.StartToStart:
						end = Earlier(end, Forth(calendar, Shift(calendar, toStart, constraint, -1), duration));
						break;
					case ConstraintType.FinishToFinish:
						end = Earlier(end, Shift(calendar, toEnd, constraint, -1));
						break;
					default:
						end = Earlier(end, Forth(calendar, Shift(calendar, toEnd, constraint, -1), duration));
						break;
				}
			}

			DateTime date = ConstraintDateOf(activity);
			ActivityConstraintType type = date == Unset ? ActivityConstraintType.AsSoonAsPossible : activity.Constraint;
			switch (type)
			{
				case ActivityConstraintType.StartOn:
					end = Forth(calendar, date, duration);
					break;
				case ActivityConstraintType.FinishOn:
					end = date;
					break;
				case ActivityConstraintType.FinishNoLaterThan:
					end = Earlier(end, date);
					break;
				case ActivityConstraintType.StartNoLaterThan:
					end = Earlier(end, Forth(calendar, date, duration));
					break;
			}
			if (type != ActivityConstraintType.StartOn && type != ActivityConstraintType.FinishOn && duration > TimeSpan.Zero && end != Unset)
				end = calendar.PreviousWorkingTime(end);
			DateTime start = Back(calendar, end, duration);
			// A latest date never lies before the earliest one of a bound activity.
			if (_es[activity] != Unset && start < _es[activity])
			{
				start = _es[activity];
				end = _ef[activity];
			}
			_ls[activity] = start;
			_lf[activity] = end;
		}

		private void EarlyDates(IActivity activity, out DateTime start, out DateTime end)
		{
			List<IActivity> leaves = ProjectSchedulingModel.Leaves(activity).Where(_ef.ContainsKey).ToList();
			if (leaves.Count == 0)
			{
				start = activity.StartTime;
				end = activity.EndTime;
				return;
			}
			start = leaves.Min(a => _es[a]);
			end = leaves.Max(a => _ef[a]);
		}

		private void LateDates(IActivity activity, out DateTime start, out DateTime end)
		{
			List<IActivity> leaves = ProjectSchedulingModel.Leaves(activity).Where(_lf.ContainsKey).ToList();
			if (leaves.Count == 0)
			{
				start = activity.StartTime;
				end = activity.EndTime;
				return;
			}
			start = leaves.Min(a => _ls[a]);
			end = leaves.Max(a => _lf[a]);
		}

		private WorkCalendar CalendarOf(IActivity activity)
		{
			var scheduling = activity as SchedulingActivity;
			return scheduling != null ? scheduling.ActivityCalendar : _model.Calendar;
		}

		private static TimeSpan DurationOf(IActivity activity)
		{
			if (activity.Milestone || activity.Duration < TimeSpan.Zero)
				return TimeSpan.Zero;
			return activity.Duration;
		}

		private static DateTime ConstraintDateOf(IActivity activity)
		{
			var scheduling = activity as SchedulingActivity;
			return scheduling != null ? scheduling.ConstraintDate : Unset;
		}

		private static ConstraintType Kind(IConstraint constraint)
		{
			return constraint.Type == ConstraintType.StartToEnd ? ConstraintType.StartToFinish : constraint.Type;
		}

		/// <summary>Moves a date by the lag of a dependency (direction -1 takes it off).</summary>
		private static DateTime Shift(WorkCalendar calendar, DateTime date, IConstraint constraint, int direction)
		{
			var scheduling = constraint as SchedulingConstraint;
			if (date == Unset || scheduling == null || scheduling.Lag == 0)
				return date;
			TimeSpan lag = TimeSpan.FromMinutes(scheduling.Lag / 10.0 * direction);
			return scheduling.ElapsedLag ? date + lag : calendar.Add(date, lag);
		}

		private static DateTime Forth(WorkCalendar calendar, DateTime start, TimeSpan duration)
		{
			return start == Unset ? Unset : calendar.Add(start, duration);
		}

		private static DateTime Back(WorkCalendar calendar, DateTime end, TimeSpan duration)
		{
			return end == Unset || end < Unset.AddYears(2) ? Unset : calendar.Subtract(end, duration);
		}

		/// <summary>Work starts at the next working time; a milestone stays where it is.</summary>
		private static DateTime Snap(WorkCalendar calendar, DateTime start, TimeSpan duration)
		{
			return start == Unset || duration == TimeSpan.Zero ? start : calendar.NextWorkingTime(start);
		}

		private static DateTime Later(DateTime a, DateTime b)
		{
			return a > b ? a : b;
		}

		private static DateTime Earlier(DateTime a, DateTime b)
		{
			if (a == Unset)
				return b;
			if (b == Unset)
				return a;
			return a < b ? a : b;
		}

		private static int Depth(IActivity activity)
		{
			int depth = 0;
			for (IActivity parent = activity.Parent; parent != null; parent = parent.Parent)
				depth++;
			return depth;
		}

		/// <summary>
		/// Predecessors before successors; activities caught in a loop keep their list order.
		/// </summary>
		private static List<IActivity> TopologicalOrder(List<IActivity> activities, Dictionary<IActivity, List<IActivity>> successors)
		{
			var indegree = activities.ToDictionary(a => a, a => 0);
			foreach (KeyValuePair<IActivity, List<IActivity>> pair in successors)
			{
				if (!indegree.ContainsKey(pair.Key))
					continue;
				foreach (IActivity next in pair.Value)
				{
					if (indegree.ContainsKey(next))
						indegree[next]++;
				}
			}
			var order = new List<IActivity>();
			var ready = new Queue<IActivity>(activities.Where(a => indegree[a] == 0));
			while (ready.Count > 0)
			{
				IActivity current = ready.Dequeue();
				order.Add(current);
				List<IActivity> next;
				if (!successors.TryGetValue(current, out next))
					continue;
				foreach (IActivity n in next)
				{
					if (indegree.ContainsKey(n) && --indegree[n] == 0)
						ready.Enqueue(n);
				}
			}
			order.AddRange(activities.Where(a => !order.Contains(a)));
			return order;
		}
	}
}
