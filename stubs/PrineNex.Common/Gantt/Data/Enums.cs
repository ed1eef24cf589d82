// Stands in for the maker's framework PrineNex.Common (not available): the enums of the
// scheduling model.
namespace PrineNex.Common.Gantt.Data
{
	/// <summary>
	/// How an activity's dates are bound. The numbers are stored in the database (Planning
	/// ConstraintType); short and long names of one constraint are the same value.
	/// </summary>
	public enum ActivityConstraintType
	{
		AsSoonAsPossible = 0,
		ASAP = AsSoonAsPossible,
		None = AsSoonAsPossible,
		AsLateAsPossible = 1,
		ALAP = AsLateAsPossible,
		StartOn = 2,
		MustStartOn = StartOn,
		MSO = StartOn,
		FixedDate = StartOn,
		FinishOn = 3,
		MustFinishOn = FinishOn,
		MFO = FinishOn,
		StartNoEarlierThan = 4,
		SNET = StartNoEarlierThan,
		StartNoLaterThan = 5,
		SNLT = StartNoLaterThan,
		FinishNoEarlierThan = 6,
		FNET = FinishNoEarlierThan,
		FinishNoLaterThan = 7,
		FNLT = FinishNoLaterThan,
		EndNoLaterThan = FinishNoLaterThan,
	}

	/// <summary>
	/// Type of a dependency between two activities; stored as PlanningConstraintRelation
	/// DependencyType. StartToEnd schedules as StartToFinish; it has its own number so that each
	/// value keeps one name (resource keys are built from the name).
	/// </summary>
	public enum ConstraintType
	{
		FinishToStart = 0,
		StartToStart = 1,
		FinishToFinish = 2,
		StartToFinish = 3,
		StartToEnd = 4,
	}

	/// <summary>
	/// Unit a dependency lag was entered in. The lag itself is always kept in tenths of a minute of
	/// working time; the elapsed formats count calendar time instead.
	/// </summary>
	public enum LagFormat
	{
		Minutes = 0,
		Hours = 1,
		Days = 2,
		Weeks = 3,
		ElapsedMinutes = 4,
		ElapsedHours = 5,
		ElapsedDays = 6,
		ElapsedWeeks = 7,
	}

	/// <summary>
	/// Kind of change an ActivitiesChangeEventArgs describes.
	/// </summary>
	public enum ActivitiesAction
	{
		Set,
		Add,
		Remove,
	}
}
