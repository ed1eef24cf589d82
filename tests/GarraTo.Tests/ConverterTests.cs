/*
 * Exercises PlanningConverter against the shared test database. Plannings with a dependency and a
 * work package are written to an XML project file, read back into a second project and compared
 * date by date, and a hand-written sample file is imported into a third project. Map files are
 * read both as plain XML and wrapped in a zip archive, and their nodes are saved and reloaded.
 * Unsupported generic types, missing files, map files passed as project files and the MPP save
 * format are all checked for refusal. Tests that store plannings or nodes make their own projects
 * through NewProject.
 */
using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using PrineNex.Common;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Utils.Converter;
using Xunit;

namespace GarraTo.Tests
{
    /// <summary>
    /// PlanningConverter: MindManager maps and MS Project XML files into mind map nodes, and the
    /// plannings of a project on the database to and from MS Project XML, run as the client
    /// application does with its first contact signed in.
    /// </summary>
    [Collection("Database")]
    public class ConverterTests
    {
        /// <summary>
        /// Sample input files are looked up in a Data folder beside the test assembly, so they must
        /// be present in the build output.
        /// </summary>
        static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");

        /// <summary>
        /// Runs before each test. It sets the process-wide application key and signs in the
        /// earliest created contact, whose display name the export test looks for in the written
        /// file; First throws if the database holds no contact, so this relies on the fixture's
        /// initialised data.
        /// </summary>
        public ConverterTests()
        {
            AppConfig.Application = AppKeys.GarraToClient;
            using (var model = new GarraToPMModel())
                Contact.SetCurrentContact(model.GetQueryable<Contact>().OrderBy(c => c.CreatedDate).First());
        }

        /// <summary>
        /// Saves a new project and returns it reloaded by id through the loader, so the caller
        /// works on the stored project rather than the unsaved instance.
        /// </summary>
        static Project NewProject(string name)
        {
            // A fixed start date keeps the scheduled planning dates the same on every run.
            var project = new Project { Name = name, StartDate = new DateTime(2027, 3, 1) };
            project.SaveChanges();
            return Project.GetLoader().LoadSingle(project.ProjectId);
        }

        [Fact]
        public void PlanningsRoundTripThroughMsProjectXmlAndAHandWrittenFileLoads()
        {
            var project = NewProject("Export");
            var gantt = project.GanttModel;
            var design = project.CreatePlanning(false, "Design");
            design.Duration = TimeSpan.FromHours(16);
            var build = project.CreatePlanning(false, "Build");
            build.Duration = TimeSpan.FromHours(8);
            // Each planning goes into the project's list, which SaveChanges stores, and into the
            // gantt model, so the gantt model that creates the constraint below holds both ends.
            foreach (var planning in new[] { design, build })
            {
                project.Plannings.Add(planning);
                gantt.Add(planning);
            }
            // one working day of lag, in tenths of a minute
            ((SchedulingPlanningDependency)(PlanningConstraintRelation)gantt.NewConstraint((SchedulingPlanning)design, (SchedulingPlanning)build, ConstraintType.FinishToStart)).Lag = 4800;
            // The package is tied to the signed-in contact so the export has a resource to write
            // for the Design planning.
            var package = project.CreateWorkPackage("Draw");
            package.ContactId = Contact.CurrentContact.ContactId;
            design.WorkPackages.Add(package);
            // One SaveChanges stores the plannings, their dependency and the work package together
            // before anything is exported.
            project.SaveChanges();

            // A unique name in the temp directory keeps repeated runs apart; the finally block
            // deletes the file even when an assertion fails.
            var file = Path.Combine(Path.GetTempPath(), "conv-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                // SaveMSProjectFile reports success as a bool; false here would leave no file to
                // check.
                Assert.True(new PlanningConverter().SaveMSProjectFile(project, project.Plannings, file, ConverterFileFormat.XML));
                Assert.Contains("<Name>" + Contact.CurrentContact.DisplayName + "</Name>", File.ReadAllText(file));
                // The lag set before saving is written unchanged: 4800 tenths of a minute are 480
                // minutes, eight hours.
                Assert.Contains("<LinkLag>4800</LinkLag>", File.ReadAllText(file));
                // Importing into a second, empty project and reloading it from the database checks
                // what was stored, not objects the converter kept in memory.
                var target = NewProject("Import");
                new PlanningConverter().LoadMSProjectFile<Planning>(file, ConverterFileFormat.XML, target);
                target.SaveChanges();
                var read = Project.GetLoader().LoadSingle(target.ProjectId).Plannings;
                foreach (var planning in new[] { design, build })
                {
                    var copy = read.Single(p => p.Name == planning.Name);
                    // Start and end are compared as a pair for both plannings, so a shift in
                    // either date fails the test.
                    Assert.Equal(new[] { planning.StartDateTime, planning.EndDateTime }, new[] { copy.StartDateTime, copy.EndDateTime });
                }
                // Single requires exactly one incoming constraint on the imported Build; its
                // FromPlanningId must be the id of the imported Design, so the link points at the
                // new plannings and not at the originals.
                var link = read.Single(p => p.Name == "Build").FromConstraints.Cast<PlanningConstraintRelation>().Single();
                Assert.Equal(read.Single(p => p.Name == "Design").PlanningId, link.FromPlanningId);
            }
            finally
            {
                File.Delete(file);
            }

            var small = NewProject("Small");
            new PlanningConverter().LoadMSProjectFile<Planning>(Path.Combine(Data, "SmallProject.xml"), ConverterFileFormat.XML, small);
            small.SaveChanges();
            // Plannings marked IsProjectGrouping are left out so only the file's tasks are keyed
            // by name; ToDictionary throws on a duplicate name.
            var loaded = Project.GetLoader().LoadSingle(small.ProjectId).Plannings.Where(p => !p.IsProjectGrouping).ToDictionary(p => p.Name);
            Assert.Equal(new[] { "Build", "Design", "Done", "Phase 1" }, loaded.Keys.OrderBy(n => n));
            // Build nests under Phase 1 and keeps one incoming link from Design.
            Assert.Equal(loaded["Phase 1"].PlanningId, loaded["Build"].ParentPlanningId);
            Assert.Equal(loaded["Design"].PlanningId, loaded["Build"].FromConstraints.Cast<PlanningConstraintRelation>().Single().FromPlanningId);
            // The start time, including the hour, is the one written in the file.
            Assert.Equal(new DateTime(2024, 3, 4, 8, 0, 0), loaded["Design"].StartDateTime);
            Assert.True(loaded["Done"].IsMilestone);
        }

        [Fact]
        public void MindManagerMapImportsIntoNodes()
        {
            // Builds a map archive on the fly: a zip whose single entry Document.xml holds the
            // sample XML, so the same content can be read both plain and zipped.
            var mmap = Path.Combine(Path.GetTempPath(), "conv-" + Guid.NewGuid().ToString("N") + ".mmap");
            try
            {
                using (var zip = new ZipOutputStream(File.Create(mmap)))
                {
                    var document = File.ReadAllBytes(Path.Combine(Data, "MindManagerSample.xml"));
                    zip.PutNextEntry(new ZipEntry("Document.xml"));
                    zip.Write(document, 0, document.Length);
                }
                // Both inputs must give identical nodes: three in file order, the first a root and
                // the other two its children.
                foreach (var file in new[] { Path.Combine(Data, "MindManagerSample.xml"), mmap })
                {
                    var nodes = new PlanningConverter().LoadMindManagerFile(file);
                    Assert.Equal(new[] { "Project", "Planning", "Execution" }, nodes.Select(n => n.Description));
                    Assert.Null(nodes[0].ParentNodeId);
                    Assert.All(nodes.Skip(1), n => Assert.Equal(nodes[0].MindMapNodeId, n.ParentNodeId));
                    Assert.Equal(new[] { 0, 50, 100 }, nodes.Select(n => n.Progress));
                    Assert.Equal("Plan the work", nodes[1].LongDescription);
                    Assert.True(nodes[1].IsBold);
                    // The colour is compared as an ARGB integer, the form NodeColor holds.
                    Assert.Equal(System.Drawing.Color.FromArgb(0xff, 0xea, 0xee, 0xff).ToArgb(), nodes[2].NodeColor);
                }

                // Imported into a map and saved, the notes read back.
                var imported = new PlanningConverter().LoadMindManagerFile(mmap);
                // The imported nodes are added to a new map in a new project and saved through the
                // map.
                var project = NewProject("Imported map");
                var map = new MindMap(project) { Name = "Imported" };
                project.MindMaps.Add(map);
                map.Nodes.AddRange(imported);
                map.SaveChanges();
                // Reloading the second node by its id shows that its notes were stored with it.
                Assert.Equal("Plan the work", MindMapNode.GetLoader().LoadSingle(imported[1].MindMapNodeId).LongDescription);
            }
            finally
            {
                File.Delete(mmap);
            }
        }

        [Fact]
        public void HandWrittenMsProjectFileLoadsIntoNodes()
        {
            // Without a target project this overload returns nodes in file order instead of
            // filling a project's plannings.
            var nodes = new PlanningConverter().LoadMSProjectFile<MindMapNode>(Path.Combine(Data, "SmallProject.xml"), ConverterFileFormat.XML);
            Assert.Equal(new[] { "Phase 1", "Design", "Build", "Done" }, nodes.Select(n => n.Description));
            // Design and Build hang under Phase 1; Done has no parent, so it sits at the top level
            // beside Phase 1.
            Assert.Null(nodes[0].ParentNodeId);
            Assert.Equal(nodes[0].MindMapNodeId, nodes[1].ParentNodeId);
            Assert.Equal(nodes[0].MindMapNodeId, nodes[2].ParentNodeId);
            Assert.Null(nodes[3].ParentNodeId);
            // Progress and notes of Design come from the file's task.
            Assert.Equal(50, nodes[1].Progress);
            Assert.Equal("Sketch it", nodes[1].LongDescription);
        }

        [Fact]
        public void UnsupportedInputIsRefused()
        {
            var converter = new PlanningConverter();

            // Project is not a type this loader produces, so the call is refused with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => converter.LoadMSProjectFile<Project>(Path.Combine(Data, "SmallProject.xml"), ConverterFileFormat.XML));
            // A missing path raises FileNotFoundException rather than giving an empty result.
            Assert.Throws<FileNotFoundException>(() => converter.LoadMSProjectFile<MindMapNode>(Path.Combine(Data, "Missing.xml"), ConverterFileFormat.XML));
            // A MindManager map is no MS Project file.
            Assert.Throws<NotSupportedException>(() => converter.LoadMSProjectFile<MindMapNode>(Path.Combine(Data, "MindManagerSample.xml"), ConverterFileFormat.XML));

            // The path has no extension; the check afterwards looks for the name with .mpp added.
            var mpp = Path.Combine(Path.GetTempPath(), "conv-" + Guid.NewGuid().ToString("N"));
            var project = NewProject("Mpp");
            // Saving in MPP format returns false, here with an empty map passed as the plannings.
            Assert.False(converter.SaveMSProjectFile(project, new MindMap(project), mpp, ConverterFileFormat.MPP));
            Assert.False(File.Exists(mpp + ".mpp"));
        }
    }
}
