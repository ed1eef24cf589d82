/*
 * Carries a license text and its signature as a data contract; both are fixed in the constructor,
 * which takes the signature first and the license second.
 */
using System.Runtime.Serialization;

namespace PrineNex.GarraTo.Data.Web.Models.Azure
{
    [DataContract]
    public class AzureLicenseModel
    {
        [DataMember]
        public string License { get; private set; }

        [DataMember]
        public string Signature { get; private set; }

        public AzureLicenseModel(string signature, string license)
        {
            Signature = signature;
            License = license;
        }
    }
}
