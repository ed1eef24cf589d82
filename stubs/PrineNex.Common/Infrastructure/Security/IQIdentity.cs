// Stands in for the maker's framework PrineNex.Common (not available): security identifiers for users the application creates itself.
using System;
using System.Security.Cryptography;
using System.Security.Principal;

namespace PrineNex.Common.Security
{
    public static class IQIdentity
    {
        /// <summary>
        /// A new random identifier of the form S-1-5-21-a-b-c-rid.
        /// </summary>
        public static SecurityIdentifier GenerateSecurityIdentifier()
        {
            var bytes = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }

            return new SecurityIdentifier(string.Format("S-1-5-21-{0}-{1}-{2}-{3}",
                BitConverter.ToUInt32(bytes, 0), BitConverter.ToUInt32(bytes, 4), BitConverter.ToUInt32(bytes, 8),
                1000 + BitConverter.ToUInt32(bytes, 12) % 1000000000));
        }
    }
}
