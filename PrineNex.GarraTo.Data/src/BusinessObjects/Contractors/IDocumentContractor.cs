using System;
using PrineNex.GarraTo.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects.Contractors
{
    /// <summary>
    /// Dentone the contract for document contractor classes.
    /// </summary>
    public interface IDocumentContractor
    {
        /// <summary>
        /// Gets the id of the document.
        /// </summary>
        Guid DocumentId { get; }

        /// <summary>
        /// Gets the name of the document.
        /// </summary>
        string FileName { get; }

        /// <summary>
        /// Indicates whether or not the document is stored in the temp folder.
        /// </summary>
        bool IsInTempFolder { get; }

        /// <summary>
        /// Indicates whether or not the document is stored in a sharepoint store.
        /// </summary>
        bool? IsSPSDocument { get; }

        /// <summary>
        /// Indicates whether or not the document is stored in a internet store.
        /// </summary>
        bool? IsInternetLink { get; }

        /// <summary>
        /// Indicates whether or not the document is stored in a file store.
        /// </summary>
        bool? IsFileLink { get; }

        /// <summary>
        /// Gets the full lookup path of a document.
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Gets the full lookup path of the projects temp folder.
        /// </summary>
        string TempFolderPath { get; }

        /// <summary>
        /// Gets or sets the <see cref="DocumentFolder"/> the document is connected to.
        /// </summary>
        DocumentFolder DocumentFolder { get; set; }

        /// <summary>
        /// Gets the id of the documents <see cref="DocumentFolder"/>.
        /// </summary>
        Guid DocumentFolderId { get; }
    }
}
