/*
 * Creates one database per test run for every class in the Database collection. The fixture points
 * the process-wide connection at a randomly named database, creates its schema, fills it with
 * English defaults and reloads the business object cache, then drops the database when the
 * collection is done. The tests check saving and loading of encrypted connection settings, the
 * tables, views and routines the schema holds, the default rows and templates, and an add, read,
 * change and delete cycle through separate model instances. Further tests show that Refresh picks
 * up changes made by plain SQL and that the cache only sees new rows after ReloadCache. Rows the
 * tests add carry distinct names, since all of them share one database.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Exceptions;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Configuration;
using Xunit;

// The library keeps process-wide state (AppConfig, the current contact, the Razor engine), so the
// test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarraTo.Tests
{
    /// <summary>
    /// One fresh database per test run on the MariaDB that .ci/run starts: created and initialised
    /// through the library, dropped at the end. Tests join it with [Collection("Database")].
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        /// <summary>
        /// The prefix ends with "Database=" so that appending a name yields a full connection
        /// string; the schema test reuses it to reach a second database on the same server.
        /// </summary>
        public const string Server = "Server=127.0.0.1;Port=3306;User Id=garrato;Password=garrato;Database=";

        public string DatabaseName { get; private set; }

        /// <summary>
        /// Built on every read from the prefix and the current DatabaseName.
        /// </summary>
        public string ConnectionString { get { return Server + DatabaseName; } }

        public DatabaseFixture()
        {
            // Guid "N" gives 32 hex digits without dashes; the first 8 make a name of the fixed
            // prefix followed by 8 hex digits, so runs on one server do not collide.
            DatabaseName = "garrato_test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The connection is set process-wide before any model is built, since the
            // GarraToPMModel instances below are created without a configuration.
            GarraToPMModelConnection.SetInstance(ConnectionString, DBMSType.MYSQL);
            // Creation and initialisation use separate model instances; initialising with en-US
            // fills the English default names and counts the tests check.
            using (var model = new GarraToPMModel())
                model.CreateDatabase();
            using (var model = new GarraToPMModel())
                model.InitializeDatabase(CultureInfo.GetCultureInfo("en-US"));
            // The cache is reloaded so cached lookups come from the new database.
            BusinessObjectCache.ReloadCache();
        }

        public void Dispose()
        {
            // The shared connection is pointed at the fixture's database again before deletion, so
            // the drop hits this database whatever connection the tests left set.
            GarraToPMModelConnection.SetInstance(ConnectionString, DBMSType.MYSQL);
            using (var model = new GarraToPMModel())
                model.Database.Delete();
        }
    }

    /// <summary>
    /// The name must match the Collection attributes exactly; xUnit then builds one DatabaseFixture
    /// for all those classes and disposes it after the last one.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }

    [Collection("Database")]
    public class DatabaseTests
    {
        private readonly DatabaseFixture _db;

        /// <summary>
        /// xUnit passes in the collection's single fixture instance.
        /// </summary>
        public DatabaseTests(DatabaseFixture db)
        {
            _db = db;
        }

        /// <summary>
        /// Runs a scalar SQL query; MySQL returns COUNT(*) as BIGINT, hence long.
        /// </summary>
        private static long Count(GarraToPMModel model, string sql)
        {
            return model.Database.SqlQuery<long>(sql).Single();
        }

        [Fact]
        public void Connect_SavedSettingsLoadBack_WrongPasswordFails()
        {
            // the settings file holds the connection string encrypted; loading decrypts it
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // A fresh temp folder holds the settings file, so SaveToFile cannot meet a file left
            // by another run.
            Directory.CreateDirectory(folder);
            new DatabaseConfiguration(_db.ConnectionString, DBMSType.MYSQL).SaveToFile(folder);
            // The file is split on ";;;" and its second field, the stored connection string, must
            // not show the plain credentials; indexing [1] throws if the separator is missing.
            Assert.DoesNotContain("garrato", File.ReadAllText(Path.Combine(folder, "connect.info")).Split(new[] { ";;;" }, StringSplitOptions.None)[1]);
            // Settings loaded back from the file must connect and leave the shared state
            // connected.
            Assert.True(GarraToPMModelConnection.Connect(DatabaseConfiguration.LoadFromFile(Path.Combine(folder, "connect.info")), false));
            Assert.True(GarraToPMModelConnection.IsConnected);

            // The bad settings differ from the good ones only in the password.
            var wrong = new DatabaseConfiguration(_db.ConnectionString.Replace("Password=garrato", "Password=wrong"), DBMSType.MYSQL);
            // EF reports a database it can't log in to as missing.
            Assert.Throws<DatabaseNotExistsException>(() => GarraToPMModelConnection.Connect(wrong, false));
            // A failed Connect leaves the shared state disconnected.
            Assert.False(GarraToPMModelConnection.IsConnected);
        }

        [Fact]
        public void Create_ObjectsExist_ExistingDatabaseFails()
        {
            using (var model = new GarraToPMModel())
            {
                Assert.True(model.TableExists<Project>());
                // More than 80 base tables must exist in this schema, counted through
                // information_schema.
                Assert.True(Count(model, "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE'") > 80);
                // The three named views and the two stored routines below must all exist.
                Assert.True(Count(model, "SELECT COUNT(*) FROM information_schema.VIEWS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME IN ('ProjectView', 'ActionView', 'DocumentCountView')") == 3);
                Assert.True(Count(model, "SELECT COUNT(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_NAME IN ('GetProject', 'GetPermissions')") == 2);
                // CreateDatabase on a database that already holds the schema throws
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => model.CreateDatabase());

                // An empty schema holds no tables.
                string empty = _db.DatabaseName + "_empty";
                // The extra schema name builds on the fixture's random name, so it is unique per
                // run; backticks quote it as a MySQL identifier.
                model.Database.ExecuteSqlCommand("CREATE DATABASE `" + empty + "`");
                try
                {
                    // This model gets an explicit configuration, so it reads the empty schema
                    // while the shared connection still points at the fixture.
                    using (var emptyModel = new GarraToPMModel(new DatabaseConfiguration(DatabaseFixture.Server + empty, DBMSType.MYSQL)))
                        Assert.False(emptyModel.TableExists<Project>());
                }
                finally
                {
                    // Dropped in finally so a failed assertion leaves no stray schema behind.
                    model.Database.ExecuteSqlCommand("DROP DATABASE `" + empty + "`");
                }
            }
        }

        [Fact]
        public void Initialize_DefaultsAreThere()
        {
            using (var model = new GarraToPMModel())
            {
                // These rows come from InitializeDatabase with en-US; the exact counts below
                // change whenever the default data does.
                Assert.Contains(model.GetQueryable<Category>().ToList(), c => c.Name == "Recurring Project");
                Assert.True(model.GetQueryable<ProjectStatus>().Count() >= 3);
                var views = model.GetQueryable<View>().ToList();
                Assert.Equal(7, views.Count(v => v.Type == (int)ViewTypes.ProjectList));
                Assert.Equal(6, views.Count(v => v.Type == (int)ViewTypes.Dashboard));
                Assert.Equal(16, model.GetQueryable<Report>().Count());
                Assert.Equal(4, model.GetQueryable<EmailTemplate>().Count());
                Assert.Contains(model.GetQueryable<Project>().ToList(), p => p.Name == "Exhibition");
            }
        }

        [Fact]
        public void DefaultTemplates_LoadIntoANewProject()
        {
            // The project is only added to the model; both templates load into it before a single
            // SaveChanges stores project, plannings and map.
            var project = new Project { Name = "From templates" };
            MindMap map;
            using (var model = new GarraToPMModel())
            {
                model.Add(project);
                // The planning template is loaded relative to today's date.
                model.GetQueryable<PlanningTemplate>().Single(t => t.Name == "Exhibition").LoadTemplate(project, DateTime.Today, true);
                map = model.GetQueryable<MindMapTemplate>().Single(t => t.Name == "Exhibition").LoadTemplate(project);
                model.SaveChanges();

                // a template made from the map and saved twice holds each node once
                var saved = new MindMapTemplate(map);
                // Saving the same template twice to one file must overwrite it, so the XML holds
                // each map node once rather than twice.
                var file = Path.GetTempFileName();
                saved.Save(file);
                saved.Save(file);
                Assert.Equal(map.Nodes.Count, saved.XmlDocument.SelectNodes("/MindMap/Node").Count);
            }

            // Read through the loader after the model is disposed, so names and parent links come
            // from the database.
            var plannings = Planning.GetLoader().Where(p => p.ProjectId == project.ProjectId).ToList();
            Assert.Equal(new[] { "Milestone", "Phase", "Task" }, plannings.Select(p => p.Name).OrderBy(n => n));
            Assert.Equal(plannings.Single(p => p.Name == "Phase").PlanningId, plannings.Single(p => p.Name == "Task").ParentPlanningId);
            Assert.True(plannings.Single(p => p.Name == "Milestone").IsMilestone);
            var nodes = MindMapNode.GetLoader().Where(n => n.MindMapId == map.MindMapId).ToList();
            // Subtopic's parent is Topic, so node parents survive the template load.
            Assert.Equal(nodes.Single(n => n.Description == "Topic").MindMapNodeId, nodes.Single(n => n.Description == "Subtopic").ParentNodeId);
        }

        [Fact]
        public void UnitOfWork_AddReadChangeDelete()
        {
            // Each step uses a new model, so each read comes from the database and not from a
            // context that already holds the object.
            var project = new Project { Name = "Unit of work project" };
            using (var model = new GarraToPMModel())
            {
                model.Add(project);
                model.SaveChanges();
            }

            using (var model = new GarraToPMModel())
            {
                var read = model.GetQueryable<Project>().Single(p => p.ProjectId == project.ProjectId);
                Assert.Equal("Unit of work project", read.Name);
                read.Name = "Unit of work project changed";
                // Add on an already stored project saves its change rather than inserting a copy;
                // the next block reads the changed name under the same id.
                model.Add(read);
                model.SaveChanges();
            }

            using (var model = new GarraToPMModel())
            {
                var read = model.GetQueryable<Project>().Single(p => p.ProjectId == project.ProjectId);
                Assert.Equal("Unit of work project changed", read.Name);
                // Deleting and saving removes the row, which the last model confirms with Any.
                model.Delete(read);
                model.SaveChanges();
            }

            using (var model = new GarraToPMModel())
                Assert.False(model.GetQueryable<Project>().Any(p => p.ProjectId == project.ProjectId));
        }

        [Fact]
        public void Refresh_ListFromWhereShowsChangesMadeThroughSql()
        {
            using (var model = new GarraToPMModel())
            {
                model.Add(new Category { Name = "Refresh first" });
                model.Add(new Category { Name = "Refresh second" });
                model.SaveChanges();
                // The UPDATE runs outside the model with @p0 and @p1 as parameters, so the loaded
                // objects keep their old names until Refresh reloads them; for example "Refresh
                // first" becomes "Refresh first changed".
                var list = model.GetLoader<Category>().Where(c => c.Name.StartsWith("Refresh "));
                model.Database.ExecuteSqlCommand("UPDATE Category SET Name = CONCAT(Name, @p0) WHERE Name LIKE @p1", " changed", "Refresh %");
                model.Refresh(list);
                Assert.Equal(new[] { "Refresh first changed", "Refresh second changed" }, list.Select(c => c.Name).OrderBy(n => n));
            }
        }

        [Fact]
        public void Cache_FillsAndReloads()
        {
            // A fresh reload makes the count match the current database; at least 3 categories
            // come from the defaults.
            BusinessObjectCache.ReloadCache();
            int before = BusinessObjectCache.ProjectCategories.Count;
            Assert.True(before >= 3);

            using (var model = new GarraToPMModel())
            {
                model.Add(new Category { Name = "Reloaded category" });
                model.SaveChanges();
            }

            // Saving a new category leaves the cache as it was: the count stays the same until
            // ReloadCache, after which the new name is present.
            Assert.Equal(before, BusinessObjectCache.ProjectCategories.Count);
            BusinessObjectCache.ReloadCache();
            Assert.Contains(BusinessObjectCache.ProjectCategories, c => c.Name == "Reloaded category");
        }
    }
}
