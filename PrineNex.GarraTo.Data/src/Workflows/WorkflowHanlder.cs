/*
 * Keeps one static workflow manager, set by Register, and forwards event firing to it, so calls do
 * nothing until a non-null instance is registered.
 */
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Workflows
{
    public class WorkflowHanlder
    {
        private static IIWorkflowBase _workflowManager;

        protected static IIWorkflowBase WorkflowManager
        {
            get { return _workflowManager; }
        }

        public static void Register(IIWorkflowBase instance)
        {
            // Each call replaces the previous instance for all callers.
            _workflowManager = instance;
        }


        public static void BeginFireWorkflowEvents(BusinessObject businessObject, WorkflowEvent workflowEvent)
        {
            if (WorkflowManager == null)
                return;
            WorkflowManager.BeginFireWorkflowEvents(businessObject, workflowEvent);
        }
    }

}
