// Stands in for the maker's framework PrineNex.Common (not available): the trace log file.
using System;
using System.Globalization;
using System.IO;

namespace PrineNex.Common.Telemetry
{
    /// <summary>
    /// Appends time-stamped lines to a log file, by default
    /// %LOCALAPPDATA%/PrineNex/Logs/PrineNex.Common.log (the temp folder where that can't be used).
    /// </summary>
    public static class FileLogger
    {
        private static readonly object SyncRoot = new object();
        private static string _logFile;

        public static string LogFile
        {
            get
            {
                if (_logFile == null)
                {
                    string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (string.IsNullOrEmpty(folder))
                        folder = Path.GetTempPath();
                    _logFile = Path.Combine(folder, "PrineNex", "Logs", "PrineNex.Common.log");
                }
                return _logFile;
            }
            set { _logFile = value; }
        }

        public static void Write(string message)
        {
            WriteLine("INFO", message);
        }

        public static void Write(Exception exception)
        {
            WriteLine("ERROR", exception != null ? exception.ToString() : "(null exception)");
        }

        internal static void WriteLine(string level, string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " [" + level + "] " + message + Environment.NewLine;
            lock (SyncRoot)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
                    File.AppendAllText(LogFile, line);
                }
                catch (IOException)
                {
                    // Logging never stops the caller; a locked or unwritable file loses the line.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
