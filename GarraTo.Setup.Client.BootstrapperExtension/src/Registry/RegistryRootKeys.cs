namespace GarraTo.Setup.Client.BootstrapperExtension.Registry
{
    /// <summary>
    /// Registry Root keys
    /// </summary>
    public enum RegistryRootKeys
    {
        /// <summary>
        /// HKEY_CLASSES_ROOT
        /// </summary>
        ClassesRoot,

        /// <summary>
        /// HKEY_CURRENT_CONFIG
        /// </summary>
        CurrentConfig,

        /// <summary>
        /// HKEY_CURRENT_USER
        /// </summary>
        CurrentUser,

        /// <summary>
        /// HKEY_DYN_DATA
        /// </summary>
        DynData,

        /// <summary>
        /// HKEY_LOCAL_MACHINE
        /// </summary>
        LocalMachine,

        /// <summary>
        /// HKEY_PERFORMANCE_DATA
        /// </summary>
        PerformanceData,

        /// <summary>
        /// HKEY_USERS
        /// </summary>
        Users,
    }
}
