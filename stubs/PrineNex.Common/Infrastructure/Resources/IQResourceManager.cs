// Stands in for the maker's framework PrineNex.Common (not available): the application's texts and images in the user's language.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace PrineNex.Common.Resources
{
    /// <summary>
    /// Texts come from the string tables embedded in this assembly (Resources/Strings.{en,de}.txt,
    /// one "KEY=text" a line); the table of <see cref="CurrentCulture"/>'s language is read first,
    /// the English one second. Images are blank placeholders.
    /// </summary>
    public class IQResourceManager
    {
        public enum Languages
        {
            English = 0,
            German = 1
        }

        private const string TableResourceName = "PrineNex.Common.Resources.Strings.{0}.txt";
        private const string FallbackLanguage = "en";
        private const int ImageSize = 16;

        private static readonly Dictionary<string, Dictionary<string, string>> Tables = new Dictionary<string, Dictionary<string, string>>();
        private static readonly IQResourceManager StringManager = new IQResourceManager();
        private static readonly IQResourceManager ImageManager = new IQResourceManager();
        private static CultureInfo _currentCulture;

        private readonly Dictionary<string, Image> _images = new Dictionary<string, Image>();

        public static IQResourceManager StringResources
        {
            get { return StringManager; }
        }

        public static IQResourceManager ImagesResources
        {
            get { return ImageManager; }
        }

        /// <summary>
        /// The user's language; the thread's UI culture unless set.
        /// </summary>
        public static CultureInfo CurrentCulture
        {
            get { return _currentCulture ?? Thread.CurrentThread.CurrentUICulture; }
            set { _currentCulture = value; }
        }

        public static string CurrencySymbol
        {
            get { return SpecificCulture.NumberFormat.CurrencySymbol; }
        }

        public static int DecimalDigits
        {
            get { return SpecificCulture.NumberFormat.CurrencyDecimalDigits; }
        }

        /// <summary>
        /// Folder for the application's working resource files (created when missing).
        /// </summary>
        public string ResourceDirectory
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (string.IsNullOrEmpty(folder))
                    folder = Path.GetTempPath();
                folder = Path.Combine(folder, "PrineNex", "Resources");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public string GetString(string key)
        {
            return GetString(key, CurrentCulture);
        }

        /// <summary>
        /// The text of the key in the culture's language, else in English; null for an unknown key.
        /// </summary>
        public string GetString(string key, CultureInfo culture)
        {
            if (key == null)
                return null;

            string text;
            if (GetTable((culture ?? CurrentCulture).TwoLetterISOLanguageName).TryGetValue(key, out text))
                return text;
            if (GetTable(FallbackLanguage).TryGetValue(key, out text))
                return text;
            return null;
        }

        public bool Contains(string key)
        {
            return GetString(key) != null;
        }

        /// <summary>
        /// The image of the key: a blank 16x16 placeholder, the same instance for the same key.
        /// </summary>
        public Image GetImage(string key)
        {
            if (key == null)
                return null;

            lock (_images)
            {
                Image image;
                if (!_images.TryGetValue(key, out image))
                {
                    image = new Bitmap(ImageSize, ImageSize);
                    _images[key] = image;
                }
                return image;
            }
        }

        /// <summary>
        /// The image of the key, scaled to the screen's text scaling (96 dpi = 100 %).
        /// </summary>
        public Image GetScaledImage(string key)
        {
            Image image = GetImage(key);
            if (image == null)
                return null;

            float scale = 1f;
            try
            {
                using (var screen = Graphics.FromHwnd(IntPtr.Zero))
                {
                    scale = screen.DpiX / 96f;
                }
            }
            catch (Exception)
            {
                // No screen (service, headless): 100 %.
            }

            int size = Math.Max(1, (int)Math.Round(ImageSize * scale));
            return size == image.Width ? new Bitmap(image) : new Bitmap(image, new Size(size, size));
        }

        private static CultureInfo SpecificCulture
        {
            get
            {
                CultureInfo culture = CurrentCulture;
                if (!culture.IsNeutralCulture)
                    return culture;
                try
                {
                    return CultureInfo.CreateSpecificCulture(culture.Name);
                }
                catch (ArgumentException)
                {
                    return CultureInfo.InvariantCulture;
                }
            }
        }

        private static Dictionary<string, string> GetTable(string language)
        {
            lock (Tables)
            {
                Dictionary<string, string> table;
                if (!Tables.TryGetValue(language, out table))
                {
                    table = LoadTable(language);
                    Tables[language] = table;
                }
                return table;
            }
        }

        private static Dictionary<string, string> LoadTable(string language)
        {
            var table = new Dictionary<string, string>(StringComparer.Ordinal);
            using (Stream stream = typeof(IQResourceManager).Assembly.GetManifestResourceStream(string.Format(TableResourceName, language)))
            {
                if (stream == null)
                    return table;

                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Length == 0 || line[0] == '#')
                            continue;
                        int separator = line.IndexOf('=');
                        if (separator <= 0)
                            continue;
                        table[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", "\n");
                    }
                }
            }
            return table;
        }
    }
}
