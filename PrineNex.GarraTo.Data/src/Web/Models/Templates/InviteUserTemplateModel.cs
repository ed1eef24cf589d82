/*
 * Builds the values for a user-invitation email and composes the password-reset link from them.
 * Both constructors and the public Resolve fill ServiceUrl, AccountId and Sender from an account,
 * a contact and an HTTP context. The parameterless forms use the current account, the current
 * contact and the current request context. Recipient and ResetToken are left for the caller to
 * set.
 */
using System;
using System.Web;

using PrineNex.Common;
using PrineNex.GarraTo.Data.Web.Clients.Azure;

namespace PrineNex.GarraTo.Data.Web.Models.Templates
{
    [Serializable]
    public class InviteUserTemplateModel : IBaseTemplateModel
    {
        public InviteUserTemplateModel()
            : this(PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentAccount, PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact, System.Web.HttpContext.Current)
        {
        }

        public InviteUserTemplateModel(IAzureAccount account, PrineNex.GarraTo.Data.BusinessObjects.Contact currentContact, System.Web.HttpContext context)
        {
            this.Resolve(account, currentContact, context);
        }

        public Guid AccountId { get; set; }
        public string Recipient { get; set; }
        public string ResetToken { get; set; }
        public string ServiceUrl { get; set; }
        public string Sender { get; set; }

        public virtual string ResetUrl
        {
            get
            {
                var result = this.ServiceUrl;
                // With token abc and a non-empty account id, the link ends in resetToken=abc-
                // followed by the Guid's 32 hex digits with the hyphens removed.
                result = result + "/Account/ResetPassword?resetToken=" + this.ResetToken;

                // An empty Guid leaves the token alone, with no suffix.
                if (this.AccountId != Guid.Empty)
                {
                    result = result + "-" + this.AccountId.ToString().Replace("-", string.Empty);
                }
                return result;
            }
        }

        public void Resolve()
        {
            this.Resolve(PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentAccount, PrineNex.GarraTo.Data.BusinessObjects.Contact.CurrentContact, System.Web.HttpContext.Current);
        }

        private void Resolve(IAzureAccount account, PrineNex.GarraTo.Data.BusinessObjects.Contact currentContact, System.Web.HttpContext context)
        {
            // Unlike account and contact, context is used here without a null check.
            this.ServiceUrl = context.GetAbsoluteBaseUrl();
            if (account != null)
            {
                this.AccountId = account.AccountId;
            }
            if (currentContact != null)
            {
                // When DisplayName is null or empty, the first and last names are joined with a
                // single space.
                this.Sender = (!String.IsNullOrEmpty(currentContact.DisplayName)) ? currentContact.DisplayName : currentContact.FirstName + " " + currentContact.LastName;
            }
        }
    }
}
