/*
 * Payload that AccountServiceClient.SendResetPasswordEmail posts, carrying an email address and a
 * language number.
 */
using System.Runtime.Serialization;

using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Web.Models
{
    [DataContract]
    public class PasswordResetRequest
    {
        public PasswordResetRequest(string email, int language)
        {
            this.Email = email;
            this.Languange = language;
        }

        [DataMember(Name = "Email")]
        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// The explicit member name keeps the wire name as Languange even if the property is
        /// renamed.
        /// </summary>
        [DataMember(Name = "Languange")]
        public int Languange
        {
            get;
            set;
        }
    }
}
