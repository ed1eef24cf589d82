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
            RequiredVersion = requiredVersion;
        }

        protected InvalidVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            RequiredVersion = (Version)info.GetValue("RequiredVersion", typeof(Version));
        }

        public Version RequiredVersion { get; private set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("RequiredVersion", RequiredVersion);
        }
    }
}
