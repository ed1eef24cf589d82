namespace PrineNex.GarraTo.Data.Gantt
{
    /// <summary>
    /// Defines direction a schedule will move ahead.
    /// </summary>
    public enum ScheduleDirection
    {
        /// <summary>
        /// Move schedule start date and times.
        /// </summary>
        Start,

        /// <summary>
        /// Move schedule end date and times.
        /// </summary>
        Finish,
    }

    #region GanttModel

    /// <summary>
    /// Describes what changed in the model so listeners can update; added and removed actions come
    /// in pairs per item kind.
    /// </summary>
    public enum GanttModelChangeAction
    {
        /// <summary>
        /// Values are implicit from zero, so append new actions at the end.
        /// </summary>
        ConstraintAdded,
        ConstraintRemoved,
        ActivityAdded,
        ActivityRemoved,
        ResourceAdded,
        ResourceRemoved,
        ReservationAdded,
        ReservationRemoved,
    }

    #endregion GanttModel
}
