/*
 * Integration tests on the shared "Database" collection that build projects through the business
 * objects, save and reload them, then check work-package notifications, e-mail template filling,
 * Outlook element lookup, silent report export and calendar list queries. The constructor signs a
 * contact in before each test, and NewContact inserts contacts through its own model and then
 * reloads the business object cache. SilentExport exposes the protected export path of
 * ReportingBase so the report tests can call it directly.
 */
using DevExpress.Data.Filtering;
using System;
using System.IO;
using System.Linq;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Windows.Outlook;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Reporting;
using Xunit;

namespace GarraTo.Tests
{
    // Reports and notifications and a list query with a view filter, on the
    // initialised MariaDB database with the setup contact signed in as the client does.
    [Collection("Database")]
    public class ReportsNotificationsTests
    {
        /// <summary>
        /// xUnit builds a new instance per test, so this runs before every test: the application
        /// key is set before any model is created, and the contact with the earliest CreatedDate
        /// becomes current; First throws if the table has no contacts.
        /// </summary>
        public ReportsNotificationsTests()
        {
            AppConfig.Application = AppKeys.GarraToClient;
            using (var model = new GarraToPMModel())
                Contact.SetCurrentContact(model.GetQueryable<Contact>().OrderBy(c => c.CreatedDate).First());
        }

        /// <summary>
        /// The name must contain a space, or Split(' ')[1] throws; "Nora Notified" gives FirstName
        /// "Nora" and LastName "Notified". The e-mail may be null, and a fresh GUID Sid keeps each
        /// contact distinct.
        /// </summary>
        private static Contact NewContact(string name, string email)
        {
            var contact = new Contact { Name = name, FirstName = name.Split(' ')[0], LastName = name.Split(' ')[1], Email = email, Sid = Guid.NewGuid().ToString() };
            using (var model = new GarraToPMModel())
            {
                model.Add(contact);
                model.SaveChanges();
            }
            // Reloaded after the save so lookups through the cache can find the contact just
            // added.
            BusinessObjectCache.ReloadCache();
            return contact;
        }

        [Fact]
        public void WorkPackageChangeNotifiesItsResourceWithTheWorkPackageText()
        {
            var resource = NewContact("Nora Notified", "nora@example.com");
            var project = new Project { Name = "Notify fair" };
            // Saved and reloaded through the loader so the project exists in the database before
            // work packages are added to it.
            project.SaveChanges();
            project = Project.GetLoader().LoadSingle(project.ProjectId);
            var package = project.CreateWorkPackage("Paint the stand");
            package.ContactId = resource.ContactId;
            project.WorkPackages.Add(package);
            project.SaveChanges();

            // One resource is assigned, so exactly one recipient message is expected, addressed to
            // that contact with the Modified type.
            Assert.True(project.NotifyWorkPackages(ChangeStates.Modified));
            var message = package.Recipients.Single();
            Assert.Equal(resource.ContactId, message.ToContactId);
            Assert.Equal(OutlookNotificationTypes.Modified, message.TemplateNotificationType);

            // The notification text is a pair: the second part must name both the work package and
            // the project, the first part the resource.
            var text = message.Template.GetNotificationText();
            Assert.Contains("Paint the stand", text.Item2);
            Assert.Contains("Notify fair", text.Item2);
            Assert.Contains("Nora Notified", text.Item1);

            // A second round on a freshly loaded project: renaming the package and doubling its
            // work amount must notify again, list the package among the cluster notifications and
            // carry the new name.
            project = Project.GetLoader().LoadSingle(project.ProjectId);
            package = project.WorkPackages.Single();
            package.Name = "Paint the big stand";
            package.WorkAmount *= 2;
            Assert.True(project.NotifyWorkPackages(ChangeStates.Modified));
            Assert.Contains(package, project.ClusterNotifications);
            Assert.Contains("Paint the big stand", package.Recipients.Single().Template.GetNotificationText().Item2);
        }

        [Fact]
        public void FinishingAnActivitysWorkPackagesTellsTheSuccessorsResourceItsPredecessorIsDoneNotDelegated()
        {
            var resource = NewContact("Sam Successor", "sam@example.com");
            var project = new Project { Name = "Successor fair" };
            // Both plannings are created without saving; they go into Plannings and the Gantt
            // model so the finish-to-start constraint can link Build to Paint.
            var build = project.CreatePlanning(false, "Build");
            var paint = project.CreatePlanning(false, "Paint");
            project.Plannings.Add(build);
            project.Plannings.Add(paint);
            project.GanttModel.Add(build);
            project.GanttModel.Add(paint);
            project.GanttModel.NewConstraint((SchedulingPlanning)build, (SchedulingPlanning)paint, ConstraintType.FinishToStart);
            var walls = project.CreateWorkPackage("Build walls");
            build.WorkPackages.Add(walls);
            var stand = project.CreateWorkPackage("Paint the stand");
            paint.WorkPackages.Add(stand);
            stand.ContactId = resource.ContactId;
            // While the predecessor's work is open, the resource's default message is a
            // delegation.
            Assert.Equal(MessageEventType.WorkPackageDelegated, stand.DefaultRecipients.Single(m => m.ToContactId == resource.ContactId).MessageEventType);

            // Marking the only work package of the predecessor done switches the same resource's
            // message to predecessor-done, with nothing saved in between.
            walls.IsDone = true;
            Assert.Equal(MessageEventType.WorkPackagePredecessorDone, stand.DefaultRecipients.Single(m => m.ToContactId == resource.ContactId).MessageEventType);
        }

        [Fact]
        public void EmailTemplateFillsProjectDataAndWorkPackageReadsItsOutlookElement()
        {
            var manager = NewContact("Mara Manager", "mara@example.com");
            var mailless = NewContact("Nils Nomail", null);
            var project = new Project { Name = "Mail fair" };
            project.SaveChanges();
            project = Project.GetLoader().LoadSingle(project.ProjectId);
            project.ManagerContacts.Add(mailless);
            project.ManagerContacts.Add(manager);
            var package = project.CreateWorkPackage("Book the hall");
            package.ContactId = manager.ContactId;
            project.WorkPackages.Add(package);
            project.SaveChanges();
            project = Project.GetLoader().LoadSingle(project.ProjectId);

            // With two managers, the numbered tag for a fifth manager has nothing to fill; each
            // address is followed by "; ", hence the trailing separator.
            var template = new EmailTemplate(project) { RecipientRule = "<PROJECT_MANAGER_ALL><PROJECT_MANAGER_5>", SubjectRule = "<PROJECT_NAME> <PROJECT_NUMBER>" };
            template.AssignData();
            // the contact without an e-mail is skipped; an unfilled numbered tag is cleared
            Assert.Equal("mara@example.com; ", template.GetRecipients());
            Assert.Equal("Mail fair " + project.Number, template.GetSubject());
            Assert.Equal("Mail fair", template.ProjectName);

            // A linked Outlook element of the TaskRequest type for the current contact, tied to
            // the package through its PlanningReservationId.
            var element = new OutlookElement { ContactId = Contact.CurrentContact.ContactId, PlanningReservationId = package.PlanningReservationId, NotificationType = (int)OutlookNotificationTypes.TaskRequest, IsLinked = true };
            using (var model = new GarraToPMModel())
            {
                model.Add(element);
                model.SaveChanges();
            }
            // Reloaded so the view loader below sees the element just saved.
            BusinessObjectCache.ReloadCache();
            var view = WorkPackageView.GetLoader().LoadSingle(package.PlanningReservationId);
            // The lookup is by notification type: TaskRequest finds the element, Modified finds
            // none, and OutlookSync carries the TaskRequest value as an int.
            Assert.Equal(element.ElementId, view.GetOutlookElement(OutlookNotificationTypes.TaskRequest).ElementId);
            Assert.Null(view.GetOutlookElement(OutlookNotificationTypes.Modified));
            Assert.Equal((int)OutlookNotificationTypes.TaskRequest, view.OutlookSync);
        }

        // A program's silent export goes through ReportingBase.ExportProjectsSilent.
        private class SilentExport : ReportingBase
        {
            public SilentExport(ReportEngines engine) : base(engine, true) { }

            /// <summary>
            /// Exports the given projects to HTML at targetFile and returns what
            /// ExportProjectsSilent returns.
            /// </summary>
            public string Export(BusinessObjectList<Project> projects, Report report, string targetFile)
            {
                return ExportProjectsSilent(projects, report, ReportType.HTML, targetFile);
            }
        }

        // A report file as the program imports it (Report.LoadFromFile tells the engine from its
        // text), naming the project's work packages.
        [Theory]
        [InlineData(ReportEngines.ListAndLabel, "Project.Name Project_ReportWorkPackages.Name")]
        [InlineData(ReportEngines.DevExpress, "<XtraReport Text=\"[Project.Name]\" DataMember=\"Project_ReportWorkPackages\" />")]
        public void SilentReportExportWritesTheProjectsAndTheirFilteredWorkPackages(ReportEngines engine, string layout)
        {
            // The engine is part of the name, so each theory case asserts on its own project.
            var project = new Project { Name = "Report fair " + engine };
            project.SaveChanges();
            project = Project.GetLoader().LoadSingle(project.ProjectId);
            project.WorkPackages.Add(project.CreateWorkPackage("Hang the banner"));
            var sweep = project.CreateWorkPackage("Sweep the floor");
            sweep.IsBillable = false;
            project.WorkPackages.Add(sweep);
            project.SaveChanges();

            // GetTempFileName creates an empty file; writing the layout text into it lets
            // LoadFromFile pick the engine, which the next assertion checks.
            var file = Path.GetTempFileName();
            File.WriteAllText(file, layout);
            var report = new Report { Name = "Fair report" };
            report.LoadFromFile(file);
            Assert.Equal(engine, report.Engine);
            // A GUID in "N" form (32 hex digits) gives each run its own output file.
            var target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");
            // the report filter keeps the billable work packages only
            var filter = new ReportFilter { WorkPackageBillable = true };
            // The project is loaded afresh so both work packages come from the database before the
            // filter drops the non-billable one.
            var projects = filter.Apply(new BusinessObjectList<Project> { Project.GetLoader().LoadSingle(project.ProjectId) });
            new SilentExport(engine).Export(projects, report, target);

            var html = File.ReadAllText(target);
            Assert.Contains("Report fair " + engine, html);
            Assert.Contains("Hang the banner", html);
            Assert.DoesNotContain("Sweep the floor", html);
        }

        [Fact]
        public void SilentExportRefusesAnUnknownEngine()
        {
            // 7 matches no engine the export knows; Assert.Throws needs exactly Exception, not a
            // subtype, and its message must contain the number.
            var report = new Report { Name = "Odd report", ReportEngine = 7 };
            var error = Assert.Throws<Exception>(() => new SilentExport(ReportEngines.ListAndLabel).Export(new BusinessObjectList<Project>(), report, "odd.html"));
            Assert.Contains("7", error.Message);
        }

        [Fact]
        public void CalendarQueryWithAViewFilterReturnsJustTheSelectedActivities()
        {
            var project = new Project { Name = "Calendar fair" };
            project.SaveChanges();
            project = Project.GetLoader().LoadSingle(project.ProjectId);
            foreach (var name in new[] { "Build the stand", "Staff the stand" })
            {
                var planning = project.CreatePlanning(false, name);
                // Both activities fall on the same day, inside the May 1 to June 1 window queried
                // below.
                planning.StartDateTime = new DateTime(2030, 5, 6, 8, 0, 0);
                planning.EndDateTime = new DateTime(2030, 5, 6, 16, 0, 0);
                project.Plannings.Add(planning);
            }
            project.SaveChanges();

            using (var model = new GarraToPMModel())
            {
                var start = new DateTime(2030, 5, 1);
                var end = new DateTime(2030, 6, 1);
                // A null filter returns all calendar items in the window, so the count is
                // restricted to this project's id.
                Assert.Equal(2, model.Query.List.GetCalendarItems(start, end, null).Count(c => c.ProjectId == project.ProjectId));
                // Both conditions must hold, so of this project's two activities only "Build the
                // stand" passes, and Single demands exactly one result.
                var filter = new GroupOperator(GroupOperatorType.And,
                    new BinaryOperator(new OperandProperty("ProjectName"), new ConstantValue("Calendar fair"), BinaryOperatorType.Equal),
                    new BinaryOperator(new OperandProperty("PlanningName"), new ConstantValue("Build the stand"), BinaryOperatorType.Equal));
                var item = model.Query.List.GetCalendarItems(start, end, filter).Single();
                Assert.Equal("Build the stand", item.PlanningName);
            }
        }
    }
}
