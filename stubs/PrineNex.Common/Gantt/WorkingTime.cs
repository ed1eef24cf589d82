// Stands in for the maker's framework PrineNex.Common (not available): one working period of a day.
using System;

namespace PrineNex.Common.Gantt
{
	/// <summary>
	/// A working period within a day, e.g. 08:00-12:00. An end of 24:00 is one day.
	/// </summary>
	[Serializable]
	public class WorkingTime
	{
		private readonly TimeSpan _startTime;
		private readonly TimeSpan _endTime;

		public WorkingTime(TimeSpan startTime, TimeSpan endTime)
		{
			if (startTime < TimeSpan.Zero || endTime > TimeSpan.FromDays(1) || endTime <= startTime)
				throw new ArgumentException("A working time must lie within one day and end after it starts.");
			_startTime = startTime;
			_endTime = endTime;
		}

		public TimeSpan StartTime
		{
			get { return _startTime; }
		}

		public TimeSpan EndTime
		{
			get { return _endTime; }
		}

		public TimeSpan Duration
		{
			get { return _endTime - _startTime; }
		}
	}
}
