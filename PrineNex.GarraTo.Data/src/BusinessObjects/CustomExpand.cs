/*
 * Holds one custom value record, keyed by its own Guid and linked to a definition in the cache
 * through CustomExpandDefaultId, plus a required ObjectId column. The value lives in typed
 * nullable columns, and the definition's Type decides which column GetValue, SetValue and
 * ApplyValues read or write: String and List share StringValue, while Decimal and Currency share
 * DecimalValue. Every column and navigation setter raises a cancellable changing event and then a
 * changed event while the object is attached. Init wires the changed event so that a persisted
 * parent updates its change information. Display name, ordering and the expand object name all
 * come from the cached definition.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Resources;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Resources;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// A persisted row whose primary key is CustomExpandId; the ColumnInfo-tagged fields describe
	/// its columns, while the view fields and the cached definition carry no ColumnInfo.
	/// </summary>
	[Serializable()]
    [DoNotObfuscateType]
    [TableInfo(typeof(CustomExpand))]
	public class CustomExpand : BusinessObjectBase, ICustomExpand, ICustomExpandDefault, IBusinessObject, IComparable
	{
		#region Constructor

		/// <summary>
		/// Assigns a fresh Guid so each new instance has a non-empty primary key before it is
		/// saved; the other Guid columns stay Guid.Empty until they are set.
		/// </summary>
		public CustomExpand()
		{
			_customExpandId = Guid.NewGuid();
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so the new Guid exists before the parent
		/// is attached through SetParentBusinessObject.
		/// </summary>
		public CustomExpand(BusinessObject parent)
			: this()
		{
			this.SetParentBusinessObject(parent);
		}

		/// <summary>
		/// Deserialization path: it does not chain to this(), so no new Guid is generated here, and
		/// the object is marked New after the base constructor has run.
		/// </summary>
		public CustomExpand(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ObjectState = BusinessObjectState.New;
		}

		#endregion

		/// <summary>
		/// Creates a new GarraToPMModel on each call and asks it for a loader typed to this class.
		/// </summary>
		public static BusinessObjectDataLoader<CustomExpand> GetLoader()
		{
			return new GarraToPMModel().GetLoader<CustomExpand>();
		}

		#region Business Code

		#region Properties

        #region Own Fields

        public const string CUSTOMEXPANDID_PROPERTYNAME = "CustomExpandId";
        /// <summary>
        /// Primary key; other classes cannot assign CustomExpandId directly because its setter is
        /// private, and InternalCustomExpandId offers an internal route through SetPrimaryKeyValue.
        /// </summary>
        [PropertyName("CustomExpandId")]
        [ColumnInfo(isPrimaryKey: true, isNullable: false)]
        private Guid _customExpandId = default(Guid);
        /// <summary>
        /// Key into BusinessObjectCache.CustomExpandDefaults; the CustomExpandDefault property
        /// resolves the definition from it.
        /// </summary>
        public const string CUSTOMEXPANDDEFAULTID_PROPERTYNAME = "CustomExpandDefaultId";
        [PropertyName("CustomExpandDefaultId")]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private Guid _customExpandDefaultId = default(Guid);
        public const string OBJECTID_PROPERTYNAME = "ObjectId";
        [PropertyName("ObjectId")]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private Guid _objectId = default(Guid);
        /// <summary>
        /// Which of the value columns below holds the meaningful value depends on the definition's
        /// Type, as the switches in GetValue and SetValue show.
        /// </summary>
        public const string STRINGVALUE_PROPERTYNAME = "StringValue";
        [PropertyName("StringValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        private String _stringValue = null;
        public const string INTVALUE_PROPERTYNAME = "IntValue";
        [PropertyName("IntValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        private int? _intValue = null;
        public const string BOOLVALUE_PROPERTYNAME = "BoolValue";
        [PropertyName("BoolValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        private bool? _boolValue = null;
        public const string DECIMALVALUE_PROPERTYNAME = "DecimalValue";
        [PropertyName("DecimalValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        private double? _decimalValue = null;
        public const string BYTEVALUE_PROPERTYNAME = "ByteValue";
        [PropertyName("ByteValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        private byte[] _byteValue = null;
        public const string DATETIMEVALUE_PROPERTYNAME = "DateTimeValue";
        [PropertyName("DateTimeValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        private DateTime? _dateTimeValue = null;

        #endregion

        #region Temporary Fields

        /// <summary>
        /// These four view references have no ColumnInfo attribute, and their setters use the
        /// navigation change hooks rather than the column ones.
        /// </summary>
        public const string PROJECTVIEW_PROPERTYNAME = "ProjectView";
        private ProjectView _projectView = null;
        public const string WORKPACKAGEVIEW_PROPERTYNAME = "WorkPackageView";
        private WorkPackageView _workPackageView = null;
        public const string ACTIONVIEW_PROPERTYNAME = "ActionView";
        private ActionView _actionView = null;
        public const string DOCUMENTVIEW_PROPERTYNAME = "DocumentView";
        private DocumentView _documentView = null;

        #endregion

        #region Navigation Target

        /// <summary>
        /// Filled lazily by the CustomExpandDefault getter and then reused on every later read.
        /// </summary>
        CustomExpandDefault _customExpandDefault;

        #endregion

        [FieldName("_customExpandId")]
        [PromptName("CustomExpandId")]
        [ColumnInfo(isPrimaryKey: true, isNullable: false)]
		public virtual Guid CustomExpandId
		{
            get { return _customExpandId; }
            private set
            {
                // The changing event is raised only when attached and the value really differs; a
                // handler may set Cancel to veto the assignment, which leaves the old value in
                // place.
                if (IsAttached && _customExpandId != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CUSTOMEXPANDID_PROPERTYNAME, _customExpandId, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
                }

                // When detached, the assignment still happens but neither event is raised.
                var oldValue = _customExpandId;
                _customExpandId = value;
                // The changed event carries the old and the new value and is skipped for equal
                // values, so assigning the same Guid again is silent.
                if (IsAttached && oldValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CUSTOMEXPANDID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
            }
		}

        [FieldName("_customExpandDefaultId")]
        [PromptName("CustomExpandDefaultId")]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
		public virtual Guid CustomExpandDefaultId
		{
			get { return _customExpandDefaultId; }
			// Changing this after CustomExpandDefault has been read does not refresh the
			// definition already held in _customExpandDefault.
			set
			{
                if (IsAttached && _customExpandDefaultId != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CUSTOMEXPANDDEFAULTID_PROPERTYNAME, _customExpandDefaultId, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
                }

                var oldValue = _customExpandDefaultId;
                _customExpandDefaultId = value;
                if (IsAttached && oldValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CUSTOMEXPANDDEFAULTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
			}
		}

        [FieldName("_objectId")]
        [PromptName("ObjectId")]
        [ColumnInfo(isPrimaryKey: false, isNullable: false)]
		public virtual Guid ObjectId
		{
			get { return _objectId; }
			set
			{
                if (IsAttached && _objectId != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(OBJECTID_PROPERTYNAME, _objectId, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
                }

                var oldValue = _objectId;
                _objectId = value;
                if (IsAttached && oldValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(OBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
			}
		}

        [FieldName("_stringValue")]
        [PromptName("StringValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
        public virtual string StringValue
		{
            get { return _stringValue; }
            set
            {
                // String != compares content, so assigning an equal string from another source
                // raises no events.
                if (IsAttached && _stringValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(STRINGVALUE_PROPERTYNAME, _stringValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
                }

                var oldValue = _stringValue;
                _stringValue = value;
                if (IsAttached && oldValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(STRINGVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
            }
		}

        [FieldName("_intValue")]
        [PromptName("IntValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
		public virtual int? IntValue
		{
			get { return _intValue; }
			set
			{
                // Lifted comparison on int?: null against 5 counts as a change, while null against
                // null does not; the other nullable columns behave the same way.
                if (IsAttached && _intValue != value)
				{
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(INTVALUE_PROPERTYNAME, _intValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
				}

				var oldValue = _intValue;
				_intValue = value;
                if (IsAttached && oldValue != value)
				{
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(INTVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eventArgs);
				}
			}
		}

        [FieldName("_boolValue")]
        [PromptName("BoolValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
		public virtual bool? BoolValue
		{
			get { return _boolValue; }
			set
			{
                if (IsAttached && _boolValue != value)
				{
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(BOOLVALUE_PROPERTYNAME, _boolValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
				}

				var oldValue = _boolValue;
				_boolValue = value;
                if (IsAttached && oldValue != value)
				{
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(BOOLVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eventArgs);
				}
			}
		}

        [FieldName("_decimalValue")]
        [PromptName("DecimalValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
		public virtual double? DecimalValue
		{
			get { return _decimalValue; }
			set
			{
                if (IsAttached && _decimalValue != value)
				{
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(DECIMALVALUE_PROPERTYNAME, _decimalValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
				}

				var oldValue = _decimalValue;
				_decimalValue = value;
                if (IsAttached && oldValue != value)
				{
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(DECIMALVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eventArgs);
				}
			}
		}

        [FieldName("_byteValue")]
        [PromptName("ByteValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
		public virtual byte[] ByteValue
		{
			get { return _byteValue; }
			set
			{
                // Arrays compare by reference here, so a new array with identical bytes still
                // raises both events, while editing bytes inside the current array raises none.
                if (IsAttached && _byteValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(BYTEVALUE_PROPERTYNAME, _byteValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
                }

                var oldValue = _byteValue;
                _byteValue = value;
                if (IsAttached && oldValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(BYTEVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eventArgs);
                }
			}
		}

        [FieldName("_dateTimeValue")]
        [PromptName("DateTimeValue")]
        [ColumnInfo(isPrimaryKey: false, isNullable: true)]
		public virtual DateTime? DateTimeValue
		{
			get { return _dateTimeValue; }
			set
			{
                if (IsAttached && _dateTimeValue != value)
				{
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(DATETIMEVALUE_PROPERTYNAME, _dateTimeValue, value);
                    OnPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
				}

				var oldValue = _dateTimeValue;
				_dateTimeValue = value;
                if (IsAttached && oldValue != value)
				{
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(DATETIMEVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(eventArgs);
				}
			}
		}

        [FieldName("_projectView")]
		[NavigationInfo("ProjectView")]
        public virtual ProjectView ProjectView
        {
            get { return _projectView; }
            set
            {
                if (IsAttached && _projectView != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTVIEW_PROPERTYNAME, _projectView, value);
                    // Same cancel-then-notify pattern as the column setters, but routed through
                    // the navigation hooks instead of OnPropertyValueChanging and
                    // OnPropertyValueChanged.
                    OnNavigationPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
                }

                var oldValue = _projectView;
                _projectView = value;
                if (IsAttached && oldValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTVIEW_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanged(eventArgs);
                }
            }
        }

        [FieldName("_workPackageView")]
        [NavigationInfo("WorkPackageView")]
        public virtual WorkPackageView WorkPackageView
        {
            get { return _workPackageView; }
            set
            {
                if (IsAttached && _workPackageView != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEVIEW_PROPERTYNAME, _workPackageView, value);
                    OnNavigationPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
                }

                var oldValue = _workPackageView;
                _workPackageView = value;
                if (IsAttached && oldValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEVIEW_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanged(eventArgs);
                }
            }
        }

        [FieldName("_actionView")]
        [NavigationInfo("ActionView")]
        public virtual ActionView ActionView
        {
            get { return _actionView; }
            set
            {
                if (IsAttached && _actionView != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ACTIONVIEW_PROPERTYNAME, _actionView, value);
                    OnNavigationPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
                }

                var oldValue = _actionView;
                _actionView = value;
                if (IsAttached && oldValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ACTIONVIEW_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanged(eventArgs);
                }
            }
        }

        [FieldName("_documentView")]
        [NavigationInfo("DocumentView")]
        public virtual DocumentView DocumentView
        {
            get { return _documentView; }
            set
            {
                if (IsAttached && _documentView != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTVIEW_PROPERTYNAME, _documentView, value);
                    OnNavigationPropertyValueChanging(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        return;
                    }
                }

                var oldValue = _documentView;
                _documentView = value;
                if (IsAttached && oldValue != value)
                {
                    var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTVIEW_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanged(eventArgs);
                }
            }
        }

        public string DisplayName
        {
            // Delegates to the lazily cached definition, so the first read of this or of any other
            // delegating property triggers the cache lookup.
            get { return CustomExpandDefault.DisplayName; }
        }

        public string ExpandObject
        {
            get { return CustomExpandDefault.TableName; }
        }

		public CustomExpandDefault CustomExpandDefault
		{
			get
			{
				// Looked up once by CustomExpandDefaultId; if the lookup yields null, the field
				// stays null and the lookup runs again on the next access.
				if (_customExpandDefault == null)
				{
					_customExpandDefault = BusinessObjectCache.CustomExpandDefaults[CustomExpandDefaultId];
				}
				return _customExpandDefault;
			}
		}

		ICustomExpandDefault ICustomExpand.CustomExpandDefault
		{
			get { return CustomExpandDefault; }
		}

		/// <summary>
		/// Type selects the branch taken in ApplyValues, GetValue and SetValue.
		/// </summary>
		public DataTypes Type
		{
			get { return CustomExpandDefault.Type; }
		}

		public Type CLRType
		{
			get { return CustomExpandDefault.CLRType; }
		}

		/// <summary>
		/// Plain auto-property with no ColumnInfo and no change events, unlike the value columns.
		/// </summary>
		public int? OrdinalPosition { get; set; }

		public IQCurrency CurrencyValue
		{
			get
			{
				// A missing DecimalValue is shown as 0.0, so DecimalValue null gives an IQCurrency
				// with amount 0.0 in the chosen symbol.
				double val = DecimalValue.HasValue ? DecimalValue.Value : 0.0;

				// Uses the symbol of the definition's currency when it has one, otherwise the
				// symbol from IQResourceManager.
				string curString =
					CustomExpandDefault.CurrencyValue != null ? CustomExpandDefault.CurrencyValue.Symbol : IQResourceManager.CurrencySymbol;

				IQCurrency cur = new IQCurrency(val, curString);

				return cur;
			}
		}

		public IQList ListValue
		{
			get
			{
				// Sets SelectedItem on the list object obtained from the definition; when
				// StringValue is null, the list comes back with whatever selection it already had.
				IQList iqlist = CustomExpandDefault.ListValue;
				if (iqlist != null && StringValue != null)
				{
					iqlist.SelectedItem = StringValue;
				}

				return iqlist;
			}
		}

		internal Guid InternalCustomExpandId
		{
			// Reads the same value as CustomExpandId.
			get { return this.CustomExpandId; }
			set { this.SetPrimaryKeyValue(value); }	// Use this method instead of direct member access because of new IM pattern
		}

		/// <summary>
		/// Gets the Image of this Instance
		/// </summary>
		/// <param name="size">Size.</param>
		public override Image GetMemberIcon(Size size)
		{
			// Returns the customExpand icon resized to the requested size.
			return BusinessObjectIcons.customExpand.ResizeImage(size, true);
		}

		protected override void Init()
		{
			base.Init();
			// Registers the handler that passes value changes on to the parent.
			this.PropertyValueChanged += new EventHandler<BusinessObjectPropertyValueChangedEventArgs>(CustomExpand_PropertyValueChanged);
		}

		private void CustomExpand_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
		{
			// Only a parent already in the Persisted state updates its change information; a New
			// parent, or no parent at all, is left alone.
			if (Parent != null && Parent.ObjectState == BusinessObjectState.Persisted)
			{
				Parent.SetChangeInformation();
			}
		}

		public void SetMergedState(bool merged)
		{
			// Writes the base flag directly, without any change event.
			_isMerged = merged;
		}

		#region ICustomExpand Members

		public ICustomExpand CopyCustomExpand()
		{
			// Copy and Clone come from the base class; these wrappers only narrow the result to
			// ICustomExpand.
			return Copy<CustomExpand>();
		}

		public ICustomExpand CloneCustomExpand()
		{
			return Clone<CustomExpand>();
		}

		public override string ToString()
		{
			// Returns the definition's display name, so ToString also goes through the cache
			// lookup.
			return DisplayName;
		}

		/// <summary>
		/// Compares only the six value columns, with lifted != for nullables and content comparison
		/// for strings; ids, ObjectId and the definition are ignored, so records for different
		/// definitions that hold the same values count as equal.
		/// </summary>
		public bool Equals(ICustomExpand obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (StringValue != obj.StringValue)
				return false;

			if (IntValue != obj.IntValue)
				return false;

			if (BoolValue != obj.BoolValue)
				return false;

			if (DecimalValue != obj.DecimalValue)
				return false;

			if (DateTimeValue != obj.DateTimeValue)
				return false;

			// Array comparison is by reference: two distinct arrays with identical bytes make this
			// return false.
			if (ByteValue != obj.ByteValue)
				return false;

			return true;
		}

		/// <summary>
		/// Applies values that hold a value in given ICustomExpandDefault interface
		/// </summary>
		public void ApplyValues(ICustomExpandDefault obj)
		{
			// A null source clears every value column, ByteValue included, each through its setter
			// so that attached objects raise events.
			if (obj == null)
			{
				this.StringValue = null;
				this.IntValue = null;
				this.BoolValue = null;
				this.DecimalValue = null;
				this.DateTimeValue = null;
				this.ByteValue = null;
				return;
			}

			// Only the column matching this object's Type is copied, ByteValue is copied in no
			// branch, and a Type outside these cases copies nothing; with Type Currency, for
			// example, obj.DecimalValue is copied and StringValue is left as it was.
			switch (this.Type)
			{
				case DataTypes.String:
				case DataTypes.List:
					this.StringValue = obj.StringValue;
					break;
				case DataTypes.DateTime:
					this.DateTimeValue = obj.DateTimeValue;
					break;
				case DataTypes.Integer:
					this.IntValue = obj.IntValue;
					break;
				case DataTypes.Decimal:
				case DataTypes.Currency:
					this.DecimalValue = obj.DecimalValue;
					break;
				case DataTypes.Boolean:
					this.BoolValue = obj.BoolValue;
					break;
			}
		}

		/// <summary>
		/// List and Currency return wrapper objects built by ListValue and CurrencyValue rather
		/// than the raw column; a Type not listed gives null.
		/// </summary>
		public object GetValue()
		{
			switch (this.Type)
			{
				case DataTypes.String:
					return StringValue;
				case DataTypes.DateTime:
					return DateTimeValue;
				case DataTypes.Integer:
					return IntValue;
				case DataTypes.Decimal:
					return DecimalValue;
				case DataTypes.Boolean:
					return BoolValue;
				case DataTypes.List:
					return ListValue;
				case DataTypes.Currency:
					return CurrencyValue;
				default:
					return null;
			}
		}

		/// <summary>
		/// Stores the value only when its runtime type matches the Type exactly, and anything else,
		/// null included, is ignored without error; with Type Decimal, passing the int 5 stores
		/// nothing because a boxed int is not a double. The method returns null in every case.
		/// </summary>
		public object SetValue(object value)
		{
			switch (this.Type)
			{
				case DataTypes.String:
					if (value is string)
					{
						StringValue = value as string;
					}
					break;
				case DataTypes.DateTime:
					if (value is DateTime)
					{
						DateTimeValue = (DateTime)value;
					}
					break;
				case DataTypes.Integer:
					if (value is int)
					{
						IntValue = (int)value;
					}
					break;
				case DataTypes.Decimal:
					if (value is double)
					{
						DecimalValue = (double)value;
					}
					break;
				case DataTypes.Boolean:
					if (value is bool)
					{
						BoolValue = (bool)value;
					}
					break;
				case DataTypes.List:
					// A list keeps only its SelectedItem in StringValue, the same column that
					// ListValue reads back for GetValue's List branch.
					if (value is IQList)
					{
						StringValue = (value as IQList).SelectedItem;
					}
					break;
				case DataTypes.Currency:
					if (value is IQCurrency)
					{
						// Only the amount is kept and the symbol of the passed IQCurrency is
						// dropped; CurrencyValue rebuilds the symbol from the definition.
						DecimalValue = (value as IQCurrency).Value;
					}
					break;
			}
			return null;
		}

		#endregion

		#region IComparable Members

		/// <summary>
		/// Null, or an object whose exact runtime type differs (a subclass instance included),
		/// returns 1 and so places this instance after it; otherwise the order follows
		/// string.CompareTo on DisplayName, which is culture-sensitive.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			if (obj == null || obj.GetType() != this.GetType())
			{
				return 1;
			}

			CustomExpand c = (CustomExpand)obj;
			return this.DisplayName.CompareTo(c.DisplayName);
		}

		#endregion

		/// <summary>
		/// The explicit interface members here and below forward to the base properties IsMerged
		/// and IsUnchanged.
		/// </summary>
		bool ICustomExpand.IsMerged
		{
			get { return IsMerged; }
		}

		bool ICustomExpandDefault.IsUnchanged
		{
			get { return IsUnchanged; }
		}
		#endregion
		#endregion
	}
}
