namespace PrineNex.GarraTo.Data.Web.Models
{
    using System;

    using Configuration;
    using Common.Data.BusinessObjects;

    using GarraTo.Data;
    using GarraTo.Data.BusinessObjects;

    /// <summary>
    /// Interface for Azure accounts.
    /// </summary>
    public interface IAzureAccount
    {
        #region Properties

        /// <summary>
        /// Gets the account ID.
        /// </summary>
        /// <value>
        /// The account ID.
        /// </value>
        Guid AccountId { get; }

        /// <summary>
        /// Gets or sets the name of the account.
        /// </summary>
        /// <value>
        /// The name of the account.
        /// </value>
        string AccountName { get; set; }

        /// <summary>
        /// Gets or sets the primary Email address.
        /// </summary>
        /// <value>
        /// The primary Email address.
        /// </value>
        string PrimaryEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the date when the account was created.
        /// </summary>
        /// <value>
        /// The date when the account was created.
        /// </value>
        DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets the database configuration.
        /// </summary>
        /// <value>
        /// The database configuration.
        /// </value>
        DatabaseConfiguration DatabaseConfiguration { get; }

        /// <summary>
        /// Gets the licenses.
        /// </summary>
        /// <value>
        /// The licenses.
        /// </value>
        BusinessObjectList<MasterLicense> Licenses { get; }

        /// <summary>
        /// Gets the initialization UTC offset in minutes.
        /// </summary>
        /// <value>
        /// The initialization UTC offset.
        /// </value>
        int? InitializationUtcOffset { get; }

        /// <summary>
        /// Gets the initialization language.
        /// </summary>
        /// <value>
        /// The initialization language.
        /// </value>
        int? InitializationLanguage { get; }

        /// <summary>
        /// Gets the date when the account was cancelled.
        /// </summary>
        /// <value>
        /// The date when the account was cancelled.
        /// </value>
        DateTime? CancelledOn { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Saves changes in the <see cref="IAzureAccount"/>.
        /// </summary>
        int SaveChanges();

        #endregion
    }
}
