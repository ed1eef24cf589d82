using System;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.Gantt
{
    /// <summary>
    /// Defines the contract for datasource container object.
    /// </summary>
    public interface IGanttModelBusinessObject
    {
        /// <summary>
        /// Primary key of the container, used to tell one project model apart from another.
        /// </summary>
        Guid PrimaryKeyValue { get; }

        /// <summary>
        /// Gets or sets the start date of the project.
        /// </summary>
        DateTime? PlannedStartDate { get; set; }

        /// <summary>
        /// Gets or sets the last execution finish date.
        /// </summary>
        DateTime? PlannedEndDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [backward scheduling].
        /// </summary>
        bool BackwardScheduling { get; set; }

        /// <summary>
        /// Gets the permission container.
        /// </summary>
        /// <value>The permission.</value>
        ProjectPermission Permission { get; }

        /// <summary>
        /// Gets the plannings.
        /// </summary>
        BusinessObjectList<GarraTo.Data.BusinessObjects.Planning> Plannings { get; }

        /// <summary>
        /// Gets the planning dependencies
        /// </summary>
        BusinessObjectList<GarraTo.Data.BusinessObjects.PlanningConstraintRelation> PlanningDependencies { get; }

        /// <summary>
        /// Gets the work packages in that project.
        /// </summary>
        BusinessObjectList<GarraTo.Data.BusinessObjects.PlanningReservation> WorkPackages { get; }

        /// <summary>
        /// Gets the gantt model.
        /// </summary>
        SchedulingGanttModel GanttModel { get; }

        /// <summary>
        /// Finds the root parent.
        /// </summary>
        /// <returns>The root parent business object.</returns>
        PrineNex.Common.Data.BusinessObjects.BusinessObject FindRootParent();
    }
}
