using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Gantt.Data;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Gantt;

namespace PrineNex.GarraTo.Data.Gantt
{
    /// <summary>
    /// Gantt reservation wrapping a planning reservation
    /// </summary>
    public class SchedulingReservation : PrineNex.Common.Gantt.Data.SchedulingReservation
    {
        #region Fields

        private PlanningReservation _innerReservation;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the InnerReservation.
        /// </summary>
        /// <value>The Reservation.</value>
        public PlanningReservation InnerReservation
        {
            get { return _innerReservation; }
        }

        #endregion

        #region Converting operators

        /// <summary>
        /// Performs an implicit conversion from <see cref="SchedulingReservation"/> to <see cref="PlanningReservation"/>.
        /// </summary>
        /// <param name="schedulingReservation">The scheduling reservation.</param>
        /// <returns>The result of the conversion.</returns>
        public static implicit operator PlanningReservation(SchedulingReservation schedulingReservation)
        {
            // A null wrapper throws NullReferenceException instead of converting to null.
            return schedulingReservation.InnerReservation;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="SchedulingReservation" /> class.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="activity">The activity.</param>
        /// <param name="resource">The resource.</param>
        internal SchedulingReservation(SchedulingBaseModel model, SchedulingPlanning activity,
            SchedulingResource resource)
            : base(model, activity, resource)
        {
            // Built without running a constructor, so no constructor side effects happen and only
            // the gantt model is set here.
            _innerReservation = FormatterServices.GetUninitializedObject(typeof(PlanningReservation)) as PlanningReservation;
            _innerReservation.SetGanttModel(model);

        }


        /// <summary>
        /// Initializes a new instance of the SchedulingReservation class.
        /// </summary>
        /// <param name="reservation">The planning reservation to wrap.</param>
        public SchedulingReservation(PlanningReservation reservation)
            : base(reservation.GanttModel as SchedulingBaseModel, (SchedulingPlanning)reservation.Planning, (SchedulingResource)reservation.Resource)
        {
            _innerReservation = reservation;
            // Units are copied from the wrapped reservation and narrowed to float, so precision
            // beyond float is lost.
            SetUnits((float)reservation.Units);
        }

        #endregion
    }
}
