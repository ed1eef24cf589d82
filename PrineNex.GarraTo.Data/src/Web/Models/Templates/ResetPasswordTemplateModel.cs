using System;
using System.Web;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Web.Models.Templates
{
    /// <summary>
    /// Model für die Rücksetzung des Benutzerpasswortes.
    /// </summary>
    [Serializable]
    public class ResetPasswordTemplateModel : InviteUserTemplateModel
    {
        #region Constructors
        public ResetPasswordTemplateModel()
            : this(null) { }

        public ResetPasswordTemplateModel(IAzureAccount account)
            : base(account, Contact.CurrentContact, HttpContext.Current)
        {
            if (account != null)
                AccountName = account.ToString();
        }
        #endregion

        #region Propteries
        /// <summary>
        /// Name des Accounts des Benutzers
        /// </summary>
        public String AccountName { get; set; }

        /// <summary>
        /// Link zu Rücksetzung des Benutzerpasswortes.
        /// </summary>
        public override string ResetUrl => base.ResetUrl + "&reset=true";
        #endregion
    }
}
