// Stands in for Devart dotConnect for Oracle (not available): the provider's process-wide
// settings the data model sets; they are kept for an Oracle provider, none runs here.
namespace Devart.Data.Oracle.Entity.Configuration
{
	public sealed class OracleEntityProviderConfig
	{
		private static readonly OracleEntityProviderConfig _instance = new OracleEntityProviderConfig();

		private OracleEntityProviderConfig()
		{
			DmlOptions = new DmlOptions();
			DatabaseScript = new DatabaseScriptOptions();
			Workarounds = new WorkaroundsOptions();
		}

		public static OracleEntityProviderConfig Instance
		{
			get { return _instance; }
		}

		public DmlOptions DmlOptions { get; private set; }

		public DatabaseScriptOptions DatabaseScript { get; private set; }

		public WorkaroundsOptions Workarounds { get; private set; }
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
		public bool Enabled { get; set; }
	}

	public sealed class DatabaseScriptOptions
	{
		internal DatabaseScriptOptions()
		{
			ForeignKey = new ForeignKeyScriptOptions();
		}

		public ForeignKeyScriptOptions ForeignKey { get; private set; }
	}

	public sealed class ForeignKeyScriptOptions
	{
		/// <summary>Whether a created foreign key also gets an index on its columns.</summary>
		public bool IndexCreation { get; set; } = true;
	}

	public sealed class WorkaroundsOptions
	{
		/// <summary>Whether the SQL Server schema name "dbo" in a model is left out of Oracle names.</summary>
		public bool IgnoreDboSchemaName { get; set; }

		/// <summary>Whether column type names keep the casing of older provider versions.</summary>
		public bool ColumnTypeCasingConventionCompatibility { get; set; } = true;
	}
}
