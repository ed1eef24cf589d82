namespace PrineNex.GarraTo.Data.Reporting
{
    /// <summary>
    /// Defines codes for report output types.
    /// </summary>
    public enum ReportEngines
    {
        /// <summary>
        /// ListAndLabel is zero, the default engine when none is chosen.
        /// </summary>
        ListAndLabel,
        DevExpress
    };
}
