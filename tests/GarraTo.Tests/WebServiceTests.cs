/*
 * Starts an in-process web-service host for each test and points the library's document and
 * account clients at it through a connection string. The constructor finds a free loopback port,
 * starts the host with a document store under a per-test temporary folder, a notification service
 * and one known account, and builds the connection string from the host URL. Tests call the
 * clients and check results against local files, store sizes and the requests the host recorded.
 * Dispose stops the host and deletes the temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Web.Clients;
using PrineNex.GarraTo.Data.Web.Clients.Azure;
using WebServices;
using Xunit;

namespace GarraTo.Tests
{
    /// <summary>
    /// The data library's web clients against the web-service stand-in (stubs/WebServices) on a free port.
    /// A found account's database configuration sets the application's database type, so these
    /// tests run in the database collection and set the type back.
    /// </summary>
    [Collection("Database")]
    public class WebServiceTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own folder and
        /// its own host.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "ws-" + Guid.NewGuid().ToString("N"));
        readonly WebServiceHost _host;
        readonly string _connectionString;

        public WebServiceTests()
        {
            // Binding port 0 lets the system choose a free port; the listener is stopped at once
            // so the host can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            _host = new WebServiceHost(port, new DocumentService(Path.Combine(_dir, "store")), new NotificationService("127.0.0.1", 25, "garrato@localhost"),
                new AccountService(new[] { KnownUser.Parse("anna:secret") }));
            _host.Start();
            // The user ID and password become the request's authorization header, which the last
            // test expects as "Bearer token".
            _connectionString = "Data Source=" + _host.Url + ";User ID=Bearer;Password=token";
        }

        public void Dispose()
        {
            _host.Dispose();
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void DocumentUploadsDownloadsCopiesAndIsRemoved()
        {
            var client = new DocumentServiceClient(_connectionString);
            var folder = Directory.CreateDirectory(Path.Combine(_dir, "project")).FullName;
            var document = new Document { ProjectId = Guid.NewGuid(), DocumentFolder = new DocumentFolder { FolderPath = folder }, FileName = "plan.txt", FileType = ".txt" };
            var bytes = new byte[] { 1, 2, 3, 4, 5, 250 };
            // The file is written where the document's FullName points inside the folder, which is
            // where Upload reads it from.
            File.WriteAllBytes(document.FullName, bytes);

            Assert.Equal(CopyToStoreResult.Copied, client.Upload(document));
            var back = Path.Combine(_dir, "back.txt");
            client.Download(document, back);
            Assert.Equal(bytes, File.ReadAllBytes(back));

            var copyId = Guid.NewGuid();
            client.Copy(document.DocumentId, copyId, false);
            // The copy adds a second stored file of the same size, so the store grows from 6 to 12
            // bytes.
            Assert.Equal(2L * bytes.Length, client.GetSize());
            Assert.Equal(bytes, new WebClient().DownloadData(client.DownloadUrl(new Document(copyId))));

            client.Delete(document, false);
            // Deleting the original removes only its file; the copy's 6 bytes remain.
            Assert.Equal((long)bytes.Length, client.GetSize());
            Assert.Contains("not in the document store", Assert.ThrowsAny<Exception>(() => client.Download(document, back)).Message);
            // Deleting a document that is already gone fails instead of being ignored.
            Assert.ThrowsAny<Exception>(() => client.Delete(document, true));
        }

        [Fact]
        public void AccountServiceFindsKnownUsersGrantsNoLicenceAndTakesRecapCalls()
        {
            var client = new AccountServiceClient(_connectionString);

            var account = client.FindAccount("anna", "secret");
            // Sets the database type back right after the lookup, before any assertion can fail
            // and leave the type changed for the database tests.
            PrineNex.Common.AppConfig.SetDbType(PrineNex.Common.Data.SQL.DatabaseProviderNames.GetProviderName(PrineNex.Common.Data.SQL.DBMSType.MYSQL));
            Assert.NotNull(account);
            Assert.NotNull(account.DatabaseConfiguration);
            Assert.Null(client.FindAccount("anna", "wrong"));

            Assert.Empty(client.GetMasterLicense());

            client.ProcessRecapEvents();
            // The host records each request, so the recap call is found by its path and its
            // authorization header is checked.
            var recap = _host.Received.Single(c => c.Path == "/Account/ProcessRecapEvents");
            Assert.Equal("Bearer token", recap.Authorization);
        }
    }
}
