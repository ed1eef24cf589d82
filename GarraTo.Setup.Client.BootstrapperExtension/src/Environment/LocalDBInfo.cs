using System;
using System.Text.RegularExpressions;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace GarraTo.Setup.Client.BootstrapperExtension.Environment
{
    /// <summary>
    /// class to get information about an installed SQL Server LocalDB
    /// </summary>
    public class LocalDBInfo
    {
        /// <summary>
        /// Parent of the instance keys; GetSQLServerLocalDbRegistryKey names the same keys for the
        /// registry search of the setup.
        /// </summary>
        public const string SqlServerKey = @"SOFTWARE\Microsoft\Microsoft SQL Server";

        private static LocalDBInfo _current;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="installed"></param>
        /// <param name="version"></param>
        public LocalDBInfo(bool installed, string version)
        {
            Installed = installed;
            Version = version;
        }

        /// <summary>
        /// Gets information about LocalDB
        /// </summary>
        public static LocalDBInfo Current
        {
            get
            {
                if (_current == null)
                    _current = GetLocalDBInfo();

                return _current;
            }
        }

        /// <summary>
        /// true if a LocalDB instance key with a CurrentVersion value exists
        /// </summary>
        public bool Installed { get; private set; }

        /// <summary>
        /// CurrentVersion of the highest LocalDB found, e.g. 13.0.1601.5, or null
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// WiX Engine; the one OutlookInfo logs through
        /// </summary>
        internal static Engine Engine { get { return OutlookInfo.Engine; } }

        private static LocalDBInfo GetLocalDBInfo()
        {
            LocalDBInfo info = new LocalDBInfo(false, null);

            try
            {
                using (var sqlServerKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(SqlServerKey))
                {
                    // No SQL Server key at all means no LocalDB; that is no error.
                    if (sqlServerKey == null)
                    {
                        Log("LocalDB: no key " + SqlServerKey);
                        return info;
                    }

                    // Instance keys are named MSSQL<major>E.LOCALDB, e.g. MSSQL13E.LOCALDB; the
                    // highest major with a CurrentVersion value wins.
                    var r = new Regex(@"^MSSQL(\d+)E\.LOCALDB$", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
                    int bestMajor = -1;

                    foreach (var name in sqlServerKey.GetSubKeyNames())
                    {
                        var match = r.Match(name);
                        if (!match.Success)
                            continue;

                        int major = int.Parse(match.Groups[1].Value);

                        using (var versionKey = sqlServerKey.OpenSubKey(name + @"\MSSQLServer\CurrentVersion"))
                        {
                            var version = versionKey?.GetValue("CurrentVersion") as string;
                            if (!string.IsNullOrEmpty(version) && major > bestMajor)
                            {
                                bestMajor = major;
                                info = new LocalDBInfo(true, version);
                            }
                        }
                    }
                }

                Log("LocalDB installed: " + info.Installed + (info.Installed ? ", CurrentVersion " + info.Version : ""));
            }
            catch (Exception ex)
            {
                Log("Exception during reading LocalDBInfo, Return default value" + System.Environment.NewLine + ex.Message);
            }

            return info;
        }

        private static void Log(string message)
        {
            // Logging must not throw either: without an engine the message is dropped.
            if (Engine != null)
                Engine.Log(LogLevel.Standard, message);
        }
    }
}
