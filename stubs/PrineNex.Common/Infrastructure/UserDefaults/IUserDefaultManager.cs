// Stands in for the maker's framework PrineNex.Common (not available): the store of user defaults that the application implements.
using System;

namespace PrineNex.Common.UserDefaults
{
    public interface IUserDefaultManager
    {
        int GetInteger(StorageType storeType, string key, int defaultValue);

        bool GetBoolean(StorageType storeType, string key, bool defaultValue);

        Guid GetGuid(StorageType storeType, string key, Guid defaultValue);

        string GetString(StorageType storeType, string key, string defaultValue);

        object GetValue(StorageType storeType, string key, object defaultValue);

        void SetValue(StorageType storeType, string key, object value);

        void DeleteKey(StorageType storeType, string key);

        void DeleteUserDefaults();
    }
}
