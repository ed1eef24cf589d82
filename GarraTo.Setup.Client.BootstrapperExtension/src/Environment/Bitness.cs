namespace GarraTo.Setup.Client.BootstrapperExtension.Environment
{
    /// <summary>
    /// Bitness of infostore
    /// </summary>
    public enum Bitness
    {
        /// <summary>
        /// 32Bit Bitness
        /// </summary>
        x86 = 32,

        /// <summary>
        /// 64Bit Bitness
        /// </summary>
        x64 = 64
    }
}
