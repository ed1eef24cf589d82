using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.SQL;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Calendar wrapper around an ICalendarContractor; most members read through to the inner
    /// object, and its identity and hash code are the appointment id.
    /// </summary>
    public class SchedulingCalendarView : BusinessObjectBase, ICalendarContractor, ISynchronizable, System.Collections.Generic.IEqualityComparer<SchedulingCalendarView>
    {
        [NonSerialized()]
        private BusinessObjectViewCache _cache;
        private ICalendarContractor _innerObject;

        public SchedulingCalendarView()
        {
        }

        /// <summary>
        /// Internal use only!
        /// Creates a new instance of a <see cref="SchedulingCalendarView"/>.
        /// </summary>
        /// <param name="innerObject">The inner object from which the properties are copied.</param>
        /// <param name="model">The <see cref="PrineNex.Common.Data.IDataModel"/> instance that was used to compose the calendar view.</param>
        public SchedulingCalendarView(ICalendarContractor innerObject, IDataModel model)
        {
            // The inner object must be assigned before SetDataModel and SetPrimaryKeyValue run,
            // since the primary key is read from it and base methods may reach members that use
            // it.
            _innerObject = innerObject; //Set this before calling BusinessObjectBase methods.

            SetDataModel(model);
            // Marked Loaded because the data comes from an already composed inner object, not from
            // a new record.
            this.ObjectState = BusinessObjectState.Loaded;
            SetPrimaryKeyValue(_innerObject.AppointmentId);
        }

        /// <summary>
        /// Gets the cache.
        /// </summary>
        /// <value>The cache.</value>
        internal BusinessObjectViewCache Cache
        {
            get
            {
                // The cache is built on first access and then reused for the lifetime of this
                // instance.
                if (_cache == null)
                {
                    var planningType = typeof (Planning);
                    var planningReservationType = typeof (PlanningReservation);
                    var targetTypes = new List<Type>() {planningType, planningReservationType};
                    var projectType = typeof (Project);

                    // A cache already held by the data model is reused only if it is keyed on
                    // Project; any other cache type or key is replaced.
                    _cache = DataModel.Cache as BusinessObjectViewCache;
                    if (_cache == null || _cache.BusinessObjectType != projectType)
                    {
                        // The flags come from this appointment's inner object, so a shared cache
                        // is created with the recycled and archived settings of whichever view
                        // touches it first.
                        _cache = new BusinessObjectViewCache(projectType, _innerObject.IsRecycled != true, _innerObject.IsProjectArchived != true, targetTypes);

                        // The new cache is stored on the data model so other views built on the
                        // same model share it.
                        DataModel.Cache = _cache;
                    }
                }

                return _cache;
            }
        }

        /// <summary>
        /// Gets the inner object.
        /// </summary>
        /// <value>The inner object.</value>
        public ICalendarContractor InnerObject
        {
            get { return _innerObject; }
        }

        /// <summary>
        /// Gets the collection of custom expand views that are loaded for the current business object.
        /// </summary>
        public override PrineNex.Common.Collections.Generics.IObserverList CustomExpands
        {
            get
            {
                if (_customExpands == null)
                {
                    var list = new BusinessObjectList<CustomExpand>();
                    // A newly created object has no stored expands, so the default expands of a
                    // new Project, Planning and PlanningReservation are gathered instead.
                    if (IsCreated)
                    {
                        Planning planning = new Planning();
                        Project project = new Project();
                        PlanningReservation planningReservation = new PlanningReservation();
                        list.AddRange(project.CustomExpands.OfType<CustomExpand>());
                        list.AddRange(planning.CustomExpands.OfType<CustomExpand>());
                        list.AddRange(planningReservation.CustomExpands.OfType<CustomExpand>());
                        _customExpands = list;
                    }
                    else
                    {
                        // Loaded objects take only the cached expands whose ObjectId matches this
                        // appointment or its project, so both project level and appointment level
                        // fields appear.
                        list = new BusinessObjectList<CustomExpand>((from customExpand in Cache.CustomExpands
                                                                     where (customExpand.ObjectId == _innerObject.AppointmentProjectId) || (customExpand.ObjectId == _innerObject.AppointmentId)
                                                                     select customExpand));
                    }
                    // Also assigned here so the else branch result is cached; on the created path
                    // this repeats the earlier assignment with the same list.
                    _customExpands = list;
                }
                return _customExpands;
            }
        }

        /// <summary>
        /// Gets the identifier of the appointment.
        /// </summary>
        /// <value>The appointment identifier.</value>
        public Guid AppointmentId
        {
            get { return _innerObject.AppointmentId; }
        }

        /// <summary>
        /// Gets or sets the start date time.
        /// </summary>
        /// <value>The start date time.</value>
        [PromptName("StartDateTime")]
        public DateTime? StartDateTime
        {
            get
            {
                return _innerObject.StartDateTime;
            }
            set
            {
                _innerObject.StartDateTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the end date time.
        /// </summary>
        /// <value>The end date time.</value>
        [PromptName("EndDateTime")]
        public DateTime? EndDateTime
        {
            get
            {
                return _innerObject.EndDateTime;
            }
            set
            {
                _innerObject.EndDateTime = value;
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        [PromptName("Name")]
        public string Name
        {
            get { return _innerObject.Name; }
        }

        public bool? IsGrouping
        {
            get { return _innerObject.IsGrouping; }
        }

        /// <summary>
        /// Gets the is milestone.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is milestone; otherwise, <c>false</c>.
        /// </value>
        [PromptName("IsMilestone")]
        public bool? IsMilestone
        {
            get { return _innerObject.IsMilestone; }
        }

        /// <summary>
        /// Gets the is planning reservation.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is planning reservation; otherwise, <c>false</c>.
        /// </value>
        public bool? IsPlanningReservation
        {
            get { return _innerObject.IsPlanningReservation; }
        }

        public bool? IsProjectArchived
        {
            get { return _innerObject.IsProjectArchived; }
        }

        public bool? IsRecycled
        {
            get { return _innerObject.IsRecycled; }
        }

        public Guid? AppointmentProjectId
        {
            get { return _innerObject.AppointmentProjectId; }
        }

        /// <summary>
        /// Gets the name of the project.
        /// </summary>
        /// <value>The name of the project.</value>
        [PromptName("ProjectName")]
        public string ProjectName
        {
            get { return _innerObject.ProjectName; }
        }

        /// <summary>
        /// Gets the project number.
        /// </summary>
        /// <value>The project number.</value>
        [PromptName("ProjectNumber")]
        public string ProjectNumber
        {
            get { return _innerObject.ProjectNumber; }
        }

        /// <summary>
        /// Gets the value that indicates whether the activity is critical.
        /// </summary>
        /// <value>
        /// <c>true</c> if the activity is critical.;
        /// otherwise, <c>false</c>.
        /// </value>
        /// <returns>
        /// <c>true</c> if activity is critical.;
        /// otherwise <c>false</c>.
        /// </returns>
        [PromptName("IsActivityCritical")]
        public bool IsActivityCritical
        {
            get { return _innerObject.IsActivityCritical; }
        }

        /// <summary>
        /// Gets the start time.
        /// </summary>
        /// <value>The start time.</value>
        public DateTime StartTime
        {
            // A missing start falls back to the current time, so a calendar always gets a concrete
            // date; the value changes on every read.
            get { return StartDateTime ?? DateTime.Now; }
        }

        /// <summary>
        /// Gets the end time.
        /// </summary>
        /// <value>The end time.</value>
        public DateTime EndTime
        {
            // A missing end also falls back to the current time, so start and end taken at
            // different moments can differ slightly.
            get { return EndDateTime ?? DateTime.Now; }
        }

        /// <summary>
        /// Gets the progress.
        /// </summary>
        /// <value>The progress.</value>
        public int? Progress
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the location.
        /// </summary>
        /// <value>The location.</value>
        public string Location
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the id of the planning.
        /// </summary>
        /// <value>The planning id.</value>
        public Guid PlanningId
        {
            // The planning id is the appointment id itself, not a separate key.
            get { return AppointmentId; }
        }

        /// <summary>
        /// Gets the id of the planning reservation.
        /// </summary>
        /// <value>The planning reservation id.</value>
        public Guid? PlanningReservationId
        {
            // Gives an id only when the appointment is a planning reservation; null or false both
            // give null.
            get { return IsPlanningReservation == true ? AppointmentId : (Guid?) null; }
        }

        public Project Project
        {
            // Null unless the parent business object is a Project.
            get { return Parent as Project; }
        }

        public bool CalendarAppointmentAllDay
        {
            get { return _innerObject.CalendarAppointmentAllDay; }
        }

        public string GetToolTipText()
        {
            return _innerObject.GetToolTipText();
        }

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="x">The first object of type SchedulingCalendarView to compare.</param>
        /// <param name="y">The second object of type SchedulingCalendarView to compare.</param>
        /// <returns>
        /// true if both objects refer to the same appointment; otherwise, false.
        /// </returns>
        public bool Equals(SchedulingCalendarView x, SchedulingCalendarView y)
        {
            // Only the appointment id is compared; a null x or y throws rather than returning
            // false.
            return x.AppointmentId.Equals(y.AppointmentId);
        }

        /// <summary>
        /// Returns a hash code for the specified calendar view.
        /// </summary>
        /// <param name="obj">The calendar view for which the hash code is returned.</param>
        /// <returns>The hash code of the appointment identifier of obj.</returns>
        public int GetHashCode(SchedulingCalendarView obj)
        {
            // Matches Equals so views with the same appointment id fall into one hash bucket; a
            // null obj throws.
            return obj.AppointmentId.GetHashCode();
        }
    }
}
