/*
 * Extends Project with planning import and document handling. AddPlannings builds plannings either
 * from text rows or from copies of scheduling items, places them under or beside a given planning,
 * and reattaches copied reservations. Both overloads return the ids they added, or an empty list
 * without planning-modify permission. Document, folder, relation and e-mail collections load
 * lazily on first access; the document, folder and e-mail queries run under a lock on DataModel.
 * Their Inserted and Removed handlers keep the data model in step with list changes, and the
 * AddDocument overloads funnel through InitializeDocumentObject before handing the document on.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject, IGanttModelBusinessObject
    {
        #region Planning

        /// <summary>
        /// Each row becomes a new planning. With a parent, the plannings become siblings of that
        /// parent, numbered right after it: a parent at position 4 and three rows give positions 5,
        /// 6 and 7. Without a parent they are numbered 1, 2, 3. Existing plannings are not
        /// renumbered here.
        /// </summary>
        public List<Guid> AddPlannings(string[] textRows, Planning parent)
        {
            var addedPlannings = new List<Guid>();
            if (!Permission.PlanningModifyAllowed)
                return addedPlannings;

            var i = 1;
            foreach (var text in textRows)
            {
                Planning planning = CreatePlanning(false, text);
                if (parent != null)
                {
                    planning.PositionNumber = parent.PositionNumber + i;
                    planning.ParentPlanningId = parent.ParentPlanningId;
                }
                else
                {
                    planning.PositionNumber = i;
                }

                Plannings.Add(planning);
                addedPlannings.Add(planning.PlanningId);
                i++;
            }
            return addedPlannings;
        }

        /// <summary>
        /// Items are split by IsReservation into plannings and reservations, and each group is
        /// copied into this project. The returned list mixes planning ids and reservation ids.
        /// </summary>
        public List<Guid> AddPlannings(List<SchedulingPlanning> items, Planning parent)
        {
            List<Guid> addedPlannings = new List<Guid>();
            if (!Permission.PlanningModifyAllowed)
                return addedPlannings;

            BusinessObjectList<Planning> newPlannings = new BusinessObjectList<Planning>(items.Where(p => !p.IsReservation).Select(p => ((Planning)p)));
            var reservations = new BusinessObjectList<PlanningReservation>(items.Where(p => p.IsReservation).Select(p => ((PlanningReservation)p)));

            BusinessObjectList<Planning> copiedPlannings = new BusinessObjectList<Planning>();
            if (newPlannings != null && newPlannings.Count > 0)
            {
                copiedPlannings = newPlannings.CopyPlannings(this, true);
                // This counter is only used when a parent is given, because the branch that
                // assigns positions below also requires a parent.
                int positionNumber = parent != null ? parent.PositionNumber + 1 : Plannings.Count;
                foreach (Planning planning in copiedPlannings)
                {
                    if (planning.WorkPackages.Count > 0)
                    {
                        // Copied plannings are stripped of their copied work packages, both on the
                        // planning and in the project's WorkPackages. Reservations are attached
                        // again below only from the reservation items passed in. Walking backwards
                        // keeps the remaining indices valid while removing.
                        for (int i = planning.WorkPackages.Count - 1; i >= 0; i--)
                        {
                            PlanningReservation reservation = planning.WorkPackages[i];
                            planning.WorkPackages.Remove(reservation.PlanningReservationId);
                            WorkPackages.Remove(reservation);
                        }
                    }

                    // Only copies that have no parent, or whose parent is not among the copies,
                    // move under the given parent's parent and take consecutive positions. Copies
                    // nested under another copy keep their copied hierarchy.
                    if (parent != null && (!planning.ParentPlanningId.HasValue || copiedPlannings[planning.ParentPlanningId.Value] == null))
                    {
                        planning.ParentPlanningId = parent.ParentPlanningId;
                        planning.PositionNumber = positionNumber;
                        positionNumber++;
                    }

                    planning.ProjectId = ProjectId;
                    planning.SetParentBusinessObject(this);
                    planning.ResetCache();
                    Plannings.Add(planning);
                    addedPlannings.Add(planning.PlanningId);
                }
            }

            if (reservations != null && reservations.Count > 0)
            {
                if (copiedPlannings.Count == 0)
                {
                    // With no plannings copied, reservations go to the parent only if it is an
                    // ordinary planning, not a summary or the project summary; otherwise they are
                    // dropped. Numbering continues after the existing work packages: two existing
                    // ones give 3, 4 and so on.
                    if ((parent != null) && (!parent.IsSummary) && (!parent.IsProjectSummary))
                    {
                        int number = parent.WorkPackages.Count + 1;
                        List<PlanningReservation> copiedWorkPackages = reservations.Copy(this);
                        foreach (PlanningReservation copiedWorkPackage in copiedWorkPackages)
                        {
                            copiedWorkPackage.PositionNumber = number;
                            parent.WorkPackages.Add(copiedWorkPackage);
                            addedPlannings.Add(copiedWorkPackage.PlanningReservationId);
                            number++;
                        }
                    }
                }
                else
                {
                    foreach (PlanningReservation copiedWorkPackage in reservations.Copy(this))
                    {
                        // A reservation is matched to the copy whose OriginalPlanningId equals the
                        // reservation's PlanningId. Reservations with no matching copy are not
                        // added and not returned.
                        Planning cwp = copiedPlannings.FirstOrDefault(p => p.OriginalPlanningId == copiedWorkPackage.PlanningId);
                        if (cwp != null)
                        {
                            copiedWorkPackage.PositionNumber = cwp.WorkPackages.Count + 1;
                            cwp.WorkPackages.Add(copiedWorkPackage);
                            addedPlannings.Add(copiedWorkPackage.PlanningReservationId);
                        }
                    }
                }

                // OriginalPlanningId is only needed for the matching above, so it is cleared once
                // matching is done. This only happens when reservations were passed.
                foreach (Planning planning in copiedPlannings)
                {
                    planning.OriginalPlanningId = null;
                }
            }
            return addedPlannings;
        }

        /// <summary>
        /// These range values are computed from the current time on every read: the start is two
        /// days ago, the end is the planned end date or one week from now, and the planning range
        /// runs from now to one day later.
        /// </summary>
        DateTime IRangeBusinessObject.ProjectPlannedStartDate
        {
            get { return DateTime.Now.AddDays(-2); }
        }

        DateTime IRangeBusinessObject.ProjectPlannedEndDate
        {
            get
            {
                if (PlannedEndDate != null)
                    return PlannedEndDate.Value;
                return DateTime.Now.AddDays(7);
            }
        }

        DateTime IRangeBusinessObject.PlanningStartDate
        {
            get { return DateTime.Now; }
        }

        DateTime IRangeBusinessObject.PlanningEndDate
        {
            get { return DateTime.Now.AddDays(1); }
        }

        #endregion

        #region Dokument Methoden

        /// <summary>
        /// This is zero whenever the report does not request project documents, since
        /// ReportDocuments is then empty.
        /// </summary>
        [MemberVisibility(Section.DataModel)]
        public int DocumentElementCount
        {
            get { return ReportDocuments.Count; }
        }

        [MemberVisibility(Section.DataModel)]
        public List<Document> ReportDocuments
        {
            get {
                // Without the report field, a new empty list is returned on each call and nothing
                // is cached. Otherwise the first call takes a snapshot of Documents that later
                // reads reuse, so documents added afterwards do not show up in it.
                if (!ReportFields.Contains("project_reportdocuments"))
                {
                    return new List<Document>();
                }

                if (_reportDocuments == null)
                {
                    _reportDocuments = Documents.ToList();
                }

                return _reportDocuments;
            }
        }

        public BusinessObjectList<DocumentObjectRelation> DocumentObjectRelations
        {
            get
            {
                // A project that is still being created gets an empty list instead of a query. In
                // both cases the list is parented to this project.
                if (_documentObjectRelations == null)
                {
                    _documentObjectRelations = new BusinessObjectList<DocumentObjectRelation>();

                    if (!IsCreated)
                        _documentObjectRelations =
                            DocumentObjectRelation.GetLoader()
                                .Where(
                                    (Expression<Func<DocumentObjectRelation, bool>>)
                                        (rel => rel.ProjectId == ProjectId));

                    _documentObjectRelations.SetParentBusinessObject(this);
                }
                return _documentObjectRelations;
            }
        }


        internal bool DocumentsInitialized
        {
            get { return _documents != null; }
        }

        public BusinessObjectList<Document> Documents
        {
            get
            {
                // Without read permission, or for a new project, the list stays empty but is still
                // wired to notifications and the insert and remove handlers. The query excludes
                // entries whose FileType is "Folder" and loads each document's folder along with
                // it.
                if (_documents == null)
                {
                    _documents = new BusinessObjectList<Document>();

                    if (!IsCreated && Permission.DocumentReadAllowed)
                    {
                        lock (DataModel)
                        {
                            var query = DataModel.GetQueryable<Document>();
                            query = query.Where((Expression<Func<Document, bool>>)(document => document.ProjectId == ProjectId && document.FileType != "Folder"));
                            query = query.Include((Expression<Func<Document, DocumentFolder>>)(p => p.DocumentFolder));
                            _documents = new BusinessObjectList<Document>(query, this);
                        }
                    }

                    Notifications.AddRange(_documents);

                    // The handlers are attached after loading, so the loaded documents do not pass
                    // through Documents_Inserted and are not added to the data model a second
                    // time.
                    _documents.Inserted += Documents_Inserted;
                    _documents.Removed += Documents_Removed;
                }
                return _documents;
            }
        }

        public BusinessObjectList<DocumentFolder> DocumentFolders
        {
            get
            {
                if (_documentFolders == null)
                {
                    _documentFolders = new BusinessObjectList<DocumentFolder>();

                    // Without read permission the list stays empty, and even the two built-in
                    // folders are not added.
                    if (Permission.DocumentReadAllowed)
                    {
                        if (!IsCreated)
                        {
                            lock (DataModel)
                            {
                                _documentFolders =
                                    new BusinessObjectList<DocumentFolder>(
                                        DataModel.GetLoader<DocumentFolder>()
                                            .Where(folder => folder.ProjectId == ProjectId));
                            }
                        }

                        // The All Documents and Project Favorites folders are created in memory on
                        // every load. They are added before the Inserted handler is attached, and
                        // that handler skips both types anyway, so they are never stored.
                        _documentFolders.Add(new DocumentFolder(ResourceManager.GetString(ALLDOCUMENTS_RESOURCEKEY),
                            DocumentFolderType.AllDocuments, 2, null, this));
                        _documentFolders.Add(new DocumentFolder(ResourceManager.GetString(FAVOURITEDOCUMENTS_RESOURCEKEY),
                            DocumentFolderType.ProjectFavorites, 3, null, this));

                        foreach (DocumentFolder df in _documentFolders)
                        {
                            df.SetParentBusinessObject(this);
                        }
                    }

                    _documentFolders.Inserted += DocumentFolders_Inserted;
                    _documentFolders.Removed += DocumentFolders_Removed;
                }
                return _documentFolders;
            }
        }


        internal BusinessObjectList<ProjectEmailRelation> EmailRelations
        {
            get
            {
                // Unlike the other collections, these relations are not parented to the project. A
                // project that is still being created keeps the empty list.
                if (_emailRelations == null)
                {
                    _emailRelations = new BusinessObjectList<ProjectEmailRelation>();

                    if (!IsCreated)
                    {
                        lock (DataModel)
                        {
                            _emailRelations =
                                DataModel.GetLoader<ProjectEmailRelation>()
                                    .Where(
                                        (Expression<Func<ProjectEmailRelation, bool>>)
                                            (relation => relation.ProjectId == ProjectId));
                        }
                    }
                }
                return _emailRelations;
            }
        }

        public void UpdateDocuments()
        {
            // This guards against re-entry while a refresh is running. It returns before the try,
            // so only the call that set the flag clears it in the finally block.
            if (IsCreated || !DocumentsInitialized || _isDocumentUpdating)
                return;
            try
            {
                _isDocumentUpdating = true;

                // When the project has no document folder path yet, the stored value is fetched
                // first so the refresh works with the current path.
                if (string.IsNullOrEmpty(DocumentFolder))
                    UpdateProjectDocumentPath();

                DataModel.Refresh(Documents);
            }
            finally
            {
                _isDocumentUpdating = false;
            }
        }

        private void UpdateProjectDocumentPath()
        {
            // The project is loaded again from the store by its primary key, and only its
            // DocumentFolder is used. A null or unchanged path leaves the current value as it is.
            var projectNew = GetLoader().LoadSingle(PrimaryKeyValue);

            var newPath = projectNew.DocumentFolder;
            if (newPath != null && !string.Equals(DocumentFolder, newPath))
            {
                DocumentFolder = newPath;
            }
        }

        private void Documents_Inserted(object sender, ObserverListInsertEventArgs<Document> e)
        {
            // Every inserted document is re-owned by this project and registered for
            // notifications. Only documents that are still being created are added to the data
            // model and traced, so already stored documents can be moved into the list without
            // being added twice.
            Document d = e.Item;
            d.ProjectId = ProjectId;
            d.SetParentBusinessObject(this);
            Notifications.Add(d);

            if (d.IsCreated)
            {
                DataModel.Add(e.Item);
                AddTraceEntry("ObjectState", e.Item).BusinessObjectId = e.Item.DocumentId;
            }
        }

        private void Documents_Removed(object sender, ObserverListRemoveEventArgs<Document> e)
        {
            Document d = e.Item;

            // After the document is deleted, its object relations are removed from last to first.
            // An owning Action is told to update its has-document state before each relation is
            // removed.
            DataModel.Delete(d);
            for (int i = d.ObjectRelations.Count - 1; i >= 0; i--)
            {
                if (d.ObjectRelations[i].Parent is Action)
                {
                    (d.ObjectRelations[i].Parent as Action).UpdateHasDocumentState();
                }
                d.ObjectRelations.RemoveAt(i);
            }
        }

        private void DocumentFolders_Inserted(object sender, ObserverListInsertEventArgs<DocumentFolder> e)
        {
            DocumentFolder df = e.Item;
            df.ProjectId = ProjectId;
            df.SetParentBusinessObject(this);

            // Folders of the virtual All Documents and Favorites types are never added to the data
            // model. Other folders are added only while they are still being created.
            if (df.IsCreated &&
                e.Item.DocumentFolderType != DocumentFolderType.ProjectFavorites &&
                e.Item.DocumentFolderType != DocumentFolderType.AllDocuments)
                DataModel.Add(e.Item);
        }

        private void DocumentFolders_Removed(object sender, ObserverListRemoveEventArgs<DocumentFolder> e)
        {
            DocumentFolder d = e.Item;

            DataModel.Delete(d);
        }

        /// <summary>
        /// The most detailed overload takes the file metadata explicitly. A document passed in is
        /// used as given; only a null one is initialized here.
        /// </summary>
        public Document AddDocument(string sourceFile, DocumentFileOperation documentFileOperation,
            string state,
            string notes,
            Guid actionID,
            DateTime created,
            DateTime edited,
            long fileSize,
            string fileType,
            DocumentFolder documentFolder,
            ref CopyToStoreResult result,
            Document document)
        {
            if (document == null)
            {
                document = InitializeDocumentObject(documentFileOperation, state, notes, ref actionID, document);
            }

            document.CreatedByContactId = Contact.CurrentContact.ContactId;
            document.ChangedByContactId = Contact.CurrentContact.ContactId;

            //Standard
            document.FileCreatedDate = created;
            document.FileChangedDate = edited;
            document.FileSize = fileSize;
            document.FileType = fileType;
            // An empty file type, for example from a missing local file, is replaced by the
            // localized "unknown" text.
            if (string.IsNullOrEmpty(document.FileType))
            {
                document.FileType = ResourceManager.GetString("Filetype_Unknown");
            }
            return AddDocument(document, sourceFile, documentFileOperation, documentFolder, ref result);
        }

        /// <summary>
        /// Builds a linked document from an XML list item whose "ows_" attributes hold escaped
        /// values. A missing attribute throws a NullReferenceException, and a value that cannot be
        /// parsed makes DateTime.Parse or long.Parse throw. Dates are parsed with the current
        /// culture.
        /// </summary>
        public Document AddDocument(XmlNode node, ref CopyToStoreResult result, DocumentFolder documentFolder)
        {
            DateTime created = DateTime.Parse(Uri.UnescapeDataString(node.Attributes["ows_Created"].Value.ToString().Trim()));
            DateTime edited = DateTime.Parse(Uri.UnescapeDataString(node.Attributes["ows_Modified"].Value.ToString().Trim()));
            // Author and editor values are split on '#', and the last segment is kept: "5;#Name"
            // yields "Name".
            string[] author = Uri.UnescapeDataString(node.Attributes["ows_Author"].Value.ToString().Trim()).Split('#');
            string authorName = "";
            if (author != null && author.Length > 0)
            {
                authorName = author[author.GetUpperBound(0)];
            }
            string[] editor = Uri.UnescapeDataString(node.Attributes["ows_Editor"].Value.ToString().Trim()).Split('#');
            string editorName = "";
            if (editor != null && editor.Length > 0)
            {
                editorName = editor[editor.GetUpperBound(0)];
            }
            long fileSize = long.Parse(Uri.UnescapeDataString(node.Attributes["ows_FileSizeDisplay"].Value.ToString().Trim()));
            string url = Uri.UnescapeDataString(node.Attributes["ows_EncodedAbsUrl"].Value.ToString().Trim());
            string fileType = FileUtils.GetFileType(Uri.UnescapeDataString(node.Attributes["ows_File_x0020_Type"].Value.ToString().Trim()));

            // new Guid() equals Guid.Empty, so no action relation is created for the document.
            Guid guid = new Guid();
            var document = new Document(this);
            // The switch in InitializeDocumentObject has no SPSLink case, so the file and link
            // flags keep the values the new Document started with.
            document = InitializeDocumentObject(DocumentFileOperation.SPSLink, "", "", ref guid, document);
            document.SPSAuthor = authorName;
            document.SPSEditor = editorName;

            if (documentFolder == null)
            {
                // When no folder is given, one is found or created from the item's URL below the
                // project's document folder.
                documentFolder = BusinessObjects.DocumentFolder.SearchAndCreateParentDocumentFolder(url, ProjectId, DocumentFolders, DocumentFolder, (IsSPSDocumentStore ?? false), false, 0);
            }
            // The prepared document is passed on, so the called overload does not initialize it
            // again. The URL serves as the source file.
            return AddDocument(url, DocumentFileOperation.SPSLink, string.Empty, string.Empty, Guid.Empty, created, edited,
                fileSize, fileType, documentFolder, ref result, document);
        }

        public Document AddDocument(string sourceFile, DocumentFileOperation documentFileOperation,
            string state,
            string notes,
            Guid actionID,
            DocumentFolder documentFolder,
            ref CopyToStoreResult result)
        {
            // The document is passed as null, so a new one is created on every path.
            return AddDocument(sourceFile, documentFileOperation, state, notes, actionID, documentFolder, ref result, null);
        }

        public Document AddDocument(string sourceFile, DocumentFileOperation documentFileOperation,
            string state,
            string notes,
            Guid actionID,
            DocumentFolder documentFolder,
            ref CopyToStoreResult result,
            Document document)
        {
            //Create

            if (documentFileOperation == DocumentFileOperation.FileToStore && IsSPSDocumentStore.HasValue && IsSPSDocumentStore.Value)
            {
                // When a file is stored into an SPS document store, its metadata is read from
                // disk. A missing file gives the current time for both dates, size 0 and an empty
                // type, which the called overload turns into the unknown-type text.
                FileInfo file = new FileInfo(sourceFile);

                DateTime created = DateTime.Now;
                DateTime edited = DateTime.Now;
                long size = 0;
                string fileType = "";

                if (file.Exists)
                {
                    created = file.CreationTime;
                    edited = file.LastWriteTime;
                    size = file.Length;
                    fileType = FileUtils.GetFileType(file.Extension);
                }

                return AddDocument(sourceFile, documentFileOperation, state, notes, actionID, created, edited, size, fileType, documentFolder, ref result,
                    document);
            }
            else
            {
                // InitializeDocumentObject reuses the given document if there is one, so the
                // caller's object is updated rather than replaced.
                document = InitializeDocumentObject(documentFileOperation, state, notes, ref actionID, document);

                document.CreatedByContactId = Contact.CurrentContact.ContactId;
                document.ChangedByContactId = Contact.CurrentContact.ContactId;

                return AddDocument(document, sourceFile, documentFileOperation, documentFolder, ref result);
            }
        }

        private Document InitializeDocumentObject(DocumentFileOperation documentFileOperation, string state, string notes, ref Guid actionID, Document d)
        {
            if (d == null)
            {
                d = new Document(this);
            }

            // A non-empty action id links the document to that object through a new relation. The
            // id is passed by ref but is not changed here.
            if (actionID != Guid.Empty)
            {
                DocumentObjectRelation rel = new DocumentObjectRelation(this);
                rel.DocumentId = d.DocumentId;
                rel.ObjectId = actionID;
                d.ObjectRelations.Add(rel);
            }
            d.Note = notes;
            d.State = state;

            // Change information is set before creation information on every call, including for
            // an existing document passed in.
            d.SetChangeInformation();
            d.SetCreatedInformation();

            d.ProjectId = ProjectId;
            d.SetParentBusinessObject(this);

            // FileToStore marks a stored standard file, FileAsLink a linked standard file and
            // InternetLink an internet link. Any other operation leaves these three flags
            // unchanged.
            switch (documentFileOperation)
            {
                case DocumentFileOperation.FileToStore:
                    d.IsFileLink = false;
                    d.IsStandardFile = true;
                    d.IsInternetLink = false;
                    break;
                case DocumentFileOperation.FileAsLink:
                    d.IsFileLink = true;
                    d.IsStandardFile = true;
                    d.IsInternetLink = false;
                    break;
                case DocumentFileOperation.InternetLink:
                    d.IsFileLink = false;
                    d.IsStandardFile = false;
                    d.IsInternetLink = true;
                    break;
            }

            // The SPS fields are always reset here, so callers that need them must set them
            // afterwards, as the XML overload does for author and editor.
            d.IsSPSDocument = false;
            d.SPSSite = String.Empty;
            d.SPSSubfolders = String.Empty;
            d.SPSDocumentLibrary = String.Empty;
            return d;
        }
        private void VersionateDocument(Document newDocument)
        {
            // A document without a folder is compared against an empty list and keeps its name.
            // Names are compared with ==, which is case-sensitive.
            var documents = newDocument.DocumentFolder != null ? newDocument.DocumentFolder.Documents : new BusinessObjectList<Document>();
            if (documents.Count > 0)
            {
                string baseName = newDocument.FileName;
                int version = 1;
                // The suffix is rebuilt from the original name on each pass until no name in the
                // folder matches. With "report.pdf" and "report (1).pdf" already present, the stem
                // is "report", the first try is "report (1).pdf", and the result is "report
                // (2).pdf". A name without an extension gets the bare suffix, as in "name (1)".
                while (documents.Any(d => d.FileName == newDocument.FileName))
                {
                    newDocument.FileName = baseName.Substring(0, baseName.Length - Path.GetExtension(baseName).Length) + " (" + version + ")" +
                                           Path.GetExtension(baseName);
                    version++;
                }
            }
        }
        #endregion
    }
}
