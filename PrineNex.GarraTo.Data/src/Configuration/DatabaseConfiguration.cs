/*
 * Holds a database type and connection string and turns them into ADO.NET connections, commands
 * and Entity Framework connection strings. Instances come from a ';;;'-separated connect.info
 * file, from the registry (machine-wide and per-user keys, optionally an Offline subkey), from
 * session state, or from the public constructors. Every constructor ends in the (connectionString,
 * DBMSType, decrypted) one, which passes the string through DatabaseConnectionStringBuilder and
 * records the local and Azure flags. SaveToFile and SaveToRegistry write the connection string
 * encrypted, and the file and registry loaders pass decrypted=false to match. The provider name
 * and provider factory are derived lazily from the database type.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Web;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Resources;
using PrineNex.Common.Security;
using Microsoft.Win32;

namespace PrineNex.GarraTo.Data.Configuration
{
    /// <summary>
    /// Provides a simple way to configure and open the connected database.
    /// </summary>
    [Serializable]
    public class DatabaseConfiguration : PrineNex.Common.Data.IDataConfiguration
    {
        #region Private fields

        /// <summary>
        /// Source of the provider: ProviderName and DataProvider are derived from it, and IsLocalDb
        /// partly depends on it.
        /// </summary>
        private PrineNex.Common.Data.SQL.DBMSType _dbType;
        /// <summary>
        /// Not serialized, so a deserialized instance recreates the factory in DataProvider on
        /// first use.
        /// </summary>
        [NonSerialized]
        private DbProviderFactory _dataProvider;
        /// <summary>
        /// Only the ProviderName getter assigns this, so a provider name passed to a constructor is
        /// not kept and is re-derived from _dbType.
        /// </summary>
        private string _providerName;
        private string _connectionString;
        /// <summary>
        /// Cache for the last generic type passed to GetEntityConnectionBuilder.
        /// _entityConnectionType is not serialized, so after deserialization the type check fails
        /// and the builder is rebuilt.
        /// </summary>
        private EntityConnectionBuilder _entityConnectionBuilder;
        [NonSerialized]
        private Type _entityConnectionType;
        private bool _isAzure;
        private bool _isLocalDb;

        #endregion

        #region Factory methods

        /// <summary>
        /// Loads the specified database configuration file
        /// </summary>
        /// <param name="file">The database configuration file</param>
        /// <returns></returns>
        public static DatabaseConfiguration LoadFromFile(string file)
        {
            // Only the first line is read, and it must have the layout SaveToFile writes:
            // 'provider;;;encrypted connection string'.
            using (StreamReader reader = File.OpenText(file))
            {
                // The split is on the literal ';;;'. A line without it yields a single element,
                // and split[1] then throws IndexOutOfRangeException.
                string[] split = reader.ReadLine().Split(new[] { ";;;" }, StringSplitOptions.None);
                string provider = split[0];

                // false marks the connection string as still encrypted, because SaveToFile stores
                // it encrypted.
                return new DatabaseConfiguration(split[1], provider, false);
            }
        }

        /// <summary>
        /// Chooses between the machine-wide (HKLM) and per-user (HKCU) configuration under the same
        /// key path. The machine configuration wins when it exists and either the user has none or
        /// ConnectionOverwritable forbids overriding. Otherwise the user configuration is returned,
        /// which may be null.
        /// </summary>
        public static DatabaseConfiguration LoadFromRegistry(string key, bool offlineMode)
        {
            var globalConfig = LoadFromRegistry(Registry.LocalMachine, key, offlineMode);
            var userConfig = LoadFromRegistry(Registry.CurrentUser, key, offlineMode);

            // A missing or empty ConnectionOverwritable value leaves overriding allowed.
            // bool.TryParse sets overwritable to false when the text doesn't parse, so a value
            // such as 'yes' behaves like 'False'.
            string connectionOverwritable = GetRegistryValue(Registry.LocalMachine, key, "ConnectionOverwritable");
            bool overwritable = true;
            if (!string.IsNullOrEmpty(connectionOverwritable))
            {
                bool.TryParse(connectionOverwritable, out overwritable);
            }

            // Example: with HKLM and HKCU both configured, ConnectionOverwritable='False' gives
            // HKLM and an absent value gives HKCU. With only HKLM configured, HKLM is returned
            // either way.
            if (globalConfig != null && (!overwritable || userConfig == null))
            {
                return globalConfig;
            }

            return userConfig;
        }

        /// <summary>
        /// In offline mode this reads the Offline subkey. If the provider name or connection string
        /// is missing there, it retries once with the online key. In online mode it returns null
        /// when either value is missing.
        /// </summary>
        private static DatabaseConfiguration LoadFromRegistry(RegistryKey rootKey, string key, bool offlineMode)
        {
            var offlineKey = offlineMode ? "\\Offline" : string.Empty;

            var keyDb = rootKey.OpenSubKey(key + offlineKey);

            string provider = GetRegistryValue(rootKey, key + offlineKey, "DataBaseProviderName");
            string connection = GetRegistryValue(rootKey, key + offlineKey, "DataBaseConnectionString");

            if (string.IsNullOrEmpty(provider) || string.IsNullOrEmpty(connection))
            {
                return offlineMode ? LoadFromRegistry(rootKey, key, false) : null;
            }

            return new DatabaseConfiguration(connection, provider, false);
        }

        /// <summary>
        /// Returns an empty string when the key doesn't exist and null when the value is missing or
        /// not a string. Callers treat both as missing through IsNullOrEmpty.
        /// </summary>
        private static string GetRegistryValue(RegistryKey rootKey, string keyPath, string keyName)
        {
            var key = rootKey.OpenSubKey(keyPath);
            if (key == null)
            {
                return string.Empty;
            }
            return key.GetValue(keyName) as string;
        }

        #endregion

        #region Saving methods

        /// <summary>
        /// Always writes to the per-user hive under the path GarraToPMModelConnection.Current
        /// reads, so LoadFromRegistry picks up the saved configuration unless a machine-wide one
        /// takes precedence. The key is created if absent, and the connection string is stored
        /// encrypted.
        /// </summary>
        public void SaveToRegistry(bool offlineMode = false)
        {
            var offlineKey = offlineMode ? "\\Offline" : string.Empty;

            var regKeyDB = Registry.CurrentUser.CreateSubKey(PrineNex.Common.AppConfig.RegistryRootKey + "\\Common\\Database" + offlineKey);
            regKeyDB.SetValue("DataBaseProviderName", this.ProviderName);
            regKeyDB.SetValue("DataBaseConnectionString", IQSecurity.Instance.Encrypt(this.ConnectionString));
        }

        /// <summary>
        /// Saving the current configuration to the specified path in the file system.
        /// </summary>
        /// <param name="path"></param>
        public void SaveToFile(string path)
        {
            // Uses the layout LoadFromFile parses. The file is always named connect.info inside
            // path and is overwritten if it exists.
            string confInfo = this.ProviderName +  ";;;" + IQSecurity.Instance.Encrypt(this.ConnectionString);

            File.WriteAllText(Path.Combine(path, "connect.info"), confInfo);
        }
        #endregion

        #region External property proxies

        /// <summary>
        /// Gets the type of the database management system used.
        /// </summary>
        public PrineNex.Common.Data.SQL.DBMSType DbType
        {
            get { return _dbType; }
        }

        public bool MySQLTablesAreUpperCase { get; set; }

        /// <summary>
        /// Gets the data provider of the DMBS used.
        /// </summary>
        public DbProviderFactory DataProvider
        {
            get
            {
                // Created once per instance from ProviderName. The field is not serialized, so a
                // deserialized instance builds the factory again here.
                if (_dataProvider == null)
                {
                    _dataProvider = PrineNex.Common.Data.SQL.DatabaseProviderFactories.GetFactory(ProviderName);
                }

                return _dataProvider;
            }
        }

        /// <summary>
        /// Gets the name of the provider to be used to access the DBMS.
        /// </summary>
        public virtual string ProviderName
        {
            get
            {
                // Nothing else assigns _providerName, so on first access the name is always
                // derived from DbType.
                if (_providerName == null)
                {
                    _providerName = PrineNex.Common.Data.SQL.DatabaseProviderNames.GetProviderName(DbType);
                }

                return _providerName;
            }
        }

        /// <summary>
        /// Gets the connection string to be used to connect to the DBMS.
        /// </summary>
        public virtual string ConnectionString
        {
            get { return _connectionString; }
        }

        #endregion

        /// <summary>
        /// Builds the entity connection string for the model described by T's metadata, reusing the
        /// cached builder when T matches the last request.
        /// </summary>
        public string GetEntityConnectionString<T>()
        {
            return GetEntityConnectionBuilder<T>().EntityConnectionString;
        }

        /// <summary>
        /// The builder is cached for the last T requested and rebuilt when a different T is
        /// requested.
        /// </summary>
        private EntityConnectionBuilder GetEntityConnectionBuilder<T>()
        {
            // Only one builder is cached, so alternating between two model types rebuilds it on
            // every call.
            if (_entityConnectionBuilder == null || _entityConnectionType != typeof(T))
            {
                ModelMetaData metaData = ModelMetaData.GetMetaData(typeof(T));
                _entityConnectionBuilder = new EntityConnectionBuilder(metaData, this.DbType, this.ConnectionString);
                _entityConnectionType = typeof(T);
            }
            return _entityConnectionBuilder;
        }

        public bool IsLocalDb
        {
            get
            {
                // SQL Server Compact counts as local whatever the connection string builder
                // reported.
                if (this.DbType == Common.Data.SQL.DBMSType.MSSQLCE)
                {
                    return true;
                }

                return _isLocalDb;
            }
        }

        public bool IsAzure
        {
            get
            {
                return _isAzure;
            }

        }

        #region Instance constructors

        /// <summary>
        /// The builder's connection string is taken as already decrypted.
        /// </summary>
        public DatabaseConfiguration(DatabaseConnectionStringBuilder builder)
            : this(builder.ConnectionString, builder.DbType, true)
        {

        }

        /// <summary>
        /// Creates a data configuration based on the specified provider and connection strings.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="providerName"></param>
        public DatabaseConfiguration(string connectionString, string providerName)
            : this(connectionString, providerName, true)
        { }

        /// <summary>
        /// The provider name is used only to look up the DBMS type; ProviderName is later
        /// re-derived from that type.
        /// </summary>
        public DatabaseConfiguration(string connectionString, string providerName, bool decrypted)
            : this(connectionString, PrineNex.Common.Data.SQL.DatabaseProviderNames.GetDbType(providerName), decrypted)
        {

        }

        /// <summary>
        /// Creates a data configuration based on the specified configuration type and connection string.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="dbType"></param>
        public DatabaseConfiguration(string connectionString, Common.Data.SQL.DBMSType dbType)
            : this(connectionString, dbType, true)
        { }

        /// <summary>
        /// decrypted tells DatabaseConnectionStringBuilder whether connectionString is plain text
        /// (true, from the public overloads) or still encrypted (false, from the file and registry
        /// loaders).
        /// </summary>
        public DatabaseConfiguration(string connectionString, Common.Data.SQL.DBMSType dbType, bool decrypted)
        {
            _dbType = dbType;

            var builder = new DatabaseConnectionStringBuilder(connectionString, dbType, decrypted);
            _connectionString = builder.ConnectionString;

            _isLocalDb = builder.IsLocalDb;

            // Inside the web access application under an Azure role, the configuration is always
            // flagged as Azure. Elsewhere the flag comes from the connection string.
            if (PrineNex.Common.AppConfig.Application == PrineNex.Common.AppKeys.GARRATO_PM_APP_WEBACCESS && PrineNex.Common.Web.Azure.RoleEnvironment.IsAvailable)
            {
                _isAzure = true;
            } 
            else
            {
                _isAzure = builder.IsAzure;
            }

            // Updates the application-wide database type on every construction. The most recently
            // created configuration, including one rebuilt from session, decides it.
            PrineNex.Common.AppConfig.SetDbType(ProviderName);
        }

        #endregion

        #region Client-side implementation of command and connection methods

        /// <summary>
        /// Creates an uninitialized <see cref="DbCommand"/> object of the correct type for the DBMS in use.
        /// </summary>
        /// <returns></returns>
        public DbCommand CreateCommand()
        {
            return CreateCommand(null);
        }

        /// <summary>
        /// Creates a <see cref="DbCommand"/> object with the specified <paramref name="statement"/>
        /// of the correct type for the DBMS in use.
        /// </summary>
        /// <param name="statement"></param>
        /// <returns></returns>
        public DbCommand CreateCommand(string statement)
        {
            // Each command gets its own new connection, which is not opened here. The caller must
            // open it and dispose it along with the command.
            DbConnection connection = this.CreateConnection();
            DbCommand command = connection.CreateCommand();
            command.Connection = connection;
            command.CommandType = System.Data.CommandType.Text;

            // A null or empty statement leaves CommandText unset, which the parameterless overload
            // relies on.
            if (!String.IsNullOrEmpty(statement))
            {
                command.CommandText = statement;
            }

            return command;
        }

        /// <summary>
        /// Creates an uninitialized <see cref="DbConnection"/> object for the provider in use.
        /// </summary>
        /// <returns></returns>
        public DbConnection CreateConnection()
        {
            DbConnection connection = this.DataProvider.CreateConnection();
            connection.ConnectionString = this.ConnectionString;

            return connection;
        }

        #endregion

        #region Web-specific methods to save the configuration in the cookie container of a session

        /// <summary>
        /// Returns null when there is no session or no stored connection string. When the string is
        /// present, the type entry is unboxed directly, so it must have been stored too, as
        /// ToSession does.
        /// </summary>
        internal static DatabaseConfiguration FromSession(HttpContext context)
        {
            System.Web.SessionState.HttpSessionState session = context.Session;

            if (session != null)
            {
                string connectionString = session["DBCONF_CONNECTIONSTRING"] as string;
                if (connectionString != null)
                {
                    var dbType = (PrineNex.Common.Data.SQL.DBMSType)session["DBCONF_DBTYPE"];

                    // The session holds the already processed ConnectionString, so the overload
                    // that treats it as decrypted is used.
                    return new DatabaseConfiguration(connectionString, dbType);
                }
            }

            return null;
        }

        /// <summary>
        /// Does nothing when no session is available, so the next FromSession returns null and the
        /// caller reloads the configuration.
        /// </summary>
        internal void ToSession(HttpContext context)
        {
            System.Web.SessionState.HttpSessionState session = context.Session;

            if (session != null)
            {
                session["DBCONF_CONNECTIONSTRING"] = ConnectionString;
                session["DBCONF_DBTYPE"] = DbType;
            }
        }

        #endregion
    }
}
