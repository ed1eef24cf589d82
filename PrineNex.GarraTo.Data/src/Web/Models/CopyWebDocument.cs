/*
 * Pairs a source and a target WebDocument into one data-contract message. The only constructor
 * takes both documents, because the class declares no parameterless constructor.
 */
using System.Runtime.Serialization;

namespace PrineNex.GarraTo.Data.Web.Models
{
    [DataContract]
    public class CopyWebDocument
    {
        [DataMember]
        public WebDocument SourceDocument { get; set; }

        [DataMember]
        public WebDocument TargetDocument { get; set; }

        public CopyWebDocument(WebDocument sourceDocument, WebDocument targetDocument)
        {
            this.SourceDocument = sourceDocument;
            this.TargetDocument = targetDocument;
        }
    }
}
