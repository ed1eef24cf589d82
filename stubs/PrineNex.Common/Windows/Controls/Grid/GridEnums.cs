// Stands in for the maker's framework PrineNex.Common (not available): the enums business objects
// use to describe their grid columns.
namespace PrineNex.Common.Windows.Controls.Grid
{
	/// <summary>Display format of a grid column.</summary>
	public enum ColumnFormats
	{
		None,
		Amount,
		Currency,
		Date,
		DateTime,
		DateTimeFull,
		DateTimeLocal,
		DateTimeShort,
		Effort,
		FileSize,
		FixedPointTwo,
		LocaleDate,
		Percent,
		ShortDate,
		ShortDateTime,
		ShortTime,
		Size,
		Time,
		WorkingTime,
	}

	/// <summary>Default sort or text direction of a grid column.</summary>
	public enum DirectionTypes
	{
		Original,
		Ascending,
		Reverse,
		Left,
		Vertical,
	}

	/// <summary>In-place editor of a grid column.</summary>
	public enum EditorTypes
	{
		None,
		CheckBox,
		CheckEditor,
		CheckedEdit,
		DocumentButtonField,
		RepositoryItemCheckEdit,
	}

	/// <summary>Side an image is shown on next to a column's text.</summary>
	public enum ImageAlignment
	{
		Left,
		Right,
	}
}
