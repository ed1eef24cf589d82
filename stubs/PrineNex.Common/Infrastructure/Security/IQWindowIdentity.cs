// Stands in for the maker's framework PrineNex.Common (not available): signing a user on to Windows with network credentials.
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace PrineNex.Common.Security
{
    /// <summary>
    /// Logs the credentials on to Windows (advapi32 LogonUser, network logon). Outside Windows no
    /// logon is possible and the identity stays unauthenticated.
    /// </summary>
    public class IQWindowIdentity
    {
        private const int LOGON32_LOGON_NETWORK = 3;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        private readonly WindowsIdentity _identity;

        public IQWindowIdentity(NetworkCredential credentials)
        {
            if (credentials == null)
                throw new ArgumentNullException("credentials");

            if (Environment.OSVersion.Platform != PlatformID.Win32NT || string.IsNullOrEmpty(credentials.UserName))
                return;

            IntPtr token;
            string domain = string.IsNullOrEmpty(credentials.Domain) ? "." : credentials.Domain;
            if (LogonUser(credentials.UserName, domain, credentials.Password, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, out token))
            {
                try
                {
                    _identity = new WindowsIdentity(token);
                }
                finally
                {
                    CloseHandle(token);
                }
            }
        }

        public bool IsAuthenticated
        {
            get { return _identity != null && _identity.IsAuthenticated; }
        }

        public static explicit operator WindowsIdentity(IQWindowIdentity identity)
        {
            if (identity == null)
                return null;
            if (identity._identity == null)
                throw new InvalidCastException("The credentials were not authenticated by Windows.");
            return identity._identity;
        }

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
    }
}
