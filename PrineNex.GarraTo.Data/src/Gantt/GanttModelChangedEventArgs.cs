using System;

namespace PrineNex.GarraTo.Data.Gantt
{
    /// <summary>
    /// Provides data for the model changed event
    /// </summary>
    [Serializable]
    public class GanttModelChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Fixed at construction, so handlers all see the same action.
        /// </summary>
        private GanttModelChangeAction _action;

        /// <summary>
        /// Initializes a new instance of the GanttModelChangedEventArgs class.
        /// </summary>
        /// <param name="action">The model change action.</param>
        public GanttModelChangedEventArgs(GanttModelChangeAction action)
        {
            // No validation; any value of the enum is accepted.
            _action = action;
        }

        /// <summary>
        /// Gets model change action.
        /// </summary>
        public GanttModelChangeAction Action
        {
            get
            {
                return _action;
            }
        }
    }
}
