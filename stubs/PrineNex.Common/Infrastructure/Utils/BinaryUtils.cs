// Stands in for the maker's framework PrineNex.Common (not available): serialization, compression, images as bytes, embedded resources.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace PrineNex.Common.Utils
{
    public static class BinaryUtils
    {
        #region serialization

        /// <summary>
        /// BinaryFormatter bytes of the object; null for null.
        /// </summary>
        public static byte[] SerializeObject(object value)
        {
            return SerializeObject(value, Serializer.Binary);
        }

        public static byte[] SerializeObject(this object value, Serializer serializer)
        {
            if (value == null)
                return null;

            using (var stream = new MemoryStream())
            {
                CreateFormatter(serializer).Serialize(stream, value);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reverses <see cref="SerializeObject(object)"/>; null or empty bytes give null.
        /// </summary>
        public static object DeserializeObject(byte[] data)
        {
            return DeserializeObject(data, Serializer.Binary);
        }

        public static T DeserializeObject<T>(byte[] data)
        {
            return (T)DeserializeObject(data, Serializer.Binary);
        }

        public static T DeserializeObject<T>(this byte[] data, Serializer serializer)
        {
            return (T)DeserializeObject(data, serializer);
        }

        private static object DeserializeObject(byte[] data, Serializer serializer)
        {
            if (data == null || data.Length == 0)
                return null;

            using (var stream = new MemoryStream(data))
            {
                return CreateFormatter(serializer).Deserialize(stream);
            }
        }

        private static IFormatter CreateFormatter(Serializer serializer)
        {
            if (serializer == Serializer.DataContract)
                return new NetDataContractSerializer();
            return new BinaryFormatter();
        }

        #endregion

        #region compression

        /// <summary>
        /// GZip of the bytes; null for null.
        /// </summary>
        public static byte[] CompressArray(byte[] data)
        {
            if (data == null)
                return null;

            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// Reverses <see cref="CompressArray"/>; null for null.
        /// </summary>
        public static byte[] DecompressArray(byte[] data)
        {
            if (data == null)
                return null;

            using (var input = new MemoryStream(data))
            using (var gzip = new GZipStream(input, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }

        /// <summary>
        /// True when both are null or hold the same bytes.
        /// </summary>
        public static bool CompareByteArray(byte[] first, byte[] second)
        {
            if (first == second)
                return true;
            if (first == null || second == null || first.Length != second.Length)
                return false;

            for (int i = 0; i < first.Length; i++)
            {
                if (first[i] != second[i])
                    return false;
            }
            return true;
        }

        #endregion

        #region images

        public static byte[] SerializeImage(this Image image, ImageFormat format)
        {
            if (image == null)
                return null;

            using (var stream = new MemoryStream())
            {
                // A copy is saved, so images whose source stream is gone can be written too.
                using (var copy = new Bitmap(image))
                {
                    copy.Save(stream, format ?? ImageFormat.Png);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The image in the bytes, detached from them; null for null or empty bytes.
        /// </summary>
        public static Image DeserializeImage(this byte[] data)
        {
            if (data == null || data.Length == 0)
                return null;

            using (var stream = new MemoryStream(data))
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// A square of the ARGB colour, shading from a lighter tone at the top to the colour at the bottom.
        /// </summary>
        public static Image GetGradientImage(int argb, Size size)
        {
            Color color = Color.FromArgb(argb);
            if (color.A == 0)
                color = Color.FromArgb(255, color);
            Color light = Color.FromArgb(color.A, (color.R + 255) / 2, (color.G + 255) / 2, (color.B + 255) / 2);

            var bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            using (var graphics = Graphics.FromImage(bitmap))
            using (var brush = new LinearGradientBrush(new Rectangle(0, 0, bitmap.Width, bitmap.Height + 1), light, color, LinearGradientMode.Vertical))
            {
                graphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
            }
            return bitmap;
        }

        #endregion

        #region embedded resources

        /// <summary>
        /// The bytes of a manifest resource of the type's assembly; an empty array when the
        /// assembly has no such resource.
        /// </summary>
        public static byte[] GetEmbeddedResource(Type type, string resourceName)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            using (Stream stream = type.Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    return new byte[0];

                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }

        /// <summary>
        /// The text of a manifest resource of the type's assembly (encoding from its byte order
        /// mark, UTF-8 otherwise); null when the assembly has no such resource.
        /// </summary>
        public static string GetEmbeddedResourceString(Type type, string resourceName)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            using (Stream stream = type.Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    return null;

                using (var reader = new StreamReader(stream, Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        #endregion
    }
}
