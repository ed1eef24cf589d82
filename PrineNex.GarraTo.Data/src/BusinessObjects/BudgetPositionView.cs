/*
 * Maps each row of a database view that joins budget positions with their budget and project, so a
 * position can be read together with its project's recycled, archived and request flags and its
 * project ID. The view SQL in the class attributes defines the available columns, and each private
 * field is bound to one column through its property-name constant and column attribute. Each
 * public property exposes one field. On an attached object, a setter raises a cancellable changing
 * notification, stores the value, then raises a changed notification; a write of an equal value
 * raises neither. Related contacts and the group are resolved on demand through the shared
 * business object cache, and custom expands are loaded once per instance, either from the base
 * class for new objects or by filtering the view cache by this position's key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects {
    /// <summary>
    /// A business object representing the view for budget position instances.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(BudgetPositionView), true, true)]
			[ViewMetaData(@"
            VIEW $BudgetPositionView$ AS 
            SELECT       $BudgetPosition$.$BudgetPositionId$, 
                         $BudgetPosition$.$BudgetId$, 
                         $BudgetPosition$.$OrdinalPosition$, 
                         $BudgetPosition$.$ConsecutiveNumber$, 
                         $BudgetPosition$.$GroupId$, 
                         $BudgetPosition$.$ShortDescription$, 
                         $BudgetPosition$.$Quantity$, 
                         $BudgetPosition$.$Unit$, 
                         $BudgetPosition$.$PricePerUnit$, 
                         $BudgetPosition$.$IsBilled$, 
                         $BudgetPosition$.$IsBillable$, 
                         $BudgetPosition$.$PerformedByContactId$, 
                         $BudgetPosition$.$CreatedByContactId$, 
                         $BudgetPosition$.$CreatedDate$, 
                         $BudgetPosition$.$ChangedByContactId$, 
                         $BudgetPosition$.$ChangedDate$, 
                         $BudgetPosition$.$SecondaryPricePerUnit$, 
                         $BudgetPosition$.$ProvisionDate$, 
                         $BudgetPosition$.$LockedBySid$, 
                         $Project$.$IsRecycled$, 
                         $Project$.$IsArchived$, 
                         $Project$.$IsRequest$, 
                         $Budget$.$ProjectId$
            FROM         $BudgetPosition$ INNER JOIN
                         $Budget$ ON $BudgetPosition$.$BudgetId$ = $Budget$.$BudgetId$ INNER JOIN
                         $Project$ ON $Budget$.$ProjectId$ = $Project$.$ProjectId$")]
  [ExpandTableName("CustomExpand", typeof(BudgetPosition))]
  public class BudgetPositionView : BusinessObjectBase 
	{
		
			#region Constructor

			/// <summary>
			/// Base constructor
			/// </summary>
			public BudgetPositionView()
				: base()
			{
				// A new instance gets a fresh random primary key at once, so even an unsaved
				// object has its own identity; the BudgetPositionId setter is private, so code
				// outside this class cannot replace the key through the property.
				_budgetPositionId = Guid.NewGuid();
			}

			/// <summary>
			/// Constructor with parent object
			/// </summary>
			public BudgetPositionView(BusinessObject parent)
				: this()
			{
				// Chains to the parameterless constructor first, so the key exists before the
				// parent link is set; the Budget property later reads the parent back with an
				// as-cast, so it yields null when the parent is not a BudgetView.
				this.SetParentBusinessObject(parent);
			}

      /// <summary>
      /// Serialization Constructor
      /// </summary>
      public BudgetPositionView(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Deserialization does not run the parameterless constructor, so no new key is
			// generated here and the serialized key is kept; the restored object is marked Clean
			// instead of keeping whatever state the base constructor left.
			this.ObjectState = BusinessObjectState.Clean;
		}

			#endregion

			/// <summary>
			/// Creates and returns syncronous data loader that allows static LINQ loading of business objects.
			/// </summary> 
			public static BusinessObjectDataLoader<BudgetPositionView> GetLoader()
			{
				// A new model is built on every call, so loaders from separate calls never share a
				// model instance or its cache.
				var model = new GarraToPMModel();
				// The loader is typed to this view class, which lets callers query view rows with
				// LINQ without first holding a model.
				return model.GetLoader<BudgetPositionView>();
			}
    
    

        #region Fields

        // Each constant is the one name for a property: it is used in the field's PropertyName
        // attribute, the property's PromptName attribute and both change event arguments, so a
        // rename must change only the constant's value to keep all of them in step.
        public const string BUDGETPOSITIONID_PROPERTYNAME = "BudgetPositionId";
        // The primary-key flag sits on this field and on the property, matching the
        // BudgetPositionId column that the view selects first.
        [PropertyName(BUDGETPOSITIONID_PROPERTYNAME)]
            [ColumnInfo(isPrimaryKey: true)]
        private Guid _budgetPositionId ;

        // Holds the budget the position belongs to; the view joins on this column to reach the
        // budget and then its project.
        public const string BUDGETID_PROPERTYNAME = "BudgetId";
        [PropertyName(BUDGETID_PROPERTYNAME)]
            [ColumnInfo()]
        private Guid _budgetId ;

        public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";
        [PropertyName(ORDINALPOSITION_PROPERTYNAME)]
            [ColumnInfo()]
        private Int32 _ordinalPosition ;

        public const string CONSECUTIVENUMBER_PROPERTYNAME = "ConsecutiveNumber";
        [PropertyName(CONSECUTIVENUMBER_PROPERTYNAME)]
            [ColumnInfo()]
        private Int32 _consecutiveNumber ;

        public const string GROUPID_PROPERTYNAME = "GroupId";
        // An empty Guid here means no group, as the Group property shows; any other value is used
        // as a key into the group cache.
        [PropertyName(GROUPID_PROPERTYNAME)]
            [ColumnInfo()]
        private Guid _groupId ;

        public const string SHORTDESCRIPTION_PROPERTYNAME = "ShortDescription";
        [PropertyName(SHORTDESCRIPTION_PROPERTYNAME)]
            [ColumnInfo()]
        private String _shortDescription ;

        public const string QUANTITY_PROPERTYNAME = "Quantity";
        [PropertyName(QUANTITY_PROPERTYNAME)]
            [ColumnInfo()]
        private Double _quantity ;

        public const string UNIT_PROPERTYNAME = "Unit";
        [PropertyName(UNIT_PROPERTYNAME)]
            [ColumnInfo()]
        private String _unit ;

        public const string PRICEPERUNIT_PROPERTYNAME = "PricePerUnit";
        [PropertyName(PRICEPERUNIT_PROPERTYNAME)]
            [ColumnInfo()]
        private Double _pricePerUnit ;

        public const string ISBILLED_PROPERTYNAME = "IsBilled";
        [PropertyName(ISBILLED_PROPERTYNAME)]
            [ColumnInfo()]
        private Boolean _isBilled ;

        public const string ISBILLABLE_PROPERTYNAME = "IsBillable";
        [PropertyName(ISBILLABLE_PROPERTYNAME)]
            [ColumnInfo()]
        private Boolean _isBillable ;

        // This ID, like the created-by and changed-by IDs, is resolved to a Contact object on
        // demand by the matching property further down.
        public const string PERFORMEDBYCONTACTID_PROPERTYNAME = "PerformedByContactId";
        [PropertyName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
            [ColumnInfo()]
        private Guid _performedByContactId ;

    public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
            [ColumnInfo()]
        private Guid _createdByContactId ;

        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
        [PropertyName(CREATEDDATE_PROPERTYNAME)]
            [ColumnInfo()]
        private DateTime _createdDate ;

        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";
        [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
            [ColumnInfo()]
        private Guid _changedByContactId ;

    public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";
        [PropertyName(CHANGEDDATE_PROPERTYNAME)]
            [ColumnInfo()]
        private DateTime _changedDate ;

        public const string SECONDARYPRICEPERUNIT_PROPERTYNAME = "SecondaryPricePerUnit";
        [PropertyName(SECONDARYPRICEPERUNIT_PROPERTYNAME)]
            [ColumnInfo()]
        private Double _secondaryPricePerUnit ;

        // Nullable, and the column allows null, so a position can exist without a provision date.
        public const string PROVISIONDATE_PROPERTYNAME = "ProvisionDate";
        [PropertyName(PROVISIONDATE_PROPERTYNAME)]
            [ColumnInfo(isAllowedToBeNull: true)]
        private DateTime? _provisionDate ;

    // Nullable string column; its property overrides a base member instead of using the notifying
    // setter pattern.
    public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
            [ColumnInfo(isAllowedToBeNull: true)]
        private String _lockedBySid ;

        // Declared as a nullable bool while IsArchived and IsRequest, which come from the same
        // project table, are plain bools.
        public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";
        [PropertyName(ISRECYCLED_PROPERTYNAME)]
            [ColumnInfo(isAllowedToBeNull: true)]
        private Boolean? _isRecycled ;

        public const string ISARCHIVED_PROPERTYNAME = "IsArchived";
        [PropertyName(ISARCHIVED_PROPERTYNAME)]
            [ColumnInfo()]
        private Boolean _isArchived ;

        public const string ISREQUEST_PROPERTYNAME = "IsRequest";
        [PropertyName(ISREQUEST_PROPERTYNAME)]
            [ColumnInfo()]
        private Boolean _isRequest ;

        // Comes from the budget table, not the position table, so it is only filled for rows read
        // through the view's joins.
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
            [ColumnInfo()]
        private Guid _projectId ;

    

        #endregion Fields

        #region Properties

    
        /// <summary>
        /// Unique identifier of this budget position
        /// </summary> 
			[FieldName("_budgetPositionId")]
        [PromptName(BUDGETPOSITIONID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: true)]
    public virtual Guid BudgetPositionId { 
			// Reads return the field directly; no cache or database access happens on read.
			get {return _budgetPositionId;}
			// The setter is private, so in C# only code inside this class can assign the key
			// through it.
			private set {
                // The old value is captured before assignment so both event arguments can carry
                // the before and after values.
                Guid oldValue = _budgetPositionId;
                
                // Notifications happen only for an attached object and only for a real change; a
                // detached object, or a write of the same value, just stores the field without any
                // event.
                if(IsAttached && oldValue != value)
                {
                    // The arguments carry the property name constant plus old and new values, so
                    // one handler can serve every property.
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(BUDGETPOSITIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    // A handler can veto the change by setting Cancel; the setter then returns
                    // before the field is written, so the old value stays and no changed event
                    // follows.
                    if (valueChangingArgs.Cancel) return;
                }

                // Assignment happens between the two notifications, so changing handlers still see
                // the old field value and changed handlers see the new one.
                _budgetPositionId = value;
                
                // The test is repeated rather than reused; since oldValue is still the captured
                // value, it gives the same result as the first test unless IsAttached changed
                // during the changing handlers.
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(BUDGETPOSITIONID_PROPERTYNAME, oldValue, value);
                    // Raised only after the field holds the new value, so a handler reading
                    // BudgetPositionId here gets the updated key.
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// ID of the parent budget which is containing this budget position
        /// </summary> 
			[FieldName("_budgetId")]
        [PromptName(BUDGETID_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Guid BudgetId { 
			get {return _budgetId;}
			// Same changing, store, changed sequence as BudgetPositionId, but this setter is
			// public.
			set {
                Guid oldValue = _budgetId;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(BUDGETID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    // Cancelling leaves _budgetId untouched, so the Budget parent link and this ID
                    // stay as they were.
                    if (valueChangingArgs.Cancel) return;
                }

                _budgetId = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(BUDGETID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// The ordinal position of the budget position
        /// </summary> 
			[FieldName("_ordinalPosition")]
        [PromptName(ORDINALPOSITION_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Int32 OrdinalPosition { 
			get {return _ordinalPosition;}
			// Any Int32 is stored; there is no range check, so negative or duplicate positions are
			// accepted here.
			set {
                Int32 oldValue = _ordinalPosition;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _ordinalPosition = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// A consecutive number in context of the project
        /// </summary> 
			[FieldName("_consecutiveNumber")]
        [PromptName(CONSECUTIVENUMBER_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Int32 ConsecutiveNumber { 
			get {return _consecutiveNumber;}
			// Like OrdinalPosition, the value is stored as given with no check for uniqueness
			// within the project.
			set {
                Int32 oldValue = _consecutiveNumber;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _consecutiveNumber = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// The identifier for the group into which this position will be categorized
        /// </summary> 
			[FieldName("_groupId")]
        [PromptName(GROUPID_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Guid GroupId { 
			get {return _groupId;}
			set {
                // Setting Guid.Empty is how a group is removed; the Group property then returns
                // null.
                Guid oldValue = _groupId;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                // Only the ID is stored; the Group property resolves it again on its next read.
                _groupId = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// The short description which will be used if no group is defined
        /// </summary> 
			[FieldName("_shortDescription")]
        [PromptName(SHORTDESCRIPTION_PROPERTYNAME)]
        [ColumnInfo(255)]
    public virtual String ShortDescription { 
			get {return _shortDescription;}
			set {
                String oldValue = _shortDescription;
                
                // String inequality compares content, so assigning an equal string in a new
                // instance raises no events, while going from null to an empty string counts as a
                // change.
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(SHORTDESCRIPTION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _shortDescription = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(SHORTDESCRIPTION_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// The quantity of this budget position
        /// </summary> 
			[FieldName("_quantity")]
        [PromptName(QUANTITY_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Double Quantity { 
			get {return _quantity;}
			set {
                Double oldValue = _quantity;
                
                // Double inequality follows IEEE rules: NaN never equals NaN, so writing NaN over
                // NaN still raises both notifications, while 0.0 and -0.0 compare equal and raise
                // none.
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(QUANTITY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _quantity = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(QUANTITY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// The unit of this budget position
        /// </summary> 
			[FieldName("_unit")]
        [PromptName(UNIT_PROPERTYNAME)]
        [ColumnInfo(50)]
    public virtual String Unit { 
			get {return _unit;}
			set {
                String oldValue = _unit;
                
                // Compared by content like ShortDescription; case differences such as "h" versus
                // "H" count as a change.
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(UNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _unit = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(UNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// The price per unit
        /// </summary> 
			[FieldName("_pricePerUnit")]
        [PromptName(PRICEPERUNIT_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Double PricePerUnit { 
			get {return _pricePerUnit;}
			set {
                Double oldValue = _pricePerUnit;
                
                // PricePerUnit and SecondaryPricePerUnit are stored independently; setting one
                // never touches the other.
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(PRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _pricePerUnit = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(PRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// Marks if this position is billed
        /// </summary> 
			[FieldName("_isBilled")]
        [PromptName(ISBILLED_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Boolean IsBilled { 
			get {return _isBilled;}
			set {
                Boolean oldValue = _isBilled;
                
                // IsBilled and IsBillable are separate flags with no rule tying them together in
                // this class.
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _isBilled = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// Marks if this position is billable
        /// </summary> 
			[FieldName("_isBillable")]
        [PromptName(ISBILLABLE_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Boolean IsBillable { 
			get {return _isBillable;}
			set {
                Boolean oldValue = _isBillable;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _isBillable = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// The unique ID of the contact which was performed the position
        /// </summary> 
			[FieldName("_performedByContactId")]
        [PromptName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Guid PerformedByContactId { 
			get {return _performedByContactId;}
			set {
                // Only the ID changes here; the cached PerformedBy contact is noticed as stale on
                // its next read because its ContactId no longer matches.
                Guid oldValue = _performedByContactId;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _performedByContactId = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// The ID of the contact which created this item.
        /// </summary> 
			[FieldName("_createdByContactId")]
        [PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Guid CreatedByContactId { 
			get {return _createdByContactId;}
			set {
                // Changing the ID makes the next CreatedBy read fetch a new contact, since the
                // getter compares the cached contact's ID with this value.
                Guid oldValue = _createdByContactId;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _createdByContactId = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// Date that specifies when the item was created.
        /// </summary> 
			[FieldName("_createdDate")]
        [PromptName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual DateTime CreatedDate { 
			get {return _createdDate;}
			set {
                DateTime oldValue = _createdDate;
                
                // DateTime equality compares ticks only, so a value that differs just in Kind, for
                // example the same ticks marked Utc instead of Local, raises no events and is not
                // stored.
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _createdDate = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// The ID of the contact who last changed this item.
        /// </summary> 
			[FieldName("_changedByContactId")]
        [PromptName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Guid ChangedByContactId { 
			get {return _changedByContactId;}
			set {
                // As with CreatedByContactId, the ChangedBy contact is re-resolved lazily after
                // this ID changes.
                Guid oldValue = _changedByContactId;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _changedByContactId = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// Date and time of the last change of this item.
        /// </summary> 
			[FieldName("_changedDate")]
        [PromptName(CHANGEDDATE_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual DateTime ChangedDate { 
			get {return _changedDate;}
			set {
                // Same tick-only comparison as CreatedDate; no value is set automatically here
                // when other properties change.
                DateTime oldValue = _changedDate;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _changedDate = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// The secondary price per unit
        /// </summary> 
			[FieldName("_secondaryPricePerUnit")]
        [PromptName(SECONDARYPRICEPERUNIT_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Double SecondaryPricePerUnit { 
			get {return _secondaryPricePerUnit;}
			set {
                Double oldValue = _secondaryPricePerUnit;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(SECONDARYPRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _secondaryPricePerUnit = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(SECONDARYPRICEPERUNIT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// Provision date for positions set as provisionable
        /// </summary> 
			[FieldName("_provisionDate")]
        [PromptName(PROVISIONDATE_PROPERTYNAME)]
        [ColumnInfo(isAllowedToBeNull: true)]
    public virtual DateTime? ProvisionDate { 
			get {return _provisionDate;}
			set {
                DateTime? oldValue = _provisionDate;
                
                // Nullable comparison treats two nulls as equal and null versus a date as
                // different, so clearing a set date raises events while clearing an already empty
                // one does not.
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROVISIONDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _provisionDate = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(PROVISIONDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// SID of the user locking this item
        /// </summary> 
			[FieldName("_lockedBySid")]
        [PromptName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(255, isAllowedToBeNull: true)]
		public override String LockedBySid
		{
			// Returns the raw field, which may be null when no one holds the lock.
			get { return _lockedBySid;}
			// Unlike the other properties, this setter writes the field directly: no changing or
			// changed notifications are raised and no handler can cancel the write.
			set { _lockedBySid = value; }
		}

    
        /// <summary>
        /// Item is in recycle bin
        /// </summary> 
			[FieldName("_isRecycled")]
        [PromptName(ISRECYCLED_PROPERTYNAME)]
        [ColumnInfo(isAllowedToBeNull: true)]
    public virtual bool? IsRecycled { 
			get {return _isRecycled;}
			set {
                // Three states are possible; going from null to false counts as a change and
                // raises both notifications.
                bool? oldValue = _isRecycled;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _isRecycled = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// Item is archived
        /// </summary> 
			[FieldName("_isArchived")]
        [PromptName(ISARCHIVED_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Boolean IsArchived { 
			get {return _isArchived;}
			set {
                // Plain bool, so a row read through the view always has true or false here.
                Boolean oldValue = _isArchived;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _isArchived = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// Item refers to a request
        /// </summary> 
			[FieldName("_isRequest")]
        [PromptName(ISREQUEST_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Boolean IsRequest { 
			get {return _isRequest;}
			set {
                // Same notifying pattern; the flag is a copy of a project column, and setting it
                // here changes only this object.
                Boolean oldValue = _isRequest;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _isRequest = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    
        /// <summary>
        /// ID of the outer project
        /// </summary> 
			[FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo()]
    public virtual Guid ProjectId { 
			get {return _projectId;}
			set {
                // Same notifying pattern; the value is taken from the budget row in the view.
                Guid oldValue = _projectId;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(valueChangingArgs);
                    if (valueChangingArgs.Cancel) return;
                }

                _projectId = value;
                
                if(IsAttached && oldValue != value)
                {
                    var valueChangedArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(valueChangedArgs);
                }
                }
        } 
    

        /// <summary>
        /// Gets the parent instance of view type <c>BudgetView</c>.
        /// </summary>
            [FieldName("_parent")]
            [MemberVisibility(Section.Object)]
        public BudgetView Budget {get { return this.Parent as BudgetView; } }

        /// <summary>
        /// Gets an instance of Contact that can be easily accessed by the property <see cref="CreatedByContactId"/>.
        /// </summary>  
            [MemberVisibility(Section.Collection)]
        public Contact CreatedBy
        {
          // The contact is loaded only on first read or when it no longer matches the ID;
          // otherwise the earlier lookup result is reused.
          get 
          {
            // A cached contact is reused only while its ContactId still equals CreatedByContactId;
            // after the ID changes, the next read fetches the matching contact again.
            if(_createdBy == null || !_createdBy.ContactId.Equals(CreatedByContactId))
            {
              // If the lookup yields null, _createdBy stays null and the next read repeats the
              // lookup.
              _createdBy = BusinessObjectCache.GetContactById(CreatedByContactId);
            }
   
            return _createdBy; 
          }
        }
        // Holds the last resolved contact; it carries no column attributes and only serves the
        // getter above.
        private Contact _createdBy;

        /// <summary>
        /// Gets an instance of Contact that can be easily accessed by the property <see cref="ChangedByContactId"/>.
        /// </summary>  
            [MemberVisibility(Section.Collection)]
        public Contact ChangedBy
        {
          get 
          {
            // Same staleness check as CreatedBy, here against ChangedByContactId.
            if(_changedBy == null || !_changedBy.ContactId.Equals(ChangedByContactId))
            {
              _changedBy = BusinessObjectCache.GetContactById(ChangedByContactId);
            }
   
            return _changedBy; 
          }
        }
        // Backing store for ChangedBy only.
        private Contact _changedBy;

        /// <summary>
        /// Gets an instance of Contact that can be easily accessed by the property <see cref="PerformedByContactId"/>.
        /// </summary>  
            [MemberVisibility(Section.Collection)]
        public Contact PerformedBy
        {
          get 
          {
            // Same staleness check, keyed on PerformedByContactId.
            if(_performedBy == null || !_performedBy.ContactId.Equals(PerformedByContactId))
            {
              _performedBy = BusinessObjectCache.GetContactById(PerformedByContactId);
            }
   
            return _performedBy; 
          }
        }
        // Backing store for PerformedBy only.
        private Contact _performedBy;

        /// <summary>
        /// Gets an instance of Group that can be easily accessed by the property <see cref="GroupId"/>.
        /// </summary>  
            [MemberVisibility(Section.Collection)]
        public Group Group
        {
          get 
          {
            // An empty Guid means no group is assigned, and no cache lookup is made. No group is
            // returned then.
            if(!default(Guid).Equals(_groupId))
            {
              // Unlike the contact properties, there is no reuse check: every read with a
              // non-empty ID goes to the Groups indexer again, so _group only holds the result of
              // the latest read.
              _group = BusinessObjectCache.Groups[_groupId];
            }
            else
            {
              // Clearing the field stops it from keeping a group from an earlier non-empty ID.
              _group = null;
            }
   
            return _group; 
          }
        }
        // Overwritten on every read of Group, so it never holds a stale group after a read.
        private Group _group;

        #region View Properties

        // Not serialized, so a deserialized instance starts with null here and the Cache getter
        // resolves a cache again on first use.
        [NonSerialized]
        private BusinessObjectViewCache _cache;

        /// <summary>
        /// Required cache object for view properties
        /// </summary>
        internal BusinessObjectViewCache Cache 
        {
            get
            {
                // The cache is resolved once per instance; later reads return the stored reference
                // even if the model's cache is replaced.
                if(_cache == null)
                {
                    var type = typeof (BudgetPositionView);
                    // The model's current cache is reused when it is a view cache; the as-cast
                    // yields null for any other cache type.
                    _cache = DataModel.Cache as BusinessObjectViewCache;
                    // A view cache built for another business object type is not reused, so only
                    // caches for this view type are shared.
                    if (_cache == null || _cache.BusinessObjectType != type)
                    {
                        // A fresh cache is built from this instance's IsRecycled and IsArchived
                        // values; another instance that later finds this cache on the model reuses
                        // it without comparing those flags.
                        _cache = new BusinessObjectViewCache(type, IsRecycled, IsArchived);
                        // Storing the cache on the model lets later instances sharing that
                        // DataModel find it through the checks above instead of building their
                        // own.
                        DataModel.Cache = _cache;
                    }
                }
                // Never null at this point: either a matching cache was found or a new one was
                // created.
                return _cache;
            }
        }
        #endregion
    
    #endregion Properties

        #region DataModel customized Expands

  	/// <summary>
		/// Gets a list of CustomExpand-objects. If this list has not been loaded yet, loading will be done so transparently.
		/// </summary> 
    public override IObserverList CustomExpands {
      get {
        // Once loaded, the list is kept for the life of the instance; later reads never reload it,
        // even if the view cache changes.
        if (_customExpands != null) return _customExpands;

        if (IsCreated) { // if just created no Database access is needed
          // New objects take the base implementation's list instead of filtering the view cache.
          _customExpands = base.CustomExpands;
        } else {
          // Matching is by ObjectId equal to this position's key; with no matches the result is an
          // empty list, not null, so the check at the top still stops a later reload.
          IEnumerable<CustomExpand> customExpands = Cache.CustomExpands.Where(customExpand => customExpand.ObjectId == BudgetPositionId);
          _customExpands = new BusinessObjectList<CustomExpand>(customExpands); // don't wanna access the query twice, so force immediate execution of it
        }
            
        // Both branches assign the field before this return, so callers get the same list object
        // on every later read.
        return _customExpands;
      }
    }
    
		#endregion
	}
}
