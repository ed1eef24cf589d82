// Stands in for the maker's framework PrineNex.Common (not available): the directory (Exchange/Windows) identity of a user.
using System;
using System.Net;
using System.Security.Principal;
using PrineNex.Common.Windows.Outlook;

namespace PrineNex.Common.Security
{
    /// <summary>
    /// Resolves credentials to a directory user. No Exchange server or Outlook profile is reached
    /// from here; a user that Windows authenticates (<see cref="IQWindowIdentity"/>) becomes a
    /// WINDOWS identity with its Sid, any other has no Sid.
    /// </summary>
    public class IQOutlookIdentity
    {
        public IQOutlookIdentity(NetworkCredential credentials)
        {
            if (credentials == null)
                throw new ArgumentNullException("credentials");

            UserName = credentials.UserName;
            Address = string.IsNullOrEmpty(credentials.Domain) ? credentials.UserName : credentials.Domain + "\\" + credentials.UserName;

            var windowsIdentity = new IQWindowIdentity(credentials);
            if (windowsIdentity.IsAuthenticated)
            {
                UserSid = ((WindowsIdentity)windowsIdentity).User;
                Type = "WINDOWS";
            }
        }

        public string UserName { get; private set; }

        public string Address { get; private set; }

        /// <summary>"WINDOWS" or "EX"; null when the directory does not know the user.</summary>
        public string Type { get; private set; }

        public SecurityIdentifier UserSid { get; private set; }

        public string EntryId { get; private set; }

        public IOutlookContact CurrentOutlookContact { get; private set; }
    }
}
