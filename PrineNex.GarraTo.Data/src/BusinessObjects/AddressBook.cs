using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Collections.Comparer;
using PrineNex.Common.Windows.Outlook;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Licensing;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
  /// <summary>
  /// Klasse, die eine Adressbuch-Menge abbildet.
  /// </summary>
  [Serializable]
  [DoNotObfuscateType]
  [TableInfo(typeof(AddressBook), true)]
  public class AddressBook : BusinessObjectBase, IComparable<AddressBook>, IAddressList
  {
    ///<summary>
    ///Feldname für die Eigenschaft AddressBookId
    ///</summary>
    public const string ADDRESSBOOKID_PROPERTYNAME = "AddressBookId";

    /// <summary>
    /// Globale AddressBookId.
    /// </summary>
    public static Guid GLOBALADDRESSBOOKID = new Guid("0F2DD8FC-896A-48A3-926D-611B7460764C");

    [PropertyName(ADDRESSBOOKID_PROPERTYNAME), ColumnInfo(true, false)]
    private Guid _addressBookId;

    ///<summary>
    ///Feldname für die Eigenschaft Name
    ///</summary>
    public const string NAME_PROPERTYNAME = "Name";

    [PropertyName(NAME_PROPERTYNAME), ColumnInfo(false, false)]
    private string _name;

    ///<summary>
    ///Feldname für die Eigenschaft IsGlobalAddressBook
    ///</summary>
    public const string ISGLOBALADDRESSBOOK_PROPERTYNAME = "IsGlobalAddressBook";

    [PropertyName(ISGLOBALADDRESSBOOK_PROPERTYNAME), ColumnInfo(false, false)]
    private bool _isGlobalAddressBook;

    ///<summary>
    ///Feldname für die Eigenschaft CreatedByContactId
    ///</summary>
    public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

    [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME), ColumnInfo(false, false)]
    private Guid _createdByContactId;

    ///<summary>
    ///Feldname für die Eigenschaft ChangedByContactId
    ///</summary>
    public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";

    [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME), ColumnInfo(false, false)]
    private Guid _changedByContactId;

    ///<summary>
    ///Feldname für die Eigenschaft CreatedDate
    ///</summary>
    public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";

    [PropertyName(CREATEDDATE_PROPERTYNAME), ColumnInfo(false, false)]
    private DateTime _createdDate;

    ///<summary>
    ///Feldname für die Eigenschaft ChangedDate
    ///</summary>
    public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";

    [PropertyName(CHANGEDDATE_PROPERTYNAME), ColumnInfo(false, false)]
    private DateTime _changedDate;

    ///<summary>
    ///Feldname für die Eigenschaft LockedBySid
    ///</summary>
    public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

    [PropertyName(LOCKEDBYSID_PROPERTYNAME), ColumnInfo(false, true)]
    private string _lockedBySid;

    private string _ownerName;

    private BusinessObjectList<Contact> _contacts;

    ///<summary>
    ///Feldname für die Eigenschaft OwnerName
    ///</summary>
    public const string OWNERNAME_PROPERTYNAME = "OwnerName";


    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="AddressBook"/>-Klasse.
    /// </summary>
    public AddressBook()
    {
      // Each new book gets a fresh id at once, so contacts can reference it before it is saved.
      _addressBookId = Guid.NewGuid();
    }

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="AddressBook"/>-Klasse.
    /// </summary>
    /// <param name="parent"></param>
    public AddressBook(BusinessObject parent)
        : this()
    {
      SetParentBusinessObject(parent);
    }

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="AddressBook"/>-Klasse.
    /// </summary>
    /// <param name="info"> </param>
    /// <param name="context"> </param>
    public AddressBook(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      // sicherstellen, dass dieses Objekt als Bestehendes Objekt markiert wird
      this.ObjectState = BusinessObjectState.Unmodified;
    }

    /// <summary>
    /// Wandelt die Instanz <see cref="AddressBook"/> Objekten in einen lesbaren Text um 
    /// </summary>
    /// <returns>
    /// Eine Zeichenfolge, die Die aktuelle <see cref="AddressBook"/> enthält.
    ///</returns>
    public override string ToString()
    {
      return this.Name;
    }

    #region Helpers

    /// <summary>
    /// Erzeugt ein neues BusinessObjectDataLoader-Objekt
    /// </summary>
    /// <returns>BusinessObjectDataLoader</returns>
    public static BusinessObjectDataLoader<AddressBook> GetLoader()
    {
      return new GarraToPMModel().GetLoader<AddressBook>();
    }

    #endregion

    #region Properties

    ///<summary>
    ///AddressBookId.
    ///</summary>
    [FieldName("_addressBookId"), PromptName(ADDRESSBOOKID_PROPERTYNAME), ColumnInfo(true, false)]
    public virtual Guid AddressBookId
    {
      get { return _addressBookId; }
      private set
      {
        var oldValue = _addressBookId;
        // The changing and changed events fire only when the object is attached and the value
        // really changes. A cancelled changing event leaves the field untouched.
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ADDRESSBOOKID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(eventArgs);
          if (eventArgs.Cancel)
            return;
        }
        _addressBookId = value;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ADDRESSBOOKID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(eventArgs);
        }
      }
    }

    ///<summary>
    ///Name.
    ///</summary>
    [FieldName("_name"), PromptName(NAME_PROPERTYNAME), ColumnInfo(false, false, 255)]
    public virtual string Name
    {
      get { return _name; }
      set
      {
        var oldValue = _name;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(NAME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(eventArgs);
          if (eventArgs.Cancel)
            return;
        }
        _name = value;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(NAME_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(eventArgs);
        }
      }
    }

    ///<summary>
    ///IsGlobalAddressBook.
    ///</summary>
    [FieldName("_isGlobalAddressBook"), PromptName(ISGLOBALADDRESSBOOK_PROPERTYNAME), ColumnInfo(false, false)]
    public virtual bool IsGlobalAddressBook
    {
      get { return _isGlobalAddressBook; }
      set
      {
        var oldValue = _isGlobalAddressBook;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISGLOBALADDRESSBOOK_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(eventArgs);
          if (eventArgs.Cancel)
            return;
        }
        _isGlobalAddressBook = value;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISGLOBALADDRESSBOOK_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(eventArgs);
        }
      }
    }

    ///<summary>
    ///CreatedByContactId.
    ///</summary>
    [FieldName("_createdByContactId"), PromptName(CREATEDBYCONTACTID_PROPERTYNAME), ColumnInfo(false, false)]
    public virtual Guid CreatedByContactId
    {
      get { return _createdByContactId; }
      set
      {
        var oldValue = _createdByContactId;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(eventArgs);
          if (eventArgs.Cancel)
            return;
        }
        _createdByContactId = value;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(eventArgs);
        }
      }
    }

    ///<summary>
    ///ChangedByContactId.
    ///</summary>
    [FieldName("_changedByContactId"), PromptName(CHANGEDBYCONTACTID_PROPERTYNAME), ColumnInfo(false, false)]
    public virtual Guid ChangedByContactId
    {
      get { return _changedByContactId; }
      set
      {
        var oldValue = _changedByContactId;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(eventArgs);
          if (eventArgs.Cancel)
            return;
        }
        _changedByContactId = value;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(eventArgs);
        }
      }
    }

    ///<summary>
    ///CreatedDate.
    ///</summary>
    [FieldName("_createdDate"), PromptName(CREATEDDATE_PROPERTYNAME), ColumnInfo(false, false)]
    public virtual DateTime CreatedDate
    {
      get { return _createdDate; }
      set
      {
        var oldValue = _createdDate;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(eventArgs);
          if (eventArgs.Cancel)
            return;
        }
        _createdDate = value;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(eventArgs);
        }
      }
    }

    ///<summary>
    ///ChangedDate.
    ///</summary>
    [FieldName("_changedDate"), PromptName(CHANGEDDATE_PROPERTYNAME), ColumnInfo(false, false)]
    public virtual DateTime ChangedDate
    {
      get { return _changedDate; }
      set
      {
        var oldValue = _changedDate;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanging(eventArgs);
          if (eventArgs.Cancel)
            return;
        }
        _changedDate = value;
        if (IsAttached && oldValue != value)
        {
          var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
          OnPropertyValueChanged(eventArgs);
        }
      }
    }

    ///<summary>
    ///LockedBySid.
    ///</summary>
    [FieldName("_lockedBySid"), PromptName(LOCKEDBYSID_PROPERTYNAME), ColumnInfo(false, true, 255)]
    public override string LockedBySid
    {
      get { return _lockedBySid; }
      // Unlike the other properties, setting this one raises no change events.
      set { _lockedBySid = value; }
    }

    #endregion

    /// <summary>
    /// Gibt alle Adressbücher zurück, die für den aktuellen Benutzer einlesbar sind.
    /// </summary>
    public static BusinessObjectList<AddressBook> GetMyAddressBooks()
    {
      // Without the contacts feature the method returns an empty list and skips the permission
      // checks and the database query entirely.
      if (!IQLicenseManager.Instance.Features.ContactsEnabled)
        return new BusinessObjectList<AddressBook>();
			bool isReadFullAccess = GlobalPermission.IsPermissionAllowed("AddressBookRead");
			bool isReadOwnAccess = GlobalPermission.IsPermissionAllowed("UserAddressBookRead");
			Contact currentContact = Contact.CurrentContact;

			BusinessObjectList<AddressBook> addressbooks = new BusinessObjectList<AddressBook>();

			// Wenn Leseberechtigung für alle Adressbücher vorhanden, dann alle Adressbücher einlesen, die dem aktuellen Benutzer erlaubt werden.
			if (isReadFullAccess)
			{
				addressbooks = GetLoader().Where(a => a.IsGlobalAddressBook || a.CreatedByContactId == currentContact.ContactId);
			}
			else if (isReadOwnAccess)
			{
				addressbooks = GetLoader().Where(a => a.CreatedByContactId == currentContact.ContactId);
			}

			// The sort uses IComparable<AddressBook>, so the books come out ordered by Name.
			addressbooks.Sort();
      return addressbooks;
    }

    ///<summary>
    ///Gibt zurück, ob der Benutzer dieses Adressbuch lesen oder in Listen selektieren darf.
    ///</summary>
    public bool IsReadAllowed
    {
      get
      {
        // The general permission grants the right on any book. The user-level permission grants it
        // only on books the current contact created.
        if (GlobalPermission.IsPermissionAllowed("AddressBookRead"))
          return true;
        if (GlobalPermission.IsPermissionAllowed("UserAddressBookRead") && this.CreatedByContactId == Contact.CurrentContact.ContactId)
          return true;
        return false;
      }
    }

    ///<summary>
    ///Gibt zurück, ob der Benutzer Änderungen an einem Adressbuch vornehmen und speichern darf.
    ///</summary>
    public bool IsModifiedAllowed
    {
      get
      {
        // The same two-level rule as for reading applies: the general modify right, or the
        // user-level right on the current contact's own books.
        if (GlobalPermission.IsPermissionAllowed("AddressBookModify"))
          return true;
        if (GlobalPermission.IsPermissionAllowed("UserAddressBookModify") && this.CreatedByContactId == Contact.CurrentContact.ContactId)
          return true;
        return false;
      }
    }

    ///<summary>
    ///Gibt zurück, ob der Benutzer das Adressbuch löschen darf.
    ///</summary>
    public bool IsDeleteAllowed
    {
      get
      {
        // The same two-level rule applies to deleting: the general delete right, or the user-level
        // right on the current contact's own books.
        if (GlobalPermission.IsPermissionAllowed("AddressBookDelete"))
          return true;
        if (GlobalPermission.IsPermissionAllowed("UserAddressBookDelete") && this.CreatedByContactId == Contact.CurrentContact.ContactId)
          return true;
        return false;
      }
    }

    /// <summary>
    /// Gibt alle zu diesem Addressbuch gehörenden Kontakte zurück.
    /// </summary>
    public BusinessObjectList<Contact> Contacts
    {
      get
      {
        // The contacts are loaded once and cached. Later changes in the database stay invisible
        // until Reload clears the cache.
        if (_contacts == null)
        {
          _contacts = Contact.GetLoader().Where(contact => contact.AddressBookId == this.AddressBookId);
          // The contacts are sorted by DisplayName once, at load time. Contacts added to the list
          // afterwards are not re-sorted.
          _contacts.Sort(new IQLinqComparer<Contact>(c => c.DisplayName));
        }
        return _contacts;
      }
    }

    /// <summary>
    /// Gibt den Namen der Person zurück, dem dieses Adressbuch gehört.
    /// </summary>
    public string OwnerName
    {
      get
      {
        //Kann nur im Kontaktsecurity-Conntext funktioneren. Daher on demand einlesen
        if (_ownerName == null)
        {
          Contact contact = BusinessObjectCache.GetContactById(this.CreatedByContactId);
          _ownerName = contact != null ? contact.DisplayName : string.Empty;
        }
        return _ownerName;
      }
    }

    /// <summary>
    /// Leert die Liste der Kontakte und lädt sie aus der Datenbank neu.
    /// </summary>
    public void Reload()
    {
      // Only the cache is cleared here. The next read of Contacts queries the database again.
      _contacts = null;
    }

    /// <summary>
    /// Löscht beim Löschen des Adressbuchs auch dessen Kontakte.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnStateChanged(BusinessObjectStateChangedEventArgs e)
    {
      base.OnStateChanged(e);
      if (e.CurrentState == BusinessObjectState.Deleted)
      {
        // The loop runs backwards because RemoveAt shifts later items down. Counting up would skip
        // every second contact.
        for (int index = Contacts.Count - 1; index >= 0; index--)
        {
          // Each contact is marked deleted in the data model before it leaves the cached list, so
          // no contact is dropped without a delete being recorded.
          DataModel.Delete(Contacts[index]);
          Contacts.RemoveAt(index);
        }
      }
    }

    int IComparable<AddressBook>.CompareTo(AddressBook obj)
    {
      // A null book sorts before any non-null book.
      if (obj == null) return 1;
      // Ordering relies on string.CompareTo, which is culture-sensitive. This throws if this
      // book's Name is null.
      return this.Name.CompareTo(obj.Name);
    }


    /// <summary>
    /// The explicit interface member exposes the same cached, sorted contact list as Contacts.
    /// </summary>
    IEnumerable<IOutlookContact> IAddressList.Contacts
    {
      get { return Contacts; }
    }
  }
}
