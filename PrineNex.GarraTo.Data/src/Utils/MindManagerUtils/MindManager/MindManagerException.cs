using System;
using System.Runtime.Serialization;

namespace PrineNex.GarraTo.Data.Utils.MindManagerUtils.MindManager
{
    /// <summary>
    /// MindManager Exception.
    /// </summary>
    [Serializable()]
    public class MindManagerException : Exception
    {
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public MindManagerException()
            : base()
        {

        }

        /// <summary>
        /// Creates new instance.
        /// </summary>
        /// <param name="message">The actual message.</param>
        public MindManagerException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Creates new instance.
        /// </summary>
        /// <param name="message">The actual message.</param>
        /// <param name="inner">An inner exeption object.</param>
        public MindManagerException(string message, Exception inner)
            : base(message, inner)
        {

        }

        /// <summary>
        /// Creates new instance.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected MindManagerException(
           SerializationInfo info,
           StreamingContext context)
            : base(info, context)
        {

        }
    }
}
