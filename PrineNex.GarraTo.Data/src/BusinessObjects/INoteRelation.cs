/*
 * Contract for an object that relates a note to a parent business object, recording who created it
 * and when.
 */
#region Imports

using System;
using PrineNex.Common.Data.BusinessObjects;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Defines a contract for a note relation.
    /// </summary>
    public interface INoteRelation
    {
        Guid CreatedByContactId { get; set; }
        DateTime CreatedDateTime { get; set; }

        /// <summary>
        /// Receives the same note text twice, as plain text and as RTF.
        /// </summary>
        INotificationBusinessObject AddNote(string note, string noteRTF);
        Guid NoteRelationId { get; }
        void SetParentBusinessObject(BusinessObject bo);
    }
}
