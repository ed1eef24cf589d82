/*
 * Progress bar that draws its own fill in BarColor, inset two pixels from the edges, over the
 * themed bar background.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GarraTo.Setup.Client.BootstrapperExtension.UI
{
	class CustomProgressBar : ProgressBar
	{
		public Color BarColor { get; set; }

		public CustomProgressBar()
		{
			// Without UserPaint the native control draws itself and OnPaint is not used for the
			// bar.
			this.SetStyle(ControlStyles.UserPaint, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				if (ProgressBarRenderer.IsSupported)
				{
					ProgressBarRenderer.DrawHorizontalBar(e.Graphics, e.ClipRectangle);
				}

				Rectangle rect = e.ClipRectangle;
				// With a 200-pixel clip, Value 50 and Maximum 100, the width is 200 * 0.5 - 4 =
				// 96.
				rect.Width = (int)(rect.Width * ((double)Value / (double)Maximum)) - 4;
				rect.Height = rect.Height - 4;

				e.Graphics.FillRectangle(new System.Drawing.SolidBrush(BarColor), 2, 2, rect.Width, rect.Height);
			}
			catch
			{
				// Any drawing error falls back to the base painting.
				base.OnPaint(e);
			}
		}
	}
}
