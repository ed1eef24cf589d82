/*
 * Checks the database upgrade on throwaway MySQL/MariaDB databases. Create83Database builds a
 * fresh database through the model library, then uses raw SQL to turn it into the 8.3 layout. Each
 * test runs a migrator against that database and calls Drop in a finally block. The small Scalar
 * and Sql helpers both prepare the old schema and inspect the result through information_schema,
 * so the checks read the real tables rather than the model. Create83Database points the shared
 * model connection at the new database, so Drop must point it back at the fixture's database and
 * reload the business object cache before other tests in the collection run.
 */
using System;
using System.Data.Common;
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
    /// The upgrade of an 8.x database. The test builds its own database (it downgrades it), so
    /// it runs in the database collection and puts the fixture's connection back at the end.
    /// </summary>
    [Collection("Database")]
    public class MigrationTests
    {
        /// <summary>
        /// A fixed culture is handed to InitializeDatabase and to the migrator, so the run doesn't
        /// depend on the culture of the machine running the tests.
        /// </summary>
        private static readonly CultureInfo English = CultureInfo.GetCultureInfo("en-US");

        // The 8.x description columns that 9.0 copies into Description and then drops.
        private static readonly string[][] OldDescriptionColumns =
        {
            new[] { "action", "Description" }, new[] { "budgetposition", "LongDescription" },
            new[] { "contact", "Notes" }, new[] { "document", "Note" },
            new[] { "mindmapnode", "LongDescription" }, new[] { "planning", "Description" },
            new[] { "planningreservation", "Description" }, new[] { "presetposition", "LongDescription" },
        };

        /// <summary>
        /// This is the shared fixture of the Database collection. Only its ConnectionString is
        /// used, in Drop, to restore the model connection.
        /// </summary>
        private readonly DatabaseFixture _db;

        public MigrationTests(DatabaseFixture db)
        {
            _db = db;
        }

        private static object Scalar(MySqlConnection connection, string sql, params object[] values)
        {
            using (var command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Reuses Scalar for statements whose result doesn't matter, such as UPDATE, ALTER TABLE
        /// and DROP DATABASE.
        /// </summary>
        private static void Sql(MySqlConnection connection, string sql, params object[] values)
        {
            Scalar(connection, sql, values);
        }

        /// <summary>
        /// Writes major to one configuration row and minor to the other; the migrator reads these
        /// rows as the database version. The second test shows that once the minor row's id is
        /// changed, the version can no longer be read.
        /// </summary>
        private static void SetVersion(MySqlConnection connection, int major, int minor)
        {
            Sql(connection, "UPDATE `configuration` SET `Value` = @p0 WHERE `ConfigurationId` = @p1", major.ToString(), "d76aa177-a7a4-487c-8316-2f67c79f74cb");
            Sql(connection, "UPDATE `configuration` SET `Value` = @p0 WHERE `ConfigurationId` = @p1", minor.ToString(), "6136713a-f7d7-4fd6-90ba-179e2d0ebab3");
        }

        /// <summary>
        /// information_schema holds one row per column, so this returns 1 when the column exists
        /// and 0 when it doesn't. DATABASE() limits the lookup to the database this connection
        /// opened.
        /// </summary>
        private static long ColumnCount(MySqlConnection connection, string table, string column)
        {
            return Convert.ToInt64(Scalar(connection, "SELECT COUNT(*) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @p0 AND COLUMN_NAME = @p1", table, column));
        }

        /// <summary>
        /// Creates and initialises a database of its own through the library, then turns it into an
        /// 8.3 one with plain SQL: old version, no document folders, the 9.0 columns missing and
        /// the old description columns there.
        /// </summary>
        private static DatabaseConfiguration Create83Database(string name)
        {
            var config = new DatabaseConfiguration(DatabaseFixture.Server + name, DBMSType.MYSQL);
            // The shared model connection now targets the new database, and the GarraToPMModel
            // instances below are created after this switch. Drop points it back at the fixture
            // afterwards.
            GarraToPMModelConnection.SetInstance(config.ConnectionString, DBMSType.MYSQL);
            using (var model = new GarraToPMModel())
                model.CreateDatabase();
            // A second model, created once the database exists, fills it with initial data in the
            // fixed culture.
            using (var model = new GarraToPMModel())
                model.InitializeDatabase(English);

            using (var connection = Open(config))
            {
                // At version 8.3, Migration_9_0 is the only pending migration, as the first test
                // asserts.
                SetVersion(connection, 8, 3);
                // Removes the structures the 9.0 upgrade is expected to add: the documentfolder
                // table, the document's IsFileLink and FileName columns, and the reservation's
                // IsCustomCostPerHour column. The first test checks afterwards that IsFileLink and
                // IsCustomCostPerHour exist again.
                Sql(connection, "DROP TABLE `documentfolder`");
                Sql(connection, "ALTER TABLE `document` DROP COLUMN `IsFileLink`, DROP COLUMN `FileName`");
                Sql(connection, "ALTER TABLE `planningreservation` DROP COLUMN `IsCustomCostPerHour`");
                // Adds each old column together with an RTF twin, for example contact.Notes and
                // contact.NotesRTF. The names come from the fixed array, so they are concatenated
                // into the SQL rather than bound as parameters.
                foreach (var column in OldDescriptionColumns)
                    Sql(connection, "ALTER TABLE `" + column[0] + "` ADD COLUMN `" + column[1] + "` LONGTEXT NULL, ADD COLUMN `" + column[1] + "RTF` LONGTEXT NULL");
            }
            return config;
        }

        /// <summary>
        /// Opens a raw connection outside the model; every caller disposes it with using.
        /// </summary>
        private static MySqlConnection Open(DatabaseConfiguration config)
        {
            var connection = new MySqlConnection(config.ConnectionString);
            connection.Open();
            return connection;
        }

        // Dropped with plain SQL: EF's Delete skips a database that lacks a table of the model.
        private void Drop(DatabaseConfiguration config)
        {
            // connection.Database is the database named in config, so this removes exactly the
            // database the test created.
            using (var connection = Open(config))
                Sql(connection, "DROP DATABASE `" + connection.Database + "`");
            // The migrator leaves setup mode on for the setup program that runs it; the setup ends here.
            PrineNex.Common.Data.BusinessObjects.BusinessObject.IsSetupMode = false;
            // Only after the model points at the fixture's database again is the cache reloaded,
            // so cached business objects come from that database and not from the dropped one.
            GarraToPMModelConnection.SetInstance(_db.ConnectionString, DBMSType.MYSQL);
            BusinessObjectCache.ReloadCache();
        }

        private static GarraToPMModelMigrator Migrator(DatabaseConfiguration config)
        {
            return new GarraToPMModelMigrator(config, new GarraToPMModelMigrationConfiguration(), TimeZoneInfo.Utc, English, new string[0]);
        }

        [Fact]
        public void Migrator_UpgradesAn8xDatabaseToLatest()
        {
            // An eight-hex-character suffix gives each run its own database name, for example
            // garrato_migrate_1a2b3c4d, so runs don't collide on one name.
            var config = Create83Database("garrato_migrate_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // Drop runs in finally, so the database is removed and the shared connection restored
            // even when an assertion fails.
            try
            {
                string documentId = Guid.NewGuid().ToString();
                using (var connection = Open(config))
                {
                    // An 8.3 project document below the project's document root, with an old note.
                    string projectId = Scalar(connection, "SELECT `ProjectId` FROM `project` WHERE `Name` = @p0", "Exhibition").ToString();
                    // The assertions after the upgrade expect the path
                    // /docs/exhibition/plans/hall.pdf to end up as file name hall.pdf. Its folder
                    // should be plans, and that folder's parent should carry this root path.
                    Sql(connection, "UPDATE `project` SET `DocumentFolder` = @p0 WHERE `ProjectId` = @p1", "/docs/exhibition", projectId);
                    // @p5 is bound to three columns, including DocumentFolderId, while the
                    // documentfolder table doesn't exist. The old Note column holds the text that
                    // must reach Description.
                    Sql(connection, "INSERT INTO `document` (`DocumentId`, `ProjectId`, `FileType`, `Path`, `Note`, `IsInternetLink`, `CreatedByContactId`, `CreatedDate`, `ChangedByContactId`, `ChangedDate`, `DocumentFolderId`) VALUES (@p0, @p1, @p2, @p3, @p4, 0, @p5, @p6, @p5, @p6, @p5)",
                        documentId, projectId, "pdf", "/docs/exhibition/plans/hall.pdf", "Stand plan", Guid.Empty.ToString(), new DateTime(2015, 3, 1, 12, 0, 0));
                    // With no WHERE clause every contact gets the note, so the LIMIT 1 check after
                    // the upgrade can read any contact.
                    Sql(connection, "UPDATE `contact` SET `Notes` = @p0", "Key account");
                }

                var migrator = Migrator(config);
                // Before the run, the migrator reads back the 8.3 written by SetVersion.
                Assert.Equal(new Version(8, 3), migrator.GetLatestDatabaseVersion());
                // Pending migrations are compared by type name only.
                Assert.Equal(new[] { "Migration_9_0" }, migrator.GetPendingMigrationsToLatest().Select(m => m.GetType().Name));

                migrator.UpdateToLatest();

                // After the run the stored version is 9.0 and nothing remains pending.
                Assert.Equal(new Version(9, 0), migrator.GetLatestDatabaseVersion());
                Assert.Empty(migrator.GetPendingMigrationsToLatest());
                using (var connection = Open(config))
                {
                    // A count of 1 means a 9.0 column was added back. A count of 0 means an old
                    // description column or its RTF twin was dropped.
                    Assert.Equal(1, ColumnCount(connection, "document", "IsFileLink"));
                    Assert.Equal(1, ColumnCount(connection, "planningreservation", "IsCustomCostPerHour"));
                    Assert.Equal(0, ColumnCount(connection, "action", "Description"));
                    Assert.Equal(0, ColumnCount(connection, "document", "NoteRTF"));
                    // The document now sits in folder "plans" below the project's root folder,
                    // and its note and the contact's notes moved to Description.
                    Assert.Equal("hall.pdf", Scalar(connection, "SELECT `FileName` FROM `document` WHERE `DocumentId` = @p0", documentId));
                    Assert.Equal("plans", Scalar(connection, "SELECT f.`FolderName` FROM `document` d JOIN `documentfolder` f ON f.`DocumentFolderId` = d.`DocumentFolderId` WHERE d.`DocumentId` = @p0", documentId));
                    // The parent of the plans folder is the root folder, whose path is the
                    // project's old document folder.
                    Assert.Equal("/docs/exhibition", Scalar(connection, "SELECT r.`FolderPath` FROM `document` d JOIN `documentfolder` f ON f.`DocumentFolderId` = d.`DocumentFolderId` JOIN `documentfolder` r ON r.`DocumentFolderId` = f.`ParentDocumentFolderId` WHERE d.`DocumentId` = @p0", documentId));
                    Assert.Equal("Stand plan", Scalar(connection, "SELECT t.`Text` FROM `document` d JOIN `description` t ON t.`DescriptionId` = d.`DescriptionId` WHERE d.`DocumentId` = @p0", documentId));
                    Assert.Equal("Key account", Scalar(connection, "SELECT t.`Text` FROM `contact` c JOIN `description` t ON t.`DescriptionId` = c.`DescriptionId` LIMIT 1"));
                }
            }
            finally
            {
                Drop(config);
            }
        }

        [Fact]
        public void Migrator_RefusesVersionsItCannotUpgrade()
        {
            var config = Create83Database("garrato_migrate_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            try
            {
                // The migrator is created before the version changes below, and each later call
                // sees the new value. It therefore reads the version from the database on every
                // call.
                var migrator = Migrator(config);
                using (var connection = Open(config))
                {
                    // Below 8.0 the upgrade refuses to start, and nothing is changed.
                    SetVersion(connection, 7, 9);
                    // Assert.Throws matches only the exact type System.Exception, not a subclass;
                    // the message prefix is what tells the refusal cases apart.
                    Assert.StartsWith("Major db version", Assert.Throws<Exception>(() => migrator.GetPendingMigrationsToLatest()).Message);
                    Assert.Throws<Exception>(() => migrator.UpdateToLatest());
                    // The version is still 7.9 and IsFileLink still doesn't exist, so the refusal
                    // came before any schema change.
                    Assert.Equal(new Version(7, 9), migrator.GetLatestDatabaseVersion());
                    Assert.Equal(0, ColumnCount(connection, "document", "IsFileLink"));

                    // A database newer than the code has nothing pending.
                    SetVersion(connection, 10, 0);
                    // Version 10.0 is above every migration the code knows, so the list is empty
                    // and nothing is thrown.
                    Assert.Empty(migrator.GetPendingMigrationsToLatest());

                    // Without the minor version row the version is unknown.
                    string other = Guid.NewGuid().ToString();
                    // The minor version row moves to a new id, so the lookup by the fixed id finds
                    // nothing. GetLatestDatabaseVersion then gives null, while the pending list
                    // throws.
                    Sql(connection, "UPDATE `configuration` SET `ConfigurationId` = @p0 WHERE `ConfigurationId` = @p1", other, "6136713a-f7d7-4fd6-90ba-179e2d0ebab3");
                    Assert.Null(migrator.GetLatestDatabaseVersion());
                    Assert.StartsWith("Setup can't read", Assert.Throws<Exception>(() => migrator.GetPendingMigrationsToLatest()).Message);
                }

                // The backup is SQL Server's: MariaDB refuses its BACKUP statement, and the
                // personal edition's upgrade can't read a MariaDB connection string.
                Assert.ThrowsAny<DbException>(() => GarraToPMModelMigrator.MakeBackup(System.IO.Path.GetTempPath(), "garrato", config));
                Assert.Throws<ArgumentException>(() => migrator.UpdatePersonalEdition());
            }
            finally
            {
                Drop(config);
            }
        }
    }
}
