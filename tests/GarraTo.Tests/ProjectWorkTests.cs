/*
 * Exercises projects, actions, budgets, plannings, documents and clusters through the business
 * objects against the shared database. Most tests create and save their own projects, then load
 * them again through fresh loaders, so the assertions check what was actually stored. Before every
 * test, the constructor sets the client application key and signs in the oldest contact, whose id
 * is used for budget positions and notification relations. The tests rely on data from the
 * initialised database, such as the default group, the default and hidden budget states, and the
 * work package statuses. They leave their projects in place, except the copy that one test
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Configuration;
using Xunit;
using Action = PrineNex.GarraTo.Data.BusinessObjects.Action;

namespace GarraTo.Tests
{
    // Projects, actions, budgets and plannings on the initialised MariaDB database, run as the
    // client application does with its first contact signed in.
    [Collection("Database")]
    public class ProjectWorkTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this sign-in happens before every test.
        /// The contact with the earliest CreatedDate becomes the current contact.
        /// </summary>
        public ProjectWorkTests()
        {
            AppConfig.Application = AppKeys.GarraToClient;
            using (var model = new GarraToPMModel())
                Contact.SetCurrentContact(model.GetQueryable<Contact>().OrderBy(c => c.CreatedDate).First());
        }

        /// <summary>
        /// Saves a project that has only a name and returns its id. Callers load it again, so they
        /// work on the stored state.
        /// </summary>
        private static Guid NewProject(string name)
        {
            var project = new Project { Name = name };
            project.SaveChanges();
            return project.ProjectId;
        }

        [Fact]
        public void ProjectsAreNumberedCopiedSearchedClusteredNotedAndDeleted()
        {
            var configuration = new ProjectNumberConfiguration();
            // counter is passed by ref and advanced by BuildProjectNumber. The assertions show
            // Beta's number is that counter padded to four digits, so 12 becomes 0012.
            int counter = 0;
            var alpha = new Project { Name = "Alpha" };
            alpha.Number = configuration.BuildProjectNumber("", "", ref counter);
            alpha.SaveChanges();
            // first holds the counter after Alpha's number, so Beta's call must have raised it by
            // exactly one.
            int first = counter;
            var beta = new Project { Name = "Beta", Number = configuration.BuildProjectNumber("", "", ref counter) };
            beta.SaveChanges();
            Assert.Equal(first + 1, counter);
            Assert.Equal(counter.ToString().PadLeft(4, '0'), Project.GetLoader().LoadSingle(beta.ProjectId).Number);
            Assert.False(ProjectNumberConfiguration.IsPrefixValid(configuration, "x"));

            // A clone of the stored Alpha is saved as a new project whose name begins with "Alpha
            // (", which tells it apart from its source.
            var copy = Project.GetLoader().LoadSingle(alpha.ProjectId).Clone();
            copy.SaveChanges();
            Assert.StartsWith("Alpha (", Project.GetLoader().LoadSingle(copy.ProjectId).Name);

            var loaded = Project.GetLoader().LoadSingle(alpha.ProjectId);
            // Project.Search returns a collection that is empty when nothing matches.
            // ProjectView.Search instead returns the view itself, or null.
            Assert.NotEmpty(loaded.Search("Alp"));
            Assert.Empty(loaded.Search("zzz"));
            var view = ProjectView.GetLoader().LoadSingle(alpha.ProjectId);
            Assert.Same(view, view.Search("Alp", false));
            Assert.Null(view.Search("zzz", true));
            // ToggleFavorite takes a list of views; here it gets one, and the reloaded view is a
            // favourite afterwards.
            ProjectView.ToggleFavorite(new BusinessObjectList<ProjectView> { view });
            Assert.True(ProjectView.GetLoader().LoadSingle(alpha.ProjectId).IsFavorite);
            using (var model = new GarraToPMModel())
            {
                // the list query for given projects keeps to its filter
                var ids = new List<Guid> { alpha.ProjectId, beta.ProjectId };
                // Both new projects pass the None filter, and neither is archived, so the Archive
                // filter returns nothing for the same ids.
                Assert.Equal(2, model.Query.List.GetProjects(ProjectFilter.None, ids).Count);
                Assert.Empty(model.Query.List.GetProjects(ProjectFilter.Archive, ids));
            }
            // The expected date equals start plus half of the ten-day span at 50 progress: 1
            // January plus 5 days is 6 January.
            var halfDone = new ProjectView { StartDate = new DateTime(2027, 1, 1), EndDate = new DateTime(2027, 1, 11), StatusProgress = 50 };
            Assert.Equal(new DateTime(2027, 1, 6), halfDone.EstimatedEndDate);

            Assert.Equal(ProjectClusterOperationResults.Success, loaded.CreateCluster("Cluster"));
            Assert.Equal(ProjectClusterOperationResults.Success, loaded.Cluster.AddProject(beta.ProjectId));
            // Adding Beta a second time is rejected with ProjectAlreadyClustered, so no duplicate
            // membership is created.
            Assert.Equal(ProjectClusterOperationResults.ProjectAlreadyClustered, loaded.Cluster.AddProject(beta.ProjectId));
            var note = new ProjectNoteRelation();
            // A three-line note is stored, but the project's Note reads back only its first two
            // lines, "first\r\nsecond".
            note.AddNote("first\r\nsecond\r\nthird", null);
            loaded.AddNote(note);
            loaded.SaveChanges();
            Assert.Equal("first\r\nsecond", Project.GetLoader().LoadSingle(alpha.ProjectId).Note);

            // The single note relation is removed and the cluster deleted before saving.
            // Afterwards Note is null and Beta has no cluster either, so deleting the cluster also
            // released its other member.
            var noted = Project.GetLoader().LoadSingle(alpha.ProjectId);
            noted.NoteRelations.Remove(noted.NoteRelations.Single());
            Assert.Equal(ProjectClusterOperationResults.Success, noted.DeleteCluster());
            noted.SaveChanges();
            Assert.Null(Project.GetLoader().LoadSingle(alpha.ProjectId).Note);
            Assert.Null(Project.GetLoader().LoadSingle(beta.ProjectId).Cluster);

            var mine = Project.GetLoader().LoadSingle(beta.ProjectId);
            // StoreInitializedValues records mine's current values. Then theirs saves Beta 2, and
            // mine's local Beta 3 gives exactly one conflict: the stored value as OldValue and the
            // local one as NewValue.
            mine.StoreInitializedValues();
            Assert.Empty(mine.GetConflicts());
            var theirs = Project.GetLoader().LoadSingle(beta.ProjectId);
            theirs.Name = "Beta 2";
            theirs.SaveChanges();
            mine.Name = "Beta 3";
            var conflict = mine.GetConflicts().Single();
            Assert.Equal(new object[] { "Beta 2", "Beta 3" }, new[] { conflict.OldValue, conflict.NewValue });
            // A project that was never saved has no stored values, so it reports no conflicts.
            Assert.Empty(new Project { Name = "New" }.GetConflicts());

            var gone = Project.GetLoader().LoadSingle(copy.ProjectId);
            // Delete followed by SaveChanges removes the copy; LoadSingle then returns null rather
            // than throwing.
            gone.Delete();
            gone.SaveChanges();
            Assert.Null(Project.GetLoader().LoadSingle(copy.ProjectId));
        }

        [Fact]
        public void ActionDurationsAreReadBackThroughTheViews()
        {
            Guid id = NewProject("Actions");
            var project = Project.GetLoader().LoadSingle(id);
            Action first = project.CreateAction();
            first.StartDateTime = new DateTime(2026, 3, 2, 8, 0, 0);
            first.EndDateTime = new DateTime(2026, 3, 2, 10, 30, 0);
            project.Actions.Add(first);
            Action second = project.CreateAction();
            second.StartDateTime = new DateTime(2026, 3, 3, 9, 0, 0);
            second.EndDateTime = new DateTime(2026, 3, 3, 9, 45, 0);
            project.Actions.Add(second);
            // A new action takes its unit price from the default group's purchase price, or 0 when
            // that price is null.
            Assert.Equal(Group.GetDefaultGroup().PurchasePrice ?? 0, first.PricePerUnit);
            project.SaveChanges();

            var again = Project.GetLoader().LoadSingle(id);
            // Pasting the two stored actions adds two copies, so the project holds four actions
            // once saved.
            Assert.Equal(2, again.PasteActions(again.Actions).Count);
            again.SaveChanges();

            // 08:00 to 10:30 is 150 minutes and 09:00 to 09:45 is 45 minutes, each twice after the
            // paste. The duration view then sums 2 × 150 + 2 × 45 = 390.
            Assert.Equal(new[] { 45, 45, 150, 150 }, ActionView.GetLoader().Where(v => v.ProjectId == id).Select(v => v.DurationMinutes ?? 0).OrderBy(m => m));
            Assert.Equal(390, ActionDurationView.GetLoader().Where(v => v.ProjectId == id).Sum(v => v.Duration.TotalMinutes));
        }

        [Fact]
        public void BudgetPositionsTotalAndTurnIntoPresetsAndInvoices()
        {
            var project = Project.GetLoader().LoadSingle(NewProject("Budget"));
            // The first budget uses the default state, and the second uses the first hidden state.
            // The totals below show that the hidden budget's positions aren't counted.
            var budget = project.CreateBudget(BudgetTypes.PlannedExpense, BudgetState.GetDefaultBudgetState());
            project.Budgets.Add(budget);
            var hidden = project.CreateBudget(BudgetTypes.PlannedExpense, BudgetState.GetLoader().LoadAll().First(s => s.IsHidden));
            project.Budgets.Add(hidden);
            // The two visible positions are added between BeginCalculate and EndCalculate. Their
            // amounts are 3.5 × 20 = 70 and 2 × 15 = 30.
            budget.BeginCalculate();
            var group = Group.GetDefaultGroup();
            var paint = BudgetPosition.NewDefault(Contact.CurrentContact.ContactId, group, budget);
            paint.Quantity = 3.5;
            paint.PricePerUnit = 20;
            budget.Positions.Add(paint);
            var nails = BudgetPosition.NewDefault(Contact.CurrentContact.ContactId, group, budget);
            nails.Quantity = 2;
            nails.PricePerUnit = 15;
            budget.Positions.Add(nails);
            budget.EndCalculate();
            // This 500 in the hidden budget must stay out of every total of 100 asserted below.
            var ignored = BudgetPosition.NewDefault(Contact.CurrentContact.ContactId, group, hidden);
            ignored.Quantity = 1;
            ignored.PricePerUnit = 500;
            hidden.Positions.Add(ignored);
            Action done = project.CreateAction(), open = project.CreateAction();
            project.Actions.Add(done);
            project.Actions.Add(open);
            done.IsBilled = true;
            // AllPositionsBilled stays false while one action is still unbilled. Once both are
            // billed and the project is saved, it reads true.
            project.UpdatePositionBilledStatus();
            Assert.False(project.AllPositionsBilled);
            open.IsBilled = true;
            project.UpdatePositionBilledStatus();
            // Ordinal positions follow the order the positions were added: 1 for paint and 2 for
            // nails.
            Assert.Equal(new[] { 1, 2 }, new[] { paint.OrdinalPosition, nails.OrdinalPosition });
            // Each position of a quote changes the planned revenues, whose older history entry
            // gives way to the new one.
            var quote = project.CreateBudget(BudgetTypes.PlannedRevenues, BudgetState.GetDefaultBudgetState());
            project.Budgets.Add(quote);
            // Secondary prices of 10 and 20, each at quantity 1, give planned revenues of 30.
            foreach (var price in new[] { 10, 20 })
            {
                var position = BudgetPosition.NewDefault(Contact.CurrentContact.ContactId, group, quote);
                position.Quantity = 1;
                position.SecondaryPricePerUnit = price;
                quote.Positions.Add(position);
            }
            project.SaveChanges();

            var reloaded = Project.GetLoader().LoadSingle(project.ProjectId);
            // 100 is 70 + 30 from the visible expense budget alone. The 30 of revenues comes from
            // the quote.
            Assert.Equal(100, reloaded.PlannedCostsOther);
            Assert.Equal(30, reloaded.PlannedRevenues);
            Assert.True(reloaded.AllPositionsBilled);
            // OverviewPosition for the default group gives the same 100; a null group throws
            // ArgumentNullException instead.
            Assert.Equal(100, new OverviewPosition(reloaded, group).PlannedCostsOther);
            Assert.Throws<ArgumentNullException>(() => new OverviewPosition(reloaded, null));

            var stored = Budget.GetLoader().LoadSingle(budget.BudgetId);
            Assert.Equal(100, stored.Amount);
            Assert.Equal(2, stored.Positions.Count);

            // Turning the stored budget into a preset and back gives positions with purchase
            // amounts 30 (2 × 15) and 70 (3.5 × 20), sorted by quantity.
            var preset = stored.ToPreset();
            var fromPreset = preset.PresetPositions.Select(p => p.ToBudgetPosition()).OrderBy(p => p.Quantity).ToList();
            Assert.Equal(new[] { 30.0, 70.0 }, fromPreset.Select(p => p.PurchaseAmount));
            // The invoice position keeps paint's 70 and is marked billed.
            var invoice = paint.ToInvoicePosition();
            Assert.True(invoice.IsBilled);
            Assert.Equal(70, invoice.PurchaseAmount);
        }

        [Fact]
        public void PlanningsWorkPackagesAndSnapshotsAreScheduledAndReadBack()
        {
            Guid id = NewProject("Planning");
            var project = Project.GetLoader().LoadSingle(id);
            var design = project.CreatePlanning(false, "Design");
            project.Plannings.Add(design);
            // CreatePlanning with true gives a milestone without a name.
            var milestone = project.CreatePlanning(true, null);
            project.Plannings.Add(milestone);
            Assert.True(milestone.IsMilestone);
            // AddPlannings returns the ids of the plannings it adds. Build and "\tWalls" bring the
            // project to four plannings, and the ids are later used as indexers into Plannings.
            var added = project.AddPlannings(new[] { "Build", "\tWalls" }, null);
            Assert.Equal(4, project.Plannings.Count);

            var package = project.CreateWorkPackage("Paint");
            design.WorkPackages.Add(package);
            package.CalculateDuration(new DateTime(2026, 3, 2, 8, 0, 0), new DateTime(2026, 3, 3, 17, 0, 0));
            // 08:00 on 2 March to 17:00 on 3 March gives 16 hours, two days of 8 hours, not the 33
            // hours that elapse.
            Assert.Equal(TimeSpan.FromHours(16), package.Duration);
            package.CalculateStart(new DateTime(2026, 3, 3, 8, 0, 0));
            package.CalculateEnd(new DateTime(2026, 3, 5, 17, 0, 0));
            // With the start moved to 08:00 on 3 March and the end to 17:00 on 5 March, the
            // duration is 24 hours, three days of 8 hours.
            Assert.Equal(TimeSpan.FromHours(24), package.Duration);
            var backwards = project.CreateWorkPackage("Backwards");
            design.WorkPackages.Add(backwards);
            // An end before the start gives a duration of zero, not a negative one.
            backwards.CalculateDuration(new DateTime(2026, 3, 5, 8, 0, 0), new DateTime(2026, 3, 2, 8, 0, 0));
            Assert.Equal(TimeSpan.Zero, backwards.Duration);
            package.SetState(true);
            // SetState(true) picks the last of the project's work package statuses;
            // SetState(false), below, picks the first.
            Assert.Same(project.WorkPackageStatuses.Last(), package.Status);
            design.Progress = 50;
            project.Plannings[added.Last()].Progress = 100;
            // ComputeProgress runs before saving. Per the note on the assertion, (50 + 0 + 100) /
            // 3 = 50, and the milestone is not part of that average.
            project.ComputeProgress();
            project.SaveChanges();

            var loaded = Project.GetLoader().LoadSingle(id);
            Assert.Equal(50, loaded.ComputedProgress); // Design 50, Build 0, Walls 100, each one working day
            var stored = loaded.WorkPackages.Single(w => w.Name == "Paint");
            // The start and end set through CalculateStart and CalculateEnd are the values stored,
            // and the package reads back as done.
            Assert.Equal(new DateTime?[] { new DateTime(2026, 3, 3, 8, 0, 0), new DateTime(2026, 3, 5, 17, 0, 0) }, new[] { stored.StartDateTime, stored.EndDateTime });
            Assert.True(stored.IsDone);
            stored.SetState(false);
            Assert.Same(loaded.WorkPackageStatuses.First(), stored.Status);

            var snapshot = loaded.CreateSnapshot("Baseline");
            // The snapshot holds all four plannings and is saved with the project. After Design is
            // renamed to Draft, restoring the snapshot brings the name Design back, and the single
            // snapshot remains.
            Assert.Equal(4, snapshot.Plannings.Count);
            loaded.SaveChanges();
            var changed = Project.GetLoader().LoadSingle(id);
            changed.Plannings.Single(p => p.Name == "Design").Name = "Draft";
            changed.SaveChanges();
            var restoring = Project.GetLoader().LoadSingle(id);
            restoring.RestoreSnapshot(snapshot.PlanningSnapshotId);
            restoring.SaveChanges();
            restoring.UpdatePlannings();
            Assert.Contains("Design", Project.GetLoader().LoadSingle(id).Plannings.Select(p => p.Name));
            Assert.Single(Project.GetLoader().LoadSingle(id).PlanningSnapshots);
        }

        [Fact]
        public void UpdatePlanningsOnAnUnsavedProjectReturnsWithoutTouchingTheGanttModel()
        {
            var project = new Project { Name = "Unsaved" };
            // The project was never saved, so UpdatePlannings returns before the Gantt model is
            // set up.
            project.UpdatePlannings();
            Assert.False(project.GanttModelInitialized);
        }

        [Fact]
        public void UpdateDocumentsKeepsItsGuardAgainstCallsNestedInTheRefresh()
        {
            var stored = new Project { Name = "Docs", DocumentFolder = "Docs" };
            stored.SaveChanges();
            var project = Project.GetLoader().LoadSingle(stored.ProjectId);
            Assert.Empty(project.Documents);
            // The guard in the handler passes only while reloads is 0, and reloads++ counts every
            // DocumentFolder change to a non-empty value. A final count of 1 means exactly one
            // such change reached the handler, so neither nested call re-entered it.
            int reloads = 0;
            project.PropertyValueChanged += (s, e) =>
            {
                // The folder reloaded by the refresh raises this; both nested calls must return.
                if (e.PropertyName != Project.DOCUMENTFOLDER_PROPERTYNAME || string.IsNullOrEmpty(project.DocumentFolder) || reloads++ > 0)
                    return;
                // UpdateDocuments is called inside the outer refresh, then the folder is cleared
                // and UpdateDocuments is called again. Both calls are nested in the refresh that
                // raised this event.
                project.UpdateDocuments();
                project.DocumentFolder = "";
                project.UpdateDocuments();
            };
            project.DocumentFolder = "";
            project.UpdateDocuments();
            Assert.Equal(1, reloads);
        }

        [Fact]
        public void RemovingAPlanningDeletesItsNotificationRelation()
        {
            Guid id = NewProject("Notified planning");
            var project = Project.GetLoader().LoadSingle(id);
            var design = project.CreatePlanning(false, "Design");
            project.Plannings.Add(design);
            // The relation ties the current contact to the Design planning through ObjectId.
            project.NotificationObjectRelations.Add(new NotificationObjectRelation { ObjectId = design.PlanningId, ProjectId = id, ContactId = Contact.CurrentContact.ContactId });
            project.SaveChanges();

            var loaded = Project.GetLoader().LoadSingle(id);
            // Removing the planning from the loaded project and saving also removes every
            // notification relation whose ObjectId is its id.
            loaded.Plannings.Remove(loaded.Plannings.Single(p => p.Name == "Design"));
            loaded.SaveChanges();
            Assert.Empty(NotificationObjectRelation.GetLoader().Where(n => n.ObjectId == design.PlanningId));
        }

        [Fact]
        public void PlanningListsAreNumberedCopiedMovedAndPublished()
        {
            Guid id = NewProject("Tree");
            var project = Project.GetLoader().LoadSingle(id);
            var added = project.AddPlannings(new[] { "A", "A1", "A2", "B" }, null);
            var plannings = project.Plannings;
            // A1 and A2 get A as their parent, and B stays at top level.
            foreach (var child in added.Skip(1).Take(2))
                plannings[child].ParentPlanningId = added[0];
            // The absolute sort gives tree order A, A1, A2, B. The relative sort then numbers
            // plannings within each parent: A and A1 get 1, and A2 and B get 2.
            plannings.SortByAbsolutePosition();
            Assert.Equal(new[] { "A", "A1", "A2", "B" }, plannings.Select(p => p.Name));
            plannings.SortByRelativePosition();
            project.SaveChanges();
            var positions = Planning.GetLoader().Where(p => p.ProjectId == id).ToDictionary(p => p.Name, p => p.PositionNumber);
            Assert.Equal(new[] { 1, 1, 2, 2 }, new[] { "A", "A1", "A2", "B" }.Select(n => positions[n]));

            var target = Project.GetLoader().LoadSingle(NewProject("Copy"));
            // With false, no copy keeps an OriginalPlanningId. The parent links are moved to the
            // new ids, so A2's parent is the copied A.
            var copies = Project.GetLoader().LoadSingle(id).Plannings.CopyPlannings(target, false);
            Assert.DoesNotContain(copies, c => c.OriginalPlanningId != null);
            foreach (var copy in copies)
                target.Plannings.Add(copy);
            target.SaveChanges();
            var copied = Planning.GetLoader().Where(p => p.ProjectId == target.ProjectId).ToList();
            Assert.Equal(copied.Single(p => p.Name == "A").PlanningId, copied.Single(p => p.Name == "A2").ParentPlanningId);

            var publisher = Project.GetLoader().LoadSingle(id);
            var b = publisher.Plannings.Single(p => p.Name == "B");
            // Publishing B into the target project shows it there as a publication named B, whose
            // source is B's id.
            b.Publications.Add(new PlanningPublication(b, publisher, publisher.DataModel.GetLoader<Project>().LoadSingle(target.ProjectId)));
            publisher.SaveChanges();
            var shown = Project.GetLoader().LoadSingle(target.ProjectId).Plannings.Single(p => p.IsPublication);
            Assert.Equal(new object[] { "B", b.PlanningId }, new object[] { shown.Name, shown.Publication.SourcePlanningId });

            var source = Project.GetLoader().LoadSingle(id);
            Assert.Equal(ProjectClusterOperationResults.Success, source.CreateCluster("Order"));
            Assert.Equal(ProjectClusterOperationResults.Success, source.Cluster.AddProject(target.ProjectId));
            var first = source.Cluster.Relations[0];
            // The first relation can't move up but can move down. The source project is then
            // second and is stored with OrdinalPosition 1.
            Assert.False(source.Cluster.MoveRelationUp(first));
            Assert.True(source.Cluster.MoveRelationDown(first));
            Assert.Equal(id, source.Cluster.Relations[1].ProjectId);
            source.SaveChanges();
            Assert.Equal(1, ProjectClusterRelation.GetLoader().Where(r => r.ProjectId == id).Single().OrdinalPosition);
        }

        [Fact]
        public void ValidatePositionsRenumbersDuplicatePositions()
        {
            var plannings = new BusinessObjectList<Planning> { new Planning { Name = "A" }, new Planning { Name = "B" }, new Planning { Name = "C" } };
            // None of the three plannings is given a position. ValidatePositions numbers them 0, 1
            // and 2 in list order through the selected property.
            plannings.ValidatePositions(p => p.AbsolutePosition);
            Assert.Equal(new[] { 0, 1, 2 }, plannings.Select(p => p.AbsolutePosition));
        }
    }
}
