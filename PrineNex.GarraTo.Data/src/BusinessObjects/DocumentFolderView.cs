/*
 * Represents one row of a database view that joins a document folder with its project and with the
 * contacts who created and last changed it. Attributes map the view's columns onto fields and
 * change-notifying properties. Beyond those columns it carries unmapped tree-display state: folder
 * type, display name, object and parent ids, image id. Constructors can set that state directly,
 * or getters derive it lazily from ProjectId, ParentDocumentFolderId and the current contact and
 * then cache it. Documents builds a DocumentView query chosen by the folder type, and
 * ResetDocuments drops the cached list. SearchAndCreateParentDocumentFolder walks a path upward,
 * creating missing DocumentFolder objects that the implicit conversion turns into views.
 */
using System;
using System.Data.Entity;
using System.Diagnostics;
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
	/// <summary>
	/// Folderview class.
	/// </summary>
	[Serializable]
	[DoNotObfuscateType]
	[TableInfo(typeof(DocumentFolderView), false, true)]
	[ViewMetaData(@"
            VIEW $DocumentFolderView$ AS SELECT        
   $DocumentFolder$.$DocumentFolderId$,
   $DocumentFolder$.$ParentDocumentFolderId$,
   $DocumentFolder$.$ProjectId$,
   #ORACLECASTVARCHAR2($DocumentFolder$.$FolderName$)# as $FolderName$,
   #ORACLECASTVARCHAR2($DocumentFolder$.$FolderPath$)# as $FolderPath$,
   $DocumentFolder$.$CreatedDate$, 
   $DocumentFolder$.$CreatedByContactId$,
   $DocumentFolder$.$ChangedDate$,
   $DocumentFolder$.$ChangedByContactId$,
   $Project$.$IsRecycled$, $Project$.$IsArchived$,
   $Project$.$IsRequest$, 
   $Project$.$Name$ AS $ProjectName$,
   $Project$.$Number$ AS $ProjectNumber$,
   $CreatedContact$.$Name$ AS $CreatedByContactDisplayName$, $CreatedContact$.$ImageId$ AS $CreatedByContactImageId$, 
   $ChangedContact$.$Name$ AS $ChangedByContactDisplayName$, $ChangedContact$.$ImageId$ AS $ChangedByContactImageId$, $Project$.$IsSPSDocumentStore$
                FROM $DocumentFolder$ 
                    LEFT OUTER JOIN $Contact$ $CreatedContact$ ON $DocumentFolder$.$CreatedByContactId$ = $CreatedContact$.$ContactId$ 
                    LEFT OUTER JOIN $Contact$ $ChangedContact$ ON $DocumentFolder$.$ChangedByContactId$ = $ChangedContact$.$ContactId$ 
                    LEFT OUTER JOIN $Project$ ON $DocumentFolder$.$ProjectId$ = $Project$.$ProjectId$")]
	public class DocumentFolderView : BusinessObjectBase
	{
		#region Public constants

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string DOCUMENTFOLDERID_PROPERTYNAME = "DocumentFolderId";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string PARENTDOCUMENTFOLDERID_PROPERTYNAME = "ParentDocumentFolderId";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string PROJECTID_PROPERTYNAME = "ProjectId";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string FOLDERNAME_PROPERTYNAME = "FolderName";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string CREATEDDATE_PROPERTYNAME = "CreatedDate";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string CHANGEDDATE_PROPERTYNAME = "ChangedDate";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string ISARCHIVED_PROPERTYNAME = "IsArchived";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string ISREQUEST_PROPERTYNAME = "IsRequest";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string PROJECTNAME_PROPERTYNAME = "ProjectName";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string PROJECTNUMBER_PROPERTYNAME = "ProjectNumber";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string CREATEDBYCONTACTDISPLAYNAME_PROPERTYNAME = "CreatedByContactDisplayName";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string CREATEDBYCONTACTIMAGEID_PROPERTYNAME = "CreatedByContactImageId";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME = "ChangedByContactDisplayName";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string CHANGEDBYCONTACTIMAGEID_PROPERTYNAME = "ChangedByContactImageId";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string FOLDERPATH_PROPERTYNAME = "FolderPath";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string ISSPSDOCUMENTSTORE_PROPERTYNAME = "IsSPSDocumentStore";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string DISPLAYNAME_PROPERTYNAME = "Displayname";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string OBJECTID_PROPERTYNAME = "ObjectId";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string PARENTID_PROPERTYNAME = "ParentId";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string IMAGEID_PROPERTYNAME = "ImageId";

		/// <summary>
		/// The property name as string.
		/// </summary>
		public const string PROJECTNUMBERANDNAME_PROPERTYNAME = "ProjectNumberAndName";
		#endregion

		#region Private fields

		/// <summary>
		/// Key of the view row, bound to the DocumentFolderId column by the PropertyName attribute.
		/// The parameterless constructor seeds it with a fresh Guid, and the two-argument objectId
		/// constructor sets it to that id.
		/// </summary>
		[PropertyName(DOCUMENTFOLDERID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		private System.Guid _documentFolderId;

		/// <summary>
		/// Null marks a top-level folder; both DocumentFolderType and ParentId derive from whether
		/// this has a value.
		/// </summary>
		[PropertyName(PARENTDOCUMENTFOLDERID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private System.Guid? _parentDocumentFolderId;

		/// <summary>
		/// Null means the folder belongs to no project; together with _parentDocumentFolderId it
		/// decides the derived folder type, and it narrows every project-based Documents query.
		/// </summary>
		[PropertyName(PROJECTID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private System.Guid? _projectId;

		[PropertyName(FOLDERNAME_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private string _folderName;

		[PropertyName(CREATEDDATE_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private System.DateTime _createdDate;

		[PropertyName(CREATEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private System.Guid _createdByContactId;

		[PropertyName(CHANGEDDATE_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private System.DateTime _changedDate;

		[PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private System.Guid _changedByContactId;

		/// <summary>
		/// The Project columns reach the view through a LEFT OUTER JOIN, so these fields are
		/// nullable and stay null for folders whose ProjectId matches no project row.
		/// </summary>
		[PropertyName(ISRECYCLED_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isRecycled;

		[PropertyName(ISARCHIVED_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isArchived;

		[PropertyName(ISREQUEST_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isRequest;

		[PropertyName(PROJECTNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _projectName;

		[PropertyName(PROJECTNUMBER_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _projectNumber;

		/// <summary>
		/// The creator and changer columns come from two separate LEFT OUTER JOINs on Contact, so
		/// each name and image id is null when its contact id matches no contact.
		/// </summary>
		[PropertyName(CREATEDBYCONTACTDISPLAYNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _createdByContactDisplayName;

		[PropertyName(CREATEDBYCONTACTIMAGEID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private System.Guid? _createdByContactImageId;

		[PropertyName(CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private string _changedByContactDisplayName;

		[PropertyName(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private System.Guid? _changedByContactImageId;

		/// <summary>
		/// Compared, trimmed of slashes and lower-cased, by SearchAndCreateParentDocumentFolder,
		/// and handed to the shell by Open.
		/// </summary>
		[PropertyName(FOLDERPATH_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		private string _folderPath;

		[PropertyName(ISSPSDOCUMENTSTORE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		private bool? _isSPSDocumentStore;
		#endregion

		#region Public MetaData

		/// <summary>
		/// Every mapped property follows the same setter protocol. When the object is attached and
		/// the value really differs, a Changing event is raised first, and a handler may set Cancel
		/// to keep the old value. The field is then written and a Changed event raised. When
		/// detached, or when the value is equal, the field is written with no events. This setter
		/// is private, so only code inside this class, such as the implicit conversion, can change
		/// the key.
		/// </summary>
		[FieldName("_documentFolderId")]
		[PromptName(DOCUMENTFOLDERID_PROPERTYNAME)]
		[ColumnInfo(true, false)]
		public virtual System.Guid DocumentFolderId
		{
			get
			{
				return _documentFolderId;
			}
			private set
			{
				var oldValue = _documentFolderId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTFOLDERID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					// Returning here leaves the field untouched and also skips the Changed event,
					// so listeners never see a vetoed change.
					if (eventArgs.Cancel)
						return;
				}
				// Written only after the veto check, so a Changed handler already reads the new
				// value through the getter.
				_documentFolderId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTFOLDERID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// Changing the parent does not clear a DocumentFolderType or ParentId that has already
		/// been cached. Either one keeps the value derived from the old parent until it is set
		/// explicitly.
		/// </summary>
		[FieldName("_parentDocumentFolderId")]
		[PromptName(PARENTDOCUMENTFOLDERID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual System.Guid? ParentDocumentFolderId
		{
			get
			{
				return _parentDocumentFolderId;
			}
			set
			{
				var oldValue = _parentDocumentFolderId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PARENTDOCUMENTFOLDERID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_parentDocumentFolderId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PARENTDOCUMENTFOLDERID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// A new ProjectId is not reflected in an already cached DocumentFolderType, Displayname or
		/// ImageId. A Documents query built after ResetDocuments does use it.
		/// </summary>
		[FieldName("_projectId")]
		[PromptName(PROJECTID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual System.Guid? ProjectId
		{
			get
			{
				return _projectId;
			}
			set
			{
				var oldValue = _projectId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_projectId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// FolderName feeds Displayname only while _displayname is still null. After the first
		/// Displayname read, renaming here leaves the displayed text unchanged unless Displayname
		/// is reset too.
		/// </summary>
		[FieldName("_folderName")]
		[PromptName(FOLDERNAME_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual string FolderName
		{
			get
			{
				return _folderName;
			}
			set
			{
				var oldValue = _folderName;
				// For strings, != compares contents, so assigning an equal but distinct string
				// instance raises no events.
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(FOLDERNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_folderName = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(FOLDERNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_createdDate")]
		[PromptName(CREATEDDATE_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual System.DateTime CreatedDate
		{
			get
			{
				return _createdDate;
			}
			set
			{
				var oldValue = _createdDate;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_createdDate = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// Compared with the current contact's id by Displayname and ImageId to single out the
		/// user's own top-level folder outside any project.
		/// </summary>
		[FieldName("_createdByContactId")]
		[PromptName(CREATEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual System.Guid CreatedByContactId
		{
			get
			{
				return _createdByContactId;
			}
			set
			{
				var oldValue = _createdByContactId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_createdByContactId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// DateTime equality compares ticks only, so two values with equal ticks but different Kind
		/// count as unchanged and raise no events.
		/// </summary>
		[FieldName("_changedDate")]
		[PromptName(CHANGEDDATE_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual System.DateTime ChangedDate
		{
			get
			{
				return _changedDate;
			}
			set
			{
				var oldValue = _changedDate;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_changedDate = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_changedByContactId")]
		[PromptName(CHANGEDBYCONTACTID_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual System.Guid ChangedByContactId
		{
			get
			{
				return _changedByContactId;
			}
			set
			{
				var oldValue = _changedByContactId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_changedByContactId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// With bool?, the lifted != treats null and false as different, so changing null to false
		/// on an attached object raises both events.
		/// </summary>
		[FieldName("_isRecycled")]
		[PromptName(ISRECYCLED_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual bool? IsRecycled
		{
			get
			{
				return _isRecycled;
			}
			set
			{
				var oldValue = _isRecycled;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_isRecycled = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_isArchived")]
		[PromptName(ISARCHIVED_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual bool? IsArchived
		{
			get
			{
				return _isArchived;
			}
			set
			{
				var oldValue = _isArchived;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_isArchived = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_isRequest")]
		[PromptName(ISREQUEST_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual bool? IsRequest
		{
			get
			{
				return _isRequest;
			}
			set
			{
				var oldValue = _isRequest;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_isRequest = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// Once ProjectNumberAndName has built its combined string, changes here are no longer
		/// reflected in it.
		/// </summary>
		[FieldName("_projectName")]
		[PromptName(PROJECTNAME_PROPERTYNAME)]
		[ColumnInfo(false, true, 255)]
		public virtual string ProjectName
		{
			get
			{
				return _projectName;
			}
			set
			{
				var oldValue = _projectName;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_projectName = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// First part of ProjectNumberAndName, which caches the combination on first read.
		/// </summary>
		[FieldName("_projectNumber")]
		[PromptName(PROJECTNUMBER_PROPERTYNAME)]
		[ColumnInfo(false, true, 50)]
		public virtual string ProjectNumber
		{
			get
			{
				return _projectNumber;
			}
			set
			{
				var oldValue = _projectNumber;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_projectNumber = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNUMBER_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_createdByContactDisplayName")]
		[PromptName(CREATEDBYCONTACTDISPLAYNAME_PROPERTYNAME)]
		[ColumnInfo(false, true, 255)]
		public virtual string CreatedByContactDisplayName
		{
			get
			{
				return _createdByContactDisplayName;
			}
			set
			{
				var oldValue = _createdByContactDisplayName;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_createdByContactDisplayName = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_createdByContactImageId")]
		[PromptName(CREATEDBYCONTACTIMAGEID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual System.Guid? CreatedByContactImageId
		{
			get
			{
				return _createdByContactImageId;
			}
			set
			{
				var oldValue = _createdByContactImageId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CREATEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_createdByContactImageId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CREATEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_changedByContactDisplayName")]
		[PromptName(CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME)]
		[ColumnInfo(false, true, 255)]
		public virtual string ChangedByContactDisplayName
		{
			get
			{
				return _changedByContactDisplayName;
			}
			set
			{
				var oldValue = _changedByContactDisplayName;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_changedByContactDisplayName = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		[FieldName("_changedByContactImageId")]
		[PromptName(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual System.Guid? ChangedByContactImageId
		{
			get
			{
				return _changedByContactImageId;
			}
			set
			{
				var oldValue = _changedByContactImageId;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_changedByContactImageId = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// New paths are built by appending to a parent's FolderPath when folders are created, so
		/// changing a folder's path here does not alter paths already stored on its children.
		/// </summary>
		[FieldName("_folderPath")]
		[PromptName(FOLDERPATH_PROPERTYNAME)]
		[ColumnInfo(false, false)]
		public virtual string FolderPath
		{
			get
			{
				return _folderPath;
			}
			set
			{
				var oldValue = _folderPath;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(FOLDERPATH_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_folderPath = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(FOLDERPATH_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}

		/// <summary>
		/// Nullable because it comes from the joined Project row; nothing in this class reads it.
		/// </summary>
		[FieldName("_isSPSDocumentStore")]
		[PromptName(ISSPSDOCUMENTSTORE_PROPERTYNAME)]
		[ColumnInfo(false, true)]
		public virtual bool? IsSPSDocumentStore
		{
			get
			{
				return _isSPSDocumentStore;
			}
			set
			{
				var oldValue = _isSPSDocumentStore;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangingEventArgs(ISSPSDOCUMENTSTORE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanging(eventArgs);
					if (eventArgs.Cancel)
						return;
				}
				_isSPSDocumentStore = value;
				if (IsAttached && oldValue != value)
				{
					var eventArgs = new BusinessObjectPropertyValueChangedEventArgs(ISSPSDOCUMENTSTORE_PROPERTYNAME, oldValue, value);
					OnPropertyValueChanged(eventArgs);
				}
			}
		}
		#endregion

		#region Private constants
		/// <summary>
		/// Resource keys looked up through ResourceManager by Displayname. The first two label the
		/// current user's own top-level non-project folder, chosen by whether the connection is
		/// Azure; the third labels a project's root folder.
		/// </summary>
		private const string FREEDOCUMENTS_RESOURCEKEY = "OutlookDocumentUserControl.tlProjectFolderTree.FreeDocuments";
		private const string PRIVATELINKS_RESOURCEKEY = "OutlookDocumentUserControl.tlProjectFolderTree.PrivateLinks";
		private const string ROOT_RESOURCEKEY = "OutlookDocumentUserControl.tlProjectFolderTree.Root";
		#endregion

		#region Private variables

		/// <summary>
		/// Combined string of project number and name
		/// </summary>
		private string _projectNumberAndName;

		/// <summary>
		/// Unmapped tree-display state; each value is either set by a constructor or filled lazily
		/// from the mapped columns on first read, and then kept.
		/// </summary>
		private DocumentFolderType? _documentFolderType;
		private string _displayname;
		private Guid? _objectId;
		private Guid? _parentId;
		private Guid? _projectFolderId;
		private int? _imageId;
		/// <summary>
		/// Shared by all instances and built once, on the first access of TreeListDefaultLayout.
		/// </summary>
		private static IQDataGridViewDefaultLayout _treelistDefaultLayout = null;
		#endregion

		#region Constructor
		/// <summary>
		/// Summary for DocumentFolderView.
		/// </summary>
		public DocumentFolderView()
		{
			// Gives every new instance a distinct key before any property is read; ObjectId later
			// falls back to this value.
			_documentFolderId = System.Guid.NewGuid();
		}

		/// <summary>
		/// Special constructor for all object who are aggregrated or in a 1:1 relationship
		/// </summary>
		/// <param name="parent"></param>
		public DocumentFolderView(BusinessObject parent)
			: this()
		{
			// Runs after the parameterless constructor, so the fresh key already exists when the
			// parent link is made.
			SetParentBusinessObject(parent);
		}
		#endregion

		#region Serializable
		/// <summary>
		/// Special constructor for deserialization
		/// </summary>
		/// <param name="info">Serilization info</param>
		/// <param name="context">Streaming context</param>
		public DocumentFolderView(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Sets ObjectState to Clean after the base constructor has restored the serialized
			// data.
			ObjectState = BusinessObjectState.Clean;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Used to get loader instance to query for DocumentFolderView objects
		/// </summary>
		public static BusinessObjectDataLoader<DocumentFolderView> GetLoader()
		{
			// Creates a new GarraToPMModel on each call and returns its loader for this type, so
			// separate calls do not share a model.
			return new GarraToPMModel().GetLoader<DocumentFolderView>();
		}
		#endregion

		#region Public constructors

		/// <summary>
		/// Instantiates a new DocumentFolder with a specified displayname and type.
		/// </summary>
		/// <param name="displayname"></param>
		/// <param name="documentFolderType"></param>
		/// <param name="imageId"></param>
		public DocumentFolderView(string displayname, DocumentFolderType documentFolderType, int imageId)
			: this(System.Guid.NewGuid(), displayname, documentFolderType, imageId)
		{
		}

		/// <summary>
		/// Instantiates a new DocumentFolder with a specified displayname.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="displayname"></param>
		public DocumentFolderView(System.Guid objectId, string displayname)
		{
			// ObjectId and DocumentFolderId both become objectId. Type and image stay unset and
			// are derived on their first read.
			this._objectId = objectId;
			this._documentFolderId = objectId;
			this._displayname = displayname;
		}

		/// <summary>
		/// Instantiates a new DocumentFolder with a specified displayname and type.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="displayname"></param>
		/// <param name="documentFolderType"></param>
		/// <param name="imageId"></param>
		public DocumentFolderView(System.Guid objectId, string displayname,
								DocumentFolderType documentFolderType, int imageId)
		{
			// Presetting type and image stops the DocumentFolderType and ImageId getters from
			// deriving them from ProjectId, ParentDocumentFolderId and the current contact.
			this._objectId = objectId;
			this._documentFolderType = documentFolderType;
			this._displayname = displayname;
			this._imageId = imageId;
		}

		/// <summary>
		/// Instantiates a new DocumentFolder with a specified displayname and type.
		/// </summary>
		/// <param name="displayname"></param>
		/// <param name="documentFolderType"></param>
		/// <param name="imageId"></param>
		/// <param name="projectName"></param>
		/// <param name="parent"></param>
		public DocumentFolderView(string displayname, DocumentFolderType documentFolderType, int imageId, string projectName, System.Guid parent)
			: this(displayname, documentFolderType, imageId)
		{
			// Fields are written directly, bypassing the setters, so no change events fire during
			// construction. Because _parentId is set here, ParentId never falls back to
			// ParentDocumentFolderId.
			_projectName = projectName;
			_parentId = parent;
		}

		/// <summary>
		/// Instantiates a new DocumentFolder with a specified displayname and type.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="displayname"></param>
		/// <param name="documentFolderType"></param>
		/// <param name="imageId"></param>
		/// <param name="projectName"></param>
		/// <param name="parent"></param>
		public DocumentFolderView(System.Guid objectId, string displayname, DocumentFolderType documentFolderType, int imageId, string projectName, System.Guid parent)
			: this(objectId, displayname, documentFolderType, imageId)
		{
			_projectName = projectName;
			_parentId = parent;
		}

		/// <summary>
		/// Instantiates a new DocumentFolder with a specified displayname and type.
		/// </summary>
		/// <param name="displayname"></param>
		/// <param name="documentFolderType"></param>
		/// <param name="imageId"></param>
		/// <param name="projectName"></param>
		/// <param name="parent"></param>
		/// <param name="projectId"></param>
		public DocumentFolderView(string displayname, DocumentFolderType documentFolderType, int imageId, string projectName, System.Guid parent, System.Guid? projectId)
			: this(displayname, documentFolderType, imageId, projectName, parent)
		{
			// Chained through the five-argument overload, so name, type, image, project name and
			// parent are already set; only the project id is added.
			_projectId = projectId;
		}

		/// <summary>
		/// Instantiates a new DocumentFolder with a specified displayname and type.
		/// </summary>
		/// <param name="objectId"></param>
		/// <param name="displayname"></param>
		/// <param name="documentFolderType"></param>
		/// <param name="imageId"></param>
		/// <param name="projectName"></param>
		/// <param name="parent"></param>
		/// <param name="projectId"></param>
		public DocumentFolderView(System.Guid objectId, string displayname, DocumentFolderType documentFolderType, int imageId, string projectName, System.Guid parent, System.Guid? projectId)
			: this(objectId, displayname, documentFolderType, imageId, projectName, parent)
		{
			// Same chaining as the overload without objectId, except that ObjectId comes from the
			// argument instead of a new Guid.
			_projectId = projectId;
		}
		#endregion

		#region Public properties

		/// <summary>
		/// Passende erweiterte Eigenschaft
		/// </summary>
		public DocumentFolderType? DocumentFolderType
		{
			get
			{
				// Derived once and cached. With no project, a parent gives PrivateLinkFolder and
				// no parent gives PrivateLinkRootFolder. With a project, no parent gives
				// ProjectRootFolder and a parent gives Folder. For example, ProjectId set and
				// ParentDocumentFolderId null yields ProjectRootFolder. AllFavorites,
				// ProjectFolder, AllDocuments and ProjectFavorites are never derived; they only
				// arrive through a constructor, this setter or the DocumentFolder conversion.
				if (!_documentFolderType.HasValue)
				{
					if (!ProjectId.HasValue && ParentDocumentFolderId.HasValue)
					{
						_documentFolderType = Data.BusinessObjects.DocumentFolderType.PrivateLinkFolder;
					}
					else if (!ProjectId.HasValue && !ParentDocumentFolderId.HasValue)
					{
						_documentFolderType = Data.BusinessObjects.DocumentFolderType.PrivateLinkRootFolder;
					}
					else if (ProjectId.HasValue && !ParentDocumentFolderId.HasValue)
					{
						_documentFolderType = BusinessObjects.DocumentFolderType.ProjectRootFolder;
					}
					else
					{
						_documentFolderType = Data.BusinessObjects.DocumentFolderType.Folder;
					}
				}

				// Every branch above assigns the field, so .Value cannot throw here and a read
				// never yields null.
				return _documentFolderType.Value;
			}
			set
			{
				// Assigning null makes the next read derive the type again from the current ids.
				_documentFolderType = value;
			}
		}

		/// <summary>
		/// Gets and sets the name to be displayed with this project folder view's type and format applied.
		/// </summary>
		[PromptName(DISPLAYNAME_PROPERTYNAME)]
		public string Displayname
		{
			get
			{
				// Computed once and cached in _displayname; a constructor or the setter can
				// pre-empt the whole derivation.
				if (_displayname == null)
				{
					// The user's own top-level folder outside any project gets a fixed resource
					// string instead of its folder name. This test needs Contact.CurrentContact to
					// be available.
					if (!ProjectId.HasValue && CreatedByContactId == Contact.CurrentContact.ContactId && !ParentDocumentFolderId.HasValue)
					{
						// Which of the two resource strings is used depends only on whether the
						// current model connection is Azure.
						if (GarraToPMModelConnection.Current.IsAzure)
							_displayname = ResourceManager.GetString(FREEDOCUMENTS_RESOURCEKEY);
						else
							_displayname = ResourceManager.GetString(PRIVATELINKS_RESOURCEKEY);
					}
					else if (DocumentFolderType == Data.BusinessObjects.DocumentFolderType.ProjectRootFolder)
					{
						// Reading DocumentFolderType here also caches the derived type as a side
						// effect.
						_displayname = ResourceManager.GetString(ROOT_RESOURCEKEY);
					}
					else if (_displayname == null && FolderName != null)
					{
						// Any other folder shows its stored name.
						_displayname = FolderName;
					}
					else
					{
						// The empty string is returned without caching it, so a later read
						// re-evaluates once FolderName or the ids are filled in.
						return string.Empty;
					}
				}

				return _displayname;
			}
			// Assigning null lets the next read derive the name again; any other value is shown as
			// given.
			set { _displayname = value; }
		}

		/// <summary>
		/// Passende erweiterte Eigenschaft
		/// </summary>
		public Guid ObjectId
		{
			get
			{
				// Falls back to DocumentFolderId on the first read and caches it. Constructors
				// that take objectId set it up front, and there is no setter.
				if (!_objectId.HasValue)
				{
					_objectId = DocumentFolderId;
				}

				return _objectId.Value;
			}
		}

		/// <summary>
		/// Passende erweiterte Eigenschaft
		/// </summary>
		public Guid? ParentId
		{
			get
			{
				// While ParentDocumentFolderId is null, _parentId stays null and the check repeats
				// on each read, so a parent assigned later is still picked up. Once non-null, the
				// value is fixed unless the setter changes it.
				if (!_parentId.HasValue)
				{
					if (ParentDocumentFolderId.HasValue)
						_parentId = ParentDocumentFolderId.Value;
				}

				return _parentId;
			}
			// Setting null makes the next read fall back to ParentDocumentFolderId again.
			set { _parentId = value; }
		}

		/// <summary>
		/// Gets and sets the ID of the project folder the documents of this project folder view refer to, 
		/// if different from the underlying DocumentFolder's ProjectFolderId.
		/// </summary>
		public Guid? ProjectFolderId
		{
			// Read only by the ProjectFolder branch of Documents, where a null value produces an
			// empty list.
			get { return _projectFolderId; }
			set { _projectFolderId = value; }
		}

		/// <summary>
		/// Passende erweiterte Eigenschaft
		/// </summary>
		public int ImageId
		{
			get
			{
				// Cached on first read unless a constructor preset it. The value 2 goes to the
				// current contact's own top-level non-project folder, the same test Displayname
				// uses; every other folder gets 0.
				if (!_imageId.HasValue)
				{
					if (!ProjectId.HasValue && CreatedByContactId == Contact.CurrentContact.ContactId &&
						!ParentDocumentFolderId.HasValue)
						_imageId = 2;
					else
						_imageId = 0;
				}
				return _imageId.Value;
			}
		}

		/// <summary>
		/// Combined string of project number and name
		/// </summary>
		[PromptName(PROJECTNUMBERANDNAME_PROPERTYNAME, PROJECTNUMBERANDNAME_PROPERTYNAME)]
		public string ProjectNumberAndName
		{
			get
			{
				// Built once from ProjectNumber and ProjectName. Null parts concatenate as empty,
				// so a folder with neither gives " - ", while "P-17" and "Tower" give "P-17 -
				// Tower".
				if (_projectNumberAndName == null)
					_projectNumberAndName = ProjectNumber + " - " + ProjectName;
				return _projectNumberAndName;
			}
		}

		/// <summary>
		/// Cached result of Documents; ResetDocuments clears it so the next read builds a fresh
		/// query.
		/// </summary>
		private BusinessObjectList<DocumentView> _documents;

		/// <summary>
		/// Return the containing documents
		/// </summary>
		public BusinessObjectList<DocumentView> Documents
		{
			get
			{
				// Each branch selects DocumentView rows according to the folder type and
				// eager-loads each document's DocumentFolder.
				if (_documents == null)
				{
					//All Favorites
					if (DocumentFolderType == Data.BusinessObjects.DocumentFolderType.AllFavorites)
					{
						// Starts from the documents the model's query reports as accessible. It
						// keeps only those whose project is neither archived, recycled nor a
						// request, treating null as false.
						var queryable =
							((GarraToPMModel)DataModel).Query.GetAccessibleDocumentsFromView().Where(
								project =>
									(project.IsArchived == null || project.IsArchived == false) &&
								   (project.IsRecycled == null || project.IsRecycled == false) &&
								   (project.IsRequest == null || project.IsRequest == false));

						// Limited to the current contact's favorites. The inner join keeps each
						// document whose DocumentId matches a favorite's BusinessObjectId, so a
						// document with two such favorite rows appears twice.
						var favoriteQueryable = DataModel.GetQueryable<Favorite>().Where(favorite => favorite.CreatedByContactId == Contact.CurrentContact.ContactId);

						queryable = queryable.Join(
							favoriteQueryable,
							documents => documents.DocumentId,
							favorites => favorites.BusinessObjectId,
							(documents, favorites) => documents);

						queryable = queryable.Include(d => d.DocumentFolder);

						return new BusinessObjectList<DocumentView>(queryable);
					}
					else if (DocumentFolderType == Data.BusinessObjects.DocumentFolderType.ProjectFolder)
					{
						// Lists documents in the separately set ProjectFolderId within this view's
						// ProjectId; without a ProjectFolderId the list is empty.
						if (ProjectFolderId.HasValue)
						{
							var queryable =
							DataModel.GetQueryable<DocumentView>().Where(
							   document => document.DocumentFolderId == ProjectFolderId && document.ProjectId == ProjectId);

							queryable = queryable.Include(p => p.DocumentFolder);

							_documents = new BusinessObjectList<DocumentView>(queryable);
						}
						else
						{
							_documents = new BusinessObjectList<DocumentView>();
						}
					}
					else if (DocumentFolderType == Data.BusinessObjects.DocumentFolderType.AllDocuments)
					{
						// Every document of the project, regardless of which folder holds it.
						var queryable =
						DataModel.GetQueryable<DocumentView>().Where(
						document => document.ProjectId == ProjectId);
						queryable = queryable.Include(p => p.DocumentFolder);


						_documents = new BusinessObjectList<DocumentView>(queryable);
					}
					else if (DocumentFolderType == Data.BusinessObjects.DocumentFolderType.ProjectFavorites)
					{
						// Same project filter as AllDocuments, then narrowed to the current
						// contact's favorites by the same join as the AllFavorites branch.
						var queryable =
							DataModel.GetQueryable<DocumentView>().Where(
								document => document.ProjectId == ProjectId);
						queryable = queryable.Include(p => p.DocumentFolder);

						var favoriteQueryable = DataModel.GetQueryable<Favorite>().Where(favorite => favorite.CreatedByContactId == Contact.CurrentContact.ContactId);

						queryable = queryable.Join(
							favoriteQueryable,
							documents => documents.DocumentId,
							favorites => favorites.BusinessObjectId,
							(documents, favorites) => documents);

						queryable = queryable.Include(p => p.DocumentFolder);

						return new BusinessObjectList<DocumentView>(queryable);
					}
					else
					{ 
						// The fallback for ordinary, root and private folders: documents whose
						// folder id equals this folder's key and whose project matches.
						var queryable = DataModel.GetQueryable<DocumentView>().Where(
						document => document.DocumentFolderId == DocumentFolderId && document.ProjectId == ProjectId);

						queryable = queryable.Include(p => p.DocumentFolder);

						// In the Outlook application, only documents with no storage type or with
						// the IISServer storage type are kept.
						if (AppConfig.Application == AppKeys.Outlook)
						{
							queryable = queryable.Where(document => document.StorageType == null || document.StorageType == (byte)StorageTypes.IISServer);
						}

						_documents = new BusinessObjectList<DocumentView>(queryable);
					}
				}

				return _documents;
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Returns the query for a project folder's permissions.
		/// </summary>
		/// <returns></returns>
		public System.Linq.IQueryable<ProjectRolePermissionView> GetPermissionQuery()
		{
			// Filters only by the current contact's id, so every folder instance returns the same
			// query.
			return
				DataModel.GetQueryable<ProjectRolePermissionView>().Where(
					permission => permission.ContactId == Contact.CurrentContact.ContactId);
		}

		/// <summary>
		/// Returns the default DataGrid's layout.
		/// </summary>
		public static IQDataGridViewDefaultLayout TreeListDefaultLayout
		{
			get
			{
				// Built on first access with a single default column bound to the Displayname
				// property, then shared by all later callers.
				if (_treelistDefaultLayout == null)
				{
					_treelistDefaultLayout = new IQDataGridViewDefaultLayout();
					_treelistDefaultLayout.AddDefaultColumn(DISPLAYNAME_PROPERTYNAME);
				}

				return _treelistDefaultLayout;
			}
		}

		/// <summary>
		/// Provides a folder view for a specified project. 
		/// The returned folder view refers to a folder named as specified in fullName 
		/// in a set created from the given project's documents.
		/// Missing document folders referred to in fullName will be created.
		/// </summary>
		/// <param name="fullName">A string referring to the folder to be represented by the folder view.</param>
		/// <param name="projectId">The ID of the project to create the folder view's items from.</param>
		/// <param name="folders">A list of folders to search in for a folder with a folder name equal to fullName. Missing folders will be created and added.</param>
		/// <param name="projectDocumentFolder">The folder represented by the document folder view.</param>
		/// <param name="isSps">Projekt ist ein Sharepoint-Projekt</param>
		/// <returns>The folder view referring to the specified project's folder object fullName.</returns>
		public static DocumentFolderView SearchAndCreateParentDocumentFolder(GarraToPMModel datamodel, string fullName, Guid? projectId, BusinessObjectList<DocumentFolderView> folders, string projectDocumentFolder, bool isSps, bool isFolderPath = false)
		{
			// Resolves a path to a folder view by recursing upward. It first looks for an existing
			// folder with a matching path in the same project. If none matches, it creates a
			// DocumentFolder for the last segment, first resolving or creating that folder's
			// parent through a recursive call with isFolderPath true.
			DocumentFolderView targetDocumentFolder;

			// With isFolderPath, fullName itself is the folder path; otherwise fullName names a
			// file and its parent from FileUtils.GetParent is sought. Both sides lose leading and
			// trailing '/' and '\\' and are lower-cased, so "/Docs/Sub/" matches "docs/sub", but
			// inner separators are not unified, so "docs\sub" does not. AllDocuments and
			// ProjectFavorites entries are skipped, and the first match wins.
			if (isFolderPath)
				targetDocumentFolder = folders.Where(element => element.FolderPath != null && element.FolderPath.Trim(new[] { '/', '\\' }).ToLower() == fullName.Trim(new[] { '/', '\\' }).ToLower()
					&& element.ProjectId == projectId
					&& element.DocumentFolderType != Data.BusinessObjects.DocumentFolderType.ProjectFavorites
					&& element.DocumentFolderType != Data.BusinessObjects.DocumentFolderType.AllDocuments).FirstOrDefault();
			else
				targetDocumentFolder =
					folders.Where(element => element.FolderPath != null && element.FolderPath.Trim(new[] { '/', '\\' }).ToLower() == FileUtils.GetParent(fullName).Trim(new[] { '/', '\\' }).ToLower()
						 && element.ProjectId == projectId
						 && element.DocumentFolderType != Data.BusinessObjects.DocumentFolderType.ProjectFavorites
						 && element.DocumentFolderType != Data.BusinessObjects.DocumentFolderType.AllDocuments).FirstOrDefault();

			if (targetDocumentFolder == null)
			{
				var documentFolder = new DocumentFolder();
				// The new folder belongs to the same project that the lookup was restricted to.
				documentFolder.ProjectId = projectId;

				DocumentFolderView parentDocumentFolder;
				if (isFolderPath)
				{
					// Named after the last path segment; the parent is resolved from the rest of
					// the path, and each missing level is created as the recursion returns.
					documentFolder.FolderName = documentFolder.Displayname = FileUtils.GetFolderName(fullName);
					parentDocumentFolder = SearchAndCreateParentDocumentFolder(datamodel, FileUtils.GetParent(fullName), projectId, folders, projectDocumentFolder, isSps, true);
				}
				else
				{
					// In file mode both steps move one level higher, so the file name itself never
					// becomes a folder.
					documentFolder.FolderName = documentFolder.Displayname = FileUtils.GetFolderName(FileUtils.GetParent(fullName));
					parentDocumentFolder = SearchAndCreateParentDocumentFolder(datamodel, FileUtils.GetParent(FileUtils.GetParent(fullName)), projectId, folders, projectDocumentFolder, isSps, true);
				}

				// The parent has been resolved before this point, so its id and path are
				// available. The child's path is the parent's path extended by
				// FileUtils.AppendPath, with isSps passed through.
				documentFolder.ParentDocumentFolderId = parentDocumentFolder.DocumentFolderId;
				documentFolder.FolderPath = FileUtils.AppendPath(parentDocumentFolder.FolderPath, documentFolder.FolderName, isSps);

				// Adding the DocumentFolder to folders converts it to a view through the implicit
				// operator, copying FolderPath. Later lookups in the same list, including sibling
				// lookups in the same run, therefore find it instead of creating it again.
				// datamodel.Add registers the DocumentFolder itself with the model.
				folders.Add(documentFolder);
				datamodel.Add(documentFolder);

				// The return also passes through the implicit conversion, yielding a separate view
				// object from the one added to folders; both carry the same DocumentFolderId.
				return documentFolder;
			}

			return targetDocumentFolder;
		}

		/// <summary>
		/// Opens a project folder.
		/// </summary>
		public void Open()
		{
			// Hands FolderPath to Process.Start, which lets the operating system shell open it.
			Process.Start(FolderPath);
		}

		public override string ToString()
		{
			// Reading both properties can trigger their lazy derivation; a root folder, for
			// example, prints its resource text followed by its ObjectId Guid.
			return Displayname + " " + ObjectId;
		}

		/// <summary>
		/// Resets the folder view's Documents collection.
		/// </summary>
		public void ResetDocuments()
		{
			// Only the cached Documents list is dropped; derived values such as Displayname and
			// DocumentFolderType stay cached.
			_documents = null;
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Erstellt eine instanz der DocumentFolderView-Klasse anhand eines DocumentFolder
		/// </summary>
		/// <param name="documentFolder">Der Ausgangsprojektordner</param>
		/// <returns>Die erstellte instanz</returns>
		public static implicit operator DocumentFolderView(DocumentFolder documentFolder)
		{
			// Copies key, project, name, path, parent, creator and type through the property
			// setters, which raise change events only if the new view counts as attached. Dates,
			// the changer and the joined project and contact columns keep their defaults. When the
			// source supplies a type, the view uses it instead of deriving one from the ids.
			return new DocumentFolderView
			{
				DocumentFolderId = documentFolder.DocumentFolderId,
				ProjectId = documentFolder.ProjectId,
				FolderName = documentFolder.FolderName,
				FolderPath = documentFolder.FolderPath,
				ParentDocumentFolderId = documentFolder.ParentDocumentFolderId,
				CreatedByContactId = documentFolder.CreatedByContactId,
				DocumentFolderType = documentFolder.DocumentFolderType
			};
		}
		#endregion
	}
}
