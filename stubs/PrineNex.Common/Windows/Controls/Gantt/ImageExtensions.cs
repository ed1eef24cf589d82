// Stands in for the maker's framework PrineNex.Common (not available): tooltip and hover image the
// chart shows for an image cell.
using System.Drawing;
using System.Runtime.CompilerServices;

namespace PrineNex.Common.Windows.Controls.Gantt
{
	public static class ImageExtensions
	{
		private class ImageInfo
		{
			public string ToolTip;
			public Image HoverImage;
		}

		private static readonly ConditionalWeakTable<Image, ImageInfo> Infos = new ConditionalWeakTable<Image, ImageInfo>();

		public static void SetToolTip(this Image image, string toolTip)
		{
			Infos.GetOrCreateValue(image).ToolTip = toolTip;
		}

		public static void SetHoverImage(this Image image, Image hoverImage)
		{
			Infos.GetOrCreateValue(image).HoverImage = hoverImage;
		}
	}
}
