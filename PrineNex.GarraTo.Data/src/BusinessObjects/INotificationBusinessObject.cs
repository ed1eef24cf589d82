#region Imports

using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Defines the contract for business objects that support GarraTo's notification pool.
    /// </summary>
    public interface INotificationBusinessObject : IBusinessObject
    {
        /// <summary>
        /// Kind of element, used when routing notifications.
        /// </summary>
        ElementTypes ElementType { get; }
        /// <summary>
        /// Contacts who receive notifications about this object.
        /// </summary>
        RecipientCollection Recipients { get;}
    }
}
