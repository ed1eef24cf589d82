/*
 * Holds a private comparison that orders two directories by their Name using string CompareTo.
 */
using System;
using System.IO;

namespace PrineNex.GarraTo.Data.Utils
{
    public class FolderUtils 
    {
        private static int CompareDirectoryName(DirectoryInfo directory1, DirectoryInfo directory2)
        {
            return directory1.Name.CompareTo(directory2.Name);
        }
    }
}
