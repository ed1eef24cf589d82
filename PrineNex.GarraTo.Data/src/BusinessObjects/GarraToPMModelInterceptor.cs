/*
 * Hooks into Entity Framework command execution for one model. The callbacks that run before
 * execution do nothing. Each callback that runs after a non-query, reader or scalar command passes
 * that command's exception to one shared handler, whose body is empty.
 */
using System;
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	public class GarraToPMModelInterceptor : IDbCommandInterceptor
	{
		private readonly GarraToPMModel _model;

		public GarraToPMModelInterceptor( GarraToPMModel model )
		{
			_model = model;
		}

		public void NonQueryExecuting( DbCommand command, DbCommandInterceptionContext<int> interceptionContext )
        {
		}

        public void NonQueryExecuted( DbCommand command, DbCommandInterceptionContext<int> interceptionContext )
        {
			// The interception context's exception is null when the command succeeded.
			HandleResult( interceptionContext.Exception );
		}

        public void ReaderExecuting( DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext )
        {
        }

        public void ReaderExecuted( DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext )
        {
			HandleResult( interceptionContext.Exception );
		}

		public void ScalarExecuting( DbCommand command, DbCommandInterceptionContext<object> interceptionContext )
        {
		}

        public void ScalarExecuted( DbCommand command, DbCommandInterceptionContext<object> interceptionContext )
        {
			HandleResult( interceptionContext.Exception );
		}

		/// <summary>
		/// This is the single place that sees the outcome of all three command kinds.
		/// </summary>
		private void HandleResult( Exception exception )
		{
		}
	}
}
