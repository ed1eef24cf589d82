/*
 * Serializable collection of quote-request values: contact and address strings, integer values for
 * user count, billing period, extra storage and account edition, and a service URL. Resolve is
 * empty, so the caller fills every property.
 */
using System;

using PrineNex.GarraTo.Data.Web.Clients.Azure;

namespace PrineNex.GarraTo.Data.Web.Models.Templates
{
    [Serializable]
    public class QuoteRequestTemplateModel : IBaseTemplateModel
    {
        public string PrimaryEmailAddress { get; set; }
        public string Company { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public int UserCount { get; set; }
        public int BillingPeriod { get; set; }
        public int ExtraStorage { get; set; }
        public int AccountEdition { get; set; }
        public string ServiceUrl { get; set; }

        public void Resolve()
        {
        }
    }
}
