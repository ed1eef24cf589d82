/*
 * A key/value configuration record stored as a business object, with a Guid identity, a Key of up
 * to 100 characters and an optional Value of up to 1000. New instances get a fresh Guid at
 * construction, while deserialized instances are marked Persistent instead. When the object is
 * attached and a property really changes, each setter raises a cancellable changing event before
 * storing and a changed event after. GetLoader supplies a data loader for these records, and
 * GetValue converts the stored string into a requested type.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Configuration business object
	/// </summary>
	[Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(Configuration))]
	public class Configuration : BusinessObjectBase
	{
		#region Construction and Serialization
		public Configuration()
		{
            // The id exists from construction, before any save. The deserialization constructor
            // does not chain to this(), so no new Guid is made there.
            _configurationId = Guid.NewGuid();
		}

		public Configuration(BusinessObject parent) : this()
		{
			// Chaining to this() assigns the id before the parent is attached.
			SetParentBusinessObject(parent);
		}
		
		public Configuration(SerializationInfo info, StreamingContext context) : base(info, context)
		{
            // An object rebuilt from serialized data is treated as already stored, not as new.
            this.ObjectState = BusinessObjectState.Persistent;
		}

		#endregion

		#region Loader

		/// <summary>
		/// Create a loader object for Configuration business objects
		/// </summary>
		public static BusinessObjectDataLoader<Configuration> GetLoader()
		{
            // Each call builds a new model and returns a loader taken from it.
            GarraToPMModel model = new GarraToPMModel();
            return model.GetLoader<Configuration>();
		}

		#endregion

		#region Properties

        public const string CONFIGURATIONID_PROPERTYNAME = "ConfigurationId";
		/// <summary>
		/// Access the ConfigurationId property
		/// </summary>
		[FieldName("_configurationId")]
		[PromptName("ConfigurationId", null, false, false)]
        [ColumnInfo(true, false)]
		public virtual Guid ConfigurationId
		{
			get { return this._configurationId; }
            private set
            {
                Guid oldValue = this._configurationId;
                // Events fire only when the object is attached and the value differs. A changing
                // handler that sets Cancel leaves the field as it was, and no changed event
                // follows. A detached object updates silently.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs callingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CONFIGURATIONID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(callingEventArgs);
                    if (callingEventArgs.Cancel)
                        return;
                }
                this._configurationId = value;
                // Changed is raised only after the new value is stored, so its handlers read the
                // updated field.
                if(this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs calledEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CONFIGURATIONID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(calledEventArgs);
                }
            }
		}
		[PropertyName("ConfigurationId")]
        [ColumnInfo(true, false)]
		private Guid _configurationId;

        public const string KEY_PROPERTYNAME = "Key";
		/// <summary>
		/// Key, Maximal length: 100
		/// </summary>
		[FieldName("_key")]
		[PromptName("Key", null, false, false)]
        [ColumnInfo(false, false, 100)]
		public virtual string Key
		{
			get { return this._key; }
			set
			{
				string oldValue = this._key;
                // String != compares contents, so assigning an equal string raises no events. Null
                // versus "" still counts as a change.
                if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs callingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(KEY_PROPERTYNAME, oldValue, value);
					this.OnPropertyValueChanging(callingEventArgs);
					if (callingEventArgs.Cancel)
						return;
				}
				this._key = value;
                if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs calledEventArgs = new BusinessObjectPropertyValueChangedEventArgs(KEY_PROPERTYNAME, oldValue, value);
					this.OnPropertyValueChanged(calledEventArgs);
				}
			}
		}
		[PropertyName("Key")]
        [ColumnInfo(false, false)]
		private string _key;

        public const string VALUE_PROPERTYNAME = "Value";
		/// <summary>
		/// Value, Maximal length: 1000
		/// </summary>
		[FieldName("_value")]
		[PromptName("Value", null, false, false)]
        [ColumnInfo(false, true, 1000)]
		public virtual string Value
		{
			get { return this._value; }
			set
			{
				string oldValue = this._value;
                if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs callingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(VALUE_PROPERTYNAME, oldValue, value);
					this.OnPropertyValueChanging(callingEventArgs);
					if (callingEventArgs.Cancel)
						return;
				}
				this._value = value;
                if (this.IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs calledEventArgs = new BusinessObjectPropertyValueChangedEventArgs(VALUE_PROPERTYNAME, oldValue, value);
					this.OnPropertyValueChanged(calledEventArgs);
				}
			}
		}
		[PropertyName("Value")]
        [ColumnInfo(false, true)]
		private string _value;

        #endregion

        public override string ToString()
        {
            // Returns null when no Key has been set.
            return this.Key;
        }

        internal T GetValue<T>()
        {
            // A null or empty Value yields default(T): 0 for int and null for a reference type.
            if (!string.IsNullOrEmpty(Value))
            {
                // Convert.ChangeType parses with the current culture. A Value of "42" with T as
                // int gives 42, while "abc" throws FormatException.
                return (T) Convert.ChangeType(Value, typeof (T));
            }

            return default(T);
        }
    }
}
