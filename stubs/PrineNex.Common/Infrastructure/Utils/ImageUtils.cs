// Stands in for the maker's framework PrineNex.Common (not available): resizing, merging and text images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;

namespace PrineNex.Common.Utils
{
    public static class ImageUtils
    {
        /// <summary>
        /// A new bitmap of the size; with keepAspectRatio the image is scaled to fit and centred on
        /// a transparent background. Null for null.
        /// </summary>
        public static Image ResizeImage(this Image image, Size size, bool keepAspectRatio)
        {
            if (image == null)
                return null;

            int width = Math.Max(1, size.Width);
            int height = Math.Max(1, size.Height);
            var target = new Rectangle(0, 0, width, height);

            if (keepAspectRatio && image.Width > 0 && image.Height > 0)
            {
                double scale = Math.Min((double)width / image.Width, (double)height / image.Height);
                int scaledWidth = Math.Max(1, (int)Math.Round(image.Width * scale));
                int scaledHeight = Math.Max(1, (int)Math.Round(image.Height * scale));
                target = new Rectangle((width - scaledWidth) / 2, (height - scaledHeight) / 2, scaledWidth, scaledHeight);
            }

            var bitmap = new Bitmap(width, height);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.Transparent);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.DrawImage(image, target);
            }
            return bitmap;
        }

        /// <summary>
        /// The images side by side, left to right, in one bitmap as high as the highest; nulls
        /// are skipped. Null when there is no image.
        /// </summary>
        public static Image MergeImages(IEnumerable<Image> images)
        {
            var list = images == null ? new List<Image>() : images.Where(i => i != null).ToList();
            if (list.Count == 0)
                return null;

            var bitmap = new Bitmap(list.Sum(i => i.Width), list.Max(i => i.Height));
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.Transparent);
                int x = 0;
                foreach (var image in list)
                {
                    graphics.DrawImage(image, new Rectangle(x, 0, image.Width, image.Height));
                    x += image.Width;
                }
            }
            return bitmap;
        }

        /// <summary>
        /// A picture of the text's initials (up to two, from its first words) on a colour chosen
        /// from the text, e.g. "Sample Project" gives "SP".
        /// </summary>
        public static Image GetImageFromString(string text, int width, int height)
        {
            text = text ?? string.Empty;
            string initials = new string(text.Split(new[] { ' ', '-', '_', '.' }, StringSplitOptions.RemoveEmptyEntries)
                .Take(2).Select(w => char.ToUpperInvariant(w[0])).ToArray());

            int hash = 0;
            foreach (char c in text)
            {
                hash = unchecked(hash * 31 + c);
            }
            Color background = Color.FromArgb(255, 64 + (hash & 0x7F), 64 + ((hash >> 7) & 0x7F), 64 + ((hash >> 14) & 0x7F));

            var bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(background);
                if (initials.Length > 0)
                {
                    graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                    using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(1f, bitmap.Height * 0.4f), FontStyle.Bold, GraphicsUnit.Pixel))
                    using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    {
                        graphics.DrawString(initials, font, Brushes.White, new RectangleF(0, 0, bitmap.Width, bitmap.Height), format);
                    }
                }
            }
            return bitmap;
        }
    }
}
