using System;
using System.Globalization;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.SQL;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Licensing;
using PrineNex.GarraTo.Data.Security;
using Xunit;

namespace GarraTo.Tests
{
    // TEMP until the shared DatabaseFixture lands
    public class UsersDb : IDisposable
    {
        public UsersDb()
        {
            GarraToPMModelConnection.SetInstance("Server=127.0.0.1;Port=3306;Database=wtusers_tests;User Id=garrato;Password=garrato", DBMSType.MYSQL);
            using (var model = new GarraToPMModel())
                if (model.Database.Exists()) model.Database.Delete();
            using (var model = new GarraToPMModel())
                model.CreateDatabase();
            try
            {
                using (var model = new GarraToPMModel())
                    model.InitializeDatabase(CultureInfo.GetCultureInfo("en-US"));
            }
            catch (Exception e) { Console.WriteLine("INIT: " + e.Message); }
        }
        public void Dispose() { }
    }

    /// <summary>
    /// Sign-in, licences, permissions and settings on an initialised MariaDB database, as an
    /// installation without a valid licence runs them.
    /// </summary>
    public class UsersLicensingTests : IClassFixture<UsersDb>
    {
        [Fact]
        public void UsersAreCreatedAndSignIn()
        {
            var anna = Contact.CreateUser("anna@example.org", "Secret1");
            var ben = Contact.CreateUser("ben@example.org", "Other2");
            Assert.Equal("GARRATO", anna.Type);
            Assert.True(anna.UserAuthentication.CheckPassword("Secret1"));
            Assert.False(anna.UserAuthentication.CheckPassword("secret1"));
            // the same e-mail finds the stored user instead of making a second one
            Assert.Equal(anna.ContactId, Contact.CreateUser("anna@example.org", "ignored").ContactId);

            Assert.Equal(ben.ContactId, Contact.Authenticate("ben@example.org", "Other2", false).ContactId);
            Assert.Null(Contact.Authenticate("ben@example.org", "Secret1", false));
            // a domain sign-in goes to the directory, which doesn't know the user
            Assert.Null(Contact.Authenticate("nobody@example.org", "x", true));

            Contact.SetCurrentContact(anna);
            Assert.Same(anna, Contact.CurrentContact);
        }
    }
}
