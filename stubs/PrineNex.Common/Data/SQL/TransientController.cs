// Stands in for the maker's framework PrineNex.Common (not available): retries database work that failed for a transient reason.
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading;

namespace PrineNex.Common.Data.SQL.SQLTransientFaultHandling
{
    public static class TransientController
    {
        public const int RetryCount = 3;
        public static readonly TimeSpan RetryDelay = TimeSpan.FromMilliseconds(500);

        // SQL Server / Azure error numbers that mean "try again": throttling, failover, deadlock, timeout.
        private static readonly int[] _transientSqlErrors = { -2, 20, 64, 233, 1205, 10053, 10054, 10060, 10928, 10929, 40143, 40197, 40501, 40613, 49918, 49919, 49920 };

        public static T ExecuteAction<T>(Func<T> action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return action();
                }
                catch (Exception ex)
                {
                    if (attempt >= RetryCount || !IsTransient(ex))
                        throw;
                }
                Thread.Sleep(TimeSpan.FromMilliseconds(RetryDelay.TotalMilliseconds * attempt));
            }
        }

        public static bool IsTransient(Exception exception)
        {
            for (var ex = exception; ex != null; ex = ex.InnerException)
            {
                if (ex is TimeoutException)
                    return true;

                var sqlException = ex as SqlException;
                if (sqlException != null)
                {
                    foreach (SqlError error in sqlException.Errors)
                        if (Array.IndexOf(_transientSqlErrors, error.Number) >= 0)
                            return true;
                    return false;
                }

                // Other ADO.NET providers (MySqlConnector among them) say so through IsTransient.
                var dbException = ex as DbException;
                if (dbException != null)
                {
                    var property = dbException.GetType().GetProperty("IsTransient");
                    if (property != null && property.PropertyType == typeof(bool))
                        return (bool)property.GetValue(dbException, null);
                }
            }
            return false;
        }
    }
}
