// Stands in for the maker's framework PrineNex.Common (not available): user name and password kept encrypted in memory.
using System;
using System.Net;
using System.Security;

namespace PrineNex.Common.Security
{
    /// <summary>
    /// A user name ("ACCOUNT\user" gives <see cref="Account"/>) and a password, which is held
    /// encrypted with <see cref="IQSecurity.Instance"/>.
    /// </summary>
    public class SecureCredential
    {
        private readonly byte[] _encryptedPassword;

        public SecureCredential(string userName, string password, EncryptTypes encryptType)
        {
            userName = userName ?? string.Empty;
            int separator = userName.IndexOf('\\');
            if (separator > 0)
            {
                Account = userName.Substring(0, separator);
                userName = userName.Substring(separator + 1);
            }

            UserName = userName;
            EncryptType = encryptType;
            _encryptedPassword = IQSecurity.Instance.EncryptToBytes(password ?? string.Empty);
        }

        public string UserName { get; private set; }

        public string Account { get; private set; }

        public EncryptTypes EncryptType { get; private set; }

        /// <summary>
        /// The password as stored for comparison: its SHA-1 hash or its encryption, per
        /// <see cref="EncryptType"/>.
        /// </summary>
        public string GetPasswordHash()
        {
            string password = GetPassword();
            return EncryptType == EncryptTypes.Hash ? IQSecurity.ComputeSHA1Hash(password) : IQSecurity.Instance.Encrypt(password);
        }

        public SecureString GetDecryptedPassword()
        {
            var result = new SecureString();
            foreach (char c in GetPassword())
            {
                result.AppendChar(c);
            }
            result.MakeReadOnly();
            return result;
        }

        public NetworkCredential ToNetworkCredentials()
        {
            return new NetworkCredential(UserName, GetPassword(), Account);
        }

        private string GetPassword()
        {
            return System.Text.Encoding.UTF8.GetString(IQSecurity.Instance.DecryptToBytes(_encryptedPassword));
        }
    }
}
