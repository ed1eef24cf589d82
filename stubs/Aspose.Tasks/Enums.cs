// Stands in for Aspose.Tasks (not available): the enumerations. Where MS Project XML stores a
// number, the member has that number.
namespace Aspose.Tasks {
	/// <summary>Duration and lag formats (MSPDI DurationFormat / LagFormat codes).</summary>
	public enum TimeUnitType {
		Minute = 3,
		ElapsedMinute = 4,
		Hour = 5,
		ElapsedHour = 6,
		Day = 7,
		ElapsedDay = 8,
		Week = 9,
		ElapsedWeek = 10,
		Month = 11,
		ElapsedMonth = 12,
		Percent = 19,
		ElapsedPercent = 20,
		Null = 21
	}

	public enum TaskType {
		FixedUnits = 0,
		FixedDuration = 1,
		FixedWork = 2
	}

	public enum ResourceType {
		Material = 0,
		Work = 1,
		Cost = 2
	}

	public enum RateFormatType {
		Minute = 1,
		Hour = 2,
		Day = 3,
		Week = 4,
		Month = 5,
		Year = 7
	}

	public enum TaskLinkType {
		FinishToFinish = 0,
		FinishToStart = 1,
		StartToFinish = 2,
		StartToStart = 3
	}

	public enum ConstraintType {
		AsSoonAsPossible = 0,
		AsLateAsPossible = 1,
		MustStartOn = 2,
		MustFinishOn = 3,
		StartNoEarlierThan = 4,
		StartNoLaterThan = 5,
		FinishNoEarlierThan = 6,
		FinishNoLaterThan = 7
	}

	public enum DayType {
		Exception = 0,
		Sunday = 1,
		Monday = 2,
		Tuesday = 3,
		Wednesday = 4,
		Thursday = 5,
		Friday = 6,
		Saturday = 7
	}

	/// <summary>Formats ProjectWriter can be asked for; only XML (MSPDI) is written here.</summary>
	public enum TasksDataFormat {
		XML,
		MPX
	}
}
