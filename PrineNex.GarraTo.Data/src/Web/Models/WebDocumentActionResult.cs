/*
 * Data-contract result of a document action. It holds a WebDocument or an exception depending on
 * which constructor is used, and the parameterless constructor leaves both null for the setters to
 * fill.
 */
using System;
using System.Runtime.Serialization;

namespace PrineNex.GarraTo.Data.Web.Models
{
    [DataContract]
    public class WebDocumentActionResult
    {
        public WebDocumentActionResult(WebDocument document)
        {
            this.Document = document;
        }

        public WebDocumentActionResult(Exception error)
        {
            this.Error = error;
        }

        public WebDocumentActionResult()
        {
        }

        [DataMember]
        public WebDocument Document
        {
            get;
            set;
        }

        [DataMember]
        public Exception Error
        {
            get;
            set;
        }
    }
}
