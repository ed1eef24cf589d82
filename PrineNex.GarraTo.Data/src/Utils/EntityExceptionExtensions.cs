using Devart.Data.MySql;
using Devart.Data.Oracle;
using System;
using System.Data.Entity.Core;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using PrineNex.Common.WebSqlClient.Sql;

namespace PrineNex.GarraTo.Data.Utils
{
    public static class EntityExceptionExtensions
    {
        /// <summary>
        /// Prüft ob der übergebene Exception-Typ ein Datenbanktyp ist
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static Boolean IsDbException(this Exception ex)
        {
            // Es MUSS zuerst System.Data.Entity.Core.EntityException abgeprüft werden - alles andere ist falsch und verursacht laufzeitabbruch
            return ex is EntityException || ex is MySqlException || ex is IQSqlException || ex is OracleException || (ex is SqlException && !((ex as SqlException).Class < 20));
        }

        /// <summary>
        /// Prüft ob der übergebene Exception-Typ ein Datenbanktyp ist
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static Boolean IsDbUpdateException(this Exception ex)
        {
            // Any SqlException counts here, whatever its severity.
            return ex is DbUpdateException || ex is UpdateException || ex is MySqlException || ex is OracleException || ex is SqlException;
        }

        public static Boolean IsInvalidDbObjectException(this Exception ex)
        {
            var sqlException = (ex as SqlException);

            if (sqlException != null && sqlException.Message != null)
            {
                // Matches the message text in German or English only, ignoring case, so other
                // server languages are not recognised.
                if (sqlException.Message.ToLower().Contains("ungültiger objektname") || sqlException.Message.ToLower().Contains("invalid object name"))
                {
                    return true;
                }
            }
           
            return false;
        }
    }
}
