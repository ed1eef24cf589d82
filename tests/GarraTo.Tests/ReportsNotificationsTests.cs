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
    }
}
