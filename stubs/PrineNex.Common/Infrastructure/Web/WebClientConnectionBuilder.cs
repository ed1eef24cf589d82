// Stands in for the maker's framework PrineNex.Common (not available): the web-service hosts and token read from a connection string.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Linq;

namespace PrineNex.Common.Web
{
    /// <summary>
    /// Reads a connection string such as
    /// "Data Source=https://app.example|https://app-eu.example;Initial Catalog=svc;User ID=Bearer;Password=TOKEN;Azure=true":
    /// hosts from Data Source/Server/Host (several separated by '|' or ','; a bare host name means
    /// http://name/), the path below each host from Initial Catalog/Database, the token from
    /// AuthToken/Token or "User ID Password" (token type and access token), and the Azure flag
    /// from Azure/IsAzure.
    /// The setting "PrineNex.WebServiceHost" (appSettings, or the environment variable
    /// PRINENEX_WEBSERVICE_HOST) replaces the hosts, e.g. with http://localhost:8080/ to point the
    /// clients at this machine.
    /// </summary>
    public class WebClientConnectionBuilder
    {
        public const string HostSettingName = "PrineNex.WebServiceHost";
        public const string HostEnvironmentVariable = "PRINENEX_WEBSERVICE_HOST";

        private readonly List<Uri> _hosts = new List<Uri>();

        public WebClientConnectionBuilder(string connectionString)
        {
            var builder = new DbConnectionStringBuilder();
            if (!string.IsNullOrEmpty(connectionString))
                builder.ConnectionString = connectionString;

            string path = Read(builder, "Initial Catalog", "Database") ?? string.Empty;
            string hosts = ConfigurationManager.AppSettings[HostSettingName]
                ?? Environment.GetEnvironmentVariable(HostEnvironmentVariable)
                ?? Read(builder, "Data Source", "Server", "Host", "Url")
                ?? "http://localhost/";

            foreach (string host in hosts.Split(new[] { '|', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(h => h.Trim()).Where(h => h.Length > 0))
            {
                _hosts.Add(BuildHost(host, path));
            }

            string token = Read(builder, "AuthToken", "Token");
            if (token == null)
            {
                string tokenType = Read(builder, "User ID", "UID", "User");
                string accessToken = Read(builder, "Password", "PWD");
                token = string.IsNullOrEmpty(tokenType) ? accessToken : tokenType + " " + accessToken;
            }
            AuthToken = token;

            bool isAzure;
            IsAzure = bool.TryParse(Read(builder, "Azure", "IsAzure"), out isAzure) && isAzure;
        }

        /// <summary>
        /// Every host, each ending with '/'.
        /// </summary>
        public IEnumerable<Uri> Hosts
        {
            get { return _hosts; }
        }

        /// <summary>
        /// The first host.
        /// </summary>
        public Uri DefaultHost
        {
            get { return _hosts[0]; }
        }

        /// <summary>
        /// The value of the Authorization header.
        /// </summary>
        public string AuthToken { get; private set; }

        public bool IsAzure { get; private set; }

        private static Uri BuildHost(string host, string path)
        {
            if (host.IndexOf("://", StringComparison.Ordinal) < 0)
                host = "http://" + host;

            string url = host.TrimEnd('/') + "/";
            if (!string.IsNullOrEmpty(path) && new Uri(url).AbsolutePath == "/")
                url += path.Trim('/') + "/";
            return new Uri(url);
        }

        private static string Read(DbConnectionStringBuilder builder, params string[] keys)
        {
            foreach (string key in keys)
            {
                object value;
                if (builder.TryGetValue(key, out value) && value != null && value.ToString().Length > 0)
                    return value.ToString();
            }
            return null;
        }
    }
}
