using System;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Defines the contract for synchronization of business objects (
    /// </summary>
    public interface ISynchronizable
    {
        /// <summary>
        /// Gets the start time/date of the object.
        /// </summary>
        /// <value>The start time.</value>
        DateTime StartTime { get; }

        /// <summary>
        /// Gets the end time/date of the object.
        /// </summary>
        /// <value>The end time.</value>
        DateTime EndTime { get; }

        /// <summary>
        /// Gets the name of the object.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the progress.
        /// </summary>
        int? Progress { get; }

        /// <summary>
        /// The objects location e.g. conference room etc.
        /// </summary>
        string Location { get; }

        /// <summary>
        /// Gets the planning it identifier.
        /// </summary>
        Guid PlanningId { get; }

        /// <summary>
        /// Gets the planning reservation identifier the planning is used by.
        /// </summary>
        Guid? PlanningReservationId { get; }

        /// <summary>
        /// Gets the project the planning belongs to.
        /// </summary>
        Project Project { get; }
    }
}
