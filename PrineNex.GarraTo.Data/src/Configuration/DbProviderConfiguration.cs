/*
 * Entity Framework 6 code-based configuration that registers provider services, migration SQL
 * generators and command interceptors for the database type in use. The constructor dispatches on
 * the DBMS type to a per-provider registration method. Static flags make each provider's
 * registration, and the interceptor setup, happen once per AppDomain, by whichever instance gets
 * there first. SetOverrideConfiguration clears the provider flags and pushes a fresh EF
 * configuration through reflection on EF internals, and RemoveOverrideConfiguration pops it again,
 * so the two are called as a pair with the object the first returns. MSSQL has no registration
 * branch.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Migrations.Sql;
using System.Reflection;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.WebSqlClient;
using PrineNex.Common.Web.Azure;
using System.Configuration;

namespace PrineNex.GarraTo.Data.Configuration
{
    public class DbProviderConfiguration : DbConfiguration, IDbProviderConfiguration
    {
        /// <summary>
        /// AppDomain-wide guards. Once a flag is set, later instances skip that registration, even
        /// when they were built for a different DbType.
        /// </summary>
        private static bool _interceptorLoaded = false;
        private static bool _oracleServiceConfigurationLoaded = false;
        private static bool _mySqlServiceConfigurationLoaded = false;
        private static bool _sqlCeServiceConfigurationLoaded = false;
        private static bool _webSqlCeServiceConfigurationLoaded = false;

        #region Instance variables
        private DBMSType _dbType;
        #endregion
        #region Constructor

        /// <summary>
        /// Creates a configuration for the database type of the current connection.
        /// </summary>
        protected internal DbProviderConfiguration()
            : this(RoleEnvironment.IsAvailable ? DBMSType.MSSQL : GarraToPMModelConnection.Current.DbType)
        {
        }

        /// <summary>
        /// Creates a new instance of 
        /// <see cref="DbProviderConfiguration"/>.
        /// </summary>
        public DbProviderConfiguration(DBMSType dbType)
        {
            // Provider services are registered first. Interceptors are added only under an Azure
            // role or outside setup mode.
            _dbType = dbType;
            this.SetProviderServiceConfiguration();

            if (RoleEnvironment.IsAvailable || !BusinessObject.IsSetupMode)
            {
                SetInterceptor(dbType);
            }
        }

        #endregion

        #region Public properties

        protected DBMSType DbType
        {
            get { return _dbType; }
        }

        /// <summary>
        /// A new generator is returned on each access. MSSQL, WEBSQL and any other unlisted type
        /// get the SQL Server generator.
        /// </summary>
        public MigrationSqlGenerator MigrationGenerator
        {
            get
            {
                switch (DbType)
                {
                    case DBMSType.MSSQLCE:
                        return new System.Data.Entity.SqlServerCompact.SqlCeMigrationSqlGenerator();
                    case DBMSType.MYSQL:
                        return new Devart.Data.MySql.Entity.Migrations.MySqlEntityMigrationSqlGenerator();
                    case DBMSType.ORACLE10G:
                    case DBMSType.ORACLE11G:
                        return new Devart.Data.Oracle.Entity.Migrations.OracleEntityMigrationSqlGenerator();
                    default:
                        return new System.Data.Entity.SqlServer.SqlServerMigrationSqlGenerator();
                }
            }
        }
        #endregion

        #region Ef Interceptor

        /// <summary>
        /// Runs once per AppDomain, so only the dbType and role of the first instance that reaches
        /// here decide whether SchemaCommandInterceptor is added.
        /// </summary>
        void SetInterceptor(DBMSType dbType)
        {
            if (!_interceptorLoaded)
            {
                // The UTC interceptor is told whether the running application is the web access
                // application.
                DbInterception.Add(new DbUtcCommandInterceptor(PrineNex.Common.AppConfig.Application == PrineNex.Common.AppKeys.GARRATO_PM_APP_WEBACCESS));

                if (dbType == DBMSType.WEBSQL || RoleEnvironment.IsAvailable)
                {
                    DbInterception.Add(new SchemaCommandInterceptor());
                }

                _interceptorLoaded = true;
            }
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Explicitly loads the specified provider's services configuration.
        /// </summary>
        /// <param name="dbType"></param>
        public static void SetProviderServiceConfiguration(DBMSType dbType)
        {
            // The constructor has already run SetProviderServiceConfiguration and set the
            // provider's flag, so the explicit call below finds the flag set and registers nothing
            // further.
            DbProviderConfiguration providerConfig = new DbProviderConfiguration(dbType);
            providerConfig.SetProviderServiceConfiguration();
            // SQL CE already sets its own configuration in the constructor; other types make this
            // instance the one EF uses, so its registrations take effect.
            if (dbType != DBMSType.MSSQLCE)
            {
                DbConfiguration.SetConfiguration(providerConfig);
            }
        }

        #endregion

        #region Private methods
        private void SetProviderServiceConfiguration()
        {
            switch (DbType)
            {
                case DBMSType.MSSQLCE:
                    SetMsSQLCEProviderConfiguration();
                    break;
                case DBMSType.MYSQL:
                    SetMySQLProviderConfiguration();
                    break;
                case DBMSType.ORACLE10G:
                case DBMSType.ORACLE11G:
                    SetOracleProviderConfiguration();
                    break;
                case DBMSType.WEBSQL:
                    SetWebSQLProviderConfiguration();
                    break;
            }
        }

        /// <summary>
        /// Builds a separate DbConfiguration holding the CE provider services and makes it EF's
        /// configuration through the static DbConfiguration.SetConfiguration. The migration
        /// generator is still registered on this instance.
        /// </summary>
        private void SetMsSQLCEProviderConfiguration()
        {
            if (!_sqlCeServiceConfigurationLoaded)
            {
                const string invariantName = "System.Data.SqlServerCe.4.0";
                SetConfiguration(GetProviderConfiguration(invariantName, System.Data.Entity.SqlServerCompact.SqlCeProviderServices.Instance));
                SetMigrationSqlGenerator(invariantName);
                _sqlCeServiceConfigurationLoaded = true;
            }
        }

        private void SetMySQLProviderConfiguration()
        {
            if (!_mySqlServiceConfigurationLoaded)
            {
                // The Devart configuration object supplies both the provider invariant name and
                // the provider services instance.
                var cfg = new Devart.Data.MySql.Entity.MySqlEntityProviderServicesConfiguration();
                SetProviderServices(cfg.InvariantName, cfg.CreateProviderServices());
                SetMigrationSqlGenerator(cfg.InvariantName);
                _mySqlServiceConfigurationLoaded = true;
            }
        }

        private void SetOracleProviderConfiguration()
        {
            if (!_oracleServiceConfigurationLoaded)
            {
                var cfg = new Devart.Data.Oracle.Entity.OracleEntityProviderServicesConfiguration();
                SetProviderServices(cfg.InvariantName, cfg.CreateProviderServices());
                SetMigrationSqlGenerator(cfg.InvariantName);
                _oracleServiceConfigurationLoaded = true;
            }
        }

        private void SetWebSQLProviderConfiguration()
        {
            if (!_webSqlCeServiceConfigurationLoaded)
            {
                var cfg = new WebSqlProviderServicesConfiguration();
                SetProviderServices(cfg.InvariantName, cfg.CreateProviderServices());
                SetMigrationSqlGenerator(cfg.InvariantName);
                _webSqlCeServiceConfigurationLoaded = true;
            }
        }

        /// <summary>
        /// The lambda reads MigrationGenerator on demand, so each resolution gets a fresh generator
        /// for this instance's DbType.
        /// </summary>
        private void SetMigrationSqlGenerator(string invariantName)
        {
            SetMigrationSqlGenerator(invariantName, () => MigrationGenerator);
        }
        #endregion

        /// <summary>
        /// Clears the four provider flags so the next constructed configuration registers its
        /// provider again; the interceptor flag stays set. It then reaches EF's internal
        /// DbConfigurationManager by reflection, builds an internal AppConfig over an empty
        /// connection-string collection, and pushes it for dbContextType. The returned AppConfig
        /// must later be passed to RemoveOverrideConfiguration.
        /// </summary>
        public static object SetOverrideConfiguration(Type dbContextType)
        {
            _webSqlCeServiceConfigurationLoaded = false;
            _oracleServiceConfigurationLoaded = false;
            _mySqlServiceConfigurationLoaded = false;
            _sqlCeServiceConfigurationLoaded = false;
            Assembly assemblyEf = typeof(DbConfigurationLoadedEventArgs).Assembly;
            var efConfigManager = assemblyEf.GetType("System.Data.Entity.Infrastructure.DependencyResolution.DbConfigurationManager");
            Type efConfigManagerType = assemblyEf.GetType("System.Data.Entity.Internal.AppConfig");
            object configManager = efConfigManager.GetField("_configManager", BusinessObjectBindingFlags.StaticFields).GetValue(null);
            object appConfig = Activator.CreateInstance(efConfigManagerType, new ConnectionStringSettingsCollection());
            efConfigManager.GetMethod("PushConfiguration", BusinessObjectBindingFlags.InstanceMethods).Invoke(configManager, new object[] { appConfig, dbContextType });
            return appConfig;
        }

        /// <summary>
        /// Pops the AppConfig returned by SetOverrideConfiguration from the same internal manager.
        /// The provider flags are not restored.
        /// </summary>
        public static object RemoveOverrideConfiguration(object appConfig)
        {
            Assembly assemblyEf = typeof(DbConfigurationLoadedEventArgs).Assembly;
            var efConfigManager = assemblyEf.GetType("System.Data.Entity.Infrastructure.DependencyResolution.DbConfigurationManager");
            object configManager = efConfigManager.GetField("_configManager", BusinessObjectBindingFlags.StaticFields).GetValue(null);
            efConfigManager.GetMethod("PopConfiguration", BusinessObjectBindingFlags.InstanceMethods).Invoke(configManager, new object[] { appConfig });
            return appConfig;
        }

        #region Utility methods
        /// <summary>
        /// SetProviderServices is protected on DbConfiguration, and C# does not allow this class to
        /// call it on an instance of a sibling type. It is therefore invoked by reflection on a new
        /// SqlCeDbConfiguration.
        /// </summary>
        private DbConfiguration GetProviderConfiguration(string invariantName, System.Data.Entity.Core.Common.DbProviderServices service)
        {
            Type type = typeof(DbConfiguration);

            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

            SqlCeDbConfiguration cfg = new SqlCeDbConfiguration();
            var method = type.GetMethod("SetProviderServices", flags);
            method.Invoke(cfg, new object[] { invariantName, service });
            
            return cfg;
        }
        #endregion
    }

    /// <summary>
    /// Empty concrete subclass that lets GetProviderConfiguration create a DbConfiguration instance
    /// of its own.
    /// </summary>
    public class SqlCeDbConfiguration : DbConfiguration
    {

    }
}
