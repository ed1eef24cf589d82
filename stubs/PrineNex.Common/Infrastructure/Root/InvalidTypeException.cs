// Stands in for the maker's framework PrineNex.Common (not available): the error for a value whose type can't be handled.
using System;
using System.Runtime.Serialization;

namespace PrineNex.Common
{
    /// <summary>
    /// Thrown when a value of a type arrives where the code can't handle it.
    /// </summary>
    [Serializable]
    public class InvalidTypeException : Exception
    {
        public InvalidTypeException(Type actualType, Type expectedType)
            : base(BuildMessage(actualType, expectedType))
        {
        }

        protected InvalidTypeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        private static string BuildMessage(Type actualType, Type expectedType)
        {
            string actual = actualType != null ? actualType.FullName : "null";
            string expected = expectedType != null ? expectedType.FullName : "null";
            return actualType == expectedType
                ? "The type " + actual + " is not supported here."
                : "The type " + actual + " is not valid here; expected " + expected + ".";
        }
    }
}
