/*
 * Maps one row of a database view into a business object and adds derived values for showing
 * documents in a grid. The view joins each document with its folder, the contacts that created and
 * last changed it, and its project. Each column property keeps its value in a backing field. While
 * the object is attached, a property calls a cancellable changing hook before storing a new value
 * and a changed hook after it. Derived properties build file locations from the link flags,
 * SourceFolder and a DocumentFolder loaded on demand, and the icon, preview and temp paths are
 * built from those. Favorite state lives in a view cache shared through DataModel.Cache and is
 * saved at once; static DefaultLayout and FormatColumns describe the grid columns.
 */
using PrineNex.Common.Data.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineNex.Common.Windows;
using PrineNex.Common.Utils;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using PrineNex.Common.Collections.Generics;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Data;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    // The view SELECT reads Document rows and LEFT OUTER JOINs DocumentFolder, Contact twice (as
    // CreatedContact and ChangedContact) and Project. A document with no matching folder, contact
    // or project therefore still yields a row, and the joined columns in that row are null. Each
    // selected column or alias, such as ProjectName, ProjectImageId or
    // CreatedByContactDisplayName, has a property of the same name further down. Project flags
    // like IsArchived and IsRecycled come from the Project row, not the document.
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(DocumentView), true, true)]
    [ViewMetaData(@"VIEW $DocumentView$ AS SELECT 
	                    $Document$.$DocumentId$,
	                    $Document$.$ProjectId$,
	                    $Project$.$Name$ AS $ProjectName$,
                        $Project$.$ImageId$ AS $ProjectImageId$,
	                    $Project$.$Number$ AS $ProjectNumber$,
	                    $Document$.$Path$,
	                    $Document$.$State$,
	                    $Document$.$FileSize$,
	                    $Document$.$FileType$,	
	                    $Document$.$CreatedByContactId$,
	                    $CreatedContact$.$DisplayName$ AS $CreatedByContactDisplayName$,
	                    $CreatedContact$.$ImageId$ AS $CreatedByContactImageId$,
	                    $Document$.$CreatedDate$,	
                        $Document$.$ChangedByContactId$,
	                    $ChangedContact$.$DisplayName$ AS $ChangedByContactDisplayName$,
	                    $ChangedContact$.$ImageId$ AS $ChangedByContactImageId$,
	                    $Document$.$ChangedDate$,
	                    $Document$.$IsStandardFile$,
	                    $Document$.$IsInternetLink$,
	                    $Document$.$IsSPSDocument$,
	                    $Document$.$SPSSite$,
	                    $Document$.$SPSDocumentLibrary$,
	                    $Document$.$SPSSubfolders$,
	                    $Document$.$SPSAuthor$,
	                    $Document$.$SPSEditor$,
	                    $Document$.$OutlookSender$,
	                    $Document$.$OutlookRecipient$,
	                    $Document$.$OutlookCCRecipient$,
	                    $Document$.$OutlookSubject$,
	                    $Document$.$OutlookReceivedDate$,
	                    $Document$.$LockedBySid$, 
	                    $Document$.$InternetLinkPath$,
	                    $Document$.$ThumbnailId$,
	                    $Document$.$IsReport$,
	                    $Document$.$IsHidden$,
	                    $Project$.$IsArchived$,
	                    $Project$.$IsRecycled$,
	                    $Project$.$IsRequest$,
	                    #ORACLECASTVARCHAR2($Project$.$DocumentFolder$)# AS $ProjectDocumentFolder$,
                        #ORACLECASTVARCHAR2($Document$.$FileName$)# as $FileName$,
                        $Document$.$DocumentFolderId$,
                        #ORACLECASTVARCHAR2($Document$.$SourceFolder$)# as $SourceFolder$,
                        #ORACLECASTVARCHAR2($DocumentFolder$.$FolderPath$)# as $FolderPath$,
                        $Document$.$IsFileLink$,
                        $Document$.$FileCreatedDate$,
                        $Document$.$FileChangedDate$,
                        $Document$.$StorageType$
		                    FROM $Document$ 
                                LEFT OUTER JOIN $DocumentFolder$ ON $Document$.$DocumentFolderId$ = $DocumentFolder$.$DocumentFolderId$ 
			                    LEFT OUTER JOIN $Contact$ $CreatedContact$ ON $Document$.$CreatedByContactId$ = $CreatedContact$.$ContactId$ 
			                    LEFT OUTER JOIN $Contact$ $ChangedContact$ ON $Document$.$ChangedByContactId$ = $ChangedContact$.$ContactId$ 
			                    LEFT OUTER JOIN $Project$ ON $Document$.$ProjectId$ = $Project$.$ProjectId$")]
    [ExpandTableName("CustomExpand", typeof(Document))]
    public class DocumentView : BusinessObjectBase, IDocumentContractor
    {
        // Gives every new instance a fresh random DocumentId, so even an unsaved view has an
        // identity. The field is written directly, bypassing the private setter, so no change
        // hooks run during construction.
        public DocumentView()
        {
            _documentId = Guid.NewGuid();
        }

        // Chains to the parameterless constructor first, so the new id is already set when the
        // parent business object is recorded.
        public DocumentView(BusinessObject parent)
            : this()
        {
            base.SetParentBusinessObject(parent);
        }

        // Runs when a serialized instance is rebuilt. After the base constructor restores the
        // data, the object is marked Unchanged so a freshly deserialized view is not treated as
        // edited. _cache is NonSerialized, so it starts null here and Cache rebuilds or reuses it
        // on next read.
        public DocumentView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ObjectState = BusinessObjectState.Unchanged;
        }

        /// <summary>
        /// Retrieves a BusinessObjectDataLoader for this class from the active datamodel.
        /// This is short for ActiveModel.GetLoader&lt;BusinessObjectClassName&gt;().
        /// </summary>
        /// <returns>BusinessObjectDataLoader&lt;BusinessObjectClassName&gt; for the active datamodel.</returns>
        public static BusinessObjectDataLoader<DocumentView> GetLoader()
        {
            // Creates a new model object on every call and returns that model's loader. This class
            // keeps no reference to the model it created.
            return new GarraToPMModel().GetLoader<DocumentView>();
        }







        #region Properties

        #region DocumentId

        // Each *_PROPERTYNAME constant is passed in the change event arguments for its property
        // and is used by DefaultLayout and FormatColumns to name grid columns. Keep each constant
        // equal to its property's name so events and layouts refer to the right member.
        public const string DOCUMENTID_PROPERTYNAME = "DocumentId";
        [ColumnInfo(true, false)]
        [PropertyName(DOCUMENTID_PROPERTYNAME)]
        private Guid _documentId;
		/// <summary>
		/// This is the value of the DocumentId column in the datasource.
		/// </summary>
        [FieldName("_documentId")]
        [PromptName("DocumentId")]
		[ColumnInfo(true, false)]
        public virtual Guid DocumentId
        {
            get { return _documentId; }
            // Private, so outside code cannot move the key of a loaded view. Inside the class the
            // constructors write _documentId directly rather than going through here.
            private set
            {
                // Shared pattern for every column property except LockedBySid. The old value is
                // remembered first. Only when the object is attached and the new value differs are
                // the changing hook, the store and the changed hook run in that order; otherwise
                // the field is simply stored.
                var initialValue = _documentId;
                // For Guid, nullable value types and strings, != compares values. Assigning an
                // equal value, or any assignment while detached, therefore stores silently with no
                // hooks, and only a real change on an attached object is announced.
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    // A changing handler that sets Cancel aborts the assignment. The field keeps
                    // its old value and no changed notification follows, so callers cannot assume
                    // the value they assigned was kept.
                    if (changingEventArgs.Cancel) return;
                }
                // Stored between the two hooks, so changing handlers still read the old value from
                // the property and changed handlers read the new one.
                _documentId = value;
                // Tested again against initialValue rather than the field, so the changed hook
                // fires only when the stored value really moved away from the original.
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion DocumentId

        #region ProjectId

        // Nullable because the view takes it from Document.ProjectId, which may be absent. A null
        // value sends FullName and FilePath down the SourceFolder branch instead of loading a
        // DocumentFolder. IsFavorite copies it to a new Favorite only when it is neither null nor
        // Guid.Empty.
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [ColumnInfo(false, true)]
        [PropertyName(PROJECTID_PROPERTYNAME)]
        private Guid? _projectId;
		/// <summary>
		/// This is the value of the ProjectId column in the datasource.
		/// </summary>
        [FieldName("_projectId")]
        [PromptName("ProjectId")]
		[ColumnInfo(false, true)]
        public virtual Guid? ProjectId
        {
            get { return _projectId; }
            set
            {
                var initialValue = _projectId;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _projectId = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion ProjectId

        #region State

        public const string STATE_PROPERTYNAME = "State";
        [ColumnInfo(false, true)]
        [PropertyName(STATE_PROPERTYNAME)]
        private string _state;
		/// <summary>
		/// This is the value of the State column in the datasource.
		/// </summary>
        [FieldName("_state")]
        [PromptName("State")]
		[ColumnInfo(false, true, 255)]
        public virtual string State
        {
            get { return _state; }
            set
            {
                var initialValue = _state;
                // String != is a value comparison, so assigning a different string instance with
                // the same text raises no hooks. Null and empty are different values, so changing
                // null to "" is announced.
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(STATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _state = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(STATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion State

        #region FileSize

        // Nullable byte count from the Document row. FormatColumns shows it with
        // ColumnFormats.FileSize, and DefaultLayout lists it as a default column of width 20.
        public const string FILESIZE_PROPERTYNAME = "FileSize";
        [ColumnInfo(false, true)]
        [PropertyName(FILESIZE_PROPERTYNAME)]
        private long? _fileSize;
		/// <summary>
		/// This is the value of the FileSize column in the datasource.
		/// </summary>
        [FieldName("_fileSize")]
        [PromptName("FileSize")]
		[ColumnInfo(false, true)]
        public virtual long? FileSize
        {
            get { return _fileSize; }
            set
            {
                var initialValue = _fileSize;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(FILESIZE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _fileSize = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(FILESIZE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion FileSize

        #region FileType

        // Shown by default at width 20. It is also named as the second argument of the FileIcon
        // prompt attribute, linking the icon column to the type text.
        public const string FILETYPE_PROPERTYNAME = "FileType";
        [ColumnInfo(false, false)]
        [PropertyName(FILETYPE_PROPERTYNAME)]
        private string _fileType;
		/// <summary>
		/// This is the value of the FileType column in the datasource.
		/// </summary>
        [FieldName("_fileType")]
        [PromptName("FileType")]
		[ColumnInfo(false, false, 255)]
        public virtual string FileType
        {
            get { return _fileType; }
            set
            {
                var initialValue = _fileType;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(FILETYPE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _fileType = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(FILETYPE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion FileType

        #region CreatedByContactId

        // Non-nullable id of the creating contact. The view joins CreatedContact on it, so when no
        // contact row matches, CreatedByContactDisplayName and CreatedByContactImageId are null
        // while this id keeps its value.
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        [ColumnInfo(false, false)]
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        private Guid _createdByContactId;
		/// <summary>
		/// This is the value of the CreatedByContactId column in the datasource.
		/// </summary>
        [FieldName("_createdByContactId")]
        [PromptName("CreatedByContactId")]
		[ColumnInfo(false, false)]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                var initialValue = _createdByContactId;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _createdByContactId = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion CreatedByContactId

        #region CreatedByContactImageId

        // Taken from the joined CreatedContact row's ImageId. It is null either when that contact
        // has no image or when no contact matched the id.
        public const string CREATEDBYCONTACTIMAGEID_PROPERTYNAME = "CreatedByContactImageId";
        [ColumnInfo(false, true)]
        [PropertyName(CREATEDBYCONTACTIMAGEID_PROPERTYNAME)]
        private Guid? _createdByContactImageId;
		/// <summary>
		/// This is the value of the CreatedByContactImageId column in the datasource.
		/// </summary>
        [FieldName("_createdByContactImageId")]
        [PromptName("CreatedByContactImageId")]
		[ColumnInfo(false, true)]
        public virtual Guid? CreatedByContactImageId
        {
            get { return _createdByContactImageId; }
            set
            {
                var initialValue = _createdByContactImageId;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTIMAGEID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _createdByContactImageId = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTIMAGEID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion CreatedByContactImageId

        #region CreatedDate

        // Non-nullable, so a row always carries a value. FormatColumns shows it as local date and
        // time, unlike FileCreatedDate, which uses the plain DateTime format.
        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";
        [ColumnInfo(false, false)]
        [PropertyName(CREATEDDATE_PROPERTYNAME)]
        private DateTime _createdDate;
		/// <summary>
		/// This is the value of the CreatedDate column in the datasource.
		/// </summary>
        [FieldName("_createdDate")]
        [PromptName("CreatedDate")]
		[ColumnInfo(false, false)]
        public virtual DateTime CreatedDate
        {
            get { return _createdDate; }
            set
            {
                var initialValue = _createdDate;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _createdDate = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion CreatedDate

        #region ChangedByContactId

        // Counterpart of CreatedByContactId for the last change. It is joined to the
        // ChangedContact alias, so the created and changed contacts resolve independently even
        // when both ids are the same.
        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";
        [ColumnInfo(false, false)]
        [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        private Guid _changedByContactId;
		/// <summary>
		/// This is the value of the ChangedByContactId column in the datasource.
		/// </summary>
        [FieldName("_changedByContactId")]
        [PromptName("ChangedByContactId")]
		[ColumnInfo(false, false)]
        public virtual Guid ChangedByContactId
        {
            get { return _changedByContactId; }
            set
            {
                var initialValue = _changedByContactId;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _changedByContactId = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion ChangedByContactId

        #region ChangedByContactImageId

        // Read from the ChangedContact join, and null when that contact has no image or is
        // missing.
        public const string CHANGEDBYCONTACTIMAGEID_PROPERTYNAME = "ChangedByContactImageId";
        [ColumnInfo(false, true)]
        [PropertyName(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME)]
        private Guid? _changedByContactImageId;
		/// <summary>
		/// This is the value of the ChangedByContactImageId column in the datasource.
		/// </summary>
        [FieldName("_changedByContactImageId")]
        [PromptName("ChangedByContactImageId")]
		[ColumnInfo(false, true)]
        public virtual Guid? ChangedByContactImageId
        {
            get { return _changedByContactImageId; }
            set
            {
                var initialValue = _changedByContactImageId;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _changedByContactImageId = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion ChangedByContactImageId

        #region ChangedDate

        // Formatted as local date and time by FormatColumns, like CreatedDate and
        // OutlookReceivedDate.
        public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";
        [ColumnInfo(false, false)]
        [PropertyName(CHANGEDDATE_PROPERTYNAME)]
        private DateTime _changedDate;
		/// <summary>
		/// This is the value of the ChangedDate column in the datasource.
		/// </summary>
        [FieldName("_changedDate")]
        [PromptName("ChangedDate")]
		[ColumnInfo(false, false)]
        public virtual DateTime ChangedDate
        {
            get { return _changedDate; }
            set
            {
                var initialValue = _changedDate;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _changedDate = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion ChangedDate

        #region IsStandardFile

        // Nullable flag from the Document row. DefaultLayout hides it, so it is not a visible grid
        // column by default.
        public const string ISSTANDARDFILE_PROPERTYNAME = "IsStandardFile";
        [ColumnInfo(false, true)]
        [PropertyName(ISSTANDARDFILE_PROPERTYNAME)]
        private bool? _isStandardFile;
		/// <summary>
		/// This is the value of the IsStandardFile column in the datasource.
		/// </summary>
        [FieldName("_isStandardFile")]
        [PromptName("IsStandardFile")]
		[ColumnInfo(false, true)]
        public virtual bool? IsStandardFile
        {
            get { return _isStandardFile; }
            set
            {
                var initialValue = _isStandardFile;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISSTANDARDFILE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _isStandardFile = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISSTANDARDFILE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion IsStandardFile

        #region IsInternetLink

        // Every test in this class uses == true, so null behaves as false. Such a document is then
        // treated as a file by FullName, FilePath and FileIcon. When true, FullName is FileName
        // itself, FilePath is empty and FileIcon uses the internet link resource.
        public const string ISINTERNETLINK_PROPERTYNAME = "IsInternetLink";
        [ColumnInfo(false, true)]
        [PropertyName(ISINTERNETLINK_PROPERTYNAME)]
        private bool? _isInternetLink;
		/// <summary>
		/// This is the value of the IsInternetLink column in the datasource.
		/// </summary>
        [FieldName("_isInternetLink")]
        [PromptName("IsInternetLink")]
		[ColumnInfo(false, true)]
        public virtual bool? IsInternetLink
        {
            get { return _isInternetLink; }
            set
            {
                var initialValue = _isInternetLink;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISINTERNETLINK_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _isInternetLink = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISINTERNETLINK_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion IsInternetLink

        #region IsSPSDocument

        // Also compared with == true. When true, PreviewPath returns TempFolderPath instead of
        // FullName, and FullName passes true as the last AppendPath argument when joining the
        // folder path and file name.
        public const string ISSPSDOCUMENT_PROPERTYNAME = "IsSPSDocument";
        [ColumnInfo(false, true)]
        [PropertyName(ISSPSDOCUMENT_PROPERTYNAME)]
        private bool? _isSPSDocument;
		/// <summary>
		/// This is the value of the IsSPSDocument column in the datasource.
		/// </summary>
        [FieldName("_isSPSDocument")]
        [PromptName("IsSPSDocument")]
		[ColumnInfo(false, true)]
        public virtual bool? IsSPSDocument
        {
            get { return _isSPSDocument; }
            set
            {
                var initialValue = _isSPSDocument;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISSPSDOCUMENT_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _isSPSDocument = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISSPSDOCUMENT_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion IsSPSDocument

        #region SPSSite

        // SPSSite and the SPS properties that follow are nullable strings copied straight from the
        // Document row. No derived property here reads them, and DefaultLayout lists each one as
        // an ignored column.
        public const string SPSSITE_PROPERTYNAME = "SPSSite";
        [ColumnInfo(false, true)]
        [PropertyName(SPSSITE_PROPERTYNAME)]
        private string _sPSSite;
		/// <summary>
		/// This is the value of the SPSSite column in the datasource.
		/// </summary>
        [FieldName("_sPSSite")]
        [PromptName("SPSSite")]
		[ColumnInfo(false, true, 255)]
        public virtual string SPSSite
        {
            get { return _sPSSite; }
            set
            {
                var initialValue = _sPSSite;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(SPSSITE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _sPSSite = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(SPSSITE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion SPSSite

        #region SPSDocumentLibrary

        public const string SPSDOCUMENTLIBRARY_PROPERTYNAME = "SPSDocumentLibrary";
        [ColumnInfo(false, true)]
        [PropertyName(SPSDOCUMENTLIBRARY_PROPERTYNAME)]
        private string _sPSDocumentLibrary;
		/// <summary>
		/// This is the value of the SPSDocumentLibrary column in the datasource.
		/// </summary>
        [FieldName("_sPSDocumentLibrary")]
        [PromptName("SPSDocumentLibrary")]
		[ColumnInfo(false, true, 255)]
        public virtual string SPSDocumentLibrary
        {
            get { return _sPSDocumentLibrary; }
            set
            {
                var initialValue = _sPSDocumentLibrary;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(SPSDOCUMENTLIBRARY_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _sPSDocumentLibrary = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(SPSDOCUMENTLIBRARY_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion SPSDocumentLibrary

        #region SPSSubfolders

        public const string SPSSUBFOLDERS_PROPERTYNAME = "SPSSubfolders";
        [ColumnInfo(false, true)]
        [PropertyName(SPSSUBFOLDERS_PROPERTYNAME)]
        private string _sPSSubfolders;
		/// <summary>
		/// This is the value of the SPSSubfolders column in the datasource.
		/// </summary>
        [FieldName("_sPSSubfolders")]
        [PromptName("SPSSubfolders")]
		[ColumnInfo(false, true, 255)]
        public virtual string SPSSubfolders
        {
            get { return _sPSSubfolders; }
            set
            {
                var initialValue = _sPSSubfolders;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(SPSSUBFOLDERS_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _sPSSubfolders = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(SPSSUBFOLDERS_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion SPSSubfolders

        #region SPSAuthor

        public const string SPSAUTHOR_PROPERTYNAME = "SPSAuthor";
        [ColumnInfo(false, true)]
        [PropertyName(SPSAUTHOR_PROPERTYNAME)]
        private string _sPSAuthor;
		/// <summary>
		/// This is the value of the SPSAuthor column in the datasource.
		/// </summary>
        [FieldName("_sPSAuthor")]
        [PromptName("SPSAuthor")]
		[ColumnInfo(false, true, 255)]
        public virtual string SPSAuthor
        {
            get { return _sPSAuthor; }
            set
            {
                var initialValue = _sPSAuthor;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(SPSAUTHOR_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _sPSAuthor = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(SPSAUTHOR_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion SPSAuthor

        #region SPSEditor

        public const string SPSEDITOR_PROPERTYNAME = "SPSEditor";
        [ColumnInfo(false, true)]
        [PropertyName(SPSEDITOR_PROPERTYNAME)]
        private string _sPSEditor;
		/// <summary>
		/// This is the value of the SPSEditor column in the datasource.
		/// </summary>
        [FieldName("_sPSEditor")]
        [PromptName("SPSEditor")]
		[ColumnInfo(false, true, 255)]
        public virtual string SPSEditor
        {
            get { return _sPSEditor; }
            set
            {
                var initialValue = _sPSEditor;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(SPSEDITOR_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _sPSEditor = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(SPSEDITOR_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion SPSEditor

        #region OutlookSender

        // The Outlook* properties are nullable values copied from the Document row. Only
        // OutlookReceivedDate has a grid format, local date and time; the others rely on default
        // column handling.
        public const string OUTLOOKSENDER_PROPERTYNAME = "OutlookSender";
        [ColumnInfo(false, true)]
        [PropertyName(OUTLOOKSENDER_PROPERTYNAME)]
        private string _outlookSender;
		/// <summary>
		/// This is the value of the OutlookSender column in the datasource.
		/// </summary>
        [FieldName("_outlookSender")]
        [PromptName("OutlookSender")]
		[ColumnInfo(false, true, 255)]
        public virtual string OutlookSender
        {
            get { return _outlookSender; }
            set
            {
                var initialValue = _outlookSender;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(OUTLOOKSENDER_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _outlookSender = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(OUTLOOKSENDER_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion OutlookSender

        #region OutlookRecipient

        // Same pattern as OutlookSender. Its property-level ColumnInfo carries 1000 as the third
        // argument, where most string columns here carry 255.
        public const string OUTLOOKRECIPIENT_PROPERTYNAME = "OutlookRecipient";
        [ColumnInfo(false, true)]
        [PropertyName(OUTLOOKRECIPIENT_PROPERTYNAME)]
        private string _outlookRecipient;
		/// <summary>
		/// This is the value of the OutlookRecipient column in the datasource.
		/// </summary>
        [FieldName("_outlookRecipient")]
        [PromptName("OutlookRecipient")]
		[ColumnInfo(false, true, 1000)]
        public virtual string OutlookRecipient
        {
            get { return _outlookRecipient; }
            set
            {
                var initialValue = _outlookRecipient;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(OUTLOOKRECIPIENT_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _outlookRecipient = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(OUTLOOKRECIPIENT_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion OutlookRecipient

        #region OutlookCCRecipient

        public const string OUTLOOKCCRECIPIENT_PROPERTYNAME = "OutlookCCRecipient";
        [ColumnInfo(false, true)]
        [PropertyName(OUTLOOKCCRECIPIENT_PROPERTYNAME)]
        private string _outlookCCRecipient;
		/// <summary>
		/// This is the value of the OutlookCCRecipient column in the datasource.
		/// </summary>
        [FieldName("_outlookCCRecipient")]
        [PromptName("OutlookCCRecipient")]
		[ColumnInfo(false, true, 1000)]
        public virtual string OutlookCCRecipient
        {
            get { return _outlookCCRecipient; }
            set
            {
                var initialValue = _outlookCCRecipient;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(OUTLOOKCCRECIPIENT_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _outlookCCRecipient = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(OUTLOOKCCRECIPIENT_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion OutlookCCRecipient

        #region OutlookSubject

        public const string OUTLOOKSUBJECT_PROPERTYNAME = "OutlookSubject";
        [ColumnInfo(false, true)]
        [PropertyName(OUTLOOKSUBJECT_PROPERTYNAME)]
        private string _outlookSubject;
		/// <summary>
		/// This is the value of the OutlookSubject column in the datasource.
		/// </summary>
        [FieldName("_outlookSubject")]
        [PromptName("OutlookSubject")]
		[ColumnInfo(false, true, 255)]
        public virtual string OutlookSubject
        {
            get { return _outlookSubject; }
            set
            {
                var initialValue = _outlookSubject;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(OUTLOOKSUBJECT_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _outlookSubject = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(OUTLOOKSUBJECT_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion OutlookSubject

        #region OutlookReceivedDate

        // Nullable date, null for rows that have no received date. FormatColumns applies
        // DateTimeLocal to it.
        public const string OUTLOOKRECEIVEDDATE_PROPERTYNAME = "OutlookReceivedDate";
        [ColumnInfo(false, true)]
        [PropertyName(OUTLOOKRECEIVEDDATE_PROPERTYNAME)]
        private DateTime? _outlookReceivedDate;
		/// <summary>
		/// This is the value of the OutlookReceivedDate column in the datasource.
		/// </summary>
        [FieldName("_outlookReceivedDate")]
        [PromptName("OutlookReceivedDate")]
		[ColumnInfo(false, true)]
        public virtual DateTime? OutlookReceivedDate
        {
            get { return _outlookReceivedDate; }
            set
            {
                var initialValue = _outlookReceivedDate;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(OUTLOOKRECEIVEDDATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _outlookReceivedDate = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(OUTLOOKRECEIVEDDATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion OutlookReceivedDate

        #region LockedBySid

        // Overrides a base member. Unlike the other column properties, the setter writes the field
        // directly, so no changing or changed hook runs and no handler can cancel the assignment.
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
        [ColumnInfo(false, true)]
        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        private string _lockedBySid;
		/// <summary>
		/// This is the value of the LockedBySid column in the datasource.
		/// </summary>
        [FieldName("_lockedBySid")]
        [PromptName("LockedBySid")]
		[ColumnInfo(false, true, 255)]
        public override string LockedBySid
        {
            get { return _lockedBySid; }
            set { _lockedBySid = value; }
        }
        #endregion LockedBySid

        #region InternetLinkPath

        // Nullable string from the Document row, hidden by DefaultLayout. FullName for internet
        // links is built from FileName, not from this property.
        public const string INTERNETLINKPATH_PROPERTYNAME = "InternetLinkPath";
        [ColumnInfo(false, true)]
        [PropertyName(INTERNETLINKPATH_PROPERTYNAME)]
        private string _internetLinkPath;
		/// <summary>
		/// This is the value of the InternetLinkPath column in the datasource.
		/// </summary>
        [FieldName("_internetLinkPath")]
        [PromptName("InternetLinkPath")]
		[ColumnInfo(false, true, 1000)]
        public virtual string InternetLinkPath
        {
            get { return _internetLinkPath; }
            set
            {
                var initialValue = _internetLinkPath;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(INTERNETLINKPATH_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _internetLinkPath = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(INTERNETLINKPATH_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion InternetLinkPath

        #region ThumbnailId

        // Nullable id copied from the Document row. No derived member in this class reads it.
        public const string THUMBNAILID_PROPERTYNAME = "ThumbnailId";
        [ColumnInfo(false, true)]
        [PropertyName(THUMBNAILID_PROPERTYNAME)]
        private Guid? _thumbnailId;
		/// <summary>
		/// This is the value of the ThumbnailId column in the datasource.
		/// </summary>
        [FieldName("_thumbnailId")]
        [PromptName("ThumbnailId")]
		[ColumnInfo(false, true)]
        public virtual Guid? ThumbnailId
        {
            get { return _thumbnailId; }
            set
            {
                var initialValue = _thumbnailId;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(THUMBNAILID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _thumbnailId = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(THUMBNAILID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion ThumbnailId

        #region IsReport

        // IsReport and IsHidden are nullable document flags that DefaultLayout lists as ignored
        // columns.
        public const string ISREPORT_PROPERTYNAME = "IsReport";
        [ColumnInfo(false, true)]
        [PropertyName(ISREPORT_PROPERTYNAME)]
        private bool? _isReport;
		/// <summary>
		/// This is the value of the IsReport column in the datasource.
		/// </summary>
        [FieldName("_isReport")]
        [PromptName("IsReport")]
		[ColumnInfo(false, true)]
        public virtual bool? IsReport
        {
            get { return _isReport; }
            set
            {
                var initialValue = _isReport;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISREPORT_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _isReport = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISREPORT_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion IsReport

        #region IsHidden

        public const string ISHIDDEN_PROPERTYNAME = "IsHidden";
        [ColumnInfo(false, true)]
        [PropertyName(ISHIDDEN_PROPERTYNAME)]
        private bool? _isHidden;
		/// <summary>
		/// This is the value of the IsHidden column in the datasource.
		/// </summary>
        [FieldName("_isHidden")]
        [PromptName("IsHidden")]
		[ColumnInfo(false, true)]
        public virtual bool? IsHidden
        {
            get { return _isHidden; }
            set
            {
                var initialValue = _isHidden;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISHIDDEN_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _isHidden = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISHIDDEN_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion IsHidden

        #region ProjectName

        // Comes from the joined Project row's Name and is null when the document has no matching
        // project. ProjectNumberAndName copies it on first read and does not follow later changes
        // made through this setter.
        public const string PROJECTNAME_PROPERTYNAME = "ProjectName";
        [ColumnInfo(false, true)]
        [PropertyName(PROJECTNAME_PROPERTYNAME)]
        private string _projectName;
		/// <summary>
		/// This is the value of the ProjectName column in the datasource.
		/// </summary>
        [FieldName("_projectName")]
        [PromptName("ProjectName")]
		[ColumnInfo(false, true, 255)]
        public virtual string ProjectName
        {
            get { return _projectName; }
            set
            {
                var initialValue = _projectName;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAME_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _projectName = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAME_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion ProjectName

        #region ProjectImageId

        // From Project.ImageId through the outer join, so it is null whenever ProjectName is null.
        public const string PROJECTIMAGEID_PROPERTYNAME = "ProjectImageId";
        [ColumnInfo(false, true)]
        [PropertyName(PROJECTIMAGEID_PROPERTYNAME)]
        private Guid? _projectImageId;
		/// <summary>
		/// This is the value of the ProjectImageId column in the datasource.
		/// </summary>
        [FieldName("_projectImageId")]
        [PromptName("ProjectImageId")]
		[ColumnInfo(false, true)]
        public virtual Guid? ProjectImageId
        {
            get { return _projectImageId; }
            set
            {
                var initialValue = _projectImageId;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTIMAGEID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _projectImageId = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTIMAGEID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion ProjectImageId

        #region ProjectNumber

        // From Project.Number. It is the first part of ProjectNumberAndName.
        public const string PROJECTNUMBER_PROPERTYNAME = "ProjectNumber";
        [ColumnInfo(false, true)]
        [PropertyName(PROJECTNUMBER_PROPERTYNAME)]
        private string _projectNumber;
		/// <summary>
		/// This is the value of the ProjectNumber column in the datasource.
		/// </summary>
        [FieldName("_projectNumber")]
        [PromptName("ProjectNumber")]
		[ColumnInfo(false, true, 50)]
        public virtual string ProjectNumber
        {
            get { return _projectNumber; }
            set
            {
                var initialValue = _projectNumber;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNUMBER_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _projectNumber = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNUMBER_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion ProjectNumber

        #region CreatedByContactDisplayName

        // Display name of the creating contact from the CreatedContact join. DefaultLayout hides
        // it.
        public const string CREATEDBYCONTACTDISPLAYNAME_PROPERTYNAME = "CreatedByContactDisplayName";
        [ColumnInfo(false, true)]
        [PropertyName(CREATEDBYCONTACTDISPLAYNAME_PROPERTYNAME)]
        private string _createdByContactDisplayName;
		/// <summary>
		/// This is the value of the CreatedByContactDisplayName column in the datasource.
		/// </summary>
        [FieldName("_createdByContactDisplayName")]
        [PromptName("CreatedByContactDisplayName")]
		[ColumnInfo(false, true, 255)]
        public virtual string CreatedByContactDisplayName
        {
            get { return _createdByContactDisplayName; }
            set
            {
                var initialValue = _createdByContactDisplayName;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTDISPLAYNAME_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _createdByContactDisplayName = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTDISPLAYNAME_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion CreatedByContactDisplayName

        #region ChangedByContactDisplayName

        // Display name from the ChangedContact join, also hidden by DefaultLayout.
        public const string CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME = "ChangedByContactDisplayName";
        [ColumnInfo(false, true)]
        [PropertyName(CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME)]
        private string _changedByContactDisplayName;
		/// <summary>
		/// This is the value of the ChangedByContactDisplayName column in the datasource.
		/// </summary>
        [FieldName("_changedByContactDisplayName")]
        [PromptName("ChangedByContactDisplayName")]
		[ColumnInfo(false, true, 255)]
        public virtual string ChangedByContactDisplayName
        {
            get { return _changedByContactDisplayName; }
            set
            {
                var initialValue = _changedByContactDisplayName;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _changedByContactDisplayName = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion ChangedByContactDisplayName

        #region IsArchived

        // Project flag from the join, null for documents without a project. If this instance is
        // the one that creates the shared view cache, its IsRecycled and IsArchived values are
        // passed to the BusinessObjectViewCache constructor.
        public const string ISARCHIVED_PROPERTYNAME = "IsArchived";
        [ColumnInfo(false, true)]
        [PropertyName(ISARCHIVED_PROPERTYNAME)]
        private bool? _isArchived;
		/// <summary>
		/// This is the value of the IsArchived column in the datasource.
		/// </summary>
        [FieldName("_isArchived")]
        [PromptName("IsArchived")]
		[ColumnInfo(false, true)]
        public virtual bool? IsArchived
        {
            get { return _isArchived; }
            set
            {
                var initialValue = _isArchived;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _isArchived = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion IsArchived

        #region IsRecycled

        // Same source and role as IsArchived: a project flag that can seed a newly created view
        // cache.
        public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";
        [ColumnInfo(false, true)]
        [PropertyName(ISRECYCLED_PROPERTYNAME)]
        private bool? _isRecycled;
		/// <summary>
		/// This is the value of the IsRecycled column in the datasource.
		/// </summary>
        [FieldName("_isRecycled")]
        [PromptName("IsRecycled")]
		[ColumnInfo(false, true)]
        public virtual bool? IsRecycled
        {
            get { return _isRecycled; }
            set
            {
                var initialValue = _isRecycled;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _isRecycled = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion IsRecycled

        #region IsRequest

        // Project flag from the join. It is not used by any derived member in this class and is
        // hidden by DefaultLayout.
        public const string ISREQUEST_PROPERTYNAME = "IsRequest";
        [ColumnInfo(false, true)]
        [PropertyName(ISREQUEST_PROPERTYNAME)]
        private bool? _isRequest;
		/// <summary>
		/// This is the value of the IsRequest column in the datasource.
		/// </summary>
        [FieldName("_isRequest")]
        [PromptName("IsRequest")]
		[ColumnInfo(false, true)]
        public virtual bool? IsRequest
        {
            get { return _isRequest; }
            set
            {
                var initialValue = _isRequest;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _isRequest = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion IsRequest

        #region ProjectDocumentFolder

        // The project's DocumentFolder value, selected through the cast macro in the view.
        // FullName and ProjectFolder read the DocumentFolder navigation object instead, and this
        // property is hidden in grids.
        public const string PROJECTDOCUMENTFOLDER_PROPERTYNAME = "ProjectDocumentFolder";
        [ColumnInfo(false, true)]
        [PropertyName(PROJECTDOCUMENTFOLDER_PROPERTYNAME)]
        private string _projectDocumentFolder;
		/// <summary>
		/// This is the value of the ProjectDocumentFolder column in the datasource.
		/// </summary>
        [FieldName("_projectDocumentFolder")]
        [PromptName("ProjectDocumentFolder")]
		[ColumnInfo(false, true)]
        public virtual string ProjectDocumentFolder
        {
            get { return _projectDocumentFolder; }
            set
            {
                var initialValue = _projectDocumentFolder;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTDOCUMENTFOLDER_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _projectDocumentFolder = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTDOCUMENTFOLDER_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion ProjectDocumentFolder

        #region FileName

        // Last segment of every FullName and the whole FullName for internet links. DisplayName
        // returns it unchanged, so the grid's text column shows this value.
        public const string FILENAME_PROPERTYNAME = "FileName";
        [ColumnInfo(false, true)]
        [PropertyName(FILENAME_PROPERTYNAME)]
        private string _fileName;
		/// <summary>
		/// This is the value of the FileName column in the datasource.
		/// </summary>
        [FieldName("_fileName")]
        [PromptName("FileName")]
		[ColumnInfo(false, true)]
        public virtual string FileName
        {
            get { return _fileName; }
            set
            {
                var initialValue = _fileName;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(FILENAME_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _fileName = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(FILENAME_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion FileName

        #region DocumentFolderId

        // Non-nullable key that FullName and FilePath use to load the DocumentFolder object when
        // it is not already set.
        public const string DOCUMENTFOLDERID_PROPERTYNAME = "DocumentFolderId";
        [ColumnInfo(false, false)]
        [PropertyName(DOCUMENTFOLDERID_PROPERTYNAME)]
        private Guid _documentFolderId;
		/// <summary>
		/// This is the value of the DocumentFolderId column in the datasource.
		/// </summary>
        [FieldName("_documentFolderId")]
        [PromptName("DocumentFolderId")]
		[ColumnInfo(false, false)]
        public virtual Guid DocumentFolderId
        {
            get { return _documentFolderId; }
            set
            {
                var initialValue = _documentFolderId;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTFOLDERID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _documentFolderId = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTFOLDERID_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion DocumentFolderId

        #region IsFileLink

        // Nullable; == true elsewhere treats null as false. When true, FullName and FilePath use
        // SourceFolder even if the document belongs to a project.
        public const string ISFILELINK_PROPERTYNAME = "IsFileLink";
        [ColumnInfo(false, true)]
        [PropertyName(ISFILELINK_PROPERTYNAME)]
        private bool? _isFileLink;
		/// <summary>
		/// This is the value of the IsFileLink column in the datasource.
		/// </summary>
        [FieldName("_isFileLink")]
        [PromptName("IsFileLink")]
		[ColumnInfo(false, true)]
        public virtual bool? IsFileLink
        {
            get { return _isFileLink; }
            set
            {
                var initialValue = _isFileLink;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISFILELINK_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _isFileLink = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISFILELINK_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion IsFileLink

        #region SourceFolder

        // Folder used for file links and for documents without a project. FullName joins it to
        // FileName with a backslash, for example "C:\Docs" and "plan.pdf" give "C:\Docs\plan.pdf",
        // while FilePath returns it as is.
        public const string SOURCEFOLDER_PROPERTYNAME = "SourceFolder";
        [ColumnInfo(false, true)]
        [PropertyName(SOURCEFOLDER_PROPERTYNAME)]
        private string _sourceFolder;
		/// <summary>
		/// This is the value of the SourceFolder column in the datasource.
		/// </summary>
        [FieldName("_sourceFolder")]
        [PromptName("SourceFolder")]
		[ColumnInfo(false, true)]
        public virtual string SourceFolder
        {
            get { return _sourceFolder; }
            set
            {
                var initialValue = _sourceFolder;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(SOURCEFOLDER_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _sourceFolder = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(SOURCEFOLDER_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion SourceFolder

        #region FolderPath

        // Taken from the joined DocumentFolder row in the view. It is separate from
        // DocumentFolder.FolderPath on the navigation object, which is what FullName, FilePath and
        // ProjectFolder actually read.
        public const string FOLDERPATH_PROPERTYNAME = "FolderPath";
        [ColumnInfo(false, true)]
        [PropertyName(FOLDERPATH_PROPERTYNAME)]
        private string _folderPath;
		/// <summary>
		/// This is the value of the FolderPath column in the datasource.
		/// </summary>
        [FieldName("_folderPath")]
        [PromptName("FolderPath")]
		[ColumnInfo(false, true)]
        public virtual string FolderPath
        {
            get { return _folderPath; }
            set
            {
                var initialValue = _folderPath;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(FOLDERPATH_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _folderPath = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(FOLDERPATH_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion FolderPath

        #region Path

        // The Document.Path column, stored as read. The derived path members do not use it.
        public const string PATH_PROPERTYNAME = "Path";
        [ColumnInfo(false, true)]
        [PropertyName(PATH_PROPERTYNAME)]
        private string _path;
		/// <summary>
		/// This is the value of the Path column in the datasource.
		/// </summary>
        [FieldName("_path")]
        [PromptName("Path")]
		[ColumnInfo(false, true, 1000)]
        public virtual string Path
        {
            get { return _path; }
            set
            {
                var initialValue = _path;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(PATH_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _path = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(PATH_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion Path

        #region StorageType

        // Nullable integer copied from the Document row. It is hidden by DefaultLayout and not
        // interpreted anywhere in this class.
        public const string STORAGETYPE_PROPERTYNAME = "StorageType";
        [ColumnInfo(false, true)]
        [PropertyName(STORAGETYPE_PROPERTYNAME)]
        private int? _storageType;
		/// <summary>
		/// This is the value of the StorageType column in the datasource.
		/// </summary>
        [FieldName("_storageType")]
        [PromptName("StorageType")]
		[ColumnInfo(false, true)]
        public virtual int? StorageType
        {
            get { return _storageType; }
            set
            {
                var initialValue = _storageType;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(STORAGETYPE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _storageType = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(STORAGETYPE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion StorageType

        #region FileCreatedDate

        // FileCreatedDate and FileChangedDate are nullable and shown with the plain DateTime
        // format, whereas CreatedDate and ChangedDate use the local format.
        public const string FILECREATEDDATE_PROPERTYNAME = "FileCreatedDate";
        [ColumnInfo(false, true)]
        [PropertyName(FILECREATEDDATE_PROPERTYNAME)]
        private DateTime? _fileCreatedDate;
		/// <summary>
		/// This is the value of the FileCreatedDate column in the datasource.
		/// </summary>
        [FieldName("_fileCreatedDate")]
        [PromptName("FileCreatedDate")]
		[ColumnInfo(false, true)]
        public virtual DateTime? FileCreatedDate
        {
            get { return _fileCreatedDate; }
            set
            {
                var initialValue = _fileCreatedDate;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(FILECREATEDDATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _fileCreatedDate = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(FILECREATEDDATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion FileCreatedDate

        #region FileChangedDate

        public const string FILECHANGEDDATE_PROPERTYNAME = "FileChangedDate";
        [ColumnInfo(false, true)]
        [PropertyName(FILECHANGEDDATE_PROPERTYNAME)]
        private DateTime? _fileChangedDate;
		/// <summary>
		/// This is the value of the FileChangedDate column in the datasource.
		/// </summary>
        [FieldName("_fileChangedDate")]
        [PromptName("FileChangedDate")]
		[ColumnInfo(false, true)]
        public virtual DateTime? FileChangedDate
        {
            get { return _fileChangedDate; }
            set
            {
                var initialValue = _fileChangedDate;
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(FILECHANGEDDATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _fileChangedDate = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(FILECHANGEDDATE_PROPERTYNAME, initialValue, value);
                    OnPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion FileChangedDate

        #region CustomExpands
        #region CustomExpands navigation property

        public const string CUSTOMEXPAND_PROPERTYNAME = "CustomExpand";
        [PropertyName(CUSTOMEXPAND_PROPERTYNAME)]
        private BusinessObjectList<CustomExpand> _customExpand;

		/// <summary>
		/// This is the property for the navigation property CustomExpand and returns a BusinessObjectList&lt;CustomExpand&gt;.
		/// </summary>
        [NavigationInfo("CustomExpand")]
        public virtual BusinessObjectList<CustomExpand> CustomExpand
        {
            get
            {
                // The before-access hook can refuse the read. In that case a new empty list is
                // returned and not stored, so items added to it are lost and the next read asks
                // again.
                var args = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(CUSTOMEXPAND_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(args);
                if (!args.AllowAccess)
                {
                    return new BusinessObjectList<CustomExpand>();
                }
                // Built on the first allowed read only. The Inserted and Removed handlers are
                // attached once, at creation, so repeated reads never stack subscriptions on the
                // same list.
                if (_customExpand == null)
                {
                    _customExpand = new BusinessObjectList<CustomExpand>();
                    _customExpand.Inserted += CustomExpand_Inserted;
                    _customExpand.Removed += CustomExpand_Removed;
                }
                return _customExpand;
            }
            // Private; assigning through it replaces the field without attaching the Inserted and
            // Removed handlers.
            private set { _customExpand = value; }
        }

        private void CustomExpand_Inserted(object sender, ObserverListInsertEventArgs<CustomExpand> e)
        {
        }

        private void CustomExpand_Removed(object sender, ObserverListRemoveEventArgs<CustomExpand> e)
        {
        }
        #endregion CustomExpands navigation property
        #endregion CustomExpands

        #region DocumentFolder
        #region DocumentFolder navigation property

        // Holds the loaded folder object, which starts null. FullName and FilePath load it on
        // demand by DocumentFolderId, while ProjectFolder reads it only if it is already set.
        public const string DOCUMENTFOLDER_PROPERTYNAME = "DocumentFolder";
        private DocumentFolder _documentFolder;

		/// <summary>
		/// This is the property for the navigation property DocumentFolder and returns or sets a DocumentFolder.
		/// </summary>
        [FieldName("_documentFolder")]
        [NavigationInfo("DocumentFolder")]
        public virtual DocumentFolder DocumentFolder
        {
            get { return _documentFolder; }
            set
            {
                var initialValue = _documentFolder;
                // Same guarded sequence as the column properties, but through the navigation
                // hooks. The lazy load in FullName and FilePath assigns through this setter, so
                // that assignment also raises these hooks when the object is attached.
                if (IsAttached && initialValue != value)
                {
                    var changingEventArgs = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTFOLDER_PROPERTYNAME, initialValue, value);
                    OnNavigationPropertyValueChanging(changingEventArgs);
                    if (changingEventArgs.Cancel) return;
                }
                _documentFolder = value;
                if (IsAttached && initialValue != value)
                {
                    var changedEventArgs = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTFOLDER_PROPERTYNAME, initialValue, value);
                    OnNavigationPropertyValueChanged(changedEventArgs);
                }
            }
        }
        #endregion DocumentFolder navigation property
        #endregion DocumentFolder

        #region Favorites
        #region Favorites navigation property

        public const string FAVORITES_PROPERTYNAME = "Favorites";
        [PropertyName(FAVORITES_PROPERTYNAME)]
        private BusinessObjectList<Favorite> _favorites;

		/// <summary>
		/// This is the property for the navigation property Favorites and returns a BusinessObjectList&lt;Favorite&gt;.
		/// </summary>
        [NavigationInfo("Favorites")]
        public virtual BusinessObjectList<Favorite> Favorites
        {
            // Same access check and lazy creation as CustomExpand. IsFavorite does not use this
            // list; it reads and writes Cache.Favorites instead.
            get
            {
                var args = new BusinessObjectNavigationPropertyBeforeAcessEventArgs(FAVORITES_PROPERTYNAME);
                OnNavigationPropertyBeforeAccess(args);
                if (!args.AllowAccess)
                {
                    return new BusinessObjectList<Favorite>();
                }
                if (_favorites == null)
                {
                    _favorites = new BusinessObjectList<Favorite>();
                    _favorites.Inserted += Favorites_Inserted;
                    _favorites.Removed += Favorites_Removed;
                }
                return _favorites;
            }
            private set { _favorites = value; }
        }

        private void Favorites_Inserted(object sender, ObserverListInsertEventArgs<Favorite> e)
        {
        }

        private void Favorites_Removed(object sender, ObserverListRemoveEventArgs<Favorite> e)
        {
        }
        #endregion Favorites navigation property
        #endregion Favorites

        // Computed once and then cached, even if ProjectNumber or ProjectName change later. For
        // example, "P-12" and "Site" give "P-12 - Site". Null parts concatenate as empty text, so
        // a document without a project yields " - ", which is not null and is kept.
        public const string PROJECTNUMBERANDNAME_PROPERTYNAME = "ProjectNumberAndName";
        private string _projectNumberAndName;
        [PromptName(PROJECTNUMBERANDNAME_PROPERTYNAME, PROJECTNUMBERANDNAME_PROPERTYNAME)]
        public string ProjectNumberAndName
        {
            get
            {
                if (_projectNumberAndName == null)
                    _projectNumberAndName = this.ProjectNumber + " - " +  this.ProjectName;
                return _projectNumberAndName;
            }
        }

        public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";
        [PromptName(DISPLAYNAME_PROPERTYNAME)]
        public virtual string DisplayName
        {
            // Read-only alias of FileName. FormatColumns pairs it with FileIcon as a
            // text-and-image column.
            get { return FileName; }
        }



        public const string FILEICON_PROPERTYNAME = "FileIcon";
        private Image _fileIcon;
        [PromptName(FILEICON_PROPERTYNAME, FILETYPE_PROPERTYNAME)]
        public virtual Image FileIcon
        {
            get
            {
                // Chosen once and cached for the life of the instance. Internet links always get
                // the link resource. Otherwise the icon comes from FullName, and reading FullName
                // may load DocumentFolder from the data model the first time.
                if (_fileIcon == null)
                {
                    if (IsInternetLink == true)
                    {
                        _fileIcon = Resources.BusinessObjectIcons.Internet_Link;
                    }
                    else if (!String.IsNullOrEmpty(FullName))
                    {
                        // Any exception from looking up the file's icon is caught and ignored. The
                        // field then stays null, so the generic document icon below is used
                        // instead.
                        try
                        {
                            _fileIcon = FileUtils.GetFileIcon(FullName);
                        }
                        catch { }
                    }

                    // Fallback for files whose icon could not be read and for documents with an
                    // empty FullName. It uses the 16x16 document icon from GetMemberIcon.
                    if (_fileIcon == null)
                    {
                        _fileIcon = GetMemberIcon(new Size(16, 16));
                    }
                }
                return _fileIcon;
            }
        }

        public string TempFolderPath
        {
            get
            {
                // System.IO.Path is written out in full because this class has its own Path string
                // property, which would otherwise be found first. GetTempPath returns a path that
                // ends in a separator, so plain concatenation below is enough.
                string strTmpDir = System.IO.Path.GetTempPath();
                string filename = string.Empty;

                // Named by DocumentId plus the extension of FullName, so each document maps to one
                // temp file. For example, FullName "C:\Docs\plan.pdf" gives "{id}.pdf". A name
                // with no extension gives just the id. Recomputed on each read, so it follows the
                // current FullName.
                filename = DocumentId.ToString() + System.IO.Path.GetExtension(FullName);

                return strTmpDir + filename;
            }
        }

        public bool IsInTempFolder
        {
            get
            {
                // Checks the disk on every read and does not cache the result, so it reflects
                // files created or deleted since the last check.
                return File.Exists(TempFolderPath);
            }
        }

        public string PreviewPath
        {
            get
            {
                // For a WebSql connection, or for documents whose IsSPSDocument is true, the
                // preview uses the local temp copy named by TempFolderPath. Every other document
                // previews straight from FullName. A null IsSPSDocument counts as false here.
                if (GarraToPMModelConnection.Current.DbType == DBMSType.WebSql
                    || (IsSPSDocument == true))
                {
                    return TempFolderPath;
                }
                else
                {
                    return FullName;
                }
            }
        }

        internal BusinessObjectViewCache Cache
        {
            get
            {
                // Built once per instance. An existing DataModel.Cache is reused only if it is a
                // BusinessObjectViewCache for the Document type.
                if (_cache == null)
                {
                    Type type = typeof(Document);
                    _cache = DataModel.Cache as BusinessObjectViewCache;
                    // If the model holds no view cache, or one for another type, a new one is made
                    // for Document with this instance's IsRecycled and IsArchived flags. It then
                    // replaces DataModel.Cache, so later views on the same model reuse it
                    // regardless of their own flags.
                    if (_cache == null || _cache.BusinessObjectType != type)
                    {
                        _cache = new BusinessObjectViewCache(type, IsRecycled, IsArchived);
                        DataModel.Cache = _cache;
                    }
                }

                return _cache;
            }
        }

        // Excluded from serialization, so a deserialized view starts with no cache reference and
        // rejoins the model's cache on its next Cache read.
        [NonSerialized()]
        BusinessObjectViewCache _cache;


        private bool? _isFavorite;
        public const string ISFAVORITE_PROPERTYNAME = "IsFavorite";
        [PromptName("IsFavorite")]
        public bool IsFavorite
        {
            get
            {
                // Not cached: each read scans Cache.Favorites for an entry whose BusinessObjectId
                // is this DocumentId and whose creator is the current contact. Favorites made by
                // other contacts therefore do not count.
                Contact currentContact = Contact.CurrentContact;
                var relation = Cache.Favorites.Any(f => f.BusinessObjectId == this.DocumentId && f.CreatedByContactId == currentContact.ContactId);
                return relation;
            }
            set
            {
                _isFavorite = value;
                Contact currentContact = Contact.CurrentContact;
                // Looks up the same entry the getter checks, so the setter can tell whether there
                // is anything to add or remove.
                Favorite relation = Cache.Favorites.FirstOrDefault(f => f.BusinessObjectId == this.DocumentId && f.CreatedByContactId == currentContact.ContactId);

                // Only a real change does work. Setting true when an entry exists, or false when
                // none exists, leaves both the cache and the data store untouched.
                if (value && relation == null)
                {
                    relation = new Favorite();
                    relation.BusinessObjectId = this.DocumentId;
                    relation.CreatedByContactId = currentContact.ContactId;
                    // The project link is copied only when ProjectId is neither null nor
                    // Guid.Empty, so favorites of documents without a project keep their own
                    // default ProjectId.
                    if (this.ProjectId != null && this.ProjectId != Guid.Empty)
                    {
                        relation.ProjectId = this.ProjectId;
                    }
                    // Added to the shared cache first, then saved through a new model that is
                    // disposed by the using block. The change is therefore persisted immediately,
                    // not with any later save of the model that loaded this view.
                    Cache.Favorites.Add(relation);
                    using (GarraToPMModel model = new GarraToPMModel())
                    {
                        model.Add(relation);
                        model.SaveChanges();
                    }
                }
                else if (!value && relation != null)
                {
                    // Mirror of the add path: the entry is removed from the cache, then deleted
                    // and saved through its own short-lived model.
                    Cache.Favorites.Remove(relation);
                    using (GarraToPMModel model = new GarraToPMModel())
                    {
                        model.Delete(relation);
                        model.SaveChanges();
                    }
                }
            }
        }

        string _fullName;
        public string FullName
        {
            get
            {
                // Cached only once non-empty. A result that is null or empty is rebuilt on every
                // read, while a stored value is not updated when FileName, SourceFolder or the
                // folder change later.
                if (string.IsNullOrEmpty(_fullName))
                {
                    if (IsInternetLink == true)
                    {
                        // For internet links FileName already holds the full target, so it is used
                        // unchanged.
                        _fullName = FileName;
                    }
                    else if (IsFileLink == true || !ProjectId.HasValue)
                    {
                        // File links and documents without a project join SourceFolder and
                        // FileName with a backslash. A null SourceFolder concatenates as empty
                        // text, so "plan.pdf" alone becomes "\plan.pdf".
                        _fullName = SourceFolder + @"\" + FileName;
                    }
                    else
                    {
                        // Project documents take their folder from the DocumentFolder object. If
                        // it is not set yet, it is loaded by DocumentFolderId through DataModel
                        // and assigned via the property setter, so later reads and FilePath reuse
                        // it.
                        if (DocumentFolder == null)
                        {
                            DocumentFolder = DataModel.GetLoader<DocumentFolder>().LoadSingle(DocumentFolderId);
                        }
                        // The folder path and file name are combined by FileUtils.AppendPath, with
                        // IsSPSDocument == true passed as its last argument, so a null flag passes
                        // false.
                        _fullName = PrineNex.Common.Utils.FileUtils.AppendPath(DocumentFolder.FolderPath, FileName, IsSPSDocument == true);
                    }
                }
                return _fullName;
            }
        }

        public const string PROJECTFOLDER_PROPERTYNAME = "ProjectFolder";
        [PromptName("ProjectFolder")]
        public string ProjectFolder
        {
            get
            {
                // Reads only an already-loaded DocumentFolder and never triggers a load. Before
                // FullName or FilePath has loaded it, this returns an empty string even for
                // project documents.
                if (DocumentFolder != null)
                    return DocumentFolder.FolderPath;

                return string.Empty;
            }
        }

        public const string FILEPATH_PROPERTYNAME = "FilePath";
        string _filePath;

        [PromptName("FilePath")]
        public string FilePath
        {
            get
            {
                // Cached like FullName: an empty result, such as for internet links, is built
                // again on each read. For project documents the folder is loaded on first need,
                // as in FullName.
                if (string.IsNullOrEmpty(_filePath))
                {
                    if (IsInternetLink == true)
                        _filePath = string.Empty;
                    else if (IsFileLink == true || !ProjectId.HasValue)
                    {
                        // Same branch choice as FullName, but without the file name. For example,
                        // SourceFolder "C:\Docs" is returned as is, and a null SourceFolder leaves
                        // the cache empty so the next read checks again.
                        _filePath = SourceFolder;
                    }
                    else
                    {
                        if (DocumentFolder == null)
                        {
                            DocumentFolder = DataModel.GetLoader<DocumentFolder>().LoadSingle(DocumentFolderId);
                        }
                        // Both branches store DocumentFolder.FolderPath. Unlike FullName, no
                        // AppendPath call is made here, so the IsSPSDocument flag does not change
                        // the folder value.
                        if (IsSPSDocument == true)
                        {
                            _filePath = DocumentFolder.FolderPath;
                        }
                        else
                        {
                            _filePath = DocumentFolder.FolderPath;
                        }
                    }
                }
                return _filePath;
            }
        }

        public override Image GetMemberIcon(Size size)
        {
            // Scales the shared document icon to the requested size. FileIcon uses this with 16x16
            // as its last fallback.
            return ImageUtils.ResizeImage(BusinessObjectIcons.Document, size, true);
        }

        public override string ToString()
        {
            // Returns FullName, so converting a view to text can load its DocumentFolder on first
            // use, and may return null or an empty string when no name can be built.
            return FullName;
        }

        private static IQDataGridViewDefaultLayout _defaultLayout;
        public static IQDataGridViewDefaultLayout DefaultLayout
        {
            get
            {
                // Built once and shared by every DocumentView, since the field is static. Default
                // columns are IsFavorite (10), DisplayName, FilePath and ProjectFolder (100 each),
                // and FileType and FileSize (20 each). The ignore list hides raw columns that the
                // derived ones replace, such as FileName, SourceFolder and FolderPath.
                if (_defaultLayout == null)
                {
                    _defaultLayout = new IQDataGridViewDefaultLayout();

                    _defaultLayout.AddDefaultColumn(ISFAVORITE_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(DISPLAYNAME_PROPERTYNAME, 100);
                    _defaultLayout.AddDefaultColumn(FILEPATH_PROPERTYNAME, 100);
                    _defaultLayout.AddDefaultColumn(PROJECTFOLDER_PROPERTYNAME, 100);
                    _defaultLayout.AddDefaultColumn(FILETYPE_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(FILESIZE_PROPERTYNAME, 20);
                    _defaultLayout.AddIgnoreColumn(FOLDERPATH_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(SOURCEFOLDER_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISFILELINK_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(FILENAME_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(SPSSITE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(SPSDOCUMENTLIBRARY_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(SPSSUBFOLDERS_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(SPSAUTHOR_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(SPSEDITOR_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PROJECTDOCUMENTFOLDER_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISINTERNETLINK_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISSPSDOCUMENT_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISSTANDARDFILE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME);
                    // Given as a literal rather than a constant because no property of that name
                    // is declared in this class.
                    _defaultLayout.AddIgnoreColumn("ContactFromAuthTicket");
                    _defaultLayout.AddIgnoreColumn(CREATEDBYCONTACTDISPLAYNAME_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(CUSTOMEXPAND_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(INTERNETLINKPATH_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISARCHIVED_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISHIDDEN_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISINTERNETLINK_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISRECYCLED_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISREPORT_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISREQUEST_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISSPSDOCUMENT_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISSTANDARDFILE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(STORAGETYPE_PROPERTYNAME);
                    // FilePath is passed to AddDefaultDirection, the only column given a default
                    // direction here.
                    _defaultLayout.AddDefaultDirection(FILEPATH_PROPERTYNAME);
                }
                return _defaultLayout;
            }
        }

        private static IQDataGridViewFormat _formatColumns;
        public static IQDataGridViewFormat FormatColumns
        {
            get
            {
                // Static and built once, like DefaultLayout. File size gets the FileSize format,
                // the stored created, changed and received dates are local, and the file's own
                // dates use plain DateTime.
                if (_formatColumns == null)
                {
                    _formatColumns = new IQDataGridViewFormat();
                    _formatColumns.AddColumnFormat(FILESIZE_PROPERTYNAME, ColumnFormats.FileSize);
                    _formatColumns.AddColumnFormat(CREATEDDATE_PROPERTYNAME, ColumnFormats.DateTimeLocal);
                    _formatColumns.AddColumnFormat(CHANGEDDATE_PROPERTYNAME, ColumnFormats.DateTimeLocal);
                    _formatColumns.AddColumnFormat(OUTLOOKRECEIVEDDATE_PROPERTYNAME, ColumnFormats.DateTimeLocal);
                    _formatColumns.AddColumnFormat(FILECHANGEDDATE_PROPERTYNAME, ColumnFormats.DateTime);
                    _formatColumns.AddColumnFormat(FILECREATEDDATE_PROPERTYNAME, ColumnFormats.DateTime);
                    // IsFavorite is given a check-box editor and made editable. An edit that
                    // reaches the IsFavorite setter saves or deletes the favorite at once.
                    _formatColumns.AddEditorColumn(ISFAVORITE_PROPERTYNAME, EditorTypes.CheckedEdit);
                    _formatColumns.AddEditableColumn(ISFAVORITE_PROPERTYNAME);
                    // DisplayName is shown as text with FileIcon as its image, so each row shows
                    // the file name next to the icon chosen by FileIcon.
                    _formatColumns.AddTextImageColumn(DISPLAYNAME_PROPERTYNAME, FILEICON_PROPERTYNAME);
                }
                return _formatColumns;
            }
        }
        #endregion Properties
    }
}
