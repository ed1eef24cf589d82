/*
 * Holds one price row for a budget position template. It has a key, the template's id, a unit
 * label, purchase and disposition prices per unit, a lock owner and a reference to the template
 * object. Column and name attributes sit on both the private fields and the public properties,
 * which gives the persisted shape of each value. The setters for key, template id, unit, the two
 * prices and the template reference raise a cancellable changing event, assign, then raise a
 * changed event, but only while the object is attached and the value really differs. New instances
 * get a fresh key, and deserialized instances are marked as loaded.
 */
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Marked serializable and paired with the serialization constructor below, so instances can be
    /// rebuilt from serialized data as well as created fresh.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(BudgetPositionTemplatePrice), true)]
    public class BudgetPositionTemplatePrice : BusinessObjectBase
    {

        #region public fields

        /// <summary>
        /// Each constant is used in two places: the PropertyName attribute on a field and the event
        /// args a setter raises. Changing one value therefore changes the name seen by both the
        /// metadata and any change listener.
        /// </summary>
        public const string BUDGETPOSITIONTEMPLATEPRICEID_PROPERTYNAME = "BudgetPositionTemplatePriceId";
        public const string BUDGETPOSITIONTEMPLATEID_PROPERTYNAME = "BudgetPositionTemplateId";
        public const string UNIT_PROPERTYNAME = "Unit";
        public const string PURCHASEPRICEPERUNIT_PROPERTYNAME = "PurchasePricePerUnit";
        public const string DISPOSITIONPRICEPERUNIT_PROPERTYNAME = "DispositionPricePerUnit";
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
        /// <summary>
        /// No field carries this name; it is used only in the events raised by the navigation
        /// setter at the end of the class.
        /// </summary>
        public const string BUDGETPOSITIONTEMPLATE_PROPERTYNAME = "BudgetPositionTemplate";

        
        #endregion public fields
        #region private fields

        /// <summary>
        /// The key is assigned in the default constructor and afterwards only through the private
        /// property setter, so outside code cannot replace it.
        /// </summary>
        [PropertyName(BUDGETPOSITIONTEMPLATEPRICEID_PROPERTYNAME)]
        [ColumnInfo(primaryKey: true, nullable: false)]
        private Guid _budgetPositionTemplatePriceId;

        [PropertyName(BUDGETPOSITIONTEMPLATEID_PROPERTYNAME)]
        [ColumnInfo(primaryKey: false, nullable: false)]
        private Guid _budgetPositionTemplateId;

        [PropertyName(UNIT_PROPERTYNAME)]
        [ColumnInfo(primaryKey: false, nullable: false)]
        private string _unit;

        [PropertyName(PURCHASEPRICEPERUNIT_PROPERTYNAME)]
        [ColumnInfo(primaryKey: false, nullable: false)]
        private double _purchasePricePerUnit;

        [PropertyName(DISPOSITIONPRICEPERUNIT_PROPERTYNAME)]
        [ColumnInfo(primaryKey: false, nullable: false)]
        private double _dispositionPricePerUnit;

        /// <summary>
        /// This is the only column here marked nullable, so a row with no lock owner is valid,
        /// while the other columns must hold a value.
        /// </summary>
        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(primaryKey: false, nullable: true)]
        private string _lockedBySid;

        
        #endregion private fields
        #region constructors

        public BudgetPositionTemplatePrice()
            : base()
        {
            // The key is written to the field directly, so no change events fire during
            // construction. Every instance built this way, including through the parent
            // constructor, has a new non-empty key before it is ever saved.
            _budgetPositionTemplatePriceId = Guid.NewGuid();
        }

        public BudgetPositionTemplatePrice(BusinessObject parent)
            : this()
        {
            // This runs after this(), so the key already exists by the time the parent is
            // attached.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Serialization ctor.
        /// </summary>
        public BudgetPositionTemplatePrice(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // No key is generated here; field values come from the base deserialization. The
            // object is flagged Loaded, which separates it from instances made by the default
            // constructor.
            ObjectState = BusinessObjectState.Loaded;
        }

        public static BusinessObjectDataLoader<BudgetPositionTemplatePrice> GetLoader()
        {
            // Each call creates a new GarraToPMModel and asks it for a loader typed to this class,
            // so nothing is shared between calls.
            return new GarraToPMModel().GetLoader<BudgetPositionTemplatePrice>();
        }

        #endregion //constructors

        #region public properties
        /// <summary>
        /// This is the Id for the Pricing.
        /// </summary>
        [FieldName("_budgetPositionTemplatePriceId")]
        [PromptName("BudgetPositionTemplatePriceId")]
        [ColumnInfo(primaryKey: true, nullable: false)]
        public virtual Guid BudgetPositionTemplatePriceId
        {
            get { return _budgetPositionTemplatePriceId; }
            // The setter is private, so only this class can change the key, and with the same
            // event rules as the other properties.
            private set
            {
                Guid oldValue = _budgetPositionTemplatePriceId;
                // Equal values skip both events. For example, assigning the Guid already stored
                // only rewrites the field and notifies no one.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingEvent =
                        new BusinessObjectPropertyValueChangingEventArgs(BUDGETPOSITIONTEMPLATEPRICEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingEvent);
                    // A cancelled change returns before the assignment, so the field keeps its old
                    // value and no changed event follows.
                    if (changingEvent.Cancel) return;
                }
                // When the object is not attached, both event blocks are skipped and the value is
                // stored silently.
                _budgetPositionTemplatePriceId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedEvent =
                        new BusinessObjectPropertyValueChangedEventArgs(BUDGETPOSITIONTEMPLATEPRICEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedEvent);
                }
            }
        }

        /// <summary>
        /// Ref your budget position template
        /// </summary>
        [FieldName("_budgetPositionTemplateId")]
        [PromptName("BudgetPositionTemplateId")]
        [ColumnInfo(primaryKey: false, nullable: false)]
        public virtual Guid BudgetPositionTemplateId
        {
            get { return _budgetPositionTemplateId; }
            set
            {
                Guid oldValue = _budgetPositionTemplateId;
                // This id is stored independently of the BudgetPositionTemplate reference;
                // assigning one here does not touch the other.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingEvent =
                        new BusinessObjectPropertyValueChangingEventArgs(BUDGETPOSITIONTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingEvent);
                    if (changingEvent.Cancel) return;
                }
                _budgetPositionTemplateId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedEvent =
                        new BusinessObjectPropertyValueChangedEventArgs(BUDGETPOSITIONTEMPLATEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedEvent);
                }
            }
        }

        /// <summary>
        /// Unit
        /// </summary>
        [FieldName("_unit")]
        [PromptName("Unit")]
        [ColumnInfo(primaryKey: false, nullable: false, maxLength: 50)]
        public virtual string Unit
        {
            get { return _unit; }
            set
            {
                string oldValue = _unit;
                // String != compares contents, so assigning an equal string held in another
                // instance raises no events. Going from null to an empty string does count as a
                // change.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingEvent =
                        new BusinessObjectPropertyValueChangingEventArgs(UNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingEvent);
                    // Listeners can veto a new unit just as with the other columns; the stored
                    // unit stays unchanged when they do.
                    if (changingEvent.Cancel) return;
                }
                _unit = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedEvent =
                        new BusinessObjectPropertyValueChangedEventArgs(UNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedEvent);
                }
            }
        }

        /// <summary>
        /// PurchasePricePerUnit
        /// </summary>
        [FieldName("_purchasePricePerUnit")]
        [PromptName("PurchasePricePerUnit")]
        [ColumnInfo(primaryKey: false, nullable: false)]
        public virtual double PurchasePricePerUnit
        {
            get { return _purchasePricePerUnit; }
            set
            {
                double oldValue = _purchasePricePerUnit;
                // Double != treats NaN as unequal to itself. If the field already holds NaN and
                // NaN is assigned again, both events still fire.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingEvent =
                        new BusinessObjectPropertyValueChangingEventArgs(PURCHASEPRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingEvent);
                    if (changingEvent.Cancel) return;
                }
                _purchasePricePerUnit = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedEvent =
                        new BusinessObjectPropertyValueChangedEventArgs(PURCHASEPRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedEvent);
                }
            }
        }

        /// <summary>
        /// Disposition Price
        /// </summary>
        [FieldName("_dispositionPricePerUnit")]
        [PromptName("DispositionPricePerUnit")]
        [ColumnInfo(primaryKey: false, nullable: false)]
        public virtual double DispositionPricePerUnit
        {
            get { return _dispositionPricePerUnit; }
            set
            {
                double oldValue = _dispositionPricePerUnit;
                // The same NaN rule applies here. Values such as 0.0 and -0.0 compare equal, so
                // switching between them raises no events.
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs changingEvent =
                        new BusinessObjectPropertyValueChangingEventArgs(DISPOSITIONPRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingEvent);
                    if (changingEvent.Cancel) return;
                }
                _dispositionPricePerUnit = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs changedEvent =
                        new BusinessObjectPropertyValueChangedEventArgs(DISPOSITIONPRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedEvent);
                }
            }
        }

        /// <summary>
        /// the user who has currently lock the row
        /// </summary>
        [FieldName("_lockedBySid")]
        [PromptName("LockedBySid")]
        [ColumnInfo(primaryKey: false, nullable: true, maxLength: 255)]
        public override string LockedBySid
        {
            get { return _lockedBySid; }
            // Unlike the other properties, this override assigns directly with no IsAttached check
            // and no changing or changed event. A lock owner change is therefore never seen by
            // change listeners and cannot be cancelled.
            set { _lockedBySid = value; }
        }

        #endregion public properties

        #region navigation properties

        [FieldName("_budgetPositionTemplate")]
        [NavigationInfo("BudgetPositionTemplate")]
        public virtual BudgetPositionTemplate BudgetPositionTemplate
        {
            // This setter only touches _budgetPositionTemplate; BudgetPositionTemplateId is kept
            // separately by its own property.
            get { return _budgetPositionTemplate; }
            set
            {
                BudgetPositionTemplate oldValue = _budgetPositionTemplate;
                // This uses reference identity, not Equals, so swapping in a different instance
                // that holds the same data still counts as a change.
                if (IsAttached && !ReferenceEquals(oldValue, value))
                {
                    BusinessObjectPropertyValueChangingEventArgs changingEvent =
                        new BusinessObjectPropertyValueChangingEventArgs(BUDGETPOSITIONTEMPLATE_PROPERTYNAME, oldValue, value);
                    // Navigation changes go through separate OnNavigation hooks rather than the
                    // ones used for column values, so listeners can tell the two kinds apart.
                    OnNavigationPropertyValueChanging(changingEvent);
                    if (changingEvent.Cancel) return;
                }
                _budgetPositionTemplate = value;
                if (IsAttached && !ReferenceEquals(oldValue, value))
                {
                    BusinessObjectPropertyValueChangedEventArgs changedEvent =
                        new BusinessObjectPropertyValueChangedEventArgs(BUDGETPOSITIONTEMPLATE_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanged(changedEvent);
                }
            }
        }
        /// <summary>
        /// This field has no ColumnInfo or PropertyName attribute, so it is not described as a
        /// column the way the fields above are.
        /// </summary>
        private BudgetPositionTemplate _budgetPositionTemplate;
        #endregion navigation properties
    
    }//BudgetPositionTemplatePrice
}//PrineNex.GarraTo.Data.BusinessObjects
