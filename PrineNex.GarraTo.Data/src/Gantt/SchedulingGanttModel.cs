/*
 * Builds and maintains a Gantt scheduling model from a list of planning business objects, and
 * writes later edits back to that list. DataBind adds each planning to the activity tree at its
 * position number, and adds its dependencies to Constraints, while IsLoading is true and a
 * schedule session is open. The overridden OnActivity* and OnConstraint* hooks then copy additions
 * and removals back into DataSource, WorkPackages and FromDependencies. After each schedule pass
 * that is not loading or sorting, ScheduleModelBounds recomputes the model start and end, and the
 * critical flags are copied back to the plannings. Backward scheduling swaps ASAP and ALAP
 * constraints and adds a hidden milestone pinned to EndDate. The model start is then taken from
 * the earliest constrained activity. IsLoading acts as a reentrancy guard: methods that change
 * dates save it, set it to true and restore it, so nested schedule callbacks return early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Gantt;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.Common.Windows.Controls.Gantt;

namespace PrineNex.GarraTo.Data.Gantt
{
    /// <summary>
    /// A implementation of <see cref="IIQGanttModel"/> to use with the <see cref="SchedulingBaseModel"/>.
    /// </summary>
    [Serializable]
    public class SchedulingGanttModel : SchedulingBaseModel, IIQGanttModel
    {
        /// <summary>
        /// Created only at the end of the constructor and released in Dispose. Undo, which
        /// ScheduleModelBounds can call, works through it.
        /// </summary>
        private SchedulingUndoManager _innerUndoManager;
        /// <summary>
        /// The end milestone is not serialized. The SchedulingEndMileStone getter rebuilds it
        /// whenever this field is null, so after deserialization it is recreated on first access.
        /// </summary>
        [NonSerialized]
        private SchedulingPlanning _schedulingEndMileStone;
        /// <summary>
        /// Backing field of BackwardScheduling. Only the property setter should change it, because
        /// that setter also switches activity constraints and adds or removes the end milestone.
        /// </summary>
        private bool _backwardScheduling;
        /// <summary>
        /// The model's own end date, kept apart from base.EndDate. In backward mode it is copied
        /// from base.EndDate and pins the end milestone. In forward mode it follows the last
        /// planning's end.
        /// </summary>
        private DateTime _endDate;
        private bool _planningDialogOpen;
        /// <summary>
        /// While true, ScheduleModelBounds does not call Undo, so an undo in progress cannot start
        /// another undo.
        /// </summary>
        private bool _perfomingUndoOperation;
        /// <summary>
        /// Defaults to true, so binding a planning also adds its reservations as child activities
        /// unless this is switched off.
        /// </summary>
        private bool _loadReservations = true;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="linkedBusinessObject">The linked business object containing start and end dates..</param>
        public SchedulingGanttModel(IGanttModelBusinessObject linkedBusinessObject)
        {
            // The finally block resets IsLoading and creates the undo manager even if reading the
            // linked object throws.
            try
            {
                // Stored before any setter runs, because the StartDate, EndDate and
                // BackwardScheduling setters write back to the linked object.
                _linkedBusinessObject = linkedBusinessObject;
                // While loading, OnBeginSchedule and OnEndSchedule return early, so the setters
                // below do not trigger bounds recalculation.
                IsLoading = true;

                // Used only as the fallback when the linked object has no planned start or end.
                WorkCalendar defaultCalendar = DefaultWorkCalendar;
                // Without a planned start, the next working time after now on the default calendar
                // is used.
                DateTime calStartDate = (linkedBusinessObject.PlannedStartDate.HasValue)
                                            ? linkedBusinessObject.PlannedStartDate.Value
                                            : defaultCalendar.NextWorkingTime(DateTime.Now);
                // The model start is the day-aligned form of that time, while the untruncated
                // calStartDate still feeds the fallback end below. If the result differs from the
                // current base start, the setter writes it back to PlannedStartDate.
                StartDate = calStartDate.Truncate(SystemExtensions.TruncateSettings.AlignWithDay);

                // Without a planned end, the end of the working day that contains the next working
                // time after calStartDate is used.
                DateTime calendarEndDate = (linkedBusinessObject.PlannedEndDate.HasValue)
                                               ? linkedBusinessObject.PlannedEndDate.Value
                                               : WorkCalendarExtension.GetEndOfDay(defaultCalendar,
                                                                                   defaultCalendar.NextWorkingTime(
                                                                                       calStartDate));
                // Seconds and sub-seconds are dropped, so the end is precise to the minute. For
                // example, 17:30:45.500 becomes 17:30:00.
                EndDate = new DateTime(calendarEndDate.Year, calendarEndDate.Month, calendarEndDate.Day,
                                       calendarEndDate.Hour, calendarEndDate.Minute, 0);
                // Set after EndDate, because switching to backward scheduling places the end
                // milestone at EndDate. Nothing switches if the linked value is false, which
                // matches the field's default.
                BackwardScheduling = linkedBusinessObject.BackwardScheduling;
            }
            finally
            {
                IsLoading = false;
                // The undo manager is created only after all initial values are in place.
                _innerUndoManager = new SchedulingUndoManager(this);
            }
        }

        /// <summary>
        /// Get or sets a value, wether a undo operation is performing.
        /// </summary>
        public bool PerformingUndoOperation
        {
            get { return _perfomingUndoOperation; }
            // Only code in this assembly can change the flag. While it is true,
            // ScheduleModelBounds skips its corrective Undo.
            internal set { _perfomingUndoOperation = value; }
        }

        /// <summary>
        /// Get or sets a value, wether <see cref="PlanningReservation"/> should be loaded or not.
        /// </summary>
        public bool LoadReservations
        {
            get { return _loadReservations; }
            // Read only when a planning is bound. Changing it affects plannings bound afterwards,
            // not reservations already in the model.
            set { _loadReservations = value; }
        }

        /// <summary>
        /// Get the inner undo manager.
        /// </summary>
        private SchedulingUndoManager InnerUndoManager
        {
            get { return _innerUndoManager; }
        }

        /// <summary>
        /// Get the milestone representinf the end of a project.
        /// </summary>
        public SchedulingPlanning SchedulingEndMileStone
        {
            get
            {
                // Created lazily on first access and then reused, so the same instance is found by
                // Activities.Contains and Remove.
                if (_schedulingEndMileStone == null)
                {
                    // The milestone is hidden, so OnActivityAdded and OnActivityRemoved skip it
                    // and it never reaches DataSource. Its ConstraintDate is _endDate as it was at
                    // creation; later moves go through EndTime. The 24-hour calendar lets it end
                    // at any hour.
                    GarraTo.Data.BusinessObjects.Planning ganttPlanning = new GarraTo.Data.BusinessObjects.Planning(this, LinkedBusinessObject as BusinessObject)
                    {
                        Hidden = true,
                        Name = "PlanningEnd",
                        Constraint = ActivityConstraintType.MustFinishOn,
                        ConstraintDate = _endDate,
                        CalendarId = BusinessObjects.Calendar.Default24HourCalendarId,
                        IsMilestone = true
                    };
                    // The new Planning is converted to its scheduling form so it can be placed in
                    // the activity collections.
                    _schedulingEndMileStone = (SchedulingPlanning) ganttPlanning;
                }
                return _schedulingEndMileStone;
            }
        }

        /// <summary>
        /// Enables/Disables the backward scheduling.
        /// </summary>
        public bool BackwardScheduling
        {
            get { return _backwardScheduling; }
            set
            {
                // The previous loading state is restored in the finally block, so the setter
                // behaves the same whether it is called during loading or from outside.
                bool originalLoadingState = IsLoading;
                try
                {
                    // With IsLoading true, the schedule session inside SwitchSchedulingDirection
                    // does not recompute bounds or critical state through OnEndSchedule.
                    IsLoading = true;
                    bool originaValue = _backwardScheduling;
                    // The field is updated before the switch, so code reached from
                    // SwitchSchedulingDirection sees the new direction. Assigning the current
                    // value does nothing further.
                    _backwardScheduling = value;
                    if (originaValue != value)
                    {
                        // Constraints and the milestone are converted before the linked object is
                        // updated and the event is raised, so handlers see the finished switch.
                        SwitchSchedulingDirection(value);
                        LinkedBusinessObject.BackwardScheduling = value;
                        if (SchedulingDirectionChanged != null)
                        {
                            var args = new BusinessObjectPropertyValueChangedEventArgs("BackwardScheduling", originaValue,
                                                                                       value);
                            SchedulingDirectionChanged(this, args);
                        }
                    }
                }
                finally
                {
                    IsLoading = originalLoadingState;
                }
            }
        }

        /// <summary>
        /// Gets or sets the model start date.
        /// </summary>
        public new DateTime StartDate
        {
            get { return base.StartDate; }
            set
            {
                // The comparison uses base.StartDate after the assignment, so it reflects the
                // value actually stored by the base setter.
                DateTime oldValue = base.StartDate;
                base.StartDate = value;
                if (oldValue != base.StartDate)
                {
                    // DateTime.MinValue means "no start" and clears PlannedStartDate instead of
                    // storing the sentinel. OnBeginSchedule uses this during backward scheduling.
                    if (value == DateTime.MinValue)
                    {
                        LinkedBusinessObject.PlannedStartDate = null;
                    }
                    else
                    {
                        LinkedBusinessObject.PlannedStartDate = base.StartDate;
                    }
                    OnStartDateChanged(base.StartDate, oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets the model end date.
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                DateTime oldValue = _endDate;
                // Stored before the comparison. Writing the same value raises no event and leaves
                // the linked object untouched.
                _endDate = value;
                if (oldValue != _endDate)
                {
                    // DateTime.MaxValue means "no end" and clears PlannedEndDate instead of
                    // storing the sentinel.
                    if (value == DateTime.MaxValue)
                    {
                        LinkedBusinessObject.PlannedEndDate = null;
                    }
                    else
                    {
                        LinkedBusinessObject.PlannedEndDate = _endDate;
                    }
                    OnEndDateChanged(_endDate, oldValue);
                }
            }
        }

        /// <summary>
        /// Is raised whenever the scheduling direction changed.
        /// </summary>
        public event PropertyValueChangedEventHandler SchedulingDirectionChanged;

        /// <summary>
        /// Is raised whenever the start date changes.
        /// </summary>
        public event PropertyValueChangedEventHandler StartDateChanged;

        /// <summary>
        /// Is raised whenever the end date changes.
        /// </summary>
        public event PropertyValueChangedEventHandler EndDateChanged;

        /// <summary>
        /// Is raised when the start date changes.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <param name="oldValue">The old value.</param>
        private void OnStartDateChanged(DateTime value, DateTime oldValue)
        {
           
            // Raised only when there are subscribers. The arguments carry the old value first,
            // then the new one.
            if (StartDateChanged != null)
            {
                var args = new BusinessObjectPropertyValueChangedEventArgs("StartDate", oldValue, value);
                StartDateChanged(this, args);
            }
        }

        /// <summary>
        /// Is raised when the end date changes.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <param name="oldValue">The old value.</param>
        private void OnEndDateChanged(DateTime value, DateTime oldValue)
        {
            if (EndDateChanged != null)
            {
                var args = new BusinessObjectPropertyValueChangedEventArgs("EndDate", oldValue, value);
                EndDateChanged(this, args);
            }
        }

        /// <summary>
        /// In backward mode each real schedule pass starts with the model start cleared to
        /// MinValue, which also nulls PlannedStartDate. ScheduleModelBounds sets a new start from
        /// GetStartDateTime after the pass.
        /// </summary>
        protected override void OnBeginSchedule(EventArgs e)
        {
            base.OnBeginSchedule(e);
            // Returns while loading, so DataBind and the date setters never clear the start.
            if (IsLoading)
            {
                return;
            }
            if (BackwardScheduling)
            {
                // IsLoading is held true while the start is cleared, so reactions that check the
                // flag treat the change as internal.
                bool originalState = IsLoading;
                try
                {
                    IsLoading = true;
                    StartDate = DateTime.MinValue;
                }
                finally
                {
                    IsLoading = originalState;
                }
            }
        }

        /// <summary>
        /// Runs base.EndUpdate with IsLoading true, so any OnBeginSchedule or OnEndSchedule reached
        /// from it returns early and skips the bounds and critical-state updates.
        /// </summary>
        public override void EndUpdate()
        {
            bool originalState = IsLoading;
            try
            {
                IsLoading = true;
                base.EndUpdate();
            }
            finally
            {
                IsLoading = originalState;
            }
        }

        protected override void OnEndSchedule(EventArgs e)
        {
            base.OnEndSchedule(e);
            // Bounds and critical flags are recomputed only after a pass outside loading and
            // sorting. Bounds come first, then IsCritical is copied to each planning.
            if (IsLoading || IsSorting)
            {
                return;
            }
            ScheduleModelBounds();
            UpdateIsCriticalState();
        }

        /// <summary>
        /// In backward mode the model end comes from the scheduler. If it has moved past the
        /// milestone's end and no undo is running, the last change is undone; otherwise the
        /// milestone is pinned to the end. The start then comes from GetStartDateTime. In forward
        /// mode only the end is updated, from the last planning.
        /// </summary>
        internal void ScheduleModelBounds()
        {
            bool originalState = IsLoading;
            try
            {
                // Set for the whole calculation so the date setters and any scheduling they
                // trigger do not recurse into this method.
                IsLoading = true;

                if (BackwardScheduling)
                {
                    // Copies the scheduler's end into the model EndDate, and into PlannedEndDate
                    // if it changed.
                    EndDate = base.EndDate;
                    if (EndDate > SchedulingEndMileStone.EndTime && !PerformingUndoOperation)
                    {
                        // When the milestone is the only activity, this returns without
                        // recalculating the start. The finally block still restores IsLoading.
                        if (Activities.Count == 1 && Activities[0] == SchedulingEndMileStone)
                        {
                            return;
                        }
                        // A NotSupportedException from Undo is ignored, and the start date is
                        // still recalculated below.
                        try
                        {
                            Undo();
                        }
                        catch (NotSupportedException)
                        {
                        }
                    }
                    else
                    {
                        // Re-pins the milestone to the model end and reapplies MustFinishOn.
                        SchedulingEndMileStone.EndTime = EndDate;
                        SchedulingEndMileStone.Constraint = ActivityConstraintType.MustFinishOn;
                    }
                    StartDate = GetStartDateTime();
                }
                else
                {
                    // Forward mode leaves the start as set and moves only the end to the last
                    // non-publication planning's end.
                    EndDate = GetEndDateTime();
                }
            }
            finally
            {
                IsLoading = originalState;
            }
        }

        private DateTime GetEndDateTime()
        {
           // Publications are excluded. With no remaining planning, the current EndDate is
           // returned unchanged.
           IActivity lastActivity = AllActivities.OfType<IGanttActivity>().Where(a=>!a.IsPublication).LastPlanning();
            if (lastActivity == null)
            {
                return  EndDate;
            }
            return lastActivity.EndTime;
        }

        /// <summary>
        /// Finds the earliest start among non-publication activities, handling each constraint type
        /// differently. ASAP is computed back from dependencies or from EndDate, FinishNoLaterThan
        /// back from its constraint date, and MustStartOn uses its constraint date. Any other
        /// non-summary activity uses its scheduled StartTime.
        /// </summary>
        public DateTime GetStartDateTime()
        {
            IEnumerable<IGanttActivity> activities =  AllActivities.OfType<IGanttActivity>().Where(a => !a.IsPublication);
            DateTime minDateTime = DateTime.MaxValue;
            // The foreach casts each filtered activity to SchedulingPlanning, so every
            // non-publication activity must be one.
            foreach (SchedulingPlanning activity in activities)
            {
                if(!activity.IsPublication)
                if (activity.StartTime < minDateTime && !activity.IsSummary && activity.Constraint != ActivityConstraintType.AsSoonAsPossible
                    && activity.Constraint != ActivityConstraintType.FinishNoLaterThan && activity.Constraint != ActivityConstraintType.MustStartOn)
                {
                    // A summary activity fails this test and is counted only if one of the three
                    // branches below matches its constraint; otherwise it is ignored.
                    minDateTime = activity.StartTime;
                }
                else if (activity.Constraint == ActivityConstraintType.AsSoonAsPossible)
                {
                    // An ASAP activity contributes its backward-calculated start, not its
                    // scheduled StartTime.
                    DateTime minStartTime = CalculateASAPStartDate(activity, EndDate);
                    if (minStartTime < minDateTime)
                    {
                        minDateTime = minStartTime;
                    }
                }
                else if (activity.Constraint == ActivityConstraintType.FinishNoLaterThan)
                {
                    // A FinishNoLaterThan activity contributes the start that its duration gives
                    // when ending at its constraint date.
                    DateTime minstartTime = CalculateFNLTStartDate(activity);
                    if (minstartTime < minDateTime)
                    {
                        minDateTime = minstartTime;
                    }
                }
                else if (activity.Constraint == ActivityConstraintType.MustStartOn)
                {
                    // A MustStartOn activity contributes its constraint date directly.
                    DateTime startTime = activity.ConstraintDate;
                    if (startTime < minDateTime)
                    {
                        minDateTime = startTime;
                    }
                }
            }
            // Falls back when nothing qualified, or when the earliest start equals the end, as
            // when only zero-length activities sit at the end. The fallback is the start of the
            // day of the previous non-working time before base.EndDate.
            if (minDateTime == DateTime.MaxValue || minDateTime == EndDate)
            {
                WorkCalendar defaultCalendar = DefaultWorkCalendar;
                minDateTime = WorkCalendarExtension.GetStartOfDay(defaultCalendar,
                                                                  defaultCalendar.PreviousNonWorkingTime(base.EndDate));
            }

            return minDateTime;
        }

        /// <summary>
        /// Returns MaxValue when the planning's calendar is not found, so that planning never
        /// lowers the minimum in GetStartDateTime.
        /// </summary>
        private DateTime CalculateFNLTStartDate(SchedulingPlanning planning)
        {
            WorkCalendar planningCalendar = FindCalendar(planning.CalendarId);
            if (planningCalendar == null)
            {
                return DateTime.MaxValue;
            }
            return planningCalendar.CalculateStartForEndDate(planning.ConstraintDate, planning.Duration);
        }

        /// <summary>
        /// Without dependencies, works back from the model EndDate by the planning's duration. With
        /// FromConstraints, works back from each linked activity's start by duration plus lag,
        /// recursing through ASAP links, and returns the smallest result. An unknown calendar gives
        /// MaxValue.
        /// </summary>
        private DateTime CalculateASAPStartDate(SchedulingPlanning planning, DateTime endDateTime)
        {
            WorkCalendar planningCalendar = FindCalendar(planning.CalendarId);
            if (planningCalendar == null)
            {
                return DateTime.MaxValue;
            }

            if (planning.FromConstraints.Count > 0)
            {
                DateTime minDate = DateTime.MaxValue;
                foreach (SchedulingPlanningDependency scheduleConstraint in planning.FromConstraints)
                {
                    // The linked activity may be a SchedulingPlanning or a convertible Planning.
                    // If it is neither, the whole result becomes MaxValue and the planning is
                    // ignored.
                    SchedulingPlanning fromPlanning = scheduleConstraint.ToActivity as SchedulingPlanning ?? (SchedulingPlanning) (scheduleConstraint.ToActivity as GarraTo.Data.BusinessObjects.Planning);
                    if (fromPlanning == null)
                    {
                        return DateTime.MaxValue;
                    }
                    DateTime fromPlanningStartDate = fromPlanning.StartTime;
                    if (fromPlanning.Constraint == ActivityConstraintType.AsSoonAsPossible)
                    {
                        fromPlanningStartDate = CalculateASAPStartDate(fromPlanning, EndDate);
                    }
                    // Lag adds to the span worked back. For example, a 2-day duration with a
                    // 4-hour lag becomes 2 days 4 hours before the linked start.
                    TimeSpan totalDuration = planning.Duration;
                    if (scheduleConstraint.LagDuration != TimeSpan.Zero)
                    {
                        totalDuration = totalDuration.Add(scheduleConstraint.LagDuration);
                    }
                    DateTime calculatedStartTime = planningCalendar.CalculateStartForEndDate(fromPlanningStartDate,
                                                                                             totalDuration);
                    // Keeps the earliest start over all dependencies.
                    if (calculatedStartTime < minDate)
                    {
                        minDate = calculatedStartTime;
                    }
                }
                return minDate;
            }
            return planningCalendar.CalculateStartForEndDate(EndDate, planning.Duration);
        }

        /// <summary>
        /// Base disposal and undo-manager release run inside a try whose exceptions are ignored.
        /// The linked object and milestone references are cleared afterwards in either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                base.Dispose(disposing);
                if (_innerUndoManager != null)
                {
                    _innerUndoManager.Dispose();
                    _innerUndoManager = null;
                }
                _linkedBusinessObject = null;
            }
            catch (Exception)
            {
            }
            _linkedBusinessObject = null;
            _schedulingEndMileStone = null;
        }

        /// <summary>
        /// Copies additions to the data side. A visible, writable planning is added to DataSource
        /// if its id is missing. A reservation is added to its parent planning's WorkPackages.
        /// Hidden activities, including the end milestone, are never stored.
        /// </summary>
        protected override void OnActivityAdded(IActivity activity)
        {
            base.OnActivityAdded(activity);
            if (SupressEvents)
            {
                return;
            }
            var schedulingActivity = activity as SchedulingPlanning ;
            if (!schedulingActivity.ReadOnly && !schedulingActivity.Hidden)
            {
                // A non-reservation already in DataSource falls into the else branch, where its
                // IsReservation check is false, so nothing happens.
                if (!schedulingActivity.IsReservation && !DataSource.Contains(schedulingActivity.PlanningId))
                {
                    DataSource.Add((GarraTo.Data.BusinessObjects.Planning) schedulingActivity);
                }
                else
                {
                    if (schedulingActivity.IsReservation && schedulingActivity.Parent != null)
                    {
                        // The parent's scheduling view is converted to its Planning so the
                        // reservation can join that planning's WorkPackages.
                        GarraTo.Data.BusinessObjects.Planning planning = (GarraTo.Data.BusinessObjects.Planning) (schedulingActivity.Parent as SchedulingPlanning);
                        if (!planning.WorkPackages.Contains(schedulingActivity.PlanningId))
                        {
                            planning.WorkPackages.Add((PlanningReservation) schedulingActivity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies removals to the data side. A reservation leaves the WorkPackages of the planning
        /// found through ParentPlanningId. Any other visible, writable planning leaves DataSource.
        /// </summary>
        protected override void OnActivityRemoved(IActivity activity)
        {
            base.OnActivityRemoved(activity);
            if (SupressEvents)
            {
                return;
            }
            var schedulingActivity = activity as SchedulingPlanning;
            if (!schedulingActivity.ReadOnly && !schedulingActivity.Hidden)
            {
                if (schedulingActivity.IsReservation)
                {
                    if (schedulingActivity.ParentPlanningId.HasValue)
                    {
                        GarraTo.Data.BusinessObjects.Planning planning = FindPlanning(schedulingActivity.ParentPlanningId.Value);
                        if (planning != null)
                        {
                            planning.WorkPackages.Remove(schedulingActivity.PlanningId);
                        }
                    }
                }
                else
                {
                    if (DataSource.Contains(schedulingActivity.PlanningId))
                    {
                        DataSource.Remove(schedulingActivity.PlanningId);
                    }
                }
            }
        }

        /// <summary>
        /// Outside loading, the relation is added to the FromDependencies of the target planning,
        /// found by ToPlanningId, if not already there. During loading it is skipped, because
        /// DataBindDependencies reads its relations from FromDependencies in the first place.
        /// </summary>
        protected override void OnConstraintAdded(IConstraint constraint)
        {
            base.OnConstraintAdded(constraint);
            if (SupressEvents)
            {
                return;
            }
            try
            {
                if (!IsLoading)
                {
                    var planningConstraint = (PlanningConstraintRelation) (constraint as SchedulingPlanningDependency);
                    GarraTo.Data.BusinessObjects.Planning planning = FindPlanning(planningConstraint.ToPlanningId);
                    if (planning != null && !planning.FromDependencies.Contains(planningConstraint.PlanningConstraintRelationId))
                    {
                        planning.FromDependencies.Add(planningConstraint);
                    }
                }
            }
            catch (BadConstraintPathException badConstraintPathException)
            {
                throw badConstraintPathException;
            }
        }

        /// <summary>
        /// Removes the relation from the target planning's FromDependencies when present. This runs
        /// even during loading, unless events are suppressed.
        /// </summary>
        protected override void OnConstraintRemoved(IConstraint constraint)
        {
            base.OnConstraintRemoved(constraint);
            if (SupressEvents)
            {
                return;
            }
            var planningConstraint = (PlanningConstraintRelation) (constraint as SchedulingPlanningDependency);
            GarraTo.Data.BusinessObjects.Planning planning = FindPlanning(planningConstraint.ToPlanningId);
            if (planning != null && planning.FromDependencies.Contains(planningConstraint.PlanningConstraintRelationId))
            {
                planning.FromDependencies.Remove(planningConstraint.PlanningConstraintRelationId);
            }
        }

        private GarraTo.Data.BusinessObjects.Planning GetPlanning(IActivity activity)
        {
            var ganttPlanning = (GarraTo.Data.BusinessObjects.Planning) (activity as SchedulingPlanning);
            if (ganttPlanning == null)
            {
                return null;
            }
            if (ganttPlanning.ReadOnly || ganttPlanning.Hidden)
            {
                return null;
            }

            return ganttPlanning;
        }

        /// <summary>
        /// Creates a new model based on the <see cref="GarraTo.Data.BusinessObjects.PlanningListBusinessObject"/> object.
        /// </summary>
        /// <param name="plannings">The plannings.</param>
        public void DataBind(BusinessObjectList<GarraTo.Data.BusinessObjects.Planning> plannings)
        {
            // Binds without clearing the existing model first.
            DataBind(plannings, false);
        }

        /// <summary>
        /// Creates a new model based on the <see cref="GarraTo.Data.BusinessObjects.PlanningListBusinessObject"/> object.
        /// </summary>
        /// <param name="plannings">The plannings.</param>
        public void DataBind(BusinessObjectList<GarraTo.Data.BusinessObjects.Planning> plannings, bool resetModel)
        {
            if (plannings == null)
            {
                // Checked before base.DataBind, so a null list changes nothing.
                throw new ArgumentNullException("plannings");
            }

            base.DataBind(plannings);
            bool originalLoadingState = IsLoading;
            try
            {
                // Locking on the instance makes DataBind calls on the same model run one at a
                // time.
                lock (this)
                {
                    IsLoading = true;
                    // The schedule session opened here is always closed in the finally block
                    // before bounds are recalculated.
                    BeginScheduleSession();
                    if (resetModel)
                    {
                        Clear(true);
                    }
                   
                    // Sorting first means plannings are inserted by PositionNumber in ascending
                    // absolute order.
                    plannings.SortByAbsolutePosition();

                    // Remove endPlanning created by scheduling algorithm
                    if (Activities.Contains(SchedulingEndMileStone))
                    {
                        // The milestone is taken out so it does not occupy an index while
                        // plannings are inserted by position. It is re-added below in backward
                        // mode.
                        Activities.Remove(SchedulingEndMileStone);
                    }

                    for (int k = 0; k < plannings.Count; k++)
                    {
                        GarraTo.Data.BusinessObjects.Planning planning = plannings[k];
                        // The whole list is passed so a child can find a parent that is not yet in
                        // the model.
                        DataBind(planning, plannings);
                    }

                    // Runs after all activities are bound, because a dependency is added only when
                    // both its from and to plannings are present.
                    DataBindDependencies(plannings);

                    // Only, if backward-scheduling active -> add endPlanning again
                    if (BackwardScheduling && !Activities.Contains(SchedulingEndMileStone))
                    {
                        // The milestone goes back in last, after all plannings, and only in
                        // backward mode.
                        Activities.Add(SchedulingEndMileStone);
                    }
                }
            }
            finally
            {
                // Order matters: the session ends, bounds are recalculated (the method sets
                // IsLoading itself), and only then is the caller's loading state restored.
                EndScheduleSession();
                ScheduleModelBounds();
                IsLoading = originalLoadingState;
            }
        }

        /// <summary>
        /// For each planning, attaches its incoming relations to this model. It adds a scheduling
        /// constraint for each relation whose two ends exist and whose from/to pair is not yet in
        /// Constraints.
        /// </summary>
        private void DataBindDependencies(BusinessObjectList<GarraTo.Data.BusinessObjects.Planning> plannings)
        {
            if (plannings.Count > 0)
            {
                for (int k = 0; k < plannings.Count; k++)
                {
                    for (int i = 0; i < plannings[k].FromConstraints.Count; i++)
                    {
                        PlanningConstraintRelation dbDependency = plannings[k].FromDependencies[i];
                        dbDependency.SetGanttModel(this);
                        dbDependency.SetIsInModel(true);

                        if (dbDependency.FromPlanning != null && dbDependency.ToPlanning != null)
                        {
                            try
                            {
                                var guiDependency = (SchedulingPlanningDependency) dbDependency;
                                // Duplicates are detected by the from/to id pair, so a second
                                // relation between the same two plannings in the same direction is
                                // not added.
                                if (FindConstraint(guiDependency.FromPlanningId.ToString(), guiDependency.ToPlanningId.ToString()) == null)
                                {
                                    Constraints.Add(guiDependency);
                                }
                            }
                            catch (BadConstraintPathException)
                            {
                            }
                            catch (InvalidOperationException)
                            {
                                // looks like someone tried to add an dependency twice to the same planning... current project contains bad data.
                            }
                        }
                    }
                }
            }
        }

        private void DataBind(GarraTo.Data.BusinessObjects.Planning planning)
        {
            DataBind(planning, null);
        }

        /// <summary>
        /// Attaches the planning to the model. If it is not already present, inserts it at its
        /// PositionNumber in the root Activities or in its parent's ChildActivities. Reservations
        /// are bound even when the planning was already present.
        /// </summary>
        private void DataBind(GarraTo.Data.BusinessObjects.Planning planning, BusinessObjectList<GarraTo.Data.BusinessObjects.Planning> plannings)
        {
            planning.SetGanttModel(this);
            planning.SetIsInModel(true);
            if (FindPlanning(planning.PlanningId) == null)
            {
                var schedulingPlanning =(SchedulingPlanning) planning;
                int posNumber = planning.PositionNumber;
                if (!planning.ParentPlanningId.HasValue)
                {
                    // For example, with 5 root activities, PositionNumber 2 inserts at index 2.
                    // PositionNumber 7 or -1 appends, and only if not already contained.
                    if (posNumber >= 0 && posNumber < Activities.Count)
                    {
                        Activities.Insert(posNumber, schedulingPlanning);
                    }
                    else if (!Activities.Contains(schedulingPlanning))
                    {
                        Activities.Add(schedulingPlanning);
                    }
                }
                else
                {
                    GarraTo.Data.BusinessObjects.Planning parentPlanning = FindPlanning(planning.ParentPlanningId.Value);
                    if (parentPlanning == null)
                    {
                        // If the parent is not in the model yet, it is looked up in the list by
                        // id. If it is still not found, the child goes into the root Activities.
                        parentPlanning = plannings != null ? plannings[planning.ParentPlanningId.Value] : parentPlanning;
                    }
                    IActivityCollection activityCollection = Activities;
                    if (parentPlanning != null)
                    {
                        // The parent is attached before the child joins its ChildActivities, even
                        // if the parent itself is bound later.
                        parentPlanning.SetGanttModel(this);
                        parentPlanning.SetIsInModel(true);
                        activityCollection = ((SchedulingPlanning)parentPlanning).ChildActivities;
                    }

                    if (posNumber >= 0 && posNumber < activityCollection.Count)
                    {
                        activityCollection.Insert(posNumber, schedulingPlanning);
                    }
                    else
                    {
                        // In the child branch, an out-of-range position appends without a Contains
                        // check.
                        activityCollection.Add(schedulingPlanning);
                    }
                }
            }
            if (LoadReservations)
            {
                DataBindReservation(planning);
            }
        }

        /// <summary>
        /// Attaches each reservation to the model. A reservation becomes a child activity of its
        /// planning only if FindReservation does not already find it.
        /// </summary>
        private void DataBindReservation(GarraTo.Data.BusinessObjects.Planning planning)
        {
            foreach (PlanningReservation planningReservation in planning.Reservations)
            {
                planningReservation.SetGanttModel(this);
                planningReservation.SetIsInModel(true);
                if (FindReservation(planningReservation.PlanningReservationId) == null)
                {
                    ((SchedulingPlanning) planning).ChildActivities.Add((SchedulingPlanning) planningReservation);
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="SchedulingPlanningDependency"/> for two <see cref="SchedulingPlanningDependency"/>s.
        /// </summary>
        /// <param name="fromPlanning">From planning id.</param>
        /// <param name="toPlanning">To planning id.</param>
        /// <returns></returns>
        public SchedulingPlanningDependency FindSchedulingPlanningDependency(Guid fromPlanning, Guid toPlanning)
        {
            // Looks up by the string forms of both ids. Returns null when there is no constraint
            // or it is not a SchedulingPlanningDependency.
            return FindConstraint(fromPlanning.ToString(), toPlanning.ToString()) as SchedulingPlanningDependency;
        }

        /// <summary>
        /// Gets the <see cref="PlanningConstraintRelation"/> for two plannings.
        /// </summary>
        /// <param name="fromPlanning">From planning id.</param>
        /// <param name="toPlanning">To planning id.</param>
        /// <returns></returns>
        public PlanningConstraintRelation FindPlanningConstraint(Guid fromPlanning, Guid toPlanning)
        {
            var schedulingPlanningDependency =
                FindConstraint(fromPlanning.ToString(), toPlanning.ToString()) as SchedulingPlanningDependency;
            if (schedulingPlanningDependency != null)
            {
                return (PlanningConstraintRelation) schedulingPlanningDependency;
            }
            return null;
        }

        /// <summary>
        /// Linking an activity to itself returns null. Linking a pair that already has a relation
        /// in that direction removes it and returns null, so a repeated link acts as a toggle.
        /// Otherwise a FinishToStart relation is added whatever type was requested.
        /// </summary>
        public override IConstraint NewConstraint(IActivity fromActivity, IActivity toActivity, ConstraintType type)
        {
            var  fromPlanning = fromActivity as SchedulingPlanning;
            var  toPlanning = toActivity as SchedulingPlanning;
            if (fromPlanning.PlanningId == toPlanning.PlanningId) // a -> a NO
            {
                return null;
            }
            var existingPlanningRelation = FindPlanningConstraint(fromPlanning.PlanningId, toPlanning.PlanningId);
            if (existingPlanningRelation != null)
            {
                Constraints.Remove((SchedulingPlanningDependency) existingPlanningRelation);
                return null;
            }

            var newPlanningConstraint = new PlanningConstraintRelation(this, (GarraTo.Data.BusinessObjects.Planning)fromPlanning, (GarraTo.Data.BusinessObjects.Planning)toPlanning, ConstraintType.FinishToStart, 0, 0);
            Constraints.Add((SchedulingPlanningDependency) newPlanningConstraint);
            return newPlanningConstraint;
        }

        /// <summary>
        /// Cleanly undos the last operation.
        /// </summary>
        public void Undo()
        {
            // An open macro is ended first. Undo then runs only if the manager reports something
            // to undo.
            if (InnerUndoManager.IsInMacro)
            {
                InnerUndoManager.EndMacro();
            }
            if (InnerUndoManager.CanUndo)
            {
                InnerUndoManager.Undo();
            }
        }

        /// <summary>
        /// Backward mode turns ASAP plannings into ALAP; forward mode turns ALAP back into ASAP and
        /// resets the start from PlannedStartDate, or from the start of today. Other constraints
        /// and reservations are left alone. After the session closes, the milestone is added or
        /// removed.
        /// </summary>
        private void SwitchSchedulingDirection(bool backwardScheduling)
        {
            try
            {
                BeginScheduleSession();
                ActivityConstraintType originConstraint = ActivityConstraintType.AsSoonAsPossible;
                ActivityConstraintType newConstraint = ActivityConstraintType.AsSoonAsPossible;

                if (backwardScheduling)
                {
                    originConstraint = ActivityConstraintType.AsSoonAsPossible;
                    newConstraint = ActivityConstraintType.AsLateAsPossible;
                }
                else
                {
                    originConstraint = ActivityConstraintType.AsLateAsPossible;
                    newConstraint = ActivityConstraintType.AsSoonAsPossible;
                    if (LinkedBusinessObject.PlannedStartDate.HasValue)
                    {
                        StartDate = LinkedBusinessObject.PlannedStartDate.Value;
                    }
                    else
                    {
                        WorkCalendar defaultWorkCalendar = DefaultWorkCalendar;
                        StartDate = WorkCalendarExtension.GetStartOfDay(defaultWorkCalendar, DateTime.Now);
                    }
                }

                foreach (IActivity activity in AllActivities)
                {
                    var schedulingPlanning = activity as SchedulingPlanning;
                    // The new constraint is written through both the scheduling view and the
                    // Planning, and the planning's BackwardScheduling flag follows the model.
                    if (!schedulingPlanning.IsReservation && schedulingPlanning.Constraint == originConstraint)
                    {
                        schedulingPlanning.Constraint = newConstraint;
                        var planning = (GarraTo.Data.BusinessObjects.Planning) schedulingPlanning;
                        planning.BackwardScheduling = backwardScheduling;
                        planning.Constraint = newConstraint;
                    }
                }
            }
            finally
            {
                // The session is closed even if converting an activity throws, and it is closed
                // before the milestone is touched.
                EndScheduleSession();
            }
                    
            
            if (backwardScheduling)
            {
                // The milestone is placed at the current EndDate and added to the root activities
                // if missing.
                SchedulingEndMileStone.EndTime = EndDate;
                if (!Activities.Contains(SchedulingEndMileStone))
                {
                    Activities.Add(SchedulingEndMileStone);
                }
            }
            else
            {
                if (Activities.Contains(SchedulingEndMileStone))
                {
                    Activities.Remove(SchedulingEndMileStone);
                }
            }
        }

        /// <summary>
        /// A linear search of Constraints by relation id. Returns null when no relation has that
        /// id.
        /// </summary>
        public PlanningConstraintRelation FindPlanningConstraint(Guid constraintId)
        {
            foreach (SchedulingPlanningDependency constraint in Constraints)
            {
                if (((PlanningConstraintRelation) constraint).PlanningConstraintRelationId == constraintId)
                {
                    return (PlanningConstraintRelation) constraint;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies each activity's Critical flag to IsCritical, and only when they differ, so
        /// unchanged plannings are not written.
        /// </summary>
        private void UpdateIsCriticalState()
        {
            // Loop through all activities so that the critical state of parent activities is updated as well.
            foreach (SchedulingPlanning schedulingPlanning in AllActivities)
            {
                if (schedulingPlanning != null)
                {
                    var planning = (GarraTo.Data.BusinessObjects.Planning) schedulingPlanning;
                    if ((planning != null)  && (planning.IsCritical != schedulingPlanning.Critical))
                    {
                        planning.IsCritical = schedulingPlanning.Critical;
                    }
                }
            }
        }

        /// <summary>
        /// Each non-reservation activity gets the planning whose OriginalPlanningId equals its
        /// PlanningId. Whatever Find returns is assigned, so a previous baseline is replaced even
        /// when there is no match.
        /// </summary>
        public void SetBaseline(BusinessObjectList<GarraTo.Data.BusinessObjects.Planning> plannings)
        {
            foreach (SchedulingPlanning originalPlanning in AllActivities)
            {
                if (!originalPlanning.IsReservation)
                {
                    GarraTo.Data.BusinessObjects.Planning baselinePlanning =
                        plannings.Find(p => p.OriginalPlanningId.HasValue && p.OriginalPlanningId.Value == originalPlanning.PlanningId);
                    originalPlanning.BaselinePlanning = baselinePlanning;
                }
            }
        }

        /// <summary>
        /// Clears the baseline on every activity, including reservations.
        /// </summary>
        public void RestBaseline()
        {
            foreach (SchedulingPlanning activity in AllActivities)
            {
                activity.BaselinePlanning = null;
            }
        }

        public void Remove(SchedulingPlanningDependency dependency)
        {
            Constraints.Remove(dependency);
        }

        public void Remove(GarraTo.Data.BusinessObjects.Planning planning)
        {
            Remove((SchedulingPlanning) planning);
        }

        /// <summary>
        /// Removes the activity from its parent's children, or from the root when it has no parent.
        /// It does nothing if the activity is not in that collection.
        /// </summary>
        public void Remove(SchedulingPlanning schedulingPlanning)
        {
            IActivityCollection activityCollection = schedulingPlanning.Parent != null ? schedulingPlanning.Parent.ChildActivities : Activities;
            if (activityCollection.Contains(schedulingPlanning))
            {
                activityCollection.Remove(schedulingPlanning);
            }
        }

        /// <summary>
        /// Converts to the Planning and binds it like a planning loaded by DataBind.
        /// </summary>
        public void Add(SchedulingPlanning schedulingPlanning)
        {
            Add((GarraTo.Data.BusinessObjects.Planning) schedulingPlanning);
        }

        /// <summary>
        /// The relation is added to the target's FromDependencies first, then only that planning's
        /// dependencies are rebound. If OnConstraintAdded then runs, its Contains check finds the
        /// relation already stored.
        /// </summary>
        public void Add(SchedulingPlanningDependency schedulingDependency)
        {
            GarraTo.Data.BusinessObjects.Planning planningTo = FindPlanning(schedulingDependency.ToPlanningId);
            planningTo.FromDependencies.Add((PlanningConstraintRelation) schedulingDependency);
            BusinessObjectList<GarraTo.Data.BusinessObjects.Planning> plannings = new BusinessObjectList<GarraTo.Data.BusinessObjects.Planning>();
            plannings.Add(planningTo);
            DataBindDependencies(plannings);
        }

        public void Add(GarraTo.Data.BusinessObjects.Planning planning)
        {
            // Bound without a list, so a parent must already be in the model or the planning goes
            // to the root. Reservations follow LoadReservations.
            DataBind(planning, null);
        }

        void IIQGanttModel.BeginScheduleSession()
        {
            // The explicit interface members forward to the inherited session methods.
            BeginScheduleSession();
        }

        void IIQGanttModel.EndScheduleSession()
        {
            EndScheduleSession();
        }

        public delegate void PropertyValueChangedEventHandler(object sender, BusinessObjectPropertyValueChangedEventArgs e);
    }
}
