/*
 * Event data carrying a sent flag and an exception, both fixed by the constructor because their
 * setters are private.
 */
using System;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public class BusinessObjectSentEventArgs : EventArgs
    {
        public BusinessObjectSentEventArgs(bool sent, Exception error)
        {
            Sent = sent;
            Error = error;
        }

        public bool Sent { get; private set; }
        public Exception Error { get; private set; }
    }
}
