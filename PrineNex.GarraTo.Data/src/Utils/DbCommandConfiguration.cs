using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Telemetry;
using PrineNex.GarraTo.Data.Configuration;

namespace PrineNex.GarraTo.Data.Utils
{
    /// <summary>
    /// Konfiguriert die SQL-Befehle.
    /// </summary>
    internal static class DbCommandConfiguration
    {
        #region Constants
        /// <summary>
        /// Standardwert für den CommandTimeout in Sekunden (3 Stunden).
        /// </summary>
        private static int DEFAULT_TIMEOUT = 60*60*3;
        #endregion

        #region Methods
        /// <summary>
        /// Setzt den CommandTimeout des ObjectContext auf 3 Stunden hoch um lange Befehle zu ermöglichen.
        /// </summary>
        /// <param name="context">Die DbContext-Instanz dessen ObjectContext konfiguriert werden soll.</param>
        /// <param name="dbconfig">Die aktive Datenbankkonfiguration.</param>
        internal static void SetCommandTimeout(DbContext context, DatabaseConfiguration dbconfig)
        {
            SetCommandTimeout(context, DEFAULT_TIMEOUT, dbconfig);
        }

        /// <summary>
        /// Setzt den CommandTimeout des ObjectContext auf den angegebenen Wert um lange Befehle zu ermöglichen.
        /// </summary>
        /// <param name="context">Die DbContext-Instanz dessen ObjectContext konfiguriert werden soll.</param>
        /// <param name="timeoutSeconds">Wert für den Timeout in Sekunden.</param>
        /// <param name="dbconfig">Die aktive Datenbankkonfiguration.</param>
        private static void SetCommandTimeout(DbContext context, int timeoutSeconds, DatabaseConfiguration dbconfig)
        {
            // SQL Server CE is skipped, and its commands keep their default timeout.
            if(dbconfig.DbType != DBMSType.MSSQLCE)
                ((IObjectContextAdapter)context).ObjectContext.CommandTimeout = timeoutSeconds;
        }

        /// <summary>
        /// Setzt den CommandTimeout des DbCommands auf 3 Stunden hoch.
        /// </summary>
        /// <param name="command">Zu konfigurierender DbCommand. </param>
        /// <param name="dbconfig">Die aktiive Datenbankkonfiguration.</param>
        internal static void SetCommandTimeout(this DbCommand command, DatabaseConfiguration dbconfig)
        {
            SetCommandTimeout(command, DEFAULT_TIMEOUT, dbconfig);
        }
        
        /// <summary>
        /// Setzt den CommandTimeout des DbCommands auf den angegebenen Wert.
        /// </summary>
        /// <param name="command">Zu konfigurierender DbCommand. </param>
        /// <param name="timeoutSeconds">Der Wert des zu setztenden timeouts.</param>
        /// <param name="dbconfig">Die aktiive Datenbankkonfiguration.</param>
        private static void SetCommandTimeout(DbCommand command, int timeoutSeconds, DatabaseConfiguration dbconfig)
        {
            // A failure to set the timeout is only logged and the command runs with its existing
            // timeout; a null dbconfig throws inside the try and is logged as well.
            try
            {
                if (dbconfig.DbType != DBMSType.MSSQLCE)
                    command.CommandTimeout = timeoutSeconds;
            }
            catch (System.Exception ex)
            {
                FileLogger.Write("Can't set connection timeout on " + dbconfig.DbType);
                FileLogger.Write(ex.Message);
            }
        }
        #endregion
    }
}
