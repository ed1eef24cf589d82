using System;
using System.Web;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Web.Models.Templates
{
    /// <summary>
    /// Model für die Bestätigung einer neuen Email Adresse.
    /// </summary>
    [Serializable]
    public class ValidateEmailTemplateModel : InviteUserTemplateModel
    {
        #region Constructors
        /// <summary>
        /// This chains to the account constructor with null, so AccountName stays null until it is
        /// set.
        /// </summary>
        public ValidateEmailTemplateModel()
            : this(null) { }

        public ValidateEmailTemplateModel(IAzureAccount account)
            : base(account, Contact.CurrentContact, HttpContext.Current)
        {
            if (account != null)
                AccountName = account.ToString();
        }
        #endregion

        #region Propteries
        /// <summary>
        /// Name des Accounts in dem der Benutzer eine neue Email hat
        /// </summary>
        public String AccountName { get; set; }

        /// <summary>
        /// Name des Benutzers der seine Email ändert
        /// </summary>
        public String ContactDisplayName { get; set; }

        /// <summary>
        /// Alte Email Adresse des Benutzers
        /// </summary>
        public String ContactOldEmail { get; set; }

        /// <summary>
        /// Neue Email Adresse des Benutzers
        /// </summary>
        public String ContactNewEmail { get; set; }

        /// <summary>
        /// Token, mit dem die neue Email des Benutzers bestätigt wird
        /// </summary>
        public String EmailValidiationToken { get; set; }

        /// <summary>
        /// Link zur Bestätigung der neue Email Adresse des Benutzers.
        /// </summary>
        public String ValidationUrl => ServiceUrl + "/Account/ValidateEmail?token=" + HttpUtility.UrlEncode(EmailValidiationToken);
        #endregion
    }
}
