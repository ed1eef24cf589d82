using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Sql;
using System.Data.Entity.Migrations.History;
using System.Data.Entity.SqlServer;
using Devart.Data.Oracle.Entity.Migrations;
using Devart.Data.MySql.Entity.Migrations;

namespace PrineNex.GarraTo.Data.BusinessObjects.Migration
{
  /// <summary>
  /// This class specifies custom configuration for automatic migrations
  /// </summary>
  public class GarraToPMModelMigrationConfiguration
  {
    /// <summary>
    /// List of SQL generators based on invariant name
    /// </summary>
    private Dictionary<string, MigrationSqlGenerator> SqlGenerators { get; set; }

    /// <summary>
    /// Constructor
    /// </summary>
    public GarraToPMModelMigrationConfiguration()
    {
      // Keys are ADO.NET provider invariant names, compared case-sensitively with the default
      // comparer, so the provider name passed in must match exactly.
      SqlGenerators = new Dictionary<string, MigrationSqlGenerator>();
      SqlGenerators.Add("System.Data.SqlClient", new SqlServerMigrationSqlGenerator());
      // Add throws on a duplicate key, so each provider may be registered only once.
      SqlGenerators.Add(OracleConnectionInfo.InvariantName, new OracleEntityMigrationSqlGenerator());
      SqlGenerators.Add(MySqlConnectionInfo.InvariantName, new MySqlEntityMigrationSqlGenerator());
    }

    /// <summary>
    /// Return SQL generator for the specified provider
    /// </summary>
    /// <param name="providerName">Provider name</param>
    public MigrationSqlGenerator GetSqlGenerator(string providerName)
    {
      // A null provider name makes ContainsKey throw ArgumentNullException instead of returning
      // null.
      if (SqlGenerators.ContainsKey(providerName))
      {
        return SqlGenerators[providerName];
      }

      // Unknown providers get no generator, so callers must handle null themselves.
      return null;
    }
  }
}
