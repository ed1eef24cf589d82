// Stands in for the maker's framework PrineNex.Common (not available): raised when the configured database is missing.
using System;
using System.Runtime.Serialization;

namespace PrineNex.Common.Data.SQL
{
    [Serializable]
    public class DatabaseNotExistsException : Exception
    {
        public DatabaseNotExistsException(string message)
            : base(message)
        {
        }

        public DatabaseNotExistsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected DatabaseNotExistsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
