using System;

namespace PrineNex.GarraTo.Data.BusinessObjects.Contractors
{
    /// <summary>
    /// Defines a contract for classes that act as contractors for action dta
    /// </summary>
    public interface IActionContractor
    {
        /// <summary>
        /// Gets or sets the id of the project the action belongs to
        /// </summary>
        Guid ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the id of the contact the action is assigned to
        /// </summary>
        Guid PerformedByContactId { get; set; }
    }
}
