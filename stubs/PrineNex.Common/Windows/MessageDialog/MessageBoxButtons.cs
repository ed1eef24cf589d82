// Stands in for the maker's framework PrineNex.Common (not available): the buttons of the
// framework's message dialog (the dialog itself is not rebuilt).
namespace PrineNex.Common.Windows.MessageDialog
{
	public enum MessageBoxButtons
	{
		OK,
		OKCancel,
		YesNo,
		YesNoCancel,
		RetryCancel,
		AbortRetryIgnore,
	}
}
