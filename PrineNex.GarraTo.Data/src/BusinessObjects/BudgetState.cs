/*
 * Defines a persisted budget state record with a Guid key, a name of up to 50 characters and a
 * hidden flag. Its properties route every change through the business-object change events of its
 * base class. Instances come from loaders built on a fresh GarraToPMModel, from deserialization,
 * or from the constructors. Three fixed ids mark the open, rejected and accepted states.
 * GetDefaultBudgetState resolves a default through the shared BusinessObjectCache, falling back to
 * a hidden state and then to a new unsaved instance, and states sort by name.
 */
using System;
using System.Linq;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Runtime.Serialization;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(BudgetState))]
    public class BudgetState : BusinessObjectBase, IComparable<BudgetState>
    {
        #region BudgetStateId
        /// <summary>
        /// Each property name constant is used both by the field attribute and by the change event
        /// arguments, so a renamed property needs its constant renamed with it.
        /// </summary>
        public const string BUDGETSTATEID_PROPERTYNAME = "BudgetStateId";
        [PropertyName(BUDGETSTATEID_PROPERTYNAME)]
        [ColumnInfo(true)]
        private Guid _budgetStateId;
        #endregion

        #region Name
        public const string NAME_PROPERTYNAME = "Name";
        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private string _name;
        #endregion

        #region IsHidden
        public const string ISHIDDEN_PROPERTYNAME = "IsHidden";
        [PropertyName(ISHIDDEN_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _isHidden;
        #endregion

        #region .ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="BudgetState"/> class.
        /// </summary>
        public BudgetState()
        {
          // A fresh id gives each newly built state a distinct key before it is saved; the
          // serialization constructor does not chain here.
          _budgetStateId = Guid.NewGuid();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BudgetState"/> class.
        /// </summary>
        /// <param name="parent">The parent business object.</param>
        public BudgetState(BusinessObject parent)
          : this()
        {
            // Chaining to the default constructor ensures the id exists before the parent link is
            // set.
            SetParentBusinessObject(parent);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BudgetState"/> class.
        /// </summary>
        public BudgetState(SerializationInfo info, StreamingContext context) : base(info, context)
        {
          // After the base class restores the data, the object is marked unchanged so that
          // deserializing it alone does not flag it as modified.
          ObjectState = BusinessObjectState.Unchanged;
        }
        #endregion
    
        #region Use new LINQ/DbContext-style for loading-Function
        public static BusinessObjectDataLoader<BudgetState> GetLoader()
        {
          // Each call creates a new GarraToPMModel for the loader.
          return new GarraToPMModel().GetLoader<BudgetState>();
        }
        #endregion
    
        #region Properties
        [FieldName("_budgetStateId")]
        [PromptName(BUDGETSTATEID_PROPERTYNAME)]
        [ColumnInfo(true)]
        public virtual Guid BudgetStateId
        {
          get
          {
            return _budgetStateId;
          }
          private set
          {
            Guid oldValue = _budgetStateId;
            // Events fire only when the object is attached and the value really differs, while a
            // detached object takes the value silently. A Changing handler that sets Cancel keeps
            // the old id and suppresses the Changed event.
            if(IsAttached && oldValue != value)
            {
              BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETSTATEID_PROPERTYNAME, oldValue, value);
              OnPropertyValueChanging(e);
              if(e.Cancel)
                return ;
            }
            _budgetStateId = value;
            if(IsAttached && oldValue != value)
            {
              BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETSTATEID_PROPERTYNAME, oldValue, value);
              OnPropertyValueChanged(e);
            }
          }
        }
    
        [FieldName("_name")]
        [PromptName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false, 50)]
        public virtual string Name
        {
          get
          {
            return _name;
          }
          set
          {
            string oldValue = _name;
            // Same guarded pattern as the id setter; string inequality is ordinal, so a change in
            // letter case alone still raises both events.
            if(IsAttached && oldValue != value)
            {
              BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
              OnPropertyValueChanging(e);
              if(e.Cancel)
                return ;
            }
            _name = value;
            if(IsAttached && oldValue != value)
            {
              BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
              OnPropertyValueChanged(e);
            }
          }
        }
    
        [FieldName("_isHidden")]
        [PromptName(ISHIDDEN_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual bool IsHidden
        {
          get
          {
            return _isHidden;
          }
          set
          {
            bool oldValue = _isHidden;
            // For a bool, only a real flip from false to true or back raises the events, and a
            // cancelled change leaves the flag as it was.
            if(IsAttached && oldValue != value)
            {
              BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ISHIDDEN_PROPERTYNAME, oldValue, value);
              OnPropertyValueChanging(e);
              if(e.Cancel)
                return ;
            }
            _isHidden = value;
            if(IsAttached && oldValue != value)
            {
              BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ISHIDDEN_PROPERTYNAME, oldValue, value);
              OnPropertyValueChanged(e);
            }
          }
        }
        #endregion
    
        #region IComparable
        /// <summary>
        /// States order by Name, and a null other sorts before this instance. CompareTo is called
        /// on this Name, so it must not be null; a null Name on other yields 1.
        /// </summary>
        int IComparable<BudgetState>.CompareTo(BudgetState other)
        {
          if (other == null)
            return 1;

          return this.Name.CompareTo(other.Name);
        }
        #endregion
    
        #region Additional helper functions
        #region Constants
        /// <summary>
        /// These fixed ids name the well-known states, and the open id is the first choice of
        /// GetDefaultBudgetState.
        /// </summary>
        public static Guid BudgetStateOpenId = new Guid("f48f024c-1489-441d-bb37-c355ff221ffa");
        public static Guid BudgetStateRejectedId = new Guid("102b0e62-c131-4f29-8f72-7e8122f4dbd8");
        public static Guid BudgetStateAcceptedId = new Guid("6a2922ec-9f9a-49a6-b801-3e350e79eccc");
        #endregion

        public static BudgetState GetDefaultBudgetState()
        {
          // Example: if the cache yields null for the open id, the first cached state with
          // IsHidden true is taken. If none is hidden either, the result is a new BudgetState with
          // a random id and a null Name, which is never added to the cache here.
          BudgetState bs = BusinessObjectCache.BudgetStates[BudgetStateOpenId];
          if (bs == null)
          {
            bs = BusinessObjectCache.BudgetStates.FirstOrDefault(k => k.IsHidden);
            if (bs == null)
              bs = new BudgetState();
          }
          return bs;
        }
        #endregion
    }
}
