using System;
using PrineNex.Common.Collections.Generics;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects.Contractors
{
    /// <summary>
    /// Defines the contract for a contractor to provide data for the calendar.
    /// </summary>
    public interface ICalendarContractor
    {
        /// <summary>
        /// Gets the GUID of the appointment.
        /// </summary>
        Guid AppointmentId { get; }

        /// <summary>
        /// Gets or sets the appointment's start date.
        /// </summary>
        DateTime? StartDateTime { get; set; }
        
        /// <summary>
        /// Gets or sets the appointment's end date.
        /// </summary>
        DateTime? EndDateTime { get; set; }

        /// <summary>
        /// Name as shown for the calendar item; it may be null.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// The flags are nullable, so null means not known rather than false; test with == true.
        /// </summary>
        bool? IsGrouping { get; }
        bool? IsMilestone { get; }
        bool? IsPlanningReservation { get; }
        bool? IsRecycled { get; }
        bool? IsProjectArchived { get; }
        /// <summary>
        /// Null when the item is not attached to a project.
        /// </summary>
        Guid? AppointmentProjectId { get; }

        /// <summary>
        /// Holds per-pane expand and select state, the same list type the planning contract uses.
        /// </summary>
        IObserverList CustomExpands { get; }

        /// <summary>
        /// True when the item fills whole days and its times are not shown.
        /// </summary>
        bool CalendarAppointmentAllDay { get; }

        /// <summary>
        /// Built when requested, so the text reflects current values rather than a stored copy.
        /// </summary>
        string GetToolTipText();
        string ProjectName { get; }
        string ProjectNumber { get; }

        /// <summary>
        /// Indicates if activity belongs to critical path of the Project.
        /// </summary>
        bool IsActivityCritical { get; }
    }
}
