// Stands in for the maker's framework PrineNex.Common (not available): the SharePoint document-library client. No SharePoint server can be reached from this installation.
using System;
using System.Linq;
using System.Text;

namespace PrineNex.Common.SharePoint
{
    /// <summary>
    /// Name checks work as on SharePoint; every call that would reach a server finds nothing and
    /// creates nothing (empty results), and a move throws <see cref="NotSupportedException"/>.
    /// </summary>
    public class SharePointExplorer
    {
        private const string InvalidCharacters = "~\"#%&*:<>?\\{|}";
        private const int MaxFolderNameLength = 128;

        /// <summary>
        /// Replaces the characters SharePoint does not allow in names (~ " # % &amp; * : &lt; &gt; ? \ { | })
        /// with '_'; '/' separates folders and stays.
        /// </summary>
        public static string WashInvalidSharepointCharacters(string path)
        {
            if (string.IsNullOrEmpty(path))
                return path;

            var result = new StringBuilder(path.Length);
            foreach (char c in path)
            {
                result.Append(InvalidCharacters.IndexOf(c) >= 0 ? '_' : c);
            }
            return result.ToString();
        }

        public static string RemoveStartingEndingSlash(string path)
        {
            return path == null ? null : path.Trim('/');
        }

        /// <summary>
        /// True when every '/'-separated folder name is allowed: not empty, at most 128
        /// characters, no invalid character, not starting or ending with '.'.
        /// </summary>
        public static bool CheckFolderNames(string subfolders)
        {
            if (string.IsNullOrEmpty(subfolders))
                return false;

            return subfolders.Split('/').All(name =>
                name.Trim().Length > 0
                && name.Length <= MaxFolderNameLength
                && name.IndexOfAny(InvalidCharacters.ToCharArray()) < 0
                && !name.StartsWith(".")
                && !name.EndsWith("."));
        }

        /// <summary>
        /// The URL of the library when the site has it; empty, since no site can be reached.
        /// </summary>
        public static string CheckDocumentLibraryExists(string site, string documentLibrary)
        {
            return string.Empty;
        }

        /// <summary>
        /// The URL of the new library; empty, since no site can be reached.
        /// </summary>
        public static string CreateDocumentLibrary(string site, string documentLibrary)
        {
            return string.Empty;
        }

        /// <summary>
        /// The URL of the last folder created; empty, since no site can be reached.
        /// </summary>
        public string CreateSubFolders(Uri site, Uri documentLibrary, string subfolders)
        {
            return string.Empty;
        }

        public static void MoveDocumentOrFolder(string sourceUrl, string targetUrl)
        {
            throw new NotSupportedException("SharePoint is not available: " + sourceUrl + " can't be moved to " + targetUrl + ".");
        }
    }
}
