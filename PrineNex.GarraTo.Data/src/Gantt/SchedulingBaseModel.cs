using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Gantt;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Windows.Controls.Gantt;
using PrineNex.Common.Windows.MessageDialog;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

using MessageBoxButtons = PrineNex.Common.Windows.MessageDialog.MessageBoxButtons;

namespace PrineNex.GarraTo.Data.Gantt
{
    /// <summary>
    /// This model is basically used by PlanningGanttControl but also by scheduling utilities
    /// </summary>
    [Serializable]
    public class SchedulingBaseModel : ProjectSchedulingModel, IIQGanttModel
    {
        #region Events

        /// <summary>
        /// Delegate for gantt model changes single argument.
        /// </summary>
        public delegate void GanttModelChangedEventHandler(GanttModelChangedEventArgs args);


        /// <summary>
        /// Occurs when [begin scheduling].
        /// </summary>
        public event EventHandler BeginScheduling;
        /// <summary>
        /// Occurs when [end scheduling].
        /// </summary>
        public event EventHandler EndScheduling;
        /// <summary>
        /// Occurs when [gantt model changed].
        /// </summary>
        public event GanttModelChangedEventHandler GanttModelChanged;

        #endregion

        #region Fields

        /// <summary>
        /// The linked business object.
        /// </summary>
        protected IGanttModelBusinessObject _linkedBusinessObject;

        /// <summary>
        /// The current default calendar
        /// </summary>
        protected WorkCalendar _defaultCalendar;

        /// <summary>
        /// my undo manager
        /// </summary>
        protected SchedulingUndoManager _undoManager;

        /// <summary>
        /// Write calendars from database only when enumerator was been called
        /// </summary>
        private bool _calendarsLoaded;

        /// <summary>
        /// Setting this true raises BeginScheduling and setting it false raises EndScheduling, but
        /// only when the value really changes.
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// True only while Clear runs, so its mass removals do not mark objects as in the model or
        /// raise change events.
        /// </summary>
        private bool _supressEvents;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        public BusinessObjectList<Planning> DataSource { get; set; }

        /// <summary>
        /// Gets or sets a value whether activity slack should be visible.
        /// </summary>
        public bool ShowSlack { get; set; }

        /// <summary>
        /// Gets or sets a value whether activity baseline should be visible.
        /// </summary>
        public bool ShowBaseline { get; set; }

        /// <summary>
        /// Gets or sets a value whether the critical path should be visible.
        /// </summary>
        public bool ShowCriticalPath { get; set; }


        /// <summary>
        /// This field is not used anywhere in the code shown.
        /// </summary>
        private IEnumerable<SchedulingResource> _Resources;

        /// <summary>
        /// Gets the linked business object.
        /// </summary>
        /// <value>The linked business object.</value>
        public IGanttModelBusinessObject LinkedBusinessObject
        {
            get { return _linkedBusinessObject; }
        }

        /// <summary>
        /// Gets UndoManager.
        /// </summary>
        /// <value>The Undos.</value>
        public SchedulingUndoManager UndoManager
        {
            get
            {
                if (_undoManager == null)
                {
                    // Created on first access, so a model that never uses undo does not register
                    // one.
                    _undoManager = new SchedulingUndoManager(this);
                }
                return _undoManager;
            }
        }

        /// <summary>
        /// Gets the default calendar.
        /// </summary>
        /// <value>The default calendar.</value>
        public WorkCalendar DefaultWorkCalendar
        {
            get
            {
                // Get default calendar if available
                if (_defaultCalendar == null)
                {
                    // Reading Calendars here may trigger the lazy load from the cache.
                    _defaultCalendar = (FindCalendar(BusinessObjects.Calendar.DefaultCalendarId));

                    // or get a system calendar
                    if (_defaultCalendar == null)
                    {

                        var cal = BusinessObjects.Calendar.GetDefaultCalendar();
                        _defaultCalendar = new WorkCalendar(cal);
                        // When no stored default exists, a fallback calendar is added to the
                        // collection, so later lookups see it too.
                        Calendars.Add(_defaultCalendar);
                    }
                }

                return _defaultCalendar;
            }
        }

        /// <summary>
        /// Gets a value whether the model is loading from database.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            // Internal setter, so only this assembly can start or end a loading phase and its
            // events.
            internal set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    if (value)
                    {
                        OnBeginScheduling();
                    }
                    else
                    {
                        OnEndScheduling();
                    }
                }
            }
        }

        /// <summary>
        /// Only Clear sets this; the handlers for activities and constraints check it, but the ones
        /// for resources and reservations do not.
        /// </summary>
        protected bool SupressEvents
        {
            get { return _supressEvents; }
        }

        /// <summary>
        /// Value indicates that the model is already sorted after every moving a task to another position.
        /// </summary>
        public bool IsSorted { get; set; }

        /// <summary>
        /// Value indicates that the model is in sorting process.
        /// </summary>
        public bool IsSorting { get; set; }

        /// <summary>
        /// Gets the calendars that are applicable for the application.
        /// </summary>
        public new CalendarCollection Calendars
        {
            get
            {
                if (!_calendarsLoaded)
                {
                    // Double-checked so concurrent first reads fill BaseCalendars only once.
                    lock (this)
                    {
                        if (!_calendarsLoaded)
                        {
                            List<WorkCalendar> calendars = new List<WorkCalendar>();
                            foreach (Calendar calendar in BusinessObjectCache.Calendars)
                            {
                                WorkCalendar workCalendar = new WorkCalendar(calendar);
                                calendars.Add(workCalendar);
                            }

                            // With no cached calendars, BaseCalendars keeps its content but is
                            // still marked loaded and never reloaded.
                            if (calendars.Count > 0)
                            {

                                bool prevLoading = IsLoading;

                                try
                                {
                                    // One schedule session around all inserts, with IsLoading
                                    // raising Begin/EndScheduling, so listeners see a single
                                    // batch.
                                    IsLoading = true;
                                    BeginScheduleSession();
                                    BaseCalendars.Clear();
                                    foreach (WorkCalendar cal in calendars)
                                    {
                                        if (cal.CalendarId == BusinessObjects.Calendar.DefaultCalendarId)
                                        {
                                            // The default calendar goes first and becomes the
                                            // model calendar whatever its position in the cache.
                                            BaseCalendars.Insert(0, cal);
                                            Calendar = cal;
                                        }
                                        else
                                        {
                                            BaseCalendars.Add(cal);
                                        }
                                    }

                                }
                                finally
                                {
                                    EndScheduleSession();
                                    // Restores the earlier flag, so a load nested inside another
                                    // load does not end it early.
                                    IsLoading = prevLoading;
                                }
                            }

                            // Set status after load
                            _calendarsLoaded = true;

                        }
                    }
                }

                return BaseCalendars;
            }
        }
        #endregion

        #region Constructor

        public SchedulingBaseModel()
        {
            // Automatic resource leveling is off unless a caller turns it on.
            AutomaticResourceLeveling = false;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {

                if (_calendarsLoaded)
                {
                    // Calendars are disposed only if they were loaded, so disposing never triggers
                    // a load from the cache.
                    foreach (var cal in Calendars)
                    {
                        if (cal is IDisposable)
                        {
                            (cal as IDisposable).Dispose();
                        }
                    }
                }

                base.Dispose(disposing);
                if (_undoManager != null)
                {
                    _undoManager.Dispose();
                    _undoManager = null;
                }
            }
            // Prevent exception on unregister undo manager when it was not yet registered.
            // This exception may be occurred when the end of a gantt session is called more than one time (i.e. no need to care of this)
            catch (InvalidOperationException ex)
            {
                // Only the exact "not registered" message is ignored, which allows Dispose to run
                // twice; any other InvalidOperationException is rethrown.
                if (ex.Message.ToLower() != "can unregister undo manager : not registered")
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Raises the EndScheduling event.
        /// </summary>
        protected void OnEndScheduling()
        {
            if (EndScheduling == null)
            {
                return;
            }

            // Handlers get the model as sender; this raise is not safe against a handler being
            // removed on another thread.
            EndScheduling(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the BeginScheduling event.
        /// </summary>
        protected void OnBeginScheduling()
        {
            if (BeginScheduling == null)
            {
                return;
            }

            BeginScheduling(this, EventArgs.Empty);
        }


        /// <summary>
        /// Called when [activity added].
        /// </summary>
        /// <param name="activity">The activity.</param>
        protected override void OnActivityAdded(IActivity activity)
        {
            base.OnActivityAdded(activity);

            // The base class is always notified first; during Clear only the flagging and the
            // event are skipped.
            if (SupressEvents)
            {
                return;
            }

            if (activity is SchedulingPlanning)
            {
                SchedulingPlanning planing = activity as SchedulingPlanning;
                // Set within model indicator
                if (planing.SchedulingBusinessObject != null)
                {
                    // Marks the wrapped business object as present in the model.
                    planing.SchedulingBusinessObject.SetIsInModel(true);
                }
            }

            if (GanttModelChanged != null)
            {
                var args = new GanttModelChangedEventArgs(GanttModelChangeAction.ActivityAdded);
                GanttModelChanged(args);
            }
        }

        /// <summary>
        /// Called when [activity removed].
        /// </summary>
        /// <param name="activity">The activity.</param>
        protected override void OnActivityRemoved(IActivity activity)
        {
            base.OnActivityRemoved(activity);

            if (SupressEvents)
            {
                return;
            }

            if (GanttModelChanged != null)
            {
                var args = new GanttModelChangedEventArgs(GanttModelChangeAction.ActivityRemoved);
                GanttModelChanged(args);
            }
        }

        /// <summary>
        /// Called when [constraint added].
        /// </summary>
        /// <param name="constraint">The constraint.</param>
        protected override void OnConstraintAdded(IConstraint constraint)
        {
            base.OnConstraintAdded(constraint);

            if (SupressEvents)
            {
                return;
            }

            // The inner dependency may be null while pasting, so it is flagged only when present.
            if (constraint is SchedulingPlanningDependency)
            {
                { // on paste process the whole planning is changed, so a new dependency might be given but not set
                    SchedulingPlanningDependency scheduling = constraint as SchedulingPlanningDependency;
                    if (scheduling.InnerConstraint != null)
                    {
                        scheduling.InnerConstraint.SetIsInModel(true);
                    }
                }
            }

            if (GanttModelChanged != null)
            {
                var args = new GanttModelChangedEventArgs(GanttModelChangeAction.ConstraintAdded);
                GanttModelChanged(args);
            }
        }

        /// <summary>
        /// Called when [constraint removed].
        /// </summary>
        /// <param name="constraint">The constraint.</param>
        protected override void OnConstraintRemoved(IConstraint constraint)
        {
            base.OnConstraintRemoved(constraint);

            if (SupressEvents)
            {
                return;
            }

            if (GanttModelChanged != null)
            {
                var args = new GanttModelChangedEventArgs(GanttModelChangeAction.ConstraintRemoved);
                GanttModelChanged(args);
            }
        }

        /// <summary>
        /// Called when [resource added].
        /// </summary>
        /// <param name="resource">The resource.</param>
        protected override void OnResourceAdded(IResource resource)
        {
            base.OnResourceAdded(resource);

            // Runs even during Clear; the resource flag and event ignore SupressEvents.
            if (resource is SchedulingResource)
            {
                SchedulingResource res = resource as SchedulingResource;

                if (res.BusinessObjectResource != null)
                {
                    res.BusinessObjectResource.SetIsInModel(true);
                }
            }

            if (GanttModelChanged != null)
            {
                var args = new GanttModelChangedEventArgs(GanttModelChangeAction.ResourceAdded);
                GanttModelChanged(args);
            }
        }

        /// <summary>
        /// Called when [resource removed].
        /// </summary>
        /// <param name="resource">The resource.</param>
        protected override void OnResourceRemoved(IResource resource)
        {
            base.OnResourceRemoved(resource);

            if (GanttModelChanged != null)
            {
                var args = new GanttModelChangedEventArgs(GanttModelChangeAction.ResourceRemoved);
                GanttModelChanged(args);
            }
        }

        /// <summary>
        /// Called when [reservation added].
        /// </summary>
        /// <param name="reservation">The reservation.</param>
        protected override void OnReservationAdded(IReservation reservation)
        {
            base.OnReservationAdded(reservation);

            if (GanttModelChanged != null)
            {
                var args = new GanttModelChangedEventArgs(GanttModelChangeAction.ReservationAdded);
                GanttModelChanged(args);
            }
        }

        /// <summary>
        /// Called when [reservation removed].
        /// </summary>
        /// <param name="reservation">The reservation.</param>
        protected override void OnReservationRemoved(IReservation reservation)
        {
            base.OnReservationRemoved(reservation);

            if (GanttModelChanged != null)
            {
                var args = new GanttModelChangedEventArgs(GanttModelChangeAction.ReservationRemoved);
                GanttModelChanged(args);
            }
        }


        public void CalculatePositionNumbers()
        {
            // Only the top level is walked here; the overload below recurses into children.
            foreach (IActivity act in Activities)
            {
                CalculatePositionNumbers(act);
            }
        }

        /// <summary>
        /// Calculate position number for activity and child activities
        /// </summary>
        /// <param name="activity">The activity.</param>
        public void CalculatePositionNumbers(IActivity activity)
        {
            if (activity is SchedulingPlanning)
            {
                (activity as SchedulingPlanning).PositionNumber = GetActivityPosition(activity);
            }

            // Hierarchicaly proceed consider child nodes (i.e. e.g. calculate external path)
            if (activity.ChildActivities.Count > 0)
            {
                foreach (IActivity act in activity.ChildActivities)
                {
                    CalculatePositionNumbers(act);
                }
            }
        }
        /// <summary>
        /// Gets the position of an activity.
        /// </summary>
        /// <param name="activity">The activity.</param>
        /// <returns>The index of the activity within its parent or the model.</returns>
        public int GetActivityPosition(IActivity activity)
        {
            int position = 0;

            // If not child
            if (activity.Parent == null)
            {
                // Top-level activities are indexed in the model list; -1 if the activity is not in
                // it.
                position = activity.GanttModel.Activities.IndexOf(activity);
            }
            else
            {
                position = activity.Parent.ChildActivities.IndexOf(activity);
            }

            return position;
        }


        /// <summary>
        /// Initialize the planning list.
        /// </summary>
        /// <param name="plannings">The plannings.</param>
        public virtual void DataBind(BusinessObjectList<Planning> plannings)
        {
            DataSource = plannings;
        }

        /// <summary>
        /// Finds the reservation.
        /// </summary>
        /// <param name="reservationId">The reservation ID.</param>
        public PlanningReservation FindReservation(Guid reservationId)
        {
            IActivity activity = FindActivity(reservationId.ToString());
            if (activity != null)
            {
                // The lookup uses the activity id, so the reservation id must match an activity
                // id; the conversion relies on the operator SchedulingPlanning defines.
                return (PlanningReservation)(activity as SchedulingPlanning);
            }

            return null;
        }

        /// <summary>
        /// Finds the planning.
        /// </summary>
        /// <param name="planningId">The planningId.</param>
        public Planning FindPlanning(Guid planningId)
        {
            IActivity activity = FindActivity(planningId.ToString());
            if (activity != null)
            {
                return (Planning)(activity as SchedulingPlanning);
            }

            return null;
        }

        /// <summary>
        /// Finds the calendar.
        /// </summary>
        /// <param name="calendarId">The calendar id.</param>
        /// <returns>The matching calendar, or null.</returns>
        public new WorkCalendar FindCalendar(Guid calendarId)
        {
            // Reading Calendars can load calendars from the cache on the first call.
            for (int i = 0; i < Calendars.Count; i++)
            {
                WorkCalendar cal = Calendars[i] as WorkCalendar;
                if (cal != null && cal.CalendarId == calendarId)
                {
                    return cal;
                }
            }
            return null;
        }

        /// <summary>
        /// Clears this planning. Dispose activities.
        /// </summary>
        public void Clear()
        {
            Clear(false);
        }

        /// <summary>
        /// Clears the specified supress events.
        /// </summary>
        /// <param name="supressEvents">if set to <c>true</c> [supress events].</param>
        public void Clear(bool supressEvents)
        {

            // A session is opened only if none is running, so a caller's outer session is neither
            // closed nor nested.
            bool prevState = InScheduleSession;

            try
            {
                if (!prevState)
                {
                    BeginScheduleSession();
                }

                _supressEvents = true;

                // The flag is true when activities are NOT disposed: supressEvents=true leaves
                // disposal to the caller. Events are suppressed either way.
                if (!supressEvents)
                {
                    foreach (IActivity plan in Activities)
                    {
                        if (plan is SchedulingPlanning)
                        {
                            (plan as SchedulingPlanning).Dispose();
                        }
                    }
                }

                // Activities are cleared before their reservations and constraints, all inside one
                // session with events off.
                Activities.Clear();
                Reservations.Clear();
                Constraints.Clear();
                Resources.Clear();
            }
            finally
            {
                _supressEvents = false;
                if (!prevState)
                {
                    EndScheduleSession();
                }
            }

        }

        /// <summary>
        /// Serializes the model to a byte array.
        /// </summary>
        /// <returns>The serialized model as byte array.</returns>
        public byte[] Serialize()
        {
            using (var s = new ProjectSchedulingModelSerializer(true))
            using (var ms = new MemoryStream())
            {
                try
                {
                    s.Serialize(ms, this);
                    // ToArray copies the whole buffer whatever the position; resetting it does not
                    // change the result.
                    ms.Position = 0;
                    return ms.ToArray();
                }
                finally
                {
                    ms.Close();
                }
            }
        }

        /// <summary>
        /// Deserializes the model from a given byte array.
        /// </summary>
        /// <param name="content">The serialized model.</param>
        public void Deserialize(byte[] content)
        {
            // The model is cleared first, disposing activities, so deserialized content replaces
            // it instead of merging.
            Clear();
            using (var s = new ProjectSchedulingModelSerializer(true))
            using (var ms = new MemoryStream(content))
            {

                try
                {
                    ms.Position = 0;
                    s.Deserialize(ms, this);

                }
                finally
                {
                    ms.Close();
                }

            }
        }


        /// <summary>
        /// Factory method for creating an activity.
        /// </summary>
        /// <returns>An instance of Activity.</returns>
        public override IActivity NewActivity()
        {
            // Factories return the project types so the handlers above can find their business
            // objects.
            return new SchedulingPlanning(this);
        }

        /// <summary>
        /// Factory method for creating a constraint.
        /// </summary>
        /// <param name="fromActivity">The origin activity.</param>
        /// <param name="toActivity">The destination activity.</param>
        /// <param name="type">The type.</param>
        /// <returns>The new constraint.</returns>
        public override IConstraint NewConstraint(IActivity fromActivity, IActivity toActivity, ConstraintType type)
        {
            // Activities of another type become null here, without any error.
            var from = fromActivity as SchedulingPlanning;
            var to = toActivity as SchedulingPlanning;
            return new SchedulingPlanningDependency(this, from, to, type);
        }

        /// <summary>
        /// Factory method for creating a planning reservation.
        /// </summary>
        /// <param name="activity">The activity.</param>
        /// <param name="resource">The resource.</param>
        /// <returns>The new reservation.</returns>
        public override IReservation NewReservation(IActivity activity, IResource resource)
        {
            var act = activity as SchedulingPlanning;
            var res = resource as SchedulingResource;
            return new SchedulingReservation(this, act, res);
        }

        /// <summary>
        /// Factory method for creating a resource.
        /// </summary>
        /// <returns>An instance of Resource.</returns>
        public override IResource NewResource()
        {
            return new SchedulingResource(this);
        }


        #region IIQGanttModel Members

        void IIQGanttModel.BeginScheduleSession()
        {
            BeginScheduleSession();
        }

        void IIQGanttModel.EndScheduleSession()
        {
            EndScheduleSession();
        }

        #endregion
    }
}
