// Stands in for the maker's framework PrineNex.Common (not available): reading the signed-in web user from the claims identity.
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Claims;
using PrineNex.Common.Security;

namespace PrineNex.Common
{
    /// <summary>
    /// The web sign-in puts the account, the contact and the user's credentials into claims of
    /// the identity; these methods read them back.
    /// </summary>
    public static class ClaimsIdentityExtensions
    {
        /// <summary>Claim holding the account id (a Guid).</summary>
        public const string AccountIdClaimType = "http://schemas.prinenex.example/claims/accountid";

        /// <summary>Claim holding the contact, BinaryFormatter-serialized and Base64-encoded.</summary>
        public const string ContactClaimType = ClaimTypes.UserData;

        /// <summary>Claim holding the user's password, encrypted with <see cref="IQSecurity.Instance"/>.</summary>
        public const string PasswordClaimType = "http://schemas.prinenex.example/claims/password";

        public static Guid GetAccountId(this ClaimsIdentity identity)
        {
            Guid accountId;
            var claim = identity != null ? identity.FindFirst(AccountIdClaimType) : null;
            return claim != null && Guid.TryParse(claim.Value, out accountId) ? accountId : Guid.Empty;
        }

        /// <summary>
        /// The contact stored with the identity, or null when none is stored or it is of another type.
        /// </summary>
        public static T GetContact<T>(this ClaimsIdentity identity) where T : class
        {
            var claim = identity != null ? identity.FindFirst(ContactClaimType) : null;
            if (claim == null || string.IsNullOrEmpty(claim.Value))
                return null;

            using (var stream = new MemoryStream(Convert.FromBase64String(claim.Value)))
            {
                return new BinaryFormatter().Deserialize(stream) as T;
            }
        }

        /// <summary>
        /// The user's network credentials: the name claim ("DOMAIN\user" or "user") and the
        /// decrypted password claim. Null without a name.
        /// </summary>
        public static NetworkCredential GetCredentials(this ClaimsIdentity identity)
        {
            if (identity == null || string.IsNullOrEmpty(identity.Name))
                return null;

            var passwordClaim = identity.FindFirst(PasswordClaimType);
            string password = passwordClaim != null && !string.IsNullOrEmpty(passwordClaim.Value)
                ? IQSecurity.Instance.Decrypt(passwordClaim.Value)
                : string.Empty;

            string name = identity.Name;
            int separator = name.IndexOf('\\');
            return separator > 0
                ? new NetworkCredential(name.Substring(separator + 1), password, name.Substring(0, separator))
                : new NetworkCredential(name, password);
        }
    }
}
