/*
 * Describes the outcome of creating a project store and turns it into a caption and message for
 * display. Each internal constructor sets Result plus at most one detail: the missing field names,
 * the SID of the user holding the lock, or the exception. GetErrorMessage reads the detail that
 * matches Result and looks up localized text in the string resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common.Resources;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public class ProjectStoreCreateResult
    {
        public StoreCreateResults Result { get; private set; }

        protected List<string> EmptyFields { get; private set; }
        protected string LockedBySid { get; private set; }
        protected Exception Error { get; private set; }

        private IQResourceManager ResourceManager
        {
            get { return IQResourceManager.StringResources; }
        }

        internal ProjectStoreCreateResult(List<string> emptyFields)
            : this(StoreCreateResults.MissingFields)
        {
            EmptyFields = emptyFields;
        }

        internal ProjectStoreCreateResult(string lockedBySid)
            : this(StoreCreateResults.ProjectLocked)
        {
            LockedBySid = lockedBySid;
        }

        internal ProjectStoreCreateResult(Exception ex)
            : this(StoreCreateResults.Error)
        {
            Error = ex;
        }

        internal ProjectStoreCreateResult(StoreCreateResults storeCreateResults)
        {
            Result = storeCreateResults;
        }

        /// <summary>
        /// The caption is Item1 and the message is Item2. A Result with no case below gives two
        /// empty strings.
        /// </summary>
        public Tuple<string, string> GetErrorMessage()
        {
            var caption = string.Empty;
            var message = string.Empty;
            switch (Result)
            {
                case StoreCreateResults.Unkown:
                    message = ResourceManager.GetString("MESSAGEBOX_FOLDERSNOTCREATED_TEXT");
                    caption = ResourceManager.GetString("MESSAGEBOX_FOLDERSNOTCREATED_CAPTION");
                    break;

                case StoreCreateResults.MissingFields:
                    caption = ResourceManager.GetString("MESSAGEBOX_DOCUMENTSTORE_EMPTYTAGS_CAPTION");
                    message = ResourceManager.GetString("MESSAGEBOX_DOCUMENTSTORE_EMPTYTAGS_TEXT") + " ";
                    if (EmptyFields != null)
                    {
                        // Each missing field is shown by its localized text when a resource of
                        // that name exists, otherwise by its raw name. The names are joined with
                        // "; " after the lead message.
                        message += string.Join("; ", EmptyFields.Select(s => ResourceManager.Contains(s) ? ResourceManager.GetString(s) : s));
                    }
                    break;

                case StoreCreateResults.ProjectLocked:
                    message = ResourceManager.GetString("MESSAGEBOX_DOCUMENTSTORE_PROJECTLOCKED_TEXT") + " ";
                    caption = ResourceManager.GetString("MESSAGEBOX_DOCUMENTSTORE_PROJECTLOCKED_CAPTION");
                    // Appends the editor found for the stored SID to the locked-project message.
                    message += Contact.GetEditorBySid(LockedBySid);
                    break;

                case StoreCreateResults.Error:
                    // Access-denied and over-long path errors get their own localized messages.
                    // Any other exception shows its own Message text. All three cases use the
                    // folders-not-created caption.
                    if (Error is UnauthorizedAccessException)
                    {
                        message = ResourceManager.GetString("PROJECTSTORE_ACCESS_DENIED_OR_UNAVAILABLE");
                        caption = ResourceManager.GetString("MESSAGEBOX_FOLDERSNOTCREATED_CAPTION");
                    }
                    else if (Error is System.IO.PathTooLongException)
                    {
                        message = ResourceManager.GetString("MESSAGEBOX_PATH_TOO_LONG");
                        caption = ResourceManager.GetString("MESSAGEBOX_FOLDERSNOTCREATED_CAPTION");
                    }
                    else
                    {
                        message = Error.Message;
                        caption = ResourceManager.GetString("MESSAGEBOX_FOLDERSNOTCREATED_CAPTION");
                    }
                    break;
            }

            return new Tuple<string, string>(caption, message);
        }
    }
}
