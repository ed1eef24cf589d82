// Stands in for the maker's framework PrineNex.Common (not available): the default layout and the
// column formats a business object declares for its grids; the grids are not rebuilt.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PrineNex.Common.Windows.Controls.Grid
{
	/// <summary>
	/// Default columns (with widths), sort directions and hidden columns of a grid.
	/// </summary>
	public class IQDataGridViewDefaultLayout
	{
		private readonly Dictionary<string, int> _defaultColumns = new Dictionary<string, int>();
		private readonly Dictionary<string, DirectionTypes> _defaultDirections = new Dictionary<string, DirectionTypes>();
		private readonly HashSet<string> _ignoreColumns = new HashSet<string>();

		/// <summary>Width of a default column whose width the grid chooses itself.</summary>
		public const int AutoWidth = 0;

		public void AddDefaultColumn(string propertyName)
		{
			AddDefaultColumn(propertyName, AutoWidth);
		}

		public void AddDefaultColumn(string propertyName, int width)
		{
			_defaultColumns[propertyName] = width;
		}

		public void AddDefaultDirection(string propertyName)
		{
			AddDefaultDirection(propertyName, DirectionTypes.Ascending);
		}

		public void AddDefaultDirection(string propertyName, DirectionTypes direction)
		{
			_defaultDirections[propertyName] = direction;
		}

		public void AddIgnoreColumn(string propertyName)
		{
			_ignoreColumns.Add(propertyName);
		}
	}

	/// <summary>
	/// How the columns of a grid are shown and edited: formats, editors, editable columns,
	/// conditional formats, image columns and category columns.
	/// </summary>
	public class IQDataGridViewFormat
	{
		private readonly Dictionary<string, ColumnFormats> _columnFormats = new Dictionary<string, ColumnFormats>();
		private readonly Dictionary<string, EditorTypes> _editorColumns = new Dictionary<string, EditorTypes>();
		private readonly HashSet<string> _editableColumns = new HashSet<string>();
		private readonly List<FormatCondition> _formatConditions = new List<FormatCondition>();
		private readonly Dictionary<string, KeyValuePair<string, ImageAlignment>> _textImageColumns = new Dictionary<string, KeyValuePair<string, ImageAlignment>>();
		private readonly Dictionary<string, string> _categoryColumns = new Dictionary<string, string>();

		public void AddColumnFormat(string propertyName, ColumnFormats format)
		{
			_columnFormats[propertyName] = format;
		}

		public void AddEditorColumn(string propertyName, EditorTypes editor)
		{
			_editorColumns[propertyName] = editor;
		}

		public void AddEditableColumn(string propertyName)
		{
			_editableColumns.Add(propertyName);
		}

		/// <summary>
		/// Shows rows whose column equals the value in the given font style and colour; the
		/// condition is the grid's comparison (equality when none is given).
		/// </summary>
		public void AddFormatCondition(string propertyName, object value, FontStyle fontStyle, Color foreColor)
		{
			_formatConditions.Add(new FormatCondition(propertyName, value, fontStyle, foreColor, null));
		}

		public void AddFormatCondition(string propertyName, object value, FontStyle fontStyle, Color foreColor, Enum condition)
		{
			_formatConditions.Add(new FormatCondition(propertyName, value, fontStyle, foreColor, condition));
		}

		public void AddTextImageColumn(string propertyName, string imagePropertyName)
		{
			AddTextImageColumn(propertyName, imagePropertyName, ImageAlignment.Left);
		}

		public void AddTextImageColumn(string propertyName, string imagePropertyName, ImageAlignment alignment)
		{
			_textImageColumns[propertyName] = new KeyValuePair<string, ImageAlignment>(imagePropertyName, alignment);
		}

		public void SetCategoryColumn(string propertyName, string separator)
		{
			_categoryColumns[propertyName] = separator;
		}
	}

	/// <summary>A conditional format of a grid column.</summary>
	public class FormatCondition
	{
		public FormatCondition(string propertyName, object value, FontStyle fontStyle, Color foreColor, Enum condition)
		{
			PropertyName = propertyName;
			Value = value;
			FontStyle = fontStyle;
			ForeColor = foreColor;
			Condition = condition;
		}

		public string PropertyName { get; private set; }
		public object Value { get; private set; }
		public FontStyle FontStyle { get; private set; }
		public Color ForeColor { get; private set; }
		/// <summary>The comparison; null means equality.</summary>
		public Enum Condition { get; private set; }
	}

	/// <summary>
	/// Column formats of a card view.
	/// </summary>
	public class IQCardGridViewFormat
	{
		private readonly Dictionary<string, ColumnFormats> _columnFormats = new Dictionary<string, ColumnFormats>();

		public void AddColumnFormat(string propertyName, ColumnFormats format)
		{
			_columnFormats[propertyName] = format;
		}
	}
}
