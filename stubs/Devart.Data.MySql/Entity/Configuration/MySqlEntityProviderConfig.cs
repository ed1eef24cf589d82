// Stands in for Devart dotConnect for MySQL (not available): the provider's process-wide
// settings that the data model sets.
namespace Devart.Data.MySql.Entity.Configuration
{
	public sealed class MySqlEntityProviderConfig
	{
		private static readonly MySqlEntityProviderConfig _instance = new MySqlEntityProviderConfig();

		private MySqlEntityProviderConfig()
		{
			DmlOptions = new DmlOptions();
		}

		public static MySqlEntityProviderConfig Instance
		{
			get { return _instance; }
		}

		public DmlOptions DmlOptions { get; private set; }
	}

	public sealed class DmlOptions
	{
		internal DmlOptions()
		{
			BatchUpdates = new BatchUpdatesOptions();
		}

		public BatchUpdatesOptions BatchUpdates { get; private set; }
	}

	public sealed class BatchUpdatesOptions
	{
		/// <summary>
		/// Whether several modifications may share one command. This provider sends every insert,
		/// update and delete as its own command, so it behaves as with Enabled = false either way.
		/// </summary>
		public bool Enabled { get; set; }
	}
}
