/*
 * Holds one working-time record: a key, the division it belongs to, a year and twelve decimal
 * monthly values, each kept in a private field that attributes map to a column and a property
 * name. Every property setter follows the same sequence: when the object is attached and the value
 * differs, a changing event is raised that may cancel the write, then the field is written, then a
 * changed event is raised. Writes on a detached object, or of an equal value, skip both events and
 * just store the field. The other part of this partial class adds the lazily built group
 * relations.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

using PrineNex.GarraTo.Data.BusinessObjects.Caching;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// This class implements the business object DivisionWorkingTime.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof (DivisionWorkingTime))]
    public partial class DivisionWorkingTime : BusinessObjectBase
    {
        /// <summary>
        /// Each *_PROPERTYNAME constant holds the same string as the PropertyName attribute below
        /// it and is the name passed to the change event arguments, so handlers can compare against
        /// these constants instead of literals.
        /// </summary>
        public const string DIVISIONWORKINGTIMEID_PROPERTYNAME = "DivisionWorkingTimeId";
        /// <summary>
        /// Only this field's ColumnInfo has true as its first argument; every other mapped field
        /// here passes false, false.
        /// </summary>
        [PropertyName("DivisionWorkingTimeId")]
        [ColumnInfo(true, false)]
        private Guid _divisionWorkingTimeId;

        /// <summary>
        /// DivisionId links the record to a division by key; nothing in this class checks that the
        /// key refers to an existing division.
        /// </summary>
        public const string DIVISIONID_PROPERTYNAME = "DivisionId";
        [PropertyName("DivisionId")]
        [ColumnInfo(false, false)]
        private Guid _divisionId;

        /// <summary>
        /// Year is the only integer value; the twelve month fields below are decimal, so fractional
        /// amounts such as 7.5 are kept exactly.
        /// </summary>
        public const string YEAR_PROPERTYNAME = "Year";
        [PropertyName("Year")]
        [ColumnInfo(false, false)]
        private int _year;

        public const string JANUARY_PROPERTYNAME = "January";
        [PropertyName("January")]
        [ColumnInfo(false, false)]
        private decimal _january;

        /// <summary>
        /// Februar is spelled the same way in the constant, the attribute, the FieldName target and
        /// the property; Agust, Octobers and Decembers follow the same pattern, and changing one
        /// spelling alone would make the names disagree.
        /// </summary>
        public const string FEBRUAR_PROPERTYNAME = "Februar";
        [PropertyName("Februar")]
        [ColumnInfo(false, false)]
        private decimal _februar;

        public const string MARCH_PROPERTYNAME = "March";
        [PropertyName("March")]
        [ColumnInfo(false, false)]
        private decimal _march;

        public const string APRIL_PROPERTYNAME = "April";
        [PropertyName("April")]
        [ColumnInfo(false, false)]
        private decimal _april;

        public const string MAY_PROPERTYNAME = "May";
        [PropertyName("May")]
        [ColumnInfo(false, false)]
        private decimal _may;

        public const string JUNE_PROPERTYNAME = "June";
        [PropertyName("June")]
        [ColumnInfo(false, false)]
        private decimal _june;

        public const string JULY_PROPERTYNAME = "July";
        [PropertyName("July")]
        [ColumnInfo(false, false)]
        private decimal _july;

        public const string AGUST_PROPERTYNAME = "Agust";
        [PropertyName("Agust")]
        [ColumnInfo(false, false)]
        private decimal _agust;

        public const string SEPTEMBER_PROPERTYNAME = "September";
        [PropertyName("September")]
        [ColumnInfo(false, false)]
        private decimal _september;

        public const string OCTOBERS_PROPERTYNAME = "Octobers";
        [PropertyName("Octobers")]
        [ColumnInfo(false, false)]
        private decimal _octobers;

        public const string NOVEMBER_PROPERTYNAME = "November";
        [PropertyName("November")]
        [ColumnInfo(false, false)]
        private decimal _november;

        public const string DECEMBERS_PROPERTYNAME = "Decembers";
        [PropertyName("Decembers")]
        [ColumnInfo(false, false)]
        private decimal _decembers;

        #region GeneratedCodeSection

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DivisionWorkingTime"/> class.
        /// </summary>
        public DivisionWorkingTime()
        {
            // The key is assigned here rather than left empty, so each record created through this
            // constructor, or through the parent overload that chains to it, starts with its own
            // distinct Guid.
            _divisionWorkingTimeId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DivisionWorkingTime"/> class.
        /// </summary>
        public DivisionWorkingTime(BusinessObject parent) : this()
        {
            // Because of the chained call, the key already exists when the parent is set through
            // SetParentBusinessObject.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DivisionWorkingTime"/> class.
        /// </summary>
        public DivisionWorkingTime(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The state is set to Clean after the base constructor has read the serialized data,
            // so a restored object starts out marked unchanged.
            ObjectState = BusinessObjectState.Clean;
        }

        #endregion

        /// <summary>
        /// Gets the data loader for this business object.
        /// </summary>
        public static BusinessObjectDataLoader<DivisionWorkingTime> GetLoader()
        {
			// A new GarraToPMModel is created on every call, so two calls return loaders from
			// separate model instances.
			return new GarraToPMModel().GetLoader<DivisionWorkingTime>();
        }

        #endregion


		/// <summary>
		/// OPTION_PROMPT::DivisionWorkingTimeId
		/// </summary>
		/// <value>
		/// DIVISIONWORKINGTIMEID_DESCRIPTION
		/// </value>
        [FieldName("_divisionWorkingTimeId")]
        [PromptName("DivisionWorkingTimeId",  null, false, false)]
        [ColumnInfo(true, false)]
        public virtual Guid DivisionWorkingTimeId
        { 
			get
			{
				return _divisionWorkingTimeId;
			}
			// The setter is private, so outside code cannot change the key; the constructors write
			// the backing field directly and raise no events.
			private set
			{
				// Capturing the old value first lets both events report the old and new key and
				// lets the second check see whether a change really happened.
				Guid oldValue = _divisionWorkingTimeId;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DIVISIONWORKINGTIMEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					// A handler that sets Cancel leaves the field unchanged and also suppresses
					// the changed event, because the method returns before both.
					if (e.Cancel) return;
				}

				_divisionWorkingTimeId = value;
						
				// The second check uses the captured old value, so after a successful write the
				// changed event fires exactly once per real change.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(DIVISIONWORKINGTIMEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::DivisionId
		/// </summary>
		/// <value>
		/// DIVISIONID_DESCRIPTION
		/// </value>
        [FieldName("_divisionId")]
        [PromptName("DivisionId",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid DivisionId
        { 
			get
			{
				return _divisionId;
			}
			// Unlike the key, DivisionId has a public setter, so any caller can move the record to
			// another division, subject to cancellation by a changing handler when attached.
			set
			{
				Guid oldValue = _divisionId;
				// When the object is not attached, the events are skipped and the new value is
				// stored directly, with no chance to cancel.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DIVISIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_divisionId = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(DIVISIONID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::Year
		/// </summary>
		/// <value>
		/// YEAR_DESCRIPTION
		/// </value>
        [FieldName("_year")]
        [PromptName("Year",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual int Year
        { 
			get
			{
				return _year;
			}
			// Example: on an attached object with Year 7, setting 8 raises changing with old 7 and
			// new 8; if no handler cancels, _year becomes 8 and changed carries 7 and 8. Setting 8
			// again raises nothing.
			set
			{
				int oldValue = _year;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(YEAR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_year = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(YEAR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::January
		/// </summary>
		/// <value>
		/// JANUARY_DESCRIPTION
		/// </value>
        [FieldName("_january")]
        [PromptName("January",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal January
        { 
			get
			{
				return _january;
			}
			// The twelve month setters repeat the same changing, write, changed sequence; only the
			// field and constant differ, so a change to the pattern has to be made in all of them.
			set
			{
				decimal oldValue = _january;
				// Decimal equality ignores trailing zeros, so setting 1.50 over 1.5 counts as no
				// change: no events fire, but the field still takes the new value's
				// representation.
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(JANUARY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					// Returning here on Cancel keeps the month's previous amount; the caller gets
					// no indication that the write was rejected.
					if (e.Cancel) return;
				}

				_january = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(JANUARY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::Februar
		/// </summary>
		/// <value>
		/// FEBRUAR_DESCRIPTION
		/// </value>
        [FieldName("_februar")]
        [PromptName("Februar",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal Februar
        { 
			get
			{
				return _februar;
			}
			// Setting Februar from 0 to 12.5 while attached raises changing with
			// FEBRUAR_PROPERTYNAME, 0 and 12.5, then stores 12.5 and raises changed with the same
			// pair.
			set
			{
				decimal oldValue = _februar;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(FEBRUAR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_februar = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(FEBRUAR_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::March
		/// </summary>
		/// <value>
		/// MARCH_DESCRIPTION
		/// </value>
        [FieldName("_march")]
        [PromptName("March",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal March
        { 
			get
			{
				return _march;
			}
			// Negative or very large amounts are accepted; the setter performs no range check on
			// any month value.
			set
			{
				decimal oldValue = _march;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(MARCH_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_march = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(MARCH_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::April
		/// </summary>
		/// <value>
		/// APRIL_DESCRIPTION
		/// </value>
        [FieldName("_april")]
        [PromptName("April",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal April
        { 
			get
			{
				return _april;
			}
			// Events are raised with the property name constant, not the field name, so handlers
			// see April rather than _april.
			set
			{
				decimal oldValue = _april;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(APRIL_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_april = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(APRIL_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::May
		/// </summary>
		/// <value>
		/// MAY_DESCRIPTION
		/// </value>
        [FieldName("_may")]
        [PromptName("May",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal May
        { 
			get
			{
				return _may;
			}
			// The value is stored before the changed event, so a handler reading May during that
			// event already sees the new amount.
			set
			{
				decimal oldValue = _may;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(MAY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_may = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(MAY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::June
		/// </summary>
		/// <value>
		/// JUNE_DESCRIPTION
		/// </value>
        [FieldName("_june")]
        [PromptName("June",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal June
        { 
			get
			{
				return _june;
			}
			// If a changed handler throws, the new amount has already been written and stays in
			// place.
			set
			{
				decimal oldValue = _june;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(JUNE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_june = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(JUNE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::July
		/// </summary>
		/// <value>
		/// JULY_DESCRIPTION
		/// </value>
        [FieldName("_july")]
        [PromptName("July",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal July
        { 
			get
			{
				return _july;
			}
			// IsAttached is read again after the write, so the changed event depends on the
			// attachment at that moment rather than at the start of the setter.
			set
			{
				decimal oldValue = _july;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(JULY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_july = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(JULY_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::Agust
		/// </summary>
		/// <value>
		/// AGUST_DESCRIPTION
		/// </value>
        [FieldName("_agust")]
        [PromptName("Agust",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal Agust
        { 
			get
			{
				return _agust;
			}
			// Handlers that filter by name must compare against AGUST_PROPERTYNAME, whose value is
			// spelled Agust.
			set
			{
				decimal oldValue = _agust;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(AGUST_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_agust = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(AGUST_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::September
		/// </summary>
		/// <value>
		/// SEPTEMBER_DESCRIPTION
		/// </value>
        [FieldName("_september")]
        [PromptName("September",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal September
        { 
			get
			{
				return _september;
			}
			// A changing handler sees the proposed amount before it is stored and can veto it
			// through Cancel.
			set
			{
				decimal oldValue = _september;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(SEPTEMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_september = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(SEPTEMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::Octobers
		/// </summary>
		/// <value>
		/// OCTOBERS_DESCRIPTION
		/// </value>
        [FieldName("_octobers")]
        [PromptName("Octobers",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal Octobers
        { 
			get
			{
				return _octobers;
			}
			// Handlers see the name Octobers, taken from OCTOBERS_PROPERTYNAME, for this month's
			// changes.
			set
			{
				decimal oldValue = _octobers;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(OCTOBERS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_octobers = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(OCTOBERS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::November
		/// </summary>
		/// <value>
		/// NOVEMBER_DESCRIPTION
		/// </value>
        [FieldName("_november")]
        [PromptName("November",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal November
        { 
			get
			{
				return _november;
			}
			// Repeated writes of the same amount while attached are silent, so code that relies on
			// changed events only hears about real differences.
			set
			{
				decimal oldValue = _november;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(NOVEMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_november = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(NOVEMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(e);
				}
			}
        } 

		/// <summary>
		/// OPTION_PROMPT::Decembers
		/// </summary>
		/// <value>
		/// DECEMBERS_DESCRIPTION
		/// </value>
        [FieldName("_decembers")]
        [PromptName("Decembers",  null, false, false)]
        [ColumnInfo(false, false)]
        public virtual decimal Decembers
        { 
			get
			{
				return _decembers;
			}
			// Decembers, the last of the twelve month values, follows the same sequence: the value
			// is compared, optionally vetoed, stored, then announced.
			set
			{
				decimal oldValue = _decembers;
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangingEventArgs e = new BusinessObjectPropertyValueChangingEventArgs(DECEMBERS_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(e);
					if (e.Cancel) return;
				}

				_decembers = value;
						
				if (IsAttached && oldValue != value)
				{
					BusinessObjectPropertyValueChangedEventArgs e = new BusinessObjectPropertyValueChangedEventArgs(DECEMBERS_PROPERTYNAME, oldValue, value);
					// The changed event receives the old and new amounts captured in this setter,
					// so handlers do not need to read the property to learn the previous value.
					OnPropertyValueChanged(e);
				}
			}
        } 

    }
}
