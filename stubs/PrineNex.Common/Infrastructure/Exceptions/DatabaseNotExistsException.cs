// Stands in for the maker's framework PrineNex.Common (not available): the error for a configured database that does not exist.
using System;
using System.Runtime.Serialization;

namespace PrineNex.Common.Exceptions
{
    [Serializable]
    public class DatabaseNotExistsException : Exception
    {
        public DatabaseNotExistsException(string message)
            : base(message)
        {
        }

        protected DatabaseNotExistsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
