// Stands in for the maker's framework PrineNex.Common (not available): the error for a required string argument that is null or empty.
using System;
using System.Runtime.Serialization;

namespace PrineNex.Common.Exceptions
{
    [Serializable]
    public class StringArgumentNullOrEmptyException : ArgumentException
    {
        public StringArgumentNullOrEmptyException(string paramName)
            : base("The string argument must not be null or empty.", paramName)
        {
        }

        protected StringArgumentNullOrEmptyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
