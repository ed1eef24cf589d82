#region Imports

using System;
using System.Collections.Generic;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Gantt;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.BusinessObjects;

#endregion

namespace PrineNex.GarraTo.Data.Gantt
{
    /// <summary>
    /// Defines the contract for <see cref="Planning"/> objects.
    /// </summary>
    public interface ISchedulingPlanning
    {
        /// <summary>
        /// The model this planning is part of; it is set through SetGanttModel.
        /// </summary>
        IGanttModel GanttModel { get; }

        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        Guid PrimaryKeyValue { get; }

        /// <summary>
        /// Gets the plannable source object the planning is read only.
        /// </summary>
        bool ReadOnly { get; }

        /// <summary>
        /// Hidden plannings stay in the model but are not displayed.
        /// </summary>
        bool Hidden { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this planning is critical.
        /// </summary>
        bool IsCritical { get; set; }

        /// <summary>
        /// Gets or sets startDate and endDate of planning
        /// </summary>
        DateTimeInterval TimeInterval { get; set; }

        /// <summary>
        /// Gets or sets the start date of the planning.
        /// </summary>
        DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets the end date of the planning.
        /// </summary>
        DateTime EndTime { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        TimeSpan Duration { get; set; }

        /// <summary>
        /// Gets or sets the calendar.
        /// </summary>
        /// <value>The calendar.</value>
        WorkCalendar Calendar { get; set; }

        /// <summary>
        /// Gets or sets the constraint.
        /// </summary>
        ActivityConstraintType Constraint { get; set; }

        /// <summary>
        /// Gets or sets the constraint date.
        /// </summary>
        /// <value>The constraint date.</value>
        DateTime? ConstraintDate { get; set; }

        /// <summary>
        /// Gets the work amount of the planning.
        /// </summary>
        double WorkAmount { get; }

        /// <summary>
        /// Gets the automatic PSP code.
        /// </summary>
        string AutomaticPSPCode { get; }

        /// <summary>
        /// Gets or sets the custom color of the planning.
        /// </summary>
        int? CustomColor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is milestone.
        /// </summary>
        bool IsMilestone { get; set; }

        /// <summary>
        /// Nullable, so null means no progress reported, which differs from zero.
        /// </summary>
        int? Progress { get; set; }

        /// <summary>
        /// Gets the planning name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the planning info.
        /// </summary>
        string Info { get; set; }

        /// <summary>
        /// Gets the ResourceDisplayName, which always refers to the first resource in the Resources collection (or 'null' if no resources are available)
        /// </summary>
        string ResourceDisplayName { get; }

        /// <summary>
        /// Gets the <see cref="Contact"/> reservation unit. If more then one reservation is made, then 0 is returned.
        /// </summary>
        float ReservationUnit { get; }

        /// <summary>
        /// Gets a value indicating whether [backward scheduling].
        /// </summary>
        bool BackwardScheduling { get; set; }

        /// <summary>
        /// Colour of the project cluster, read only; null when the project has no cluster.
        /// </summary>
        int? ClusterColor { get; }

        /// <summary>
        /// Gets the <see cref="Project"/> the planning element is attached to.
        /// </summary>
        GarraTo.Data.BusinessObjects.Project Project { get; }

        /// <summary>
        /// Gets a value indicating whether the element represents a project summary.
        /// </summary>
        bool IsProjectSummary { get; }

        /// <summary>
        /// Indicates if the planning item is a sharepoint publication.
        /// </summary>
        bool IsPublication { get; }

        /// <summary>
        /// Indicates if the summary has sub publications.
        /// </summary>
        bool HasPublications { get; }

        /// <summary>
        /// Indictes if the planning belongs to a planning reservation.
        /// </summary>
        bool IsReservation { get; }

        /// <summary>
        /// User marker colour, kept apart from CustomColor.
        /// </summary>
        int? ColorFlag { get; set; }

        /// <summary>
        /// Gets or sets the planning location.
        /// </summary>
        string Location { get; set; }

        /// <summary>
        /// Description held in RTF form.
        /// </summary>
        string DescriptionRTF { get; set; }

        /// <summary>
        /// Gets the work breakdown structure code (PSPCode).
        /// </summary>
        string PSPCode { get; set; }

        /// <summary>
        /// Gets the parent planning GUID
        /// </summary>
        Guid? ParentPlanningId { get; set; }

        /// <summary>
        /// Indicates whether a <see cref="Planning"/> is a grouping element.
        /// </summary>
        bool IsGrouping { get; set; }

        /// <summary>
        /// Gets the position number.
        /// </summary>
        /// <value>The position number.</value>
        int PositionNumber { get; set; }

        /// <summary>
        /// Indicates whether [is external].
        /// </summary>
        bool External { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is collapsed.
        /// </summary>
        bool IsCollapsed { get; set; }

        /// <summary>
        /// Gets a value indicating whether all workpackages are completed. (relevant only for summaries)
        /// </summary>
        bool AllWorkpackagesCompleted { get; }

        /// <summary>
        /// indicates wether the node is a search result 
        /// </summary>
        bool IsSearchResult { get; }

        /// <summary>
        /// is this the "most important" activity right now according to some scheduling logic
        /// </summary>
        /// <remarks> this property cannot be saved</remarks>
        bool IsVIP { get; set; }

        /// <summary>
        /// Gets the resources.
        /// </summary>
        BusinessObjectList<Contact> Resources { get; }

        /// <summary>
        /// Marks whether the planning currently belongs to a model; keep it consistent with
        /// SetGanttModel.
        /// </summary>
        void SetIsInModel(bool value);
        /// <summary>
        /// Attaches the planning to a model; call it together with SetIsInModel.
        /// </summary>
        void SetGanttModel(IGanttModel model);

        /// <summary>
        /// True when at least one work package is billed, which the billing state can use to limit
        /// changes.
        /// </summary>
        bool AnyWorkPackageBilled { get; }
        /// <summary>
        /// Lock state of the planning; LockedBySid names the holder.
        /// </summary>
        bool IsLocked { get; }

        /// <summary>
        /// Gets the documents of the project.
        /// </summary>
        BusinessObjectList<Document> Documents { get; }

        /// <summary>
        /// Gets the time tracking duration.
        /// </summary>
        double TimeTrackingDuration { get; }

        /// <summary>
        /// Gets the <see cref="IObserverList"/> which saves 'expanded' and 'selected' states for each pane.
        /// </summary>
        IObserverList CustomExpands { get; }

        /// <summary>
        /// Clears cached derived values so they are recomputed after the underlying data has
        /// changed.
        /// </summary>
        void ResetCache();

        /// <summary>
        /// Gets the sid of the user the planning is locked by.
        /// </summary>
        string LockedBySid { get; }

        /// <summary>
        /// Gets the done date.
        /// </summary>
        DateTime? DoneDate { get; }

        /// <summary>
        /// Comments the current user has not read yet.
        /// </summary>
        IEnumerable<String> UnreadComments { get; }
        /// <summary>
        /// Text describing the publication; only meaningful when IsPublication is true.
        /// </summary>
        string PublicationInfo { get; }
        /// <summary>
        /// Shortcut flags so checks need not load the Documents or reservation collections.
        /// </summary>
        bool HasDocuments { get; }
        bool HasPlanningReservations { get; }

        /// <summary>
        /// True when a constraint has been set by hand rather than left at its default.
        /// </summary>
        bool IsCustomConstraint { get; }
    }
}
