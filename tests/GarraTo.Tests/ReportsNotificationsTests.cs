using System;
using System.IO;
using System.Linq;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Windows.Outlook;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using Xunit;

namespace GarraTo.Tests
{
    // Jobs D23 (reports) and D24 (notifications) and a list query with a view filter, on the
    // initialised MariaDB database with the setup contact signed in as the client does.
    [Collection("Database")]
    public class ReportsNotificationsTests
    {
        public ReportsNotificationsTests()
        {
            AppConfig.Application = AppKeys.GarraToClient;
            using (var model = new GarraToPMModel())
                Contact.SetCurrentContact(model.GetQueryable<Contact>().OrderBy(c => c.CreatedDate).First());
        }

        private static Contact NewContact(string name, string email)
        {
            var contact = new Contact { Name = name, FirstName = name.Split(' ')[0], LastName = name.Split(' ')[1], Email = email, Sid = Guid.NewGuid().ToString() };
            using (var model = new GarraToPMModel())
            {
                model.Add(contact);
                model.SaveChanges();
            }
            BusinessObjectCache.ReloadCache();
            return contact;
        }

        [Fact]
        public void WorkPackageChangeNotifiesItsResourceWithTheWorkPackageText()
        {
            var resource = NewContact("Nora Notified", "nora@example.com");
            var project = new Project { Name = "Notify fair" };
            project.SaveChanges();
            project = Project.GetLoader().LoadSingle(project.ProjectId);
            var package = project.CreateWorkPackage("Paint the stand");
            package.ContactId = resource.ContactId;
            project.WorkPackages.Add(package);
            project.SaveChanges();

            Assert.True(project.NotifyWorkPackages(ChangeStates.Modified));
            var message = package.Recipients.Single();
            Assert.Equal(resource.ContactId, message.ToContactId);
            Assert.Equal(OutlookNotificationTypes.Modified, message.TemplateNotificationType);

            var text = message.Template.GetNotificationText();
            Assert.Contains("Paint the stand", text.Item2);
            Assert.Contains("Notify fair", text.Item2);
            Assert.Contains("Nora Notified", text.Item1);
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

            var template = new EmailTemplate(project) { RecipientRule = "<PROJECT_MANAGER_ALL><PROJECT_MANAGER_5>", SubjectRule = "<PROJECT_NAME> <PROJECT_NUMBER>" };
            template.AssignData();
            // the contact without an e-mail is skipped; an unfilled numbered tag is cleared
            Assert.Equal("mara@example.com; ", template.GetRecipients());
            Assert.Equal("Mail fair " + project.Number, template.GetSubject());
            Assert.Equal("Mail fair", template.ProjectName);

            var element = new OutlookElement { ContactId = Contact.CurrentContact.ContactId, PlanningReservationId = package.PlanningReservationId, NotificationType = (int)OutlookNotificationTypes.TaskRequest, IsLinked = true };
            using (var model = new GarraToPMModel())
            {
                model.Add(element);
                model.SaveChanges();
            }
            BusinessObjectCache.ReloadCache();
            var view = WorkPackageView.GetLoader().LoadSingle(package.PlanningReservationId);
            Assert.Equal(element.ElementId, view.GetOutlookElement(OutlookNotificationTypes.TaskRequest).ElementId);
            Assert.Null(view.GetOutlookElement(OutlookNotificationTypes.Modified));
            Assert.Equal((int)OutlookNotificationTypes.TaskRequest, view.OutlookSync);
        }
    }
}
