/*
 * Template model whose only value, ExpiresIn, comes from the constructor. Resolve leaves that
 * value unchanged.
 */
using System;

namespace PrineNex.GarraTo.Data.Web.Models.Templates
{
    [Serializable]
    public class ExpireAccountTemplateModel : IBaseTemplateModel
    {
        public int ExpiresIn { get; set; }

        public ExpireAccountTemplateModel(int expiresIn)
        {
            this.ExpiresIn = expiresIn;
        }

        public void Resolve()
        {
        }
    }
}
