// Stands in for the maker's framework PrineNex.Common (not available): the error for a client whose version the database does not accept.
using System;
using System.Runtime.Serialization;

namespace PrineNex.Common.Exceptions
{
    [Serializable]
    public class InvalidVersionException : Exception
    {
        /// <param name="message">The text shown to the user.</param>
        /// <param name="requiredVersion">The version the database requires.</param>
        public InvalidVersionException(string message, Version requiredVersion)
            : base(message)
        {
        }

        protected InvalidVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
