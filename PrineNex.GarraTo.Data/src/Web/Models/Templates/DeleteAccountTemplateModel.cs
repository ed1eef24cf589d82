/*
 * Serializable template model that holds the day count passed to its constructor. Its Resolve
 * method is empty.
 */
using System;

namespace PrineNex.GarraTo.Data.Web.Models.Templates
{
    [Serializable]
    public class DeleteAccountTemplateModel : IBaseTemplateModel
    {
        public int ExpiratonDays { get; set; }

        public DeleteAccountTemplateModel(int expiratonDays)
        {
            this.ExpiratonDays = expiratonDays;
        }

        public void Resolve()
        {
        }
    }
}
