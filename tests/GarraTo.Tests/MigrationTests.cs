using System;
using System.Globalization;
using System.Linq;
using MySqlConnector;
using PrineNex.Common.Data.SQL;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.BusinessObjects.Migration;
using PrineNex.GarraTo.Data.Configuration;
using Xunit;

namespace GarraTo.Tests
{
    /// <summary>
    /// D4: the upgrade of an 8.x database. The test builds its own database (it downgrades it), so
    /// it runs in the database collection and puts the fixture's connection back at the end.
    /// </summary>
    [Collection("Database")]
    public class MigrationTests
    {
        private static readonly CultureInfo English = CultureInfo.GetCultureInfo("en-US");

        // The 8.x description columns that 9.0 copies into Description and then drops.
        private static readonly string[][] OldDescriptionColumns =
        {
            new[] { "action", "Description" }, new[] { "budgetposition", "LongDescription" },
            new[] { "contact", "Notes" }, new[] { "document", "Note" },
            new[] { "mindmapnode", "LongDescription" }, new[] { "planning", "Description" },
            new[] { "planningreservation", "Description" }, new[] { "presetposition", "LongDescription" },
        };

        private readonly DatabaseFixture _db;

        public MigrationTests(DatabaseFixture db)
        {
            _db = db;
        }

        private static void Sql(MySqlConnection connection, string sql, params object[] values)
        {
            using (var command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }

        private static long Count(MySqlConnection connection, string sql, params object[] values)
        {
            using (var command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        private static void SetVersion(MySqlConnection connection, int major, int minor)
        {
            Sql(connection, "UPDATE `configuration` SET `Value` = @p0 WHERE `ConfigurationId` = @p1", major.ToString(), "d76aa177-a7a4-487c-8316-2f67c79f74cb");
            Sql(connection, "UPDATE `configuration` SET `Value` = @p0 WHERE `ConfigurationId` = @p1", minor.ToString(), "6136713a-f7d7-4fd6-90ba-179e2d0ebab3");
        }

        private static long ColumnCount(MySqlConnection connection, string table, string column)
        {
            return Count(connection, "SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @p0 AND COLUMN_NAME = @p1", table, column);
        }

        [Fact]
        public void D4_Migrator_UpgradesAn8xDatabaseToLatest()
        {
            string name = "garrato_migrate_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var config = new DatabaseConfiguration(DatabaseFixture.Server + name, DBMSType.MYSQL);
            GarraToPMModelConnection.SetInstance(config.ConnectionString, DBMSType.MYSQL);
            try
            {
                using (var model = new GarraToPMModel())
                    model.CreateDatabase();
                using (var model = new GarraToPMModel())
                    model.InitializeDatabase(English);

                using (var connection = new MySqlConnection(config.ConnectionString))
                {
                    connection.Open();
                    // An 8.3 database: old version, no document folders, the 9.0 columns missing
                    // and the old description columns still there.
                    SetVersion(connection, 8, 3);
                    Sql(connection, "DROP TABLE `documentfolder`");
                    Sql(connection, "ALTER TABLE `document` DROP COLUMN `IsFileLink`, DROP COLUMN `FileName`");
                    Sql(connection, "ALTER TABLE `planningreservation` DROP COLUMN `IsCustomCostPerHour`");
                    foreach (var column in OldDescriptionColumns)
                        Sql(connection, "ALTER TABLE `" + column[0] + "` ADD COLUMN `" + column[1] + "` LONGTEXT NULL, ADD COLUMN `" + column[1] + "RTF` LONGTEXT NULL");
                }

                var migrator = new GarraToPMModelMigrator(config, new GarraToPMModelMigrationConfiguration(), TimeZoneInfo.Utc, English, new string[0]);
                Assert.Equal(new Version(8, 3), migrator.GetLatestDatabaseVersion());
                Assert.Equal(new[] { "Migration_9_0" }, migrator.GetPendingMigrationsToLatest().Select(m => m.GetType().Name));

                migrator.UpdateToLatest();

                Assert.Equal(new Version(9, 0), migrator.GetLatestDatabaseVersion());
                Assert.Empty(migrator.GetPendingMigrationsToLatest());
                using (var connection = new MySqlConnection(config.ConnectionString))
                {
                    connection.Open();
                    Assert.Equal(1, ColumnCount(connection, "document", "IsFileLink"));
                    Assert.Equal(1, ColumnCount(connection, "planningreservation", "IsCustomCostPerHour"));
                    Assert.Equal(1, ColumnCount(connection, "documentfolder", "FolderPath"));
                    Assert.Equal(0, ColumnCount(connection, "action", "Description"));
                }
            }
            finally
            {
                using (var model = new GarraToPMModel())
                    model.Database.Delete();
                GarraToPMModelConnection.SetInstance(_db.ConnectionString, DBMSType.MYSQL);
                BusinessObjectCache.ReloadCache();
            }
        }
    }
}
