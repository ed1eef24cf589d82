// Stands in for the maker's framework PrineNex.Common (not available): the default columns of the
// Gantt chart's grid.
using System.Collections.Generic;
using System.Drawing;
using PrineNex.Common.Windows.Controls.Grid;

namespace PrineNex.Common.Windows.Controls.Gantt
{
	/// <summary>
	/// Default, editable, formatted and aligned columns of the Gantt chart's grid.
	/// </summary>
	public class IQGanttChartViewDefaultLayout : IQDataGridViewDefaultLayout
	{
		private readonly HashSet<string> _editableColumns = new HashSet<string>();
		private readonly Dictionary<string, string> _formatColumns = new Dictionary<string, string>();
		private readonly Dictionary<string, StringAlignment> _alignmentColumns = new Dictionary<string, StringAlignment>();

		public void AddEditableColumn(string propertyName)
		{
			_editableColumns.Add(propertyName);
		}

		public void AddFormatColumn(string propertyName, string format)
		{
			_formatColumns[propertyName] = format;
		}

		public void AddAlignmentColumn(string propertyName, StringAlignment alignment)
		{
			_alignmentColumns[propertyName] = alignment;
		}
	}
}
