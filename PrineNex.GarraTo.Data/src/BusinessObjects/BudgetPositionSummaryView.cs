/*
 * Holds one row of a budget position summary as a business object, with each column kept in a
 * private field and exposed through a property of the same name. The constructors give every new
 * instance a fresh BudgetPositionId, and deserialized instances start in the Clean state. Every
 * setter except LockedBySid follows one pattern: when the object is attached and the value
 * differs, it raises a cancellable changing notification, stores the value, then raises a changed
 * notification. GetLoader returns the loader used to fetch instances of this type through the
 * model.
 */
using System;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Relies on BusinessObjectBase for IsAttached, ObjectState, SetParentBusinessObject and the
    /// OnPropertyValueChanging/OnPropertyValueChanged hooks that every notifying setter below
    /// calls.
    /// </summary>
    [TableInfo(typeof(BudgetPositionSummaryView), true, true)]
    [Serializable]
    [DoNotObfuscateType]
    public class BudgetPositionSummaryView : BusinessObjectBase
    {

        #region Fields


            /// <summary>
            /// Each *_PROPERTYNAME constant serves twice: as the PropertyName or PromptName
            /// attribute argument, and as the property name passed in the change event args.
            /// Editing a constant's text changes both at once, so it must stay equal to the
            /// property it names.
            /// </summary>
            public const string BUDGETPOSITIONID_PROPERTYNAME = "BudgetPositionId";
            /// <summary>
            /// The field-level PropertyName and ColumnInfo pair ties this field to its property and
            /// column. This is the only field marked as a key column, and it is non-nullable.
            /// </summary>
            [PropertyName(BUDGETPOSITIONID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: true, nullable: false)]
            private System.Guid _budgetPositionId;


            /// <summary>
            /// Non-nullable Guid, so until assigned it holds Guid.Empty; only BudgetPositionId is
            /// given a value by the constructors.
            /// </summary>
            public const string BUDGETID_PROPERTYNAME = "BudgetId";
            [PropertyName(BUDGETID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.Guid _budgetId;


            /// <summary>
            /// Int32 fields start at 0 until assigned, and because the column is non-nullable, 0 is
            /// what an unset value looks like.
            /// </summary>
            public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";
            [PropertyName(ORDINALPOSITION_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.Int32 _ordinalPosition;


            /// <summary>
            /// Same pattern as OrdinalPosition: a non-nullable Int32 that starts at 0 on a new
            /// instance.
            /// </summary>
            public const string CONSECUTIVENUMBER_PROPERTYNAME = "ConsecutiveNumber";
            [PropertyName(CONSECUTIVENUMBER_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.Int32 _consecutiveNumber;


            /// <summary>
            /// Like BudgetId, a non-nullable Guid that reads Guid.Empty until assigned.
            /// </summary>
            public const string GROUPID_PROPERTYNAME = "GroupId";
            [PropertyName(GROUPID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.Guid _groupId;


            /// <summary>
            /// Although the column is declared non-nullable, the field is a reference type and
            /// stays null on a new instance until the setter runs; nothing here checks for null.
            /// </summary>
            public const string SHORTDESCRIPTION_PROPERTYNAME = "ShortDescription";
            [PropertyName(SHORTDESCRIPTION_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.String _shortDescription;


            /// <summary>
            /// Stored as a double, so Quantity values carry binary floating-point precision.
            /// </summary>
            public const string QUANTITY_PROPERTYNAME = "Quantity";
            [PropertyName(QUANTITY_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.Double _quantity;


            /// <summary>
            /// String field that is null on a new instance, like ShortDescription, despite the
            /// non-nullable column flag.
            /// </summary>
            public const string UNIT_PROPERTYNAME = "Unit";
            [PropertyName(UNIT_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.String _unit;


            /// <summary>
            /// Nullable double, so "no price" is null and distinct from a price of 0.
            /// </summary>
            public const string PRICEPERUNIT_PROPERTYNAME = "PricePerUnit";
            [PropertyName(PRICEPERUNIT_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            private System.Nullable<System.Double> _pricePerUnit;


            /// <summary>
            /// IsBilled and IsBillable are separate flags; this class does not tie one to the
            /// other.
            /// </summary>
            public const string ISBILLED_PROPERTYNAME = "IsBilled";
            [PropertyName(ISBILLED_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.Boolean _isBilled;


            public const string ISBILLABLE_PROPERTYNAME = "IsBillable";
            [PropertyName(ISBILLABLE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.Boolean _isBillable;


            /// <summary>
            /// The three contact Guids, PerformedBy, CreatedBy and ChangedBy, are independent
            /// fields, and none of them is filled in automatically here.
            /// </summary>
            public const string PERFORMEDBYCONTACTID_PROPERTYNAME = "PerformedByContactId";
            [PropertyName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.Guid _performedByContactId;


            public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
            [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.Guid _createdByContactId;


            /// <summary>
            /// A non-nullable DateTime that reads DateTime.MinValue until assigned; no constructor
            /// sets it.
            /// </summary>
            public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
            [PropertyName(CREATEDDATE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.DateTime _createdDate;


            public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";
            [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.Guid _changedByContactId;


            /// <summary>
            /// Like CreatedDate, ChangedDate is never updated automatically when another property
            /// changes; callers must set it.
            /// </summary>
            public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";
            [PropertyName(CHANGEDDATE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            private System.DateTime _changedDate;


            /// <summary>
            /// Nullable, like PricePerUnit, and held separately from it; no computation in this
            /// class combines the two.
            /// </summary>
            public const string SECONDARYPRICEPERUNIT_PROPERTYNAME = "SecondaryPricePerUnit";
            [PropertyName(SECONDARYPRICEPERUNIT_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            private System.Nullable<System.Double> _secondaryPricePerUnit;


            /// <summary>
            /// Nullable date. Null means no value, and it compares unequal to any set date in the
            /// setter's change check.
            /// </summary>
            public const string PROVISIONDATE_PROPERTYNAME = "ProvisionDate";
            [PropertyName(PROVISIONDATE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            private System.Nullable<System.DateTime> _provisionDate;


            /// <summary>
            /// Backs the LockedBySid override. Unlike the other fields, it is written by a setter
            /// that raises no change events.
            /// </summary>
            public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
            [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            private System.String _lockedBySid;


            /// <summary>
            /// Nullable Guid, so a position may have no project. In the setter's comparison, null
            /// and Guid.Empty count as different values.
            /// </summary>
            public const string PROJECTID_PROPERTYNAME = "ProjectId";
            [PropertyName(PROJECTID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            private System.Nullable<System.Guid> _projectId;


            /// <summary>
            /// Nullable Int32 stored as a raw number; this class does not map it to named values.
            /// </summary>
            public const string BUDGETTYPE_PROPERTYNAME = "BudgetType";
            [PropertyName(BUDGETTYPE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            private System.Nullable<System.Int32> _budgetType;


            /// <summary>
            /// Nullable date, compared in the setter with lifted equality, so null to null is no
            /// change and null to a date is a change.
            /// </summary>
            public const string CHARGEDATE_PROPERTYNAME = "ChargeDate";
            [PropertyName(CHARGEDATE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            private System.Nullable<System.DateTime> _chargeDate;


            /// <summary>
            /// Nullable double held as its own column; this class does not compute it from Quantity
            /// and PricePerUnit.
            /// </summary>
            public const string AMOUNT_PROPERTYNAME = "Amount";
            [PropertyName(AMOUNT_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            private System.Nullable<System.Double> _amount;


        #endregion


        /// <summary>
        /// The parameterless constructor is the entry point for new objects, and the parent
        /// constructor chains to it, so every non-deserialized instance gets a key.
        /// </summary>
        public BudgetPositionSummaryView()
        {
            // Assigns the field directly rather than through the private setter, so no changing or
            // changed event is raised while the object is being built.
            _budgetPositionId = Guid.NewGuid();
        }


        /// <summary>
        /// Chaining to this() runs first, so the new BudgetPositionId is in place before the parent
        /// link is set.
        /// </summary>
        public BudgetPositionSummaryView(BusinessObject parent)
            : this()
        {
            // The parent is attached only after the key exists, so anything
            // SetParentBusinessObject reads from this object already sees a non-empty
            // BudgetPositionId.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Deserialization constructor. The base constructor runs with the serialization data
        /// before this body executes.
        /// </summary>
        public BudgetPositionSummaryView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Runs after base(info, context), so the object always comes out of deserialization
            // marked Clean, whatever state the base constructor set.
            ObjectState = BusinessObjectState.Clean;
        }

        /// <summary>
        /// A static factory, so callers can get a loader without an instance.
        /// </summary>
        public static BusinessObjectDataLoader<BudgetPositionSummaryView> GetLoader()
        {
            // Creates a new GarraToPMModel on every call and asks it for the loader typed to this
            // class; nothing is cached between calls.
            return new GarraToPMModel().GetLoader<BudgetPositionSummaryView>();
        }


        #region Properties
            /// <summary>
            /// The property-level attributes mirror the field's: FieldName points back to the
            /// backing field by its literal name, so renaming the field requires updating this
            /// string.
            /// </summary>
            [FieldName("_budgetPositionId")]
            [PromptName(BUDGETPOSITIONID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: true, nullable: false)]
            public virtual System.Guid BudgetPositionId 
            { 
                get { return _budgetPositionId; } 
                // The private setter means outside code cannot change the key. Within the class it
                // still runs the full changing/changed notification sequence.
                private set 
                {
                    // The old value is captured before anything else, so both event args can
                    // report the value being replaced.
                    Guid _oldValue = _budgetPositionId;
                    // Events fire only when the object is attached and the value actually differs.
                    // A detached object, or an assignment of the current value, skips straight to
                    // the store.
                    if (IsAttached && (_oldValue != value))
                    {
                        // The changing args carry the property name, old value and proposed value,
                        // giving handlers enough to decide whether to veto.
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.BUDGETPOSITIONID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        // A handler that sets Cancel stops the setter here. The field keeps its
                        // old value and no changed event is raised.
                        if (e.Cancel)
                            return;
                    }
                    // The store is unconditional once past the veto, so it also runs when the
                    // value is equal or the object is detached.
                    _budgetPositionId = value;
                    // The same test is evaluated again after the store. Because _oldValue is a
                    // local copy, it still compares the pre-assignment value with the new one.
                    if (IsAttached && (_oldValue != value))
                    {
                        // Raised only after the field holds the new value, so changed handlers
                        // that read the property see the updated Guid.
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.BUDGETPOSITIONID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// A public setter with the same notification pattern as BudgetPositionId. Example: on
            /// an attached object holding Guid A, setting B raises changing(A→B), stores B, then
            /// raises changed(A→B); setting A again raises nothing.
            /// </summary>
            [FieldName("_budgetId")]
            [PromptName(BUDGETID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.Guid BudgetId 
            { 
                get { return _budgetId; } 
                set 
                {
                    Guid _oldValue = _budgetId;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.BUDGETID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _budgetId = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.BUDGETID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Integer comparison is exact. Moving a position from 3 to 4 raises both events, while
            /// assigning 3 when the value is already 3 raises none.
            /// </summary>
            [FieldName("_ordinalPosition")]
            [PromptName(ORDINALPOSITION_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.Int32 OrdinalPosition 
            { 
                get { return _ordinalPosition; } 
                set 
                {
                    Int32 _oldValue = _ordinalPosition;
                    // Handlers see only this single property change. Reordering several positions
                    // fires one pair of events per changed OrdinalPosition, not one for the whole
                    // batch.
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.ORDINALPOSITION_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _ordinalPosition = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.ORDINALPOSITION_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Same notification pattern as OrdinalPosition. This class does not keep the two
            /// numbers consistent with each other.
            /// </summary>
            [FieldName("_consecutiveNumber")]
            [PromptName(CONSECUTIVENUMBER_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.Int32 ConsecutiveNumber 
            { 
                get { return _consecutiveNumber; } 
                set 
                {
                    Int32 _oldValue = _consecutiveNumber;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.CONSECUTIVENUMBER_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _consecutiveNumber = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.CONSECUTIVENUMBER_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Guid equality compares all 128 bits, so any different group id counts as a change
            /// and fires both events when attached.
            /// </summary>
            [FieldName("_groupId")]
            [PromptName(GROUPID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.Guid GroupId 
            { 
                get { return _groupId; } 
                set 
                {
                    Guid _oldValue = _groupId;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.GROUPID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _groupId = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.GROUPID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// The property's ColumnInfo declares a length of 255, but the setter does not check
            /// length; a longer string is stored as given.
            /// </summary>
            [FieldName("_shortDescription")]
            [PromptName(SHORTDESCRIPTION_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false, length: 255)]
            public virtual System.String ShortDescription 
            { 
                get { return _shortDescription; } 
                set 
                {
                    String _oldValue = _shortDescription;
                    // The string != operator compares contents, not references. Assigning an equal
                    // string built elsewhere raises no events, yet the field is still replaced by
                    // the new instance.
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.SHORTDESCRIPTION_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _shortDescription = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.SHORTDESCRIPTION_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Double comparison applies here, so NaN != NaN is true. Assigning NaN over NaN on an
            /// attached object raises both events each time.
            /// </summary>
            [FieldName("_quantity")]
            [PromptName(QUANTITY_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.Double Quantity 
            { 
                get { return _quantity; } 
                set 
                {
                    Double _oldValue = _quantity;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.QUANTITY_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _quantity = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.QUANTITY_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// The property's ColumnInfo declares a length of 50; like ShortDescription, the setter
            /// does not enforce it.
            /// </summary>
            [FieldName("_unit")]
            [PromptName(UNIT_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false, length: 50)]
            public virtual System.String Unit 
            { 
                get { return _unit; } 
                set 
                {
                    String _oldValue = _unit;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.UNIT_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _unit = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.UNIT_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Nullable&lt;double&gt; uses lifted comparison. Null to 12.5 counts as a change, null
            /// to null does not, and 12.5 to 12.5 does not.
            /// </summary>
            [FieldName("_pricePerUnit")]
            [PromptName(PRICEPERUNIT_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            public virtual System.Nullable<System.Double> PricePerUnit 
            { 
                get { return _pricePerUnit; } 
                set 
                {
                    Nullable<Double> _oldValue = _pricePerUnit;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.PRICEPERUNIT_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _pricePerUnit = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.PRICEPERUNIT_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// A flag with the usual pattern. Flipping false to true on an attached object raises
            /// changing, stores, then raises changed; a vetoed flip leaves it false.
            /// </summary>
            [FieldName("_isBilled")]
            [PromptName(ISBILLED_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.Boolean IsBilled 
            { 
                get { return _isBilled; } 
                set 
                {
                    Boolean _oldValue = _isBilled;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.ISBILLED_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _isBilled = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.ISBILLED_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Kept independent of IsBilled; setting one flag never touches the other.
            /// </summary>
            [FieldName("_isBillable")]
            [PromptName(ISBILLABLE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.Boolean IsBillable 
            { 
                get { return _isBillable; } 
                set 
                {
                    Boolean _oldValue = _isBillable;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.ISBILLABLE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _isBillable = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.ISBILLABLE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Same Guid pattern as BudgetId; reassigning the same contact raises nothing.
            /// </summary>
            [FieldName("_performedByContactId")]
            [PromptName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.Guid PerformedByContactId 
            { 
                get { return _performedByContactId; } 
                set 
                {
                    Guid _oldValue = _performedByContactId;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.PERFORMEDBYCONTACTID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _performedByContactId = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.PERFORMEDBYCONTACTID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Has a public setter, so the creator can be changed after construction, with the
            /// usual events when attached.
            /// </summary>
            [FieldName("_createdByContactId")]
            [PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.Guid CreatedByContactId 
            { 
                get { return _createdByContactId; } 
                set 
                {
                    Guid _oldValue = _createdByContactId;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.CREATEDBYCONTACTID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _createdByContactId = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.CREATEDBYCONTACTID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// DateTime equality compares ticks only and ignores Kind. Assigning the same instant
            /// with a different Kind raises no events, but the field still takes the new Kind
            /// because the store is unconditional.
            /// </summary>
            [FieldName("_createdDate")]
            [PromptName(CREATEDDATE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.DateTime CreatedDate 
            { 
                get { return _createdDate; } 
                set 
                {
                    DateTime _oldValue = _createdDate;
                    // A change of even one tick counts as different, so re-setting a timestamp
                    // from a source with different precision will fire events.
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.CREATEDDATE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _createdDate = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.CREATEDDATE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Set by callers like the other contact ids; this class never fills it in
            /// automatically when other properties change.
            /// </summary>
            [FieldName("_changedByContactId")]
            [PromptName(CHANGEDBYCONTACTID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.Guid ChangedByContactId 
            { 
                get { return _changedByContactId; } 
                set 
                {
                    Guid _oldValue = _changedByContactId;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.CHANGEDBYCONTACTID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _changedByContactId = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.CHANGEDBYCONTACTID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Same tick-based comparison as CreatedDate, so a Kind-only difference passes without
            /// events.
            /// </summary>
            [FieldName("_changedDate")]
            [PromptName(CHANGEDDATE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: false)]
            public virtual System.DateTime ChangedDate 
            { 
                get { return _changedDate; } 
                set 
                {
                    DateTime _oldValue = _changedDate;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.CHANGEDDATE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _changedDate = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.CHANGEDDATE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// The same lifted nullable comparison as PricePerUnit, and evaluated independently of
            /// it.
            /// </summary>
            [FieldName("_secondaryPricePerUnit")]
            [PromptName(SECONDARYPRICEPERUNIT_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            public virtual System.Nullable<System.Double> SecondaryPricePerUnit 
            { 
                get { return _secondaryPricePerUnit; } 
                set 
                {
                    Nullable<Double> _oldValue = _secondaryPricePerUnit;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.SECONDARYPRICEPERUNIT_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _secondaryPricePerUnit = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.SECONDARYPRICEPERUNIT_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Nullable&lt;DateTime&gt; compares HasValue first and then ticks, so clearing a date
            /// to null fires events but re-setting the same instant does not.
            /// </summary>
            [FieldName("_provisionDate")]
            [PromptName(PROVISIONDATE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            public virtual System.Nullable<System.DateTime> ProvisionDate 
            { 
                get { return _provisionDate; } 
                set 
                {
                    Nullable<DateTime> _oldValue = _provisionDate;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.PROVISIONDATE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _provisionDate = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.PROVISIONDATE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Overrides a base member, and unlike every other setter here it does not call the
            /// change hooks, so no changing or changed event fires and no handler can cancel it.
            /// </summary>
            [FieldName("_lockedBySid")]
            [PromptName(LOCKEDBYSID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true, length: 255)]
            public override System.String LockedBySid 
            { 
                get { return _lockedBySid; } 
                set 
                {
                    // Assigns straight to the field whether or not the object is attached and
                    // whether or not the value differs.
                    _lockedBySid = value;
                } 
            }

            /// <summary>
            /// A nullable Guid. With lifted comparison, null to Guid.Empty is a change and raises
            /// both events when attached.
            /// </summary>
            [FieldName("_projectId")]
            [PromptName(PROJECTID_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            public virtual System.Nullable<System.Guid> ProjectId 
            { 
                get { return _projectId; } 
                set 
                {
                    Nullable<Guid> _oldValue = _projectId;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.PROJECTID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _projectId = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.PROJECTID_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// The number is stored as given; the setter accepts any Int32 or null without checking
            /// its range.
            /// </summary>
            [FieldName("_budgetType")]
            [PromptName(BUDGETTYPE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            public virtual System.Nullable<System.Int32> BudgetType 
            { 
                get { return _budgetType; } 
                set 
                {
                    Nullable<Int32> _oldValue = _budgetType;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.BUDGETTYPE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _budgetType = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.BUDGETTYPE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// The same nullable date handling as ProvisionDate; the two dates are not checked
            /// against each other.
            /// </summary>
            [FieldName("_chargeDate")]
            [PromptName(CHARGEDATE_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            public virtual System.Nullable<System.DateTime> ChargeDate 
            { 
                get { return _chargeDate; } 
                set 
                {
                    Nullable<DateTime> _oldValue = _chargeDate;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.CHARGEDATE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _chargeDate = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.CHARGEDATE_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

            /// <summary>
            /// Stored as given with the usual pattern. Null to 0 counts as a change, and because
            /// this is a double, NaN over NaN also fires both events.
            /// </summary>
            [FieldName("_amount")]
            [PromptName(AMOUNT_PROPERTYNAME)]
            [ColumnInfo(isKeyColumn: false, nullable: true)]
            public virtual System.Nullable<System.Double> Amount 
            { 
                get { return _amount; } 
                set 
                {
                    Nullable<Double> _oldValue = _amount;
                    // As in every notifying setter, a cancelled change leaves _amount at its old
                    // value. Callers cannot tell from the property alone that the assignment was
                    // vetoed and must read the value back if they need to know.
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BudgetPositionSummaryView.AMOUNT_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanging(e);
                        if (e.Cancel)
                            return;
                    }
                    _amount = value;
                    if (IsAttached && (_oldValue != value))
                    {
                        BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BudgetPositionSummaryView.AMOUNT_PROPERTYNAME, _oldValue, value);
                        OnPropertyValueChanged(e);
                    }
                } 
            }

           
        #endregion
        
    }
}
