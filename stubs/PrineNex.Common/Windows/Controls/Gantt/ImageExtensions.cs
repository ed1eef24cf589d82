// Stands in for the maker's framework PrineNex.Common (not available): tooltip and hover image the
// chart shows for an image cell. Only the chart (not here) would read them, so the calls keep
// nothing.
using System.Drawing;

namespace PrineNex.Common.Windows.Controls.Gantt
{
	public static class ImageExtensions
	{
		public static void SetToolTip(this Image image, string toolTip)
		{
		}

		public static void SetHoverImage(this Image image, Image hoverImage)
		{
		}
	}
}
