// Stands in for Aspose.Tasks (not available): the assignment of a resource to a task, with its
// work spread over the working days of the task.
using System;
using System.Collections.Generic;

namespace Aspose.Tasks {
	public class ResourceAssignment {
		public ResourceAssignment(Task task, Resource resource) {
			Task = task;
			Resource = resource;
			Units = 1;
			TimephasedData = new List<TimephasedData>();
		}

		public Task Task { get; set; }

		public Resource Resource { get; set; }

		public int Uid { get; set; }

		public int Id { get; set; }

		public DateTime Start { get; set; }

		public DateTime Finish { get; set; }

		public DateTime Stop { get; set; }

		public DateTime Resume { get; set; }

		public DateTime ActualStart { get; set; }

		public DateTime ActualFinish { get; set; }

		public double Units { get; set; }

		public TimeSpan Work { get; set; }

		public TimeSpan RegularWork { get; set; }

		public TimeSpan ActualWork { get; set; }

		public TimeSpan RemainingWork { get; set; }

		public int PercentWorkComplete { get; set; }

		public List<TimephasedData> TimephasedData { get; private set; }

		/// <summary>
		/// Spreads the work of the task over its working days: one entry a day holding the working
		/// time of that day between the task's start and finish, times Units. The calendar given,
		/// else the task's, else the project's "Standard" one tells the working times; without any
		/// the whole span is one entry.
		/// </summary>
		public void TimephasedDataFromTaskDuration(Calendar calendar) {
			TimephasedData.Clear();
			if (Task == null || Task.Finish <= Task.Start) return;

			if (calendar == null) calendar = Task.Calendar;
			if (calendar == null && Task.Project != null) calendar = Task.Project.GetCalendarByName("Standard");

			if (calendar == null) {
				TimephasedData.Add(new TimephasedData(Task.Start, Task.Finish, TimeSpan.FromTicks((long)((Task.Finish - Task.Start).Ticks * Units))));
				return;
			}

			for (DateTime day = Task.Start.Date; day <= Task.Finish; day = day.AddDays(1)) {
				DateTime first = DateTime.MaxValue, last = DateTime.MinValue;
				long ticks = 0;
				foreach (WorkingTime time in calendar.GetWorkingTimes(day)) {
					DateTime from = time.FromTime < Task.Start ? Task.Start : time.FromTime;
					DateTime to = time.ToTime > Task.Finish ? Task.Finish : time.ToTime;
					if (to <= from) continue;
					ticks += (to - from).Ticks;
					if (from < first) first = from;
					if (to > last) last = to;
				}
				if (ticks > 0) {
					TimephasedData.Add(new TimephasedData(first, last, TimeSpan.FromTicks((long)(ticks * Units))));
				}
			}
		}
	}

	/// <summary>The work of an assignment in one period (MSPDI TimephasedData, remaining work by day).</summary>
	public class TimephasedData {
		public TimephasedData(DateTime start, DateTime finish, TimeSpan value) {
			Start = start;
			Finish = finish;
			Value = value;
		}

		public DateTime Start { get; set; }

		public DateTime Finish { get; set; }

		public TimeSpan Value { get; set; }
	}
}
