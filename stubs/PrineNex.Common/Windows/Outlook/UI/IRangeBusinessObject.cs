// Stands in for the maker's framework PrineNex.Common (not available): the date range an object
// offers to the Outlook host's range pickers.
using System;

namespace PrineNex.Common.Windows.Outlook.UI
{
	public interface IRangeBusinessObject
	{
		DateTime ProjectPlannedStartDate { get; }
		DateTime ProjectPlannedEndDate { get; }
		DateTime PlanningStartDate { get; }
		DateTime PlanningEndDate { get; }
	}
}
