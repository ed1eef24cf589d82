/*
 * Represents a database view over the planning reservation template table that holds only each
 * template's id and name. It can be converted to the full PlanningReservationTemplate when needed.
 * A new instance gets a fresh Guid as its id, and a deserialized one is marked as existing. Both
 * property setters raise a cancellable changing event and then a changed event, but only when the
 * object is attached and the value really differs. The full template is loaded by id on first use
 * and cached.
 */
using System;
using System.Runtime.Serialization;

using PrineNex.Common;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The view selects just the two columns that back the PlanningReservationTemplateId and Name
    /// properties below.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType()]
    [TableInfo(typeof(WorkPackageTemplateView))]
    [ViewMetaData(@"
                VIEW $WorkPackageTemplateView$ AS 
                SELECT      $PlanningReservationTemplateId$, $Name$
                FROM        $PlanningReservationTemplate$")]

    public class WorkPackageTemplateView : BusinessObjectBase, IComparable
    {
        #region Constructors

        public WorkPackageTemplateView() // used for new objects
            : base()
        {
                // Because the id setter is private, this constructor is what gives an unsaved
                // object its random unique key.
                _planningReservationTemplateId = Guid.NewGuid();
        }
        
        public WorkPackageTemplateView(BusinessObject parent) // used for new objects
            : this()
        {
            // The this() call runs first, so the id already exists when the parent is set.
            SetParentBusinessObject(parent);
        }

        public WorkPackageTemplateView(SerializationInfo info, StreamingContext context) // used for deserialization
            : base(info, context)
        {
            // Deserialized data stands for a row that is already stored, so the state is set to
            // Existing instead of new.
            ObjectState = BusinessObjectState.Existing;
        }        

        public static BusinessObjectDataLoader<WorkPackageTemplateView> GetLoader()
        {
            // Each call builds a new GarraToPMModel and asks it for a loader of this type.
            return new GarraToPMModel().GetLoader<WorkPackageTemplateView>();            
        }

        #endregion

        public const string PLANNINGRESERVATIONTEMPLATEID_PROPERTYNAME = "PlanningReservationTemplateId";
        [ColumnInfo(true)]
        [PropertyName(PLANNINGRESERVATIONTEMPLATEID_PROPERTYNAME)]
        private Guid _planningReservationTemplateId;
        [PromptName(PLANNINGRESERVATIONTEMPLATEID_PROPERTYNAME)]
        [FieldName("_planningReservationTemplateId")]
        [ColumnInfo(true)]
        public virtual Guid PlanningReservationTemplateId
        {
            get { return _planningReservationTemplateId; }
            private set
            {
                Guid oldValue = _planningReservationTemplateId;                

                // if object is attached to a PropertyNotifier then raise OnPropertyValueChanging event and allow subscribers to cancel the setting of the new Value
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    // A cancelled change returns before the field is written, so the old value
                    // stays and no changed event is raised.
                    if (args.Cancel) { return; }
                }       

                // always set new value and raise OnPropertyValueChanged event if value changed
                _planningReservationTemplateId = value;                

                // This compares with the value captured before the write, so assigning the current
                // id again raises neither event.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        public const string NAME_PROPERTYNAME = "Name";
        [ColumnInfo(false)]
        [PropertyName(NAME_PROPERTYNAME)]
        private string _name;
        [PromptName(NAME_PROPERTYNAME)]
        [FieldName("_name")]
        [ColumnInfo(50)]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                // String != compares contents, so assigning an equal string raises no events even
                // if it is a different instance.
                string oldValue = _name;                

                // if object is attached to a PropertyNotifier then raise OnPropertyValueChanging event and allow subscribers to cancel the setting of the new Value
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) { return; }
                }       

                // always set new value and raise OnPropertyValueChanged event if value changed
                _name = value;                

                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #region IComparable implementation

        int IComparable.CompareTo(object obj)
        {
            // The runtime types must match exactly, so a subclass instance counts as foreign; null
            // and foreign objects return 1 and sort before this one.
            if (obj == null || obj.GetType() != GetType())
            {
                return 1;
            }
            else
            {
                // Views are ordered by Name using the culture-aware string.CompareTo, so "alpha"
                // sorts before "beta".
                return this.Name.CompareTo(((WorkPackageTemplateView)obj).Name);
            }
        }

        #endregion

        private PlanningReservationTemplate _innerTemplate = null;
        protected PlanningReservationTemplate InnerTemplate
        {
            get
            {
                // The template is fetched once by the current id and then reused; if LoadSingle
                // yields null, the next access tries again.
                if (_innerTemplate == null) _innerTemplate = PlanningReservationTemplate.GetLoader().LoadSingle(PlanningReservationTemplateId);
                return _innerTemplate;
            }
        }

        public static implicit operator PlanningReservationTemplate(WorkPackageTemplateView workPacakgeTemplateView)
        {
            // The implicit cast lets a view be passed where a PlanningReservationTemplate is
            // expected, and it triggers the lazy load in InnerTemplate.
            return workPacakgeTemplateView.InnerTemplate;
        }
    }
}
