// Stands in for the maker's framework PrineNex.Common (not available): where a user default is stored.
namespace PrineNex.Common.UserDefaults
{
    public enum StorageType
    {
        /// <summary>One value for every user.</summary>
        Global = 0,
        /// <summary>One value per user (by the user's Sid).</summary>
        User = 1
    }
}
