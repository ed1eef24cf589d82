#region Imports

using System;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Defines the contract of a budget position.
    /// </summary>
    public interface IBudgetPosition
    {
        /// <summary>
        /// Gets the quantity of the position (fixed to 1).
        /// </summary>
        double Quantity { get; }

        /// <summary>
        /// Gets the ordinal position number of the position.
        /// </summary>
        /// <value>The ordinal position.</value>
        int OrdinalPosition { get; }

        /// <summary>
        /// Gets the consecutive number.
        /// </summary>
        /// <value>The consecutive number.</value>
        /// <remarks>For better sorting by the user &lt;= 7.0.</remarks>
        int ConsecutiveNumber { get; }

        /// <summary>
        /// Gets or sets the group id of the budget position (see GUID.Empty, if none).
        /// </summary>
        Guid GroupId { get; }

        /// <summary>
        /// Gets or sets the short description.
        /// </summary>
        /// <value>The short description.</value>
        string ShortDescription { get; set; }

        /// <summary>
        /// Gets or sets the long description.
        /// </summary>
        /// <value>The long description.</value>
        string LongDescription { get; }

        /// <summary>
        /// Gets or sets the long description s RTF.
        /// </summary>
        /// <value>The long description RTF.</value>
        string LongDescriptionRTF { get; }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>The unit.</value>
        string Unit { get; }

        /// <summary>
        /// Gets or sets the price per unit.
        /// </summary>
        /// <value>The price per unit.</value>
        double PricePerUnit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is already invioced.
        /// </summary>
        /// <value><c>true</c> if this instance is invoiced; otherwise, <c>false</c>.</value>
        bool IsBilled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is billable.
        /// </summary>
        /// <value><c>true</c> if this instance is billable; otherwise, <c>false</c>.</value>
        bool IsBillable { get; set; }

        /// <summary>
        /// Gets or sets the user sid that created the budget position.
        /// </summary>
        Guid CreatedByContactId { get; set; }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        DateTime CreatedDate { get;  set; }

        /// <summary>
        /// Gets or sets the Contact sid of the creator of the last change.
        /// </summary>
        Guid ChangedByContactId { get; set; }

        /// <summary>
        /// Gets or sets the date of the last change.
        /// </summary>
        /// <value>The changed date.</value>
        DateTime ChangedDate { get; set; }

        /// <summary>
        /// Gets or sets contact.
        /// </summary>
        /// <value>The sid.</value>
        /// <remarks>The sid of the expert on this budget posiotion</remarks>
        Guid PerformedByContactId { get; set; }

        /// <summary>
        /// Gets or sets the secondary price per unit.
        /// </summary>
        /// <value>The secondary price per unit.</value>
        double SecondaryPricePerUnit { get; set; }

        /// <summary>
        /// Gets or sets the provision date.
        /// </summary>
        /// <value>The provision date.</value>
        DateTime? ProvisionDate { get; set; }

        /// <summary>
        /// Gets the budget position amount.
        /// </summary>
        double Amount { get; }

        /// <summary>
        /// Gets or sets the state of the budget position.
        /// </summary>
        BudgetPositionState State { get; set; }

        /// <summary>
        /// Sid of the user holding the lock; by its name, null or empty when the position is
        /// unlocked. Unlike the contact fields this is a string, not a Guid.
        /// </summary>
        string LockedBySid { get; }
    }
}
