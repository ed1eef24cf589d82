namespace GarraTo.Setup.Client.BootstrapperExtension.UI
{  
    /// <summary>
    /// Modes of the Installer
    /// </summary>
    public enum InstallerModes
    {
        /// <summary>
        /// default, show install page
        /// </summary>
        Install,

        /// <summary>
        /// uninstall install
        /// </summary>
        Uninstall,

        /// <summary>
        /// repair mode
        /// </summary>
        Repair,
    }
}
