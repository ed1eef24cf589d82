// Stands in for the maker's framework PrineNex.Common (not available): raised when the database schema version does not fit the program.
using System;
using System.Runtime.Serialization;

namespace PrineNex.Common.Data.SQL
{
    [Serializable]
    public class InvalidVersionException : Exception
    {
        public InvalidVersionException(string message, object version)
            : base(message)
        {
            Version = version;
        }

        public InvalidVersionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected InvalidVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>The version that was found (as the caller gives it).</summary>
        public object Version { get; private set; }
    }
}
