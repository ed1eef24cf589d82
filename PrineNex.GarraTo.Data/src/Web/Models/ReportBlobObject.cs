/*
 * Data-contract object that carries only an account identifier as a Guid.
 */
using System;
using System.Runtime.Serialization;


namespace PrineNex.GarraTo.Data.Web.Models
{
    [DataContract()]
    public  class ReportBlobObject
    {
        [DataMember()]
        public Guid AccountId { get; set; }
    }
}
