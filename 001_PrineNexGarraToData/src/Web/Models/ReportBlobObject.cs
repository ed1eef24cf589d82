using System;
using System.Runtime.Serialization;

using PrineNex.GarraTo.Data.Exceptions;

namespace PrineNex.GarraTo.Data.Web.Models
{
    [DataContract()]
    public  class ReportBlobObject
    {
        [DataMember()]
        public Guid AccountId { get; set; }
    }
}
