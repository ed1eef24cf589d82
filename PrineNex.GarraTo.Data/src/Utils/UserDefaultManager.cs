using System;
using PrineNex.Common;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.UserDefaults;
using PrineNex.Common.Utils;
using PrineNex.Common.Web;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Utils
{
    /// <summary>
    /// ConfigurationManager
    /// </summary>
    [Serializable]
    public class UserDefaultManager : IUserDefaultManager
    {
        #region consts

        public const string CONFIGURATIONMANAGER = "ConfigurationManager";

        #endregion

        #region Properties

        private string _userSid;
        private static UserDefaultManager _Instance;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDefaultManager"/> class.
        /// </summary>
        public UserDefaultManager()
        {            
            _userSid = Contact.CurrentContact.Sid;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Liefert die instanz des configuration managers
        /// </summary>
        public static UserDefaultManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    switch (AppConfig.Application)
                    {
                        case AppKeys.GarraToClient:
                            _Instance = new UserDefaultManager();
                            break;
                    }
                }

                return _Instance;
            }
        }

        public string UserSid
        {
            get { return _userSid; }
        }
        #endregion

        #region Public Methods


        /// <summary>
        /// Liefert einen Int aus den Kofiguration manager
        /// </summary>
        /// <param name="key">Der Key mit welchem das Element gesucht wird</param>
        /// <param name="defaultValue">Default wert, der zurückgegeben wird, falls der Key nicht gefunden wird</param>
        /// <param name="storeType">Der Speicherstandrord</param>
        /// <returns>Den gefunden Wert mit den Key oder den standart wert</returns>
        public int GetInteger(StorageType storeType, string key, int defaultValue)
        {
            var val = GetValue(storeType, key, defaultValue);

            if (val != null)
            {
                int v = defaultValue;
                if (val is int) return (int) val;
                if (int.TryParse(val.ToString(), out v))
                    return v;
            }

            return defaultValue;
        }

        /// <summary>
        /// Liefert einen Bool wert aus der Configuration manager
        /// </summary>
        /// <param name="storeType">Der Speicherstandrord</param>
        /// <param name="key">Der Key mit welchem das Element gesucht wird</param>
        /// <param name="defaultValue">Default wert, der zurückgegeben wird, falls der Key nicht gefunden wird</param>
        /// <returns>Den gefunden Wert mit den Key oder den standart wert</returns>
        public bool GetBoolean(StorageType storeType, string key, bool defaultValue)
        {
            var val = GetValue(storeType, key, defaultValue);

            if (val != null)
            {
                bool v = defaultValue;
                if (val is bool) return (bool) val;
                if (bool.TryParse(val.ToString(), out v))
                    return v;
            }

            return defaultValue;
        }

        /// <summary>
        /// Liefert einen Guid wert aus der Configuration manager
        /// </summary>
        /// <param name="storeType">Der Speicherstandrord</param>
        /// <param name="key">Der Key mit welchem das Element gesucht wird</param>
        /// <param name="defaultValue">Default wert, der zurückgegeben wird, falls der Key nicht gefunden wird</param>
        /// <returns>Den gefunden Wert mit den Key oder den standart wert</returns>
        public Guid GetGuid(StorageType storeType, string key, Guid defaultValue)
        {
            object val = this.GetValue(storeType, key, defaultValue);

            if (val is Guid)
                return (Guid) val;

            return defaultValue;
        }

        /// <summary>
        /// Liefert einen string wert aus dem Konfiguration manager
        /// </summary>
        /// <param name="storeType">Der Speicherstandrord</param>
        /// <param name="key">Der Key mit welchem das Element gesucht wird</param>
        /// <param name="defaultValue">Default wert, der zurückgegeben wird, falls der Key nicht gefunden wird</param>
        /// <returns>Den gefunden Wert mit den Key oder den standart wert</returns>
        public string GetString(StorageType storeType, string key, string defaultValue)
        {
            return GetValue(storeType, key, defaultValue) as string;
        }

        /// <summary>
        /// Serliest einen wert aus den Configuration Manager
        /// </summary>
        /// <param name="storeType">Der Speicherstandrord</param>
        /// <param name="key">Der Key mit welchem das Element gesucht wird</param>
        /// <param name="defaultValue">Default wert, der zurückgegeben wird, falls der Key nicht gefunden wird</param>
        /// <returns>Den gefunden Wert mit den Key oder den standart wert</returns>
        public object GetValue(StorageType storeType, string key, object defaultValue)
        {
            var userDefaultList = GetUserDefaults(storeType, key);

            if (userDefaultList.Count == 0)
            {
                return defaultValue;
            }

            // Wert zurück liefern
            return BinaryUtils.DeserializeObject(userDefaultList[0].Value);
        }

        /// <summary>
        /// Schreibt ein Serilisierbares Objekt in den Configurationmanager
        /// </summary>
        /// <param name="storeType">Der Speicherstandrord</param>
        /// <param name="key">Der Key mit welchem das Element gesucht wird</param>
        /// <param name="value">Der Wert der in den Konfigurationsmanager geschrieben werden soll</param>
        public void SetValue(StorageType storeType, string key, object value)
        {
            BusinessObjectList<UserDefault> userDefaultList = GetUserDefaults(storeType, key);
            UserDefault userDefault = userDefaultList.Count > 0 ? userDefaultList[0] : new UserDefault();

            userDefault.Key = key;
            userDefault.Value = BinaryUtils.SerializeObject(value);
            if (storeType == StorageType.User)
            {
                userDefault.Sid = _userSid;
            }

            userDefault.SaveChanges();
        }

        /// <summary>
        /// Löscht Einen Schlüssel aus dem Konfigurationsmanager
        /// </summary>
        /// <param name="storeType">Der Speicherstandrord</param>
        /// <param name="key">Der Schlüssel der zu löschenden Vaue</param>
        public void DeleteKey(StorageType storeType, string key)
        {
            BusinessObjectList<UserDefault> userDefaultList = GetUserDefaults(storeType, key);

            if (userDefaultList.Count > 0)
            {
                foreach (UserDefault userDefault in userDefaultList)
                {
                    userDefault.Delete();
                    userDefault.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Löscht alle User defaults
        /// </summary>
        public void DeleteUserDefaults()
        {
            var userDefaultList = PrineNex.GarraTo.Data.BusinessObjects.UserDefault.GetLoader().Where(entry => entry.Sid == UserSid);

            if (userDefaultList.Count > 0)
            {
                foreach (UserDefault userDefault in userDefaultList)
                {
                    userDefault.Delete();
                    userDefault.SaveChanges();
                }
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Liefert eine Liste von UserDefault anhand des Keys
        /// </summary>
        /// <param name="storeType">Speicherstandort</param>
        /// <param name="key">Schlüssel</param>
        /// <returns>Liste von UserDefault</returns>
        private BusinessObjectList<UserDefault> GetUserDefaults(StorageType storeType, string key)
        {
            BusinessObjectList<UserDefault> userDefaultList = new BusinessObjectList<UserDefault>();
            if (storeType == StorageType.User)
            {
                userDefaultList = PrineNex.GarraTo.Data.BusinessObjects.UserDefault.GetLoader().Where(entry => entry.Key == key && entry.Sid == UserSid);                                                             
            }
            else
            {
                userDefaultList = PrineNex.GarraTo.Data.BusinessObjects.UserDefault.GetLoader().Where(entry => entry.Key == key && entry.Sid == null);
            }
            return userDefaultList;
        }
        #endregion
    }
}
