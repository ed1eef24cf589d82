// Stands in for the maker's framework PrineNex.Common (not available): paths, file names, file types and copying into document stores.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;

namespace PrineNex.Common.Utils
{
    /// <summary>
    /// Paths are file paths ('\') or URLs ('/'); the helpers accept both separators.
    /// </summary>
    public static class FileUtils
    {
        private static readonly char[] Separators = { '\\', '/' };

        /// <summary>
        /// The path without its last part: "C:\a\b" gives "C:\a", "http://h/a/b" gives
        /// "http://h/a"; empty when there is no parent.
        /// </summary>
        public static string GetParent(string path)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;

            string trimmed = path.TrimEnd(Separators);
            int index = trimmed.LastIndexOfAny(Separators);
            if (index <= 0)
                return string.Empty;

            string parent = trimmed.Substring(0, index);
            // "http://host" has no parent folder of its own beyond the host.
            return parent.EndsWith(":/") ? string.Empty : parent;
        }

        /// <summary>
        /// The last part of the path: "C:\a\b\" gives "b".
        /// </summary>
        public static string GetFolderName(string path)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;

            string trimmed = path.TrimEnd(Separators);
            int index = trimmed.LastIndexOfAny(Separators);
            return index < 0 ? trimmed : trimmed.Substring(index + 1);
        }

        /// <summary>
        /// Joins with '/' for URLs (isUri) and '\' otherwise, with exactly one separator between.
        /// </summary>
        public static string AppendPath(string path, string name, bool isUri)
        {
            char separator = isUri ? '/' : '\\';
            if (string.IsNullOrEmpty(path))
                return name ?? string.Empty;
            if (string.IsNullOrEmpty(name))
                return path;
            return path.TrimEnd(Separators) + separator + name.TrimStart(Separators);
        }

        public static string ConvertPathToUri(string path)
        {
            return path == null ? null : path.Replace('\\', '/');
        }

        public static string BuildSPSDocumentLibraryUrl(string site, string documentLibrary)
        {
            return (site ?? string.Empty).TrimEnd('/') + "/" + (documentLibrary ?? string.Empty).Trim('/');
        }

        /// <summary>
        /// The configured SharePoint subfolders and a further subfolder joined with '/', without
        /// leading or trailing '/'.
        /// </summary>
        public static string BuildSPSSubFolders(string subfolders, string subfolder)
        {
            string first = (subfolders ?? string.Empty).Trim('/');
            string second = (subfolder ?? string.Empty).Trim('/');
            if (first.Length == 0)
                return second;
            if (second.Length == 0)
                return first;
            return first + "/" + second;
        }

        /// <summary>
        /// Replaces the characters not allowed in a file name (isFileName) or in a path with the
        /// replacement.
        /// </summary>
        public static string ReplaceInvalidCharacters(string replacement, string name, bool isFileName)
        {
            if (string.IsNullOrEmpty(name))
                return name;

            char[] invalid = isFileName ? Path.GetInvalidFileNameChars().Union(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray()
                                        : Path.GetInvalidPathChars().Union(new[] { '*', '?', '"', '<', '>', '|' }).ToArray();
            var result = new StringBuilder(name.Length);
            foreach (char c in name)
            {
                if (Array.IndexOf(invalid, c) >= 0)
                    result.Append(replacement);
                else
                    result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>
        /// Replaces characters not allowed in file or folder names with the replacement; the
        /// separators of a path and a drive colon ("C:") stay.
        /// </summary>
        public static string CleanFileName(string path, string replacement)
        {
            if (string.IsNullOrEmpty(path))
                return path;

            char[] invalid = Path.GetInvalidFileNameChars().Union(new[] { ':', '*', '?', '"', '<', '>', '|' }).Except(Separators).ToArray();
            var result = new StringBuilder(path.Length);
            for (int i = 0; i < path.Length; i++)
            {
                char c = path[i];
                bool driveColon = c == ':' && i == 1 && char.IsLetter(path[0]);
                if (!driveColon && Array.IndexOf(invalid, c) >= 0)
                    result.Append(replacement);
                else
                    result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>
        /// The UNC form of a path on a mapped network drive (Windows); the path itself otherwise.
        /// </summary>
        public static string GetUniversalName(string path)
        {
            if (string.IsNullOrEmpty(path) || Environment.OSVersion.Platform != PlatformID.Win32NT)
                return path;

            int size = 1024;
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                if (WNetGetUniversalName(path, UNIVERSAL_NAME_INFO_LEVEL, buffer, ref size) == 0)
                {
                    IntPtr namePointer = Marshal.ReadIntPtr(buffer);
                    string universal = Marshal.PtrToStringUni(namePointer);
                    if (!string.IsNullOrEmpty(universal))
                        return universal;
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return path;
        }

        public static void EnsureDirectory(DirectoryInfo directory)
        {
            if (directory == null)
                throw new ArgumentNullException("directory");
            if (!directory.Exists)
                directory.Create();
        }

        /// <summary>
        /// The file type from an extension or file type text: ".DOCX" and "docx" give "docx".
        /// </summary>
        public static string GetFileType(string extension)
        {
            return string.IsNullOrEmpty(extension) ? string.Empty : extension.Trim().TrimStart('.').ToLowerInvariant();
        }

        public static string GetMimeType(string fileType)
        {
            if (string.IsNullOrEmpty(fileType))
                return "application/octet-stream";
            return MimeMapping.GetMimeMapping("file." + GetFileType(fileType));
        }

        /// <summary>
        /// The icon the system shows for the file, as a bitmap; a blank 16x16 bitmap when the
        /// file does not exist or has no icon.
        /// </summary>
        public static Image GetFileIcon(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    using (Icon icon = Icon.ExtractAssociatedIcon(path))
                    {
                        if (icon != null)
                            return icon.ToBitmap();
                    }
                }
            }
            catch (ArgumentException)
            {
            }
            catch (NotImplementedException)
            {
            }
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Copies the file into the folder (created when missing). A file of the same name that is
        /// already there is kept and the copy gets the next free version: "a.txt", "a (2).txt",
        /// "a (3).txt". Returns the path of the copy.
        /// </summary>
        public static string CopyVersionateFileToFileStore(string sourceFile, string storeFolder)
        {
            if (string.IsNullOrEmpty(sourceFile))
                throw new ArgumentNullException("sourceFile");
            if (string.IsNullOrEmpty(storeFolder))
                throw new ArgumentNullException("storeFolder");

            Directory.CreateDirectory(storeFolder);

            string name = Path.GetFileNameWithoutExtension(sourceFile);
            string extension = Path.GetExtension(sourceFile);
            string target = Path.Combine(storeFolder, name + extension);
            for (int version = 2; File.Exists(target); version++)
            {
                target = Path.Combine(storeFolder, name + " (" + version + ")" + extension);
            }

            File.Copy(sourceFile, target);
            return target;
        }

        /// <summary>
        /// Copies the file into a SharePoint library. No SharePoint server can be reached from
        /// this installation: returns "Error:" and the reason, with the result NotCopied.
        /// </summary>
        public static string CopyVersionateFileToSPSStore(string sourceFile, string site, string documentLibrary, string subfolders, string subFolder, ref CopyToStoreResult result)
        {
            result = CopyToStoreResult.NotCopied;
            return "Error:SharePoint is not available; " + Path.GetFileName(sourceFile) + " was not copied to " + BuildSPSDocumentLibraryUrl(site, documentLibrary) + ".";
        }

        private const int UNIVERSAL_NAME_INFO_LEVEL = 1;

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetUniversalName(string localPath, int infoLevel, IntPtr buffer, ref int bufferSize);
    }
}
