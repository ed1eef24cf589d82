// Stands in for the maker's framework PrineNex.Common (not available): the default layout and the
// column formats a business object declares for its grids. Only the grids (not here) would read
// them, so the calls keep nothing.
using System;
using System.Drawing;

namespace PrineNex.Common.Windows.Controls.Grid
{
	/// <summary>
	/// Default columns (with widths), sort directions and hidden columns of a grid.
	/// </summary>
	public class IQDataGridViewDefaultLayout
	{
		public void AddDefaultColumn(string propertyName)
		{
		}

		public void AddDefaultColumn(string propertyName, int width)
		{
		}

		public void AddDefaultDirection(string propertyName)
		{
		}

		public void AddDefaultDirection(string propertyName, DirectionTypes direction)
		{
		}

		public void AddIgnoreColumn(string propertyName)
		{
		}
	}

	/// <summary>
	/// How the columns of a grid are shown and edited: formats, editors, editable columns,
	/// conditional formats, image columns and category columns.
	/// </summary>
	public class IQDataGridViewFormat
	{
		public void AddColumnFormat(string propertyName, ColumnFormats format)
		{
		}

		public void AddEditorColumn(string propertyName, EditorTypes editor)
		{
		}

		public void AddEditableColumn(string propertyName)
		{
		}

		/// <summary>
		/// Shows rows whose column equals the value in the given font style and colour; the
		/// condition is the grid's comparison (equality when none is given).
		/// </summary>
		public void AddFormatCondition(string propertyName, object value, FontStyle fontStyle, Color foreColor)
		{
		}

		public void AddFormatCondition(string propertyName, object value, FontStyle fontStyle, Color foreColor, Enum condition)
		{
		}

		public void AddTextImageColumn(string propertyName, string imagePropertyName)
		{
		}

		public void AddTextImageColumn(string propertyName, string imagePropertyName, ImageAlignment alignment)
		{
		}

		public void SetCategoryColumn(string propertyName, string separator)
		{
		}
	}

	/// <summary>
	/// Column formats of a card view.
	/// </summary>
	public class IQCardGridViewFormat
	{
		public void AddColumnFormat(string propertyName, ColumnFormats format)
		{
		}
	}
}
