using System;

namespace PrineNex.GarraTo.Data.Licensing
{
    /// <summary>
    /// Defines the contract for a user object that is used on server licenses
    /// </summary>
    public interface ILicenseUser
    {
        /// <summary>
        /// Gets the displayed name of the user
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the unique identifier for the user
        /// </summary>
        string Sid { get; }

        /// <summary>
        /// Gets the session identifier (default guid if user is not referencing a session)
        /// </summary>
        Guid? SessionId { get; }
    }
}
