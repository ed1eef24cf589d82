using System;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using PrineNex.GarraTo.Data.Resources;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Represents a client.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(Client))]
    public class Client : BusinessObjectBase, IComparable<Client>
    {
        #region consts

        /// <summary>
        /// Represents the <see cref="ClientId"/> property name.
        /// </summary>
        public const string CLIENTID_PROPERTYNAME = "ClientId";

        /// <summary>
        /// Represents the <see cref="Name"/> property name.
        /// </summary>
        public const string NAME_PROPERTYNAME = "Name";

        /// <summary>
        /// Represents the <see cref="NumberPrefix"/> property name.
        /// </summary>
        public const string NUMBERPREFIX_PROPERTYNAME = "NumberPrefix";

        /// <summary>
        /// Represents the <see cref="NumberIncremential"/> property name.
        /// </summary>
        public const string NUMBERINCREMENTIAL_PROPERTYNAME = "NumberIncremential";

        /// <summary>
        /// Represents the <see cref="NumberSuffix"/> property name.
        /// </summary>
        public const string NUMBERSUFFIX_PROPERTYNAME = "NumberSuffix";

        /// <summary>
        /// Represents the <see cref="Number"/> property name.
        /// </summary>
        public const string NUMBER_PROPERTYNAME = "Number";
            
        /// <summary>
        /// Represents the ClientName property name.
        /// </summary>
        // ReSharper disable MemberCanBePrivate.Global
        public const string CLIENTNAME_PROPERTYNAME = "ClientName";
        

        /// <summary>
        /// Represents the ClientNumber property name.
        /// </summary>
        public const string CLIENTNUMBER_PROPERTYNAME = "ClientNumber";
        

        #endregion

        #region fields

        [PropertyName(CLIENTID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _clientId;

  
        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        string _name;

        [PropertyName(NUMBERPREFIX_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        string _numberPrefix;

        [PropertyName(NUMBERINCREMENTIAL_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        int? _numberIncremential;

        [PropertyName(NUMBERSUFFIX_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        string _numberSuffix;

        /// <summary>
        /// Unlike the prefix, counter and suffix fields, this one is marked with different column
        /// flags, so the assembled number is kept separately from its parts.
        /// </summary>
        [PropertyName(NUMBER_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        string _number;


        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Client"/> class.
        /// </summary>
        public Client()
        {
            // Every new client gets a fresh identifier up front, so the self-exclusion in the
            // number checks works before the first save.
            _clientId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Client"/> class.
        /// </summary>
        public Client(BusinessObject parent)
            : this()
        {
            // Runs after the parameterless constructor, so the identifier already exists when the
            // parent is set.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Client"/> class.
        /// </summary>
        public Client(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // An object restored by deserialization starts in the default state rather than being
            // treated as changed.
            ObjectState = BusinessObjectState.Default;
        }

        #region methods

        /// <summary>
        /// Gets the data loader.
        /// </summary>
        /// <returns>The data loader.</returns>
        public static BusinessObjectDataLoader<Client> GetLoader()
        {
            // Each call builds a new model instance to obtain the loader.
            return new GarraToPMModel().GetLoader<Client>();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the value for ClientId.
        /// </summary>
        [FieldName("_clientId")]
        [PromptName(CLIENTID_PROPERTYNAME, null)]
        [ColumnInfo(true, false)]
        public virtual Guid ClientId
        {
            get { return _clientId; }
            private set
            {
                var oldValue = _clientId;
                // Events fire only while attached and only when the value really changes; a
                // detached object just stores the value.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CLIENTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    // A changing handler can veto the edit, in which case the field keeps its old
                    // value and no changed event is raised.
                    if (args.Cancel == true)
                        return;
                }
                // The field is written between the two events, so changing handlers still see the
                // old value and changed handlers see the new one.
                _clientId = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CLIENTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for Name.
        /// </summary>
        [FieldName("_name")]
        [PromptName(NAME_PROPERTYNAME, null)]
        [ColumnInfo(false, true, 255)]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                string oldValue = _name;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                        return;
                }
                _name = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for NumberPrefix.
        /// </summary>
        [FieldName("_numberPrefix")]
        [PromptName(NUMBERPREFIX_PROPERTYNAME, null)]
        [ColumnInfo(false, true, 50)]
        public virtual string NumberPrefix
        {
            get { return _numberPrefix; }
            set
            {
                string oldValue = _numberPrefix;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NUMBERPREFIX_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                        return;
                }
                _numberPrefix = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NUMBERPREFIX_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for NumberIncremential.
        /// </summary>
        [FieldName("_numberIncremential")]
        [PromptName(NUMBERINCREMENTIAL_PROPERTYNAME, null)]
        [ColumnInfo(false, true)]
        public virtual int? NumberIncremential
        {
            get { return _numberIncremential; }
            set
            {
                int? oldValue = _numberIncremential;
                // Nullable.Equals treats two nulls as equal and a null against a value as
                // different, so going to or from null raises the events.
                if (IsAttached && Nullable.Equals(oldValue, value) == false)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NUMBERINCREMENTIAL_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                        return;
                }
                _numberIncremential = value;

                if (IsAttached && Nullable.Equals(oldValue, value) == false)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NUMBERINCREMENTIAL_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for NumberSuffix.
        /// </summary>
        [FieldName("_numberSuffix")]
        [PromptName(NUMBERSUFFIX_PROPERTYNAME, null)]
        [ColumnInfo(false, true, 50)]
        public virtual string NumberSuffix
        {
            get { return _numberSuffix; }
            set
            {
                string oldValue = _numberSuffix;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NUMBERSUFFIX_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                        return;
                }
                _numberSuffix = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NUMBERSUFFIX_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for Number.
        /// </summary>
        [FieldName("_number")]
        [PromptName(NUMBER_PROPERTYNAME, null)]
        [ColumnInfo(false,false,50)]
        public virtual string Number
        {
            get { return _number; }
            set
            {
                string oldValue = _number;
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel == true)
                        return;
                }
                _number = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Gets the client number and client name.
        /// </summary>
        public string DisplayName
        {
            // A null Number or Name is concatenated as empty text, leaving a leading or trailing
            // space.
            get { return Number + " " + Name; }
        }

        /// <summary>
        /// Returns true if the numer of a client is already existing.
        /// </summary>
        /// <param name="clients">The list of clients.</param>
        /// <returns>True, if the number of a client is existing.</returns>
        public bool DoClientNumberExist(BusinessObjectList<Client> clients)
        {
            // Without a list to search, the check falls back to querying every client through the
            // data model.
            if (clients == null)
                return DoClientNumberExist();

            foreach (var client in clients)
            {
                // The ClientId test keeps this client from matching itself when it is already in
                // the list. Two null numbers count as equal, so a client without a number matches
                // any other client without one.
                if (client.Number == Number && client.ClientId != ClientId)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if the numer of a client is already existing.
        /// </summary>
        /// <returns>True, if the number of a client is existing.</returns>
        public bool DoClientNumberExist()
        {
            // Same rule as the list overload, but evaluated against the loader, so the result
            // reflects the loaded data rather than an in-memory list.
            var result = DataModel.GetLoader<Client>().Where(client => client.ClientId != ClientId && client.Number == Number);
            if (0 < result.Count)
                return true;
            return false;
        }

        /// <summary>
        /// Gets the client with the max incremential number.
        /// </summary>
        public static Client GetClientWithMaxIncremential()
        {
            var loader = GetLoader();
            // Clients whose NumberIncremential is null are ignored by Max; if every client has
            // null, or there are none, the result has no value and null is returned.
            var maxCLientNumber = loader.Max(client => client.NumberIncremential);
            if (maxCLientNumber.HasValue)
            {
                // Several clients can share the highest counter; only the first one returned by
                // the loader is used.
                var result = loader.Where(client => client.NumberIncremential == maxCLientNumber);
                if (result.Count > 0)
                    return result.ToList()[0];
            }
            return null;
        }


        #endregion


        #region abstract method implementation

        public override Image GetMemberIcon(Size size)
        {
            // The shared client icon is scaled to the requested size for every client.
            return PrineNex.Common.Utils.ImageUtils.ResizeImage(BusinessObjectIcons.clients, size, true);
        }

        #endregion

        #region IComparable Members

 

        int IComparable<Client>.CompareTo(Client obj)
        {
            if (obj == null)
                return 1;

            // A null Number sorts before any argument with a number; two clients without a number
            // compare as equal.
            if (Number == null)
                return obj.Number == null ? 0 : -1;

            // Uses culture-sensitive string comparison; a null obj.Number sorts first, so this
            // returns 1 when the argument has no number.
            return Number.CompareTo(obj.Number);
        }

        #endregion
    }
}
