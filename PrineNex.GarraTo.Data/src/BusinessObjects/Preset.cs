/*
 * Holds one Preset record as a business object with a key Guid, a type number, a name, dates,
 * contact ids, an amount and a global flag. Each data property's setter runs the same pattern:
 * when the object is attached and the value really changes, it raises a cancellable changing
 * event, stores the value, then raises a changed event. Preset positions are loaded lazily through
 * DataModel, filtered by PresetId and sorted, and list events turn later inserts and removals into
 * DataModel adds and deletes. Creator and last-changer contacts are fetched through
 * BusinessObjectCache and kept until their id fields change.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using PrineNex.Common.Collections.Generics;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using System.Windows.Forms;


namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Preset ist die von GarraToPMModel generierte Klasse fuer das BusinessObject Preset.
    /// 
    /// Die Daten des Businessobjektes finden Sie in der Datenbanktabelle Preset.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(Preset), true)]
    public class Preset : BusinessObjectBase, IComparable
    {
        #region Konstruktoren

        /// <summary>
        /// Preset erstellt eine neue Instanz der Klasse.
        /// </summary>
        public Preset()
        {

#pragma warning disable 612, 618

            _presetId = Guid.NewGuid();

#pragma warning restore 612, 618
        }

        /// <summary>
        /// Preset erstellt eine neue Instanz der Klasse als Kind-BusinessObjekt eines anderen.
        /// </summary>
        /// <param name="parent">
        /// Das Eltern-BusinessObjekt.
        /// </param>
        public Preset(BusinessObject parent) : this()
        {
            // Chaining to this() means a child preset also receives a fresh PresetId before its
            // parent is set.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Preset wird aufgerufen, wenn Serialisierung angefordert wird. Objekt muss direkt als "in sync" gekennzeichnet sein.
        /// </summary>
        /// <param name="info">
        /// Das SerializationInfo-Objekt, welches die Serialisierungsdaten enthaelt.
        /// </param>
        /// <param name="context">
        /// Der StreamingContext, der die Serialisierungsdaten angibt.
        /// </param>
        public Preset(SerializationInfo info, StreamingContext context)
           : base(info, context)
        {
            // This constructor does not chain to this(), so no new Guid is made here; after the
            // base constructor runs, the state is forced to InSync as the summary requires.
            ObjectState = BusinessObjectState.InSync;
        }

        #endregion
        #region GetLoader

        /// <summary>
        /// GetLoader gibt eine BusinessObjectDataLoader fuer diesen Typ zurueck.
        /// </summary>
        /// <returns>
        /// Ein neuer BusinessObjectDataLoader fuer Preset.
        /// </returns>
        public new static BusinessObjectDataLoader<Preset> GetLoader()
        {
            // Every call builds a new GarraToPMModel and asks it for a loader, so nothing is
            // shared between calls; the new modifier hides the base class's GetLoader.
            return new GarraToPMModel().GetLoader<Preset>();
        }
        #endregion


        #region Eigenschaften

        /// <summary>
        /// PresetId enthaelt die Dateneigenschaft PresetId.
        /// </summary>
        public const string PRESETID_PROPERTYNAME = "PresetId";

        /// <summary>
        /// The field is tied to PRESETID_PROPERTYNAME here and the property points back to it
        /// through FieldName("_presetId"), so the constant, field name and property must be renamed
        /// together; the same pairing holds for every data property below.
        /// </summary>
        [PropertyName(PRESETID_PROPERTYNAME)]
        [ColumnInfo(true)]
        private Guid _presetId;

        /// <summary>
        /// PresetId 
        /// </summary>
        /// <value>
        /// PresetId enthaelt die Dateneigenschaft PresetId.
        /// </value>
        [FieldName("_presetId")]
        [PromptName("PresetId")]
        [ColumnInfo(true)]
        public virtual Guid PresetId
        {
            get
            {
                return _presetId;
            }
            // The setter is private, so only code inside Preset can change the key; the
            // constructors write the field directly instead.
            private set
            {
                var oldValue = _presetId;
                
                // Events are raised only for an attached object and only on a real change; setting
                // the same value, or any value on a detached object, stores it silently.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PRESETID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    // A changing handler can veto the change by setting Cancel; returning here
                    // leaves the old value in place and skips the changed event.
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                // The assignment runs for attached and detached objects alike; only the events
                // depend on IsAttached.
                _presetId = value;

                // oldValue was captured before the assignment, so the changed event carries the
                // previous value; the same test is repeated because the field has changed in
                // between.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PRESETID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// PresetType enthaelt die Dateneigenschaft PresetType.
        /// </summary>
        public const string PRESETTYPE_PROPERTYNAME = "PresetType";

        [PropertyName(PRESETTYPE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private int _presetType;

        /// <summary>
        /// PresetType 
        /// </summary>
        /// <value>
        /// PresetType enthaelt die Dateneigenschaft PresetType.
        /// </value>
        [FieldName("_presetType")]
        [PromptName("PresetType")]
        [ColumnInfo(false, false)]
        public virtual int PresetType
        {
            get
            {
                return _presetType;
            }
            set
            {
                var oldValue = _presetType;
                
                // PresetType is compared as a plain int, so assigning the number it already holds
                // raises no events.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PRESETTYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _presetType = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PRESETTYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// Name enthaelt die Dateneigenschaft Name.
        /// </summary>
        public const string NAME_PROPERTYNAME = "Name";

        [PropertyName(NAME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private string _name;

        /// <summary>
        /// Name 
        /// </summary>
        /// <value>
        /// Name enthaelt die Dateneigenschaft Name.
        /// </value>
        [FieldName("_name")]
        [PromptName("Name")]
        [ColumnInfo(false, false, 255)]
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                var oldValue = _name;
                
                // String != compares text, not references, so assigning an equal string raises
                // nothing, while going from null to an empty string counts as a change and raises
                // both events.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _name = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// PresetDate enthaelt die Dateneigenschaft PresetDate.
        /// </summary>
        public const string PRESETDATE_PROPERTYNAME = "PresetDate";

        [PropertyName(PRESETDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _presetDate;

        /// <summary>
        /// PresetDate 
        /// </summary>
        /// <value>
        /// PresetDate enthaelt die Dateneigenschaft PresetDate.
        /// </value>
        [FieldName("_presetDate")]
        [PromptName("PresetDate")]
        [ColumnInfo(false, false)]
        public virtual DateTime PresetDate
        {
            get
            {
                return _presetDate;
            }
            set
            {
                var oldValue = _presetDate;
                
                // DateTime equality compares ticks only, so changing just the Kind of an otherwise
                // equal date is not treated as a change.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PRESETDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _presetDate = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PRESETDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// CreatedByContactId enthaelt die Dateneigenschaft CreatedByContactId.
        /// </summary>
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _createdByContactId;

        /// <summary>
        /// CreatedByContactId 
        /// </summary>
        /// <value>
        /// CreatedByContactId enthaelt die Dateneigenschaft CreatedByContactId.
        /// </value>
        [FieldName("_createdByContactId")]
        [PromptName("CreatedByContactId")]
        [ColumnInfo(false, false)]
        public virtual Guid CreatedByContactId
        {
            get
            {
                return _createdByContactId;
            }
            set
            {
                var oldValue = _createdByContactId;
                
                // Guid comparison is by value; setting Guid.Empty over a real id counts as a
                // change like any other.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _createdByContactId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// CreatedDate enthaelt die Dateneigenschaft CreatedDate.
        /// </summary>
        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";

        [PropertyName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _createdDate;

        /// <summary>
        /// CreatedDate 
        /// </summary>
        /// <value>
        /// CreatedDate enthaelt die Dateneigenschaft CreatedDate.
        /// </value>
        [FieldName("_createdDate")]
        [PromptName("CreatedDate")]
        [ColumnInfo(false, false)]
        public virtual DateTime CreatedDate
        {
            get
            {
                return _createdDate;
            }
            set
            {
                var oldValue = _createdDate;
                
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _createdDate = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// ChangedByContactId enthaelt die Dateneigenschaft ChangedByContactId.
        /// </summary>
        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";

        [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _changedByContactId;

        /// <summary>
        /// ChangedByContactId 
        /// </summary>
        /// <value>
        /// ChangedByContactId enthaelt die Dateneigenschaft ChangedByContactId.
        /// </value>
        [FieldName("_changedByContactId")]
        [PromptName("ChangedByContactId")]
        [ColumnInfo(false, false)]
        public virtual Guid ChangedByContactId
        {
            get
            {
                return _changedByContactId;
            }
            set
            {
                var oldValue = _changedByContactId;
                
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _changedByContactId = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// ChangedDate enthaelt die Dateneigenschaft ChangedDate.
        /// </summary>
        public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";

        [PropertyName(CHANGEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _changedDate;

        /// <summary>
        /// ChangedDate 
        /// </summary>
        /// <value>
        /// ChangedDate enthaelt die Dateneigenschaft ChangedDate.
        /// </value>
        [FieldName("_changedDate")]
        [PromptName("ChangedDate")]
        [ColumnInfo(false, false)]
        public virtual DateTime ChangedDate
        {
            get
            {
                return _changedDate;
            }
            set
            {
                var oldValue = _changedDate;
                
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _changedDate = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// AmountAssets enthaelt die Dateneigenschaft AmountAssets.
        /// </summary>
        public const string AMOUNTASSETS_PROPERTYNAME = "AmountAssets";

        [PropertyName(AMOUNTASSETS_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private double _amountAssets;

        /// <summary>
        /// AmountAssets 
        /// </summary>
        /// <value>
        /// AmountAssets enthaelt die Dateneigenschaft AmountAssets.
        /// </value>
        [FieldName("_amountAssets")]
        [PromptName("AmountAssets")]
        [ColumnInfo(false, false)]
        public virtual double AmountAssets
        {
            get
            {
                return _amountAssets;
            }
            set
            {
                var oldValue = _amountAssets;
                // For doubles, NaN != NaN is true, so assigning NaN when the field already holds
                // NaN still raises the changing and changed events each time.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(AMOUNTASSETS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _amountAssets = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(AMOUNTASSETS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// IsGlobal enthaelt die Dateneigenschaft IsGlobal.
        /// </summary>
        public const string ISGLOBAL_PROPERTYNAME = "IsGlobal";

        [PropertyName(ISGLOBAL_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private bool _isGlobal;

        /// <summary>
        /// IsGlobal 
        /// </summary>
        /// <value>
        /// IsGlobal enthaelt die Dateneigenschaft IsGlobal.
        /// </value>
        [FieldName("_isGlobal")]
        [PromptName("IsGlobal")]
        [ColumnInfo(false, false)]
        public virtual bool IsGlobal
        {
            get
            {
                return _isGlobal;
            }
            set
            {
                var oldValue = _isGlobal;
                
                // A bool can only flip between two values, so any assignment that raises events
                // here is a toggle.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ISGLOBAL_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _isGlobal = value;

                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ISGLOBAL_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        /// <summary>
        /// LockedBySid enthaelt die Eigenschaft LockedBySid.
        /// </summary>
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

        /// <summary>
        /// Unlike the other fields, this one is marked ColumnInfo(false, true); the property below
        /// carries a length of 255.
        /// </summary>
        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private string _lockedBySid;

        /// <summary>
        /// LockedBySid 
        /// </summary>
        /// <value>
        /// Interagiert mit der Datenbankspalte LockedBySid.
        /// </value>
        [FieldName("_lockedBySid")]
        [PromptName("LockedBySid")]
        [ColumnInfo(false, true, 255)]
        public override string LockedBySid
        {
            get
            {
                return _lockedBySid;
            }
            // This override stores the value with no IsAttached check and raises no changing or
            // changed events, so a lock change cannot be cancelled by handlers.
            set
            {
                _lockedBySid = value;
            }
        }
        #endregion

        #region Enums

        #region Enum für PresetType

        /// <summary>
        /// PresetTypeName enthaelt den Namen der Eigenschaft PresetTypeName.
        /// </summary>
        public const string PRESETTYPENAME_PROPERTYNAME = "PresetTypeName";

        /// <summary>
        /// Name der Eigenschaft für den Benutzer der Anwendung
        /// </summary>
        [PromptName("PresetTypeName")]
        public string PresetTypeName
        {
            get
            {
                // The stored int is cast to BudgetTypes and turned into its member name; a number
                // with no matching member becomes its digits, so PresetType 7 without such a
                // member yields the key PRESET_TYPE_7.
                string resourceKey = "PRESET_TYPE_" + ((BudgetTypes)PresetType).ToString();
                // The whole key is upper-cased before the lookup, so the resource entries must use
                // upper-case keys regardless of how the enum members are spelled.
                return ResourceManager.GetString(resourceKey.ToUpper());
            }
        }

        #endregion

        #endregion

        #region Alle Methoden

        /// <summary>
        /// Erstellt ein neues Preset bestehend aus den wichtigsten Eigenschaften 
        /// </summary>
        public static Preset NewDefault(Guid contactId)
        {
            // The object initializer runs the public setters after the constructor, so the new
            // PresetId from the constructor is kept; the three DateTime.Now reads are separate and
            // may differ by a few ticks, and PresetType stays 0.
            return new Preset
            {
                CreatedByContactId = contactId,
                ChangedByContactId = contactId,
                CreatedDate = DateTime.Now,
                ChangedDate = DateTime.Now,
                PresetDate = DateTime.Now,
                Name = "New",
                IsGlobal = true,
                AmountAssets = 0
            };
        }

        #endregion

        #region Positionen

        /// <summary>
        /// Marked NonSerialized, so after deserialization the list is null and gets reloaded on
        /// first access.
        /// </summary>
        [NonSerialized]
        private BusinessObjectList<PresetPosition> _presetPositions;

        /// <summary>
        /// PresetPositions returns all Preset Positions that belongs to this Preset. 
        /// </summary>
        public BusinessObjectList<PresetPosition> PresetPositions
        {
            get
            {
                // The positions are loaded once per instance; later reads return the same list and
                // do not see rows added to the database by other code.
                if (_presetPositions == null)
                {
                    _presetPositions = DataModel.GetLoader<PresetPosition>().Where(position => position.PresetId == PresetId);
                    // The Inserted and Removed handlers are attached only after loading and
                    // sorting, so neither step reaches DataModel.Add or DataModel.Delete.
                    _presetPositions.Sort();
                    _presetPositions.Inserted += _presetPositions_Inserted;
                    _presetPositions.Removed += _presetPositions_Removed;
                }

                return _presetPositions;
            }
            // Assigning a list here does not subscribe the Inserted and Removed handlers to it;
            // assigning null makes the next read reload from the loader and subscribe again.
            set { _presetPositions = value; }
        }

        void _presetPositions_Removed(object sender, ObserverListRemoveEventArgs<PresetPosition> e)
        {
            // Removing a position from the list deletes it in DataModel straight away; no other
            // step is needed to drop it.
            DataModel.Delete(e.Item);
        }

        void _presetPositions_Inserted(object sender, ObserverListInsertEventArgs<PresetPosition> e)
        {
            // The position is stamped with this preset's id before DataModel.Add, so an item
            // created with another or empty PresetId still ends up belonging to this preset.
            e.Item.PresetId = this.PresetId;
            DataModel.Add(e.Item);
        }

        #endregion

        #region BusinessObject Accessor Methoden

        /// <summary>
        /// CreatedByName enthaelt den Namen der Eigenschaft CreatedByName.
        /// </summary>
        public const string CREATEDBYNAME_PROPERTYNAME = "CreatedByName";

        /// <summary>
        /// ChangedByName enthaelt den Namen der Eigenschaft ChangedByName.
        /// </summary>
        public const string CHANGEDBYNAME_PROPERTYNAME = "ChangedByName";

        /// <summary>
        /// NonSerialized cache for the creator contact; it is rebuilt on demand from
        /// CreatedByContactId.
        /// </summary>
        [NonSerialized]
        private Contact _createdBy;

        /// <summary>
        /// Gibt den Resource - BusinessOnject zurueck, der dieses Objekt angelegt hat.
        /// </summary>
        public Contact CreatedBy
        {
            get
            {
                // The cached contact is replaced when it is missing or its ContactId no longer
                // matches CreatedByContactId; if the cache lookup returns null, the lookup is
                // tried again on every read.
                if (_createdBy == null || !_createdBy.ContactId.Equals(CreatedByContactId))
                {
                    _createdBy = BusinessObjectCache.GetContactById(CreatedByContactId);
                }

                return _createdBy;
            }
        }

        /// <summary>
        /// Liefert die Bezeichnung der Person die das Preset angelegt hat.
        /// </summary>
        [PromptName("CreatedByName")]
        public string CreatedByName
        {
            get
            {
                // The first CreatedBy read may hit BusinessObjectCache; the second one returns the
                // contact cached by the first.
                if (CreatedBy != null)
                {
                    // The creator is shown by DisplayName, whereas ChangedByName below uses the
                    // contact's Name property.
                    return CreatedBy.DisplayName;
                }
                // With no contact found the name is an empty string, never null.
                return string.Empty;
            }
        }

        [NonSerialized]
        private Contact _changedBy;

        /// <summary>
        /// Gibt den Resource - BusinessOnject zurueck, der dieses Objekt zuletzt geandert hat.
        /// </summary>
        public Contact ChangedBy
        {
            get
            {
                // Same refresh rule as CreatedBy: changing ChangedByContactId makes the next read
                // fetch the matching contact.
                if (_changedBy == null || !_changedBy.ContactId.Equals(ChangedByContactId))
                {
                    _changedBy = BusinessObjectCache.GetContactById(ChangedByContactId);
                }

                return _changedBy;
            }
        }

        /// <summary>
        /// Liefert die Bezeichnung der Person die das Preset zuletzt bearbeitet hat.
        /// </summary>
        [PromptName("ChangedByName")]
        public string ChangedByName
        {
            get
            {
                if (ChangedBy != null)
                {
                    // Here the contact's Name is used, not DisplayName as in CreatedByName.
                    return ChangedBy.Name;
                }
                return string.Empty;
            }
        }

        #endregion

        #region Object Override Methoden

        /// <summary>
        /// Implemented explicitly, so this ordering is used only through the IComparable interface,
        /// for instance by non-generic sorts.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            // A different runtime type, including a subclass, always ranks this object as greater,
            // so mixed lists keep no defined order between the types.
            if (obj.GetType() != GetType())
            {
                return 1;
            }

            var compareObject = (Preset)obj;

            // Ordering is by Name with culture-sensitive string comparison; when the other Name is
            // null the result is positive, while a null Name on this object throws a
            // NullReferenceException.
            return Name.CompareTo(compareObject.Name);
        }

        #endregion
    }
}
