using System;
using System.DirectoryServices;
using System.Linq;
using System.Web;
using System.Text;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Security.Principal;
using System.Runtime.InteropServices;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
  /// <summary>
  /// Holds all client information needed for the client licensing.
  /// </summary>
  [Serializable, DoNotObfuscateType, TableInfo(typeof(ClientLicense))]
  public class ClientLicense : BusinessObjectBase
  {
    /// <summary>
    /// Defines the Outlook User license Guid
    /// </summary>
    private static Guid OL_USER_LICENSE_ID = new Guid("788B4006-BA74-44C8-AA60-A34CC5312095");
    /// <summary>
    /// Defines the Web User license Guid
    /// </summary>
    private static Guid WEB_USER_LICENSE_ID = new Guid("E0E5AE5C-FA27-4110-8BDC-9139B5FDEDD3");
    /// <summary>
    /// Defines the Universal User license Guid
    /// </summary>
    private static Guid UNI_USER_LICENSE_ID = new Guid("03A3D795-AF79-4612-ACF8-76227C7CA55E");
    /// <summary>
    /// Defines the MachineLicense licensee Guid
    /// </summary>
    private static Guid MACHINE_LICENSE_ID = new Guid("7ECA4089-57E7-4438-8FC4-A1A5F511DDF9");
    /// <summary>
    /// Defines the Viewer User license Guid
    /// </summary>
    private static Guid VIEWER_USER_LICENSE_ID = new Guid("F6A464ED-ADB2-4CDF-B1AA-C735EFCDC426");
    /// <summary>
    /// Defines the Contributor License
    /// </summary>
    private static Guid CONTRIBUTOR_LICENSE_ID = new Guid("38469041-f62f-416b-a201-79ab830e47d9");

    /// <summary>
    /// This enumeration defines the different available client licenses
    /// </summary>
    public enum ClientLicenseType
    {
      /// <summary>
      /// Master license for use by multiuser with an user per machine license
      /// </summary>
      MachineLicense,
      /// <summary>
      /// Outlook User license, used by user machines
      /// </summary>
      OlUserLicense,
      /// <summary>
      /// Web User license, used by web users
      /// </summary>
      WebUserLicense,
      /// <summary>
      /// Universal User license, used when a multi user license is used without machine configuration
      /// </summary>
      UniversalLicense,
      /// <summary>
      /// Viewer User license, used by viewers
      /// </summary>
      ViewerLicense,
      /// <summary>
      /// Contributor license, used by Contributors
      /// </summary>
      Contributors
    }

    /// <summary>
    /// Name of the ClientLicenseIdproperty
    /// </summary>
    public const string CLIENTLICENSEID_PROPERTYNAME = "ClientLicenseId";
    /// <summary>
    /// Property for the ClientLicenseId property (System.Guid)
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("ClientLicenseId")]
    [ColumnInfo(true, false)]
    private System.Guid _clientLicenseId;
    /// <summary>
    /// Name of the LicenseKeyproperty
    /// </summary>
    public const string LICENSEKEY_PROPERTYNAME = "LicenseKey";
    /// <summary>
    /// Property for the LicenseKey property (System.String)
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("LicenseKey")]
    [ColumnInfo(false, false)]
    private string _licenseKey;
    /// <summary>
    /// Name of the ClientGuidproperty
    /// </summary>
    public const string CLIENTGUID_PROPERTYNAME = "ClientGuid";
    /// <summary>
    /// Property for the ClientGuid property (System.Nullable`1[System.Guid])
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("ClientGuid")]
    [ColumnInfo(false, true)]
    private System.Nullable<System.Guid> _clientGuid;
    /// <summary>
    /// Name of the UserNameproperty
    /// </summary>
    public const string USERNAME_PROPERTYNAME = "UserName";
    /// <summary>
    /// Property for the UserName property (System.String)
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("UserName")]
    [ColumnInfo(false, true)]
    private string _userName;
    /// <summary>
    /// Name of the ClientNameproperty
    /// </summary>
    public const string CLIENTNAME_PROPERTYNAME = "ClientName";
    /// <summary>
    /// Property for the ClientName property (System.String)
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("ClientName")]
    [ColumnInfo(false, true)]
    private string _clientName;
    /// <summary>
    /// Name of the IsTerminalServerproperty
    /// </summary>
    public const string ISTERMINALSERVER_PROPERTYNAME = "IsTerminalServer";
    /// <summary>
    /// Property for the IsTerminalServer property (System.Nullable`1[System.Boolean])
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("IsTerminalServer")]
    [ColumnInfo(false, true)]
    private System.Nullable<bool> _isTerminalServer;
    /// <summary>
    /// Name of the AccessedDateTimeproperty
    /// </summary>
    public const string ACCESSEDDATETIME_PROPERTYNAME = "AccessedDateTime";
    /// <summary>
    /// Property for the AccessedDateTime property (System.Nullable`1[System.DateTime])
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("AccessedDateTime")]
    [ColumnInfo(false, true)]
    private System.Nullable<DateTime> _accessedDateTime;
    /// <summary>
    /// Name of the RequestingVersionproperty
    /// </summary>
    public const string REQUESTINGVERSION_PROPERTYNAME = "RequestingVersion";
    /// <summary>
    /// Property for the RequestingVersion property (System.String)
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("RequestingVersion")]
    [ColumnInfo(false, true)]
    private string _requestingVersion;
    /// <summary>
    /// Name of the RequestingWebVersionproperty
    /// </summary>
    public const string REQUESTINGWEBVERSION_PROPERTYNAME = "RequestingWebVersion";
    /// <summary>
    /// Property for the RequestingWebVersion property (System.String)
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("RequestingWebVersion")]
    [ColumnInfo(false, true)]
    private string _requestingWebVersion;
    /// <summary>
    /// Name of the OutlookLeaseproperty
    /// </summary>
    public const string OUTLOOKLEASE_PROPERTYNAME = "OutlookLease";
    /// <summary>
    /// Property for the OutlookLease property (System.Nullable`1[System.Guid])
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("OutlookLease")]
    [ColumnInfo(false, true)]
    private System.Nullable<System.Guid> _outlookLease;
    /// <summary>
    /// Name of the WebLeaseproperty
    /// </summary>
    public const string WEBLEASE_PROPERTYNAME = "WebLease";
    /// <summary>
    /// Property for the WebLease property (System.String)
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("WebLease")]
    [ColumnInfo(false, true)]
    private string _webLease;
    /// <summary>
    /// Name of the ExtendedOutlookLeaseproperty
    /// </summary>
    public const string EXTENDEDOUTLOOKLEASE_PROPERTYNAME = "ExtendedOutlookLease";
    /// <summary>
    /// Property for the ExtendedOutlookLease property (System.Nullable`1[System.Guid])
    /// The value of this property must be kept in a local variable, because
    /// 		it is not allowed to call the get or set accessor in the constructor.
    /// 		If this is done, virtual methods will be invoked which is not allowed in a constructor.
    /// </summary>
    [PropertyName("ExtendedOutlookLease")]
    [ColumnInfo(false, true)]
    private System.Nullable<System.Guid> _extendedOutlookLease;

    /// <summary>
    /// Converts the given binary SID to its string representation.
    /// </summary>
    /// <param name="sid">SID as byte array</param>
    /// <param name="pStringSid">Receives the SID as string</param>
    [DllImport("advapi32", CharSet = CharSet.Auto, SetLastError = true)]
    internal static extern bool ConvertSidToStringSid(
    byte[] sid,
    [In, Out, MarshalAs(UnmanagedType.LPTStr)] ref string pStringSid);

    /// <summary>
    /// Initializes a new instance of the ClientLicense class with default values.
    /// An identifier will automatically be generated for the new object.
    /// </summary>
    public ClientLicense()
    {
      // A new record gets its own identifier at construction. The field is assigned directly
      // because the property accessors are virtual.
      this._clientLicenseId = System.Guid.NewGuid();
    }

    /// <summary>
    /// Initializes a new instance of the ClientLicense class.
    /// An identifier will automatically be generated for the new object.
    /// </summary>
    /// <param name="parent">Parent business object to take into account when generation the new identifier</param>
    public ClientLicense(BusinessObject parent)
      : this()
    {
      // Runs after the parameterless constructor, so the new identifier already exists when the
      // parent is attached.
      this.SetParentBusinessObject(parent);
    }

    /// <summary>
    /// Initializes a new instance of the ClientLicense class.
    /// Constructor used for deserialization
    /// </summary>
    /// <param name="info">Serialized object data</param>
    /// <param name="context">Serialization context information</param>
    public ClientLicense(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context)
    {
      // A deserialized record matches its stored state, so it starts as Clean and is not saved
      // again unless something changes.
      ObjectState = BusinessObjectState.Clean;
    }

    /// <summary>
    /// Gets the loader for the current business object type
    /// </summary>
    /// <returns>Returns a BusinessObjectDataLoader instance</returns>
    public static BusinessObjectDataLoader<ClientLicense> GetLoader()
    {
      // Each call creates a new model instance to obtain the loader.
      return (new GarraToPMModel()).GetLoader<ClientLicense>();
    }

    #region Definition: ClientLicenseId

    /// <summary>
    /// Reference to the field used in property ClientLicenseId
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_clientLicenseId")]
    [PromptName("ClientLicenseId")]
    [ColumnInfo(true, false)]
    public virtual System.Guid ClientLicenseId
    {
      get
      {
        return ((System.Guid)(_clientLicenseId));
      }
      private set
      {
        System.Guid oldValue = _clientLicenseId;
        // Events are raised only for attached objects. A detached object takes the new value
        // silently.
        if ((IsAttached == true))
        {
          if ((_clientLicenseId.Equals(((System.Guid)(value))) == false))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("ClientLicenseId", _clientLicenseId, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            // A listener can veto the change, and the field then keeps its old value.
            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _clientLicenseId = ((System.Guid)(value));
        if ((IsAttached == true))
        {
          // Compared against the value captured before the assignment, so the changed event fires
          // only on an actual change.
          if ((oldValue.Equals(((System.Guid)(value))) == false))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("ClientLicenseId", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: ClientLicenseId

    #region Definition: LicenseKey

    /// <summary>
    /// Reference to the field used in property LicenseKey
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_licenseKey")]
    [PromptName("LicenseKey")]
    [ColumnInfo(false, false, 255)]
    public virtual string LicenseKey
    {
      get
      {
        return ((string)(_licenseKey));
      }
      set
      {
        string oldValue = _licenseKey;
        // Same pattern as ClientLicenseId: the changing event can cancel, and the changed event
        // fires only for attached objects on a real change. The string comparison is ordinal and
        // case-sensitive.
        if ((IsAttached == true))
        {
          if ((_licenseKey != value))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("LicenseKey", _licenseKey, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _licenseKey = ((string)(value));
        if ((IsAttached == true))
        {
          if ((oldValue != value))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("LicenseKey", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: LicenseKey

    #region Definition: ClientGuid

    /// <summary>
    /// Reference to the field used in property ClientGuid
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_clientGuid")]
    [PromptName("ClientGuid")]
    [ColumnInfo(false, true)]
    public virtual System.Nullable<System.Guid> ClientGuid
    {
      get
      {
        return ((System.Nullable<System.Guid>)(_clientGuid));
      }
      set
      {
        System.Nullable<System.Guid> oldValue = _clientGuid;
        if ((IsAttached == true))
        {
          // Lifted comparison: null to a GUID, or a GUID to null, counts as a change and raises
          // the events.
          if ((_clientGuid != value))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("ClientGuid", _clientGuid, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _clientGuid = ((System.Nullable<System.Guid>)(value));
        if ((IsAttached == true))
        {
          if ((oldValue != value))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("ClientGuid", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: ClientGuid

    #region Definition: UserName

    /// <summary>
    /// Reference to the field used in property UserName
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_userName")]
    [PromptName("UserName")]
    [ColumnInfo(false, true, 255)]
    public virtual string UserName
    {
      get
      {
        return ((string)(_userName));
      }
      set
      {
        string oldValue = _userName;
        if ((IsAttached == true))
        {
          if ((_userName != value))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("UserName", _userName, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _userName = ((string)(value));
        if ((IsAttached == true))
        {
          if ((oldValue != value))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("UserName", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: UserName

    #region Definition: ClientName

    /// <summary>
    /// Reference to the field used in property ClientName
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_clientName")]
    [PromptName("ClientName")]
    [ColumnInfo(false, true, 255)]
    public virtual string ClientName
    {
      get
      {
        return ((string)(_clientName));
      }
      set
      {
        string oldValue = _clientName;
        if ((IsAttached == true))
        {
          if ((_clientName != value))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("ClientName", _clientName, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _clientName = ((string)(value));
        if ((IsAttached == true))
        {
          if ((oldValue != value))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("ClientName", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: ClientName

    #region Definition: IsTerminalServer

    /// <summary>
    /// Reference to the field used in property IsTerminalServer
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_isTerminalServer")]
    [PromptName("IsTerminalServer")]
    [ColumnInfo(false, true)]
    public virtual System.Nullable<bool> IsTerminalServer
    {
      get
      {
        return ((System.Nullable<bool>)(_isTerminalServer));
      }
      set
      {
        System.Nullable<bool> oldValue = _isTerminalServer;
        if ((IsAttached == true))
        {
          // Null, true and false are three distinct values, so setting null over false raises the
          // events.
          if ((_isTerminalServer != value))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("IsTerminalServer", _isTerminalServer, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _isTerminalServer = ((System.Nullable<bool>)(value));
        if ((IsAttached == true))
        {
          if ((oldValue != value))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("IsTerminalServer", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: IsTerminalServer

    #region Definition: AccessedDateTime

    /// <summary>
    /// Reference to the field used in property AccessedDateTime
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_accessedDateTime")]
    [PromptName("AccessedDateTime")]
    [ColumnInfo(false, true)]
    public virtual System.Nullable<DateTime> AccessedDateTime
    {
      get
      {
        return ((System.Nullable<DateTime>)(_accessedDateTime));
      }
      set
      {
        System.Nullable<DateTime> oldValue = _accessedDateTime;
        if ((IsAttached == true))
        {
          // DateTime comparison uses ticks only, so values differing only in Kind count as equal
          // and raise no events.
          if ((_accessedDateTime != value))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("AccessedDateTime", _accessedDateTime, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _accessedDateTime = ((System.Nullable<DateTime>)(value));
        if ((IsAttached == true))
        {
          if ((oldValue != value))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("AccessedDateTime", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: AccessedDateTime

    #region Definition: RequestingVersion

    /// <summary>
    /// Reference to the field used in property RequestingVersion
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_requestingVersion")]
    [PromptName("RequestingVersion")]
    [ColumnInfo(false, true, 255)]
    public virtual string RequestingVersion
    {
      get
      {
        return ((string)(_requestingVersion));
      }
      set
      {
        string oldValue = _requestingVersion;
        if ((IsAttached == true))
        {
          if ((_requestingVersion != value))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("RequestingVersion", _requestingVersion, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _requestingVersion = ((string)(value));
        if ((IsAttached == true))
        {
          if ((oldValue != value))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("RequestingVersion", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: RequestingVersion

    #region Definition: RequestingWebVersion

    /// <summary>
    /// Reference to the field used in property RequestingWebVersion
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_requestingWebVersion")]
    [PromptName("RequestingWebVersion")]
    [ColumnInfo(false, true, 255)]
    public virtual string RequestingWebVersion
    {
      get
      {
        return ((string)(_requestingWebVersion));
      }
      set
      {
        string oldValue = _requestingWebVersion;
        if ((IsAttached == true))
        {
          if ((_requestingWebVersion != value))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("RequestingWebVersion", _requestingWebVersion, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _requestingWebVersion = ((string)(value));
        if ((IsAttached == true))
        {
          if ((oldValue != value))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("RequestingWebVersion", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: RequestingWebVersion

    #region Definition: OutlookLease

    /// <summary>
    /// Reference to the field used in property OutlookLease
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_outlookLease")]
    [PromptName("OutlookLease")]
    [ColumnInfo(false, true)]
    public virtual System.Nullable<System.Guid> OutlookLease
    {
      get
      {
        return ((System.Nullable<System.Guid>)(_outlookLease));
      }
      set
      {
        System.Nullable<System.Guid> oldValue = _outlookLease;
        if ((IsAttached == true))
        {
          // Clearing a lease to null raises the events like any other change, so a release is
          // visible to listeners and can be cancelled.
          if ((_outlookLease != value))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("OutlookLease", _outlookLease, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _outlookLease = ((System.Nullable<System.Guid>)(value));
        if ((IsAttached == true))
        {
          if ((oldValue != value))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("OutlookLease", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: OutlookLease

    #region Definition: WebLease

    /// <summary>
    /// Reference to the field used in property WebLease
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_webLease")]
    [PromptName("WebLease")]
    [ColumnInfo(false, true, 255)]
    public virtual string WebLease
    {
      get
      {
        return ((string)(_webLease));
      }
      set
      {
        string oldValue = _webLease;
        if ((IsAttached == true))
        {
          // The web lease is kept as the raw token string, with no GUID parsing, unlike the
          // Outlook slots.
          if ((_webLease != value))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("WebLease", _webLease, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _webLease = ((string)(value));
        if ((IsAttached == true))
        {
          if ((oldValue != value))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("WebLease", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: WebLease

    #region Definition: ExtendedOutlookLease

    /// <summary>
    /// Reference to the field used in property ExtendedOutlookLease
    /// </summary>
    /// <remarks>Use this field if you do not want to trigger property changed events</remarks>
    [FieldName("_extendedOutlookLease")]
    [PromptName("ExtendedOutlookLease")]
    [ColumnInfo(false, true)]
    public virtual System.Nullable<System.Guid> ExtendedOutlookLease
    {
      get
      {
        return ((System.Nullable<System.Guid>)(_extendedOutlookLease));
      }
      set
      {
        System.Nullable<System.Guid> oldValue = _extendedOutlookLease;
        if ((IsAttached == true))
        {
          // Like OutlookLease, a listener's cancel here leaves the extended slot as it was, so
          // UpdateLease and ReleaseLease have no effect on it.
          if ((_extendedOutlookLease != value))
          {
            BusinessObjectPropertyValueChangingEventArgs propertyValueChangingEventArgs = new BusinessObjectPropertyValueChangingEventArgs("ExtendedOutlookLease", _extendedOutlookLease, value);
            OnPropertyValueChanging(propertyValueChangingEventArgs);

            if (propertyValueChangingEventArgs.Cancel == true)
              return;
          }
        }

        _extendedOutlookLease = ((System.Nullable<System.Guid>)(value));
        if ((IsAttached == true))
        {
          if ((oldValue != value))
          {
            BusinessObjectPropertyValueChangedEventArgs propertyValueChangedEventArgs = new BusinessObjectPropertyValueChangedEventArgs("ExtendedOutlookLease", oldValue, value);
            OnPropertyValueChanged(propertyValueChangedEventArgs);
          }
        }
      }
    }

    #endregion Definition: ExtendedOutlookLease

    /// <summary>
    /// Gets the type of the license
    /// </summary>
    public ClientLicenseType LicenseType
    {
      get
      {
        // Each stored id maps to one license type. Any other id, and a null id, falls through to
        // MachineLicense.
        if (_clientGuid != null && _clientGuid == OL_USER_LICENSE_ID)
          return ClientLicenseType.OlUserLicense;

        if (_clientGuid != null && _clientGuid == WEB_USER_LICENSE_ID)
          return ClientLicenseType.WebUserLicense;

        if (_clientGuid != null && _clientGuid == UNI_USER_LICENSE_ID)
          return ClientLicenseType.UniversalLicense;

        if (_clientGuid != null && _clientGuid == VIEWER_USER_LICENSE_ID)
          return ClientLicenseType.ViewerLicense;

        if (_clientGuid != null && _clientGuid == CONTRIBUTOR_LICENSE_ID)
          return ClientLicenseType.Contributors;

        // Both MACHINE_LICENSE_ID and an unset ClientGuid end here, so a record without a type
        // counts as a machine license.
        return ClientLicenseType.MachineLicense;
      }
    }


    private byte[] _userSidArr = null;
    public byte[] UserSidArr
    {
      get
      {
        if (_userSidArr == null)
        {
          // idx walks the key two hex characters at a time, and bidx is the matching byte
          // position.
          int idx = 0, bidx = 0;
          // The key is read as a hex string of two characters per byte. An odd trailing character
          // is dropped, e.g. "01050" gives two bytes.
          byte[] bytes = new byte[LicenseKey.Length / 2];
          // The loop needs at least two characters left, so it never reads past the end of the
          // key.
          while (LicenseKey.Length > idx + 1)
          {
            // Each pair is read as base 16, e.g. "1F" gives 31. A non-hex pair throws
            // FormatException.
            long res = Convert.ToInt32(LicenseKey.Substring(idx, 2), 16);
            bytes[bidx] = Convert.ToByte(res);
            idx += 2;
            bidx++;
          }
          // The array is cached after the first read, so changing LicenseKey later does not
          // refresh it or UserSid.
          _userSidArr = bytes;
        }
        return _userSidArr;
      }
    }

    /// <summary>
    /// Name of the UserSidproperty
    /// </summary>
    public const string USERSID_PROPERTYNAME = "UserSid";
    private string _userSid = null;
    [PromptName("UserSid")]
    public string UserSid
    {
      get
      {
        if (_userSid == null)
        {
          // The native call fills _userSid with the "S-1-..." form on success. On failure the
          // value becomes empty rather than null, so the conversion is not retried on later reads.
          if (!ConvertSidToStringSid(UserSidArr, ref _userSid))
            _userSid = String.Empty;
        }
        return _userSid;
      }
    }

    /// <summary>
    /// Name of the DisplayNameproperty
    /// </summary>
    public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";
    private string _displayName = null;
    [PromptName("DisplayName")]
    public string DisplayName
    {
      get
      {
        // Computed once. Later changes to ClientName or UserName do not update the cached value.
        if (_displayName == null)
        {
          // ClientName wins when set. Otherwise UserName is used, which may itself be null; in
          // that case the lookup runs again on the next read.
          if (String.IsNullOrEmpty(ClientName))
            _displayName = UserName;
          else
            _displayName = ClientName;
        }
        return _displayName;
      }
    }

    /// <summary>
    /// Name of the IsOutlookClientLicenseproperty
    /// </summary>
    public const string ISOUTLOOKCLIENTLICENSE_PROPERTYNAME = "IsOutlookClientLicense";
    [PromptName(ClientLicense.ISOUTLOOKCLIENTLICENSE_PROPERTYNAME)]
    public bool IsOutlookClientLicense
    {
      // True for every record that LicenseType reports as MachineLicense, including records with
      // no ClientGuid.
      get { return LicenseType == ClientLicenseType.MachineLicense; }
    }

    /// <summary>
    /// Name of the IsOlUserLicenseproperty
    /// </summary>
    public const string ISOUTLOOKUSERLICENSE_PROPERTYNAME = "IsOutlookUserLicense";
    [PromptName(ClientLicense.ISOUTLOOKUSERLICENSE_PROPERTYNAME)]
    public bool IsOutlookUserLicense
    {
      get { return LicenseType == ClientLicenseType.OlUserLicense; }
    }

    /// <summary>
    /// Name of the IsWebUserLicenseproperty
    /// </summary>
    public const string ISWEBUSERLICENSE_PROPERTYNAME = "IsWebUserLicense";
    [PromptName(ClientLicense.ISWEBUSERLICENSE_PROPERTYNAME)]
    public bool IsWebUserLicense
    {
      get { return LicenseType == ClientLicenseType.WebUserLicense; }
    }

    /// <summary>
    /// Name of the IsUniversalUserLicenseproperty
    /// </summary>
    public const string ISUNIVERSALUSERLICENSE_PROPERTYNAME = "IsUniversalUserLicense";
    [PromptName(ClientLicense.ISUNIVERSALUSERLICENSE_PROPERTYNAME)]
    public bool IsUniversalUserLicense
    {
      get { return LicenseType == ClientLicenseType.UniversalLicense; }
    }

    /// <summary>
    /// Name of the IsViewerUserLicenseproperty
    /// </summary>
    public const string ISVIEWERUSERLICENSE_PROPERTYNAME = "IsViewerUserLicense";
    [PromptName(ClientLicense.ISVIEWERUSERLICENSE_PROPERTYNAME)]
    public bool IsViewerUserLicense
    {
      get { return LicenseType == ClientLicenseType.ViewerLicense; }
    }

    /// <summary>
    /// Name of the IsContributerLicenseproperty
    /// </summary>
    public const string ISCONTRIBUTORLICENSE_PROPERTYNAME = "IsContributorLicense";
    [PromptName(ClientLicense.ISCONTRIBUTORLICENSE_PROPERTYNAME)]
    public bool IsContributorLicense
    {
      get { return LicenseType == ClientLicenseType.Contributors; }
    }

    /// <summary>
    /// Sets the license type property.
    /// </summary>
    /// <param name="type">Type to be set as license type</param>
    public void SetLicenseType(ClientLicenseType type)
    {
      // This is the inverse of LicenseType. A value outside the enum matches no case and leaves
      // ClientGuid unchanged.
      switch (type)
      {
        case ClientLicenseType.MachineLicense:
          // Goes through the ClientGuid setter, so attached objects raise the changing and changed
          // events, and a listener can cancel the change.
          ClientGuid = MACHINE_LICENSE_ID;
          break;
        case ClientLicenseType.OlUserLicense:
          ClientGuid = OL_USER_LICENSE_ID;
          break;
        case ClientLicenseType.WebUserLicense:
          ClientGuid = WEB_USER_LICENSE_ID;
          break;
        case ClientLicenseType.UniversalLicense:
          ClientGuid = UNI_USER_LICENSE_ID;
          break;
        case ClientLicenseType.ViewerLicense:
          ClientGuid = VIEWER_USER_LICENSE_ID;
          break;
        case ClientLicenseType.Contributors:
          ClientGuid = CONTRIBUTOR_LICENSE_ID;
          break;
      }
    }

    /// <summary>
    /// Gets the user name based on a user sid.
    /// </summary>
    /// <param name="sid">sid to resolve to the user name</param>
    /// <returns>resolved user name</returns>
    private string GetUserNameFromSid(string sid)
    {
      // Binds to the directory object by SID, so a lookup does not depend on the account's name.
      // The entry is not queried until a property is read, so a bad binding surfaces on the first
      // Properties access inside the try.
      var adSearch = new System.DirectoryServices.DirectoryEntry(String.Format("LDAP://<SID={0}>", sid));
      string UserName = "";
      try
      {
        // Throws if the entry cannot be bound or has no "cn" value. Either way, control passes to
        // the fallback through the configured search domain.
        UserName = adSearch.Properties["cn"].Value.ToString();
      }
      catch
      {
        var other = new OtherConfiguration();
        string searchDomain = other.GetSearchDomainText();
        // Without a configured search domain there is no second attempt, and the method returns an
        // empty string.
        if (!string.IsNullOrEmpty(searchDomain))
        {
          try
          {
            // The second binding names the search domain as the server, so the lookup goes to that
            // domain's directory rather than the default one.
            adSearch = new System.DirectoryServices.DirectoryEntry(String.Format("LDAP://{0}/<SID={1}>", searchDomain, UserSid));
            UserName = adSearch.Properties["cn"].Value.ToString();
          }
          catch
          {
            return String.Empty;
          }
        }
        else
          return String.Empty;
      }

      // An empty "cn" counts as not found, even when the binding succeeded.
      if (String.IsNullOrEmpty(UserName))
        return String.Empty;

      string displayName = adSearch.Properties["displayName"].Value.ToString();
      if (adSearch.Properties.Contains("userPrincipalName"))
        displayName += " (" + adSearch.Properties["userPrincipalName"].Value.ToString() + ")";
      return displayName;
    }

    /// <summary>
    /// Releases the lease matching licenseLease. A token that matches neither Outlook slot leaves
    /// both unchanged.
    /// </summary>
    internal void ReleaseLease(string licenseLease)
    {
      // Outlook sessions hold up to two leases in separate slots. Other applications share the
      // single WebLease.
      if (AppConfig.Application == AppKeys.Outlook)
      {
        // Tokens are compared against Guid.ToString(), the lowercase hyphenated form, so a caller
        // must pass the token in that form. At most one slot is cleared per call, the primary slot
        // first.
        if (OutlookLease != null && OutlookLease.ToString() == licenseLease)
          OutlookLease = null;
        else if (ExtendedOutlookLease != null && ExtendedOutlookLease.ToString() == licenseLease)
          ExtendedOutlookLease = null;
      }
      else
        WebLease = null;
    }

    /// <summary>
    /// Grants a lease to the current session. For Outlook, the primary slot is filled first and the
    /// extended slot second. Once both are taken, each new token replaces the extended one.
    /// </summary>
    internal void UpdateLease(string licenseLease)
    {
      if (AppConfig.Application == AppKeys.Outlook)
      {
        // Guid.Parse throws FormatException for a token that is not a GUID, and no slot is changed
        // in that case.
        if (!OutlookLease.HasValue)
          OutlookLease = System.Guid.Parse(licenseLease);
        else
          ExtendedOutlookLease = System.Guid.Parse(licenseLease);
      }
      else
        WebLease = licenseLease;
    }

    /// <summary>
    /// Outlook checks the token against both slots. Every other application is accepted without a
    /// check.
    /// </summary>
    internal bool IsValidLease(string licenseLease)
    {
      if (AppConfig.Application == AppKeys.Outlook)
      {
        // Both slots are turned into the same string form that ReleaseLease compares against, so
        // grant, check and release agree on the token format.
        string outlookLease = OutlookLease.HasValue ? OutlookLease.ToString() : null;
        string extendedLease = ExtendedOutlookLease.HasValue ? ExtendedOutlookLease.ToString() : null;
        return outlookLease == licenseLease || extendedLease == licenseLease;
      }

      return true;
    }

    /// <summary>
    /// Builds the "S-revision-authority-subauthorities" form of a binary SID. Any index past the
    /// end of the array is caught and returns an empty string.
    /// </summary>
    private string ConvertByteToStringSid(Byte[] sidBytes)
    {
      StringBuilder strSid = new StringBuilder();
      strSid.Append("S-");

      try
      {
        // Add SID revision.
        strSid.Append(sidBytes[0].ToString());
        // Next six bytes are SID authority value. 
        if (sidBytes[6] != 0 || sidBytes[5] != 0)
        {
          string strAuthority = String.Format("0x{0:2x}{1:2x}{2:2x}{3:2x}{4:2x}{5:2x}", sidBytes[1], sidBytes[2], sidBytes[3], sidBytes[4], sidBytes[5], sidBytes[6]);
          strSid.Append("-");
          strSid.Append(strAuthority);
        }
        else
        {
          // For the authority bytes, sidBytes[1] is the least significant, e.g. 05 00 00 00 gives
          // 5.
          long iVal = sidBytes[1] + (sidBytes[2] << 8) + (sidBytes[3] << 16) + (sidBytes[4] << 24);
          strSid.Append("-");
          strSid.Append(iVal.ToString());
        }

        // Get sub authority count...
        var iSubCount = Convert.ToInt32(sidBytes[7]);

        // Iterate all the sub-authorities...
        int iOffset = 0;
        // The count at byte 7 sets how many 4-byte sub-authorities follow the 8-byte header.
        for (int i = 0; i < iSubCount; i++)
        {
          // Sub-authority i starts at 8 + 4·i, e.g. the third one (i = 2) at offset 16.
          iOffset = 8 + (i * 4);
          // BitConverter reads in machine byte order, which is little-endian on the platforms .NET
          // Framework runs on and matches the binary SID layout.
          UInt32 iSubAuth = BitConverter.ToUInt32(sidBytes, iOffset);
          strSid.Append("-");
          strSid.Append(iSubAuth.ToString());
        }
      }
      catch
      {
        return String.Empty;
      }
      // Return result...
      return strSid.ToString();
    }
  }
}
