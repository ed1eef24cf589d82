/*
 * A persisted business object that holds one default value for a custom column, identified by
 * TableName and ColumnName. The value is kept in whichever typed field matches ColumnType, which
 * the Type property exposes as a DataTypes value. Type decides which field ApplyValues copies,
 * which one GetValue returns and which CLR type CLRType reports. List and currency values are
 * binary-serialized into ByteValue, so those two kinds share one field. Each persisted setter
 * except LockedBySid raises a cancellable changing event and then a changed event when the object
 * is attached and the value differs, and objects sort by OrdinalPosition.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.SqlTypes;
using System.Linq;
using System.Runtime.Serialization;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	#region [ CLASS: CustomExpandDefault ]

	/// <summary>
	/// Only the typed field that matches Type is meaningful at a time; the others keep whatever
	/// they last held unless ApplyValues is given null.
	/// </summary>
	[Serializable, DoNotObfuscateType]
	[TableInfo(typeof(CustomExpandDefault), true)]
	public class CustomExpandDefault : BusinessObjectBase, IComparable, ICustomExpandDefault
	{
		#region [ Constructors ]

		/// <summary>
		/// The serialization constructor does not chain to this one, so a restored object does not
		/// get a fresh id from here.
		/// </summary>
		public CustomExpandDefault()
		{
			// Writes the field directly rather than through the private setter, so no change
			// events are raised for the new id.
			_customExpandDefaultId = Guid.NewGuid();
		}

		public CustomExpandDefault(BusinessObject parent)
			: this()
		{
			// Runs after this() has assigned the id, so the object already has its key when it is
			// linked to the parent.
			SetParentBusinessObject(parent);
		}

		public CustomExpandDefault(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Replaces whatever state the base constructor set, so a restored object does not
			// count as new or modified.
			ObjectState = BusinessObjectState.Unchanged;
		}
		#endregion
		#region [ GetLoader (CustomExpandDefault) ]

		/// <summary>
		/// Provides a data loader, which can be used to load existing CustomExpandDefault objects from the store.
		/// </summary>
		public static BusinessObjectDataLoader<CustomExpandDefault> GetLoader()
		{
			// A new model instance is created on each call to supply the loader.
			return (new GarraToPMModel()).GetLoader<CustomExpandDefault>();
		}
		#endregion

		#region [ Index Accessors for issue% - Variables ]

		/// <summary>
		/// These name constants are passed into the change event args by the setters; keep each one
		/// equal to its PropertyName attribute value.
		/// </summary>
		public const string CUSTOMEXPANDDEFAULTID_PROPERTYNAME = "CustomExpandDefaultId";

		[PropertyName("CustomExpandDefaultId")]
		[ColumnInfoAttribute( true, false )]
		private Guid _customExpandDefaultId;

        

		public const string TABLENAME_PROPERTYNAME = "TableName";

		[PropertyName("TableName")]
		[ColumnInfoAttribute( false, false )]
		private string _tableName;

        

		public const string COLUMNNAME_PROPERTYNAME = "ColumnName";

		[PropertyName("ColumnName")]
		[ColumnInfoAttribute( false, false )]
		private string _columnName;

        

		public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";

		[PropertyName("DisplayName")]
		[ColumnInfoAttribute( false, true )]
		private string _displayName;

        

		public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

		[PropertyName("LockedBySid")]
		[ColumnInfoAttribute( false, true )]
		private string _lockedBySid;

        

		/// <summary>
		/// Null is allowed here, and CompareTo sorts records without an ordinal before those that
		/// have one.
		/// </summary>
		public const string ORDINALPOSITION_PROPERTYNAME = "OrdinalPosition";

		[PropertyName("OrdinalPosition")]
		[ColumnInfoAttribute( false, true )]
		private int? _ordinalPosition;

        

		public const string STRINGVALUE_PROPERTYNAME = "StringValue";

		[PropertyName("StringValue")]
		[ColumnInfoAttribute( false, true )]
		private string _stringValue;

        

		public const string INTVALUE_PROPERTYNAME = "IntValue";

		[PropertyName("IntValue")]
		[ColumnInfoAttribute( false, true )]
		private int? _intValue;

        

		public const string BOOLVALUE_PROPERTYNAME = "BoolValue";

		[PropertyName("BoolValue")]
		[ColumnInfoAttribute( false, true )]
		private bool? _boolValue;

        

		public const string DECIMALVALUE_PROPERTYNAME = "DecimalValue";

		[PropertyName("DecimalValue")]
		[ColumnInfoAttribute( false, true )]
		private double? _decimalValue;

        

		public const string BYTEVALUE_PROPERTYNAME = "ByteValue";

		/// <summary>
		/// Also holds the serialized bytes behind CurrencyValue and ListValue.
		/// </summary>
		[PropertyName("ByteValue")]
		[ColumnInfoAttribute( false, true )]
		private byte[] _byteValue;

        

		public const string DATETIMEVALUE_PROPERTYNAME = "DateTimeValue";

		[PropertyName("DateTimeValue")]
		[ColumnInfoAttribute( false, true )]
		private DateTime? _dateTimeValue;

        

		/// <summary>
		/// Stored as a plain int and read as DataTypes through Type.
		/// </summary>
		public const string COLUMNTYPE_PROPERTYNAME = "ColumnType";

		[PropertyName("ColumnType")]
		[ColumnInfoAttribute( false, false )]
		private int _columnType;

        
		/// <summary>
		/// Lazily filled cache for LocalizedTableName; it has no column attribute. Once filled it
		/// keeps its value even if TableName later changes.
		/// </summary>
		[PromptName("LocalizedTableName", ResourceAccess=false)]
		private string _localizedTableName;

		public const string LOCALIZEDDEFAULTTYPE_PROPERTYNAME = "LocalizedDefaultType";

		public const string LOCALIZEDTABLENAME_PROPERTYNAME = "LocalizedTableName";

		#endregion

		#region [ Properties (CustomExpandDefault) ]
		#region [ CustomExpandDefaultId  (guid) ]

		[FieldName("_customExpandDefaultId")]
		[PromptName("CustomExpandDefaultId", ResourceAccess=false)]
		[ColumnInfoAttribute( true, false)]
		public virtual Guid CustomExpandDefaultId
		{ 
			get { return _customExpandDefaultId; }
			// Private, so the id can only be changed from inside this class.
			private set
			{
				Guid oldValue = _customExpandDefaultId;
				// Events fire only when attached and the value really changes; if a handler sets
				// Cancel, the field keeps its old value and no changed event is raised.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(CUSTOMEXPANDDEFAULTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_customExpandDefaultId = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(CUSTOMEXPANDDEFAULTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ TableName  (string) ]

		[FieldName("_tableName")]
		[PromptName("TableName", ResourceAccess=false)]
		[ColumnInfoAttribute( false, false, 255)]
		public virtual string TableName
		{ 
			get { return _tableName; }
			set
			{
				string oldValue = _tableName;
				// String inequality compares contents, so setting an equal string raises no
				// events.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(TABLENAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_tableName = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(TABLENAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ ColumnName  (string) ]

		[FieldName("_columnName")]
		[PromptName("ColumnName", ResourceAccess=false)]
		[ColumnInfoAttribute( false, false, 255)]
		public virtual string ColumnName
		{ 
			get { return _columnName; }
			set
			{
				string oldValue = _columnName;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(COLUMNNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_columnName = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(COLUMNNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ DisplayName  (string) ]

		[FieldName("_displayName")]
		[PromptName("DisplayName", ResourceAccess=false)]
		[ColumnInfoAttribute( false, true, 255)]
		public virtual string DisplayName
		{ 
			get { return _displayName; }
			set
			{
				string oldValue = _displayName;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_displayName = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(DISPLAYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ LockedBySid  (string) ]

		[FieldName("_lockedBySid")]
		[PromptName("LockedBySid", ResourceAccess=false)]
		[ColumnInfoAttribute( false, true, 255)]
		public override string LockedBySid
		{ 
			get { return _lockedBySid; }
			set
			{
				// Unlike the other properties, this setter writes the field directly and raises no
				// changing or changed events.
				_lockedBySid = value;
			}
		}

		#endregion

		#region [ OrdinalPosition  (int) ]

		[FieldName("_ordinalPosition")]
		[PromptName("OrdinalPosition", ResourceAccess=false)]
		[ColumnInfoAttribute( false, true)]
		public virtual int? OrdinalPosition
		{ 
			get { return _ordinalPosition; }
			set
			{
				Nullable<int> oldValue = _ordinalPosition;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_ordinalPosition = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(ORDINALPOSITION_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ StringValue  (string) ]

		[FieldName("_stringValue")]
		[PromptName("StringValue", ResourceAccess=false)]
		[ColumnInfoAttribute( false, true)]
		public virtual string StringValue
		{ 
			get { return _stringValue; }
			set
			{
				string oldValue = _stringValue;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(STRINGVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_stringValue = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(STRINGVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ IntValue  (int) ]

		[FieldName("_intValue")]
		[PromptName("IntValue", ResourceAccess=false)]
		[ColumnInfoAttribute( false, true)]
		public virtual int? IntValue
		{ 
			get { return _intValue; }
			set
			{
				Nullable<int> oldValue = _intValue;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(INTVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_intValue = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(INTVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ BoolValue  (bool) ]

		[FieldName("_boolValue")]
		[PromptName("BoolValue", ResourceAccess=false)]
		[ColumnInfoAttribute( false, true)]
		public virtual bool? BoolValue
		{ 
			get { return _boolValue; }
			set
			{
				Nullable<bool> oldValue = _boolValue;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BOOLVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_boolValue = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BOOLVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ DecimalValue  (double) ]

		[FieldName("_decimalValue")]
		[PromptName("DecimalValue", ResourceAccess=false)]
		[ColumnInfoAttribute( false, true)]
		public virtual double? DecimalValue
		{ 
			get { return _decimalValue; }
			set
			{
				Nullable<double> oldValue = _decimalValue;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DECIMALVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_decimalValue = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(DECIMALVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ ByteValue  (byte[]) ]

		[FieldName("_byteValue")]
		[PromptName("ByteValue", ResourceAccess=false)]
		[ColumnInfoAttribute( false, true)]
		public virtual byte[] ByteValue
		{ 
			get { return _byteValue; }
			set
			{
				byte[] oldValue = _byteValue;
				// Arrays are compared by reference, so a new array with the same bytes still
				// counts as a change and raises both events.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(BYTEVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_byteValue = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(BYTEVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ DateTimeValue  (DateTime) ]

		[FieldName("_dateTimeValue")]
		[PromptName("DateTimeValue", ResourceAccess=false)]
		[ColumnInfoAttribute( false, true)]
		public virtual DateTime? DateTimeValue
		{ 
			get { return _dateTimeValue; }
			set
			{
				Nullable<DateTime> oldValue = _dateTimeValue;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DATETIMEVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_dateTimeValue = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(DATETIMEVALUE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ ColumnType  (int) ]

		[FieldName("_columnType")]
		[PromptName("ColumnType", ResourceAccess=false)]
		[ColumnInfoAttribute( false, false)]
		public virtual int ColumnType
		{ 
			get { return _columnType; }
			set
			{
				int oldValue = _columnType;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(COLUMNTYPE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}
				_columnType = value;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(COLUMNTYPE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
		}

		#endregion

		#region [ CLRType  (Type) ]

		public Type CLRType
		{
			get
			{
				// Text, List and any value not listed fall to string; Money and Currency both map
				// to double, so a Currency default reports double even though its value is stored
				// as serialized bytes.
				switch (Type)
				{
					case DataTypes.Date:
						return typeof(DateTime);
					case DataTypes.Int:
						return typeof(int);
					case DataTypes.Money:
					case DataTypes.Currency:
						return typeof(Double);
					case DataTypes.Bool:
						return typeof(Boolean);
					default:
						return typeof(string);
				}
			}
		}

		#endregion

		#region [ Type  (DataType) ]

		public DataTypes Type
		{
			get
			{
				// The cast does not check the number, so a ColumnType with no matching DataTypes
				// member falls into the default branches of the switches below.
				return (DataTypes) ColumnType;
			}
			set
			{
				// Goes through ColumnType, so changing Type raises ColumnType change events.
				ColumnType = (int) value;
			}
		}

		#endregion

		#region [ LocalizedDefaultType  (string) ]

		[PromptName("LocalizedDefaultType", ResourceAccess=false)]
		public string LocalizedDefaultType
		{
			get
			{
				// The key is built from the enum name on every read, with no caching; for example
				// Type Int looks up "CustomExpandType_Int".
				return ResourceManager.GetString("CustomExpandType_" + Type.ToString());
			}
		}

		#endregion

		#region [ LocalizedTableName  (string) ]

		[PromptName("LocalizedTableName", ResourceAccess=false)]
		public string LocalizedTableName
		{
			get
			{
				// If the lookup returns null the cache stays null, so the lookup is tried again on
				// the next read.
				if ( _localizedTableName == null )
					_localizedTableName = ResourceManager.GetString((TableName + "_CUSTOMEXPAND_RESOURCENAME").ToUpper());

				return _localizedTableName;
			}
		}

		#endregion

		#region [ CurrencyValue ]

		public IQCurrency CurrencyValue
		{
			// The value exists only as bytes in ByteValue, so edits to the returned object are
			// kept only when it is assigned back.
			get { return BinaryUtils.DeserializeObject<IQCurrency>(ByteValue); }
			// Stores through ByteValue, so the change events carry the ByteValue property name,
			// not a currency one.
			set { ByteValue = BinaryUtils.SerializeObject(value); }
		}

		#endregion

		#region [ ListValue ]

		public IQList ListValue
		{
			get { return BinaryUtils.DeserializeObject<IQList>(ByteValue); }
			// Shares ByteValue with CurrencyValue, so setting a list overwrites a stored currency
			// and the reverse.
			set { ByteValue = BinaryUtils.SerializeObject(value); }
		}

		#endregion


		#endregion
		#region [ Methods (CustomExpandDefault) ]
		#region [ Init – Initialize (rewritten) ]

		protected override void Init()
		{
			// Adds nothing beyond the base initialization.
			base.Init();
		}
		#endregion
		#region [ CompareTo - for sorting, uses ordinal ]

		/// <summary>
		/// Sort order is by OrdinalPosition. Null or a different runtime type returns 1, so this
		/// record sorts after it. A record without an ordinal returns -1 when the other side has one,
		/// so it sorts first; two records without ordinals compare as equal.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			// Uses the exact runtime type, so a subclass instance compared with a plain instance
			// returns 1.
			if (obj == null || obj.GetType() != GetType())
				return 1;

			if (!OrdinalPosition.HasValue)
				return ((CustomExpandDefault)obj).OrdinalPosition.HasValue ? -1 : 0;

			CustomExpandDefault customExpandDefault = (CustomExpandDefault)obj;

			if (!customExpandDefault.OrdinalPosition.HasValue)
				return 1;

			// Both sides have ordinals here; for example 2 against 5 gives a negative result, so 2
			// sorts first.
			return OrdinalPosition.Value.CompareTo(customExpandDefault.OrdinalPosition.Value);
		}

		#endregion
		#region [ ApplyValues ]

		public void ApplyValues(ICustomExpandDefault obj)
		{
			// A null source clears all typed values; the currency and list assignments go through
			// ByteValue, so ByteValue is written again after being set to null.
			if (obj == null)
			{
				StringValue = null;
				IntValue = null;
				BoolValue = null;
				DecimalValue = null;
				DateTimeValue = null;
				ByteValue = null;
				CurrencyValue = null;
				ListValue = null;
				return;
			}

			// Only the field matching this object's own Type is copied, read from the same field
			// of obj; obj's own type is not checked, and the other fields here stay as they are.
			switch (Type)
			{
				// Types without a case here, such as any value outside the listed members, copy
				// nothing.
				case DataTypes.Text:
					StringValue = obj.StringValue;
					break;
				case DataTypes.Date:
					DateTimeValue = obj.DateTimeValue;
					break;
				case DataTypes.Int:
					IntValue = obj.IntValue;
					break;
				case DataTypes.Money:
					DecimalValue = obj.DecimalValue;
					break;
				case DataTypes.Bool:
					BoolValue = obj.BoolValue;
					break;
				case DataTypes.List:
					ListValue = obj.ListValue;
					break;
				case DataTypes.Currency:
					CurrencyValue = obj.CurrencyValue;
					break;
			}
		}

		#endregion

		#region [ GetValue ]

		public object GetValue()
		{
			// Uses the same mapping as ApplyValues, so a value copied in is read back from the
			// same field; a nullable holding no value comes back as null.
			switch (Type)
			{
				case DataTypes.Text:
					return StringValue;
				case DataTypes.Date:
					return DateTimeValue;
				case DataTypes.Int:
					return IntValue;
				case DataTypes.Money:
					return DecimalValue;
				case DataTypes.Bool:
					return BoolValue;
				case DataTypes.List:
					return ListValue;
				case DataTypes.Currency:
					return CurrencyValue;
			}

			// Reached for any Type not listed above.
			return null;
		}
		#endregion
		#region [ IsUnchanged ]

		bool ICustomExpandDefault.IsUnchanged
		{
			// Explicit interface member that just forwards to the base IsUnchanged.
			get { return IsUnchanged; }
		}
		#endregion

		#endregion
	}
	#endregion
}
