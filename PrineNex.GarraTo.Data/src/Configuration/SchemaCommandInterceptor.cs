/*
 * Entity Framework command interceptor that removes every '[dbo].' qualifier from command text
 * before non-query, reader and scalar commands execute, so object names are sent unqualified.
 * DbProviderConfiguration registers it for WEBSQL or under an Azure role. The Executed callbacks
 * do nothing.
 */
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;

namespace PrineNex.GarraTo.Data.Configuration
{
    public class SchemaCommandInterceptor : IDbCommandInterceptor
    {
        public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
            // The replacement is plain text, so it also applies inside string literals within the
            // statement.
            command.CommandText = command.CommandText.Replace("[dbo].", "");
        }

        public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
            
        }

        public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            command.CommandText = command.CommandText.Replace("[dbo].", "");
        }

        public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            
        }

        public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
            command.CommandText = command.CommandText.Replace("[dbo].", "");
        }

        public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
            
        }
    }
}
