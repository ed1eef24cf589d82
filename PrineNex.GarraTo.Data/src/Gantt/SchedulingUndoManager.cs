/*
 * Undo manager for the scheduling Gantt model. It flags the model while an undo runs, and it
 * suppresses change and undo/redo notifications while the model reports that it is sorting. Begin
 * and end of a macro are guarded, so repeated calls don't open or close a macro twice.
 */
using PrineNex.Common.Gantt;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Windows.Controls.Gantt;

namespace PrineNex.GarraTo.Data.Gantt
{
    [System.Serializable]
    public class SchedulingUndoManager : GanttModelUndoManager
    {
        public SchedulingUndoManager(IGanttModel model)
            : base(model)
        {
        }

        /// <summary>
        /// PerformingUndoOperation is true only while base.UndoCommand runs; the flag is not
        /// touched when the model is not a SchedulingGanttModel.
        /// </summary>
        protected override void UndoCommand(object command)
        {
            SchedulingGanttModel schedulingModel = GanttModel as SchedulingGanttModel;
            if (schedulingModel != null)
                schedulingModel.PerformingUndoOperation = true;

            base.UndoCommand(command);

            if (schedulingModel != null)
                schedulingModel.PerformingUndoOperation = false;
        }

        protected override void OnGanttModelChanged(object command)
        {
            // While the model is sorting, model changes are not passed on to the base manager.
            if (GanttModel is IIQGanttModel && (GanttModel as IIQGanttModel).IsSorting)
                return;

            base.OnGanttModelChanged(command);
        }
        public void BeginMacro()
        {
            if (!IsInMacro)
                base.BeginMacro();
        }
        /// <summary>
        /// Calling EndMacro outside a macro does nothing; because it is declared with new, the
        /// guard applies only to calls made through a SchedulingUndoManager reference.
        /// </summary>
        public new void EndMacro()
        {
            if (IsInMacro)
                base.EndMacro();
        }

        public void RollbackMacro()
        {
            base.RollbackMacro();
        }

        protected override void OnUndoRedoChanged(System.EventArgs e)
        {
            // Undo/redo change events are held back in the same way during sorting.
            if ((GanttModel is SchedulingGanttModel && (GanttModel as SchedulingGanttModel).IsSorting))
            {
                return;
            }
            base.OnUndoRedoChanged(e);

        }
    }
}
