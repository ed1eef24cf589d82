// Stands in for the maker's framework PrineNex.Common (not available): a start/end pair.
using System;

namespace PrineNex.Common.Gantt
{
	/// <summary>
	/// An interval between two points in time; Duration is the elapsed time between them.
	/// </summary>
	[Serializable]
	public struct DateTimeInterval
	{
		private readonly DateTime _start;
		private readonly DateTime _end;

		public DateTimeInterval(DateTime start, DateTime end)
		{
			_start = start;
			_end = end;
		}

		public DateTime Start
		{
			get { return _start; }
		}

		public DateTime End
		{
			get { return _end; }
		}

		public TimeSpan Duration
		{
			get { return _end - _start; }
		}

		public bool Overlaps(DateTimeInterval other)
		{
			return _start < other._end && other._start < _end;
		}

		public override string ToString()
		{
			return _start.ToString("g") + " - " + _end.ToString("g");
		}
	}
}
