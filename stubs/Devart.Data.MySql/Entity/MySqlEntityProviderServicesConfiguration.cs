// Stands in for Devart dotConnect for MySQL (not available): what a DbConfiguration needs to
// register the provider: its invariant name and its services.
using System.Data.Entity.Core.Common;

namespace Devart.Data.MySql.Entity
{
	public class MySqlEntityProviderServicesConfiguration
	{
		public string InvariantName
		{
			get { return MySqlProviderFactory.InvariantName; }
		}

		/// <summary>
		/// The provider services. The ADO.NET factory is registered with DbProviderFactories by the
		/// framework's DatabaseProviderFactories.RegisterDBProviders.
		/// </summary>
		public DbProviderServices CreateProviderServices()
		{
			return MySqlEntityProviderServices.Instance;
		}
	}
}
