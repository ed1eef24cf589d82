using System;
using System.Reflection;

namespace GarraTo.IQ.Business
{
    /// <summary>
    /// Config of this application
    /// </summary>
    public class AppConfig
    {
        private static string _fullVersion;
        private static string _companyName;
        
        /// <summary>
        /// The current pre-release label is develop, alpha, beta, rc, ...
        /// </summary>
        public static string PreReleaseLabel
        {
            get
            {
                if (IsDebug)
                    return "Develop";

                return "";
            }
        }

        public static string FullVersion
        {
            get
            {
                if (string.IsNullOrEmpty(_fullVersion))
                {
                    _fullVersion = AssemblyVersion.ToString();
                    if (!String.IsNullOrEmpty(PreReleaseLabel))
                    {
                        _fullVersion += " " + PreReleaseLabel;
                    }
                    _fullVersion += " Build " + CommitsSinceVersionSource;
                }

                return _fullVersion;
            }
        }

        public static string CommitsSinceVersionSource
        {
            get
            {
                if (IsDebug)
                    return "1";

                return "3";
            }
        }

        public static string FullSemVer
        {
            get
            {
                if (IsDebug)
                    return "FullSemanticVersionDevelop";

                return "11.9.0.0";
            }
        }

        public static Version AssemblyVersion
        {
            get
            {
                return new Version(typeof(AppConfig).Assembly.GetName().Version.ToString());
            }
        }

        public static string CompanyName
        {
            get
            {
                if (_companyName == null)
                {
                    _companyName = string.Empty;
                    foreach (object obj in Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), true))
                        _companyName = ((AssemblyCompanyAttribute)obj).Company;
                }

                return _companyName;
            }
        }

        public static string RegistryRootKey
        {
            get
            {
                return @"Software\" + CompanyName + @"\GarraTo PM Server";
            }
        }

        public static bool IsDebug
        {
            get
            {
#if DEBUG
                return true;
#else
                return false;
#endif
            }
        }
    }
}
