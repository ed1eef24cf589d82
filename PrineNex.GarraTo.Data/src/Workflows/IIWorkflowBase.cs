namespace PrineNex.GarraTo.Data.Workflows
{
    using Common.Data.BusinessObjects;

    /// <summary>
    /// Interface for workflows
    /// </summary>
    public interface IIWorkflowBase
    {
        /// <summary>
        /// Begins the fire workflow events.
        /// </summary>
        /// <param name="bo">The BO.</param>
        /// <param name="workflowEvent">The workflow event.</param>
        void BeginFireWorkflowEvents(BusinessObject bo, WorkflowEvent workflowEvent);

        /// <summary>
        /// Fires the workflow events.
        /// </summary>
        /// <param name="bo">The BO.</param>
        /// <param name="workflowEvent">The workflow event.</param>
        void FireWorkflowEvents(BusinessObject bo, WorkflowEvent workflowEvent);
    }
}
