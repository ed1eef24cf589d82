/*
 * Serializable values for an account-creation email template. Resolve does nothing, so the caller
 * must set every property.
 */
using System;

using PrineNex.GarraTo.Data.Web.Clients.Azure;

namespace PrineNex.GarraTo.Data.Web.Models.Templates
{
    [Serializable]
    public class CreateAccountTemplateModel : IBaseTemplateModel
    {
        public string Recipient { get; set; }
        public string Password { get; set; }
        public int TrialDays { get; set; }
        public string Account { get; set; }
        public string Sender { get; set; }
        public string ServiceUrl { get; set; }

        public void Resolve()
        {
        }
    }
}
