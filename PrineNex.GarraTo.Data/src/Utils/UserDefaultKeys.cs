namespace PrineNex.GarraTo.Data.Utils
{
    /// <summary>
    /// Defines default user registry setting keys.
    /// </summary>
    public enum UserDefaultKeys
    {
        /// <summary>
        /// Spelled exactly as the settings key, so renaming the member changes which setting is
        /// read.
        /// </summary>
        IWA_ADVANCED_MODE
    }
}
