namespace PrineNex.GarraTo.Data.Workflows
{
    /// <summary>
    /// Represents actions a workflow for BusinessObjects can be performded for
    /// </summary>
    public enum WorkflowEvent
    {
        /// <summary>
        /// Numbers are set explicitly, so reordering members keeps each value unchanged.
        /// </summary>
        NewElement = 0,
        NotifyElement = 1,
        ChangeElement = 2,
        DeleteElement = 3,
    }
}
