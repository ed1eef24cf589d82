// Stands in for the maker's framework PrineNex.Common (not available): the error event log.
using System;
using System.Diagnostics;

namespace PrineNex.Common.Telemetry
{
    /// <summary>
    /// Records errors: as an ERROR line of <see cref="FileLogger"/> and on the trace listeners.
    /// </summary>
    public static class EventLogger
    {
        public static void WriteEntry(Exception exception)
        {
            string text = exception != null ? exception.ToString() : "(null exception)";
            FileLogger.WriteLine("ERROR", text);
            Trace.TraceError(text);
        }
    }
}
