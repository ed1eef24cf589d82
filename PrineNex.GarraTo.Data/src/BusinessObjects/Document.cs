/*
 * Keeps one persisted record for a file, web link, file link or mail item that belongs to a
 * project, and moves or copies that record and its file between projects and stores. Every mapped
 * property setter follows the same protocol: when the object is attached and the value really
 * differs, it raises a cancellable changing event, writes the field, then raises a changed event.
 * AssignProject chooses copy or move. The work then reaches local disk through
 * CopyFileFromCommonFileStorage, the SPS store through SharePointExplorer or the project's
 * CopyFileToSPSStore, or DocumentServiceClient when the project uses the service API. Full path,
 * folder path, relations, favorite flag, icons, recipients and the note description are filled
 * lazily on first read and kept in private fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Data.SQL;
using PrineNex.Common.Resources;
using PrineNex.Common.SharePoint;
using PrineNex.Common.Telemetry;
using PrineNex.Common.Utils;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.Common.Windows.Outlook;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.BusinessObjects.Contractors;
using PrineNex.GarraTo.Data.Configuration;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.GarraTo.Data.Web.Clients;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Persisted document record mapped by the TableInfo and ColumnInfo attributes, with custom
    /// expand rows taken from the table named by ExpandTableName. The PropertyName and FieldName
    /// attributes pair each private field with its public property through the *_PROPERTYNAME
    /// constants, so a constant, its field name string and its property name must be renamed
    /// together. Instances sort by FullName through the explicit IComparable implementation.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(Document), true)]
    [ExpandTableName("CustomExpand", typeof(Document))]
    public class Document : BusinessObjectBase, IAttachment, IComparable<Document>, INotificationBusinessObject, IDocumentContractor 
    {
        #region Public fields

        /// <summary>
        /// Key shared by the field's PropertyName attribute, the property's PromptName attribute
        /// and the change event arguments, so the mapping and the change notifications all use the
        /// same name.
        /// </summary>
        public const string DOCUMENTID_PROPERTYNAME = "DocumentId";

        #endregion

        #region Private fields

        /// <summary>
        /// Primary key of the record. The parameterless constructor fills it with a new Guid and
        /// Document(Guid) takes it from the caller. The same value is matched against Favorites,
        /// ObjectRelations, trace entries and email relations, and it also forms the temp file
        /// name.
        /// </summary>
        [PropertyName(DOCUMENTID_PROPERTYNAME)]
        [ColumnInfo(true /* isPrimaryKey */, false /* IsForeignKey */)]
        private Guid _documentId;

        #endregion

        #region Public properties

        #region DocumentId

        /// <summary>
        /// The setter is private, and the shown constructors write _documentId directly. A
        /// document's key therefore changes without any changing or changed events, and callers
        /// outside the class cannot reassign it.
        /// </summary>
        [FieldName("_documentId")]
        [PromptName(DOCUMENTID_PROPERTYNAME)]
        [ColumnInfo(true /* isPrimaryKey */, false /* IsForeignKey */)]
        public virtual Guid DocumentId
        {
            // The getter returns the field as it is. On a deserialized object it holds whatever
            // the base serialization constructor restored.
            get { return _documentId; }
            private set
            {
                // The previous value is captured before the write, so both event arguments carry
                // the old and the new value even though the field is overwritten in between.
                var oldValue = _documentId;

                // Events fire only for an attached object and only on a real change. While
                // IsAttached is false, for example inside an object initializer on a fresh
                // instance, the field is written silently.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    // A handler that sets Cancel aborts the assignment: the field keeps its old
                    // value and no changed event follows.
                    if (args.Cancel) return;
                }

                // The write happens between the two event blocks, so changing handlers still see
                // the old field value and changed handlers see the new one.
                _documentId = value;

                // The same IsAttached and inequality test is repeated rather than remembered, so a
                // handler that detaches the object during the changing event also suppresses the
                // changed event.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the owning project's id, used by the mapping attributes and the change
        /// events.
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";

        #endregion

        #region Private fields

        /// <summary>
        /// Nullable foreign key to the project. A null value makes IsPrivateLink true, and that
        /// changes how FullName, FilePath and SourceFolder are derived.
        /// </summary>
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private Guid? _projectId;

        #endregion

        #region Public properties

        #region ProjectId

        /// <summary>
        /// Written by the Document(Project) constructor, by AssignProject after a successful or
        /// partly successful transfer, by CopyBusinessObjectAndFile on the new copy and by
        /// CopyRelations. Nullable comparison treats two nulls as equal, so assigning null to a
        /// null value raises no events.
        /// </summary>
        [FieldName("_projectId")]
        [PromptName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual Guid? ProjectId
        {
            get { return _projectId; }
            set
            {
                var oldValue = _projectId;

                // Lifted != on Guid? is true when exactly one side is null or both values differ;
                // changing null to Guid.Empty counts as a change.
                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _projectId = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for Path. OnPropertyValueChanged watches this name, so a changed event for
        /// Path updates the project trace and the recipients.
        /// </summary>
        public const string PATH_PROPERTYNAME = "Path";

        #endregion

        #region Private fields


        /// <summary>
        /// Backing field of Path, mapped with a column width of 1000 on the property.
        /// </summary>
        [PropertyName(PATH_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _path;

        #endregion

        #region Public properties

        #region Path

        /// <summary>
        /// A change here, once attached, is recorded in the project's trace list and reported to
        /// Recipients as Modified by the OnPropertyValueChanged override.
        /// </summary>
        [FieldName("_path")]
        [PromptName(PATH_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 1000)]
        public virtual string Path
        {
            get { return _path; }
            set
            {
                var oldValue = _path;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PATH_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _path = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PATH_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for State. Like Path, OnPropertyValueChanged watches this name to update
        /// the trace list and the recipients.
        /// </summary>
        public const string STATE_PROPERTYNAME = "State";

        #endregion

        #region Private fields

        /// <summary>
        /// Backing field of State, a 255 character column.
        /// </summary>
        [PropertyName(STATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _state;

        #endregion

        #region Public properties

        #region State

        /// <summary>
        /// An attached change to State goes through OnPropertyValueChanged, which updates or adds a
        /// trace entry on the project and notifies Recipients.
        /// </summary>
        [FieldName("_state")]
        [PromptName(STATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 255)]
        public virtual string State
        {
            get { return _state; }
            set
            {
                var oldValue = _state;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(STATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _state = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(STATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for FileSize. FormatColumns uses it to show the value with the Size column
        /// format.
        /// </summary>
        public const string FILESIZE_PROPERTYNAME = "FileSize";

        #endregion

        #region Private fields

        /// <summary>
        /// Size in bytes, or null when never measured.
        /// </summary>
        [PropertyName(FILESIZE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private long? _fileSize;

        #endregion

        #region Public properties

        #region FileSize

        /// <summary>
        /// UpdateFileInfo sets this from FileInfo.Length for an existing local file and to 0 for
        /// internet links. For SPS documents it is left at its previous value.
        /// </summary>
        [FieldName("_fileSize")]
        [PromptName(FILESIZE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual long? FileSize
        {
            get { return _fileSize; }
            set
            {
                var oldValue = _fileSize;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(FILESIZE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _fileSize = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(FILESIZE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for FileType. It is one of the default grid columns with width 20, and
        /// FormatedMIMETypeName derives its text from the value.
        /// </summary>
        public const string FILETYPE_PROPERTYNAME = "FileType";

        #endregion

        #region Private fields

        /// <summary>
        /// Backing field of FileType. Init writes "URL" into it as the default.
        /// </summary>
        [PropertyName(FILETYPE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */)]
        private string _fileType;

        #endregion

        #region Public properties

        #region FileType

        /// <summary>
        /// UpdateFileInfo replaces the Init default with FileUtils.GetFileType of the extension,
        /// with "URL" for internet links, or with the localized unknown type text when no type can
        /// be found or the probe throws.
        /// </summary>
        [FieldName("_fileType")]
        [PromptName(FILETYPE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */, 255)]
        public virtual string FileType
        {
            get { return _fileType; }
            set
            {
                var oldValue = _fileType;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(FILETYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _fileType = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(FILETYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion


        #region Public fields

        /// <summary>
        /// Property key for the creating contact's id.
        /// </summary>
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

        #endregion

        #region Private fields

        /// <summary>
        /// Non-nullable Guid, so an unset value is Guid.Empty rather than null.
        /// </summary>
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */)]
        private Guid _createdByContactId;

        #endregion

        #region Public properties

        #region CreatedByContactId

        /// <summary>
        /// FromFile fills this from Contact.CurrentContact and NewDefault from its contactId
        /// argument.
        /// </summary>
        [FieldName("_createdByContactId")]
        [PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */)]
        public virtual Guid CreatedByContactId
        {
            get { return _createdByContactId; }
            set
            {
                var oldValue = _createdByContactId;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _createdByContactId = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for CreatedDate. FormatColumns shows it as DateTimeShort.
        /// </summary>
        public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";

        #endregion

        #region Private fields

        /// <summary>
        /// Record creation time, distinct from FileCreatedDate, which describes the file on disk.
        /// </summary>
        [PropertyName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */)]
        private DateTime _createdDate;

        #endregion

        #region Public properties

        #region CreatedDate

        /// <summary>
        /// NewDefault reads DateTime.Now once and uses the same value for CreatedDate and
        /// ChangedDate, so the two are equal on a new default document.
        /// </summary>
        [FieldName("_createdDate")]
        [PromptName(CREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */)]
        public virtual DateTime CreatedDate
        {
            get { return _createdDate; }
            set
            {
                var oldValue = _createdDate;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _createdDate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the last editing contact's id.
        /// </summary>
        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";

        #endregion

        #region Private fields

        /// <summary>
        /// Non-nullable Guid resolved to a Contact by the ChangedBy property.
        /// </summary>
        [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */)]
        private Guid _changedByContactId;

        #endregion

        #region Public properties

        #region ChangedByContactId

        /// <summary>
        /// When this id changes, the cached _changedBy no longer matches, so the next read of
        /// ChangedBy fetches the contact again.
        /// </summary>
        [FieldName("_changedByContactId")]
        [PromptName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */)]
        public virtual Guid ChangedByContactId
        {
            get { return _changedByContactId; }
            set
            {
                var oldValue = _changedByContactId;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _changedByContactId = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for ChangedDate, shown as DateTimeShort by FormatColumns.
        /// </summary>
        public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";

        #endregion

        #region Private fields

        /// <summary>
        /// Record change time, separate from FileChangedDate, which UpdateFileInfo takes from the
        /// file.
        /// </summary>
        [PropertyName(CHANGEDDATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */)]
        private DateTime _changedDate;

        #endregion

        #region Public properties

        #region ChangedDate

        /// <summary>
        /// Set together with CreatedDate by NewDefault; otherwise it changes only through this
        /// setter.
        /// </summary>
        [FieldName("_changedDate")]
        [PromptName(CHANGEDDATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */)]
        public virtual DateTime ChangedDate
        {
            get { return _changedDate; }
            set
            {
                var oldValue = _changedDate;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _changedDate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for IsStandardFile, listed as an ignored column in DefaultLayout.
        /// </summary>
        public const string ISSTANDARDFILE_PROPERTYNAME = "IsStandardFile";

        #endregion

        #region Private fields

        /// <summary>
        /// Nullable flag. The code only ever assigns true.
        /// </summary>
        [PropertyName(ISSTANDARDFILE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private bool? _isStandardFile;

        #endregion

        #region Public properties

        #region IsStandardFile

        /// <summary>
        /// Set to true when a document is moved into or copied to an SPS store and on every copy
        /// made by CopyBusinessObjectAndFile.
        /// </summary>
        [FieldName("_isStandardFile")]
        [PromptName(ISSTANDARDFILE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual bool? IsStandardFile
        {
            get { return _isStandardFile; }
            set
            {
                var oldValue = _isStandardFile;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISSTANDARDFILE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _isStandardFile = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISSTANDARDFILE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for IsInternetLink, hidden in the default grid layout.
        /// </summary>
        public const string ISINTERNETLINK_PROPERTYNAME = "IsInternetLink";

        #endregion

        #region Private fields

        /// <summary>
        /// Nullable flag. Every check in this class uses == true, so null behaves as false.
        /// </summary>
        [PropertyName(ISINTERNETLINK_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private bool? _isInternetLink;

        #endregion

        #region Public properties

        #region IsInternetLink

        /// <summary>
        /// For an internet link, FullName equals FileName, FilePath is empty, UpdateFileInfo stamps
        /// the current time with size 0 and type "URL", FileIcon shows the link icon, and copy or
        /// move only reassign the folder without touching any file.
        /// </summary>
        [FieldName("_isInternetLink")]
        [PromptName(ISINTERNETLINK_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual bool? IsInternetLink
        {
            get { return _isInternetLink; }
            set
            {
                var oldValue = _isInternetLink;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISINTERNETLINK_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _isInternetLink = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISINTERNETLINK_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for IsSPSDocument, hidden in the default grid layout.
        /// </summary>
        public const string ISSPSDOCUMENT_PROPERTYNAME = "IsSPSDocument";

        #endregion

        #region Private fields

        /// <summary>
        /// Nullable flag, treated as false unless it is exactly true.
        /// </summary>
        [PropertyName(ISSPSDOCUMENT_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private bool? _isSPSDocument;

        #endregion

        #region Public properties

        #region IsSPSDocument

        /// <summary>
        /// When true, AssignProject joins the target path with "/" instead of Path.Combine,
        /// FullName passes true to FileUtils.AppendPath, DownloadPath returns FullName directly and
        /// UpdateFileInfo skips the local file probe. The local Copy path sets it back to false.
        /// </summary>
        [FieldName("_isSPSDocument")]
        [PromptName(ISSPSDOCUMENT_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual bool? IsSPSDocument
        {
            get { return _isSPSDocument; }
            set
            {
                var oldValue = _isSPSDocument;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISSPSDOCUMENT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _isSPSDocument = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISSPSDOCUMENT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the SPS site value.
        /// </summary>
        public const string SPSSITE_PROPERTYNAME = "SPSSite";

        #endregion

        #region Private fields

        /// <summary>
        /// Backing field of SPSSite, a 255 character column.
        /// </summary>
        [PropertyName(SPSSITE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _sPSSite;

        #endregion

        #region Public properties

        #region SPSSite

        /// <summary>
        /// Copied from the project by the SPS branches of Move and CopyFile and cleared to null by
        /// the local Copy path. GetDocumentLibaryString joins it with SPSDocumentLibrary.
        /// </summary>
        [FieldName("_sPSSite")]
        [PromptName(SPSSITE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 255)]
        public virtual string SPSSite
        {
            get { return _sPSSite; }
            set
            {
                var oldValue = _sPSSite;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(SPSSITE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _sPSSite = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(SPSSITE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the SPS document library.
        /// </summary>
        public const string SPSDOCUMENTLIBRARY_PROPERTYNAME = "SPSDocumentLibrary";

        #endregion

        #region Private fields

        /// <summary>
        /// Backing field of SPSDocumentLibrary.
        /// </summary>
        [PropertyName(SPSDOCUMENTLIBRARY_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _sPSDocumentLibrary;

        #endregion

        #region Public properties

        #region SPSDocumentLibrary

        /// <summary>
        /// Filled from the project together with SPSSite and SPSSubfolders, and cleared with them
        /// by the local Copy path.
        /// </summary>
        [FieldName("_sPSDocumentLibrary")]
        [PromptName(SPSDOCUMENTLIBRARY_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 255)]
        public virtual string SPSDocumentLibrary
        {
            get { return _sPSDocumentLibrary; }
            set
            {
                var oldValue = _sPSDocumentLibrary;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(SPSDOCUMENTLIBRARY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _sPSDocumentLibrary = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(SPSDOCUMENTLIBRARY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the SPS subfolders.
        /// </summary>
        public const string SPSSUBFOLDERS_PROPERTYNAME = "SPSSubfolders";

        #endregion

        #region Private fields

        /// <summary>
        /// Backing field of SPSSubfolders.
        /// </summary>
        [PropertyName(SPSSUBFOLDERS_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _sPSSubfolders;

        #endregion

        #region Public properties

        #region SPSSubfolders

        /// <summary>
        /// Kept in step with SPSSite and SPSDocumentLibrary: all three are copied from the project
        /// and all three are nulled on a local copy.
        /// </summary>
        [FieldName("_sPSSubfolders")]
        [PromptName(SPSSUBFOLDERS_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 255)]
        public virtual string SPSSubfolders
        {
            get { return _sPSSubfolders; }
            set
            {
                var oldValue = _sPSSubfolders;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(SPSSUBFOLDERS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _sPSSubfolders = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(SPSSUBFOLDERS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for SPSAuthor.
        /// </summary>
        public const string SPSAUTHOR_PROPERTYNAME = "SPSAuthor";

        #endregion

        #region Private fields

        [PropertyName(SPSAUTHOR_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _sPSAuthor;

        #endregion

        #region Public properties

        #region SPSAuthor

        /// <summary>
        /// Plain 255 character column with the standard event protocol.
        /// </summary>
        [FieldName("_sPSAuthor")]
        [PromptName(SPSAUTHOR_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 255)]
        public virtual string SPSAuthor
        {
            get { return _sPSAuthor; }
            set
            {
                var oldValue = _sPSAuthor;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(SPSAUTHOR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _sPSAuthor = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(SPSAUTHOR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for SPSEditor.
        /// </summary>
        public const string SPSEDITOR_PROPERTYNAME = "SPSEditor";

        #endregion

        #region Private fields

        [PropertyName(SPSEDITOR_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _sPSEditor;

        #endregion

        #region Public properties

        #region SPSEditor

        /// <summary>
        /// Plain 255 character column with the standard event protocol.
        /// </summary>
        [FieldName("_sPSEditor")]
        [PromptName(SPSEDITOR_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 255)]
        public virtual string SPSEditor
        {
            get { return _sPSEditor; }
            set
            {
                var oldValue = _sPSEditor;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(SPSEDITOR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _sPSEditor = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(SPSEDITOR_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion


        #region Public fields

        /// <summary>
        /// Property key for the mail sender of a stored mail item.
        /// </summary>
        public const string OUTLOOKSENDER_PROPERTYNAME = "OutlookSender";

        #endregion

        #region Private fields

        [PropertyName(OUTLOOKSENDER_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _outlookSender;

        #endregion

        #region Public properties

        #region OutlookSender

        /// <summary>
        /// A 255 character column with the standard setter protocol.
        /// </summary>
        [FieldName("_outlookSender")]
        [PromptName(OUTLOOKSENDER_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 255)]
        public virtual string OutlookSender
        {
            get { return _outlookSender; }
            set
            {
                var oldValue = _outlookSender;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(OUTLOOKSENDER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _outlookSender = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(OUTLOOKSENDER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the mail recipients.
        /// </summary>
        public const string OUTLOOKRECIPIENT_PROPERTYNAME = "OutlookRecipient";

        #endregion

        #region Private fields

        [PropertyName(OUTLOOKRECIPIENT_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _outlookRecipient;

        #endregion

        #region Public properties

        #region OutlookRecipient

        /// <summary>
        /// A 1000 character column, wider than the sender column, presumably to hold several
        /// addresses in one string.
        /// </summary>
        [FieldName("_outlookRecipient")]
        [PromptName(OUTLOOKRECIPIENT_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 1000)]
        public virtual string OutlookRecipient
        {
            get { return _outlookRecipient; }
            set
            {
                var oldValue = _outlookRecipient;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(OUTLOOKRECIPIENT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _outlookRecipient = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(OUTLOOKRECIPIENT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion


        #region Public fields

        /// <summary>
        /// Property key for the mail copy recipients.
        /// </summary>
        public const string OUTLOOKCCRECIPIENT_PROPERTYNAME = "OutlookCCRecipient";

        #endregion

        #region Private fields

        [PropertyName(OUTLOOKCCRECIPIENT_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _outlookCCRecipient;

        #endregion

        #region Public properties

        #region OutlookCCRecipient

        /// <summary>
        /// A 1000 character column, like OutlookRecipient.
        /// </summary>
        [FieldName("_outlookCCRecipient")]
        [PromptName(OUTLOOKCCRECIPIENT_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 1000)]
        public virtual string OutlookCCRecipient
        {
            get { return _outlookCCRecipient; }
            set
            {
                var oldValue = _outlookCCRecipient;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(OUTLOOKCCRECIPIENT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _outlookCCRecipient = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(OUTLOOKCCRECIPIENT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the mail subject.
        /// </summary>
        public const string OUTLOOKSUBJECT_PROPERTYNAME = "OutlookSubject";

        #endregion

        #region Private fields

        [PropertyName(OUTLOOKSUBJECT_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _outlookSubject;

        #endregion

        #region Public properties

        #region OutlookSubject

        /// <summary>
        /// A 255 character column with the standard setter protocol.
        /// </summary>
        [FieldName("_outlookSubject")]
        [PromptName(OUTLOOKSUBJECT_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 255)]
        public virtual string OutlookSubject
        {
            get { return _outlookSubject; }
            set
            {
                var oldValue = _outlookSubject;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(OUTLOOKSUBJECT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _outlookSubject = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(OUTLOOKSUBJECT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion


        #region Public fields

        /// <summary>
        /// Property key for the mail received time. FormatColumns shows it as DateTimeFull.
        /// </summary>
        public const string OUTLOOKRECEIVEDDATE_PROPERTYNAME = "OutlookReceivedDate";

        #endregion

        #region Private fields

        [PropertyName(OUTLOOKRECEIVEDDATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private DateTime? _outlookReceivedDate;

        #endregion

        #region Public properties

        #region OutlookReceivedDate

        /// <summary>
        /// Nullable, so documents that are not mail items keep null here.
        /// </summary>
        [FieldName("_outlookReceivedDate")]
        [PromptName(OUTLOOKRECEIVEDDATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual DateTime? OutlookReceivedDate
        {
            get { return _outlookReceivedDate; }
            set
            {
                var oldValue = _outlookReceivedDate;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(OUTLOOKRECEIVEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _outlookReceivedDate = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(OUTLOOKRECEIVEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the lock holder's sid.
        /// </summary>
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

        #endregion

        #region Private fields

        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _lockedBySid;

        #endregion

        #region Public properties

        #region LockedBySid

        /// <summary>
        /// Overrides the base lock property. Unlike the other setters it writes even when the
        /// object is attached, cannot be cancelled and raises no events, so a lock change never
        /// reaches OnPropertyValueChanged, the trace list or the recipients.
        /// </summary>
        [FieldName("_lockedBySid")]
        [PromptName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 255)]
        public override string LockedBySid
        {
            get { return _lockedBySid; }
            set
            {
                // no change event handling because according to business has to be visible for everyone
                _lockedBySid = value;
            }
        }

        #endregion

        #endregion


        #region Public fields

        /// <summary>
        /// Property key for InternetLinkPath, hidden in the default grid layout.
        /// </summary>
        public const string INTERNETLINKPATH_PROPERTYNAME = "InternetLinkPath";

        #endregion

        #region Private fields

        [PropertyName(INTERNETLINKPATH_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _internetLinkPath;

        #endregion

        #region Public properties

        #region InternetLinkPath

        /// <summary>
        /// A 1000 character column. None of the link handling shown here reads it; FullName for an
        /// internet link comes from FileName.
        /// </summary>
        [FieldName("_internetLinkPath")]
        [PromptName(INTERNETLINKPATH_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 1000)]
        public virtual string InternetLinkPath
        {
            get { return _internetLinkPath; }
            set
            {
                var oldValue = _internetLinkPath;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(INTERNETLINKPATH_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _internetLinkPath = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(INTERNETLINKPATH_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion


        #region Public fields

        /// <summary>
        /// Property key for the thumbnail id.
        /// </summary>
        public const string THUMBNAILID_PROPERTYNAME = "ThumbnailId";

        #endregion

        #region Private fields

        [PropertyName(THUMBNAILID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private Guid? _thumbnailId;

        #endregion

        #region Public properties

        #region ThumbnailId

        /// <summary>
        /// Nullable Guid with the standard setter protocol.
        /// </summary>
        [FieldName("_thumbnailId")]
        [PromptName(THUMBNAILID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual Guid? ThumbnailId
        {
            get { return _thumbnailId; }
            set
            {
                var oldValue = _thumbnailId;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(THUMBNAILID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _thumbnailId = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(THUMBNAILID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for IsReport, hidden in the default grid layout.
        /// </summary>
        public const string ISREPORT_PROPERTYNAME = "IsReport";

        #endregion

        #region Private fields

        [PropertyName(ISREPORT_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private bool? _isReport;

        #endregion

        #region Public properties

        #region IsReport

        /// <summary>
        /// Nullable flag with the standard setter protocol.
        /// </summary>
        [FieldName("_isReport")]
        [PromptName(ISREPORT_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual bool? IsReport
        {
            get { return _isReport; }
            set
            {
                var oldValue = _isReport;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISREPORT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _isReport = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISREPORT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for IsHidden, hidden in the default grid layout.
        /// </summary>
        public const string ISHIDDEN_PROPERTYNAME = "IsHidden";

        #endregion

        #region Private fields

        [PropertyName(ISHIDDEN_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private bool? _isHidden;

        #endregion

        #region Public properties

        #region IsHidden

        /// <summary>
        /// Nullable flag with the standard setter protocol.
        /// </summary>
        [FieldName("_isHidden")]
        [PromptName(ISHIDDEN_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual bool? IsHidden
        {
            get { return _isHidden; }
            set
            {
                var oldValue = _isHidden;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISHIDDEN_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _isHidden = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISHIDDEN_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion


        #region Public fields

        /// <summary>
        /// Property key for InternalPath, hidden in the default grid layout.
        /// </summary>
        public const string INTERNALPATH_PROPERTYNAME = "InternalPath";

        #endregion

        #region Private fields

        [PropertyName(INTERNALPATH_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _internalPath;

        #endregion

        #region Public properties

        #region InternalPath

        /// <summary>
        /// A 255 character column with the standard setter protocol.
        /// </summary>
        [FieldName("_internalPath")]
        [PromptName(INTERNALPATH_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */, 255)]
        public virtual string InternalPath
        {
            get { return _internalPath; }
            set
            {
                var oldValue = _internalPath;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(INTERNALPATH_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _internalPath = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(INTERNALPATH_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the folder id.
        /// </summary>
        public const string DOCUMENTFOLDERID_PROPERTYNAME = "DocumentFolderId";

        #endregion

        #region Private fields

        /// <summary>
        /// Non-nullable id of the containing DocumentFolder. It is kept separate from the
        /// DocumentFolder navigation property, so both must be updated to stay consistent.
        /// </summary>
        [PropertyName(DOCUMENTFOLDERID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */)]
        private Guid _documentFolderId;

        #endregion

        #region Public properties

        #region DocumentFolderId

        /// <summary>
        /// Move and its helpers assign DocumentFolder and DocumentFolderId one after the other; the
        /// local Copy path sets only this id. NewDefault fills it from parentFolderId.
        /// </summary>
        [FieldName("_documentFolderId")]
        [PromptName(DOCUMENTFOLDERID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, false /* IsForeignKey */)]
        public virtual Guid DocumentFolderId
        {
            get { return _documentFolderId; }
            set
            {
                var oldValue = _documentFolderId;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTFOLDERID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _documentFolderId = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTFOLDERID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for IsFileLink, hidden in the default grid layout.
        /// </summary>
        public const string ISFILELINK_PROPERTYNAME = "IsFileLink";

        #endregion

        #region Private fields

        /// <summary>
        /// Nullable flag; true marks a reference to a file outside the project store.
        /// </summary>
        [PropertyName(ISFILELINK_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private bool? _isFileLink;

        #endregion

        #region Public properties

        #region IsFileLink

        /// <summary>
        /// A file link builds FullName as SourceFolder + "\" + FileName, and a move only reassigns
        /// its folder. AssignProject clears it before a Move and the local Copy path clears it on
        /// success, so the file becomes a stored copy.
        /// </summary>
        [FieldName("_isFileLink")]
        [PromptName(ISFILELINK_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual bool? IsFileLink
        {
            get { return _isFileLink; }
            set
            {
                var oldValue = _isFileLink;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ISFILELINK_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _isFileLink = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ISFILELINK_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for FileName, hidden in the default grid layout because DisplayName shows
        /// the same text.
        /// </summary>
        public const string FILENAME_PROPERTYNAME = "FileName";

        #endregion

        #region Private fields

        /// <summary>
        /// Backing field of FileName, the last segment of FullName or the whole URL for internet
        /// links.
        /// </summary>
        [PropertyName(FILENAME_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _fileName;

        #endregion

        #region Public properties

        #region FileName

        /// <summary>
        /// Written by the FullName setter from the path. DisplayName and ToString return it
        /// unchanged, and AssignProject appends it to the target folder.
        /// </summary>
        [FieldName("_fileName")]
        [PromptName(FILENAME_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual string FileName
        {
            get { return _fileName; }
            set
            {
                var oldValue = _fileName;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(FILENAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _fileName = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(FILENAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for SourceFolder, hidden in the default grid layout.
        /// </summary>
        public const string SOURCEFOLDER_PROPERTYNAME = "SourceFolder";

        #endregion

        #region Private fields

        [PropertyName(SOURCEFOLDER_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private string _sourceFolder;

        #endregion

        #region Public properties

        #region SourceFolder

        /// <summary>
        /// The FullName setter fills this with the directory of the path only when the connection
        /// is on Azure, the document is a private link or it is a file link; otherwise it writes
        /// string.Empty. FullName and FilePath read it back for file links and private links.
        /// </summary>
        [FieldName("_sourceFolder")]
        [PromptName(SOURCEFOLDER_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual string SourceFolder
        {
            get { return _sourceFolder; }
            set
            {
                var oldValue = _sourceFolder;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(SOURCEFOLDER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _sourceFolder = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(SOURCEFOLDER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the id of the attached note description.
        /// </summary>
        public const string DESCRIPTIONID_PROPERTYNAME = "DescriptionId";

        #endregion

        #region Private fields

        [PropertyName(DESCRIPTIONID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private Guid? _descriptionId;

        #endregion

        #region Public properties

        #region DescriptionId

        /// <summary>
        /// InnerDescription loads the description by this id; when none is found it creates one and
        /// writes its id here.
        /// </summary>
        [FieldName("_descriptionId")]
        [PromptName(DESCRIPTIONID_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual Guid? DescriptionId
        {
            get { return _descriptionId; }
            set
            {
                var oldValue = _descriptionId;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _descriptionId = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DESCRIPTIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion


        #region Public fields

        /// <summary>
        /// Property key for StorageType, hidden in the default grid layout.
        /// </summary>
        public const string STORAGETYPE_PROPERTYNAME = "StorageType";

        #endregion

        #region Private fields

        [PropertyName(STORAGETYPE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private int? _storageType;

        #endregion

        #region Public properties

        #region StorageType

        /// <summary>
        /// Nullable integer exposed as the StorageTypes enum through the Type property.
        /// </summary>
        [FieldName("_storageType")]
        [PromptName(STORAGETYPE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual int? StorageType
        {
            get { return _storageType; }
            set
            {
                var oldValue = _storageType;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(STORAGETYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _storageType = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(STORAGETYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the file's own creation time, shown as DateTimeFull.
        /// </summary>
        public const string FILECREATEDDATE_PROPERTYNAME = "FileCreatedDate";

        #endregion

        #region Private fields

        [PropertyName(FILECREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private DateTime? _fileCreatedDate;

        #endregion

        #region Public properties

        #region FileCreatedDate

        /// <summary>
        /// UpdateFileInfo sets it to FileInfo.CreationTime for an existing local file and to
        /// DateTime.Now for internet links.
        /// </summary>
        [FieldName("_fileCreatedDate")]
        [PromptName(FILECREATEDDATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual DateTime? FileCreatedDate
        {
            get { return _fileCreatedDate; }
            set
            {
                var oldValue = _fileCreatedDate;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(FILECREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _fileCreatedDate = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(FILECREATEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the file's last write time, shown as DateTimeFull.
        /// </summary>
        public const string FILECHANGEDDATE_PROPERTYNAME = "FileChangedDate";

        #endregion

        #region Private fields

        [PropertyName(FILECHANGEDDATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        private DateTime? _fileChangedDate;

        #endregion

        #region Public properties

        #region FileChangedDate

        /// <summary>
        /// UpdateFileInfo sets it to FileInfo.LastWriteTime for an existing local file and to
        /// DateTime.Now for internet links.
        /// </summary>
        [FieldName("_fileChangedDate")]
        [PromptName(FILECHANGEDDATE_PROPERTYNAME)]
        [ColumnInfo(false /* isPrimaryKey */, true /* IsForeignKey */)]
        public virtual DateTime? FileChangedDate
        {
            get { return _fileChangedDate; }
            set
            {
                var oldValue = _fileChangedDate;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(FILECHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _fileChangedDate = value;

                if (IsAttached && (oldValue != value))
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(FILECHANGEDDATE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the folder navigation property.
        /// </summary>
        public const string DOCUMENTFOLDER_PROPERTYNAME = "DocumentFolder";

        #endregion

        #region Private fields

        /// <summary>
        /// Navigation reference. Unlike the scalar fields it carries no ColumnInfo, so it is not a
        /// mapped column.
        /// </summary>
        private DocumentFolder _documentFolder;

        #endregion

        #region Public properties

        #region DocumentFolder

        /// <summary>
        /// Uses the navigation variants of the changing and changed events. Inequality here is
        /// reference inequality, so assigning a different instance of the same folder still raises
        /// events.
        /// </summary>
        [FieldName("_documentFolder")]
        [NavigationInfo(DOCUMENTFOLDER_PROPERTYNAME)]
        public virtual DocumentFolder DocumentFolder
        {
            get { return _documentFolder; }
            set
            {
                var oldValue = _documentFolder;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTFOLDER_PROPERTYNAME, oldValue, value);
                    // Navigation changes go to OnNavigationPropertyValueChanging instead of
                    // OnPropertyValueChanging, so the OnPropertyValueChanged override in this
                    // class does not see them.
                    OnNavigationPropertyValueChanging(args);
                    if (args.Cancel) return;
                }

                _documentFolder = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTFOLDER_PROPERTYNAME, oldValue,
                        value);
                    OnNavigationPropertyValueChanged(args);
                }
            }
        }

        #endregion

        #endregion

        #region Public methods

        /// <summary>
        /// Convenience overload. When the stored procedure finds no project and returns null, the
        /// other overload returns UnknownError without doing anything.
        /// </summary>
        public FileOperationResult AssignProject(Guid projectId, string subFolder, FileOperationType type,
            DocumentFolder documentFolder)
        {
            var project = DataModel.GetLoader<Project>().LoadSingleByStoredProcedure(projectId);
            return AssignProject(project, subFolder, type, documentFolder);
        }

        /// <summary>
        /// Moves or copies the document into a project's store and, on success or
        /// CouldNotDeleteSourceFile, points ProjectId at that project. A project without a
        /// DocumentFolder first gets a default store. When documentFolder is null, the project's
        /// root folder is used.
        /// </summary>
        public FileOperationResult AssignProject(Project project, string subFolder, FileOperationType type,
            DocumentFolder documentFolder)
        {
            // This result is returned as it stands when project is null.
            var result = FileOperationResult.UnknownError;

            if (project != null)
            {
                string documentPath;

                // An empty DocumentFolder means the project has no store yet. If creating the
                // default store fails, an error box is shown with Item1 as the caption and Item2
                // as the text, and ProjectStoreMissing is returned before any file work.
                if (string.IsNullOrEmpty(project.DocumentFolder))
                {
                    var folderResult = project.CreateDefaultStore();
                    if (folderResult.Result != StoreCreateResults.Success)
                    {
                        var info = folderResult.GetErrorMessage();
                        MessageBox.Show(info.Item2, info.Item1, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return FileOperationResult.ProjectStoreMissing;
                    }
                }

                // Preset to Success, so a FileOperationType other than Copy or Move does no file
                // work but still reaches the ProjectId assignment below.
                result = FileOperationResult.Success;

                // Example: DocumentFolder "D:\Store", subFolder "Plans", FileName "a.pdf" gives
                // "D:\Store\Plans\a.pdf" through Path.Combine. For SPS documents or service API
                // projects it gives "D:\Store/Plans/a.pdf" by joining with "/".
                documentPath = (IsSPSDocument == true || project.UseDocumentServiceApi)
                    ? project.DocumentFolder + "/" + subFolder + "/" + FileName
                    : System.IO.Path.Combine(project.DocumentFolder, subFolder, FileName);

                // Falls back to the project's folder of type ProjectRootFolder. The branches below
                // read documentFolder.DocumentFolderId, so this lookup must find a folder.
                if (documentFolder == null)
                    documentFolder =
                        project.DocumentFolders.FirstOrDefault(
                            d => d.DocumentFolderType == DocumentFolderType.ProjectRootFolder);

                switch (type)
                {
                    case FileOperationType.Copy:
                        // On a MYSQL connection the copy becomes a new Document added to the
                        // project's model. On other databases this instance itself receives the
                        // copied file through CopyFile, with isAzure false and Guid.Empty as the
                        // old id.
                        if (GarraToPMModelConnection.Current.DbType == DBMSType.MYSQL)
                        {
                            result = CopyBusinessObjectAndFile(project, FullName, documentPath, subFolder,
                                documentFolder.DocumentFolderId);
                        }
                        else
                        {
                            result = CopyFile(project.IsSPSDocumentStore == true, false, FullName, documentPath, subFolder,
                                project, Guid.Empty, documentFolder.DocumentFolderId);
                        }
                        break;
                    case FileOperationType.Move:
                        // Cleared before Move, so a former file link takes the real file transfer
                        // branches in Move instead of the link-only branch.
                        IsFileLink = false;
                        result = Move(project, FullName, documentPath, subFolder, documentFolder);
                        break;
                }

                // CouldNotDeleteSourceFile means the file was copied but its source stays, so the
                // document still belongs to the new project.
                if ((result == FileOperationResult.Success) ||
                    (result == FileOperationResult.CouldNotDeleteSourceFile))
                    ProjectId = project.ProjectId;
            }
            // Also reached with UnknownError when project is null, or with the copy or move result
            // otherwise.
            return result;
        }

        /// <summary>
        /// Dispatches a move by kind. Internet links and file links, and documents in service API
        /// projects, only change folder. Documents in SPS stores are moved through
        /// SharePointExplorer. Anything else goes to the private local Move, which copies and then
        /// deletes.
        /// </summary>
        public FileOperationResult Move(Project project, string sourcePath, string targetPath, string subFolder,
            DocumentFolder documentFolder)
        {
            // The SPS decision uses the target project's IsSPSDocumentStore, not the document's
            // own IsSPSDocument flag.
            var sps = (project.IsSPSDocumentStore == true);
            var internetLink = (IsInternetLink == true);
            var isFileLink = (IsFileLink == true);
            // Links checked first: a link has no file of its own to move, even when the project is
            // an SPS store.
            if (internetLink || isFileLink)
            {
                DocumentFolder = documentFolder;
                DocumentFolderId = documentFolder.DocumentFolderId;
            }
            else if (sps)
            {
                try
                {
                    // The store move runs before any property is written, so if it throws, the
                    // document keeps all of its old values.
                    SharePointExplorer.MoveDocumentOrFolder(sourcePath, targetPath);

                    IsSPSDocument = true;
                    FullName = targetPath;
                    SPSSite = project.SPSSite;
                    SPSSubfolders = project.SPSSubfolders;
                    SPSDocumentLibrary = project.SPSDocumentLibrary;
                    IsStandardFile = true;
                    DocumentFolder = documentFolder;
                    DocumentFolderId = documentFolder.DocumentFolderId;
                    // IsSPSDocument is already true at this point, so UpdateFileInfo skips its
                    // local probe and the size and dates keep their earlier values.
                    UpdateFileInfo();
                }
                catch (Exception ex)
                {
                    // Any exception from the move or the updates is logged and reported only as
                    // UnknownError.
                    EventLogger.WriteEntry(ex);
                    return FileOperationResult.UnknownError;
                }
            }
            else if (project.UseDocumentServiceApi)
            {
                // For the service API only the folder assignment changes here; no content transfer
                // happens in this branch.
                DocumentFolder = documentFolder;
                DocumentFolderId = documentFolder.DocumentFolderId;
            }
            else
            {
                // The local branch delegates to the private Move, which can also return
                // FileAlreadyExists, SourceFileNotFound, PermissionError or
                // CouldNotDeleteSourceFile.
                return Move(sourcePath, targetPath, documentFolder);
            }


            // Reached by the link, SPS and service API branches after they finish without error.
            return FileOperationResult.Success;
        }

        /// <summary>
        /// Local move implemented as copy, then delete. The delete runs only after a successful
        /// copy, and its failure overrides the copy result with CouldNotDeleteSourceFile.
        /// </summary>
        private FileOperationResult Move(string sourcePath, string targetPath, DocumentFolder folder)
        {
            var oldDocumentPath = sourcePath;
            var newDocumentFullPath = targetPath;
            // When the copy fails, the document is left unchanged and the copy's failure code is
            // returned.
            var fileOperationResult = CopyFileFromCommonFileStorage(oldDocumentPath, newDocumentFullPath);

            if (fileOperationResult == FileOperationResult.Success)
            {
                // The metadata points at the new file before the delete is tried, so a failed
                // delete still leaves the record on the copy.
                FullName = newDocumentFullPath;
                DocumentFolder = folder;
                DocumentFolderId = folder.DocumentFolderId;
                UpdateFileInfo();

                try
                {
                    // File.Delete raises no error when the source is already gone. The catch maps
                    // any thrown exception to the partial result.
                    File.Delete(sourcePath);
                }
                catch
                {
                    fileOperationResult = FileOperationResult.CouldNotDeleteSourceFile;
                }
            }

            return fileOperationResult;
        }

        /// <summary>
        /// Creates a new Document from this one, places it in the target project and folder, copies
        /// the file for real files, and adds the copy and its custom expands to the project's data
        /// model only when the result is Success or CouldNotDeleteSourceFile. This instance itself
        /// is left unchanged.
        /// </summary>
        public FileOperationResult CopyBusinessObjectAndFile(Project project, string sourcePath, string targetPath,
            string subFolder, Guid documentFolderId)
        {
            bool sps = (project.IsSPSDocumentStore == true);
            bool internetLink = (IsInternetLink == true);
            bool fileLink = (IsFileLink == true);

            // Copy runs CopyHook, which duplicates this document's relations and note description
            // onto the new instance.
            var copiedDocument = Copy<Document>();
            copiedDocument.IsInternetLink = internetLink;
            copiedDocument.IsFileLink = fileLink;
            copiedDocument.IsStandardFile = true;
            copiedDocument.ProjectId = project.ProjectId;
            // The parent is set before UpdateFileInfo and CopyFile so that the copy's Project
            // getter returns the target project.
            copiedDocument.SetParentBusinessObject(project);
            copiedDocument.DocumentFolderId = documentFolderId;

            // Runs against whatever FullName the copy holds at this point. The local and SPS copy
            // paths refresh the file info again after a successful copy.
            copiedDocument.UpdateFileInfo();

            FileOperationResult fileOperationResult;

            if (!internetLink && !fileLink)
            {
                // Passes this document's DocumentId as oldDocumentId so the service API branch can
                // copy stored content from the original id to the copy's id.
                fileOperationResult = copiedDocument.CopyFile(sps, project.UseDocumentServiceApi, sourcePath, targetPath,
                    subFolder, project, DocumentId, documentFolderId);
            }
            else
            {
                // Links have no file to duplicate, so a copied link succeeds without touching disk
                // or store.
                fileOperationResult = FileOperationResult.Success;
            }

            // On any other result the copy stays out of the data model, so a failed file copy
            // leaves no new record.
            if ((fileOperationResult == FileOperationResult.Success) ||
                (fileOperationResult == FileOperationResult.CouldNotDeleteSourceFile))
            {
                project.DataModel.Add(copiedDocument);
                // The cast to IEnumerable selects the collection overload of Add, so each custom
                // expand row is added rather than the list as one object.
                project.DataModel.Add((IEnumerable) copiedDocument.CustomExpands);
            }

            return fileOperationResult;
        }

        /// <summary>
        /// Puts the file at the target for this document. isSharePoint is checked first, then
        /// isAzure, and local disk is used last. Only the SPS and local branches update this
        /// document's path and flags.
        /// </summary>
        public FileOperationResult CopyFile(bool isSharePoint, bool isAzure, string sourcePath, string targetPath,
            string subFolder, Project project, Guid oldDocumentId, Guid documentFolderId)
        {
            if (isSharePoint)
            {
                var copyResult = CopyToStoreResult.ERROR;
                // copyResult starts as ERROR and is passed by ref, so unless the store call
                // reports OK, the branch fails with UnknownError and the metadata stays untouched.
                var copiedDocumentPath = project.CopyFileToSPSStore(sourcePath, subFolder, ref copyResult);
                if (copyResult == CopyToStoreResult.OK)
                {
                    IsSPSDocument = true;
                    FullName = copiedDocumentPath;
                    SPSSite = project.SPSSite;
                    SPSSubfolders = project.SPSSubfolders;
                    SPSDocumentLibrary = project.SPSDocumentLibrary;
                    IsStandardFile = true;
                    IsFileLink = false;
                    UpdateFileInfo();
                }
                else
                {
                    return FileOperationResult.UnknownError;
                }
            }
            else if (isAzure)
            {
                // The service copy is addressed by document ids, not paths; sourcePath and
                // targetPath are not used in this branch.
                DocumentServiceClient.Current.Copy(oldDocumentId, DocumentId, true);
            }
            else
            {
                // The local branch can return FileAlreadyExists, SourceFileNotFound,
                // PermissionError or UnknownError from the disk copy.
                return Copy(sourcePath, targetPath, documentFolderId);
            }

            return FileOperationResult.Success;
        }

        /// <summary>
        /// Local copy. On success it turns the document into a plain stored file: the link and SPS
        /// flags are cleared, the SPS site, library and subfolders are nulled, and the path and
        /// folder id are updated.
        /// </summary>
        private FileOperationResult Copy(string sourcePath, string targetPath, Guid documentFolderId)
        {
            var oldDocumentPath = sourcePath;
            var newDocumentFullPath = targetPath;
            // If the disk copy fails, no property changes and the failure code is returned.
            var fileOperationResult = CopyFileFromCommonFileStorage(oldDocumentPath, newDocumentFullPath);

            if (fileOperationResult == FileOperationResult.Success)
            {
                IsFileLink = false;
                IsSPSDocument = false;
                SPSSite = null;
                SPSDocumentLibrary = null;
                SPSSubfolders = null;
                FullName = newDocumentFullPath;
                // Only the folder id is set here; the DocumentFolder navigation reference is left
                // as it was.
                DocumentFolderId = documentFolderId;
                UpdateFileInfo();
            }

            return fileOperationResult;
        }

        /// <summary>
        /// Copies without overwriting and maps outcomes to FileOperationResult. The target
        /// directory is created first, then an existing target gives FileAlreadyExists and a
        /// missing source gives SourceFileNotFound. Because of that order, a missing source can
        /// still leave a newly created empty directory.
        /// </summary>
        private static FileOperationResult CopyFileFromCommonFileStorage(string sourcePathFull, string targetPathFull)
        {
            try
            {
                var newDocumentFileInfo = new FileInfo(targetPathFull);

                // Directory.Create builds every missing level of the target path.
                if (!newDocumentFileInfo.Directory.Exists)
                {
                    newDocumentFileInfo.Directory.Create();
                }

                // The existence check makes a second copy to the same path fail with
                // FileAlreadyExists instead of replacing the file.
                if (newDocumentFileInfo.Exists)
                {
                    return FileOperationResult.FileAlreadyExists;
                }

                if (!File.Exists(sourcePathFull))
                {
                    return FileOperationResult.SourceFileNotFound;
                }

                // File.Copy without the overwrite flag also throws if another process creates the
                // target after the check; that lands in the general catch as UnknownError.
                File.Copy(sourcePathFull, targetPathFull);
            }
            catch (UnauthorizedAccessException)
            {
                // Access denial on the directory, target or source is reported separately so
                // callers can tell permission problems apart.
                return FileOperationResult.PermissionError;
            }
            catch (Exception)
            {
                return FileOperationResult.UnknownError;
            }

            return FileOperationResult.Success;
        }

        /// <summary>
        /// Joins site and library with exactly one slash between them. Example: site "s/" and
        /// library "Docs" give "s/Docs", and site "s" gives the same "s/Docs".
        /// </summary>
        private static string GetDocumentLibaryString(Document doc)
        {
            string webLink = (doc.SPSSite.EndsWith("/"))
                ? doc.SPSSite + doc.SPSDocumentLibrary
                : doc.SPSSite + "/" + doc.SPSDocumentLibrary;
            return webLink;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Casts StorageType to the enum. StorageType must have a value: reading Value on a null
        /// int? throws InvalidOperationException.
        /// </summary>
        public StorageTypes Type
        {
            get { return (StorageTypes) StorageType.Value; }
        }

        /// <summary>
        /// A document with no ProjectId is a private link. FullName, FilePath and the FullName
        /// setter then treat it like a file link and use SourceFolder.
        /// </summary>
        public bool IsPrivateLink
        {
            get { return !ProjectId.HasValue; }
        }

        #endregion

        #region Public fields

        /// <summary>
        /// Property key for the favorite flag. It is the first default grid column and the only one
        /// marked editable by FormatColumns.
        /// </summary>
        public const string ISFAVORITE_PROPERTYNAME = "IsFavorite";

        #endregion

        #region Private fields

        /// <summary>
        /// Cached answer of the favorite lookup. Null means it has not been computed yet.
        /// </summary>
        private bool? _isFavorite;

        #endregion

        #region Public properties

        #region IsFavorite

        /// <summary>
        /// Per contact: a document is a favorite when its project's Favorites hold an entry with
        /// this DocumentId created by the current contact. The getter caches the answer. The setter
        /// writes the cache and then adds or removes the Favorite entry, and it needs a Project
        /// parent to reach Favorites.
        /// </summary>
        [PromptName(ISFAVORITE_PROPERTYNAME)]
        public bool IsFavorite
        {
            get
            {
                // The lookup runs only on the first read. After that, the cached value holds until
                // the setter writes it again.
                if (!_isFavorite.HasValue)
                {
                    // Stored as false before the lookup, so a document without a Project parent is
                    // cached as not a favorite.
                    _isFavorite = false;

                    if (Project != null)
                    {
                        var currentContact = Contact.CurrentContact;
                        _isFavorite =
                            Project.Favorites.Any(
                                relation =>
                                    relation.BusinessObjectId == DocumentId &&
                                    relation.CreatedByContactId == currentContact.ContactId);
                    }
                }

                return _isFavorite.Value;
            }
            set
            {
                _isFavorite = value;
                var currentContact = Contact.CurrentContact;
                var favorite =
                    Project.Favorites.FirstOrDefault(
                        relation =>
                            relation.BusinessObjectId == DocumentId &&
                            relation.CreatedByContactId == currentContact.ContactId);

                // A new entry is added only when none exists for this contact, so setting true
                // twice leaves a single entry; setting false without an entry does nothing.
                if (value && favorite == null)
                {
                    favorite = new Favorite
                    {
                        BusinessObjectId = DocumentId,
                        CreatedByContactId = currentContact.ContactId
                    };

                    // ProjectId is copied onto the favorite only when it has a value other than
                    // Guid.Empty.
                    if ((ProjectId.HasValue) && (ProjectId != Guid.Empty))
                        favorite.ProjectId = ProjectId;

                    Project.Favorites.Add(favorite);
                }
                else if (!value && favorite != null)
                {
                    Project.Favorites.Remove(favorite);
                }
            }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Cache behind FullName. It is internal so other code in the assembly can set or clear it
        /// without the side effects of the FullName setter.
        /// </summary>
        internal string _fullName;

        #endregion

        #region Public properties

        /// <summary>
        /// Resolves ChangedByContactId through BusinessObjectCache. The cached contact is replaced
        /// whenever its id no longer matches ChangedByContactId.
        /// </summary>
        public Contact ChangedBy
        {
            get
            {
                if (_changedBy == null || !_changedBy.ContactId.Equals(ChangedByContactId))
                {
                    _changedBy = BusinessObjectCache.GetContactById(ChangedByContactId);
                }

                return _changedBy;
            }
        }

        #endregion

        #region Public fields

        /// <summary>
        /// Cache for ChangedBy; it is public, so outside code can also replace the cached contact.
        /// </summary>
        public Contact _changedBy;

        #endregion

        #region Public properties

        /// <summary>
        /// True when a temp copy named after this document exists, as built by TempFolderPath.
        /// </summary>
        public bool IsInTempFolder
        {
            get { return File.Exists(TempFolderPath); }
        }

        /// <summary>
        /// Example: a temp path "C:\Temp\" and a FullName ending in ".pdf" give
        /// "C:\Temp\&lt;DocumentId&gt;.pdf". Path.GetTempPath ends with a separator, so plain
        /// concatenation gives a valid path.
        /// </summary>
        public string TempFolderPath
        {
            get
            {
                string folderpath = System.IO.Path.GetTempPath();
                string filename = DocumentId + System.IO.Path.GetExtension(FullName);
                return folderpath + filename;
            }
        }

        /// <summary>
        /// Service API and SPS store projects are previewed from the temp copy; other projects from
        /// FullName directly. This reads Project without a null check, so the document needs a
        /// Project parent.
        /// </summary>
        public string PreviewPath
        {
            get
            {
                if (Project.UseDocumentServiceApi || Project.IsSPSDocumentStore == true)
                {
                    return TempFolderPath;
                }

                return FullName;
            }
        }

        /// <summary>
        /// Raw bytes held in memory, filled by SetContent and written to disk by SaveAs.
        /// </summary>
        public byte[] Content
        {
            get { return _content; }
            set { _content = value; }
        }

        #endregion

        #region Private fields

        private byte[] _content;

        #endregion

        #region Public properties

        /// <summary>
        /// Plain flag with no mapping attribute, so it is not stored as a column.
        /// </summary>
        public bool SkipInsert
        {
            get { return _skipInsert; }
            set { _skipInsert = value; }
        }

        #region FormatedMIMETypeName

        public static string FORMATTEDMIMETYPE_PROPERTYNAME = "FormatedMIMETypeName";

        /// <summary>
        /// Read-only text derived from FileType on every read; it has no backing field and no
        /// change events.
        /// </summary>
        [PromptName("FormatedMIMETypeName")]
        public string FormatedMIMETypeName
        {
            get { return FileUtils.GetMimeType(FileType); }
        }

        #endregion

        /// <summary>
        /// Free slot for an operation descriptor; nothing in this class reads it.
        /// </summary>
        public DocumentFileOperation FileOperation { get; set; }

        public string SubFolder { get; set; }

        #region HasRelatedObjects

        public const string HASRELATED_OBJECTS = "HasRelatedObjects";

        /// <summary>
        /// True when at least one relation that is not a snapshot link has a display name string to
        /// join; it rebuilds the string on every read.
        /// </summary>
        [PromptName(HASRELATED_OBJECTS)]
        public bool HasRelatedObjects
        {
            get { return !String.IsNullOrEmpty(RelatedObjects); }
        }

        #endregion

        #region RelatedObjects

        public const string RELATED_OBJECTS = "RelatedObjects";

        [PromptName(RELATED_OBJECTS)]
        public string RelatedObjects
        {
            // Joins the display names with "; ". Example: two relations named "Task A" and "Task
            // B" give "Task A; Task B", and no relations give an empty string.
            get { return String.Join("; ", FilterdObjectRelations.Select(o => o.DisplayName)); }
        }

        #endregion

        #endregion

        #region Private fields

        private bool _skipInsert;

        #endregion

        #region Public fields

        /// <summary>
        /// Value a FileType can hold for folder entries; this class does not compare against it.
        /// </summary>
        public const string FOLDER_FILETYPE = "Folder";

        #endregion

        #region Public properties

        /// <summary>
        /// Full path of the file, or the URL for internet links. The getter derives it once and
        /// caches it in _fullName. The setter caches the given value and derives FileName and
        /// SourceFolder from it.
        /// </summary>
        public string FullName
        {
            get
            {
                // Once filled, the cached path no longer follows later changes to FileName,
                // SourceFolder or the folder, until the setter or the internal field resets it.
                if (string.IsNullOrEmpty(_fullName))
                {
                    if (IsInternetLink == true)
                    {
                        _fullName = FileName;
                    }
                    else if ((IsFileLink == true) || IsPrivateLink)
                    {
                        // Example: SourceFolder "C:\A" and FileName "b.txt" give "C:\A\b.txt". The
                        // separator is always a backslash.
                        _fullName = SourceFolder + "\\" + FileName;
                    }
                    else
                    {
                        // With no DocumentFolder, _fullName stays null and the derivation runs
                        // again on the next read.
                        if (DocumentFolder != null)
                            _fullName = FileUtils.AppendPath(DocumentFolder.FolderPath,
                                FileName, (IsSPSDocument == true));
                    }
                }

                return _fullName;
            }
            set
            {
                _fullName = value;

                // A null or empty value only clears the cache; FileName and SourceFolder keep
                // their old values.
                if (!string.IsNullOrEmpty(_fullName))
                {
                    if (IsInternetLink == true)
                    {
                        FileName = _fullName;
                    }
                    else
                    {
                        // Example: "C:\A\b.txt" sets FileName to "b.txt". An internet link keeps
                        // the whole URL as FileName so that FullName can rebuild it.
                        FileName = System.IO.Path.GetFileName(_fullName);
                    }

                    // SourceFolder matters only where FullName is rebuilt from it (private links
                    // and file links) or on an Azure connection. In every other case it is
                    // emptied.
                    if (GarraToPMModelConnection.Current.IsAzure || IsPrivateLink ||
                        (IsFileLink == true))
                    {
                        try
                        {
                            SourceFolder = System.IO.Path.GetDirectoryName(_fullName);
                        }
                        catch (PathTooLongException)
                        {
                            // When the directory name cannot be taken because the path is too
                            // long, the whole path is stored as SourceFolder.
                            SourceFolder = _fullName;
                        }
                    }
                    else
                    {
                        SourceFolder = string.Empty;
                    }
                }
            }
        }

        public string DownloadPath
        {
            get
            {
                if ((IsSPSDocument == true) || (IsInternetLink == true))
                {
                    return FullName;
                }

                return Project != null && Project.UseDocumentServiceApi
                    ? DocumentServiceClient.Current.DownloadUrl(this).AbsoluteUri
                    : "file://" + FullName;
            }
        }

        #region ProjectFolder

        public const string PROJECTFOLDER_PROPERTYNAME = "ProjectFolder";

        [PromptName(PROJECTFOLDER_PROPERTYNAME)]
        public string ProjectFolder
        {
            // Empty string instead of null when no folder is loaded, so grid cells never see null.
            get { return DocumentFolder != null ? DocumentFolder.FolderPath : ""; }
        }

        #endregion

        #endregion

        #region Public fields

        /// <summary>
        /// Cache behind FilePath, internal so other code in the assembly can reset it.
        /// </summary>
        internal string _filePath;

        #endregion

        #region Public properties

        #region FilePath

        public const string FILEPATH_PROPERTYNAME = "FilePath";

        /// <summary>
        /// Directory part of the document as shown in the grid. It is derived once like FullName,
        /// and the setter replaces the cache directly without events.
        /// </summary>
        [PromptName(FILEPATH_PROPERTYNAME)]
        public string FilePath
        {
            get
            {
                // An empty result is cached as string.Empty, which still counts as empty, so the
                // derivation runs again on the next read.
                if (string.IsNullOrEmpty(_filePath))
                {
                    if (IsInternetLink == true)
                    {
                        _filePath = string.Empty;
                    }
                    else if ((IsFileLink == true) || IsPrivateLink)
                    {
                        _filePath = SourceFolder;
                    }
                    else
                    {
                        if (DocumentFolder != null)
                            _filePath = DocumentFolder.FolderPath;
                        else
                        {
                            _filePath = string.Empty;
                        }
                    }
                }

                return _filePath;
            }
            set { _filePath = value; }
        }

        #endregion

        #region FilterdObjectRelations

        /// <summary>
        /// Builds a new list on every read from ObjectRelations without snapshot links.
        /// RelatedObjects and HasRelatedObjects read through it.
        /// </summary>
        public BusinessObjectList<DocumentObjectRelation> FilterdObjectRelations
        {
            get { return new BusinessObjectList<DocumentObjectRelation>(ObjectRelations.Where(o => !o.IsSnapshotLink)); }
        }

        #endregion

        #region ObjectRelations

        /// <summary>
        /// Relations between this document and other business objects, loaded once. With a Project
        /// they are filtered from the project's collection; otherwise they are queried from the
        /// data model. Add and Remove on this list are mirrored into the project's collection and
        /// the data model through the two handlers below.
        /// </summary>
        public BusinessObjectList<DocumentObjectRelation> ObjectRelations
        {
            get
            {
                if (_objectRelations == null)
                {
                    if (Project != null)
                    {
                        _objectRelations =
                            new BusinessObjectList<DocumentObjectRelation>(
                                Project.DocumentObjectRelations.Where(relation => (relation.DocumentId == DocumentId)));
                    }
                    else
                    {
                        _objectRelations = new BusinessObjectList<DocumentObjectRelation>();
                        _objectRelations.AddRange(DataModel.GetQueryable<DocumentObjectRelation>().Where(docObjRel => docObjRel.DocumentId == DocumentId));
                    }
                    // The handlers are attached only when the list is created, so each relation
                    // added or removed later through this list is stored or deleted exactly once.
                    _objectRelations.Removed += _documentObjectRelations_Removed;
                    _objectRelations.Inserted += _documentObjectRelations_Inserted;
                }

                return _objectRelations;
            }
        }

        /// <summary>
        /// Mirrors a removal: the relation leaves the project's collection if present, and is
        /// always marked deleted in the data model.
        /// </summary>
        private void _documentObjectRelations_Removed(object sender,
            ObserverListRemoveEventArgs<DocumentObjectRelation> e)
        {
            if (Project != null && Project.DocumentObjectRelations.Contains(e.Item))
            {
                Project.DocumentObjectRelations.Remove(e.Item);
            }

            DataModel.Delete(e.Item);
        }

        /// <summary>
        /// Mirrors an insertion: the relation is stamped with this DocumentId and, when set, this
        /// ProjectId and parent. It is added to the project's collection unless already there, and
        /// then to the data model.
        /// </summary>
        private void _documentObjectRelations_Inserted(object sender,
            ObserverListInsertEventArgs<DocumentObjectRelation> e)
        {
            e.Item.DocumentId = DocumentId;

            if ((ProjectId.HasValue))
            {
                e.Item.ProjectId = ProjectId.Value;
                e.Item.SetParentBusinessObject(Project);
            }

            // The Contains check keeps a relation that was already in the project's collection
            // from appearing there twice.
            if (Project != null && !Project.DocumentObjectRelations.Contains(e.Item))
            {
                Project.DocumentObjectRelations.Add(e.Item);
            }

            DataModel.Add(e.Item);
        }

        #endregion

        #endregion

        #region Private fields

        private BusinessObjectList<DocumentObjectRelation> _objectRelations;

        #endregion

        #region Constructors

        /// <summary>
        /// New documents get a fresh key here, and Document(parent) and Document(Project) reach
        /// this through this().
        /// </summary>
        public Document()
        {
            _documentId = Guid.NewGuid();
        }

        /// <summary>
        /// Parent is set without ProjectId, so a document built this way stays a private link until
        /// ProjectId is assigned.
        /// </summary>
        public Document(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Parent is set before ProjectId, so the Project getter already returns this project when
        /// the ProjectId setter runs.
        /// </summary>
        public Document(Project project): this()
        {
            SetParentBusinessObject(project);
            ProjectId = project.ProjectId;
        }

        public Document(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // A deserialized instance is marked NotFetched so that it is treated as not yet loaded
            // from the database.
            ObjectState = BusinessObjectState.NotFetched;
        }

        /// <summary>
        /// Does not chain to this(), so the given id is kept instead of a generated one.
        /// </summary>
        public Document(Guid documentId)
        {
            _documentId = documentId;
        }

        /// <summary>
        /// Instance method that ignores this and returns a new unsaved document. It uses a single
        /// timestamp for creation and change, the contact as creator and editor, and the given
        /// folder and file name.
        /// </summary>
        public Document NewDefault(Guid contactId, string fileName, Guid parentFolderId)
        {
            DateTime date = DateTime.Now;
            return new Document()
            {
                CreatedByContactId = contactId,
                ChangedByContactId = contactId,
                CreatedDate = date,
                ChangedDate = date,
                DocumentFolderId = parentFolderId,
                FileName = fileName
            };
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Each call creates a new GarraToPMModel and returns its loader for Document.
        /// </summary>
        public static BusinessObjectDataLoader<Document> GetLoader()
        {
            return new GarraToPMModel().GetLoader<Document>();
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// base.Init runs first so that the type default written next is not overwritten by the
        /// base setup.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // default is always URL, else backward compatibility to WF and Vista 
            FileType = "URL";
        }

        /// <summary>
        /// Adapter with the event handler signature. InnerDescription and CopyDescription subscribe
        /// it to the description's PropertyValueChanged, so note edits flow into the override
        /// below.
        /// </summary>
        public void OnPropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs args)
        {
            OnPropertyValueChanged(args);
        }

        /// <summary>
        /// After the base handling, changes to State, Path or the note's TextRTF update the
        /// project's trace list and tell Recipients the document was modified. Other properties get
        /// only the base behaviour.
        /// </summary>
        public override void OnPropertyValueChanged(BusinessObjectPropertyValueChangedEventArgs args)
        {
            base.OnPropertyValueChanged(args);

            if ((args.PropertyName == STATE_PROPERTYNAME) || (args.PropertyName == PATH_PROPERTYNAME) ||
                (args.PropertyName == "TextRTF"))
            {
                if (Project != null)
                {
                    // The description reports its own property name "TextRTF". Document exposes
                    // that text as NoteRTF, so the name is mapped before the reflection lookup.
                    var propertyName = (args.PropertyName == "TextRTF")
                        ? NOTERTF_PROPERTYNAME
                        : args.PropertyName;
                    // Reflection lookup on the runtime type. It finds State, Path or NoteRTF
                    // because each is a public property of this class.
                    var pInfo = GetType().GetProperty(propertyName);

                    // Finds this document's existing trace entry for the same property, if any.
                    var trace =
                        Project.Trace.Where(trc => (trc.BusinessObjectId == DocumentId) && trc.Equals(pInfo)).
                            FirstOrDefault();

                    if (trace != null)
                    {
                        trace.SetValue(pInfo, this);
                    }
                    else if (args.OldValue != null)
                    {
                        // A new trace entry is created only when there was an old value, so a
                        // first assignment from null updates no trace. Its BusinessObjectId is set
                        // to this document's id.
                        Project.AddTraceEntry(propertyName, this).BusinessObjectId = DocumentId;
                    }
                }

                // Recipients are notified even without a Project; the collection then loads with a
                // null project.
                Recipients.Update(ChangeStates.Modified, args);
            }
        }

        #endregion

        #region IProjectElement Member

        /// <summary>
        /// Marks a grid row that stands for a command rather than a real document. It changes the
        /// delete image's Tag and suppresses the fallback file icon.
        /// </summary>
        public bool IsCommandItem { get; set; }

        #region DeleteButtonImage

        public const string DELETEBUTTONIMAGE_PROPERTYNAME = "DeleteButtonImage";
        private Image _deleteButtonImage;

        /// <summary>
        /// The bitmap is created once from the scaled "DELETE" resource, as a copy, so changing its
        /// Tag does not touch the shared resource image.
        /// </summary>
        [PromptName(DELETEBUTTONIMAGE_PROPERTYNAME)]
        public virtual Image DeleteButtonImage
        {
            get
            {
                if (_deleteButtonImage == null)
                {
                    _deleteButtonImage = new Bitmap(IQResourceManager.ImagesResources.GetScaledImage("DELETE"));
                }

                // The Tag is rewritten on every read, so it follows the current IsCommandItem:
                // true for normal documents and false for command items.
                if (_deleteButtonImage != null)
                {
                    // overwrite tag entry
                    _deleteButtonImage.Tag = !IsCommandItem;
                }

                return _deleteButtonImage;
            }
        }

        #endregion

        #region DisplayName

        public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";

        /// <summary>
        /// Shown as the grid's text column with FileIcon beside it, per FormatColumns.
        /// </summary>
        [PromptName(DISPLAYNAME_PROPERTYNAME)]
        public virtual string DisplayName
        {
            get { return FileName; }
        }

        #endregion

        #region FileIcon

        public const string FILEICON_PROPERTYNAME = "FileIcon";
        private Image _fileIcon;

        /// <summary>
        /// Resolved once and cached. Internet links get the link icon; other documents try the
        /// system icon for FullName. When that fails or there is no path, non-command items fall
        /// back to the generic document icon at 16x16 and command items stay null.
        /// </summary>
        [PromptName(FILEICON_PROPERTYNAME, FILENAME_PROPERTYNAME)]
        public virtual Image FileIcon
        {
            get
            {
                if (_fileIcon == null)
                {
                    if (IsInternetLink == true)
                    {
                        _fileIcon = BusinessObjectIcons.Internet_Link;
                    }
                    else if (!string.IsNullOrEmpty(FullName))
                    {
                        try
                        {
                            // Any error from the icon lookup is swallowed and handled by the
                            // fallback below.
                            _fileIcon = FileUtils.GetFileIcon(FullName);
                        }
                        catch
                        {
                            // No Icon?
                        }
                    }

                    // fallback
                    if (_fileIcon == null && !IsCommandItem)
                    {
                        _fileIcon = GetMemberIcon(new Size(16, 16));
                    }
                }

                return _fileIcon;
            }
        }

        #endregion

        /// <summary>
        /// Reads the stream from its current position to the end in 16 KB chunks and replaces
        /// Content with the result. The stream is neither rewound nor closed here.
        /// </summary>
        public void SetContent(Stream stream)
        {
            byte[] buffer = new byte[16384];
            using (MemoryStream ms = new MemoryStream())
            {
                int cnt;
                // Read returns 0 only at end of stream, so the loop stops only once all bytes are
                // read, even when a read returns fewer bytes than the buffer holds.
                while ((cnt = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, cnt);
                }
                _content = ms.ToArray();
            }
        }

        /// <summary>
        /// Writes Content to path and returns true. It returns false without touching the disk when
        /// no content is held. FileMode.Create replaces an existing file.
        /// </summary>
        public bool SaveAs(string path)
        {
            if (_content == null)
                return false;

            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                fs.Write(_content, 0, _content.Length);
                fs.Flush();
                fs.Close();
            }

            return true;
        }

        /// <summary>
        /// Combines the project's DocumentFolder, the trimmed subfolder and the trimmed file name.
        /// Trimming matters because Path.Combine discards the earlier parts when a later part
        /// starts with a backslash. Example: "\Plans\" and "\a.pdf" become "Plans" and "a.pdf".
        /// Without a Project it returns an empty string.
        /// </summary>
        private string GetAbsolutePath(string filename, string subFolder)
        {
            var trimSubFolder = TrimBackslash(subFolder);
            filename = TrimBackslash(filename);
            if (this.Project != null)
                return System.IO.Path.Combine(System.IO.Path.Combine(Project.DocumentFolder, trimSubFolder), filename);
            return string.Empty;
        }

        private string TrimBackslash(string path)
        {
            path = RemoveStartingBackslash(path);
            path = RemoveEndingBackslash(path);
            return path;
        }

        private string RemoveStartingBackslash(string path)
        {
            // The loop removes every leading backslash, so "\\\a" becomes "a".
            while (path.StartsWith(@"\"))
            {
                path = path.Substring(1, path.Length - 1);
            }
            return path;
        }

        private string RemoveEndingBackslash(string path)
        {
            // The loop removes every trailing backslash, so "a\\" becomes "a".
            while (path.EndsWith(@"\"))
            {
                path = path.Substring(0, path.Length - 1);
            }
            return path;
        }

        protected override void LockObject()
        {
            // The lock is skipped when the project's permissions forbid modifying documents.
            // Without a Project the base lock always runs.
            if (Project != null && !Project.Permission.DocumentModifyAllowed)
                return;
            base.LockObject();
        }

        /// <summary>
        /// Scales the shared document icon to the requested size; FileIcon uses this as its
        /// fallback at 16x16.
        /// </summary>
        public override Image GetMemberIcon(Size size)
        {
            return ImageUtils.ResizeImage(BusinessObjectIcons.Document, size, true);
        }

        #endregion

        public override string ToString()
        {
            return FileName;
        }

        /// <summary>
        /// Builds an unsaved document for a file on disk. With no project id it is a private link,
        /// so the FullName setter also fills SourceFolder. UpdateFileInfo then reads size, dates
        /// and type from the file.
        /// </summary>
        public static Document FromFile(string path, BusinessObject parent = null)
        {
            var document = new Document(parent)
            {
                CreatedByContactId = Contact.CurrentContact.ContactId,
                FullName = path
            };

            document.UpdateFileInfo();

            return document;
        }

        #region IHasInnerDescription Member

        /// <summary>
        /// The note description, loaded once. An existing document looks it up by DescriptionId. A
        /// missing one is created, linked through DescriptionId and added to the data model, so
        /// reading any note property has that side effect. Every loaded or created description is
        /// wired to OnPropertyValueChanged.
        /// </summary>
        public override Description InnerDescription
        {
            get
            {
                if (_innerDescription == null)
                {
                    // Wurde das Object aus der Datenbank geladen?
                    if (!IsCreated)
                    {
                        // Abfrage der Notiz aus der Datenbank
                        _innerDescription =
                            DataModel.GetQueryable<Description>()
                                .FirstOrDefault(d => d.DescriptionId == DescriptionId);
                    }

                    // Wurde kein Description Object im Datenmodell gefunden?
                    if (_innerDescription == null)
                    {
                        _innerDescription = new Description();
                        // Assigning DescriptionId here raises the usual change events when the
                        // document is attached.
                        DescriptionId = _innerDescription.DescriptionId;
                        DataModel.Add(_innerDescription);
                    }

                    // The subscription happens once, inside the null check, so note edits are not
                    // reported twice.
                    _innerDescription.PropertyValueChanged += OnPropertyValueChanged;
                }

                return _innerDescription;
            }
        }

        public const string NOTEHTML_PROPERTYNAME = "NoteHTML";

        /// <summary>
        /// Holds the info of the InnerDescription property display object for HTML notes
        /// </summary>
        [MemberVisibility(Section.Notes)]
        public string NoteHTML
        {
            // Reading or writing the HTML note goes through InnerDescription, which creates a
            // description when none exists yet.
            get { return InnerDescription.TextHTML; }
            set { InnerDescription.TextHTML = value; }
        }

        public const string NOTERTF_PROPERTYNAME = "NoteRTF";

        /// <summary>
        /// Holds the info of the InnerDescription.TextRTF property. This is a helper property
        /// </summary>
        [MemberVisibility(Section.GridViewOthers)]
        public string NoteRTF
        {
            // RTF edits on the description come back as "TextRTF" and are traced under
            // NOTERTF_PROPERTYNAME.
            get { return InnerDescription.TextRTF; }
            set { InnerDescription.TextRTF = value; }
        }

        /// <summary>
        /// Holds the info of the InnerDescription property display object 
        /// </summary>
        public const string NOTE_PROPERTYNAME = "Note";

        [PromptName(NOTE_PROPERTYNAME)]
        [MemberVisibility(Section.GridViewOthers)]
        public string Note
        {
            // Plain text view of the same description, shown in the grid under the Note prompt
            // name.
            get { return InnerDescription.Text; }
            set { InnerDescription.Text = value; }
        }

        #endregion

        int IComparable<Document>.CompareTo(Document obj)
        {
            // A non-null instance sorts after null. A null FullName sorts first; two null
            // FullNames compare as equal.
            if (obj == null)
                return 1;

            if (FullName == null)
            {
                return obj.FullName == null ? 0 : -1;
            }

            // string.CompareTo uses the current culture, so the order of paths that differ only in
            // case or accents depends on the culture.
            return FullName.CompareTo(obj.FullName);
        }

        #region ProjectName - Movable

        private string _projectName;

        [MemberVisibility(Section.Administration)]
        public string ProjectName
        {
            get
            {
                // Cached after the first non-null result. If the parent's name comes back null,
                // the lookup runs again on the next read.
                if (_projectName == null)
                {
                    _projectName = GetParentBusinessObjectName();
                }

                return _projectName;
            }
        }

        #endregion

        #region ProjectNumber - Movable

        private string _projectNumber;

        [MemberVisibility(Section.Administration)]
        // ReSharper disable InconsistentNaming
        public string ProjectNumber
            // ReSharper restore InconsistentNaming
        {
            get
            {
                // Cached like ProjectName; a null result is looked up again on the next read.
                if (_projectNumber == null)
                {
                    _projectNumber = GetParentBusinessObjectNumber();
                }

                return _projectNumber;
            }
        }

        #endregion

        #region Project

        public Project Project
        {
            // Null when the parent is missing or is not a Project. Many members here depend on
            // this: favorites, relations, trace, preview path and recipients.
            get { return Parent as Project; }
        }

        #endregion

        #region DefaultLayout

        private static IQDataGridViewDefaultLayout _defaultLayout;

        /// <summary>
        /// Grid layout built once and shared by every document list. It lists the visible default
        /// columns with their widths and the columns to hide.
        /// </summary>
        public static IQDataGridViewDefaultLayout DefaultLayout
        {
            get
            {
                if (_defaultLayout == null)
                {
                    _defaultLayout = new IQDataGridViewDefaultLayout();
                    _defaultLayout.AddDefaultColumn(ISFAVORITE_PROPERTYNAME, 10);
                    _defaultLayout.AddDefaultColumn(DISPLAYNAME_PROPERTYNAME, 100);
                    _defaultLayout.AddDefaultColumn(PROJECTFOLDER_PROPERTYNAME, 100);
                    _defaultLayout.AddDefaultColumn(FILETYPE_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(FILESIZE_PROPERTYNAME, 20);
                    _defaultLayout.AddDefaultColumn(RELATED_OBJECTS, 20);
                    _defaultLayout.AddDefaultColumn(HASRELATED_OBJECTS, 10);
                    _defaultLayout.AddIgnoreColumn(SOURCEFOLDER_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(PATH_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISINTERNETLINK_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(INTERNETLINKPATH_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISSPSDOCUMENT_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISSTANDARDFILE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(DELETEBUTTONIMAGE_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(FILENAME_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(FILEICON_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISREPORT_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISHIDDEN_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(INTERNALPATH_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(ISFILELINK_PROPERTYNAME);
                    _defaultLayout.AddIgnoreColumn(STORAGETYPE_PROPERTYNAME);
                }

                return _defaultLayout;
            }
        }

        #endregion

        #region FormatColumns

        private static IQDataGridViewFormat _formatColumns;

        /// <summary>
        /// Shared column formats built once: sizes as Size, record dates short, file and mail dates
        /// in full, IsFavorite as an editable check box, and DisplayName drawn with FileIcon.
        /// </summary>
        public static IQDataGridViewFormat FormatColumns
        {
            get
            {
                if (_formatColumns == null)
                {
                    _formatColumns = new IQDataGridViewFormat();
                    _formatColumns.AddColumnFormat(FILESIZE_PROPERTYNAME, ColumnFormats.Size);
                    _formatColumns.AddColumnFormat(CREATEDDATE_PROPERTYNAME, ColumnFormats.DateTimeShort);
                    _formatColumns.AddColumnFormat(CHANGEDDATE_PROPERTYNAME, ColumnFormats.DateTimeShort);
                    _formatColumns.AddColumnFormat(FILECHANGEDDATE_PROPERTYNAME, ColumnFormats.DateTimeFull);
                    _formatColumns.AddColumnFormat(FILECREATEDDATE_PROPERTYNAME, ColumnFormats.DateTimeFull);
                    _formatColumns.AddColumnFormat(OUTLOOKRECEIVEDDATE_PROPERTYNAME, ColumnFormats.DateTimeFull);
                    _formatColumns.AddEditorColumn(ISFAVORITE_PROPERTYNAME, EditorTypes.RepositoryItemCheckEdit);
                    _formatColumns.AddEditableColumn(ISFAVORITE_PROPERTYNAME);
                    _formatColumns.AddTextImageColumn(DISPLAYNAME_PROPERTYNAME, FILEICON_PROPERTYNAME);
                }

                return _formatColumns;
            }
        }

        #endregion

        #region ElementType

        /// <summary>
        /// Constant element kind for this record type, shown only on the edit form.
        /// </summary>
        [MemberVisibility(Section.EditForm)]
        public ElementTypes ElementType
        {
            get { return ElementTypes.Document; }
        }

        #endregion

        #region Public properties

        #region Public fields

        private RecipientCollection _recipients;

        #endregion

        /// <summary>
        /// Recipient collection bound to this document, created once and loaded with all recipients
        /// of the current Project. Property changes and deletion report to it.
        /// </summary>
        public RecipientCollection Recipients
        {
            get
            {
                if (_recipients == null)
                {
                    _recipients = new RecipientCollection(this);
                    _recipients.LoadAll(Project);
                }

                return _recipients;
            }
        }

        /// <summary>
        /// After the base state handling, a transition to Deleted tells the recipients the document
        /// was deleted.
        /// </summary>
        protected override void OnStateChanged(BusinessObjectStateChangedEventArgs e)
        {
            base.OnStateChanged(e);

            var newState = e.CurrentState;

            // Handle Deletion of Document
            if (newState == BusinessObjectState.Deleted)
            {
                Recipients.Update(ChangeStates.Deleted);
            }
        }

        #endregion

        /// <summary>
        /// When a deleted document is saved, the project's email relations whose ObjectId equals
        /// this DocumentId are deleted with it.
        /// </summary>
        public override void OnSaving()
        {
            base.OnSaving();

            if (IsDeleted && (Project != null))
            {
                DataModel.Delete(
                    Project.EmailRelations.Where(relation => relation.ObjectId == DocumentId).AsEnumerable());
            }
        }

        #region Latest method

        #region AddBusinessObjectLink
        /// <summary>
        /// Links a business object to this document and returns the relation. An existing relation
        /// for the same object is returned unchanged, and the flags below are not touched in that
        /// case. A new relation is parented to this document's Project and added through
        /// ObjectRelations, whose Inserted handler adds it to the project and the data model.
        /// </summary>
        public DocumentObjectRelation AddBusinessObjectLink(BusinessObject businessObject, IDataModel model = null)
        {
            // A supplied model replaces this document's data model before the lookup, so the
            // relation is stored in that model.
            if (model != null)
                SetDataModel(model);

            var existingRelation = GetObjectRelation(businessObject);
            if (existingRelation != null)
                return existingRelation;

            // always add project as parent, either the same like the document or the parent object
            var docObjRelation = new DocumentObjectRelation(Project, businessObject)
            {
                ObjectId = businessObject.PrimaryKeyValue,
                DocumentId = DocumentId
            };

            if (ProjectId.HasValue)
                docObjRelation.ProjectId = ProjectId.Value;

            // An Action is flagged as having documents. Other ISchedulingPlanning objects drop
            // their cache instead, so their document state is recomputed on the next read.
            if (businessObject is Action)
            {
                ((Action)businessObject).HasDocuments = true;
            }
            else if (businessObject is ISchedulingPlanning)
            {
                ((ISchedulingPlanning)businessObject).ResetCache();
            }
            
            ObjectRelations.Add(docObjRelation);

            return docObjRelation;
        }
        #endregion

        #region RemoveBusinessObjectLink
        /// <summary>
        /// Removes every relation whose ObjectId matches the object and returns the removed
        /// relations. Each removal triggers the Removed handler, which deletes the relation from
        /// the project and the data model.
        /// </summary>
        public List<DocumentObjectRelation> RemoveBusinessObjectLink(BusinessObject businessObject)
        {
            List<DocumentObjectRelation> docObjRelations = new List<DocumentObjectRelation>();

            // The loop runs backwards because Remove shifts later items down; a forward index
            // would skip the item after each removal.
            for (int i = ObjectRelations.Count - 1; i >= 0; i--)
            {
                if (ObjectRelations[i].ObjectId == businessObject.PrimaryKeyValue)
                {
                    DocumentObjectRelation relation = ObjectRelations[i];

                    // The relation is removed only when the list can find it by its
                    // DocumentObjectRelationId.
                    if (ObjectRelations.Contains(relation.DocumentObjectRelationId))
                    {
                        ObjectRelations.Remove(relation);
                       
                        docObjRelations.Add(relation);
                    }
                    // The Action state or Planning cache is refreshed for each matching relation,
                    // whether or not it was removed.
                    if (businessObject is Action)
                    {
                        ((Action)businessObject).UpdateHasDocumentState();
                    }
                    else if (businessObject is Planning)
                    {
                        ((Planning) businessObject).ResetCache();
                    }
                }
            }

            return docObjRelations;
        }

        #endregion

        #region IsRelatedBusinessObject

        internal bool IsRelatedBusinessObject(BusinessObject businessObject)
        {
            return IsRelatedBusinessObject(businessObject.PrimaryKeyValue);
        }

        internal bool IsRelatedBusinessObject(Guid businessObjectId)
        {
            // Matching is by the related object's primary key only.
            return ObjectRelations.Any(relation => relation.ObjectId == businessObjectId);
        }

        #endregion

        #region GetObjectRelation

        internal DocumentObjectRelation GetObjectRelation(BusinessObject buinessObject)
        {
            // Returns the first relation for the object's primary key, or null.
            // AddBusinessObjectLink uses it to avoid duplicates.
            return ObjectRelations.FirstOrDefault(relation => relation.ObjectId == buinessObject.PrimaryKeyValue);
        }

        #endregion

        #endregion

        #region CopyHook

        /// <summary>
        /// Runs during Copy: after the base copy, the relations and the note description of the
        /// source are duplicated onto this new instance.
        /// </summary>
        public override void CopyHook<T>(T sourceObject)
        {
            base.CopyHook(sourceObject);

            CopyRelations(sourceObject as Document);
            CopyDescription(sourceObject as Document);
        }

        /// <summary>
        /// The copied description gets its own id, is wired to OnPropertyValueChanged and is added
        /// to the data model. Reading the source's InnerDescription creates a description on the
        /// source if it had none.
        /// </summary>
        private void CopyDescription(Document sourceDocument)
        {
            // copy description
            _innerDescription = sourceDocument.InnerDescription.Copy<Description>();
            _innerDescription.PropertyValueChanged += OnPropertyValueChanged;
            DataModel.Add(_innerDescription);
            DescriptionId = _innerDescription.DescriptionId;
        }

        private void CopyRelations(Document sourceDocument)
        {
            // Each relation is copied, stamped with this document's id and added through
            // ObjectRelations, so the Inserted handler adds it to the project and the data model.
            foreach (DocumentObjectRelation sourceRelation in sourceDocument.ObjectRelations)
            {
                DocumentObjectRelation currentRelation = sourceRelation.Copy<DocumentObjectRelation>();
                currentRelation.DocumentId = DocumentId;
                // ProjectId and the parent are set inside the loop, so they change only when the
                // source has at least one relation; CopyBusinessObjectAndFile sets ProjectId and
                // the parent again afterwards.
                ProjectId = sourceDocument.ProjectId;
                SetParentBusinessObject(Parent);
                ObjectRelations.Add(currentRelation);
            }
        }

        #endregion

        #region Update File Information

        /// <summary>
        /// Refreshes file dates, size and type. Internet links get fixed values. SPS documents and
        /// documents with an empty FullName are left unchanged. Local files are probed on disk.
        /// </summary>
        public void UpdateFileInfo()
        {
            if (IsInternetLink == true)
            {
                FileCreatedDate = DateTime.Now;
                FileChangedDate = DateTime.Now;
                FileSize = 0;
                FileType = "URL";
            }
            else
            {
                // Without a path there is nothing to probe, so every file property keeps its
                // value.
                if (string.IsNullOrEmpty(FullName))
                    return;
                if (IsSPSDocument != true)
                {
                    try
                    {
                        var finfo = new FileInfo(FullName);
                        // A missing file leaves dates and size unchanged, and FileType keeps its
                        // previous value, for example the "URL" written by Init.
                        if (finfo.Exists)
                        {
                            FileCreatedDate = finfo.CreationTime;
                            FileChangedDate = finfo.LastWriteTime;
                            FileSize = finfo.Length;
                            FileType = FileUtils.GetFileType(finfo.Extension);
                        }

                        // When the extension maps to no type, the localized unknown type text is
                        // used.
                        if (string.IsNullOrEmpty(FileType))
                        {
                            FileType = ResourceManager.GetString("Filetype_Unknown");
                        }
                    }
                    catch
                    {
                        // Any error, such as an invalid path, marks the type as unknown and leaves
                        // the dates and size unchanged.
                        FileType = ResourceManager.GetString("Filetype_Unknown");
                    }
                }
            }
        }

        #endregion
    }
}
