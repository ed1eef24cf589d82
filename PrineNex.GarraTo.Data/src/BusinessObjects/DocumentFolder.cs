/*
 * Represents one folder in a document tree: either a stored folder row or a display-only tree node
 * built with an explicit name, type and image. The generated part keeps each column in a field and
 * raises changing and changed events through the base class, but only while the object is
 * attached. The extra section computes and caches tree-facing values (folder type, display name,
 * parent and object ids, image id) from the stored columns on first read. It also builds folder
 * paths by walking ParentDocumentFolder upward, lists the folder's documents, and finds or creates
 * the missing folders along a path. Changing FolderPath on an attached folder resets cached path
 * data on every document that Documents returns.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Runtime.Serialization;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.GarraTo.Data.Configuration;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(DocumentFolder))]
    public class DocumentFolder : BusinessObjectBase
    {
        /// <summary>
        /// Property-name constants are the keys passed in the changing and changed event args, so
        /// handlers compare PropertyName against these strings.
        /// </summary>
        public const string DOCUMENTFOLDERID_PROPERTYNAME = "DocumentFolderId";
        /// <summary>
        /// ColumnInfo(true, false) marks this column alone; all other columns use (false, ...). The
        /// parameterless constructor fills it with a new Guid.
        /// </summary>
        [PropertyName(DOCUMENTFOLDERID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _documentFolderId = default(Guid);

        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Nullable<Guid> _projectId = null;

        public const string PARENTDOCUMENTFOLDERID_PROPERTYNAME = "ParentDocumentFolderId";
        [PropertyName(PARENTDOCUMENTFOLDERID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Nullable<Guid> _parentDocumentFolderId = null;

        public const string FOLDERNAME_PROPERTYNAME = "FolderName";
        [PropertyName(FOLDERNAME_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private String _folderName = default(String);

        public const string FOLDERPATH_PROPERTYNAME = "FolderPath";
        [PropertyName(FOLDERPATH_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private String _folderPath = default(String);

        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _createdByContactId = default(Guid);

        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
        [PropertyName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _createdDate = default(DateTime);

        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";
        [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private Guid _changedByContactId = default(Guid);

        public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";
        [PropertyName(CHANGEDDATE_PROPERTYNAME)]
        [ColumnInfo(false, false)]
        private DateTime _changedDate = default(DateTime);


        /// <summary>
        /// Backing list for the child folders; it stays null until the ChildDocumentFolder getter
        /// first runs and creates it.
        /// </summary>
        public const string CHILDDOCUMENTFOLDER_PROPERTYNAME = "ChildDocumentFolder";
        [PropertyName(CHILDDOCUMENTFOLDER_PROPERTYNAME)]
        private BusinessObjectList<DocumentFolder> _childDocumentFolder;

        /// <summary>
        /// Every folder built through this constructor gets a fresh DocumentFolderId, and so does
        /// every constructor that chains to it. The display-only constructors further down do not
        /// chain here.
        /// </summary>
        public DocumentFolder()
        {
            _documentFolderId = Guid.NewGuid();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the new id exists before the parent
        /// business object is attached.
        /// </summary>
        public DocumentFolder(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Objects restored from serialized data are marked Unchanged, so loading them does not
        /// count as an edit.
        /// </summary>
        public DocumentFolder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ObjectState = BusinessObjectState.Unchanged;
        }

        /// <summary>
        /// Each call builds a new GarraToPMModel and asks it for a loader typed to DocumentFolder.
        /// </summary>
        public static BusinessObjectDataLoader<DocumentFolder> GetLoader()
        {
            return new GarraToPMModel().GetLoader<DocumentFolder>();
        }

        [FieldName("_documentFolderId")]
        [PromptName(DOCUMENTFOLDERID_PROPERTYNAME, null, false, false)]
        [ColumnInfo(true, false)]
        public virtual Guid DocumentFolderId
        {
            get { return _documentFolderId; }
            // Setter pattern shared by every column property below. When attached and the value
            // differs, a changing event goes out first, and a handler that sets Cancel leaves the
            // field as it was. Otherwise the field is written and a changed event follows.
            // Detached objects, or an equal value, skip both events. This setter is private, so
            // outside code cannot change the key.
            private set
            {
                Guid oldValue = _documentFolderId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTFOLDERID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _documentFolderId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTFOLDERID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME, null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Nullable<Guid> ProjectId
        {
            get { return _projectId; }
            // ProjectId feeds DocumentFolderType, Displayname and ImageId. Those values are cached
            // on first read and not reset here, so a later change does not alter them.
            set
            {
                Nullable<Guid> oldValue = _projectId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _projectId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        [FieldName("_parentDocumentFolderId")]
        [PromptName(PARENTDOCUMENTFOLDERID_PROPERTYNAME, null, false, false)]
        [ColumnInfo(false, true)]
        public virtual Nullable<Guid> ParentDocumentFolderId
        {
            get { return _parentDocumentFolderId; }
            // Only the id column is written here. ParentDocumentFolder, the object reference, is a
            // separate field and is not updated, so callers set both (as
            // SearchAndCreateParentDocumentFolder does).
            set
            {
                Nullable<Guid> oldValue = _parentDocumentFolderId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PARENTDOCUMENTFOLDERID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _parentDocumentFolderId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PARENTDOCUMENTFOLDERID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        [FieldName("_folderName")]
        [PromptName(FOLDERNAME_PROPERTYNAME, null, false, false)]
        [ColumnInfo(false, false)]
        public virtual String FolderName
        {
            get { return _folderName; }
            set
            {
                String oldValue = _folderName;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(FOLDERNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _folderName = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(FOLDERNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        [FieldName("_folderPath")]
        [PromptName(FOLDERPATH_PROPERTYNAME, null, false, false)]
        [ColumnInfo(false, false)]
        public virtual String FolderPath
        {
            get { return _folderPath; }
            // On an attached folder, the changed event raised here reaches the
            // OnPropertyValueChanged override below, which resets cached paths on this folder's
            // documents.
            set
            {
                String oldValue = _folderPath;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(FOLDERPATH_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _folderPath = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(FOLDERPATH_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        [FieldName("_createdByContactId")]
        [PromptName(CREATEDBYCONTACTID_PROPERTYNAME, null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                Guid oldValue = _createdByContactId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _createdByContactId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        [FieldName("_createdDate")]
        [PromptName(CREATEDDATE_PROPERTYNAME, null, false, false)]
        [ColumnInfo(false, false)]
        public virtual DateTime CreatedDate
        {
            get { return _createdDate; }
            set
            {
                DateTime oldValue = _createdDate;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _createdDate = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        [FieldName("_changedByContactId")]
        [PromptName(CHANGEDBYCONTACTID_PROPERTYNAME, null, false, false)]
        [ColumnInfo(false, false)]
        public virtual Guid ChangedByContactId
        {
            get { return _changedByContactId; }
            set
            {
                Guid oldValue = _changedByContactId;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _changedByContactId = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        [FieldName("_changedDate")]
        [PromptName(CHANGEDDATE_PROPERTYNAME, null, false, false)]
        [ColumnInfo(false, false)]
        public virtual DateTime ChangedDate
        {
            get { return _changedDate; }
            set
            {
                DateTime oldValue = _changedDate;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _changedDate = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        [NavigationInfo("ChildDocumentFolder")]
        public virtual BusinessObjectList<DocumentFolder> ChildDocumentFolder
        {
            // Every read first asks the base class whether access is allowed. If access is denied,
            // a new empty list is returned and not stored, so items added to it are not kept on
            // this folder. Otherwise the list is created once, with insert and remove handlers
            // attached, and the same instance is returned from then on.
            get
            {
                BusinessObjectNavigationPropertyBeforeAcessEventArgs args = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(CHILDDOCUMENTFOLDER_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(args);
                if (!args.AllowAccess)
                    return new BusinessObjectList<DocumentFolder>();
                if (_childDocumentFolder == null)
                {
                    _childDocumentFolder = new BusinessObjectList<DocumentFolder>();
                    (_childDocumentFolder).Inserted += ChildDocumentFolder_Inserted;
                    (_childDocumentFolder).Removed += ChildDocumentFolder_Removed;
                }
                return _childDocumentFolder;
            }
            private set
            {
                _childDocumentFolder = value;
            }
        }
        /// <summary>
        /// Handlers attached when the child list is created; their bodies are empty, so inserts and
        /// removals need no extra bookkeeping.
        /// </summary>
        private void ChildDocumentFolder_Inserted(object sender, ObserverListInsertEventArgs<DocumentFolder> e)
        {
        }
        private void ChildDocumentFolder_Removed(object sender, ObserverListRemoveEventArgs<DocumentFolder> e)
        {
        }


        public const string PARENTDOCUMENTFOLDER_PROPERTYNAME = "ParentDocumentFolder";
        private DocumentFolder _parentDocumentFolder;
        [FieldName("_parentDocumentFolder")]
        [NavigationInfo("ParentDocumentFolder")]
        public virtual DocumentFolder ParentDocumentFolder
        {
            get { return _parentDocumentFolder; }
            // Navigation setters use the navigation variants of the changing and changed events.
            // The attached, equality and Cancel rules match the column setters.
            // ParentDocumentFolderId is not touched.
            set
            {
                DocumentFolder oldValue = _parentDocumentFolder;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PARENTDOCUMENTFOLDER_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _parentDocumentFolder = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PARENTDOCUMENTFOLDER_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanged(args);
                }
            }
        }


        public const string PROJECT_PROPERTYNAME = "Project";
        private Project _project;
        [FieldName("_project")]
        [NavigationInfo("Project")]
        public virtual Project Project
        {
            get { return _project; }
            // Sets only the Project reference; ProjectId stays unchanged unless the caller also
            // sets it.
            set
            {
                Project oldValue = _project;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs args = new BusinessObjectPropertyValueChangingEventArgs(PROJECT_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanging(args);
                    if (args.Cancel)
                        return;
                }
                _project = value;
                if (IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs args = new BusinessObjectPropertyValueChangedEventArgs(PROJECT_PROPERTYNAME, oldValue, value);
                    OnNavigationPropertyValueChanged(args);
                }
            }
        }


        public const string DOCUMENT_PROPERTYNAME = "Document";
        [PropertyName(DOCUMENT_PROPERTYNAME)]
        private BusinessObjectList<Document> _document;

        [NavigationInfo("Document")]
        public virtual BusinessObjectList<Document> Document
        {
            // Same gated, lazily created list as ChildDocumentFolder. A denied read returns a
            // throwaway empty list.
            get
            {
                BusinessObjectNavigationPropertyBeforeAcessEventArgs args = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(DOCUMENT_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(args);
                if (!args.AllowAccess)
                    return new BusinessObjectList<Document>();
                if (_document == null)
                {
                    _document = new BusinessObjectList<Document>();
                    (_document).Inserted += Document_Inserted;
                    (_document).Removed += Document_Removed;
                }
                return _document;
            }
            private set
            {
                _document = value;
            }
        }
        private void Document_Inserted(object sender, ObserverListInsertEventArgs<Document> e)
        {
        }
        private void Document_Removed(object sender, ObserverListRemoveEventArgs<Document> e)
        {
        }


        public const string DOCUMENTVIEW_PROPERTYNAME = "DocumentView";
        [PropertyName(DOCUMENTVIEW_PROPERTYNAME)]
        private BusinessObjectList<DocumentView> _documentView;

        [NavigationInfo("DocumentView")]
        public virtual BusinessObjectList<DocumentView> DocumentView
        {
            // Same gated, lazily created list pattern, for DocumentView items.
            get
            {
                BusinessObjectNavigationPropertyBeforeAcessEventArgs args = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(DOCUMENTVIEW_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(args);
                if (!args.AllowAccess)
                    return new BusinessObjectList<DocumentView>();
                if (_documentView == null)
                {
                    _documentView = new BusinessObjectList<DocumentView>();
                    (_documentView).Inserted += DocumentView_Inserted;
                    (_documentView).Removed += DocumentView_Removed;
                }
                return _documentView;
            }
            private set
            {
                _documentView = value;
            }
        }
        private void DocumentView_Inserted(object sender, ObserverListInsertEventArgs<DocumentView> e)
        {
        }
        private void DocumentView_Removed(object sender, ObserverListRemoveEventArgs<DocumentView> e)
        {
        }

        #region Additional Code Section for DocumentFolder class

        /// <summary>
        /// Resource keys looked up through ResourceManager to get display names for the
        /// private/free root and the project root nodes.
        /// </summary>
        private const string FREEDOCUMENTS_RESOURCEKEY = "OutlookDocumentUserControl.tlProjectFolderTree.FreeDocuments";
        private const string PRIVATELINKS_RESOURCEKEY = "OutlookDocumentUserControl.tlProjectFolderTree.PrivateLinks";
        private const string ROOT_RESOURCEKEY = "OutlookDocumentUserControl.tlProjectFolderTree.Root";

        /// <summary>
        /// Shared by all instances; built once by TreeListDefaultLayout.
        /// </summary>
        static IQDataGridViewDefaultLayout _treelistDefaultLayout;

        /// <summary>
        /// Caches for the tree-facing properties below. Null means not yet computed. Apart from the
        /// image id, the display-only constructors fill them directly.
        /// </summary>
        DocumentFolderType? _documentFolderType;
        string _displayname;
        Guid? _parentId;
        Guid? _objectId;
        int? _imageId;

        public DocumentFolderType? DocumentFolderType
        {
            // Computed once from ProjectId and ParentDocumentFolderId, then cached. No project
            // with a parent gives PrivateLinkFolder, no project and no parent gives
            // PrivateLinkRootFolder, a project with no parent gives ProjectRootFolder, and a
            // project with a parent gives Folder. Example: ProjectId set and
            // ParentDocumentFolderId null gives ProjectRootFolder. AllDocuments and
            // ProjectFavorites never come from this rule; only the setter or a display-only
            // constructor can assign them.
            get
            {
                if (_documentFolderType == null)
                {
                    if (!ProjectId.HasValue && ParentDocumentFolderId != null)
                        _documentFolderType = BusinessObjects.DocumentFolderType.PrivateLinkFolder;
                    else if (!ProjectId.HasValue && ParentDocumentFolderId == null)
                        _documentFolderType = BusinessObjects.DocumentFolderType.PrivateLinkRootFolder;
                    else if (ProjectId.HasValue && ParentDocumentFolderId == null)
                        _documentFolderType = BusinessObjects.DocumentFolderType.ProjectRootFolder;
                    else
                        _documentFolderType = BusinessObjects.DocumentFolderType.Folder;
                }
                return _documentFolderType.Value;
            }
            set { _documentFolderType = value; }
        }

        public const string DISPLAYNAME_PROPERTYNAME = "Displayname";
        [PromptName(DISPLAYNAME_PROPERTYNAME)]
        public string Displayname
        {
            // Chosen in order and cached. A folder with no project and no parent, created by the
            // current contact, gets the free-documents text when the connection is Azure and the
            // private-links text otherwise. A ProjectRootFolder gets the root text. Any other
            // folder uses FolderName. When FolderName is null, an empty string is returned without
            // caching, so the check runs again on the next read.
            get
            {
                if (_displayname == null)
                {
                    // This test reads Contact.CurrentContact, so it depends on who is logged in at
                    // the time of the first read. It matches before the folder-type test, so such
                    // a folder never falls through to the root text.
                    if (ProjectId == null && CreatedByContactId == Contact.CurrentContact.ContactId && ParentDocumentFolderId == null)
                    {
                        _displayname = GarraToPMModelConnection.Current.IsAzure
                                          ? ResourceManager.GetString(FREEDOCUMENTS_RESOURCEKEY)
                                          : ResourceManager.GetString(PRIVATELINKS_RESOURCEKEY);
                    }
                    else if (DocumentFolderType == BusinessObjects.DocumentFolderType.ProjectRootFolder)
                    {
                        _displayname = ResourceManager.GetString(ROOT_RESOURCEKEY);
                    }
                    else if (FolderName != null)
                    {
                        _displayname = FolderName;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }

                return _displayname;
            }

            // Overrides the computed name. Assigning null makes the next read compute it again.
            set { _displayname = value; }
        }

        public BusinessObjectList<Document> Documents
        { 
            // Project must be non-null for the AllDocuments and ProjectFavorites branches, since
            // both read Project.Documents. Only the project-less branch queries the data model;
            // the other branches filter documents already held by the project.
            get {
                if (DocumentFolderType == BusinessObjects.DocumentFolderType.AllDocuments)
                {
                    // Returns the project's own list instance, not a copy, so changes made through
                    // it act on Project.Documents.
                    return Project.Documents;
                }
                if (DocumentFolderType == BusinessObjects.DocumentFolderType.ProjectFavorites)
                {
                    // Inner join on DocumentId equal to the favorite's BusinessObjectId, keeping
                    // the document. A document that matches two favorites appears twice. A
                    // document with no favorite is dropped.
                    var query = Project.Documents.Join(Project.Favorites,
                                                                (Document d) => d.DocumentId,
                                                                (Favorite f) => f.BusinessObjectId,
                                                                (Document d, Favorite f) => d);
                    return new BusinessObjectList<Document>(query);
                }
                if(Project == null)
                {
                    // With no project loaded, documents are fetched from the data model by this
                    // folder's id. Include loads each document's DocumentFolder navigation in the
                    // same query.
                    var query = DataModel.GetQueryable<Document>();
                    query = query.Where(document => document.DocumentFolderId == DocumentFolderId);
                    query = query.Include(p => p.DocumentFolder);

                    if (AppConfig.Application == 0) // if GarraTo is desktop
                    {
                        query = query.Where(document => document.StorageType == null || document.StorageType == (int)StorageTypes.FileStore);
                    }

                    return new BusinessObjectList<Document>(query);
                }

                // In the project case, a document must match both this folder's id and this
                // folder's ProjectId. Example: a document with the right DocumentFolderId but
                // another ProjectId is excluded.
                return new BusinessObjectList<Document>(
                                                        Project.Documents
                                                               .Where(
                                                                      document =>
                                                                      document.DocumentFolderId == DocumentFolderId &&
                                                                      document.ProjectId == ProjectId));
            }
        }

        public const string PARENTID_PROPERTYNAME = "ParentId";
        public Guid? ParentId
        {
            // Falls back to ParentDocumentFolderId on first read and caches the result. A parent
            // passed to a display-only constructor takes priority. Once cached, later changes to
            // ParentDocumentFolderId are not reflected. Parsing the Guid's own string gives back
            // the same Guid value.
            get
            {
                if (_parentId == null)
                {
                    if (ParentDocumentFolderId != null)
                        _parentId = Guid.Parse(ParentDocumentFolderId.ToString());
                }
                return _parentId;
            }
            set { _parentId = value; }
        }

        public const string OBJECTID_PROPERTYNAME = "ObjectId";
        public Guid ObjectId
        {
            // For stored folders this equals DocumentFolderId, cached on first read. Display-only
            // constructors set a new Guid here instead, leaving DocumentFolderId at its default,
            // so tree nodes are told apart by ObjectId.
            get
            {
                if (_objectId == null)
                {
                    _objectId = Guid.Parse(DocumentFolderId.ToString());
                }
                return _objectId.Value;
            }
        }

        public const string IMAGEID_PROPERTYNAME = "ImageId";
        public int ImageId
        {
            // Cached on first read. The private/free root condition used by Displayname (no
            // project, no parent, created by the current contact) yields 2, and every other stored
            // folder yields 0. Display-only constructors supply their own value.
            get
            {
                if (_imageId == null)
                {
                    if (ProjectId == null && CreatedByContactId == Contact.CurrentContact.ContactId && ParentDocumentFolderId == null)
                        _imageId = 2;
                    else
                        _imageId = 0;
                }
                return _imageId.Value;
            }
        }

        public static IQDataGridViewDefaultLayout TreeListDefaultLayout
        {
            // Built on first access and shared by all folders: one default column bound to the
            // Displayname property.
            get
            {
                if (_treelistDefaultLayout == null)
                {
                    _treelistDefaultLayout = new IQDataGridViewDefaultLayout();
                    _treelistDefaultLayout.AddDefaultColumn(DISPLAYNAME_PROPERTYNAME);
                }
                return _treelistDefaultLayout;
            }
        }

        #region Methods

        /// <summary>
        /// True for the three root kinds only. Example: a folder with ProjectId set and no parent
        /// is ProjectRootFolder and counts as root; a PrivateLinkFolder does not.
        /// </summary>
        public bool IsRootFolder()
        {
            return DocumentFolderType == BusinessObjects.DocumentFolderType.AllDocuments || DocumentFolderType == BusinessObjects.DocumentFolderType.PrivateLinkRootFolder || DocumentFolderType == BusinessObjects.DocumentFolderType.ProjectRootFolder;
        }

        /// <summary>
        /// Path of this node relative to its root, built recursively through ParentDocumentFolder.
        /// Root-like types return a bare separator. A Folder under another Folder joins the
        /// parent's NodePath and its own Displayname, then trims both kinds of separator from both
        /// ends. Example: root P, folder A under P, B under A gives A.NodePath "A" (parent not a
        /// Folder) and B.NodePath "A\B". If P uses "/" instead, the results are "A" and "A/B".
        /// </summary>
        public string NodePath
        {
            get
            {
                if (DocumentFolderType != null)
                {
                    switch (DocumentFolderType.Value)
                    {
                        case BusinessObjects.DocumentFolderType.AllDocuments:
                        case BusinessObjects.DocumentFolderType.ProjectFavorites:
                        case BusinessObjects.DocumentFolderType.ProjectRootFolder:
                            // The separator is "/" when the project is an SPS document store or
                            // uses the document service API, and "\" otherwise, including when
                            // there is no project.
                            return ( Project != null && (Project.IsSPSDocumentStore == true || this.Project.UseDocumentServiceApi) ) ? "/" : "\\" ;
                        case BusinessObjects.DocumentFolderType.Folder:
                            var parentFolder = ParentDocumentFolder;
                            if (parentFolder != null && parentFolder.DocumentFolderType == BusinessObjects.DocumentFolderType.Folder)
                            {
                                // In the Folder case the separator follows the parent folder's
                                // Project, not this folder's.
                                if (ParentDocumentFolder.Project != null && (ParentDocumentFolder.Project.IsSPSDocumentStore == true || ParentDocumentFolder.Project.UseDocumentServiceApi))
                                    return (ParentDocumentFolder.NodePath + "/" + Displayname).Trim('/', '\\');
                                else
                                    return (ParentDocumentFolder.NodePath + "\\" + Displayname).Trim('/', '\\');
                            }
                            return Displayname;
                        default:
                            return string.Empty;
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Same walk as NodePath, but roots contribute an empty string and nothing is trimmed.
        /// Example: B under A under a project root gives "A\B"; A alone gives "A".
        /// </summary>
        public string GetNodePath()
        {
            if (DocumentFolderType != null)
            {
                switch (DocumentFolderType.Value)
                {
                    case BusinessObjects.DocumentFolderType.AllDocuments:
                    case BusinessObjects.DocumentFolderType.ProjectFavorites:
                    case BusinessObjects.DocumentFolderType.ProjectRootFolder:
                        return string.Empty;
                    case BusinessObjects.DocumentFolderType.Folder:
                        var parentFolder = ParentDocumentFolder;
                        if (parentFolder != null && parentFolder.DocumentFolderType == BusinessObjects.DocumentFolderType.Folder)
                        {
                            if (ParentDocumentFolder.Project != null && (ParentDocumentFolder.Project.IsSPSDocumentStore == true || ParentDocumentFolder.Project.UseDocumentServiceApi))
                                return ParentDocumentFolder.GetNodePath() + "/" + Displayname;
                            else
                                return ParentDocumentFolder.GetNodePath() + "\\" + Displayname;
                        }
                        return Displayname;
                    default:
                        return string.Empty;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Prefixes the node path with the project's DocumentFolder, using the same separator rule.
        /// Example: project folder "C:\P" and node path "A\B" give "C:\P\A\B". For a project root
        /// the node path is empty, so the result ends with the separator. Without a project, only
        /// the node path is returned.
        /// </summary>
        public string GetFullPathForDocumentFolder()
        {

            if (Project != null)
            {
                if (Project != null && (Project.IsSPSDocumentStore == true || this.Project.UseDocumentServiceApi))
                    return Project.DocumentFolder + "/" + GetNodePath();
                else
                    return Project.DocumentFolder + "\\" + GetNodePath();
            }
            else
            {
                return GetNodePath();
            }
        }

        #endregion Methods

        public bool CreateFolder { get; set; }

        /// <summary>
        /// Builds a display-only tree node. It does not chain to the parameterless constructor, so
        /// no DocumentFolderId is generated. A fresh ObjectId is set, and type, name and image are
        /// fixed in their caches so none is computed from columns.
        /// </summary>
        public DocumentFolder(string displayname, DocumentFolderType documentFolderType, int imageId)
        {
            _objectId = Guid.NewGuid();
            _documentFolderType = documentFolderType;
            _displayname = displayname;
            _imageId = imageId;
        }

        public DocumentFolder(string displayname, DocumentFolderType documentFolderType, int imageId, Guid? parent)
            : this(displayname, documentFolderType, imageId)
        {
            _parentId = parent;
        }

        /// <summary>
        /// project must be non-null, since its ProjectId is read. The fields are written directly,
        /// so no change events are raised.
        /// </summary>
        public DocumentFolder(string displayname, DocumentFolderType documentFolderType, int imageId, Guid? parent, Project project)
            : this(displayname, documentFolderType, imageId, parent)
        {
            _project = project;
            _projectId = project.ProjectId;
        }

        /// <summary>
        /// Takes an existing key. The other fields keep their defaults.
        /// </summary>
        public DocumentFolder(Guid primaryKey)
        {
            _documentFolderId = primaryKey;
        }

        /// <summary>
        /// Creates a folder named "ProjectFolder" with the given path, creator and project. With a
        /// project and no parent, its type later resolves to ProjectRootFolder.
        /// </summary>
        public static DocumentFolder CreateProjectRootFolder(string path, Contact contact, Guid projectId)
        {
            var documentfolder = NewDefault("ProjectFolder", path, contact, projectId);
            documentfolder.ParentDocumentFolderId = null;
            return documentfolder;
        }

        /// <summary>
        /// Creates the per-contact root: no project, no parent, path "\". Its type resolves to
        /// PrivateLinkRootFolder.
        /// </summary>
        public static DocumentFolder CreatePrivateRootFolder(Contact contact)
        {
            var documentfolder = NewDefault("PrivateLink", @"\", contact);
            documentfolder.ParentDocumentFolderId = null;
            return documentfolder;
        }

        /// <summary>
        /// Shared setup for the root factories. Creator and changer are the same contact.
        /// DateTime.Now is read twice, so the created and changed stamps can differ slightly. The
        /// new object is built with a fresh DocumentFolderId through the parameterless constructor.
        /// </summary>
        private static DocumentFolder NewDefault(string folderName, string folderPath, Contact contact, Guid? projectId = null)
        {
            return new DocumentFolder
            {
                CreatedByContactId = contact.ContactId,
                ChangedByContactId = contact.ContactId,
                CreatedDate = DateTime.Now,
                ChangedDate = DateTime.Now,
                FolderName = folderName,
                FolderPath = folderPath,
                ProjectId = projectId
            };
        }

        /// <summary>
        /// The base handler runs first. A FolderPath change then resets two cached path fields on
        /// each document from Documents. Documents is evaluated once for the null check and again
        /// for ForEach, so the query-based branches build their list twice.
        /// </summary>
        public override void OnPropertyValueChanged(BusinessObjectPropertyValueChangedEventArgs args)
        {
            base.OnPropertyValueChanged(args);

            if (args.PropertyName == FOLDERPATH_PROPERTYNAME && Documents != null)
            {
                Documents.ForEach(d =>
                                      {
                                          d._fullName = null;
                                          d._filePath = null;
                                      });
            }
        }

        /// <summary>
        /// Stamps the inserted document with this folder's ProjectId and makes this folder its
        /// parent. It is also added to the project's notifications, so Project must be non-null.
        /// Only documents in the created state are added to the data model and get a trace entry
        /// whose BusinessObjectId is the document's id.
        /// </summary>
        private void Documents_Inserted(object sender, ObserverListInsertEventArgs<Document> e)
        {
            Document insertedDocument = e.Item;
            insertedDocument.ProjectId = ProjectId;
            insertedDocument.SetParentBusinessObject(this);

            Project.Notifications.Add(insertedDocument);

            if (insertedDocument.IsCreated)
            {
                DataModel.Add(e.Item);

                Project.AddTraceEntry(
                    "ObjectState",
                    e.Item
                    ).BusinessObjectId = e.Item.DocumentId;
            }
        }

        /// <summary>
        /// Deletes the document from the data model, then detaches all its object relations. Before
        /// each relation is removed, any Action parent is told to update its document state.
        /// </summary>
        private void Documents_Removed(object sender, ObserverListRemoveEventArgs<Document> e)
        {
            Document removedDocument = e.Item;
            DataModel.Delete(removedDocument);

            // Walks backwards so RemoveAt(i) shifts only entries that were already visited.
            // Example: with 3 relations, indexes 2, 1 and 0 are removed in that order.
            for (int i = removedDocument.ObjectRelations.Count() - 1; i >= 0; i--)
            {
                if (removedDocument.ObjectRelations[i].Parent is Action)
                    (removedDocument.ObjectRelations[i].Parent as Action).UpdateHasDocumentState();
                removedDocument.ObjectRelations.RemoveAt(i);
            }
        }

        /// <summary>
        /// Builds a root with no project and no parent, created by the current contact, so
        /// Displayname and ImageId take the private/free root branch. FolderPath is a single space.
        /// </summary>
        public static DocumentFolder CreatePrivateLinksRootFolder()
        {
            return new DocumentFolder()
                       {
                           FolderName = "Private Links",
                           FolderPath = " ",
                           CreatedByContactId = Contact.CurrentContact.ContactId
                       };
        }

        /// <summary>
        /// Hands the full path to the operating system shell through Process.Start, which opens it
        /// with whatever handler the shell picks.
        /// </summary>
        public void Open()
        {
            System.Diagnostics.Process.Start(GetFullPathForDocumentFolder());
        }

        /// <summary>
        /// Finds the folder for a path in folders, creating and recursively linking any missing
        /// ancestors. With isFolderPath false, fullName is a file, so the match is on its parent
        /// directory. The depth counter goes up by one on each call and throws once it passes 200.
        /// Recursion stops at the first ancestor already in folders whose FolderPath equals the
        /// searched path.
        /// </summary>
        public static DocumentFolder SearchAndCreateParentDocumentFolder(string fullName, Guid? projectId, BusinessObjectList<DocumentFolder> folders, string projectDocumentFolder, bool isUri, bool isFolderPath = false, int deepness = 0)
        {
            deepness++;
            if (deepness > 200)
                throw new StackOverflowException("Cannot search for DocumentFolder. StackOverflow. Please contact support.");

            // Matches need the same ProjectId (both null counts as equal) and a path that
            // EqualsPath accepts. The first match in list order wins.
            var result = isFolderPath
                             ? folders.Where(d => d.ProjectId == projectId && d.EqualsPath(fullName)).FirstOrDefault()
                             : folders.Where(d => d.ProjectId == projectId && d.EqualsPath(FileUtils.GetParent(fullName))).FirstOrDefault();

            if (result == null)
            {
                var documentFolder = new DocumentFolder();
                documentFolder.ProjectId = projectId;
                if (isFolderPath)
                {
                    // Display name and folder name are set together, so Displayname never falls
                    // back to its computed rules for this new folder.
                    documentFolder.FolderName = documentFolder.Displayname = FileUtils.GetFolderName(fullName);
                    var parentFolder = DocumentFolder.SearchAndCreateParentDocumentFolder(FileUtils.GetParent(fullName), projectId, folders, projectDocumentFolder, isUri, true, deepness);
                    documentFolder.ParentDocumentFolder = parentFolder;
                }
                else
                {
                    documentFolder.FolderName = documentFolder.Displayname = FileUtils.GetFolderName(FileUtils.GetParent(fullName));
                    // For a file path, the new folder stands for the file's parent directory, so
                    // the next lookup starts at the grandparent.
                    var parentFolder = DocumentFolder.SearchAndCreateParentDocumentFolder(FileUtils.GetParent(FileUtils.GetParent(fullName)), projectId, folders, projectDocumentFolder, isUri, true, deepness);
                    documentFolder.ParentDocumentFolder = parentFolder;
                }
                // Both the reference and the id column are set, because neither setter updates the
                // other. FolderPath is built from the parent's FolderPath plus this folder's name,
                // with isUri passed to AppendPath.
                documentFolder.ParentDocumentFolderId = documentFolder.ParentDocumentFolder.DocumentFolderId;
                documentFolder.FolderPath = FileUtils.AppendPath(documentFolder.ParentDocumentFolder.FolderPath, documentFolder.FolderName, isUri);

                // Adding the new folder to the shared list lets later lookups in the same walk, or
                // in later calls with the same list, find it instead of creating it again.
                folders.Add(documentFolder);
                return documentFolder;
            }
            return result;
        }

        /// <summary>
        /// Compares paths ignoring case and any leading or trailing slashes or backslashes. Inner
        /// separators must match exactly. Example: FolderPath "\Proj\A\" equals "proj\a", but not
        /// "proj/a". Favorites, all-documents nodes and folders without a FolderPath never match.
        /// </summary>
        private bool EqualsPath(string fullName)
        {
            if(DocumentFolderType == BusinessObjects.DocumentFolderType.ProjectFavorites || DocumentFolderType ==  BusinessObjects.DocumentFolderType.AllDocuments)
                return false;
            if (FolderPath == null)
                return false;
            var thisPath = this.FolderPath.Trim('/', '\\').ToLower();
            fullName = fullName.Trim('/', '\\').ToLower();
            return thisPath == fullName;
        }

        #endregion Additional Code Section for DocumentFolder class

        /// <summary>
        /// Combines the display name with ObjectId, so two nodes with the same name still print
        /// differently.
        /// </summary>
        public override string ToString()
        {
            return this.Displayname + " " + ObjectId;
        }

    }
}
