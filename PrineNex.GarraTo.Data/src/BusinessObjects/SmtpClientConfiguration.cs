/*
 * Stores SMTP settings as entries in the inherited Configurations collection, each entry found by
 * its own fixed Guid, and builds a System.Net.Mail SmtpClient from them. Each getter reads its
 * entry and falls back to a default when the lookup yields null, an empty value or text that does
 * not parse. Each setter creates its entry on first use and then overwrites the entry's text
 * value. Only the password goes through IQSecurity: it is encrypted on write and decrypted on
 * read, so the collection holds just its encrypted form.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using PrineNex.Common.Data.BusinessObjects;
    using PrineNex.Common.Security;
    using System;
    using System.Net;
    using System.Net.Mail;

    public class SmtpClientConfiguration : ConfigurationBase
    {
        /// <summary>
        /// Fixed lookup keys: a setter gives a new entry one of these as its primary key, and the
        /// matching getter finds it through the same Guid, so a getter would no longer find entries
        /// created under a different value.
        /// </summary>
        private static Guid SmtpClientConfiguration_Host = new Guid("dd7e563c-f5ab-4db7-9538-1c35e87af674");
        private static Guid SmtpClientConfiguration_Port = new Guid("fa02080c-cb6a-43b4-8008-b8cb59b889da");
        private static Guid SmtpClientConfiguration_EnableSsl = new Guid("f34096ed-2e2a-4bf8-8a38-e1b5598521a5");
        private static Guid SmtpClientConfiguration_UserName = new Guid("ed32a02a-943c-4719-8568-0193248126d2");
        private static Guid SmtpClientConfiguration_Password = new Guid("2ec04dcb-e8d7-4963-9d31-d5c2c91ed8ee");

        public SmtpClientConfiguration()
            : base()
        {
        }

        /// <summary>
        /// Builds a new client on each call from the current values, and the caller owns it. The
        /// initializer assigns in written order, so Credentials, holding the stored user name and
        /// decrypted password, is set after UseDefaultCredentials is turned off.
        /// </summary>
        public SmtpClient GetSmtpClient()
        {
            var smtpClient = new SmtpClient(GetHostName(), GetPortNumer())
            {
                EnableSsl = GetSslEnabled(),
                UseDefaultCredentials = false,
                Credentials = new NetworkCredential(GetUserName(), GetPassword())
            };

            return smtpClient;
        }
        public string GetHostName()
        {
            var configuration = Configurations[SmtpClientConfiguration_Host];

            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                return configuration.Value;
            }

            return string.Empty;
        }
        /// <summary>
        /// Falls back to port 25 when the entry is missing, empty or not an integer. For example,
        /// "587" gives 587 and "abc" gives 25, while "0" parses and is returned as 0 rather than
        /// the fallback.
        /// </summary>
        public int GetPortNumer()
        {
            var configuration = Configurations[SmtpClientConfiguration_Port];
            int portnumber = 0;
            if (configuration != null && !string.IsNullOrEmpty(configuration.Value) && int.TryParse(configuration.Value, out portnumber))
            {
                return portnumber;
            }

            return 25;
        }
        /// <summary>
        /// SetSslEnabled writes "1" or "0", but any non-zero integer counts as enabled. So "1" or
        /// "-2" give true, while "0", "yes" or a missing entry give false.
        /// </summary>
        public bool GetSslEnabled()
        {
            var configuration = Configurations[SmtpClientConfiguration_EnableSsl];
            int value = 0;
            if (configuration != null && !string.IsNullOrEmpty(configuration.Value) && int.TryParse(configuration.Value, out value) && value != 0)
            {
                return true;
            }

            return false;
        }
        public string GetUserName()
        {
            var configuration = Configurations[SmtpClientConfiguration_UserName];

            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                return configuration.Value;
            }

            return string.Empty;
        }
        /// <summary>
        /// A missing or empty entry yields an empty string without calling Decrypt, which is the
        /// case SetPassword(null) leaves behind.
        /// </summary>
        public string GetPassword()
        {
            var configuration = Configurations[SmtpClientConfiguration_Password];

            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                return IQSecurity.Instance.Decrypt(configuration.Value);
            }

            return string.Empty;
        }

        /// <summary>
        /// All five setters share this pattern: look the entry up by its Guid, create and add one
        /// with that Guid as primary key and a readable Key if none exists, then write the value. A
        /// second call finds the added entry and only overwrites it, so no duplicate appears.
        /// </summary>
        public void SetHostName(string value)
        {
            var configuration = Configurations[SmtpClientConfiguration_Host];

            if (configuration == null)
            {
                configuration = new Configuration();
                configuration.SetPrimaryKeyValue(SmtpClientConfiguration_Host);
                configuration.Key = "SmtpClientConfiguration_Host";
                Configurations.Add(configuration);
            }

            configuration.Value = value;
        }
        /// <summary>
        /// Stored as decimal text, which GetPortNumer parses back.
        /// </summary>
        public void SetPortNumber(int value)
        {
            var configuration = Configurations[SmtpClientConfiguration_Port];

            if (configuration == null)
            {
                configuration = new Configuration();
                configuration.SetPrimaryKeyValue(SmtpClientConfiguration_Port);
                configuration.Key = "SmtpClientConfiguration_Port";
                Configurations.Add(configuration);
            }

            configuration.Value = value.ToString();
        }
        public void SetSslEnabled(bool value)
        {
            var configuration = Configurations[SmtpClientConfiguration_EnableSsl];

            if (configuration == null)
            {
                configuration = new Configuration();
                configuration.SetPrimaryKeyValue(SmtpClientConfiguration_EnableSsl);
                configuration.Key = "SmtpClientConfiguration_EnableSsl";
                Configurations.Add(configuration);
            }

            configuration.Value = value ? "1" : "0";
        }
        public void SetUserName(string value)
        {
            var configuration = Configurations[SmtpClientConfiguration_UserName];

            if (configuration == null)
            {
                configuration = new Configuration();
                configuration.SetPrimaryKeyValue(SmtpClientConfiguration_UserName);
                configuration.Key = "SmtpClientConfiguration_UserName";
                Configurations.Add(configuration);
            }

            configuration.Value = value;
        }
        /// <summary>
        /// Encrypts before storing, but null is stored as an empty string, which GetPassword
        /// returns as an empty password.
        /// </summary>
        public void SetPassword(string value)
        {
            var configuration = Configurations[SmtpClientConfiguration_Password];

            if (configuration == null)
            {
                configuration = new Configuration();
                configuration.SetPrimaryKeyValue(SmtpClientConfiguration_Password);
                configuration.Key = "SmtpClientConfiguration_Password";
                Configurations.Add(configuration);
            }

            configuration.Value = value != null ? IQSecurity.Instance.Encrypt(value) : string.Empty;
        }
    }
}
