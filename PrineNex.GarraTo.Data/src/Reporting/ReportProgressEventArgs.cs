using System;

namespace PrineNex.GarraTo.Data.Reporting
{
    /// <summary>
    /// Progress of a report export: a value (-1 when done) and the text of the current step.
    /// </summary>
    public class ReportProgressEventArgs : EventArgs
    {
        public ReportProgressEventArgs(int progress, string text)
        {
            Progress = progress;
            Text = text;
        }

        public int Progress { get; private set; }

        public string Text { get; private set; }
    }
}
