/*
 * Holds an account's id, name, email, creation date, database configuration, conflicts and
 * licenses as a plain object implementing IAzureAccount, with one static service shared by all
 * instances and set through RegisterAccountService.
 */
using System;
using System.Collections.Generic;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Configuration;

namespace PrineNex.GarraTo.Data.Web.Models.Azure
{
    public class AzureAccount : IAzureAccount
    {
        /// <summary>
        /// Shared by every instance; stays null until RegisterAccountService runs, and each later
        /// call replaces the earlier service.
        /// </summary>
        public static IAzureAccountService Service { get; private set; }
        public static void RegisterAccountService(IAzureAccountService serive)
        {
            Service = serive;
        }

        public const string ACCOUNTID_PROPERTYNAME = "AccountId";

        public Guid AccountId { get; set; }
        public string AccountName { get; set; }
        public string PrimaryEmailAddress { get; set; }
        public DateTime DateCreated { get; set; }

        public DatabaseConfiguration DatabaseConfiguration { get; set; }
        public Dictionary<Guid, String> Conflicts { get; set; }

        public BusinessObjectList<MasterLicense> Licenses { get; set; }

        /// <summary>
        /// Only code inside this class can set these values.
        /// </summary>
        public int? InitializationUtcOffset { get; private set; }

        public int? InitializationLanguage { get; private set; }

        public DateTime? CancelledOn { get; private set; }

        public int SaveChanges()
        {
            // Saving through this model always throws, whatever its state.
            throw new NotSupportedException();
        }
    }
}
