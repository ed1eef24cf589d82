// Stands in for the maker's framework PrineNex.Common (not available): the contracts between the
// product's scheduling classes and the Gantt chart control, which is not rebuilt.
using System;
using System.Collections;
using System.Drawing;
using PrineNex.Common.Gantt.Data;

namespace PrineNex.Common.Windows.Controls.Gantt
{
	/// <summary>A model the Gantt chart shows.</summary>
	public interface IIQGanttModel
	{
		/// <summary>True while rows are being sorted; changes then are not user edits.</summary>
		bool IsSorting { get; }
		void BeginScheduleSession();
		void EndScheduleSession();
	}

	/// <summary>An activity row of the Gantt chart.</summary>
	public interface IGanttActivity : IActivity
	{
		bool IsReservation { get; }
		bool IsPublication { get; }
	}

	/// <summary>A resource row of the resource chart.</summary>
	public interface IIQResource
	{
		bool HasChildren { get; }
		Image NodeImage { get; }
	}

	/// <summary>An activity of the scheduler view, identified by its planning.</summary>
	public interface IIQSchedulerActivity
	{
		Guid PlanningId { get; }
		Guid? ParentPlanningId { get; }
		int PositionNumber { get; set; }
		/// <summary>Expanded and selected states saved per pane.</summary>
		IList CustomExpands { get; }
	}

	/// <summary>Names the chart's delegate for row notifications.</summary>
	public static class GanttChart
	{
		public delegate void PropertyValueChangedEventHandler(object sender, EventArgs e);
	}
}
