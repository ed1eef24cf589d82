// Stands in for the maker's framework PrineNex.Common (not available): application-wide settings (application, paths, version, database type).
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Web.Azure;

namespace PrineNex.Common
{
    /// <summary>
    /// Application-wide settings. Values not set by the host come from the appSettings of the
    /// configuration file ("WebServiceUrl", "AzureTargetEnvironment") or from defaults.
    /// </summary>
    public static class AppConfig
    {
        /// <summary>
        /// Configuration key under which the product family is stored.
        /// </summary>
        public static readonly Guid GARRATO_PM_APPLICATION_PROGRAMMID = new Guid("5b0f7a52-3c2e-4d8a-9a61-2f4e8c7d1b93");

        private static AppKeys _application = AppKeys.GarraTo;
        private static Version _assemblyVersion;
        private static string _webServiceUrl;
        private static AzureTargetEnvironments? _azureTargetEnvironment;
        private static DBMSType _dbType = DBMSType.MSSQL;

        public static AppKeys Application
        {
            get { return _application; }
            set { _application = value; }
        }

        /// <summary>
        /// Folder of the running application, without a trailing separator.
        /// </summary>
        public static string ApplicationPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
        }

        /// <summary>
        /// Version of the running application (the entry assembly; the library's caller when
        /// there is none).
        /// </summary>
        public static Version AssemblyVersion
        {
            get
            {
                if (_assemblyVersion == null)
                {
                    var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
                    _assemblyVersion = assembly.GetName().Version;
                }
                return _assemblyVersion;
            }
        }

        /// <summary>
        /// Registry key below HKLM/HKCU that holds the application's settings.
        /// </summary>
        public static string RegistryRootKey
        {
            get { return @"Software\PrineNex\GarraTo"; }
        }

        public static AzureTargetEnvironments AzureTargetEnvironment
        {
            get
            {
                if (!_azureTargetEnvironment.HasValue)
                {
                    AzureTargetEnvironments value;
                    string setting = ConfigurationManager.AppSettings["AzureTargetEnvironment"];
                    _azureTargetEnvironment = Enum.TryParse(setting, true, out value) ? value : AzureTargetEnvironments.None;
                }
                return _azureTargetEnvironment.Value;
            }
            set { _azureTargetEnvironment = value; }
        }

        public static bool IsBeta
        {
            get { return AzureTargetEnvironment == AzureTargetEnvironments.Beta; }
        }

        /// <summary>
        /// Base address of the web application used in links sent by e-mail.
        /// </summary>
        public static string WebServiceUrl
        {
            get
            {
                if (_webServiceUrl == null)
                {
                    _webServiceUrl = ConfigurationManager.AppSettings["WebServiceUrl"] ?? "http://localhost/";
                }
                return _webServiceUrl;
            }
        }

        /// <summary>
        /// Database type of the connected database, as last set by <see cref="SetDbType"/>.
        /// SQL macros (<c>ToSQLQuery</c>) are expanded for this type.
        /// </summary>
        public static DBMSType DbType
        {
            get { return _dbType; }
        }

        /// <summary>
        /// Sets the application-wide database type from an ADO.NET provider invariant name.
        /// </summary>
        public static void SetDbType(string providerName)
        {
            if (string.IsNullOrEmpty(providerName))
                throw new ArgumentNullException("providerName");

            _dbType = DatabaseProviderNames.GetDbType(providerName);
        }
    }
}
