/*
 * Template model that holds only a service URL, which the caller sets because Resolve is empty.
 */
using System;

using PrineNex.GarraTo.Data.Web.Clients.Azure;

namespace PrineNex.GarraTo.Data.Web.Models.Templates
{
    [Serializable]
    public class InvalidCreditCardTemplateModel : IBaseTemplateModel
    {
        public string ServiceUrl { get; set; }

        public void Resolve()
        {
        }
    }
}
