/*
 * Integration tests for the data layer on the shared database: checklists and their CSV files,
 * templates and layouts saved to files, byte columns in XML, documents in a project's file store,
 * mind maps, and contacts. Each database test signs in as the oldest contact, builds its data
 * through one model and saves it. It then opens a second model, so the final assertions rest on
 * what SaveChanges stored rather than on objects the first model still holds. Every test that
 * writes files gets its own fresh temp directory from TempDir.
 */
using System;
using System.IO;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.Common;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Outlook;
using PrineNex.GarraTo.Data.BusinessObjects.Migration;
using PrineNex.GarraTo.Data.BusinessObjects.Migration.MigrationObjects;
using PrineNex.GarraTo.Data.Reporting;
using PrineNex.GarraTo.Data.Utils;
using Xunit;

namespace GarraTo.Tests
{
    /// <summary>
    /// Documents in a project's file store, checklists and their CSV, mind maps, contacts and the
    /// organisation, and templates saved to and loaded from files, on the shared database.
    /// </summary>
    [Collection("Database")]
    public class DocumentsContactsTests
    {
        /// <summary>
        /// xUnit passes the shared fixture of the "Database" collection to each class in that
        /// collection; the tests reach the database through new models, not through this parameter.
        /// </summary>
        public DocumentsContactsTests(DatabaseFixture db)
        {
        }

        /// <summary>
        /// Makes the contact with the earliest CreatedDate the current user and returns it; First
        /// throws if the database holds no contact, so the shared database must already contain
        /// one.
        /// </summary>
        static Contact SignIn(GarraToPMModel model)
        {
            var contact = model.GetQueryable<Contact>().OrderBy(c => c.CreatedDate).First();
            Contact.SetCurrentContact(contact);
            // The desktop client is the host that keeps user defaults (the default group).
            AppConfig.Application = AppKeys.GarraToClient;
            // The instance is read while the host key is the client's, so the user defaults are
            // set up for that host.
            var defaults = UserDefaultManager.Instance;
            // The key is put back straight away so the rest of the test runs as the other host;
            // swapping these two lines would read the defaults under the wrong key.
            AppConfig.Application = AppKeys.GarraTo;
            return contact;
        }

        /// <summary>
        /// Saves the project at once, so later steps that load it or link to it find it already
        /// stored.
        /// </summary>
        static Project NewProject(GarraToPMModel model, string name)
        {
            var project = new Project();
            project.Name = name;
            model.Add(project);
            model.SaveChanges();
            return project;
        }

        static string TempDir()
        {
            // A GUID in "N" format (32 hex digits, no hyphens) keeps each directory unique, so
            // tests and repeated runs never write into the same folder.
            var dir = Path.Combine(Path.GetTempPath(), "docs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void CheckListsAreCreatedEditedAndRoundTripThroughCsv()
        {
            var dir = TempDir();
            Guid projectId;
            using (var model = new GarraToPMModel())
            {
                SignIn(model);
                var project = NewProject(model, "Checklists");
                projectId = project.ProjectId;
                // CreateCheckList only builds the list; it still has to be added to the project's
                // collection before saving.
                var checkList = project.CreateCheckList();
                project.CheckLists.Add(checkList);
                var notes = checkList.NewColumn();
                notes.Name = "Notes";
                notes.Type = DataTypes.String;
                checkList.Columns.Add(notes);
                // The new checklist brings two columns of its own, so adding Notes makes three;
                // the CSV header shows them as Done, Description and Notes.
                Assert.Equal(3, checkList.Columns.Count);
                // Three rows are added and the third is deleted below, so two rows should be
                // stored.
                int first = checkList.NewRow();
                int second = checkList.NewRow();
                int third = checkList.NewRow();
                // Cells are addressed by the column's CheckListColumnId as a string, not by the
                // column name; Columns[1] is the description column.
                checkList.DataTable.Rows[0][checkList.Columns[1].CheckListColumnId.ToString()] = "Order parts";
                checkList.DataTable.Rows[1][checkList.Columns[1].CheckListColumnId.ToString()] = "Build";
                // The embedded double quotes test how quoting survives a write to CSV and a read
                // back.
                checkList.DataTable.Rows[1][notes.CheckListColumnId.ToString()] = "two \"days\"";
                checkList.DeleteRow(checkList.DataTable.Rows[2]);
                model.SaveChanges();
            }

            using (var model = new GarraToPMModel())
            {
                SignIn(model);
                var project = model.GetQueryable<Project>().Single(p => p.ProjectId == projectId);
                var checkList = project.CheckLists.Single();
                // The list is reloaded through a new model; two rows show that the deleted third
                // row was never stored.
                Assert.Equal(2, checkList.DataTable.Rows.Count);
                var csv = Path.Combine(dir, "list.csv");
                new CheckListTemplate(checkList).SaveToCSV(csv);
                // The file uses semicolons and a header of column names, writes the flag as False,
                // and keeps the quotes as written; an empty Notes cell still leaves a trailing
                // separator.
                Assert.Equal(new[] { "Done;Description;Notes", "False;Order parts;", "False;Build;two \"days\"" }, File.ReadAllLines(csv));
                var loaded = new CheckListTemplate().LoadFromCSVAsync(csv).Result;
                // On reading back, the quote characters are dropped: two "days" comes back as two
                // days.
                Assert.Contains(loaded.Values, v => v.StringValue == "two days");
                Assert.Equal(checkList.Columns.Select(c => c.Name), loaded.Columns.Select(c => c.Name));
                Assert.Equal(2, loaded.DataTable.Rows.Count);
                // This value holds both the separator and a line break; the loader must still find
                // two rows, not split it into a third, and must return the value unchanged.
                string split = "one;two" + Environment.NewLine + "three";
                // Columns[2] is the Notes column.
                checkList.DataTable.Rows[0][checkList.Columns[2].CheckListColumnId.ToString()] = split;
                new CheckListTemplate(checkList).SaveToCSV(csv);
                loaded = new CheckListTemplate().LoadFromCSVAsync(csv).Result;
                Assert.Equal(2, loaded.DataTable.Rows.Count);
                Assert.Contains(loaded.Values, v => v.StringValue == split);

                var template = new CheckListTemplate(checkList);
                // The file is saved twice to the same path with the same flag; the second save
                // must not throw.
                template.Save(Path.Combine(dir, "list.xml"), true);
                template.Save(Path.Combine(dir, "list.xml"), true);
                var copy = new CheckListTemplate().LoadFromFile(Path.Combine(dir, "list.xml"));
                Assert.Equal(2, copy.DataTable.Rows.Count);
                Assert.Equal(3, copy.Columns.Count);
                // Takes the values with the lowest OrdinalPosition, which make up the first row;
                // pasting them adds one row, so 2 becomes 3.
                var rows = new BusinessObjectList<CheckListValue>(checkList.Values.Where(v => v.OrdinalPosition == checkList.Values.Min(m => m.OrdinalPosition)));
                checkList.Paste(rows);
                Assert.Equal(3, checkList.DataTable.Rows.Count);
                // Pasting a single value taken from that row leaves the count at 3.
                checkList.Paste(new BusinessObjectList<CheckListValue>(rows.Take(1)));
                Assert.Equal(3, checkList.DataTable.Rows.Count);
                // A missing file gives null instead of an exception.
                Assert.Null(new CheckListTemplate().LoadFromFile(Path.Combine(dir, "missing.xml")));
                // LoadTemplate adds a second checklist to the project, built from the template
                // made before the paste; after locking and saving, the project must hold two
                // lists.
                var fromTemplate = template.LoadTemplate(project);
                project.LockCheckLists();
                model.SaveChanges();
                Assert.Equal(2, project.CheckLists.Count);
            }
            using (var model = new GarraToPMModel())
            {
                // Ordered by OrdinalPosition, the original list, which has 3 rows after the paste,
                // comes first; the template copy has the 2 rows the template held.
                var lists = model.GetQueryable<CheckList>().Where(c => c.ProjectId == projectId).ToList();
                Assert.Equal(new[] { 3, 2 }, lists.OrderBy(c => c.OrdinalPosition).Select(c => c.DataTable.Rows.Count));
            }
        }

        [Fact]
        public void TemplatesAndLayoutsRoundTripThroughFiles()
        {
            var dir = TempDir();
            using (var model = new GarraToPMModel())
            {
                SignIn(model);
                var project = NewProject(model, "Templates");
                var first = project.CreateWorkPackage("Design");
                project.WorkPackages.Add(first);
                var second = project.CreateWorkPackage("Build");
                project.WorkPackages.Add(second);
                model.SaveChanges();

                var path = Path.Combine(dir, "wp.xml");
                // The project's two work packages go into XML; loading them onto another project
                // must give them back in saved order.
                new PlanningReservationTemplate().Save(project, path);
                var target = NewProject(model, "Templates target");
                var loaded = new PlanningReservationTemplate().LoadTemplate(target, path);
                Assert.Equal(new[] { "Design", "Build" }, loaded.Select(w => w.Name));

                // Type and the raw bytes must both survive a save to file and a load.
                var view = new View { Type = 3 };
                view.UncompressedData = new byte[] { 1, 2, 3, 4 };
                var viewFile = Path.Combine(dir, "view.bin");
                view.SaveToFile(viewFile);
                var view2 = new View();
                view2.LoadFromFile(viewFile);
                Assert.Equal(3, view2.Type);
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, view2.UncompressedData);

                var planning = project.AddPlanning("Phase 1", "", 0, new DateTime(2026, 3, 2), 480);
                var next = project.AddPlanning("Phase 2", "", 0, new DateTime(2026, 3, 3), 960);
                // Both plannings must be in the Gantt model before NewConstraint links them
                // finish-to-start.
                foreach (var added in new[] { planning, next })
                    project.GanttModel.Add(added);
                ((SchedulingPlanningDependency)(PlanningConstraintRelation)project.GanttModel.NewConstraint((SchedulingPlanning)planning, (SchedulingPlanning)next, ConstraintType.FinishToStart)).Lag = 2.5;
                model.SaveChanges();
                var planningFile = Path.Combine(dir, "plan.xml");
                // The plannings are saved with the flag true and loaded onto the target with
                // false; the target must end up with exactly one constraint, or Single throws.
                new PlanningTemplate(project.Plannings).Save(planningFile, true);
                var planningTemplate = new PlanningTemplate();
                var plannings = planningTemplate.LoadTemplate(target, planningFile, false);
                model.SaveChanges();
                Assert.Equal(new[] { "Phase 1", "Phase 2" }, plannings.Select(p => p.Name));
                // A fractional lag is read back as written.
                Assert.Equal(2.5, target.GanttModel.Constraints.Cast<PlanningConstraintRelation>().Single().Lag);

                var report = new Report();
                report.UncompressedData = System.Text.Encoding.UTF8.GetBytes("<XtraReport/>");
                report.SaveToFile(Path.Combine(dir, "r.repx"));
                var report2 = new Report();
                report2.LoadFromFile(Path.Combine(dir, "r.repx"));
                // Loading the saved layout sets ReportEngine from the file; loading a missing path
                // then resets it to 0 rather than throwing.
                Assert.Equal((int)ReportEngines.DevExpress, report2.ReportEngine);
                report2.LoadFromFile(Path.Combine(dir, "missing.repx"));
                Assert.Equal(0, report2.ReportEngine);

                var mail = new EmailTemplate();
                mail.UncompressedData = System.Text.Encoding.UTF8.GetBytes("Hello @Model.Name");
                mail.SaveToFile(Path.Combine(dir, "mail.txt"));
                var mail2 = new EmailTemplate();
                mail2.LoadFromFile(Path.Combine(dir, "mail.txt"));
                Assert.Equal("Hello @Model.Name", System.Text.Encoding.UTF8.GetString(mail2.UncompressedData));

                var notification = model.GetQueryable<Notification>().First();
                notification.SaveToFile(Path.Combine(dir, "n.bin"));
                // The file must hold exactly the notification's UncompressedData bytes.
                Assert.Equal(notification.UncompressedData, File.ReadAllBytes(Path.Combine(dir, "n.bin")));

                // The workflow file is written compressed with CompressArray; LoadFromFile must
                // decompress it into WorkflowXaml, and unlike Report it throws for a missing file.
                File.WriteAllBytes(Path.Combine(dir, "wf.bin"), BinaryUtils.CompressArray(System.Text.Encoding.UTF8.GetBytes("<Activity/>")));
                var activity = new WorkflowActivity();
                activity.LoadFromFile(Path.Combine(dir, "wf.bin"));
                Assert.Equal("<Activity/>", activity.WorkflowXaml);
                Assert.Throws<FileNotFoundException>(() => activity.LoadFromFile(Path.Combine(dir, "missing.bin")));
            }
        }

        [Fact]
        public void XmlBuilderKeepsTheBytesOfAByteArrayColumn()
        {
            // 0x00 is not allowed in XML 1.0 text, and 0x80 and 0xFF are not valid as lone bytes
            // in UTF-8, so the column only survives if it is encoded on write and decoded on read.
            var bytes = new byte[] { 0x00, 0x80, 0xFF };
            var xml = new XmlBuilder(new Project { Name = "Bytes" });
            var doc = new System.Xml.XmlDocument();
            // The XML goes out as a string and is parsed into a new XmlDocument, so the read side
            // works from text, not from the builder's own document.
            doc.LoadXml(xml.GetDocument(new BusinessObjectList<PlanningReservationTemplate> { new PlanningReservationTemplate { Data = bytes } }).OuterXml);
            Assert.Equal(bytes, xml.GetBusinessObjects<PlanningReservationTemplate>(doc).Single().Data);
        }

        [Fact]
        public void DocumentsGoIntoTheProjectFileStore()
        {
            var store = TempDir();
            var source = TempDir();
            File.WriteAllText(Path.Combine(source, "plan.txt"), "the plan");
            File.WriteAllText(Path.Combine(source, "notes.txt"), "some notes");
            Guid otherId, firstId, workId;
            using (var model = new GarraToPMModel())
            {
                var me = SignIn(model);
                var project = NewProject(model, "Docs");
                var options = project.DocumentOption;
                // A file server rooted at the store, with folders named by project name, lets
                // CreateDefaultStore create a "Docs" folder.
                options.SetFileServerIsEnabled(true);
                options.SetFileServerPath(store);
                options.SetFolderPathRule("<PROJECT_NAME>");
                var created = project.CreateDefaultStore();
                Assert.Equal(StoreCreateResults.Success, created.Result);
                Assert.True(Directory.Exists(Path.Combine(store, "Docs")));
                var root = project.DocumentFolders.Single(f => f.DocumentFolderType == DocumentFolderType.ProjectRootFolder);
                // A rule that needs a company name reports MissingFields for a project without
                // one; the rule is set back before any document is added.
                options.SetFolderPathRule("<COMPANY_NAME>");
                Assert.Equal(StoreCreateResults.MissingFields, new Project { Name = "No client" }.CreateDefaultStore().Result);
                options.SetFolderPathRule("<PROJECT_NAME>");
                // FromFile reads the name and size from disk; "the plan" is 8 bytes.
                var loose = Document.FromFile(Path.Combine(source, "plan.txt"), project);
                Assert.Equal("plan.txt", loose.FileName);
                Assert.Equal(8, loose.FileSize);

                // C# requires a ref argument to be assigned first, so result starts as ERROR.
                var result = CopyToStoreResult.ERROR;
                var plan = project.AddDocument(Path.Combine(source, "plan.txt"), DocumentFileOperation.FileToStore, "", "", Guid.Empty, root, ref result);
                var notes = project.AddDocument(Path.Combine(source, "notes.txt"), DocumentFileOperation.FileToStore, "", "", Guid.Empty, root, ref result);
                model.SaveChanges();
                Assert.Equal("the plan", File.ReadAllText(plan.FullName));
                // Assert.Throws matches the exact type, so this test fails if a subclass of
                // Exception is thrown for the missing file.
                Assert.Throws<Exception>(() => project.AddDocument(Path.Combine(source, "missing.txt"), DocumentFileOperation.FileToStore, "", "", Guid.Empty, root, ref result));

                // Settings are saved as a user saves them; the second project's store is created
                // on demand by AssignProject.
                options.AddToDataModel(model);
                var work = project.CreateWorkPackage("Review");
                project.WorkPackages.Add(work);
                project.WorkPackages.Add(project.CreateWorkPackage("Idle"));
                // The Review work package gets this link; the view check at the end expects Review
                // to list documents and Idle to list none.
                plan.AddBusinessObjectLink(work);
                model.SaveChanges();

                var other = NewProject(model, "Docs two");
                // A copy leaves plan in the "Docs" folder, while the move below takes notes out of
                // it.
                Assert.Equal(FileOperationResult.Success, plan.AssignProject(other, "", FileOperationType.Copy, null));
                Assert.Equal(FileOperationResult.Success, notes.AssignProject(other, "", FileOperationType.Move, null));
                model.SaveChanges();
                Assert.Equal(Path.Combine(store, "Docs two", "notes.txt"), notes.FullName);
                Assert.False(File.Exists(Path.Combine(store, "Docs", "notes.txt")));
                Assert.Equal("the plan", File.ReadAllText(Path.Combine(store, "Docs two", "plan.txt")));
                // A move onto a file that is already there fails and keeps the source.
                Assert.Equal(FileOperationResult.FileAlreadyExists, plan.AssignProject(other, "", FileOperationType.Move, null));
                Assert.Equal("the plan", File.ReadAllText(Path.Combine(store, "Docs", "plan.txt")));

                // SaveAs writes the new content to the document's own path and returns true; a new
                // document with no content returns false.
                plan.SetContent(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("new plan")));
                Assert.True(plan.SaveAs(plan.FullName));
                Assert.False(new Document(project).SaveAs(Path.Combine(source, "empty.txt")));

                // Builds a root-folder object for the second project; only its folder type is
                // checked.
                var folder = DocumentFolder.CreateProjectRootFolder(store, me, other.ProjectId);
                Assert.Equal(DocumentFolderType.ProjectRootFolder, folder.DocumentFolderType);

                // notes already belongs to the second project after the move; pasting it again
                // adds the copy that the reload counts.
                other.PasteDocuments(new BusinessObjectList<Document> { notes }, items => { });
                model.SaveChanges();
                // The ids are kept so the second model can query without references from the
                // first.
                otherId = other.ProjectId;
                firstId = project.ProjectId;
                workId = work.PlanningReservationId;
            }
            using (var model = new GarraToPMModel())
            {
                // On MySQL a copy adds a new row and, like a move, gives the original to the
                // target project as well: plan, its copy, notes and the pasted copy of notes.
                Assert.Equal(new[] { "notes.txt", "notes.txt", "plan.txt", "plan.txt" },
                    model.GetQueryable<Document>().Where(d => d.ProjectId == otherId).Select(d => d.FileName).OrderBy(n => n).ToArray());
                // The first project is expected to end with no document rows at all.
                Assert.False(model.GetQueryable<Document>().Any(d => d.ProjectId == firstId));
                // FilePath of the view is the folder with a trailing separator, not the full file
                // name.
                Assert.Equal(Path.Combine(store, "Docs two") + Path.DirectorySeparatorChar, model.GetQueryable<DocumentView>().First(d => d.ProjectId == otherId && d.FileName == "notes.txt").FilePath);
                // The copy of plan keeps its link to the work package.
                Assert.Equal(2, model.GetQueryable<DocumentObjectRelation>().Count(r => r.ObjectId == workId));
                // The work packages of one load share a view cache, yet each lists its own linked documents.
                var views = WorkPackageView.GetLoader().Where(v => v.ProjectId == firstId).OrderBy(v => v.Name == "Review").ToList();
                // Ordering by Name == "Review" puts false first: Idle lists 0 documents, Review
                // lists 2 (plan and its copy).
                Assert.Equal(new[] { 0, 2 }, views.Select(v => v.FreeDocuments.Count));
            }
        }

        [Fact]
        public void MindMapsPromoteNodesAndRoundTripThroughTemplates()
        {
            var dir = TempDir();
            Guid mapId;
            using (var model = new GarraToPMModel())
            {
                SignIn(model);
                var project = NewProject(model, "Mind maps");
                // The nodes are linked only through ParentNodeId; Product and Ghost have no
                // parent.
                var map = new MindMap(project) { Name = "Ideas" };
                project.MindMaps.Add(map);
                var root = new MindMapNode(map) { Description = "Product" };
                map.Nodes.Add(root);
                var design = new MindMapNode(map) { Description = "Design", ParentNodeId = root.MindMapNodeId };
                map.Nodes.Add(design);
                var sketch = new MindMapNode(map) { Description = "Sketch", ParentNodeId = design.MindMapNodeId };
                map.Nodes.Add(sketch);
                var build = new MindMapNode(map) { Description = "Build", ParentNodeId = root.MindMapNodeId };
                map.Nodes.Add(build);
                var ghost = new MindMapNode(map) { Description = "Ghost" };
                map.Nodes.Add(ghost);
                model.SaveChanges();

                // RemoveGhostNodes must remove Ghost and keep the other four nodes in their order.
                map.RemoveGhostNodes();
                Assert.Equal(new[] { "Product", "Design", "Sketch", "Build" }, map.Nodes.Select(n => n.Description));
                // EndNodes promotes only leaves: Sketch and Build become work packages, Product
                // and Design do not.
                map.PromoteMindMapNodes(MindMap.PromotionType.EndNodes, false);
                Assert.Equal(new[] { "Sketch", "Build" }, project.WorkPackages.Select(w => w.Name).OrderByDescending(n => n));
                map.SelectedNodes.Add(design);
                // Deleting Design also removes its child Sketch, which leaves Product and Build.
                map.DeleteSelectedNode();
                model.SaveChanges();
                Assert.Equal(new[] { "Product", "Build" }, map.Nodes.Select(n => n.Description));

                var path = Path.Combine(dir, "map.xml");
                new MindMapTemplate(map).Save(path);
                var target = NewProject(model, "Mind maps target");
                // The copy must take over the map's name and its nodes; the reload then checks
                // that Build's parent is the copied Product.
                var copy = new MindMapTemplate().LoadTemplate(path, target);
                model.SaveChanges();
                Assert.Equal("Ideas", copy.Name);
                Assert.Equal(new[] { "Product", "Build" }, copy.Nodes.Select(n => n.Description));
                project.UpdateMindmaps();

                var planning = new Planning();
                // The planning takes its name and MindMapNodeId from the node.
                planning.ConvertMindMapToPlanning(build, TimeSpan.FromHours(8));
                Assert.Equal("Build", planning.Name);
                Assert.Equal(build.MindMapNodeId, planning.MindMapNodeId);
                // A null map is rejected when the template is constructed.
                Assert.Throws<ArgumentNullException>(() => new MindMapTemplate((MindMap)null));
                mapId = copy.MindMapId;
            }
            using (var model = new GarraToPMModel())
            {
                var nodes = model.GetQueryable<MindMapNode>().Where(n => n.MindMapId == mapId).ToList();
                var product = nodes.Single(n => n.ParentNodeId == null);
                Assert.Equal("Product", product.Description);
                Assert.Equal(product.MindMapNodeId, nodes.Single(n => n.Description == "Build").ParentNodeId);
            }
        }

        [Fact]
        public void ContactsAreCreatedMatchedGroupedAndMerged()
        {
            using (var model = new GarraToPMModel())
            {
                var me = SignIn(model);
                var anna = Contact.NewDefault("anna@example.org", AddressBook.GLOBALADDRESSBOOKID);
                var ben = Contact.NewDefault("ben@example.org", AddressBook.GLOBALADDRESSBOOKID);
                model.Add(anna);
                model.Add(ben);
                var skill = new Skill { Name = "Welding" };
                model.Add(skill);
                model.SaveChanges();
                anna.Skills.Add(skill);
                model.SaveChanges();

                // The match goes by Sid and returns the existing contact even though the email
                // differs; by the end of the test the stored email is the new address.
                var found = Contact.GetContactByOutlookContact(new OutlookContact { Type = "GARRATO", Sid = anna.Sid, Email = "anna@new.example.org" });
                Assert.Equal(anna.ContactId, found.ContactId);
                // A record of type "SMTP" with an unknown address gives a contact carrying that
                // email.
                var outsider = Contact.GetContactByOutlookContact(new OutlookContact { Type = "SMTP", Address = "carl@example.org", Email = "carl@example.org" });
                Assert.Equal("carl@example.org", outsider.Email);
                Assert.Throws<ArgumentNullException>(() => Contact.GetContactByOutlookContact(null));
                // Only Address is set on the record; the address changes and the email stays as it
                // was.
                ben.UpdateContact(new OutlookContact { Address = "Main Street 1" });
                Assert.Equal("ben@example.org", ben.Email);
                Assert.Equal("Main Street 1", ben.Address);

                var painting = new Skill { Name = "Painting" };
                model.Add(painting);
                // The in-memory Skills list is expected to be empty after this call, while the
                // reload still finds only Welding stored.
                anna.AssignSkillList(new BusinessObjectList<Skill> { painting });
                Assert.Empty(anna.Skills);
                var team = new Team { Name = "Night shift" };
                model.Add(team);
                team.Members.Add(anna);
                team.Members.Add(ben);
                model.SaveChanges();

                // The event is raised from a background look-up, so the test waits on the event
                // handle, for at most 10 seconds.
                var resolved = new System.Threading.ManualResetEventSlim();
                string name = null;
                var permission = new UserPermission { UserSid = ben.Sid };
                permission.Resolved += (sender, n) => { name = n; resolved.Set(); };
                permission.Resolve();
                Assert.True(resolved.Wait(10000));
                Assert.Equal("ben@example.org", name);
                // Reset before reuse, so the next wait cannot pass on the first signal.
                resolved.Reset();
                var stranger = new UserPermission { UserSid = "S-1-5-21-1-2-3-1001" };
                stranger.Resolved += (sender, n) => { name = n; resolved.Set(); };
                stranger.Resolve();
                // No directory server and no WMI here: the background look-up fails, is logged,
                // and Resolved is not raised; the name stays that of an unknown editor.
                Assert.False(resolved.Wait(3000));
                Assert.Equal("Unknown", stranger.UserName);

                // Only one address book is expected.
                var books = AddressBook.GetMyAddressBooks();
                Assert.Equal(new[] { "GarraTo address list" }, books.Select(b => b.Name));

                var groups = model.GetQueryable<Group>().ToList();
                // Sets the last group as the default and reads it back.
                Group.SetDefaultGroup(groups.Last().GroupId);
                Assert.Equal(groups.Last().GroupId, Group.GetDefaultGroup().GroupId);

                var parent = new Division { DisplayName = "Works" };
                // The child points to its parent by DivisionId; GetChildDivision must return only
                // Assembly from the list, leaving out Sales and Works itself.
                var child = new Division { DisplayName = "Assembly", ParentDivisionId = parent.DivisionId };
                var other = new Division { DisplayName = "Sales" };
                var all = new BusinessObjectList<Division> { parent, child, other };
                Assert.Equal(new[] { "Assembly" }, parent.GetChildDivision(all).Select(d => d.DisplayName));

                // A second contact with the same email owns a project; Migrate must move that
                // ownership to the first contact and remove the duplicate.
                var duplicate = Contact.NewDefault("anna@example.org", AddressBook.GLOBALADDRESSBOOKID);
                model.Add(duplicate);
                var project = NewProject(model, "Owned by duplicate");
                project.CreatedByContactId = duplicate.ContactId;
                model.SaveChanges();
                new ContactMigrator(model).Migrate(duplicate, anna);
                model.SaveChanges();
            }
            using (var model = new GarraToPMModel())
            {
                var anna = model.GetQueryable<Contact>().Where(c => c.Email == "anna@new.example.org").ToList();
                Assert.Single(anna);
                // No stored contact keeps the old address, which shows that the duplicate is gone.
                Assert.Equal(0, model.GetQueryable<Contact>().Count(c => c.Email == "anna@example.org"));
                Assert.Equal(anna[0].ContactId, model.GetQueryable<Project>().Single(p => p.Name == "Owned by duplicate").CreatedByContactId);
                Assert.Equal(new[] { "Welding" }, anna[0].Skills.Select(s => s.Name));
                var team = model.GetQueryable<Team>().Single(t => t.Name == "Night shift");
                // Team members are compared by DisplayName, which is expected to still show the
                // original addresses.
                Assert.Equal(new[] { "anna@example.org", "ben@example.org" }, team.Members.Select(c => c.DisplayName));
            }
        }
    }
}
