// Stands in for Aspose.Tasks (not available): calendars with week days, working times and
// exceptions, as MS Project XML stores them.
using System;
using System.Collections.Generic;

namespace Aspose.Tasks {
	public class Calendar {
		public Calendar() {
			Days = new List<WeekDay>();
			Exceptions = new List<CalendarException>();
		}

		public Calendar(string name) : this() {
			Name = name;
		}

		/// <summary>0 until the project gives the calendar a uid (CalcCalendarUids).</summary>
		public int Uid { get; set; }

		public string Name { get; set; }

		/// <summary>The calendar this one is derived from; days it doesn't define come from there.</summary>
		public Calendar BaseCalendar { get; set; }

		public bool IsBaseCalendar {
			get { return BaseCalendar == null; }
		}

		public List<WeekDay> Days { get; private set; }

		public List<CalendarException> Exceptions { get; private set; }

		/// <summary>
		/// The working times on the given date: an exception covering the date wins, then the week
		/// day of this calendar, then the base calendar. The times carry the given date; a time that
		/// ends at or before its start ends on the next day.
		/// </summary>
		public List<WorkingTime> GetWorkingTimes(DateTime date) {
			foreach (CalendarException exception in Exceptions) {
				if (exception.FromDate.Date <= date.Date && date.Date <= exception.ToDate.Date) {
					return exception.DayWorking ? OnDate(exception.WorkingTimes, date) : new List<WorkingTime>();
				}
			}

			DayType dayType = (DayType)((int)date.DayOfWeek + 1);
			foreach (WeekDay day in Days) {
				if (day.DayType == dayType) {
					return day.DayWorking ? OnDate(day.WorkingTimes, date) : new List<WorkingTime>();
				}
			}

			if (BaseCalendar != null && BaseCalendar != this) {
				return BaseCalendar.GetWorkingTimes(date);
			}
			return new List<WorkingTime>();
		}

		private static List<WorkingTime> OnDate(List<WorkingTime> times, DateTime date) {
			var list = new List<WorkingTime>();
			foreach (WorkingTime time in times) {
				var wt = new WorkingTime();
				wt.FromTime = date.Date + time.FromTime.TimeOfDay;
				wt.ToTime = date.Date + time.ToTime.TimeOfDay;
				if (wt.ToTime <= wt.FromTime) {
					wt.ToTime = wt.ToTime.AddDays(1);
				}
				list.Add(wt);
			}
			return list;
		}

		public override string ToString() {
			return Name;
		}
	}

	public class WeekDay {
		public WeekDay() {
			WorkingTimes = new List<WorkingTime>();
		}

		public WeekDay(DayType dayType) : this() {
			DayType = dayType;
		}

		public DayType DayType { get; set; }

		public bool DayWorking { get; set; }

		public List<WorkingTime> WorkingTimes { get; private set; }
	}

	/// <summary>A working period of a day; only the time of day is stored in the file.</summary>
	public class WorkingTime {
		public DateTime FromTime { get; set; }

		public DateTime ToTime { get; set; }
	}

	public class CalendarException {
		public CalendarException() {
			WorkingTimes = new List<WorkingTime>();
		}

		public string Name { get; set; }

		public bool EnteredByOccurrences { get; set; }

		public DateTime FromDate { get; set; }

		public DateTime ToDate { get; set; }

		public bool DayWorking { get; set; }

		public List<WorkingTime> WorkingTimes { get; private set; }
	}
}
