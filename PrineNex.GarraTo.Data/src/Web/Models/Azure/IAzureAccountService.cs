namespace PrineNex.GarraTo.Data.Web.Models.Azure
{
    using System;

    /// <summary>
    /// Service interface for Azure account-specific operations and business logic.
    /// </summary>
    public interface IAzureAccountService
    {
        /// <summary>
        /// Loads an account with the specified ID.
        /// </summary>
        IAzureAccount LoadAccount(Guid accountId);

        /// <summary>
        /// Updates the global logon catalog for an account with the specified ID.
        /// </summary>
        void UpdateGlobalLogonCatalog(Guid accountId);

        /// <summary>
        /// Processes Recaps.
        /// </summary>
        void ProcessRecapEvents();

        /// <summary>
        /// Processes Reports.
        /// </summary>
        void ProcessReports();

        /// <summary>
        /// Processes emails.
        /// </summary>
        void ProcessEmails();

        /// <summary>
        /// Deletes a <see cref="WebDocument"/> from Azure Storage.
        /// </summary>
        /// <param name="document">The document to delete.</param>
        void DeleteFile(WebDocument document);

        /// <summary>
        /// Writes an entry to the log table.
        /// </summary>
        /// <param name="ex">The exception.</param>
        void WriteLog(Exception ex);
    }
}
