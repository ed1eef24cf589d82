// Stands in for the maker's framework PrineNex.Common (not available): the client of the maker's
// web SQL service (database type WEBSQL), a server that can't be had here. A plain stand-in: the
// names the library uses; every call to the service fails as an unreachable service does.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;

namespace PrineNex.Common.WebSqlClient
{
    public class WebSqlProviderServicesConfiguration
    {
        public string InvariantName
        {
            get { return PrineNex.Common.Data.SQL.DatabaseProviderNames.WEBSQL; }
        }

        public DbProviderServices CreateProviderServices()
        {
            throw new NotSupportedException("The web SQL service is not available.");
        }
    }
}

namespace PrineNex.Common.WebSqlClient.Web
{
    public class IQDbCommandClient
    {
        private readonly string _connectionString;

        public IQDbCommandClient(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void CheckConnection()
        {
            throw new PrineNex.Common.WebSqlClient.Sql.IQSqlException("The web SQL service is not available: " + _connectionString);
        }
    }
}

namespace PrineNex.Common.WebSqlClient.Sql
{
    public class IQSqlException : DbException
    {
        public IQSqlException(string message)
            : base(message)
        {
        }
    }
}
