/*
 * Holds the result of an account sign-in: the matched account, the authenticated contact, or the
 * exception that was caught.
 */
using System;

using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Web.Models.Azure;

namespace PrineNex.GarraTo.Data.Web.Models
{
    public class Authorization
    {
        public AzureAccount Account { get; internal set; }
        public Contact Contact { get; internal set; }
        public Exception Error { get; internal set; }
    }
}
