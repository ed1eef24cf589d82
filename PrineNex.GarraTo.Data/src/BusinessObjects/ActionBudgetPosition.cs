/*
 * Presents an Action business object as a budget position by wrapping it and forwarding nearly
 * every BudgetPosition property to it, so reads and writes land on the action itself. Quantity
 * comes from the action's duration hours and the unit text from a resource string, and both ignore
 * assignments. The wrapper counts as unmapped and not lockable, and it equals the very Action
 * instance it wraps. Copy clones it into another business object by reflection.
 */
using System;
using System.Linq;
using System.Reflection;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public class ActionBudgetPosition : BudgetPosition
    {

        #region Constructor

        /// <summary>
        /// The action's Parent is handed to the base constructor before the action is stored, so a
        /// null action fails there with a NullReferenceException.
        /// </summary>
        public ActionBudgetPosition(Action action)
            : base(action.Parent)
        {
            _action = action;
        }

        #endregion

        /// <summary>
        /// Left empty, since every value this position exposes is read from the wrapped action.
        /// </summary>
        protected override void Init()
        {
        }

        public System.Guid ActionId
        {
            get { return _action.ActionId; }
        }

        #region Fields

        /// <summary>
        /// The wrapper reports the action's own key, so both objects share one key value.
        /// </summary>
        protected override Guid CustomExpandPrimaryKeyValue
        {
            get { return _action.ActionId; }
        }

        private readonly Action _action;
        private string _unit;

        #endregion

        #region Properties

        public override String ShortDescription
        {
            get { return _action.BudgetDescription; }
            set { _action.BudgetDescription = value; }
        }

        /// <summary>
        /// Reads DurationHours from the action, so an action of 2.5 hours gives a quantity of 2.5.
        /// The setter stores nothing, so the quantity always follows the action's duration.
        /// </summary>
        public override Double Quantity
        {
            get { return _action.DurationHours; }
            set {  }
        }

        public override Double PricePerUnit
        {
            get { return _action.PricePerUnit; }
            set { _action.PricePerUnit = value; }
        }

        public override Double SecondaryPricePerUnit
        {
            get { return _action.SecondaryPricePerUnit; }
            set { _action.SecondaryPricePerUnit = value; }
        }

        /// <summary>
        /// Loaded from the resource string on first read and cached in _unit. If the lookup yields
        /// null or empty, it is tried again on the next read. Assignments are ignored.
        /// </summary>
        public override String Unit
        {
            get
            {
                if (string.IsNullOrEmpty(_unit))
                    _unit = ResourceManager.GetString("ACTIVITYCOST_POSITION_UNITDESCRIPTION");
                return _unit;
            }
            set { }
        }

        public override System.Guid GroupId
        {
            get { return _action.GroupId; }
            set { _action.GroupId = value; }
        }

        public override int OrdinalPosition
        {
            get { return _action.OrdinalPosition; }
            set { _action.OrdinalPosition = value; }
        }

        public override int ConsecutiveNumber
        {
            get { return _action.ConsecutiveNumber; }
            set { _action.ConsecutiveNumber = value; }
        }

        public override bool IsBillable
        {
            get { return _action.IsBillable; }
            set { _action.IsBillable = value; }
        }

        public override bool IsBilled
        {
            get { return _action.IsBilled; }
            set { _action.IsBilled = value; }
        }

        public override Guid PerformedByContactId
        {
            get { return _action.PerformedByContactId; }
            set { _action.PerformedByContactId = value; }
        }

        public override System.Guid CreatedByContactId
        {
            get { return _action.CreatedByContactId; }
            set { _action.CreatedByContactId = value; }
        }

        public override System.DateTime CreatedDate
        {
            get { return _action.CreatedDate; }
            set { _action.CreatedDate = value; }
        }

        public override System.Guid ChangedByContactId
        {
            get { return _action.ChangedByContactId; }
            set { _action.ChangedByContactId = value; }
        }

        public override System.DateTime ChangedDate
        {
            get { return _action.ChangedDate; }
            set { _action.ChangedDate = value; }
        }

        public override DateTime? ProvisionDate
        {
            get { return _action.ProvisionDate; }
            set { _action.ProvisionDate = value; }
        }

        public override String LockedBySid
        {
            get { return _action.LockedBySid; }
            set { _action.LockedBySid = value; }
        }

        public override Nullable<Guid> DescriptionId
        {
            get { return _action.DescriptionId; }
            set { _action.DescriptionId = value; }
        }

        public override Description InnerDescription
        {
            get { return _action.InnerDescription; }
        }
        #endregion


        #region Overrides
        public override IDataModel DataModel
        {
            get { return _action.DataModel; }
        }

        protected override bool IsLockable
        {
            get { return false; }
        }

        public override bool Unmapped
        {
            get { return true; }
        }

        /// <summary>
        /// State is shared with the action, so setting it here sets it on the action.
        /// </summary>
        public override BusinessObjectState ObjectState
        {
            get { return _action.ObjectState; }
            set { _action.ObjectState = value; }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// An Action argument is equal only when it is the exact instance wrapped here, compared by
        /// reference. Any other object falls back to the base comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if ((obj is Action))
            {
                return obj == _action;
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Uses ProvisionDate when it has a value. With ProvisionDate null, the action's
        /// EndDateTime is returned unchanged.
        /// </summary>
        public override DateTime GetCostBenifitDate()
        {
            return ProvisionDate ?? _action.EndDateTime;
        }
        #endregion

        /// <summary>
        /// Copies each readable public property onto the same-named writable property of newBo.
        /// Because the getters forward to the action, the copied values are the action's.
        /// LockedBySid and the property named by DESCRIPTIONID_PROPERTYNAME are skipped.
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

                    // Properties missing on newBo or lacking a setter are skipped without error,
                    // so only shared, settable names transfer.
                    if (sourceProperty != null && sourceProperty.CanWrite)
                    {
                        object value = targetProperty.GetValue(this);

                        sourceProperty.SetValue(newBo, value);
                    }
                }
            }

            // The fresh Guid key is set after the loop, so no copied property can overwrite it.
            if (newPrimaryKey)
            {
                newBo.SetPrimaryKeyValue(Guid.NewGuid());
            }

            return newBo;
        }
    }
}
