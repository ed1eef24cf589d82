// Stands in for the maker's framework PrineNex.Common (not available): the default columns of the
// Gantt chart's grid. Only the chart (not here) would read them, so the calls keep nothing.
using System.Drawing;
using PrineNex.Common.Windows.Controls.Grid;

namespace PrineNex.Common.Windows.Controls.Gantt
{
	/// <summary>
	/// Default, editable, formatted and aligned columns of the Gantt chart's grid.
	/// </summary>
	public class IQGanttChartViewDefaultLayout : IQDataGridViewDefaultLayout
	{
		public void AddEditableColumn(string propertyName)
		{
		}

		public void AddFormatColumn(string propertyName, string format)
		{
		}

		public void AddAlignmentColumn(string propertyName, StringAlignment alignment)
		{
		}
	}
}
