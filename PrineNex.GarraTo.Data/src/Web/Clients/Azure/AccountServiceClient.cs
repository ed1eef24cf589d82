using System;
using System.Net;
using System.Collections.Generic;
using System.Threading;
using System.Security;
using System.Windows.Forms;
using System.Diagnostics;

using PrineNex.Common.Data.SQL;
using PrineNex.Common.Security;
using PrineNex.Common.Telemetry;
using PrineNex.Common.Utils;
using static PrineNex.Common.Resources.IQResourceManager;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Security;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Web.Models;
using PrineNex.Common.Data.BusinessObjects;
using Authorization = PrineNex.GarraTo.Data.Web.Models.Authorization;

namespace PrineNex.GarraTo.Data.Web.Clients.Azure
{
    public class AccountServiceClient : WebClientBase
    {
        #region Fields
        
        private BusinessObjectList<MasterLicense> _licenses;

        #endregion

        #region Constructors

        public AccountServiceClient(string connectionString)
            : base(connectionString)
        {
        }

        #endregion

        #region Properties

        private static AccountServiceClient _current;
        public static AccountServiceClient Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new AccountServiceClient(GarraToPMModelConnection.Current.ConnectionString);
                }
                return _current;
            }
        }

        protected override string ServiceName
        {
            get { return "Account"; }
        }

        protected override bool UseMvcRoute
        {
            get { return true; }
        }

        #endregion

        #region Authentication

        public Authorization Authenticate(SecureCredential credentials)
        {
            var pwd = credentials.GetDecryptedPassword();
            var user = credentials.UserName;
            var password = pwd.ToUnSecureString();
            var account = credentials.Account;
            return this.Authenticate(user, password, account);
        }

        public Authorization Authenticate(string userName, string password, string accountId)
        {
            var result = new Authorization();
            try
            {
                var account = this.FindAccount(userName, password, accountId);
                result.Account = account;

                if (account != null && (account.Conflicts == null || account.Conflicts.Count == 0))
                {
                    GarraToPMModelConnection.SetInstance(account.DatabaseConfiguration);
                    GarraToPMModelConnection.IsConnected = true;

                    result.Contact = Contact.Authenticate(userName, password, false);
                    return result;
                }
            }
            catch(Exception ex)
            {
#if !DEBUG
                EventLogger.WriteEntry(ex);
#endif
                result.Error = ex;
            }
            return result;
        }

        public Models.Azure.AzureAccount FindAccount(string user, string password)
        {
            return this.FindAccount(user, password, null);
        }

        public Models.Azure.AzureAccount FindAccount(string user, string password, string domain)
        {
            var credentials = new NetworkCredential(user, password, domain);
            var func = new Func<Uri,NetworkCredential,Models.Azure.AzureAccount>(FindAccount);
            var requests = new List<IAsyncResult>();

            foreach (var host in ConnectionBuilder.Hosts)
            {
                var ar = func.BeginInvoke(host, credentials, null, null);
                requests.Add(ar);
            }

            Models.Azure.AzureAccount account = null;
            while (account == null)
            {
                var handles = new List<WaitHandle>();
                foreach (var r in requests)
                {
                    handles.Add(r.AsyncWaitHandle);
                }

                var i = WaitHandle.WaitAny(handles.ToArray(), 15000, true);
                var ar2 = i < requests.Count ? requests[i] : null;
                if (ar2 != null)
                {
                    account = func.EndInvoke(ar2);
                    if (account != null)
                    {
                        break;
                    }

                    requests.RemoveAt(i);
                    if (requests.Count == 0)
                    {
                        break;
                    }
                }
            }
            
            return account;
        }

        private Models.Azure.AzureAccount FindAccount(Uri host, NetworkCredential credentials)
        {
            try
            {
                string tokenUrl = host + "token";
                var passwordGrandType = new Dictionary<string, string> {
                { "grant_type", "password" },
                { "username", credentials.UserName },
                { "password", credentials.Password },
                { "client_id", credentials.Domain }
            };

                var ticket = Common.Web.WebUtils.SendHttpPostRequest<AuthenticationTicket>(new Uri(tokenUrl), passwordGrandType);

                if (ticket.IsValid)
                {
                    bool IsAzure = ConnectionBuilder != null ? ConnectionBuilder.IsAzure : true;
                    var host2 = host.GetLeftPart(UriPartial.Authority);
                    var path = host.AbsolutePath;
                    if (path.StartsWith("/"))
                    {
                        path = host.AbsolutePath.Remove(0, 1);
                    }
                    var dbConStringBuilder = new DatabaseConnectionStringBuilder(host2, path, false, ticket.token_type, ticket.access_token, string.Empty, DBMSType.Oracle, IsAzure);
                    var dbConfiguration = new DatabaseConfiguration(dbConStringBuilder);
                    return new Models.Azure.AzureAccount { DatabaseConfiguration = dbConfiguration };
                }
                else if (ticket.Conflicts.Count > 1)
                {
                    return new Models.Azure.AzureAccount { Conflicts = ticket.Conflicts };
                }
            }
            catch (Exception ex)
            {
#if !DEBUG
                EventLogger.WriteEntry(ex);
#endif
            }
            return null;
        }

        #endregion

        #region Public Methods

        public void SendResetPasswordEmail(string email, int language)
        {
            try
            {
                var request = GetServiceUrl("RequestPasswordLink");
                var payload = new PasswordResetRequest(email, language);
                Common.Web.WebUtils.SendHttpPostRequest<String>(request, payload);
            }
            catch (Exception ex)
            {
#if !DEBUG
                EventLogger.WriteEntry(ex);
#endif
            }
        }
        
        public void UpdateGlobalLogonCatalog()
        {
            try
            {
                var request = GetServiceUrl("UpdateGlobalLogonCatalog");
                var header = Getauthorization();
                Common.Web.WebUtils.SendHttpPostRequest<string>(request, null, header);
            }
            catch (Exception ex)
            {
#if !DEBUG
                EventLogger.WriteEntry(ex);
#endif
            }
        }

        public void ProcessRecapEvents()
        {
            try
            {
                var request = GetServiceUrl("ProcessRecapEvents");
                var header = Getauthorization();
                Common.Web.WebUtils.SendHttpPostRequest<string>(request, null, header);
            }
            catch (Exception ex)
            {
#if !DEBUG
                EventLogger.WriteEntry(ex);
#endif
            }
        }
        
        public BusinessObjectList<MasterLicense> GetMasterLicense()
        {
            if (_licenses == null)
            {
                try
                {
                    lock (this)
                    {
                        if (_licenses == null)
                        {
                            var request = GetServiceUrl("GetMasterLicense");
                            var header = Getauthorization();

                            var ft = Common.Web.WebUtils.SendHttpPostRequest<Models.Azure.AzureLicenseModel>(request, null, header);

                            if (ft.Signature == IQSecurity.ComputeSHA1Hash(ft.License))
                            {
                                MasterLicense[] licenses = BinaryUtils.DeserializeObject<MasterLicense[]>(Convert.FromBase64String(IQSecurity.Instance.Decrypt(ft.License)));
                                
                                _licenses = new BusinessObjectList<MasterLicense>();
                                if(licenses != null)
                                    _licenses = new BusinessObjectList<MasterLicense>(licenses);
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
#if !DEBUG
                    EventLogger.WriteEntry(ex);
#endif
                }

                if(_licenses == null)
                    _licenses = new BusinessObjectList<MasterLicense>();
            }
            return _licenses;
        }

        internal void ResetLicenseInformation()
        {
            _licenses = null;
        }

        public string CreateAccount(string displayName, string email, string password, int language)
        {
            var baseUri = GetServiceUrl(string.Empty);
            baseUri = new Uri(baseUri.AbsoluteUri.Replace(baseUri.AbsolutePath, string.Empty));
            var path = new Uri(baseUri, "AzureAccount/Create");
            var doc = new Models.Azure.DemoAccountRequest
            {
                DisplayName = displayName,
                Email = email,
                Password = password,
                Languange = language
            };

            var header = new Dictionary<HttpRequestHeader, string>() { { HttpRequestHeader.Authorization, "Basic <API_KEY>" } };
            return Common.Web.WebUtils.SendHttpPostRequest<String>(path, doc, header);
        }
        #region Internal Web Helper Methods
        public static string GetAccountLookupServiceUrl()
        {
            var target = "https://app-eu.service.example|https://app.service.example";
            if (Common.AppConfig.IsBeta)
            {
                target = "https://app-beta.service.example";
            }
            return target;
        }

        public static string GetCreateAccountServiceUrl(bool euService)
        {
            var target = euService ? "https://app-eu.service.example/" : "https://app.service.example/";
            if (Common.AppConfig.IsBeta)
            {
                target = "https://app-beta.service.example/";
            }
            return target;
        }

        #endregion

        #endregion

        /// <summary>
        /// Resets singleton
        /// </summary>
        public static void Reset()
        {
            _current = null;
        }

        private static string GetDebugHost()
        {
            return "https://app-dev.service.example/";
        }

        public void OpenWebStore()
        {
            try
            {
                var baseUri = GetServiceUrl(string.Empty);
                baseUri = new Uri(baseUri.AbsoluteUri.Replace(baseUri.AbsolutePath, string.Empty));
                baseUri = new Uri(baseUri, "#/AccountManagement");

                Process.Start(baseUri.ToString());
            }
            catch
            {
                MessageBox.Show(StringResources.GetString("GARRATO_APP_WEB_EXCEPTION"),
                                StringResources.GetString("GARRATO_APP_TITLE"),
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
            }
        }
    }
}
