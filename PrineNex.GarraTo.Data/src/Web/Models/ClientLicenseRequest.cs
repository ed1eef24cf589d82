/*
 * Declares a license request with seven data-contract members, and a response that wraps a result
 * holding a key and an error type.
 */
using System.Runtime.Serialization;

namespace PrineNex.GarraTo.Data.Web.Models
{
    [DataContract()]
    public class ClientLicenseRequest
    {
        [DataMember]
        public int RequestTypeId { get; set; }
        [DataMember]
        public string Domain { get; set; }
        [DataMember]
        public string Product { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string UserAgent { get; set; }
        [DataMember]
        public string Language { get; set; }
    }

    /// <summary>
    /// Unlike the request, the response and result classes carry no data-contract attributes.
    /// </summary>
    public class ClientLicenseResponse
    {
        public ClientLicenseResult ret { get; set; }
    }
    public class ClientLicenseResult
    {
        public string key { get; set; }

        public string errorType { get; set; }
    }
}
