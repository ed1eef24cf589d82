/*
 * Keeps the process-wide database configuration and connection state, and checks whether a
 * configuration can actually be used. In the web access application, Current resolves the
 * configuration per request from session, then from connect.info or the Azure account. Elsewhere
 * it loads the configuration once from the registry, honoring OfflineMode, unless SetInstance has
 * replaced it. Connect validates a configuration by opening the model and running existence, read,
 * client-version and, for local databases, write checks. It records the outcome in IsConnected,
 * whose setter raises IsConnectedChanged only when the value changes.
 */
using System;
using System.Data;
using System.Data.Entity.Core;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using System.Web;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Exceptions;
using PrineNex.Common.Resources;
using PrineNex.Common.Security;
using PrineNex.Common.Telemetry;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.Common.Data;
using PrineNex.Common.Web.Azure;

namespace PrineNex.GarraTo.Data.Configuration
{
    public class IsConnectedChangedEventArgs : EventArgs
    {
        public IsConnectedChangedEventArgs(bool isConnected)
        {
            IsConnected = isConnected;
        }

        public bool IsConnected { get; private set; }
    }

    public class GarraToPMModelConnection
    {
        #region Private objects and fields
        /// <summary>
        /// Used only outside the web access application; there Current bypasses it.
        /// </summary>
        private static DatabaseConfiguration _current;
        private static bool _isConnected;

        #endregion

        public static event EventHandler<IsConnectedChangedEventArgs> IsConnectedChanged;

        #region  Public instance properties

        public static DatabaseConfiguration Current
        {
            get
            {
                // This path never caches in _current, so SetInstance has no effect on what Current
                // returns in the web access application.
                if (PrineNex.Common.AppConfig.Application == PrineNex.Common.AppKeys.GARRATO_PM_APP_WEBACCESS)
                {
                    return LoadIWAConfiguration(HttpContext.Current);
                }

                // OfflineMode is consulted only while _current is null, so changing it later
                // doesn't reload the configuration.
                if (_current == null)
                {
                    _current = DatabaseConfiguration.LoadFromRegistry(PrineNex.Common.AppConfig.RegistryRootKey + "\\Common\\Database", OfflineMode);
                }

                return _current;
            }
        }

        public static bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                bool wasConnected = _isConnected;
                _isConnected = value;

                // The event fires with a null sender and only on an actual change, such as false
                // to true, not when the same value is assigned again.
                if (wasConnected != _isConnected && IsConnectedChanged != null)
                {
                    var args = new IsConnectedChangedEventArgs(_isConnected);
                    IsConnectedChanged(null, args);
                }
            }
        }

        public static bool OfflineMode { get; set; }
        #endregion

        #region  Public static members
        /// <summary>
        /// Determines whether a connection to the data base can be successfully established.
        /// </summary>
        /// <param name="configuration">the database configuration info</param>
        public static bool Connect(DatabaseConfiguration configuration)
        {
            return Connect(configuration, true);
        }

        /// <summary>
        /// Determines whether a connection to the data base can be successfully established.
        /// </summary>
        /// <param name="configuration">the database configuration info</param>
        /// <param name="checkClientVersion">Is the database version checked.</param>
        public static bool Connect(DatabaseConfiguration configuration, bool checkClientVersion)
        {
            if (configuration == null)
                throw new ArgumentNullException("No database configuration found");

            // Under an Azure role the configuration is accepted without any check. For WEBSQL the
            // only check is the web client's CheckConnection. In both cases IsConnected is left
            // unchanged.
            if (RoleEnvironment.IsAvailable)
            {
                return true;
            }

            if (configuration.DbType == DBMSType.WEBSQL)
            {
                CheckWebConnection(configuration);
                return true;
            }

            // This method never returns false: it returns true or throws. The finally block leaves
            // IsConnected false on any exception, including the parameter check below, which sits
            // outside the logging catch.
            bool isConnected = false;

            try
            {
                if (string.IsNullOrEmpty(configuration.ConnectionString) || string.IsNullOrEmpty(configuration.ProviderName))
                    throw new Exception("Invalid database connection parameters.");

                using(var model = new GarraToPMModel(configuration))
                {
                    try
                    {
                        // Is Database there?
                        if (model.Database.Exists())
                        {
                            // Read access is checked before the client version. A read failure
                            // runs its own version check first (see CheckReadAllowed).
                            CheckReadAllowed(model);

                            if (checkClientVersion)
                            {
                                //Check Client version
                                CheckClientVersion();
                            }

                            // Only local databases get the write test, which inserts and then
                            // deletes a row.
                            if (configuration.IsLocalDb)
                            {
                                CheckWriteAllowed(model);
                            }

                            isConnected = true;
                        }
                        else
                        {
                            throw new DatabaseNotExistsException(IQResourceManager.StringResources.GetString("CONNECT_DATABASE_NOT_EXISTS"));
                        }
                    }

                    catch (Exception exc)
                    {
                        // Failures inside the model block are written to the event log before
                        // being rethrown.
                        EventLogger.WriteEntry(exc);

                        throw exc;
                    }
                }
            }
            finally
            {
                IsConnected = isConnected;
            }

            return isConnected;
        }

        private static void CheckWebConnection(DatabaseConfiguration config)
        {
            var client = new PrineNex.Common.WebSqlClient.Web.IQDbCommandClient(config.ConnectionString);
            client.CheckConnection();
        }

        /// <summary>
        /// Reading the cached Configurations is the read probe. On an
        /// EntityCommandExecutionException the client version is checked against this model first,
        /// so an outdated client surfaces as InvalidVersionException instead of the read-denied
        /// error.
        /// </summary>
        private static void CheckReadAllowed(GarraToPMModel model)
        {
            try
            {
                var hash = BusinessObjectCache.Configurations;
            }
            catch (EntityCommandExecutionException ex)
            {
                //check client version, maybe that will fix the problem
                CheckClientVersion(model);
                throw new UnauthorizedAccessException(IQResourceManager.StringResources.GetString("MSGBOX_ERROR_DB_READ_DENY"), ex);
            }
        }

        /// <summary>
        /// Adds and removes a UserDefault row keyed 'Write Test'. Any failure, including one during
        /// the delete, is reported as write denied with the original exception inside.
        /// </summary>
        private static void CheckWriteAllowed(GarraToPMModel model)
        {
            try
            {
                // Is user allowed to write to database
                UserDefault ud = new UserDefault();
                ud.Key = "Write Test";
                ud.Value = new byte[] { 1 };

                model.Add(ud);
                model.SaveChanges();
                model.Delete(ud);
                model.SaveChanges();
            }
            catch (Exception exc)
            {
                throw new UnauthorizedAccessException(IQResourceManager.StringResources.GetString("MSGBOX_ERROR_DB_WRITE_DENY"), exc);
            }
        }

        /// <summary>
        /// Connect passes no model, while CheckReadAllowed passes its open one. Throws
        /// InvalidVersionException carrying the required version when the running assembly version
        /// is not accepted.
        /// </summary>
        private static void CheckClientVersion(IDataModel model = null)
        {
            var clientConfiguration = new RequiredClientConfiguration(model);

            if (!clientConfiguration.IsValidVersion(PrineNex.Common.AppConfig.AssemblyVersion))
            {
                throw new InvalidVersionException(IQResourceManager.StringResources.GetString("CONNECT_INVALID_VERSION"), clientConfiguration.Version);
            }
        }

        /// <summary>
        /// With an HTTP context, the configuration is cached in session after the first load.
        /// Without one, as off a request thread, it is reloaded on every call.
        /// </summary>
        private static DatabaseConfiguration LoadIWAConfiguration(HttpContext context)
        {
            DatabaseConfiguration config = null;

            if (context != null)
            {
                config = DatabaseConfiguration.FromSession(context);

                if (config == null)
                {
                    config = LoadConnectInfoConfig();

                    if (config != null)
                    {
                        config.ToSession(context);
                    }
                }
            }
            else
            {
                config = LoadConnectInfoConfig();
            }

            return config;
        }

        private static DatabaseConfiguration LoadConnectInfoConfig()
        {
            // Under an Azure role the configuration comes from the current account instead of a
            // file.
            if (PrineNex.Common.Web.Azure.RoleEnvironment.IsAvailable)
            {
                return BusinessObjects.Contact.CurrentAccount.DatabaseConfiguration;
            }
            return DatabaseConfiguration.LoadFromFile(PrineNex.Common.AppConfig.ApplicationPath + @"\configuration\connect.info");
        }

        /// <summary>
        /// Sets the static instance for the current configuration information.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="dbType"></param>
        public static void SetInstance(string connectionString, DBMSType dbType)
        {
            SetInstance(new DatabaseConfiguration(connectionString, dbType));
        }

        /// <summary>
        /// Sets the static instance for the current configuration information.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="providerName"></param>
        public static void SetInstance(string connectionString, string providerName)
        {
            SetInstance(new DatabaseConfiguration(connectionString, providerName));
        }

        /// <summary>
        /// Sets the static instance for the current configuration information.
        /// </summary>
        /// <param name="configuration"></param>
        public static void SetInstance(DatabaseConfiguration configuration)
        {
            _current = configuration;
        }
        #endregion

    }
}
