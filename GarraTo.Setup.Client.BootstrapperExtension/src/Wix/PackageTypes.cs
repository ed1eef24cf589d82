namespace GarraTo.Setup.Client.BootstrapperExtension.Wix
{
    /// <summary>
    /// Type of the Package
    /// </summary>
    public enum PackageTypes
    {
        /// .exe
        EXE,
        /// .msi
        MSI,
        /// .msp
        MSP,
        /// .msu
        MSU
    }
}
