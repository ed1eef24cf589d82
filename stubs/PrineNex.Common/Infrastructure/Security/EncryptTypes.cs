// Stands in for the maker's framework PrineNex.Common (not available): how a password is kept.
namespace PrineNex.Common.Security
{
    public enum EncryptTypes
    {
        /// <summary>One-way hash (<see cref="IQSecurity.ComputeSHA1Hash"/>).</summary>
        Hash = 0,
        /// <summary>Reversible encryption (<see cref="IQSecurity.Encrypt"/>).</summary>
        Encrypt = 1
    }
}
