using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using System.Xml.Serialization;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// <para>
    /// <see cref="UserDefault"/> stores user specific information about certain interaction and UI controls
    /// 
    /// </para>
    /// <para>
    /// The information is stored as key/value pairs, where the key corresponds to the name of a ui element, like a grid designer
    /// , and the value stores the user specific state of this element, except for <see cref="UserDefault"/> that are identified
    /// by their key-constant name.
    /// Currently used key names are to be found at <see cref="DataAccess.UserDefaultAccess"/>
    /// </para>
    /// </summary>
    [DoNotObfuscateType]
    [TableInfo(typeof(UserDefault))]
    [Serializable]
    public class UserDefault : BusinessObjectBase
    {
        #region Constructors

        /// <summary>
        /// Called from the object-relational mapper when an instance of <see cref="UserDefault"/> is to be materialized from data
        /// in permanent storage.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <see cref="UserDefault"/> stores user specific information about certain interaction and UI controls
        /// 
        /// </para>
        /// <para>
        /// The information is stored as key/value pairs, where the key corresponds to the name of a ui element, like a grid designer
        /// , and the value stores the user specific state of this element, except for <see cref="UserDefault"/> that are identified
        /// by their key-constant name.
        /// Currently used key names are to be found at <see cref="DataAccess.UserDefaultAccess"/>
        /// </para>
        /// <para>
        /// Do not call this constructor explicitly. Use the static UserDefault.GetLoader() method instead.
        /// </para></remarks>
        public UserDefault()
        {
            // Every instance starts with a fresh identifier. The setter is private, so the id can
            // only change from inside this class.
            _userDefaultId = Guid.NewGuid();
        }

        /// <summary>
        /// Called from the object-relational mapper when an instance of <see cref="UserDefault"/> is to be materialized from data
        /// in permanent storage.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <see cref="UserDefault"/> stores user specific information about certain interaction and UI controls
        /// 
        /// </para>
        /// <para>
        /// The information is stored as key/value pairs, where the key corresponds to the name of a ui element, like a grid designer
        /// , and the value stores the user specific state of this element, except for <see cref="UserDefault"/> that are identified
        /// by their key-constant name.
        /// Currently used key names are to be found at <see cref="DataAccess.UserDefaultAccess"/>
        /// </para>
        /// <para>
        /// Do not call this constructor explicitly. Use the static UserDefault.GetLoader() method instead.
        /// </para></remarks>
        public UserDefault(BusinessObject parent) : this()
        {
            // The parameterless constructor runs first, so the new id is already assigned before
            // the parent is set.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Called during deserialization (e.g. Clipboard copy/paste) 
        /// when an instance of <see cref="UserDefault"/> is to be initialized from a store.
        /// </summary>
        /// <param name="info">A holder for a serialized object's data.</param>
        /// <param name="context">The source and destination of a given serialized stream.</param>
        public UserDefault(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor restores the fields from the stream. The restored object is
            // then marked Clean, so it is not treated as new or modified until a property is
            // changed.
            ObjectState = BusinessObjectState.Clean;
        }

        #endregion //Constructors

        #region Data Access Methods

        /// <summary>
        /// Creates a loader of <see cref="UserDefault"/> Objects. 
        /// This is the recommended factory method to fetch <see cref="UserDefault"/> objects from the underlying data source.
        /// </summary>
        /// <returns>A loader of <see cref="UserDefault"/> objects</returns>
        public static BusinessObjectDataLoader<UserDefault> GetLoader()
        {
            // Each call builds a new model, and the returned loader comes from that model. Callers
            // that need one shared context should keep the loader rather than call this again.
            var model = new GarraToPMModel();
            return model.GetLoader<UserDefault>();
        }
        #endregion //Data Access Methods

        #region Distinct & Identity Property Definitions

        #region UserDefaultId

        /// <summary>
        /// Property name of <see cref="UserDefaultId"/>
        /// </summary>
        public const string USERDEFAULTID_PROPERTYNAME = "UserDefaultId";

        [PropertyName(USERDEFAULTID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _userDefaultId;

        /// <summary>
        /// Gets the UserDefault_ID.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <see cref="UserDefault"/> stores user specific information about certain interaction and UI controls
        /// 
        /// </para>
        /// <para>
        /// The information is stored as key/value pairs, where the key corresponds to the name of a ui element, like a grid designer
        /// , and the value stores the user specific state of this element, except for <see cref="UserDefault"/> that are identified
        /// by their key-constant name.
        /// Currently used key names are to be found at <see cref="DataAccess.UserDefaultAccess"/>
        /// </para>
        /// </remarks>
        [FieldName("_userDefaultId")]
        [PromptName(USERDEFAULTID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        public virtual Guid UserDefaultId
        {   // Getter accessing the private field. Only when value is changed, the ValueChanging and ValueChanged events are raised.
            get
            {
                return _userDefaultId;
            }
            private set
            {
                var oldValue = _userDefaultId;
                // Events are raised only while the object is attached and the id really changes. A
                // detached object takes the new value silently.
                if (IsAttached && (oldValue != value))
                {
                    //raise validate event 
                    var e = new BusinessObjectPropertyValueChangingEventArgs(USERDEFAULTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e); //raises Event
                    // Cancelling keeps the previous id, and no changed event follows.
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _userDefaultId = value;
                if (IsAttached && (oldValue != value))
                {
                    //raise validated event 
                    var e = new BusinessObjectPropertyValueChangedEventArgs(USERDEFAULTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e); //raise event
                }
            }
        }

        #endregion //UserDefaultId

        #region Sid

        /// <summary>
        /// Property name of <see cref="Sid"/>
        /// </summary>
        public const string SID_PROPERTYNAME = "Sid";

        [PropertyName(SID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private String _sid;

        /// <summary>
        /// Gets or sets the SID of the Windows-User.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The user is identified by his SID to make Users with the same login-name, but different SID possible.
        /// (Until win2k3 it is possible to have two local with same login-name, but different case, like Hans/hans)
        /// </para>
        /// <para>
        /// <see cref="UserDefault"/> stores user specific information about certain interaction and UI controls
        /// 
        /// </para>
        /// </remarks>
        [FieldName("_sid")]
        [PromptName(SID_PROPERTYNAME)]
        [ColumnInfo(false, true, 255)]
        public virtual String Sid
        {   // Getter accessing the private field. Only when value is changed, the ValueChanging and ValueChanged events are raised.
            get
            {
                return _sid;
            }
            set
            {
                var oldValue = _sid;
                // String comparison is by value, so assigning an equal string raises no events.
                // Changing from null to an empty string, or back, counts as a change.
                if (IsAttached && (oldValue != value))
                {
                    //raise validate event 
                    var e = new BusinessObjectPropertyValueChangingEventArgs(SID_PROPERTYNAME, oldValue, value);
                    // Handlers get the old and new SID before the write. Cancelling keeps the old
                    // SID.
                    OnPropertyValueChanging(e); //raises Event
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _sid = value;
                if (IsAttached && (oldValue != value))
                {
                    //raise validated event 
                    var e = new BusinessObjectPropertyValueChangedEventArgs(SID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e); //raise event
                }
            }
        }

        #endregion //Sid

        #region Key

        /// <summary>
        /// Property name of <see cref="Key"/>
        /// </summary>
        public const string KEY_PROPERTYNAME = "Key";

        [PropertyName(KEY_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private String _key;

        /// <summary>
        /// Gets or sets the key of the stored value.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The identifier for the stored value, most commonly the name of the ui element state used to identify the value.
        /// 
        /// </para>
        /// <para>
        /// <see cref="UserDefault"/> stores user specific information about certain interaction and UI controls
        /// 
        /// </para>
        /// </remarks>
        [FieldName("_key")]
        [PromptName(KEY_PROPERTYNAME)]
        [ColumnInfo(false, false, 255)]
        public virtual String Key
        {   // Getter accessing the private field. Only when value is changed, the ValueChanging and ValueChanged events are raised.
            get
            {
                return _key;
            }
            set
            {
                var oldValue = _key;
                // Same value-equality rule as Sid: re-assigning an identical key is silent.
                // Changing only the case of a key counts as a change and raises both events.
                if (IsAttached && (oldValue != value))
                {
                    //raise validate event 
                    var e = new BusinessObjectPropertyValueChangingEventArgs(KEY_PROPERTYNAME, oldValue, value);
                    // Handlers get the old and new key before the write. Cancelling keeps the old
                    // key.
                    OnPropertyValueChanging(e); //raises Event
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _key = value;
                if (IsAttached && (oldValue != value))
                {
                    //raise validated event 
                    var e = new BusinessObjectPropertyValueChangedEventArgs(KEY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e); //raise event
                }
            }
        }

        #endregion //Key

        #region Value

        /// <summary>
        /// Property name of <see cref="Value"/>
        /// </summary>
        public const string VALUE_PROPERTYNAME = "Value";

        [PropertyName(VALUE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private byte[] _value;

        /// <summary>
        /// Gets or sets the State of the ui element, which this <see cref="UserDefault"/> Object represents.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Mapped to a serialized BLOB
        /// </para>
        /// <para>
        /// The identifier for the stored value, most commonly the name of the ui element state used to identify the value.
        /// 
        /// </para>
        /// <para>
        /// <see cref="UserDefault"/> stores user specific information about certain interaction and UI controls
        /// 
        /// </para>
        /// </remarks>
        [FieldName("_value")]
        [PromptName(VALUE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        public virtual byte[] Value
        {   // Getter accessing the private field. Only when value is changed, the ValueChanging and ValueChanged events are raised.
            get
            {
                return _value;
            }
            set
            {
                // Arrays are compared by reference here, not by content. Assigning a new array
                // with the same bytes still counts as a change and raises both events. Changing
                // bytes inside the current array in place raises nothing, because the reference
                // stays the same.
                var oldValue = _value;
                if (IsAttached && (oldValue != value))
                {
                    //raise validate event 
                    var e = new BusinessObjectPropertyValueChangingEventArgs(VALUE_PROPERTYNAME, oldValue, value);
                    // The event arguments carry the old and new array references, not copies. A
                    // handler that alters them alters the arrays themselves.
                    OnPropertyValueChanging(e); //raises Event
                    if (e.Cancel)
                    {
                        // On cancel the previous array stays referenced, and no changed event is
                        // raised.
                        return;
                    }
                }
                _value = value;
                if (IsAttached && (oldValue != value))
                {
                    //raise validated event 
                    var e = new BusinessObjectPropertyValueChangedEventArgs(VALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e); //raise event
                }
            }
        }

        #endregion //Value

        #endregion //Distinct & Identity Property Definitions

        #region Virtual Properties

        /// <summary>
        /// Deserialize the BLOB to a type if possible.
        /// </summary>
        [MemberVisibility(Section.Form)]
        public bool? ValueBool
        {
            get
            {
                // A null Value reads as false, not null. A row that was never written therefore
                // behaves like an explicit "no". A stored null, after deserialization, reads as
                // null.
                if (Value != null)
                {
                    // Nullable properties produces serialized null
                    object o = BinaryUtils.DeserializeObject(Value);

                    // Any stored object that is not a bool reads as null. A blob holding some
                    // other state does not throw here; it just gives no yes/no answer.
                    if(o is bool)
                        return (bool?)o;
                    else
                        return null;
                }

                return false;
            }
            set
            {
                // This goes through the Value setter, so the usual changing/changed events fire
                // and a handler can cancel the write. Assigning null stores a serialized null,
                // which later reads back as null rather than false. Every assignment makes a new
                // array, so by the reference check in Value it always counts as a change while
                // attached.
                Value = BinaryUtils.SerializeObject(value);
            }
        }
        #endregion //Virtual Properties
    }
}
