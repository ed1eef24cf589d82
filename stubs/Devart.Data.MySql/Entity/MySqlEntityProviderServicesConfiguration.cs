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
		/// The provider services; creating them also registers the ADO.NET factory with
		/// DbProviderFactories under <see cref="InvariantName"/>.
		/// </summary>
		public DbProviderServices CreateProviderServices()
		{
			MySqlProviderFactory.Register();
			return MySqlEntityProviderServices.Instance;
		}
	}
}
