// Stands in for the maker's account (sign-in and licence) web service (not available): a plain stand-in, not a sign-in service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PrineNex.Common.Security;
using PrineNex.GarraTo.Data.Web.Models.Azure;

namespace WebServices
{
    /// <summary>
    /// A user the stand-in knows. Account, when set, must match the client_id of a token request
    /// that names one.
    /// </summary>
    public class KnownUser
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Account { get; set; }

        /// <summary>
        /// "name:password" or "name:password:account".
        /// </summary>
        public static KnownUser Parse(string text)
        {
            string[] parts = text.Split(new[] { ':' }, 3);
            if (parts.Length < 2)
                throw new FormatException("A user is given as name:password[:account], not " + text);
            return new KnownUser { UserName = parts[0], Password = parts[1], Account = parts.Length > 2 ? parts[2] : null };
        }

        /// <summary>
        /// A JSON array of users: [{"UserName":"...","Password":"...","Account":"..."}].
        /// </summary>
        public static IEnumerable<KnownUser> Load(string path)
        {
            return JsonConvert.DeserializeObject<List<KnownUser>>(File.ReadAllText(path)) ?? new List<KnownUser>();
        }
    }

    /// <summary>
    /// token answers a known user with a ticket and refuses everyone else (400, invalid_grant);
    /// Account/RequestPasswordLink, UpdateGlobalLogonCatalog and ProcessRecapEvents are taken
    /// (the host records them) and answered with an empty string; AzureAccount/Create adds the
    /// user it names; Account/GetMasterLicense always refuses (403): no licence comes from here.
    /// </summary>
    public class AccountService
    {
        private readonly List<KnownUser> _users;
        private readonly object _lock = new object();

        public AccountService(IEnumerable<KnownUser> users)
        {
            _users = users.ToList();
        }

        public Answer Token(IDictionary<string, string> form)
        {
            string grantType, userName, password, account;
            form.TryGetValue("grant_type", out grantType);
            form.TryGetValue("username", out userName);
            form.TryGetValue("password", out password);
            form.TryGetValue("client_id", out account);

            KnownUser user;
            lock (_lock)
            {
                user = _users.FirstOrDefault(u =>
                    string.Equals(u.UserName, userName, StringComparison.OrdinalIgnoreCase)
                    && u.Password == password
                    && (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(u.Account) || string.Equals(u.Account, account, StringComparison.OrdinalIgnoreCase)));
            }

            if (grantType != "password" || user == null)
                return Answer.Json(new { error = "invalid_grant", error_description = "The user name or password is incorrect." }, 400);

            return Answer.Json(new AuthenticationTicket { access_token = Guid.NewGuid().ToString("N"), token_type = "Bearer", expires_in = 86400 });
        }

        public Answer Handle(string service, string action, string body)
        {
            if (service.Equals("AzureAccount", StringComparison.OrdinalIgnoreCase))
            {
                if (!action.Equals("Create", StringComparison.OrdinalIgnoreCase))
                    return Answer.Status404("AzureAccount has no action " + action);

                var request = JsonConvert.DeserializeObject<DemoAccountRequest>(body);
                if (string.IsNullOrEmpty(request.Email) || string.IsNullOrEmpty(request.Password))
                    return Answer.Json("Email and Password are required.", 400);

                string accountId = Guid.NewGuid().ToString();
                lock (_lock)
                    _users.Add(new KnownUser { UserName = request.Email, Password = request.Password, Account = accountId });
                return Answer.Json(accountId);
            }

            switch (action.ToLowerInvariant())
            {
                case "requestpasswordlink":
                case "updategloballogoncatalog":
                case "processrecapevents":
                    return Answer.Json(string.Empty);
                case "getmasterlicense":
                    return Answer.Json("This stand-in grants no licence.", 403);
            }
            return Answer.Status404("Account has no action " + action);
        }
    }
}
