// Stands in for the maker's framework PrineNex.Common (not available): the colour gallery the
// controls offer (bars, clusters, categories).
using System;
using System.Drawing;

namespace PrineNex.Common.Windows.Controls.Utils
{
	public static class GalleryUtils
	{
		/// <summary>The theme colours of the gallery.</summary>
		public static readonly Color[] ThemeColors =
		{
			Color.FromArgb(68, 114, 196),
			Color.FromArgb(237, 125, 49),
			Color.FromArgb(165, 165, 165),
			Color.FromArgb(255, 192, 0),
			Color.FromArgb(91, 155, 213),
			Color.FromArgb(112, 173, 71),
			Color.FromArgb(38, 68, 120),
			Color.FromArgb(158, 72, 14),
			Color.FromArgb(99, 99, 99),
			Color.FromArgb(153, 115, 0),
			Color.FromArgb(37, 94, 145),
			Color.FromArgb(67, 104, 43)
		};

		private static readonly Random Random = new Random();

		/// <summary>One of the theme colours, picked at random.</summary>
		public static Color GetRandomThemeColor()
		{
			lock (Random)
			{
				return ThemeColors[Random.Next(ThemeColors.Length)];
			}
		}
	}
}
