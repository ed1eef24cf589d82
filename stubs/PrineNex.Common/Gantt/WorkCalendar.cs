// Stands in for the maker's framework PrineNex.Common (not available): the work calendar that
// scheduling counts working time with (weekly working times, days off, a base calendar).
using System;
using System.Collections.Generic;

namespace PrineNex.Common.Gantt
{
	/// <summary>
	/// Weekly working times plus non-working periods (days off). A weekday that was never set is
	/// taken from the base calendar, or from the standard week (Monday to Friday, 08:00-12:00 and
	/// 13:00-17:00) when there is none.
	/// </summary>
	[Serializable]
	public class WorkCalendar
	{
		/// <summary>How far the search for working time goes before a calendar counts as empty.</summary>
		private const int MaxSearchDays = 3660;

		private static WorkCalendar _standard;

		private string _calendarName;
		private WorkCalendar _baseCalendar;
		private readonly Dictionary<DayOfWeek, WorkingTime[]> _weekDays = new Dictionary<DayOfWeek, WorkingTime[]>();
		private readonly List<DateTimeInterval> _nonWorkingTimes = new List<DateTimeInterval>();

		[field: NonSerialized]
		public event EventHandler Changed;

		public WorkCalendar()
		{
		}

		public WorkCalendar(string name, WorkCalendar baseCalendar)
		{
			_calendarName = name;
			_baseCalendar = baseCalendar;
		}

		/// <summary>
		/// The standard calendar: Monday to Friday, 08:00-12:00 and 13:00-17:00.
		/// </summary>
		public static WorkCalendar Standard
		{
			get
			{
				if (_standard == null)
				{
					var calendar = new WorkCalendar("Standard", null);
					var day = new[] { new WorkingTime(TimeSpan.FromHours(8), TimeSpan.FromHours(12)), new WorkingTime(TimeSpan.FromHours(13), TimeSpan.FromHours(17)) };
					for (int i = 0; i < 7; i++)
					{
						var weekDay = (DayOfWeek)i;
						if (weekDay == DayOfWeek.Saturday || weekDay == DayOfWeek.Sunday)
							calendar.SetNonWorking(weekDay);
						else
							calendar.SetWorkingTimes(weekDay, day);
					}
					_standard = calendar;
				}
				return _standard;
			}
		}

		public string CalendarName
		{
			get { return _calendarName; }
			set { _calendarName = value; }
		}

		public WorkCalendar BaseCalendar
		{
			get { return _baseCalendar; }
			set
			{
				_baseCalendar = value;
				OnChanged();
			}
		}

		public void SetWorkingTimes(DayOfWeek day, WorkingTime[] workingTimes)
		{
			var times = new List<WorkingTime>(workingTimes ?? new WorkingTime[0]);
			times.Sort((a, b) => a.StartTime.CompareTo(b.StartTime));
			for (int i = 1; i < times.Count; i++)
			{
				if (times[i].StartTime < times[i - 1].EndTime)
					throw new ArgumentException("Working times of a day must not overlap.");
			}
			_weekDays[day] = times.ToArray();
			OnChanged();
		}

		public void SetNonWorking(DayOfWeek day)
		{
			_weekDays[day] = new WorkingTime[0];
			OnChanged();
		}

		/// <summary>
		/// Marks a period as non-working, e.g. a day off from its midnight to the next midnight.
		/// </summary>
		public void SetNonWorking(DateTime start, DateTime end)
		{
			if (end <= start)
				throw new ArgumentException("A non-working period must end after it starts.");
			_nonWorkingTimes.Add(new DateTimeInterval(start, end));
			OnChanged();
		}

		public WorkingTime[] GetWorkingTimes(DayOfWeek day)
		{
			WorkingTime[] times;
			if (_weekDays.TryGetValue(day, out times))
				return times;
			if (_baseCalendar != null)
				return _baseCalendar.GetWorkingTimes(day);
			if (this != Standard)
				return Standard.GetWorkingTimes(day);
			return new WorkingTime[0];
		}

		/// <summary>
		/// The working times of one date, with its non-working periods cut out.
		/// </summary>
		public WorkingTime[] GetWorkingTimes(DateTime date)
		{
			var result = new List<WorkingTime>();
			foreach (DateTimeInterval interval in GetWorkIntervals(date.Date))
				result.Add(new WorkingTime(interval.Start - date.Date, interval.End - date.Date));
			return result.ToArray();
		}

		/// <summary>True when the weekday has working times in the weekly pattern (days off aside).</summary>
		public bool IsWorkingDay(DayOfWeek day)
		{
			return GetWorkingTimes(day).Length > 0;
		}

		public bool IsWorkingDay(DateTime date)
		{
			return GetWorkIntervals(date.Date).Count > 0;
		}

		/// <summary>
		/// The working time between two points; negative when end lies before start.
		/// </summary>
		public TimeSpan WorkBetween(DateTime start, DateTime end)
		{
			if (end < start)
				return -WorkBetween(end, start);
			TimeSpan work = TimeSpan.Zero;
			DateTime day = start.Date;
			while (day <= end.Date)
			{
				// Whole weeks without days off count at once.
				if ((end.Date - day).TotalDays > 14 && day > start && !HasNonWorkingTime(day, day.AddDays(7)))
				{
					work += WeekWork();
					day = day.AddDays(7);
					continue;
				}
				foreach (DateTimeInterval interval in GetWorkIntervals(day))
				{
					DateTime s = interval.Start < start ? start : interval.Start;
					DateTime e = interval.End > end ? end : interval.End;
					if (e > s)
						work += e - s;
				}
				if (day >= DateTime.MaxValue.Date)
					break;
				day = day.AddDays(1);
			}
			return work;
		}

		/// <summary>
		/// The point reached when the given working time is worked from start on; a negative work
		/// counts backwards. A finished piece of work ends at the end of a working period, not at
		/// the start of the next one.
		/// </summary>
		public DateTime Add(DateTime start, TimeSpan work)
		{
			if (work < TimeSpan.Zero)
				return Subtract(start, -work);
			if (work == TimeSpan.Zero)
				return start;
			TimeSpan remaining = work;
			DateTime day = start.Date;
			for (int idle = 0; idle < MaxSearchDays; idle++)
			{
				List<DateTimeInterval> intervals = GetWorkIntervals(day);
				if (intervals.Count > 0)
					idle = 0;
				foreach (DateTimeInterval interval in intervals)
				{
					if (interval.End <= start)
						continue;
					DateTime from = interval.Start < start ? start : interval.Start;
					TimeSpan available = interval.End - from;
					if (remaining <= available)
						return from + remaining;
					remaining -= available;
				}
				day = day.AddDays(1);
			}
			throw new InvalidOperationException("The calendar has no working time.");
		}

		/// <summary>
		/// The point from which the given working time ends at end.
		/// </summary>
		public DateTime Subtract(DateTime end, TimeSpan work)
		{
			if (work < TimeSpan.Zero)
				return Add(end, -work);
			if (work == TimeSpan.Zero)
				return end;
			TimeSpan remaining = work;
			DateTime day = end.Date;
			for (int idle = 0; idle < MaxSearchDays; idle++)
			{
				List<DateTimeInterval> intervals = GetWorkIntervals(day);
				if (intervals.Count > 0)
					idle = 0;
				for (int k = intervals.Count - 1; k >= 0; k--)
				{
					DateTimeInterval interval = intervals[k];
					if (interval.Start >= end)
						continue;
					DateTime to = interval.End > end ? end : interval.End;
					TimeSpan available = to - interval.Start;
					if (remaining <= available)
						return to - remaining;
					remaining -= available;
				}
				day = day.AddDays(-1);
			}
			throw new InvalidOperationException("The calendar has no working time.");
		}

		/// <summary>
		/// The first working moment at or after the given time.
		/// </summary>
		public DateTime NextWorkingTime(DateTime time)
		{
			DateTime day = time.Date;
			for (int i = 0; i < MaxSearchDays; i++)
			{
				foreach (DateTimeInterval interval in GetWorkIntervals(day))
				{
					if (interval.End > time)
						return interval.Start > time ? interval.Start : time;
				}
				day = day.AddDays(1);
			}
			return time;
		}

		/// <summary>
		/// The last working moment at or before the given time, i.e. the end of the working period
		/// it lies in or that precedes it.
		/// </summary>
		public DateTime PreviousWorkingTime(DateTime time)
		{
			DateTime day = time.Date;
			for (int i = 0; i < MaxSearchDays; i++)
			{
				List<DateTimeInterval> intervals = GetWorkIntervals(day);
				for (int k = intervals.Count - 1; k >= 0; k--)
				{
					if (intervals[k].Start < time)
						return intervals[k].End < time ? intervals[k].End : time;
				}
				day = day.AddDays(-1);
			}
			return time;
		}

		/// <summary>
		/// The first non-working moment at or after the given time: the end of the working period
		/// the time lies in, or the time itself.
		/// </summary>
		public DateTime NextNonWorkingTime(DateTime time)
		{
			DateTime current = time;
			for (int i = 0; i < MaxSearchDays; i++)
			{
				bool moved = false;
				foreach (DateTimeInterval interval in GetWorkIntervals(current.Date))
				{
					if (interval.Start <= current && interval.End > current)
					{
						current = interval.End;
						moved = true;
					}
				}
				if (!moved)
					return current;
			}
			return current;
		}

		/// <summary>
		/// The last non-working moment at or before the given time: the start of the working period
		/// the time lies in, or the time itself.
		/// </summary>
		public DateTime PreviousNonWorkingTime(DateTime time)
		{
			DateTime current = time;
			for (int i = 0; i < MaxSearchDays; i++)
			{
				bool moved = false;
				List<DateTimeInterval> intervals = GetWorkIntervals(current.TimeOfDay == TimeSpan.Zero ? current.Date.AddDays(-1) : current.Date);
				for (int k = intervals.Count - 1; k >= 0; k--)
				{
					if (intervals[k].Start < current && intervals[k].End >= current)
					{
						current = intervals[k].Start;
						moved = true;
					}
				}
				if (!moved)
					return current;
			}
			return current;
		}

		/// <summary>
		/// The end of the last working period of the first working day at or after the date.
		/// </summary>
		public DateTime GetEndOfDay(DateTime date)
		{
			DateTime day = date.Date;
			for (int i = 0; i < 365; i++)
			{
				List<DateTimeInterval> intervals = GetWorkIntervals(day);
				if (intervals.Count > 0)
					return intervals[intervals.Count - 1].End;
				day = day.AddDays(1);
			}
			return date.Date;
		}

		protected void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// The working periods of a day as points in time, with non-working periods cut out.
		/// </summary>
		internal List<DateTimeInterval> GetWorkIntervals(DateTime day)
		{
			var result = new List<DateTimeInterval>();
			foreach (WorkingTime time in GetWorkingTimes(day.DayOfWeek))
			{
				if (day.Ticks + time.EndTime.Ticks > DateTime.MaxValue.Ticks)
					continue;
				result.Add(new DateTimeInterval(day + time.StartTime, day + time.EndTime));
			}
			for (WorkCalendar calendar = this; calendar != null; calendar = calendar._baseCalendar)
			{
				foreach (DateTimeInterval off in calendar._nonWorkingTimes)
				{
					if (off.End <= day || off.Start >= day.AddDays(1))
						continue;
					var cut = new List<DateTimeInterval>();
					foreach (DateTimeInterval interval in result)
					{
						if (!interval.Overlaps(off))
						{
							cut.Add(interval);
							continue;
						}
						if (interval.Start < off.Start)
							cut.Add(new DateTimeInterval(interval.Start, off.Start));
						if (interval.End > off.End)
							cut.Add(new DateTimeInterval(off.End, interval.End));
					}
					result = cut;
				}
			}
			return result;
		}

		private bool HasNonWorkingTime(DateTime from, DateTime to)
		{
			for (WorkCalendar calendar = this; calendar != null; calendar = calendar._baseCalendar)
			{
				foreach (DateTimeInterval off in calendar._nonWorkingTimes)
				{
					if (off.Start < to && off.End > from)
						return true;
				}
			}
			return false;
		}

		private TimeSpan WeekWork()
		{
			TimeSpan work = TimeSpan.Zero;
			for (int i = 0; i < 7; i++)
			{
				foreach (WorkingTime time in GetWorkingTimes((DayOfWeek)i))
					work += time.Duration;
			}
			return work;
		}
	}
}
