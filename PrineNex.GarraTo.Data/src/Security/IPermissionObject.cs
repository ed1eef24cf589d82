using System;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.Security
{
    /// <summary>
    /// Defines the contract for a permission object.
    /// </summary>
    public interface IPermissionObject
    {
        /// <summary>
        /// Gets the ID of the project the permission belongs to.
        /// </summary>
        Guid ProjectId { get; }

        /// <summary>
        /// Indicates whether the is created yet.
        /// </summary>
        bool IsCreated { get; }

        /// <summary>
        /// Indicates whether the project is locked for editing.
        /// </summary>
        bool IsLocked { get; }

        /// <summary>
        /// Indicates whether the project is only a request. 
        /// </summary>
        bool IsRequest { get; }

        /// <summary>
        /// Gets the User Sid the project is locked by.
        /// </summary>
        string LockedBySid { get; }

        /// <summary>
        /// Gets the lock mode of the project.
        /// Is an interger value containing the <see cref="ProjectModes"/> enumeration flags.
        /// </summary>
        int LockMode { get; }

        /// <summary>
        /// Gets the contacts connected to the project.
        /// </summary>
        BusinessObjectList<BusinessObjects.ProjectContactRelation> ContactRelations { get; }
    }
}
