// Stands in for Devart dotConnect for MySQL (not available): the provider's invariant name as
// migrations look it up.
namespace Devart.Data.MySql.Entity.Migrations
{
	public static class MySqlConnectionInfo
	{
		public const string InvariantName = MySqlProviderFactory.InvariantName;
	}
}
