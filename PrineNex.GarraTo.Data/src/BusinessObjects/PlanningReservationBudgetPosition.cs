/*
 * Wraps a PlanningReservation so it can act as a budget position. Almost every BudgetPosition
 * property reads and writes straight through to the reservation, and the object state is shared
 * with it. Quantity is the reservation's work amount, and prices go through its get and set price
 * methods with a true flag. The unit text is a cached resource string. It also exposes truncated
 * start and end times, counts as unmapped and not lockable, and Copy clones it by reflection into
 * another business object.
 */
using System;
using System.Linq;
using System.Reflection;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public class PlanningReservationBudgetPosition : BudgetPosition
    {
        #region Constructor

        /// <summary>
        /// The reservation's Parent becomes the base position's parent, so a null reservation
        /// throws before _workPackage is set.
        /// </summary>
        public PlanningReservationBudgetPosition(PlanningReservation workPackage)
            : base(workPackage.Parent)
        {
            _workPackage = workPackage;
        }

        #endregion


        public System.Guid PlanningReservationId
        {
            get { return _workPackage.PlanningReservationId; }
        }

        protected override bool IsLockable
        {
            get { return false; }
        }

        public override bool Unmapped
        {
            get { return true; }
        }

        protected override void Init()
        {
        }


        #region Fields

        private readonly PlanningReservation _workPackage;
        private string _unit;

        #endregion


        #region Properties

        /// <summary>
        /// Expands to the reservation's key, so the position and the reservation share one key
        /// value.
        /// </summary>
        protected override Guid CustomExpandPrimaryKeyValue
        {
            get { return _workPackage.PlanningReservationId; }
        }

        public override String ShortDescription
        {
            get { return _workPackage.BudgetDescription; }
            set { _workPackage.BudgetDescription = value; }
        }

        /// <summary>
        /// Quantity is the reservation's WorkAmount. Assignments are dropped, so it changes only
        /// when the work amount does.
        /// </summary>
        public override Double Quantity
        {
            get { return _workPackage.WorkAmount; }
            set { }
        }

        /// <summary>
        /// Both accessors pass true to the reservation's price methods, and the secondary price
        /// below uses the same flag.
        /// </summary>
        public override Double PricePerUnit
        {
            get { return _workPackage.GetPricePerUnit(true); }
            set { _workPackage.SetPricePerUnit(value, true); }
        }

        public override Double SecondaryPricePerUnit
        {
            get { return _workPackage.GetSecondaryPricePerUnit(true); }
            set { _workPackage.SetSecondaryPricePerUnit(value, true); }
        }

        /// <summary>
        /// Fetched from the resource string on first read and cached. An empty result is looked up
        /// again on the next read. Assignments are ignored.
        /// </summary>
        public override String Unit
        {
            get
            {
                if (string.IsNullOrEmpty(_unit))
                    _unit = ResourceManager.GetString("RESOURCECONTACT_UNIT");
                return _unit;
            }
            set { }
        }

        public override System.Guid GroupId
        {
            get { return _workPackage.GroupId; }
            set { _workPackage.GroupId = value; }
        }

        public override int OrdinalPosition
        {
            get { return _workPackage.OrdinalPosition; }
            set { _workPackage.OrdinalPosition = value; }
        }

        public override int ConsecutiveNumber
        {
            get { return _workPackage.ConsecutiveNumber; }
            set { _workPackage.ConsecutiveNumber = value; }
        }

        public override bool IsBillable
        {
            get { return _workPackage.IsBillable; }
            set { _workPackage.IsBillable = value; }
        }

        public override bool IsBilled
        {
            get { return _workPackage.IsBilled; }
            set { _workPackage.IsBilled = value; }
        }

        public override Guid PerformedByContactId
        {
            get { return _workPackage.PerformedByContactId; }
            set { _workPackage.PerformedByContactId = value; }
        }

        public override System.Guid CreatedByContactId
        {
            get { return _workPackage.CreatedByContactId; }
            set { _workPackage.CreatedByContactId = value; }
        }

        public override System.DateTime CreatedDate
        {
            get { return _workPackage.CreatedDate; }
            set { _workPackage.CreatedDate = value; }
        }

        public override System.Guid ChangedByContactId
        {
            get { return _workPackage.ChangedByContactId; }
            set { _workPackage.ChangedByContactId = value; }
        }

        public override System.DateTime ChangedDate
        {
            get { return _workPackage.ChangedDate; }
            set { _workPackage.ChangedDate = value; }
        }

        public override DateTime? ProvisionDate
        {
            get { return _workPackage.ProvisionDate; }
            set { _workPackage.ProvisionDate = value; }
        }

        public override String LockedBySid
        {
            get { return _workPackage.LockedBySid; }
            set { _workPackage.LockedBySid = value; }
        }

        public override Nullable<Guid> DescriptionId
        {
            get { return _workPackage.DescriptionId; }
            set { _workPackage.DescriptionId = value; }
        }

        public override Description InnerDescription
        {
            get { return _workPackage.InnerDescription; }
        }

        /// <summary>
        /// Both times are passed through Truncate before being returned, while the raw times stay
        /// on the reservation.
        /// </summary>
        public DateTime EndDateTime
        {
            get { return _workPackage.EndTime.Truncate(); }
        }

        public DateTime StartDateTime
        {
            get { return _workPackage.StartTime.Truncate(); }
        }
        #endregion


        #region Overrides
        public override IDataModel DataModel
        {
            get { return _workPackage.DataModel; }
        }

        public override BusinessObjectState ObjectState
        {
            get { return _workPackage.ObjectState; }
            set { _workPackage.ObjectState = value; }
        }

        /// <summary>
        /// ProvisionDate wins when set. Otherwise the reservation's untruncated EndTime is used,
        /// not the truncated EndDateTime above.
        /// </summary>
        public override DateTime GetCostBenifitDate()
        {
            return ProvisionDate ?? _workPackage.EndTime;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// A PlanningReservation is equal only when it is the very instance wrapped here. Anything
        /// else goes to the base Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PlanningReservation)
            {
                return obj == _workPackage;
            }
            return base.Equals(obj);
        }
        #endregion

        /// <summary>
        /// Each readable public property of this position, except LockedBySid and the property
        /// named by DESCRIPTIONID_PROPERTYNAME, is written to the same-named writable property on
        /// newBo. The getters forward to the reservation, so its values are what get read, such as
        /// WorkAmount under Quantity and the truncated start and end times.
        /// </summary>
        public override T Copy<T>(T newBo, bool newPrimaryKey)
        {
            newBo.SetDataModel(DataModel);
            //Copy all properties of current business object to the new one (for GARRATO-6366)
            PropertyInfo[] targetProperties = this.GetType().GetProperties();
            PropertyInfo[] sourceProperties = newBo.GetType().GetProperties();
            foreach (PropertyInfo targetProperty in targetProperties)
            {
                if (targetProperty.Name != "LockedBySid" && targetProperty.Name != DESCRIPTIONID_PROPERTYNAME && targetProperty.CanRead)
                {
                    PropertyInfo sourceProperty =
                        sourceProperties.FirstOrDefault(p => p.Name == targetProperty.Name);

                    // Names without a writable match on newBo are skipped, so only shared,
                    // settable properties transfer.
                    if (sourceProperty != null && sourceProperty.CanWrite)
                    {
                        object value = targetProperty.GetValue(this);

                        sourceProperty.SetValue(newBo, value);
                    }
                }
            }

            // The fresh Guid key is assigned after the loop, so copied values cannot replace it.
            // When this is false, newBo keeps whatever key its own state and the loop left it
            // with.
            if (newPrimaryKey)
            {
                newBo.SetPrimaryKeyValue(Guid.NewGuid());
            }

            return newBo;
        }
    }
}
