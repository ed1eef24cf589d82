/*
 * Tests sign-in, licence keys, permission gates and stored settings against the shared database,
 * one scenario per test. Each test creates its own users through Contact.CreateUser, which returns
 * the existing row when an e-mail is reused, so tests can share the database. Tests that switch
 * the current contact, the resource culture or the permission rows keep the previous state and
 * restore it in a finally block. A cache reload follows each change of user or permission, because
 * the permission checks and cached lists are read from BusinessObjectCache. Configuration objects
 * are written through the Save helper and then re-read with ForceReload, so each assertion checks
 * the stored value and not the one held in memory.
 */
using System;
using System.Globalization;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.SQL;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Licensing;
using PrineNex.GarraTo.Data.Security;
using PrineNex.Common;
using PrineNex.Common.Resources;
using PrineNex.Common.Security;
using PrineNex.Common.UserDefaults;
using PrineNex.GarraTo.Data.Utils;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Web.Models.Azure;
using Xunit;

namespace GarraTo.Tests
{
    /// <summary>
    /// Sign-in, licences, permissions and settings on an initialised MariaDB database, as an
    /// installation without a valid licence runs them.
    /// </summary>
    [Collection("Database")]
    public class UsersLicensingTests
    {
        [Fact]
        public void UsersAreCreatedAndSignIn()
        {
            var anna = Contact.CreateUser("anna@example.org", "Secret1");
            var ben = Contact.CreateUser("ben@example.org", "Other2");
            Assert.Equal("GARRATO", anna.Type);
            // Password checks are case-sensitive: "secret1" differs from "Secret1" only in its
            // first letter and is rejected.
            Assert.True(anna.UserAuthentication.CheckPassword("Secret1"));
            Assert.False(anna.UserAuthentication.CheckPassword("secret1"));
            // the same e-mail finds the stored user instead of making a second one
            Assert.Equal(anna.ContactId, Contact.CreateUser("anna@example.org", "ignored").ContactId);

            // The last argument selects a domain sign-in; with false the stored password is
            // checked, and a wrong password gives null rather than an exception.
            Assert.Equal(ben.ContactId, Contact.Authenticate("ben@example.org", "Other2", false).ContactId);
            Assert.Null(Contact.Authenticate("ben@example.org", "Secret1", false));
            // a domain sign-in goes to the directory, which doesn't know the user
            Assert.Null(Contact.Authenticate("nobody@example.org", "x", true));

            // the signed-in user asks for a token
            anna = Contact.Authenticate("anna@example.org", "Secret1", false);
            // Sets the process-wide current contact, which later tests read and restore, so every
            // test that changes it must put it back.
            Contact.SetCurrentContact(anna);
            Assert.Same(anna, Contact.CurrentContact);

            // the token carries the account and a session that is stored once and then reused
            var account = new AzureAccount { AccountId = Guid.NewGuid() };
            string token = anna.GetLoginToken(account);
            // The token is URL-escaped ciphertext, so it is unescaped first and then decrypted
            // with the same IQSecurity instance that made it.
            string clear = IQSecurity.Instance.Decrypt(Uri.UnescapeDataString(token));
            Assert.StartsWith(account.AccountId + "#", clear);
            // The decrypted text has the form "<account id>#...#<session id>", with a space before
            // the last '#', so both ends are checked separately.
            Assert.EndsWith(" #" + anna.SessionId, clear);
            Assert.Equal(anna.SessionId, Contact.GetLoader().LoadSingle(anna.ContactId).SessionId);
            // A second token request must not make a new session: the stored SessionId read back
            // afterwards is the same as after the first request.
            anna.GetLoginToken(account);
            Assert.Equal(anna.SessionId, Contact.GetLoader().LoadSingle(anna.ContactId).SessionId);

            // a GARRATO user has no Windows identity: the action runs as the process
            Assert.False(anna.CanImpersonate);
            // Impersonate returns the delegate's result, so 7 comes back unchanged even though no
            // identity switch takes place.
            Assert.Equal(7, anna.Impersonate(() => 7));
        }

        /// <summary>
        /// A key in the grouped key format that the test expects not to decrypt; it differs from
        /// the next key only in one character of the last group.
        /// </summary>
        static readonly string ChecksumFails = "YRBYXG-BYFYAD-OONEKB-CGY4DO-XNYET4";
        static readonly string DecryptionFails = "YRBYXG-BYFYAD-OONEKB-CGY4DO-XNYEB4";

        [Fact]
        public void KeysThatFailLeaveTheInstallationUnlicensed()
        {
            Assert.False(new MasterLicense(ChecksumFails).Decrypted);
            Assert.False(new MasterLicense(DecryptionFails).Decrypted);
            Assert.False(new MasterLicense("ABC").Decrypted);

            // an update stores the keys whatever they decode to; a later update skips stored ones
            using (var model = new GarraToPMModel())
                model.InitializeDatabase(CultureInfo.GetCultureInfo("en-US"), ChecksumFails, DecryptionFails, "");
            using (var model = new GarraToPMModel())
                model.InitializeDatabase(CultureInfo.GetCultureInfo("en-US"), ChecksumFails);
            var stored = MasterLicense.GetLoader().LoadAll();
            // Descending order puts ChecksumFails first: the keys agree up to the last group,
            // where 'T' in "XNYET4" sorts after 'B' in "XNYEB4".
            Assert.Equal(new[] { ChecksumFails, DecryptionFails }, stored.Select(l => l.LicenseKey).OrderByDescending(k => k));

            var user = Contact.CreateUser("erik@example.org", "Pw3");
            // Creating the manager registers it as IQLicenseManager.Instance, which the gates
            // below read; the features come from keys that never decrypted.
            var manager = new IQAppLicenseManager(stored, user, true, AppKeys.Outlook);
            Assert.Same(manager, IQLicenseManager.Instance);
            var features = manager.Features;
            Assert.False(features.DivisionEnabled);
            Assert.False(features.ProjectRequestEnabled);
            Assert.False(features.IsReadOnly);
            Assert.True(features.ContactsEnabled);
            // no seat to take: no client licence is written
            Assert.Empty(ClientLicense.GetLoader().LoadAll());

            // what the gates hide from their users
            Assert.NotEmpty(Division.GetLoader().LoadAll());
            // Division rows exist in the table, but the cache returns none while DivisionEnabled
            // is off.
            Assert.Empty(BusinessObjectCache.Divisions);
            Assert.False(GlobalPermission.IsProjectRequestCreateAllowed());

            // a licence slot keeps the type it is given
            var slot = new ClientLicense();
            slot.LicenseKey = "slot-1";
            // The licence type is set through SetLicenseType and read back through the
            // Is...UserLicense flags, so the two sides must agree after a save and load.
            slot.SetLicenseType(ClientLicense.ClientLicenseType.ViewerLicense);
            var other = new ClientLicense();
            other.LicenseKey = "slot-2";
            other.SetLicenseType(ClientLicense.ClientLicenseType.WebUserLicense);
            using (var model = new GarraToPMModel())
            {
                model.Add(slot);
                model.Add(other);
                model.SaveChanges();
            }
            // Ordering by key puts "slot-1" first, so index 0 must be the viewer slot and index 1
            // the web slot.
            var stored2 = ClientLicense.GetLoader().LoadAll().OrderBy(l => l.LicenseKey).ToList();
            Assert.True(stored2[0].IsViewerUserLicense);
            Assert.True(stored2[1].IsWebUserLicense);
            using (var model = new GarraToPMModel())
            {
                // Removes every client licence so that this test and others that expect an empty
                // ClientLicense table still pass on the next run.
                foreach (var l in model.GetLoader<ClientLicense>().LoadAll())
                    model.Delete(l);
                model.SaveChanges();
            }
        }

        [Fact]
        public void SecurityOnGivesAdministratorsAllAndPlainUsersTheirOwnRights()
        {
            // Saved so the finally block can restore the current contact for later tests in the
            // collection.
            var before = Contact.CurrentContact;
            var carla = Contact.CreateUser("carla@example.org", "Pw4");
            var dave = Contact.CreateUser("dave@example.org", "Pw5");
            var admin = new UserPermission { UserSid = carla.Sid };
            // Sets every permission flag on carla's row, which makes her the only administrator
            // found below.
            admin.EnableAllPermissions();
            // Dave's row grants project read only; each check below that he fails depends on the
            // other flags staying unset.
            var plain = new UserPermission { UserSid = dave.Sid, ProjectRead = true };
            var project = new Project { Name = "Secured" };
            using (var model = new GarraToPMModel())
            {
                model.Add(admin);
                model.Add(plain);
                model.Add(project);
                model.SaveChanges();
            }
            try
            {
                Assert.Equal(new[] { carla.ContactId }, UserPermission.GetAllAdministrators().Select(c => c.ContactId));
                // The view lists one row per user who may see the project, so both users with a
                // permission row appear for the new project.
                var contacts = ProjectUserPermissionView.GetLoader().Where(p => p.ProjectId == project.ProjectId).Select(p => p.ContactId).ToList();
                Assert.Contains(carla.ContactId, contacts);
                Assert.Contains(dave.ContactId, contacts);

                Contact.SetCurrentContact(carla);
                // The cache is reloaded after each user switch; without it the permission checks
                // would still answer for the previous user.
                BusinessObjectCache.ReloadCache();
                Assert.True(GlobalPermission.IsSecurityEnabled);
                Assert.True(GlobalPermission.IsPermissionsAdministrateAllowed());
                Assert.True(GlobalPermission.IsProjectCreateAllowed());
                Assert.True(GlobalPermission.IsPermissionAllowed("AddressBookModify"));
                Assert.True(Project.GetLoader().LoadSingle(project.ProjectId).Permission.ProjectModifyAllowed);

                Contact.SetCurrentContact(dave);
                BusinessObjectCache.ReloadCache();
                Assert.True(GlobalPermission.IsSecurityEnabled);
                Assert.False(GlobalPermission.IsPermissionsAdministrateAllowed());
                Assert.False(GlobalPermission.IsProjectCreateAllowed());
                Assert.True(GlobalPermission.IsProjectReadAllowed());
                // A permission name that does not exist is denied rather than raising an error.
                Assert.False(GlobalPermission.IsPermissionAllowed("NoSuchPermission"));
                var permission = Project.GetLoader().LoadSingle(project.ProjectId).Permission;
                Assert.True(permission.ProjectReadAllowed);
                Assert.False(permission.ProjectModifyAllowed);
                var view = new GarraToPMModel().GetLoader<ProjectView>().LoadSingle(project.ProjectId);
                Assert.True(view.Permission.ProjectReadAllowed);
                Assert.False(view.Permission.ProjectModifyAllowed);

                // The role with type 16 starts with every checked flag off; EnableAllPermissions
                // sets them on the loaded object only, because nothing is saved.
                var none = RolePermission.GetLoader().LoadAll().Single(r => r.RoleType == 16);
                Assert.False(none.ProjectRead);
                none.EnableAllPermissions();
                Assert.True(none.ProjectRead && none.ProjectDelete && none.NoteAccess);
            }
            finally
            {
                using (var model = new GarraToPMModel())
                {
                    // Deletes every user permission row, not only the two added here, so security
                    // is not left on with these grants for later tests.
                    model.Delete(model.GetLoader<UserPermission>().LoadAll());
                    model.SaveChanges();
                }
                Contact.SetCurrentContact(before);
                // Reloads the cache after restoring the user so cached permissions do not stay
                // tied to carla or dave.
                BusinessObjectCache.ReloadCache();
            }
        }

        [Fact]
        public void SettingsUserDefaultsViewsAndCustomFields()
        {
            var before = Contact.CurrentContact;
            var fay = Contact.CreateUser("fay@example.org", "Pw6");
            var gus = Contact.CreateUser("gus@example.org", "Pw7");
            Contact.SetCurrentContact(fay);
            try
            {
                // The option dialog lock starts empty, holds the contact it is given, and is
                // cleared by passing null.
                Assert.Null(OtherConfiguration.GetOptionDialogLock());
                OtherConfiguration.SetOptionDialogLock(gus);
                Assert.Equal(gus.ContactId, OtherConfiguration.GetOptionDialogLock().ContactId);
                OtherConfiguration.SetOptionDialogLock(null);
                Assert.Null(OtherConfiguration.GetOptionDialogLock());

                var other = new OtherConfiguration();
                Assert.True(other.GetAutomaticLicenseDistributionEnabled());
                other.SetAutomaticLicenseDistribution(false);
                // After a save and reload, 30 reads back as 1, so the stored hours per day are not
                // returned exactly as given.
                other.SetWorkDurationPerDay(30);
                using (var model = new GarraToPMModel())
                {
                    other.AddToDataModel(model);
                    model.SaveChanges();
                }
                other.ForceReload();
                Assert.False(other.GetAutomaticLicenseDistributionEnabled());
                Assert.Equal(1, other.GetWorkDurationPerDay());

                AppConfig.Application = AppKeys.GarraToClient;
                // The defaults manager is fetched while the application key is GarraToClient; the
                // key is then set back for the rest of the process.
                var defaults = UserDefaultManager.Instance;
                AppConfig.Application = AppKeys.GarraTo;
                defaults.SetValue(StorageType.User, "Grid.Width", 640);
                defaults.SetValue(StorageType.User, "Grid.Title", "Mine");
                Assert.Equal(640, defaults.GetInteger(StorageType.User, "Grid.Width", 0));
                Assert.Equal("Mine", defaults.GetValue(StorageType.User, "Grid.Title", null));
                // A missing key returns the default passed in, here 5; after DeleteKey a key
                // behaves the same way and gives 0.
                Assert.Equal(5, defaults.GetInteger(StorageType.User, "Grid.Missing", 5));
                defaults.DeleteKey(StorageType.User, "Grid.Width");
                Assert.Equal(0, defaults.GetInteger(StorageType.User, "Grid.Width", 0));
                // Global and user storage are kept apart: writing "All" globally leaves the user
                // value "Mine" in place.
                defaults.SetValue(StorageType.Global, "Grid.Title", "All");
                Assert.Equal("Mine", defaults.GetValue(StorageType.User, "Grid.Title", null));
                Assert.Equal("All", defaults.GetValue(StorageType.Global, "Grid.Title", null));

                var mine = new View { Name = "B mine", ContactId = fay.ContactId, Type = 1 };
                var shared = new View { Name = "A shared", ContactId = gus.ContactId, IsGlobalView = true, Type = 1 };
                var hidden = new View { Name = "C gantt", ContactId = fay.ContactId, Type = 100 };
                var foreign = new View { Name = "D his", ContactId = gus.ContactId, Type = 1 };
                var field = new CustomExpandDefault { TableName = "Project", ColumnName = "Budget code", DisplayName = "Budget code", Type = DataTypes.Int };
                using (var model = new GarraToPMModel())
                {
                    model.Add(new object[] { mine, shared, hidden, foreign, field });
                    model.SaveChanges();
                }
                // Only names of the form "<letter> ..." are kept, so the views of other tests are
                // filtered out. Fay sees her own type-1 view and gus's global view in name order,
                // but not her type-100 view or gus's private view.
                var names = NavigationView.LoadMyViews().Select(v => v.Name).Where(n => n.Length > 2 && n[1] == ' ').ToList();
                Assert.Equal(new[] { "A shared", "B mine" }, names);

                // Reloads the cache after the field definition is saved, before a value refers to
                // it by id.
                BusinessObjectCache.ReloadCache();
                var value = new CustomExpand { CustomExpandDefaultId = field.CustomExpandDefaultId, ObjectId = Guid.NewGuid() };
                value.SetValue(42);
                // A string that is not a number for an Int field leaves the earlier value 42 in
                // place.
                value.SetValue("not a number");
                Assert.Equal(42, value.GetValue());
            }
            finally
            {
                Contact.SetCurrentContact(before);
            }
        }

        [Fact]
        public void DocumentMailAndClientNumberSettingsAreStoredAndReadBack()
        {
            var documents = new DocumentConfiguration();
            Assert.True(documents.GetFileServerIsEnabled());
            documents.SetSharePointIsEnabled(true);
            documents.SetSharePointPath("http://intranet/docs");
            // Save writes through a fresh model; ForceReload then re-reads, so the assertions
            // check the stored values.
            Save(documents);
            documents.ForceReload();
            Assert.True(documents.GetSharePointIsEnabled());
            Assert.Equal("http://intranet/docs", documents.GetSharePointPath());

            var mail = new SmtpClientConfiguration();
            // Before anything is stored the SMTP port reads as 25.
            Assert.Equal(25, mail.GetPortNumer());
            mail.SetHostName("mail.example.org");
            mail.SetPortNumber(587);
            mail.SetSslEnabled(true);
            mail.SetUserName("robot");
            mail.SetPassword("Mail8");
            Save(mail);
            mail.ForceReload();
            var client = mail.GetSmtpClient();
            Assert.Equal("mail.example.org", client.Host);
            Assert.Equal(587, client.Port);
            Assert.True(client.EnableSsl);
            Assert.Equal("Mail8", mail.GetPassword());
            // Reads the raw configuration row with this id; the assertion after it requires that
            // the value differs from the clear password "Mail8".
            var stored = Configuration.GetLoader().LoadSingle(new Guid("2ec04dcb-e8d7-4963-9d31-d5c2c91ed8ee")).Value;
            Assert.NotEqual("Mail8", stored);

            var numbers = new ClientNumberConfiguration();
            numbers.SetPrefixIsEnabled(true);
            numbers.SetPrefixType(NumberPrefixType.FixText);
            // The fixed text has spaces around it, yet "K-" is accepted below, so the prefix is
            // compared without them.
            numbers.SetPrefixFixText(" K- ");
            // An enum value outside the defined prefix types is rejected when it is set, before
            // anything is saved.
            Assert.Throws<ArgumentOutOfRangeException>(() => numbers.SetPrefixType((NumberPrefixType)99));
            Save(numbers);
            numbers.ForceReload();
            Assert.True(ClientNumberConfiguration.IsPrefixValid(numbers, "K-"));
            Assert.False(ClientNumberConfiguration.IsPrefixValid(numbers, "X-"));
            int counter = 0;
            // Starting from counter 0, the first number built is 0002 and the next 0003, with the
            // counter left at 3; each call leaves the counter at the number it built, padded to
            // four digits.
            Assert.Equal("K-0002", numbers.BuildClientNumber("K-", "", ref counter));
            Assert.Equal("K-0003", numbers.BuildClientNumber("K-", "", ref counter));
            Assert.Equal(3, counter);
        }

        [Fact]
        public void NotificationRoleAndCustomFieldTypeShowTheirNames()
        {
            // The culture is switched for resource lookups only; the finally block resets it to
            // null so later tests are not localised.
            IQResourceManager.CurrentCulture = CultureInfo.GetCultureInfo("de");
            try
            {
                // Single requires exactly one work-package "modified" template among the seeded
                // notifications.
                var template = new GarraToPMModel().GetLoader<Notification>().LoadAll().Single(n => n.ElementType == (int)ElementTypes.WorkPackage && n.EventType == (int)ChangeStates.Modified);
                Assert.Equal("Arbeitspaket - Geändert", template.Name);
                Assert.Equal("Kunde", RolePermission.GetLoader().LoadAll().Single(r => r.RoleType == (int)RoleTypes.Customer).RoleName);
                Assert.Equal("Ganzzahl", new CustomExpandDefault { Type = DataTypes.Int }.LocalizedDefaultType);
            }
            finally
            {
                IQResourceManager.CurrentCulture = null;
            }
        }

        /// <summary>
        /// Adds the configuration's values to a fresh model and saves them; callers then
        /// ForceReload to read back what was stored.
        /// </summary>
        static void Save(ConfigurationBase configuration)
        {
            using (var model = new GarraToPMModel())
            {
                configuration.AddToDataModel(model);
                model.SaveChanges();
            }
        }
    }
}
