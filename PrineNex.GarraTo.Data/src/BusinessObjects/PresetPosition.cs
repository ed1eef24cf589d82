/*
 * Represents one persisted position of a preset: its identity, ordering, quantity and prices,
 * billing flags, audit contacts and dates, and a link to a separate long-description record. Each
 * column is a private field tagged with ColumnInfo and PropertyName, exposed by a virtual property
 * whose setter raises a cancellable changing event and then a changed event, but only while the
 * object is attached and the value really differs. Long description text is stored in a
 * Description object that InnerDescription loads or creates on first use and registers with the
 * DataModel; copying duplicates that record. ToBudgetPosition projects the IBudgetPosition
 * properties onto a new BudgetPosition by reflection, and CompareTo orders positions by
 * OrdinalPosition.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using Description = PrineNex.GarraTo.Data.BusinessObjects.Description;


namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof (PresetPosition), true)]
    public class PresetPosition : BusinessObjectBase, IBudgetPosition, IComparable
    {
        #region member variables

        /// <summary>
        /// Each *_PROPERTYNAME constant is used twice: in the PropertyName attribute of its field
        /// and as the property name in the changing and changed event args, so a rename has to keep
        /// both uses in step.
        /// </summary>
        public const string PERFORMEDBYCONTACTID_PROPERTYNAME = "PerformedByContactId";
        [ColumnInfo(false)]
        [PropertyName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
        private Guid _performedByContactId;
        public const string PRESETPOSITIONID_PROPERTYNAME = "PresetPositionId";
        /// <summary>
        /// The only field whose ColumnInfo has true as its first argument; the parameterless
        /// constructor fills it with a fresh Guid.
        /// </summary>
        [ColumnInfo(true)]
        [PropertyName(PRESETPOSITIONID_PROPERTYNAME)]
        private Guid _presetPositionId;
        public const string PRESETID_PROPERTYNAME = "PresetId";
        [ColumnInfo(false)]
        [PropertyName(PRESETID_PROPERTYNAME)]
        private Guid _presetId;
        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";
        [ColumnInfo(false)]
        [PropertyName(ORDINALPOSITION_PROPERTYNAME)]
        private int _ordinalPosition;
        public const string CONSECUTIVENUMBER_PROPERTYNAME = "ConsecutiveNumber";
        [ColumnInfo(false)]
        [PropertyName(CONSECUTIVENUMBER_PROPERTYNAME)]
        private int _consecutiveNumber;
        public const string GROUPID_PROPERTYNAME = "GroupId";
        [ColumnInfo(false)]
        [PropertyName(GROUPID_PROPERTYNAME)]
        private Guid _groupId;
        public const string SHORTDESCRIPTION_PROPERTYNAME = "ShortDescription";
        [ColumnInfo(false)]
        [PropertyName(SHORTDESCRIPTION_PROPERTYNAME)]
        private string _shortDescription;
        public const string QUANTITY_PROPERTYNAME = "Quantity";
        [ColumnInfo(false)]
        [PropertyName(QUANTITY_PROPERTYNAME)]
        private double _quantity;
        public const string UNIT_PROPERTYNAME = "Unit";
        [ColumnInfo(false)]
        [PropertyName(UNIT_PROPERTYNAME)]
        private string _unit;
        public const string PRICEPERUNIT_PROPERTYNAME = "PricePerUnit";
        [ColumnInfo(false)]
        [PropertyName(PRICEPERUNIT_PROPERTYNAME)]
        private double _pricePerUnit;
        public const string ISBILLED_PROPERTYNAME = "IsBilled";
        [ColumnInfo(false)]
        [PropertyName(ISBILLED_PROPERTYNAME)]
        private bool _isBilled;
        public const string ISBILLABLE_PROPERTYNAME = "IsBillable";
        [ColumnInfo(false)]
        [PropertyName(ISBILLABLE_PROPERTYNAME)]
        private bool _isBillable;
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        [ColumnInfo(false)]
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        private Guid _createdByContactId;
        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
        [ColumnInfo(false)]
        [PropertyName(CREATEDDATE_PROPERTYNAME)]
        private DateTime _createdDate;
        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";
        [ColumnInfo(false)]
        [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        private Guid _changedByContactId;
        public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";
        [ColumnInfo(false)]
        [PropertyName(CHANGEDDATE_PROPERTYNAME)]
        private DateTime _changedDate;
        public const string SECONDARYPRICEPERUNIT_PROPERTYNAME = "SecondaryPricePerUnit";
        [ColumnInfo(false)]
        [PropertyName(SECONDARYPRICEPERUNIT_PROPERTYNAME)]
        private double _secondaryPricePerUnit;
        public const string PROVISIONDATE_PROPERTYNAME = "ProvisionDate";
        /// <summary>
        /// ProvisionDate, LockedBySid and DescriptionId are the three fields that pass true as the
        /// second ColumnInfo argument, and each has a type that can hold null.
        /// </summary>
        [ColumnInfo(false, true)]
        [PropertyName(PROVISIONDATE_PROPERTYNAME)]
        private DateTime? _provisionDate;
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
        [ColumnInfo(false, true)]
        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        private string _lockedBySid;
        public const string DESCRIPTIONID_PROPERTYNAME = "DescriptionId";
        [ColumnInfo(false, true)]
        [PropertyName(DESCRIPTIONID_PROPERTYNAME)]
        private Guid? _descriptionId;

        #endregion

        #region constructors, cctors

        /// <summary>
        /// Writes the id field directly rather than through the private setter, so no change events
        /// fire, and every new instance has a distinct id before it is saved.
        /// </summary>
        public PresetPosition()
        {
            _presetPositionId = Guid.NewGuid();

        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the id already exists when the parent
        /// is set.
        /// </summary>
        public PresetPosition(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Deserialization constructor: the base restores the state, and marking the object Loaded
        /// makes it count as an existing record rather than a new one.
        /// </summary>
        public PresetPosition(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ObjectState = BusinessObjectState.Loaded;
        }

        /// <summary>
        /// Creates a new GarraToPMModel on every call and returns that model's loader for this
        /// type.
        /// </summary>
        public static BusinessObjectDataLoader<PresetPosition> GetLoader()
        {
            return new GarraToPMModel().GetLoader<PresetPosition>();
        }

        #endregion

        #region properties

        /// <summary>
        /// Every setter below follows the same sequence: remember the old value, raise a
        /// cancellable changing event, write the field, then raise the changed event. Overriding
        /// code must keep that order for the events to stay consistent.
        /// </summary>
        [FieldName("_performedByContactId")]
        [PromptName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual Guid PerformedByContactId
        {
            get { return _performedByContactId; }
            set
            {
                Guid oldValue = _performedByContactId;
                // Events fire only when the object is attached and the value differs; a detached
                // object, or one assigned the same value, just stores the value without notifying
                // anyone.
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    // A cancelled change returns before the field is written, so the old value
                    // stays and no changed event follows.
                    if (vce.Cancel) return;
                }

                _performedByContactId = value;
                // The field is already written here, so the check compares the stored old value
                // with the value just written.
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_presetPositionId")]
        [PromptName(PRESETPOSITIONID_PROPERTYNAME)]
        [ColumnInfo(true)]
        public virtual Guid PresetPositionId
        {
            get { return _presetPositionId; }
            // The setter is private, so the id can change only inside this class; in practice it
            // is set by the constructor writing the field.
            private set
            {
                Guid oldValue = _presetPositionId;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(PRESETPOSITIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _presetPositionId = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(PRESETPOSITIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_presetId")]
        [PromptName(PRESETID_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual Guid PresetId
        {
            get { return _presetId; }
            set
            {
                Guid oldValue = _presetId;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(PRESETID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _presetId = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(PRESETID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_ordinalPosition")]
        [PromptName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual int OrdinalPosition
        {
            get { return _ordinalPosition; }
            set
            {
                int oldValue = _ordinalPosition;
                // Example: an attached position moving from OrdinalPosition 2 to 3 raises one
                // changing event with (2, 3) and, unless it is cancelled, one changed event;
                // assigning 3 again raises nothing.
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _ordinalPosition = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_consecutiveNumber")]
        [PromptName(CONSECUTIVENUMBER_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual int ConsecutiveNumber
        {
            get { return _consecutiveNumber; }
            set
            {
                int oldValue = _consecutiveNumber;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _consecutiveNumber = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_groupId")]
        [PromptName(GROUPID_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual Guid GroupId
        {
            get { return _groupId; }
            set
            {
                Guid oldValue = _groupId;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _groupId = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_shortDescription")]
        [PromptName(SHORTDESCRIPTION_PROPERTYNAME)]
        [ColumnInfo(false, false, 255)]
        public virtual string ShortDescription
        {
            get { return _shortDescription; }
            set
            {
                string oldValue = _shortDescription;
                // String != compares by value, so null and "" count as different: replacing a null
                // description with "" raises both events.
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(SHORTDESCRIPTION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _shortDescription = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(SHORTDESCRIPTION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_quantity")]
        [PromptName(QUANTITY_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual double Quantity
        {
            get { return _quantity; }
            set
            {
                double oldValue = _quantity;
                // For doubles, != is true when either side is NaN, so assigning NaN to a field
                // that already holds NaN raises both events every time.
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(QUANTITY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _quantity = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(QUANTITY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_unit")]
        [PromptName(UNIT_PROPERTYNAME)]
        [ColumnInfo(false, false, 50)]
        public virtual string Unit
        {
            get { return _unit; }
            set
            {
                string oldValue = _unit;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(UNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _unit = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(UNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_pricePerUnit")]
        [PromptName(PRICEPERUNIT_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual double PricePerUnit
        {
            get { return _pricePerUnit; }
            set
            {
                double oldValue = _pricePerUnit;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(PRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _pricePerUnit = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(PRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_isBilled")]
        [PromptName(ISBILLED_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual bool IsBilled
        {
            get { return _isBilled; }
            set
            {
                bool oldValue = _isBilled;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _isBilled = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_isBillable")]
        [PromptName(ISBILLABLE_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual bool IsBillable
        {
            get { return _isBillable; }
            set
            {
                bool oldValue = _isBillable;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _isBillable = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_createdByContactId")]
        [PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                Guid oldValue = _createdByContactId;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _createdByContactId = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_createdDate")]
        [PromptName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual DateTime CreatedDate
        {
            get { return _createdDate; }
            set
            {
                DateTime oldValue = _createdDate;
                // DateTime equality compares ticks only and ignores Kind, so a local and a UTC
                // value with the same ticks count as unchanged and raise no events.
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _createdDate = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_changedByContactId")]
        [PromptName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual Guid ChangedByContactId
        {
            get { return _changedByContactId; }
            set
            {
                Guid oldValue = _changedByContactId;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _changedByContactId = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_changedDate")]
        [PromptName(CHANGEDDATE_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual DateTime ChangedDate
        {
            get { return _changedDate; }
            set
            {
                DateTime oldValue = _changedDate;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _changedDate = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_secondaryPricePerUnit")]
        [PromptName(SECONDARYPRICEPERUNIT_PROPERTYNAME)]
        [ColumnInfo(false)]
        public virtual double SecondaryPricePerUnit
        {
            get { return _secondaryPricePerUnit; }
            set
            {
                double oldValue = _secondaryPricePerUnit;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(SECONDARYPRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _secondaryPricePerUnit = value;
                if (IsAttached && oldValue != value)
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(SECONDARYPRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        [FieldName("_provisionDate")]
        [PromptName(PROVISIONDATE_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual DateTime? ProvisionDate
        {
            get { return _provisionDate; }
            set
            {
                var oldValue = _provisionDate;
                // The lifted != on DateTime? treats two nulls as equal and null versus any date as
                // different, so clearing a set date raises the events.
                if (IsAttached && (oldValue != value))
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(PROVISIONDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _provisionDate = value;
                if (IsAttached && (oldValue != value))
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(PROVISIONDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        #region overridden IBusinessObject
        [FieldName("_lockedBySid")]
        [PromptName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public override string LockedBySid
        {
            // This override writes the field directly and raises no changing or changed events,
            // whether or not the object is attached.
            get { return _lockedBySid; }
            set { _lockedBySid = value; }
        }
        #endregion

        [FieldName("_descriptionId")]
        [PromptName(DESCRIPTIONID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        public virtual Guid? DescriptionId
        {
            get { return _descriptionId; }
            set
            {
                var oldValue = _descriptionId;
                // Same nullable comparison as ProvisionDate: setting a Guid where there was null,
                // or clearing it, counts as a change.
                if (IsAttached && (oldValue != value))
                {
                    var vce = new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(vce);
                    if (vce.Cancel) return;
                }

                _descriptionId = value;
                if (IsAttached && (oldValue != value))
                {
                    var vce = new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(vce);
                }
            }
        }

        #region extension properties

        [PromptName("Amount")]
        public double Amount
        {
            get { return 0; }
        }

        /// <summary>
        /// Builds a new position whose creator, last changer and performer are all the given
        /// contact. The initializers run in the order written, and both dates come from separate
        /// DateTime.Now calls, so they can differ by a few ticks. Assigning LongDescription goes
        /// through InnerDescription, which resolves or creates the Description record and adds it
        /// to the DataModel during construction. Quantity and both prices start at zero, and the
        /// flags start in the NotBilled state.
        /// </summary>
        public static PresetPosition NewDefault(Guid contactId, Guid groupId, Guid presetId, int ordinal, int consecutive)
        {


            return new PresetPosition
            {

                CreatedByContactId = contactId,
                ChangedByContactId = contactId,
                PerformedByContactId = contactId,
                CreatedDate = DateTime.Now,
                ChangedDate = DateTime.Now,
                GroupId = groupId,
                PresetId = presetId,
                ShortDescription = "",
                LongDescription = "",
                OrdinalPosition = ordinal,
                ConsecutiveNumber = consecutive,
                Quantity = 0.0,
                Unit = "",
                PricePerUnit = 0.0,
                SecondaryPricePerUnit = 0.0,
                IsBillable = true,
                IsBilled = false,
            };
        }

        public BudgetPositionState State
        {
            // IsBilled is checked first, so a position with IsBilled true and IsBillable false
            // still reports Billed.
            get
            {
                if (IsBilled) return BudgetPositionState.Billed;
                if (!IsBillable) return BudgetPositionState.NotBillable;
                return BudgetPositionState.NotBilled;
            }
            set
            {
                // Each branch assigns through the property setters, so an attached object can
                // raise up to two event pairs. Cancelling the IsBillable change does not stop the
                // IsBilled assignment that follows.
                switch (value)
                {
                    case BudgetPositionState.NotBilled:
                        IsBillable = true;
                        IsBilled = false;
                        break;
                    case BudgetPositionState.Billed:
                        IsBillable = true;
                        IsBilled = true;
                        break;
                    case BudgetPositionState.NotBillable:
                        IsBillable = false;
                        IsBilled = false;
                        break;
                    // Any value outside the three named states, for example an enum cast from an
                    // int, is treated like NotBilled.
                    default:
                        IsBillable = true;
                        IsBilled = false;
                        break;
                }
            }
        }

        public override Description InnerDescription
        {
            // Resolves the description once and then serves it from the cache in
            // _innerDescription. Later changes to DescriptionId do not reload it.
            get
            {
                if (_innerDescription == null)
                {
                    // A position that IsCreated reports as created skips the query, since its
                    // DescriptionId cannot refer to a stored description yet; otherwise the first
                    // description with a matching id is used.
                    if (!IsCreated)
                        _innerDescription = DataModel.GetQueryable<Description>().FirstOrDefault(d => d.DescriptionId == DescriptionId);
                    // If nothing was found, for example because DescriptionId is null, a new
                    // Description is created, its id is stored through the DescriptionId setter
                    // (raising events if attached), and it is added to the DataModel so it can be
                    // saved with the position.
                    if (_innerDescription == null)
                    {
                        _innerDescription = new Description();
                        DescriptionId = _innerDescription.DescriptionId;
                        DataModel.Add(_innerDescription);
                    }

                }
                return _innerDescription;
            }
        }

        [MemberVisibility(Section.Html)]
        public string LongDescriptionHTML
        {
            // Reading this property can create and register a new Description if none exists yet;
            // the same holds for LongDescriptionRTF and LongDescription.
            get { return InnerDescription.TextHTML; }

            set { InnerDescription.TextHTML = value; }
        }

        [MemberVisibility(Section.Rtf)]
        public string LongDescriptionRTF
        {
            get { return InnerDescription.TextRTF; }

            set { InnerDescription.TextRTF = value; }
        }

        [MemberVisibility(Section.Rtf)]
        public string LongDescription
        {
            // LongDescription, LongDescriptionHTML and LongDescriptionRTF are three views of the
            // same Description object, not separate columns of this position.
            get { return InnerDescription.Text; }

            set { InnerDescription.Text = value; }
        }
        #endregion

        /// <summary>
        /// Init marks the position billable and not yet billed, so new positions start as
        /// NotBilled.
        /// </summary>
        protected override void Init()
        {
            // base.Init runs first, so these two assignments override any billing values it might
            // set.
            base.Init();
            IsBillable = true;
            IsBilled = false;
        }
        #endregion

        /// <summary>
        /// The base copy runs first, then the description is duplicated, so the copy gets its own
        /// Description record instead of sharing the source's DescriptionId.
        /// </summary>
        public override void CopyHook<T>(T sourceObject)
        {
            base.CopyHook(sourceObject);
            CopyDescription(sourceObject as PresetPosition);
        }

        /// <summary>
        /// Expects the source to be a PresetPosition. Reading its InnerDescription can itself
        /// create and register a description on the source when it has none.
        /// </summary>
        private void CopyDescription(PresetPosition sourceWorkPackage)
        {
            _innerDescription = sourceWorkPackage.InnerDescription.Copy<Description>();
            // The copied description is added to the DataModel before its id is stored, so
            // DescriptionId never points at a record the model does not hold.
            DataModel.Add(_innerDescription);
            DescriptionId = _innerDescription.DescriptionId;
        }

        /// <summary>
        /// Creates a BudgetPosition in the same DataModel and copies over every IBudgetPosition
        /// property that can be read here and written there.
        /// </summary>
        public BudgetPosition ToBudgetPosition()
        {
            var budgetPosition = new BudgetPosition();
            budgetPosition.SetDataModel(DataModel);

            Type attrs = typeof(IBudgetPosition);
            var attrsInstance = budgetPosition.GetType();
            var budgetPositionType = GetType();
            // GetProperties on an interface type returns only the properties that interface
            // declares itself. Each name is then looked up on the runtime types of both objects,
            // so a property overridden in a subclass of this class is read through its override.
            foreach (var prop in attrs.GetProperties())
            {
                var posProp = attrsInstance.GetProperty(prop.Name);
                var budgetProp = budgetPositionType.GetProperty(prop.Name);
                // Properties missing on BudgetPosition, read-only there, or missing or unreadable
                // here are skipped silently instead of throwing.
                if (posProp == null)
                    continue;
                if (!posProp.CanWrite || budgetProp == null || !budgetProp.CanRead)
                    continue;
                var value = budgetProp.GetValue(this, null);
                posProp.SetValue(budgetPosition, value, null);
            }
            // The primary key and ObjectState are copied after the property loop, so the result
            // refers to the same stored record and shares its loaded, new or changed status.
            budgetPosition.SetPrimaryKeyValue(PrimaryKeyValue);
            budgetPosition.ObjectState = ObjectState;
            return budgetPosition;
        }

        /// <summary>
        /// An explicit interface implementation, so it is reached only through IComparable, as used
        /// by non-generic sorting.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {

            // Returning 1 ranks this position after null, so in an ascending sort null entries
            // come first.
            if (obj == null) return 1;
            // Requires the exact same runtime type: an instance of a subclass compared with a
            // PresetPosition returns 1 in both directions, so such a mixed list has no consistent
            // order.
            if (obj.GetType() != GetType()) return 1;
            PresetPosition that = (PresetPosition)obj;

            // Example: ordinals 3 and 5 give a negative result, so position 3 sorts first. Equal
            // ordinals give 0, and their relative order after an unstable sort such as List.Sort
            // is unspecified.
            return this.OrdinalPosition.CompareTo(that.OrdinalPosition);
        }


    }
}
