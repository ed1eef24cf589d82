/*
 * Represents one line of a budget as a persistable business object. Its columns are the attributed
 * private fields, each exposed through a property whose setter raises cancellable changing and
 * changed events while the object is attached. A position normally hangs under a Budget parent,
 * which supplies the budget type, date, project and numbering; amounts are derived from price and
 * quantity. The group, the contacts and the long description are fetched lazily through
 * BusinessObjectCache or the DataModel. Once SetBudgetPositionObserver gives the position an inner
 * business object, it becomes virtual: its property changes are mirrored onto that object and
 * locking is delegated to it. The conversion methods copy the IBudgetPosition properties by
 * reflection into preset positions or billed invoice positions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Positions sort by OrdinalPosition through the explicit IComparable implementation. One
	/// default grid layout and one column format set are shared statically by all instances.
	/// </summary>
	[Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(BudgetPosition), true)]
    [ExpandTableName("CustomExpand", typeof(BudgetPosition))]
	public class BudgetPosition : BusinessObjectBase, IBudgetPosition, IComparable<BudgetPosition>, PrineNex.Common.Windows.Outlook.UI.IRangeBusinessObject
	{
		#region Fields

		#region PropertyNames

		/// <summary>
		/// Each *_PROPERTYNAME constant is the string key used in the attributes, in the change
		/// event arguments and in the grid layout, so changing a constant changes the key
		/// everywhere it is referenced.
		/// </summary>
		public const string BUDGETPOSITIONID_PROPERTYNAME = "BudgetPositionId";

		/// <summary>
		/// Only this field's ColumnInfo takes true as its first argument. The value is a fresh Guid
		/// set by the parameterless constructor, and the matching property setter is private.
		/// </summary>
		[PropertyName(BUDGETPOSITIONID_PROPERTYNAME)]
		[ColumnInfo(true)]
		private Guid _budgetPositionId;

		public const string BUDGETID_PROPERTYNAME = "BudgetId";

		[PropertyName(BUDGETID_PROPERTYNAME)]
		[ColumnInfo(false)]
		private Guid _budgetId;

		public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";

		[PropertyName(ORDINALPOSITION_PROPERTYNAME)]
		[ColumnInfo(false)]
		private int _ordinalPosition;

		public const string CONSECUTIVENUMBER_PROPERTYNAME = "ConsecutiveNumber";

		[PropertyName(CONSECUTIVENUMBER_PROPERTYNAME)]
		[ColumnInfo(false)]
		private int _consecutiveNumber;

		public const string GROUPID_PROPERTYNAME = "GroupId";

		[PropertyName(GROUPID_PROPERTYNAME)]
		[ColumnInfo(false)]
		private Guid _groupId;

		public const string SHORTDESCRIPTION_PROPERTYNAME = "ShortDescription";

		[ColumnInfo(false)]
		[PropertyName(SHORTDESCRIPTION_PROPERTYNAME)]
		private string _shortDescription;

		public const string QUANTITY_PROPERTYNAME = "Quantity";

		[PropertyName(QUANTITY_PROPERTYNAME)]
		[ColumnInfo(false)]
		private double _quantity;

		public const string UNIT_PROPERTYNAME = "Unit";

		[ColumnInfo(false)]
		[PropertyName(UNIT_PROPERTYNAME)]
		private string _unit;

		public const string PRICEPERUNIT_PROPERTYNAME = "PricePerUnit";

		[PropertyName(PRICEPERUNIT_PROPERTYNAME)]
		[ColumnInfo(false)]
		private double _pricePerUnit;

		public const string ISBILLED_PROPERTYNAME = "IsBilled";

		[PropertyName(ISBILLED_PROPERTYNAME)]
		[ColumnInfo(false)]
		private bool _isBilled;

		public const string ISBILLABLE_PROPERTYNAME = "IsBillable";

		[PropertyName(ISBILLABLE_PROPERTYNAME)]
		[ColumnInfo(false)]
		private bool _isBillable;

		public const string PERFORMEDBYCONTACTID_PROPERTYNAME = "PerformedByContactId";

		[PropertyName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false)]
		private Guid _performedByContactId;

		/// <summary>
		/// PerformedByName, BudgetName, ChangedByName, CreatedByName and Amount have constants but
		/// no backing column field; their properties are computed from other members.
		/// </summary>
		public const string PERFORMEDBYNAME_PROPERTYNAME = "PerformedByName";

		public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

		[PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false)]
		private Guid _createdByContactId;

		public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";

		[PropertyName(CREATEDDATE_PROPERTYNAME)]
		[ColumnInfo(false)]
		private DateTime _createdDate;

		public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";

		[PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false)]
		private Guid _changedByContactId;

		public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";

		[PropertyName(CHANGEDDATE_PROPERTYNAME)]
		[ColumnInfo(false)]
		private DateTime _changedDate;

		public const string SECONDARYPRICEPERUNIT_PROPERTYNAME = "SecondaryPricePerUnit";

		[PropertyName(SECONDARYPRICEPERUNIT_PROPERTYNAME)]
		[ColumnInfo(false)]
		private double _secondaryPricePerUnit;

		public const string PROVISIONDATE_PROPERTYNAME = "ProvisionDate";

		/// <summary>
		/// ProvisionDate, LockedBySid and DescriptionId pass a second true to ColumnInfo, and their
		/// field types accept null.
		/// </summary>
		[PropertyName(PROVISIONDATE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private DateTime? _provisionDate;

		public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

		[ColumnInfo(false, true)]
		[PropertyName(LOCKEDBYSID_PROPERTYNAME)]
		private string _lockedBySid;

		public const string DESCRIPTIONID_PROPERTYNAME = "DescriptionId";

		[PropertyName(DESCRIPTIONID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private Guid? _descriptionId;

		public const string AMOUNT_PROPERTYNAME = "Amount";

		#endregion

		/// <summary>
		/// Cache of the group looked up by GroupId; the Group property overwrites it on every read.
		/// </summary>
		private Group _group;
		/// <summary>
		/// Cached contact that PerformedBy refetches whenever it is null or its ContactId no longer
		/// equals PerformedByContactId.
		/// </summary>
		private Contact _performedBy;
		/// <summary>
		/// A non-null value makes this a virtual position (IsVirtualPosition); it is set only by
		/// SetBudgetPositionObserver.
		/// </summary>
		private BusinessObject _innerBusinessObject;

		/// <summary>
		/// Plain flag with no effect inside this class beyond its property.
		/// </summary>
		private bool _isPresetPosition;

		public const string BUDGETNAME_PROPERTYNAME = "BudgetName";

		/// <summary>
		/// _createdBy and _changedBy follow the same refetch rule as _performedBy, keyed on
		/// CreatedByContactId and ChangedByContactId.
		/// </summary>
		private Contact _createdBy;
		private Contact _changedBy;

		public const string CHANGEDBYNAME_PROPERTYNAME = "ChangedByName";
		public const string CREATEDBYNAME_PROPERTYNAME = "CreatedByName";
		/// <summary>
		/// Lazy caches filled from the parent on the first read of ProjectName and ProjectNumber;
		/// they are refreshed later only while the stored value is still null.
		/// </summary>
		private string _projectName;
		private string _projectNumber;

		#region Formatfelder

		/// <summary>
		/// Static, so one layout instance and one format instance are built on first access and
		/// shared by every position.
		/// </summary>
		static private IQDataGridViewDefaultLayout _defaultLayout;
		static private IQDataGridViewFormat _formatColumns;

		#endregion

		#endregion

		#region Ctor/Factory

		/// <summary>
		/// Every new position gets its own id here, before any parent or property is set.
		/// </summary>
		public BudgetPosition()
		{
			_budgetPositionId = Guid.NewGuid();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the id exists before the parent is
		/// attached.
		/// </summary>
		public BudgetPosition(BusinessObject parent)
			: this()
		{
			SetParentBusinessObject(parent);
		}


		/// <summary>
		/// Deserialization path: the parameterless constructor is not chained, so no new id is
		/// generated, and the object is marked NotLoaded after the base constructor has run.
		/// </summary>
		public BudgetPosition(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ObjectState = BusinessObjectState.NotLoaded;
		}

		/// <summary>
		/// Creates a new GarraToPMModel on each call and asks it for a loader typed to
		/// BudgetPosition.
		/// </summary>
		static public BusinessObjectDataLoader<BudgetPosition> GetLoader()
		{
			return (new GarraToPMModel()).GetLoader<BudgetPosition>();
		}

		#endregion

		#region Properties and corresponding private fields

		[FieldName("_budgetPositionId")]
		[PromptName(BUDGETPOSITIONID_PROPERTYNAME)]
		[ColumnInfo(true)]
		public virtual Guid BudgetPositionId { 
			get { return _budgetPositionId; } 
			// Setter pattern shared by the column properties. Events fire only when the object is
			// attached and the value actually differs. If a PropertyValueChanging handler sets
			// Cancel, the setter returns before the field is written, so the field keeps its old
			// value and no PropertyValueChanged is raised. While detached, the value is stored
			// silently. This setter is private, so outside code cannot assign the id through the
			// property.
			private set { 
				Guid oldValue = _budgetPositionId;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(BUDGETPOSITIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				// The field is written between the two events, so Changing handlers still read the
				// old value through the getter and Changed handlers read the new one.
				_budgetPositionId = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(BUDGETPOSITIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_budgetId")]
		[PromptName(BUDGETID_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual Guid BudgetId { 
			get { return _budgetId; } 
			// The Budget constructor assigns this from the parent budget's BudgetId; NewDefault
			// takes it as a parameter.
			set { 
				Guid oldValue = _budgetId;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(BUDGETID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_budgetId = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(BUDGETID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_ordinalPosition")]
		[PromptName(ORDINALPOSITION_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual int OrdinalPosition { 
			get { return _ordinalPosition; } 
			// Drives sorting through CompareTo; ToInvoicePosition sets it to 0 on the copy.
			set { 
				int oldValue = _ordinalPosition;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_ordinalPosition = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_consecutiveNumber")]
		[PromptName("ConsecutiveNumber")]
		[ColumnInfo(false)]
		public virtual int ConsecutiveNumber { 
			get { return _consecutiveNumber; } 
			// ToInvoicePosition resets this to 0 on the copy it creates.
			set { 
				int oldValue = _consecutiveNumber;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_consecutiveNumber = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CONSECUTIVENUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_groupId")]
		[PromptName(GROUPID_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual Guid GroupId { 
			get { return _groupId; } 
			// Guid.Empty means no group: Group then returns null, GroupName returns an empty
			// string and both standard-price checks return false.
			set { 
				Guid oldValue = _groupId;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_groupId = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(GROUPID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_shortDescription")]
		[PromptName(SHORTDESCRIPTION_PROPERTYNAME)]
		[ColumnInfo(false, false, 255)]
		public virtual string ShortDescription { 
			get { return _shortDescription; } 
			// Also the result of ToString; NewDefault seeds it with "New".
			set { 
				string oldValue = _shortDescription;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(SHORTDESCRIPTION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_shortDescription = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(SHORTDESCRIPTION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_quantity")]
		[PromptName(QUANTITY_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual double Quantity { 
			get { return _quantity; } 
			// Multiplied by both prices in PurchaseAmount and DispositionAmount.
			set { 
				double oldValue = _quantity;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(QUANTITY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_quantity = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(QUANTITY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_unit")]
		[PromptName(UNIT_PROPERTYNAME)]
		[ColumnInfo(false, false, 50)]
		public virtual string Unit { 
			get { return _unit; } 
			set { 
				string oldValue = _unit;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(UNIT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_unit = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(UNIT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_pricePerUnit")]
		[PromptName(PRICEPERUNIT_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual double PricePerUnit { 
			get { return _pricePerUnit; } 
			// Purchase price per unit. UpdateFromGroup sets it from the group's PurchasePrice, and
			// IsPurchaseStandardPrice compares it back against that price.
			set { 
				double oldValue = _pricePerUnit;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PRICEPERUNIT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_pricePerUnit = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PRICEPERUNIT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_isBilled")]
		[PromptName(ISBILLED_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual bool IsBilled { 
			get { return _isBilled; } 
			// Together with IsBillable this flag encodes State. Setting the flags directly
			// bypasses State's mapping, so billed-but-not-billable is possible and reads back as
			// Billed.
			set { 
				bool oldValue = _isBilled;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_isBilled = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(ISBILLED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_isBillable")]
		[PromptName(ISBILLABLE_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual bool IsBillable { 
			get { return _isBillable; } 
			set { 
				bool oldValue = _isBillable;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_isBillable = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(ISBILLABLE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_performedByContactId")]
		[PromptName(PERFORMEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual Guid PerformedByContactId { 
			get { return _performedByContactId; } 
			// Init fills this from Contact.CurrentContact when one exists; changing it makes
			// PerformedBy refetch on its next read.
			set { 
				Guid oldValue = _performedByContactId;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_performedByContactId = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PERFORMEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_createdByContactId")]
		[PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual Guid CreatedByContactId { 
			get { return _createdByContactId; } 
			set { 
				Guid oldValue = _createdByContactId;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_createdByContactId = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_createdDate")]
		[PromptName(CREATEDDATE_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual DateTime CreatedDate { 
			get { return _createdDate; } 
			// NewDefault and ToInvoicePosition set this to DateTime.Now, which is local time.
			set { 
				DateTime oldValue = _createdDate;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_createdDate = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_changedByContactId")]
		[PromptName(CHANGEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual Guid ChangedByContactId { 
			get { return _changedByContactId; } 
			set { 
				Guid oldValue = _changedByContactId;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_changedByContactId = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_changedDate")]
		[PromptName(CHANGEDDATE_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual DateTime ChangedDate { 
			get { return _changedDate; } 
			set { 
				DateTime oldValue = _changedDate;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_changedDate = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_secondaryPricePerUnit")]
		[PromptName(SECONDARYPRICEPERUNIT_PROPERTYNAME)]
		[ColumnInfo(false)]
		public virtual double SecondaryPricePerUnit { 
			get { return _secondaryPricePerUnit; } 
			// Disposition price per unit, used by DispositionAmount. UpdateFromGroup falls back to
			// the purchase price when the group has no disposition price.
			set { 
				double oldValue = _secondaryPricePerUnit;
				
				// Raise PropertyValueChanging event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs changingArgs = new BusinessObjectPropertyValueChangingEventArgs(SECONDARYPRICEPERUNIT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(changingArgs);
					if (changingArgs.Cancel)
						return;
				}

				_secondaryPricePerUnit = value;
				
				// Raise PropertyValueChanged event.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs changedArgs = new BusinessObjectPropertyValueChangedEventArgs(SECONDARYPRICEPERUNIT_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(changedArgs);
				}
			} 
		} 

		[FieldName("_provisionDate")]
		[PromptName(PROVISIONDATE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual DateTime? ProvisionDate
		{
			get { return _provisionDate; }
		    // Nullable comparison: changing null to a date or a date to null counts as a change,
		    // while null to null does not. GetCostBenifitDate treats null as absent and falls back
		    // to the budget date or the current time.
		    set {
		        DateTime? oldValue = _provisionDate;

		        if (IsAttached && oldValue != value)
		        {
		            var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROVISIONDATE_PROPERTYNAME, oldValue, value);

                    OnPropertyValueChanging(changingArgs);
		            if (changingArgs.Cancel)
		                return;
		        }

                _provisionDate = value;

		        if (IsAttached && oldValue != value)
		        {
		            var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PROVISIONDATE_PROPERTYNAME, oldValue, value);

		            OnPropertyValueChanged(changedArgs);
		        }
		    }
		} 

		[FieldName("_lockedBySid")]
		[PromptName(LOCKEDBYSID_PROPERTYNAME)]
		[ColumnInfo(false, true, 255)]
		public override string LockedBySid
		{
			// Unlike the other column properties, this override raises no change events and cannot
			// be cancelled.
			get { return _lockedBySid; }
			set { _lockedBySid = value; }
		}

		[FieldName("_descriptionId")]
		[PromptName(DESCRIPTIONID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual Guid? DescriptionId
		{
			get { return _descriptionId; }
		    // Points at the Description record behind the long-description properties;
		    // InnerDescription and CopyDescription reassign it when they create or copy that
		    // record.
		    set {
		        Guid? oldValue = _descriptionId;

		        if (IsAttached && oldValue != value)
		        {
		            var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);

		            OnPropertyValueChanging(changingArgs);
		            if (changingArgs.Cancel)
		                return;
		        }

		        _descriptionId = value;

		        if (IsAttached && oldValue != value)
		        {
		            var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);

		            OnPropertyValueChanged(changedArgs);
		        }
		    }
		} 
        
		#endregion

		#region innere Group/Budget-Zuordnung

		//Ctor.
		public BudgetPosition(Budget parent)
			: this()
		{
			// The parent must be non-null, because its BudgetId is read right after it is
			// attached.
			SetParentBusinessObject(parent);
			BudgetId = parent.BudgetId;
		}

		/// <summary>
		/// Builds a position whose audit fields are stamped with the given contact and the current
		/// local time. It is billable and unbilled, with an empty Unit and a provision date of now.
		/// Prices and quantity stay at zero, and no parent is passed to the constructor.
		/// </summary>
		public static BudgetPosition NewDefault(Guid contactId, Guid groupId, Guid budgetId)
		{
			var budgetPosition = new BudgetPosition
				{
					BudgetId = budgetId,
					ShortDescription = "New",
					ChangedByContactId = contactId,
					CreatedByContactId = contactId,
					CreatedDate = DateTime.Now,
					ChangedDate = DateTime.Now,
					GroupId = groupId,
					IsBillable = true,
					IsBilled = false,
					Unit = "",
					ProvisionDate = DateTime.Now
				};
			return budgetPosition;
		}

		public static BudgetPosition NewDefault(Guid contactId, Group group, Budget budget)
		{
			// Ids are copied into the new position first; UpdateFromGroup then takes the prices
			// from the group.
			var budgetPosition = NewDefault(contactId, group.GroupId, budget.BudgetId);
			UpdateFromGroup(budgetPosition, group, budget);
			return budgetPosition;
		}

		/// <summary>
		/// group.PurchasePrice must have a value, since reading .Value on a null nullable throws
		/// InvalidOperationException. Example: PurchasePrice 30 and DispositionPrice null give
		/// PricePerUnit 30 and SecondaryPricePerUnit 30; with DispositionPrice 45 the secondary
		/// price becomes 45.
		/// </summary>
		public static void UpdateFromGroup(BudgetPosition bp, Group group, Budget budget)
		{
			bp.PricePerUnit = group.PurchasePrice.Value;
			bp.SecondaryPricePerUnit = group.DispositionPrice ?? group.PurchasePrice.Value;
		}

		#endregion

		#region Langbeschreibung

		/// <summary>
		/// Lazily resolves the long description. For an object that is not newly created, it
		/// queries the DataModel by DescriptionId. If nothing is found, or the object is new, it
		/// creates a Description, points DescriptionId at it and adds it to the DataModel. The
		/// result is kept in _innerDescription so later reads skip the query, which means merely
		/// reading a LongDescription property can create and register a new record.
		/// </summary>
		public override Description InnerDescription
		{
			get
			{
				if (_innerDescription == null)
				{
					if (IsCreated == false)
						_innerDescription = DataModel.GetQueryable<Description>().FirstOrDefault(d => d.DescriptionId == DescriptionId);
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

		/// <summary>
		/// The three LongDescription properties read and write the same InnerDescription in HTML,
		/// RTF and plain-text form, so any access may trigger the lazy creation above.
		/// </summary>
		[MemberVisibility(Section.Hidden)]
		public string LongDescriptionHTML
		{
			get { return InnerDescription.TextHTML; }
			set { InnerDescription.TextHTML = value; }
		}

		[MemberVisibility(Section.ExportToPreview)]
		public string LongDescriptionRTF
		{
			get { return InnerDescription.TextRTF; }
			set { InnerDescription.TextRTF = value; }
		}

		[PromptName("LongDescription")]
		[MemberVisibility(Section.MsWordExport | Section.Print)]
		public string LongDescription
		{
			get
			{
				return InnerDescription.Text;
			}
			set
			{
				InnerDescription.Text = value;
			}
		}
		#endregion

		#region Business Object Observer

        /// <summary>
        /// Makes this position virtual and starts mirroring its own property changes onto
        /// businessObject. Each call adds another subscription, so calling it twice runs the
        /// handler twice per change.
        /// </summary>
        public void SetBudgetPositionObserver(BusinessObject businessObject)
        {
            _innerBusinessObject = businessObject;
            PropertyValueChanged += BudgetPosition_PropertyValueChanged;
        }

        /// <summary>
        /// Copies each changed property onto the inner object by name via reflection; properties
        /// that the inner type lacks or cannot write are skipped without error.
        /// </summary>
        void BudgetPosition_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            if (InnerBusinessObject != null)
            {
                var targetType = InnerBusinessObject.GetType();
                PropertyInfo property = null;

                try
                {
                    // GetProperty(name) throws AmbiguousMatchException when the inner type has
                    // more than one property with that name. The fallback then picks the one whose
                    // type is the runtime type of the new value.
                    property = targetType.GetProperty(e.PropertyName);
                }
                catch (Exception)
                {
                    Type vartype = e.NewValue.GetType();
                    property = targetType.GetProperty(e.PropertyName, vartype);
                }

                if (property != null && property.CanWrite)
                {
                    // The value is assigned as is, without conversion, so the inner property's
                    // type must accept it.
                    property.SetValue(InnerBusinessObject, e.NewValue, null);
                }
            }
        }
		
		#endregion

		#region IGarraToBusinessObject Members

		public BusinessObject InnerBusinessObject
        {
            get { return _innerBusinessObject; }
        }

        /// <summary>
        /// A virtual position reports itself as Unmapped.
        /// </summary>
        public override bool Unmapped
        {
            get{return IsVirtualPosition;}
        }

		/// <summary>
		/// A virtual position takes its lock state from its inner object rather than from its own
		/// base state.
		/// </summary>
		public override bool IsLocked
		{
			get
			{
                if (IsVirtualPosition)
                    return InnerBusinessObject.IsLocked;
			    return base.IsLocked;
			}
		}
		#endregion

		public bool IsPresetPosition
		{
			get { return _isPresetPosition; }
			set { _isPresetPosition = value; }
		}

        /// <summary>
        /// Einkaufsbetrag bei Einkaufsbudgets, sonst Verkaufsbetrag.
        /// </summary>
		[PromptName("Amount")]
		[MemberVisibility(Section.ExpandedViewForm | Section.ExpandedView)]
		public double Amount
		{
            get
            {
                // Example: PricePerUnit 12.5, SecondaryPricePerUnit 20 and Quantity 4 give 50 for
                // a purchase budget and 80 otherwise. This getter requires a Budget parent, unlike
                // BudgetName, which checks for null.
                if (Budget.IsPurchaseBudget)
                    return PurchaseAmount;
                else
                    return DispositionAmount;
            }
		}


		[PromptName(BUDGETNAME_PROPERTYNAME, BUDGETNAME_PROPERTYNAME)]
		public string BudgetName
		{
		    get
		    {
                if (Budget != null)
					return Budget.Name;
                return string.Empty;
		    }
		}

		[MemberVisibility(Section.ExpandedViewForm | Section.ExpandedView)]
		public double PurchaseAmount
		{
            get
            {
                return PricePerUnit * Quantity;
            }
		}

		[MemberVisibility(Section.ExpandedViewForm | Section.ExpandedView)]
		public double DispositionAmount
		{
            get
            {
                return SecondaryPricePerUnit * Quantity;
            }
		}

		/// <summary>
		/// Reloaded from the cache on every read while GroupId is set; with an empty GroupId null
		/// is returned.
		/// </summary>
		public Group Group
		{
			get
			{
				Guid emptyId = Guid.Empty;
                // Guid.Empty is tested explicitly, so no cache lookup is attempted for an unset
                // group.
                if (!emptyId.Equals(GroupId))
                    _group = BusinessObjectCache.Groups[GroupId];
                else
                    _group = null;
		
				return _group;
			}
		}

		[MemberVisibility(Section.ExpandedViewForm | Section.EmailBody)]
		public Contact PerformedBy
		{
			get
			{
				// Refetches when nothing is cached or when PerformedByContactId has changed since
				// the last read; PerformedByName checks the result for null.
				if (_performedBy == null || _performedBy.ContactId != PerformedByContactId)
					_performedBy = BusinessObjectCache.GetContactById(PerformedByContactId);
			    return _performedBy;
			}
		}

		[PromptName(PERFORMEDBYNAME_PROPERTYNAME)]
		[MemberVisibility(Section.ExpandedViewForm | Section.EmailBody)]
		public string PerformedByName
		{
		    get
		    {
                if (PerformedBy != null && PerformedBy.DisplayName != null)
					return PerformedBy.DisplayName;
                return string.Empty;
		    }
		}

	    [PromptName("GroupName")]
		[MemberVisibility(Section.ExpandedViewForm | Section.EmailBody)]
		public string GroupName
		{
		    get
		    {
                if (Group != null)
		            return Group.Name;
                return string.Empty;
		    }
		}

		public BudgetPositionState State
		{
			get
			{
				// IsBilled is tested first, so IsBilled true with IsBillable false still reads as
				// Billed; only an unbilled position with IsBillable false reads as NotBillable.
				if (IsBilled)
					return BudgetPositionState.Billed;
                if (IsBillable == false)
                    return BudgetPositionState.NotBillable;

                return BudgetPositionState.NotBilled;
			}
			set
			{
				// Each state writes both flags, so reading State back yields the same state; any
				// other enum value gets the NotBilled flags. The two assignments raise separate
				// change events.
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
					default:
                        IsBillable = true;
                        IsBilled = false;
						break;
				}
			}
		}

		public bool IsVirtualPosition
		{
			// Derived only from the observer link, so there is no separate flag to keep in sync.
			get{ return _innerBusinessObject != null; }
		}

	    public bool IsPurchaseStandardPrice
	    {
	        get
	        {
                // PricePerUnit is compared with the group's nullable PurchasePrice by exact double
                // equality; a null group price, or no group at all, yields false.
                if(Group != null)
                    return PricePerUnit == Group.PurchasePrice;
		        return false;
	        }
	    }

        public bool IsDispositionStandardPrice
	    {
	        get
	        {
                // Same rule as IsPurchaseStandardPrice, applied to SecondaryPricePerUnit and the
                // group's DispositionPrice.
                if (Group != null)
                    return SecondaryPricePerUnit == Group.DispositionPrice;
                return false;
	        }
	    }


        [PromptName("ConsecutiveNumberBudget")]
        [MemberVisibility(Section.ExpandedViewForm | Section.ExpandedView)]
        public int ConsecutiveNumberBudget
        {
            // Reads the parent budget's own consecutive number, so it requires a Budget parent.
            get { return Budget.ConsecutiveNumber; }
        }

		/// <summary>
		/// On MySQL and SQLite, an empty or null Unit is replaced with a single space before the
		/// base save logic runs; other database types store it unchanged.
		/// </summary>
		public override void OnSaving()
		{
		    if (string.IsNullOrEmpty(Unit))
		    {
                switch (DataModel.DataConfiguration.DbType)
                {
                    case DBMSType.MySQL:
                    case DBMSType.SQLite:
                        Unit = " ";
                        break;
                }
            }

            base.OnSaving();
        }

        /// <summary>
        /// After the base copy, a BudgetPosition source also passes on its cached performer, and
        /// this position receives its own copy of the description record.
        /// </summary>
        public override void CopyHook<T>(T sourceObject)
        {
            base.CopyHook(sourceObject);

            if(sourceObject is BudgetPosition)
            {
                _performedBy = (sourceObject as BudgetPosition).PerformedBy;
                CopyDescription(sourceObject as BudgetPosition);
            }
        }

        /// <summary>
        /// Reading sourcePosition.InnerDescription may itself create a description on the source
        /// first. The copy is added to this object's DataModel, and DescriptionId is set from the
        /// copy, so this position refers to the copy rather than to the source's record.
        /// </summary>
        void CopyDescription(BudgetPosition sourcePosition)
        {
            _innerDescription = sourcePosition.InnerDescription.Copy<Description>();
            DataModel.Add(_innerDescription);
            DescriptionId = _innerDescription.DescriptionId;
        }

        /// <summary>
        /// Virtual positions lock the inner object instead of themselves. Otherwise, if the
        /// project's permission disallows budget changes, the method returns without locking; when
        /// there is no project, the base lock runs.
        /// </summary>
        protected override void LockObject()
        {
            if (IsVirtualPosition)
            {
                InnerBusinessObject.Lock();
                return;
            }

			if (Project != null && !Project.Permission.BudgetModifyAllowed)
                return;
            
            base.LockObject();
        }

        /// <summary>
        /// Mirrors LockObject for virtual positions; unlocking has no permission check.
        /// </summary>
        protected override void UnlockObject()
        {
            if (IsVirtualPosition)
            {
                InnerBusinessObject.Unlock();
                return;
            }
            base.UnlockObject();
        }

        /// <summary>
        /// Every position uses the same budget icon, resized to the requested size.
        /// </summary>
        public override Image GetMemberIcon(Size size)
        {
            return ImageUtils.ResizeImage(Resources.BusinessObjectIcons.budget_icon, size, true);
        }

        public override string ToString()
        {
            return ShortDescription;
        }

        [MemberVisibility(Section.ExpandedViewForm | Section.EmailBody)]
        public Contact CreatedBy
        {
            get
            {
                // Same refetch rule as PerformedBy, keyed on CreatedByContactId.
                if (_createdBy == null || _createdBy.ContactId.Equals(CreatedByContactId) == false)
                    _createdBy = BusinessObjectCache.GetContactById(CreatedByContactId);
                return _createdBy;
            }
        }

        [MemberVisibility(Section.ExpandedViewForm | Section.EmailBody)]
        public Contact ChangedBy
        {
            get
            {
                if (_changedBy == null || _changedBy.ContactId.Equals(ChangedByContactId) == false)
                    _changedBy = BusinessObjectCache.GetContactById(ChangedByContactId);
                return _changedBy;
            }
        }

        [PromptName(CHANGEDBYNAME_PROPERTYNAME)]
        [MemberVisibility(Section.ExpandedViewForm | Section.EmailBody)]
        public string ChangedByName
        {
            get
            {
                // Returns the display name as stored, which may be null, whereas PerformedByName
                // maps a null display name to an empty string.
                if (ChangedBy != null )
                    return ChangedBy.DisplayName;
                return "";
            }
        }

        [PromptName(CREATEDBYNAME_PROPERTYNAME)]
        [MemberVisibility(Section.ExpandedViewForm | Section.EmailBody)]
        public string CreatedByName
        {
            get
            {
                if (CreatedBy != null )
                    return CreatedBy.DisplayName;
                return "";
            }
        }

        [MemberVisibility(Section.AllFormular)]
        public string ProjectName
        {
            get 
            {
                // Cached after the first non-null result, so a later change of parent is not
                // reflected here.
                if (_projectName == null)
                    _projectName = GetParentBusinessObjectName();
                return _projectName;
            }
        }

        [MemberVisibility(Section.AllFormular)]
        public string ProjectNumber
        {
            get 
            {
                if (_projectNumber == null)
                    _projectNumber = GetParentBusinessObjectNumber();
                return _projectNumber;
            }
        }

	    public Budget Budget
	    {
            // Null when there is no parent or the parent is not a Budget. BudgetName and Project
            // handle that case, while Amount and ConsecutiveNumberBudget require a Budget parent.
            get { return Parent as Budget; }
	    }

		// ReSharper disable once InconsistentNaming
		public Project Project
		{
			get
			{
				if (Budget == null)
					return null;

				return Budget.Project;
			}
		}
        
        /// <summary>
        /// Runs base initialisation first, then sets the billing defaults and a single-space Unit.
        /// The performer defaults to the current contact only when one is set.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            IsBillable = true;
            IsBilled = false;
            Unit = " ";

            if (Contact.CurrentContact != null)
                PerformedByContactId = Contact.CurrentContact.ContactId;
        }

        /// <summary>
        /// Copies every property declared on IBudgetPosition by name from this object into a new
        /// PresetPosition, skipping names the target cannot write or this object cannot read.
        /// Nothing outside those properties is carried over, such as the description or custom
        /// expands.
        /// </summary>
        public PresetPosition ToPresetPosition()
        {
		    var pos = new PresetPosition();

		    //--- Über IBudgetPosition

            Type structType = (typeof(IBudgetPosition));
		    Type t1 = pos.GetType();
			Type t2 = GetType();

		    // GetProperties on an interface type returns only the members declared on that
		    // interface, not those of interfaces it inherits.
		    foreach (PropertyInfo property in structType.GetProperties())
		    {
			    PropertyInfo newObjPropInfo = t1.GetProperty(property.Name);
				PropertyInfo origObjPropInfo = t2.GetProperty(property.Name);

				if (newObjPropInfo != null && newObjPropInfo.CanWrite && origObjPropInfo != null && origObjPropInfo.CanRead)
			    {
					object newValue = origObjPropInfo.GetValue(this, null);
					newObjPropInfo.SetValue(pos, newValue, null);
			    }    
		    }

		    return pos;
		}

        /// <summary>
        /// Builds a new billed position from this one. IBudgetPosition properties are copied as in
        /// ToPresetPosition, the audit fields are restamped with the current contact and time,
        /// State is forced to Billed, and both numbers are reset to 0. Contact.CurrentContact must
        /// be set, because its ContactId is read.
        /// </summary>
        public BudgetPosition ToInvoicePosition()
        {
            var performingContact = Contact.CurrentContact;
            var invoicePosition = new BudgetPosition();

            //--- Über IBudgetPosition

            Type structType = (typeof(IBudgetPosition));
            Type t1 = invoicePosition.GetType();
            Type t2 = GetType();

            foreach (PropertyInfo property in structType.GetProperties())
            {
                PropertyInfo newObjPropInfo = t1.GetProperty(property.Name);
                PropertyInfo origObjPropInfo = t2.GetProperty(property.Name);

                if (newObjPropInfo != null && newObjPropInfo.CanWrite && origObjPropInfo != null && origObjPropInfo.CanRead)
                {
                    var newValue = origObjPropInfo.GetValue(this, null);
                    newObjPropInfo.SetValue(invoicePosition, newValue, null);
                }
            }

            invoicePosition.CreatedDate = DateTime.Now;
            invoicePosition.ChangedDate = DateTime.Now;
            // Sets both IsBillable and IsBilled to true, whatever this position's own flags are.
            invoicePosition.State = BudgetPositionState.Billed;
            invoicePosition.CreatedByContactId = performingContact.ContactId;
            invoicePosition.ChangedByContactId = performingContact.ContactId;
            invoicePosition.ConsecutiveNumber = 0;
            invoicePosition.OrdinalPosition = 0; // Get the position 0 to be on the top of the budget list

            // CustomColumns
            if (CustomExpands != null)
            {
                foreach (ICustomExpand customExpander in CustomExpands)
                {
                    var copyCustomExpand = customExpander.CopyCustomExpand();
                    // Each copied custom expand gets this source position's PrimaryKeyValue as its
                    // ObjectId before being added to the new position's collection.
                    copyCustomExpand.ObjectId = PrimaryKeyValue;
                    invoicePosition.CustomExpands.Add(copyCustomExpand);
                }
            }
            

            return invoicePosition;
        }

	    /// <summary>
	    /// With a Budget parent, a missing ProvisionDate or an ActualRevenues budget yields the
	    /// budget date; otherwise the provision date is used, and without both budget and provision
	    /// date the current time is returned. Example: date set on an ActualRevenues budget gives
	    /// BudgetDate; date set on another budget type gives ProvisionDate; no budget and no date
	    /// gives now.
	    /// </summary>
	    public virtual DateTime GetCostBenifitDate()
	    {
            if (Budget != null)
            {
				if (ProvisionDate  == null || Budget.Type == BudgetTypes.ActualRevenues)
                {
                return Budget.BudgetDate;
            }
        }
            
			if (ProvisionDate == null)
				return DateTime.Now;

			return (DateTime)ProvisionDate;
	    }

	    /// <summary>
	    /// A null argument sorts before this position (the result is 1). Otherwise ordering is by
	    /// OrdinalPosition alone, so positions with equal ordinals compare as 0.
	    /// </summary>
	    int IComparable<BudgetPosition>.CompareTo(BudgetPosition obj)
		{
			if (obj == null)
				return 1;

            return OrdinalPosition.CompareTo(obj.OrdinalPosition);
        }
        /// <summary>
        /// The Amount column refers to the computed Amount property through its constant; the
        /// layout is filled only on the first read.
        /// </summary>
        public static IQDataGridViewDefaultLayout DefaultLayout
        {
            get
            {
                if (_defaultLayout == null)
                {
                    _defaultLayout = new IQDataGridViewDefaultLayout();
                    _defaultLayout.AddDefaultColumn(ORDINALPOSITION_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(SHORTDESCRIPTION_PROPERTYNAME, 100);
                    _defaultLayout.AddDefaultColumn(UNIT_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(QUANTITY_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(PRICEPERUNIT_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(SECONDARYPRICEPERUNIT_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(AMOUNT_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(ISBILLABLE_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(ISBILLED_PROPERTYNAME, 20);
                }

                return _defaultLayout;
            }
        }

        /// <summary>
        /// Both prices and Amount are formatted as currency and the three dates as dates; no
        /// explicit format is added for any other column.
        /// </summary>
        public static IQDataGridViewFormat FormatColumns
        {
            get
            {
                if (_formatColumns == null)
                {
                    _formatColumns = new IQDataGridViewFormat();
                    _formatColumns.AddColumnFormat(PRICEPERUNIT_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(SECONDARYPRICEPERUNIT_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(AMOUNT_PROPERTYNAME, ColumnFormats.Currency);
                    _formatColumns.AddColumnFormat(CREATEDDATE_PROPERTYNAME, ColumnFormats.Date);
                    _formatColumns.AddColumnFormat(CHANGEDDATE_PROPERTYNAME, ColumnFormats.Date);
                    _formatColumns.AddColumnFormat(PROVISIONDATE_PROPERTYNAME, ColumnFormats.Date);

                }
                return _formatColumns;
            }
        }

        /// <summary>
        /// These range values are computed from the current time on each read rather than stored;
        /// the start lies two days before now.
        /// </summary>
        DateTime PrineNex.Common.Windows.Outlook.UI.IRangeBusinessObject.ProjectPlannedStartDate
        {
            get { return DateTime.Now.AddDays(-2d); }
        }

        DateTime PrineNex.Common.Windows.Outlook.UI.IRangeBusinessObject.ProjectPlannedEndDate
        {
            get {
				// Falls back to seven days from now when there is no project or the project has no
				// planned end date.
				if (Project == null || !Project.PlannedEndDate.HasValue)
					return DateTime.Now.AddDays(7d);
				
				return Project.PlannedEndDate.Value;
            }
        }

        DateTime PrineNex.Common.Windows.Outlook.UI.IRangeBusinessObject.PlanningStartDate
        {
            // The planning window runs from now to one day later on every read.
            get { return DateTime.Now; }
        }

        DateTime PrineNex.Common.Windows.Outlook.UI.IRangeBusinessObject.PlanningEndDate
        {
            get { return DateTime.Now.AddDays(1d); }
        }
    }

}
