#region Imports

using PrineNex.Common.Data.BusinessObjects;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Defines the contract for report template objects.
    /// </summary>
    public interface IReportTemplate : IBusinessObject
    {
        /// <summary>
        /// Gets or sets the data (un-compressed) of the report template.
        /// </summary>
        byte[] UncompressedData { get; set; }

        /// <summary>
        /// Searches the parent business object using the <see cref="IReportTemplate"/> as seed.
        /// (meaning: start search from current)
        /// </summary>
        /// <returns>The root parent <see cref="BusinessObject"/> that was found.</returns>
        BusinessObject FindRootParent();

        /// <summary>
        /// Assigns the template data to the business object.
        /// </summary>
        void AssignData();
    }
}
