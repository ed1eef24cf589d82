/*
 * Represents one row of per-user permission switches, keyed by a Guid and tied to a user through a
 * SID string, with name and icon lookups built on top. Each column pairs a private field with a
 * property whose setter does three things while the object is attached and the value really
 * changes: it raises a cancellable Changing notification, stores the value, then raises Changed.
 * Init hooks the object's own events, so a UserSid change drops the cached name and a move into
 * Deleted also deletes the Authentication for the same SID. Contact, Authentication and UserName
 * are lazy caches keyed on UserSid, and Resolve runs BeginLoadUserName through IQAppDomain, which
 * tries the directory, then local WMI accounts, then the contact or raw SID, before raising
 * Resolved. Static helpers find administrators and test a list for a SID, while
 * EnableAllPermissions and DisableAllPermissions flip every bool column through reflection.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.DirectoryServices;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Exceptions;
using PrineNex.Common.Security;
using PrineNex.Common.Threading;
using PrineNex.GarraTo.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Resources;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Serializable works together with the (SerializationInfo, StreamingContext) constructor
    /// below. Every persisted value follows the same three-part layout: a public name constant, a
    /// private field with PropertyName and ColumnInfo, and a public property with FieldName,
    /// PromptName and ColumnInfo. Each property's FieldName repeats its backing field's name as a
    /// plain string, so renaming a field without editing that string leaves the two out of step.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(UserPermission), true)]
    public class UserPermission : BusinessObjectBase
    {
        /// <summary>
        /// This constant feeds the field's PropertyName, the property's PromptName and both
        /// change-event argument objects, so every listener sees the key under exactly this text.
        /// </summary>
        public const string USERPERMISSIONID_PROPERTYNAME = "UserPermissionId";
        /// <summary>
        /// The field-level ColumnInfo mirrors the property's: primary key, not null.
        /// SetAllPermissions looks only at bool properties, so this Guid key is never touched by
        /// it.
        /// </summary>
        [PropertyName(USERPERMISSIONID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: true, allowDbNull: false)]
        private Guid _userPermissionId;

        /// <summary>
        /// Contact, Authentication, GetAllAdministrators and ExistUserSid all match rows through
        /// this value. UserPermission_PropertyValueChanged compares incoming event names against
        /// this constant to decide whether to drop the cached name.
        /// </summary>
        public const string USERSID_PROPERTYNAME = "UserSid";
        /// <summary>
        /// Only the property's ColumnInfo gives the 255-character size; this field's copy states
        /// just the key and null rules.
        /// </summary>
        [PropertyName(USERSID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private string _userSid;

        /// <summary>
        /// Like every bool column in this class, the field holds false in a new instance, because
        /// the parameterless constructor assigns only the key. The column itself is mapped as not
        /// null.
        /// </summary>
        public const string PROJECTREAD_PROPERTYNAME = "ProjectRead";
        [PropertyName(PROJECTREAD_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _projectRead;

        public const string PROJECTMODIFY_PROPERTYNAME = "ProjectModify";
        [PropertyName(PROJECTMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _projectModify;

        public const string PROJECTDELETE_PROPERTYNAME = "ProjectDelete";
        [PropertyName(PROJECTDELETE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _projectDelete;

        public const string PROJECTLOCK_PROPERTYNAME = "ProjectLock";
        [PropertyName(PROJECTLOCK_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _projectLock;

        public const string CONTACTMODIFY_PROPERTYNAME = "ContactModify";
        [PropertyName(CONTACTMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _contactModify;

        public const string ADDNOTE_PROPERTYNAME = "AddNote";
        [PropertyName(ADDNOTE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _addNote;

        public const string DELETENOTE_PROPERTYNAME = "DeleteNote";
        [PropertyName(DELETENOTE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _deleteNote;

        public const string DELETEUSERNOTE_PROPERTYNAME = "DeleteUserNote";
        [PropertyName(DELETEUSERNOTE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _deleteUserNote;


        public const string MANAGEACCESS_PROPERTYNAME = "ManageAccess";
        [PropertyName(MANAGEACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _manageAccess;

        public const string MINDMAPACCESS_PROPERTYNAME = "MindMapAccess";
        [PropertyName(MINDMAPACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _mindMapAccess;

        public const string PLANNINGACCESS_PROPERTYNAME = "PlanningAccess";
        [PropertyName(PLANNINGACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _planningAccess;

        public const string DOCUMENTACCESS_PROPERTYNAME = "DocumentAccess";
        [PropertyName(DOCUMENTACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _documentAccess;

        public const string BUDGETACCESS_PROPERTYNAME = "BudgetAccess";
        [PropertyName(BUDGETACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _budgetAccess;

        public const string REPORTREAD_PROPERTYNAME = "ReportRead";
        [PropertyName(REPORTREAD_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _reportRead;

        public const string REPORTMODIFY_PROPERTYNAME = "ReportModify";
        [PropertyName(REPORTMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _reportModify;

        /// <summary>
        /// This is the flag GetAllAdministrators filters on through its third lambda. It is the one
        /// column in this class that decides whether a user is listed there.
        /// </summary>
        public const string PERMISSIONSADMINISTRATE_PROPERTYNAME = "PermissionsAdministrate";
        [PropertyName(PERMISSIONSADMINISTRATE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _permissionsAdministrate;

        public const string MANAGEMODIFY_PROPERTYNAME = "ManageModify";
        [PropertyName(MANAGEMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _manageModify;

        public const string MINDMAPMODIFY_PROPERTYNAME = "MindMapModify";
        [PropertyName(MINDMAPMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _mindMapModify;

        public const string PLANNINGMODIFY_PROPERTYNAME = "PlanningModify";
        [PropertyName(PLANNINGMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _planningModify;

        public const string DOCUMENTMODIFY_PROPERTYNAME = "DocumentModify";
        [PropertyName(DOCUMENTMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _documentModify;

        public const string BUDGETMODIFY_PROPERTYNAME = "BudgetModify";
        [PropertyName(BUDGETMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _budgetModify;


        public const string ACTIONACCESS_PROPERTYNAME = "ActionAccess";
        [PropertyName(ACTIONACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _actionAccess;

        public const string USERACTIONACCESS_PROPERTYNAME = "UserActionAccess";
        [PropertyName(USERACTIONACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _userActionAccess;

        public const string ACTIONMODIFY_PROPERTYNAME = "ActionModify";
        [PropertyName(ACTIONMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _actionModify;

        public const string USERACTIONMODIFY_PROPERTYNAME = "UserActionModify";
        [PropertyName(USERACTIONMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _userActionModify;

        public const string FREEACTIONMODIFY_PROPERTYNAME = "FreeActionModify";
        [PropertyName(FREEACTIONMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _freeActionModify;

        public const string PROJECTCREATE_PROPERTYNAME = "ProjectCreate";
        [PropertyName(PROJECTCREATE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _projectCreate;

        public const string ADDRESSBOOKCREATE_PROPERTYNAME = "AddressBookCreate";
        [PropertyName(ADDRESSBOOKCREATE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _addressBookCreate;

        public const string ADDRESSBOOKREAD_PROPERTYNAME = "AddressBookRead";
        [PropertyName(ADDRESSBOOKREAD_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _addressBookRead;

        public const string ADDRESSBOOKMODIFY_PROPERTYNAME = "AddressBookModify";
        [PropertyName(ADDRESSBOOKMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _addressBookModify;

        public const string ADDRESSBOOKDELETE_PROPERTYNAME = "AddressBookDelete";
        [PropertyName(ADDRESSBOOKDELETE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _addressBookDelete;
        
        public const string USERADDRESSBOOKREAD_PROPERTYNAME = "UserAddressBookRead";
        [PropertyName(USERADDRESSBOOKREAD_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _userAddressBookRead;

        public const string USERADDRESSBOOKMODIFY_PROPERTYNAME = "UserAddressBookModify";
        [PropertyName(USERADDRESSBOOKMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _userAddressBookModify;

        public const string USERADDRESSBOOKDELETE_PROPERTYNAME = "UserAddressBookDelete";
        [PropertyName(USERADDRESSBOOKDELETE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _userAddressBookDelete;

        public const string MVIEWACCESSALLOWED_PROPERTYNAME = "MViewAccessAllowed";
        [PropertyName(MVIEWACCESSALLOWED_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _mViewAccessAllowed;

        public const string MVIEWADMINISTRATE_PROPERTYNAME = "MViewAdministrate";
        [PropertyName(MVIEWADMINISTRATE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _mViewAdministrate;

        /// <summary>
        /// This is the only column in the class mapped with allowDbNull true. Because it is a
        /// string, SetAllPermissions passes over it as well.
        /// </summary>
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
        [PropertyName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: true)]
        private string _lockedBySid;

        public const string WORKPACKAGEACCESS_PROPERTYNAME = "WorkPackageAccess";
        [PropertyName(WORKPACKAGEACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _workPackageAccess;

        public const string WORKPACKAGEMODIFY_PROPERTYNAME = "WorkPackageModify";
        [PropertyName(WORKPACKAGEMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _workPackageModify;

        public const string PROJECTREQUESTCREATE_PROPERTYNAME = "ProjectRequestCreate";
        [PropertyName(PROJECTREQUESTCREATE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _projectRequestCreate;

        public const string PROJECTREQUESTRELEASE_PROPERTYNAME = "ProjectRequestRelease";
        [PropertyName(PROJECTREQUESTRELEASE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _projectRequestRelease;

        public const string CHECKLISTACCESS_PROPERTYNAME = "CheckListAccess";
        [PropertyName(CHECKLISTACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _checkListAccess;

        public const string CHECKLISTMODIFY_PROPERTYNAME = "CheckListModify";
        [PropertyName(CHECKLISTMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _checkListModify;

        public const string NOTEACCESS_PROPERTYNAME = "NoteAccess";
        [PropertyName(NOTEACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _noteAccess;

        public const string EMAILTEMPLATEMODIFY_PROPERTYNAME = "EmailTemplateModify";
        [PropertyName(EMAILTEMPLATEMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        private bool _emailTemplateModify;

        /// <summary>
        /// The PromptName on UserName uses the literal "UserName" rather than this constant, but
        /// both hold the same text. The backing field below has no PropertyName or ColumnInfo, so
        /// it is not mapped as a column.
        /// </summary>
        public const string USERNAME_PROPERTYNAME = "UserName";
        /// <summary>
        /// Cache for UserName, where null means not yet built. The getter rebuilds it,
        /// BeginLoadUserName and SetContact overwrite it, and a UserSid change event clears it.
        /// </summary>
        private string _userName;

        /// <summary>
        /// Cache for Contact. It is filled by the first lookup that finds a contact or by
        /// SetContact, and nothing in this class sets it back to null.
        /// </summary>
        private Contact _contact;

        /// <summary>
        /// Cache for Authentication. The getter fills it from the database, or with a new unsaved
        /// instance when none is found, and the public setter can replace or clear it.
        /// </summary>
        private Authentication _authentification;

        /// <summary>
        /// This holds the same text as the PromptName literal on TypeImage. That property has no
        /// backing field and no ColumnInfo.
        /// </summary>
        public const string TYPEIMAGE_PROPERTYNAME = "TypeImage";

        /// <summary>
        /// After parameterless construction, UserSid is null and every permission is false, so
        /// Contact and UserName return null until a SID is assigned.
        /// </summary>
        public UserPermission()
        {
            // Every new instance gets its own primary key at once, so it can be told apart before
            // it is saved.
            _userPermissionId = Guid.NewGuid();
        }


        /// <summary>
        /// Chains to the parameterless constructor first, so the new Guid already exists when
        /// SetParentBusinessObject runs.
        /// </summary>
        public UserPermission(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Deserialization restores the fields, then marks the object Untouched so the restored
        /// values do not count as unsaved changes.
        /// </summary>
        public UserPermission(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The parameterless constructor is not chained here, so no new Guid is drawn over the
            // restored data.
            ObjectState = BusinessObjectState.Untouched;
        }
  

        /// <summary>
        /// Creates a new model for each call. The loader comes from that model.
        /// </summary>
        public static BusinessObjectDataLoader<UserPermission> GetLoader()
        {
            GarraToPMModel dataModel = new GarraToPMModel();
            // GetLoader<T> on the model selects the entity type. The Authentication property
            // builds its loader the same way, from its own new model.
            return dataModel.GetLoader<UserPermission>();
        }

        /// <summary>
        /// The setter is private, so the key changes only through reflection or from inside this
        /// class.
        /// </summary>
        [FieldName("_userPermissionId")]
        [PromptName(USERPERMISSIONID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: true, allowDbNull: false)]
        public virtual Guid UserPermissionId
        {
            get { return _userPermissionId; }

            private set
            {
                // oldValue is captured before any notification, so both event arguments describe
                // the same transition: from the stored key to the requested one.
                Guid oldValue = _userPermissionId;

                // Events are raised only when the object is attached and the value actually
                // changes. A handler can cancel the change, and then the field is left as it was.
                if (IsAttached && oldValue != value)
                {
                    // The Changing arguments carry the name constant with the old and new values,
                    // so a handler can judge the proposed change before it sets Cancel.
                    var args = new BusinessObjectPropertyValueChangingEventArgs(USERPERMISSIONID_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    // Cancel is read once OnPropertyValueChanging returns. Returning here leaves
                    // the field unchanged and raises no Changed event.
                    if (args.Cancel)
                        return;
                }
                // This is reached when the object is detached, when the new key equals the old
                // one, or when no handler cancelled. For an equal Guid the store changes nothing.
                _userPermissionId = value;

                // IsAttached is read again rather than reused. If a Changing handler detaches the
                // object, the store still happens but no Changed event follows it.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(USERPERMISSIONID_PROPERTYNAME, oldValue,
                                                                               value);
                    // Changed is raised after the store, so handlers that read UserPermissionId
                    // already see the new key.
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Must not be null in the database and is limited to 255 characters. Most of the name and
        /// contact lookups key on this value.
        /// </summary>
        [FieldName("_userSid")]
        [PromptName(USERSID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false, columnSize: 255)]
        public virtual string UserSid
        {
            get { return _userSid; }

            set
            {
                string oldValue = _userSid;

                // The != operator on strings compares contents. Assigning an equal string held in
                // a different instance raises nothing, while null to text, or text to null, counts
                // as a change.
                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(USERSID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);

                    // A veto leaves the old SID in place, and with it any cached contact and name
                    // built from that SID.
                    if (args.Cancel)
                        return;
                }
                // A detached object takes the SID here with no notification at all.
                _userSid = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(USERSID_PROPERTYNAME, oldValue, value);
                    // This is the notification UserPermission_PropertyValueChanged listens for.
                    // Because it is raised only while the object is attached, a detached object
                    // keeps its cached _userName after a SID change.
                    OnPropertyValueChanged(args);
                }
            }
        }
    
        /// <summary>
        /// Worked example of the pattern every bool column repeats. On an attached object holding
        /// false, assigning true raises Changing with (ProjectRead, false, true), stores true if
        /// nobody cancels, then raises Changed with the same pair. A second assignment of true
        /// raises nothing and leaves the field as it is.
        /// </summary>
        [FieldName("_projectRead")]
        [PromptName(PROJECTREAD_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ProjectRead
        {
            get { return _projectRead; }

            set
            {
                bool oldValue = _projectRead;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTREAD_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    // A vetoed change returns here, so the field keeps its old value and listeners
                    // on Changed never hear of the attempt.
                    if (args.Cancel)
                        return;
                }
                _projectRead = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTREAD_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This flag is set independently of ProjectRead. No code in this class derives one flag
        /// from another, so any combination of the two can be stored and saved.
        /// </summary>
        [FieldName("_projectModify")]
        [PromptName(PROJECTMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ProjectModify
        {
            get { return _projectModify; }

            set
            {
                bool oldValue = _projectModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _projectModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// EnableAllPermissions and DisableAllPermissions reach this flag only because its type is
        /// bool and it carries ColumnInfo. Removing that attribute from the property would drop it
        /// from both.
        /// </summary>
        [FieldName("_projectDelete")]
        [PromptName(PROJECTDELETE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ProjectDelete
        {
            get { return _projectDelete; }

            set
            {
                bool oldValue = _projectDelete;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTDELETE_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _projectDelete = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTDELETE_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// An evented bool like the rest, and unrelated to LockedBySid, which is the string column
        /// whose setter raises no events.
        /// </summary>
        [FieldName("_projectLock")]
        [PromptName(PROJECTLOCK_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ProjectLock
        {
            get { return _projectLock; }

            set
            {
                bool oldValue = _projectLock;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTLOCK_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _projectLock = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTLOCK_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Writing this flag leaves _contact and the Contact property alone. Those depend only on
        /// UserSid and on SetContact.
        /// </summary>
        [FieldName("_contactModify")]
        [PromptName(CONTACTMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ContactModify
        {
            get { return _contactModify; }

            set
            {
                bool oldValue = _contactModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CONTACTMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _contactModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CONTACTMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// On a detached object this setter only stores the value. No Changing handler gets a
        /// chance to veto it, and no Changed handler is told.
        /// </summary>
        [FieldName("_addNote")]
        [PromptName(ADDNOTE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool AddNote
        {
            get { return _addNote; }

            set
            {
                bool oldValue = _addNote;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ADDNOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _addNote = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ADDNOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Suppose a Changing handler cancels a change from false to true. DeleteNote then stays
        /// false, and no Changed event is raised for the attempt.
        /// </summary>
        [FieldName("_deleteNote")]
        [PromptName(DELETENOTE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool DeleteNote
        {
            get { return _deleteNote; }

            set
            {
                bool oldValue = _deleteNote;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DELETENOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _deleteNote = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DELETENOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Kept apart from DeleteNote. Setting either one does not change the other, and no member
        /// here reads both.
        /// </summary>
        [FieldName("_deleteUserNote")]
        [PromptName(DELETEUSERNOTE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool DeleteUserNote
        {
            get { return _deleteUserNote; }

            set
            {
                bool oldValue = _deleteUserNote;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DELETEUSERNOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _deleteUserNote = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DELETEUSERNOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Listeners that filter by name must compare against the text of
        /// MANAGEACCESS_PROPERTYNAME, since that constant is what both event arguments carry.
        /// </summary>
        [FieldName("_manageAccess")]
        [PromptName(MANAGEACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ManageAccess
        {
            get { return _manageAccess; }

            set
            {
                bool oldValue = _manageAccess;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(MANAGEACCESS_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _manageAccess = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(MANAGEACCESS_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
    
        /// <summary>
        /// Virtual like the other column properties. Only LockedBySid differs, because it overrides
        /// a base member instead.
        /// </summary>
        [FieldName("_mindMapAccess")]
        [PromptName(MINDMAPACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool MindMapAccess
        {
            get { return _mindMapAccess; }

            set
            {
                bool oldValue = _mindMapAccess;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPACCESS_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _mindMapAccess = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPACCESS_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
   
        /// <summary>
        /// The getter is a plain field read. Only writes go through the attach, compare and cancel
        /// steps, so reading this never raises events.
        /// </summary>
        [FieldName("_planningAccess")]
        [PromptName(PLANNINGACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool PlanningAccess
        {
            get { return _planningAccess; }

            set
            {
                bool oldValue = _planningAccess;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGACCESS_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _planningAccess = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGACCESS_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
      
        /// <summary>
        /// Assigning the value already held stores it again silently, attached or not, because both
        /// notifications require oldValue != value.
        /// </summary>
        [FieldName("_documentAccess")]
        [PromptName(DOCUMENTACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool DocumentAccess
        {
            get { return _documentAccess; }

            set
            {
                bool oldValue = _documentAccess;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTACCESS_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _documentAccess = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTACCESS_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
  
        /// <summary>
        /// During EnableAllPermissions this setter runs just as it does for any caller. While the
        /// object is attached, the flag raises its own Changing and Changed pair only if it was
        /// false.
        /// </summary>
        [FieldName("_budgetAccess")]
        [PromptName(BUDGETACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool BudgetAccess
        {
            get { return _budgetAccess; }

            set
            {
                bool oldValue = _budgetAccess;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(BUDGETACCESS_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _budgetAccess = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(BUDGETACCESS_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
   
        /// <summary>
        /// As long as the attach state does not change, every Changing that is not cancelled is
        /// followed by exactly one Changed, because both steps test the same condition.
        /// </summary>
        [FieldName("_reportRead")]
        [PromptName(REPORTREAD_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ReportRead
        {
            get { return _reportRead; }

            set
            {
                bool oldValue = _reportRead;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(REPORTREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _reportRead = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(REPORTREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Mapped as not null. The bool type has no null state, so the stored value is always true
        /// or false.
        /// </summary>
        [FieldName("_reportModify")]
        [PromptName(REPORTMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ReportModify
        {
            get { return _reportModify; }

            set
            {
                bool oldValue = _reportModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(REPORTMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _reportModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(REPORTMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// GetAllAdministrators passes a lambda that returns this flag to the join, so only rows
        /// with it set to true can produce an administrator contact.
        /// </summary>
        [FieldName("_permissionsAdministrate")]
        [PromptName(PERMISSIONSADMINISTRATE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool PermissionsAdministrate
        {
            get { return _permissionsAdministrate; }

            set
            {
                bool oldValue = _permissionsAdministrate;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PERMISSIONSADMINISTRATE_PROPERTYNAME,
                                                                                oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _permissionsAdministrate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PERMISSIONSADMINISTRATE_PROPERTYNAME,
                                                                               oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// This class enforces no pairing between ManageAccess and ManageModify; each is written on
        /// its own.
        /// </summary>
        [FieldName("_manageModify")]
        [PromptName(MANAGEMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ManageModify
        {
            get { return _manageModify; }

            set
            {
                bool oldValue = _manageModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(MANAGEMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _manageModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(MANAGEMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
    
        /// <summary>
        /// Same evented pattern, keyed by MINDMAPMODIFY_PROPERTYNAME. No link to MindMapAccess is
        /// kept in this class.
        /// </summary>
        [FieldName("_mindMapModify")]
        [PromptName(MINDMAPMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool MindMapModify
        {
            get { return _mindMapModify; }

            set
            {
                bool oldValue = _mindMapModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _mindMapModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
   
        /// <summary>
        /// Example: with PlanningAccess false, setting this flag to true is accepted unless a
        /// Changing handler cancels it. Nothing here checks the access flag first.
        /// </summary>
        [FieldName("_planningModify")]
        [PromptName(PLANNINGMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool PlanningModify
        {
            get { return _planningModify; }

            set
            {
                bool oldValue = _planningModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _planningModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
      
        /// <summary>
        /// Both event arguments repeat DOCUMENTMODIFY_PROPERTYNAME, so a Changing and a Changed
        /// event for one assignment always name the same property.
        /// </summary>
        [FieldName("_documentModify")]
        [PromptName(DOCUMENTMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool DocumentModify
        {
            get { return _documentModify; }

            set
            {
                bool oldValue = _documentModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _documentModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
  
        /// <summary>
        /// DisableAllPermissions clears this flag through the same setter. An attached object's
        /// Changing handler could therefore keep it true while the other flags are turned off.
        /// </summary>
        [FieldName("_budgetModify")]
        [PromptName(BUDGETMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool BudgetModify
        {
            get { return _budgetModify; }

            set
            {
                bool oldValue = _budgetModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(BUDGETMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _budgetModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(BUDGETMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// A plain evented bool column. No other member of this class reads its field.
        /// </summary>
        [FieldName("_actionAccess")]
        [PromptName(ACTIONACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ActionAccess
        {
            get { return _actionAccess; }

            set
            {
                bool oldValue = _actionAccess;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ACTIONACCESS_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _actionAccess = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ACTIONACCESS_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
  
        /// <summary>
        /// Stored separately from ActionAccess, and neither setter touches the other's field.
        /// </summary>
        [FieldName("_userActionAccess")]
        [PromptName(USERACTIONACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool UserActionAccess
        {
            get { return _userActionAccess; }

            set
            {
                bool oldValue = _userActionAccess;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(USERACTIONACCESS_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _userActionAccess = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(USERACTIONACCESS_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Uses ACTIONMODIFY_PROPERTYNAME for both notifications. Listeners tell it apart from
        /// USERACTIONMODIFY_PROPERTYNAME only by that text.
        /// </summary>
        [FieldName("_actionModify")]
        [PromptName(ACTIONMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ActionModify
        {
            get { return _actionModify; }

            set
            {
                bool oldValue = _actionModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ACTIONMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _actionModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ACTIONMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// No code here keeps this flag consistent with ActionModify or FreeActionModify. Each of
        /// the three is set and evented alone.
        /// </summary>
        [FieldName("_userActionModify")]
        [PromptName(USERACTIONMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool UserActionModify
        {
            get { return _userActionModify; }

            set
            {
                bool oldValue = _userActionModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(USERACTIONMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _userActionModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(USERACTIONMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
    
        /// <summary>
        /// Like the other flags, a new instance holds false until something assigns it or
        /// EnableAllPermissions runs.
        /// </summary>
        [FieldName("_freeActionModify")]
        [PromptName(FREEACTIONMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool FreeActionModify
        {
            get { return _freeActionModify; }

            set
            {
                bool oldValue = _freeActionModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(FREEACTIONMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _freeActionModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(FREEACTIONMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// An evented bool column. ProjectRead, ProjectModify, ProjectDelete and ProjectLock are
        /// separate columns, and this flag's value does not depend on them.
        /// </summary>
        [FieldName("_projectCreate")]
        [PromptName(PROJECTCREATE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ProjectCreate
        {
            get { return _projectCreate; }

            set
            {
                bool oldValue = _projectCreate;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTCREATE_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _projectCreate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTCREATE_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
    
        /// <summary>
        /// The Changing arguments are wrapped over two lines here, but they carry the same name,
        /// old value and new value as every other setter.
        /// </summary>
        [FieldName("_addressBookCreate")]
        [PromptName(ADDRESSBOOKCREATE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool AddressBookCreate
        {
            get { return _addressBookCreate; }

            set
            {
                bool oldValue = _addressBookCreate;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ADDRESSBOOKCREATE_PROPERTYNAME,
                                                                                oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _addressBookCreate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ADDRESSBOOKCREATE_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Independent of UserAddressBookRead. Each of these columns is stored and evented on its
        /// own.
        /// </summary>
        [FieldName("_addressBookRead")]
        [PromptName(ADDRESSBOOKREAD_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool AddressBookRead
        {
            get { return _addressBookRead; }

            set
            {
                bool oldValue = _addressBookRead;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ADDRESSBOOKREAD_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _addressBookRead = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ADDRESSBOOKREAD_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
  
        /// <summary>
        /// A cancelled change exits before the store, so AddressBookModify keeps its value and the
        /// Changed block is never entered.
        /// </summary>
        [FieldName("_addressBookModify")]
        [PromptName(ADDRESSBOOKMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool AddressBookModify
        {
            get { return _addressBookModify; }

            set
            {
                bool oldValue = _addressBookModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ADDRESSBOOKMODIFY_PROPERTYNAME,
                                                                                oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _addressBookModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ADDRESSBOOKMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
  
        /// <summary>
        /// AddressBookCreate, AddressBookRead, AddressBookModify and this property are four
        /// separate columns, and none of their setters consults the others.
        /// </summary>
        [FieldName("_addressBookDelete")]
        [PromptName(ADDRESSBOOKDELETE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool AddressBookDelete
        {
            get { return _addressBookDelete; }

            set
            {
                bool oldValue = _addressBookDelete;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(ADDRESSBOOKDELETE_PROPERTYNAME,
                                                                                oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _addressBookDelete = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(ADDRESSBOOKDELETE_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Reading this column is a plain field return, so it never raises events or starts a
        /// lookup.
        /// </summary>
        [FieldName("_userAddressBookRead")]
        [PromptName(USERADDRESSBOOKREAD_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool UserAddressBookRead
        {
            get { return _userAddressBookRead; }

            set
            {
                bool oldValue = _userAddressBookRead;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(USERADDRESSBOOKREAD_PROPERTYNAME,
                                                                                oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _userAddressBookRead = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(USERADDRESSBOOKREAD_PROPERTYNAME,
                                                                               oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Same guarded pattern. The event name here comes from USERADDRESSBOOKMODIFY_PROPERTYNAME,
        /// which also names the field through PropertyName.
        /// </summary>
        [FieldName("_userAddressBookModify")]
        [PromptName(USERADDRESSBOOKMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool UserAddressBookModify
        {
            get { return _userAddressBookModify; }

            set
            {
                bool oldValue = _userAddressBookModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(USERADDRESSBOOKMODIFY_PROPERTYNAME,
                                                                                oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _userAddressBookModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(USERADDRESSBOOKMODIFY_PROPERTYNAME,
                                                                               oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }
  
        /// <summary>
        /// When the object is detached, DisableAllPermissions resets this flag with no
        /// notification, because both event blocks require IsAttached.
        /// </summary>
        [FieldName("_userAddressBookDelete")]
        [PromptName(USERADDRESSBOOKDELETE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool UserAddressBookDelete
        {
            get { return _userAddressBookDelete; }

            set
            {
                bool oldValue = _userAddressBookDelete;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(USERADDRESSBOOKDELETE_PROPERTYNAME,
                                                                                oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _userAddressBookDelete = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(USERADDRESSBOOKDELETE_PROPERTYNAME,
                                                                               oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// The FieldName string spells _mViewAccessAllowed with its exact casing, matching the
        /// field declared above.
        /// </summary>
        [FieldName("_mViewAccessAllowed")]
        [PromptName(MVIEWACCESSALLOWED_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool MViewAccessAllowed
        {
            get { return _mViewAccessAllowed; }

            set
            {
                bool oldValue = _mViewAccessAllowed;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(MVIEWACCESSALLOWED_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _mViewAccessAllowed = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(MVIEWACCESSALLOWED_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
  
        /// <summary>
        /// Evented like the others. GetAllAdministrators does not consult it; that method looks
        /// only at PermissionsAdministrate.
        /// </summary>
        [FieldName("_mViewAdministrate")]
        [PromptName(MVIEWADMINISTRATE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool MViewAdministrate
        {
            get { return _mViewAdministrate; }

            set
            {
                bool oldValue = _mViewAdministrate;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(MVIEWADMINISTRATE_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _mViewAdministrate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(MVIEWADMINISTRATE_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// Unlike the other columns, this setter raises no change events and has no cancel check.
        /// </summary>
        [FieldName("_lockedBySid")]
        [PromptName(LOCKEDBYSID_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: true, columnSize: 255)]
        public override string LockedBySid
        {
            get { return _lockedBySid; }

            set
            {
                // Because this property overrides a base member, assignments made through the base
                // type land here too. The value is stored whether or not the object is attached,
                // and no handler can cancel it.
                _lockedBySid = value;
            }
        }

        /// <summary>
        /// The Changing and Changed blocks read the property-name constant rather than a literal,
        /// so editing the constant's text changes the name seen by listeners.
        /// </summary>
        [FieldName("_workPackageAccess")]
        [PromptName(WORKPACKAGEACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool WorkPackageAccess
        {
            get { return _workPackageAccess; }

            set
            {
                bool oldValue = _workPackageAccess;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEACCESS_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _workPackageAccess = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEACCESS_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
    
        /// <summary>
        /// As with the other modify flags, nothing here requires WorkPackageAccess to be true
        /// first.
        /// </summary>
        [FieldName("_workPackageModify")]
        [PromptName(WORKPACKAGEMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool WorkPackageModify
        {
            get { return _workPackageModify; }

            set
            {
                bool oldValue = _workPackageModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _workPackageModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
    
        /// <summary>
        /// Example trace: for an attached object holding false, assigning true makes handlers see
        /// ProjectRequestCreate go from false to true twice, once before the store and once after
        /// it.
        /// </summary>
        [FieldName("_projectRequestCreate")]
        [PromptName(PROJECTREQUESTCREATE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ProjectRequestCreate
        {
            get { return _projectRequestCreate; }

            set
            {
                bool oldValue = _projectRequestCreate;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTREQUESTCREATE_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _projectRequestCreate = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTREQUESTCREATE_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }
  
        /// <summary>
        /// Independent of ProjectRequestCreate. No setter in this class reads another flag's field.
        /// </summary>
        [FieldName("_projectRequestRelease")]
        [PromptName(PROJECTREQUESTRELEASE_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool ProjectRequestRelease
        {
            get { return _projectRequestRelease; }

            set
            {
                bool oldValue = _projectRequestRelease;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(PROJECTREQUESTRELEASE_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _projectRequestRelease = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(PROJECTREQUESTRELEASE_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// The reflection loop in SetAllPermissions covers this flag, along with the other 43 bool
        /// columns declared in this class.
        /// </summary>
        [FieldName("_checkListAccess")]
        [PromptName(CHECKLISTACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool CheckListAccess
        {
            get { return _checkListAccess; }

            set
            {
                bool oldValue = _checkListAccess;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTACCESS_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _checkListAccess = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTACCESS_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// A handler that cancels during DisableAllPermissions stops only this property's change.
        /// The loop then goes on to the next property.
        /// </summary>
        [FieldName("_checkListModify")]
        [PromptName(CHECKLISTMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool CheckListModify
        {
            get { return _checkListModify; }

            set
            {
                bool oldValue = _checkListModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _checkListModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// AddNote, DeleteNote, DeleteUserNote and NoteAccess are four separate columns, and each
        /// is switched on its own.
        /// </summary>
        [FieldName("_noteAccess")]
        [PromptName(NOTEACCESS_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool NoteAccess
        {
            get { return _noteAccess; }

            set
            {
                bool oldValue = _noteAccess;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(NOTEACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _noteAccess = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(NOTEACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        /// <summary>
        /// The last bool column in the class. Like all of them, it starts false and is switched by
        /// EnableAllPermissions and DisableAllPermissions.
        /// </summary>
        [FieldName("_emailTemplateModify")]
        [PromptName(EMAILTEMPLATEMODIFY_PROPERTYNAME)]
        [ColumnInfo(isPrimaryKey: false, allowDbNull: false)]
        public virtual bool EmailTemplateModify
        {
            get { return _emailTemplateModify; }

            set
            {
                bool oldValue = _emailTemplateModify;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangingEventArgs(EMAILTEMPLATEMODIFY_PROPERTYNAME, oldValue,
                                                                                value);
                    OnPropertyValueChanging(args);

                    if (args.Cancel)
                        return;
                }
                _emailTemplateModify = value;

                if (IsAttached && oldValue != value)
                {
                    var args = new BusinessObjectPropertyValueChangedEventArgs(EMAILTEMPLATEMODIFY_PROPERTYNAME, oldValue,
                                                                               value);
                    OnPropertyValueChanged(args);
                }
            }
        }

        #region "Extended Properties"

        /// <summary>
        /// A fresh 16x16 bitmap is created on every read, so callers own it and should dispose it.
        /// Contacts of type "GARRATO" get their own icon, and everyone else gets the user icon.
        /// </summary>
        [PromptName("TypeImage")]
        public System.Drawing.Image TypeImage
        {
            // Each read may call the Contact getter. While no contact has been found, that repeats
            // the SID lookup every time the image is requested.
            get
            {
                // The == operator on strings makes an ordinal, case-sensitive comparison, so a
                // type stored in different casing falls through to the user icon.
                if(Contact != null && Contact.Type == "GARRATO")
                    return new System.Drawing.Bitmap(PrineNex.GarraTo.Data.Resources.BusinessObjectIcons.garrato, new System.Drawing.Size(16, 16));

            // The Bitmap(Image, Size) constructor scales the resource image to 16 by 16 pixels,
            // whatever its original size.
            return new System.Drawing.Bitmap(PrineNex.GarraTo.Data.Resources.BusinessObjectIcons.User_Purple, new System.Drawing.Size(16, 16));
            }
        }

        /// <summary>
        /// Loaded lazily by SID and cached. A null UserSid gives null. A null result from the
        /// lookup is not cached, so the lookup is repeated on each read until it finds a contact.
        /// </summary>
        public Contact Contact
        {
            get
            {
                // A null cache triggers the lookup. SetContact also fills this cache, and that
                // path never calls GetEditorBySid.
                if (_contact == null)
                {
                    // Inside a property named Contact, Contact.GetEditorBySid still binds to the
                    // static method on the Contact type, because C# lets a member and its type
                    // share a name.
                    _contact = UserSid != null ? Contact.GetEditorBySid(UserSid) : null;
                }

                return _contact;
            }
        }

        /// <summary>
        /// Loaded lazily by matching UserSid. If no row exists, a new unsaved Authentication is
        /// built from the current UserName and UserSid and then cached. The cached value is not
        /// refreshed when UserSid changes later.
        /// </summary>
        public Authentication Authentication
        {
            get
            {
                // Both a found row and a newly built one are cached, so the database is queried at
                // most once until the setter clears the cache.
                if (_authentification == null)
                {
                    // A new model and loader are built just for this lookup. FirstOrDefault
                    // returns null when no Authentication has this UserSid.
                    _authentification = new GarraToPMModel().GetLoader<Authentication>().FirstOrDefault(authentication => authentication.UserSid == UserSid);
                    if (_authentification == null)
                    {
                        // The new instance is not added or saved here. It only carries the user's
                        // name and SID.
                        _authentification = new Authentication();
                        // Reading UserName here may itself run the Contact lookup and cache
                        // _userName. The new Authentication therefore gets the contact's display
                        // name, the raw SID, or whatever BeginLoadUserName already stored.
                        _authentification.UserName = UserName;
                        _authentification.UserSid = UserSid;
                    }
                }

                return _authentification;
            }
            set
            {
                // Assigning null makes the next read query again. Assigning an instance replaces
                // the cache without any check that its UserSid matches.
                _authentification = value;
            }
        }

        /// <summary>
        /// Returns the contacts whose Sid matches a UserPermission whose PermissionsAdministrate is
        /// true. The join runs through the contact loader, so a permission without a matching
        /// contact is not returned.
        /// </summary>
        public static BusinessObjectList<Contact> GetAllAdministrators()
        {
            // The first two lambdas are the join keys: UserPermission.UserSid on one side and
            // Contact.Sid on the other.
            return Contact.GetLoader().Join((UserPermission userPermission) => userPermission.UserSid,
                                            (Contact contact) => contact.Sid,
                                            (userpermission => userpermission.PermissionsAdministrate));
        }

        /// <summary>
        /// The default name is the contact's display name, or the raw SID when there is no contact.
        /// It is cached until UserSid changes or BeginLoadUserName or SetContact replaces it.
        /// </summary>
        [PromptName("UserName")]
        public string UserName
        {
            get {
                // Example: with UserSid "abc" and no contact found, the first read caches "abc"
                // and later reads return it, even if a contact appears afterwards. With UserSid
                // null and no contact, null is cached, so each read tries again.
                if (_userName == null)
                    _userName = Contact != null ?  Contact.DisplayName : UserSid;

            // Returns whatever BeginLoadUserName or SetContact last stored, if either ran after
            // the cache was last cleared.
            return _userName;
            }
        }


        /// <summary>
        /// Set by Resolve before the lookup finishes, so it means a lookup was started, not that it
        /// completed.
        /// </summary>
        public bool IsResolved { get; set; }

        /// <summary>
        /// Resolved handlers receive the sender and the resolved display text.
        /// </summary>
        public delegate void ResolvedHandler(object sender, string name);

        /// <summary>
        /// Raised by OnResolved, either when IQAppDomain invokes the completion callback or at once
        /// on a repeated Resolve call.
        /// </summary>
        public event ResolvedHandler Resolved;

        #endregion



        /// <summary>
        /// Hooks this object's own events. The property-changed hook keeps _userName in step with
        /// UserSid, and the state hook removes the matching Authentication when this object is
        /// deleted.
        /// </summary>
        protected override void Init()
        {
            // base.Init runs first, so the base setup is complete before these handlers are
            // attached.
            base.Init();

            // The name cache depends on this subscription. Without it, a new UserSid would keep
            // showing the old name.
            PropertyValueChanged += UserPermission_PropertyValueChanged;
            // This subscription is what links deletion to removing the matching Authentication.
            StateChanged += UserPermission_StateChanged;
        }

        /// <summary>
        /// On deletion, the Authentication row for the same SID goes with it. The Authentication
        /// getter can return a new, unsaved instance when none exists, so DataModel.Delete may
        /// receive an object that was never stored.
        /// </summary>
        private void UserPermission_StateChanged(object sender, BusinessObjectStateChangedEventArgs e)
        {
            // Only entry into the Deleted state acts here; every other transition is ignored.
            if (e.CurrentState == BusinessObjectState.Deleted)
            {
                DataModel.Delete(Authentication);
            }
        }

        /// <summary>
        /// Transitions into Deleted are not passed to the base class; the matching Authentication
        /// is removed directly instead. Every other transition is forwarded as usual.
        /// </summary>
        protected override void OnStateChanged(BusinessObjectStateChangedEventArgs e)
        {
            // The test is on CurrentState, the state being entered, not the one being left.
            if (e.CurrentState != BusinessObjectState.Deleted)
            {
                base.OnStateChanged(e);
            }
            else
            {
                // Called directly with this object as sender, so the Authentication delete runs
                // even though the base handler is skipped.
                UserPermission_StateChanged(this, e);
            }
        }

        /// <summary>
        /// Starts resolving the name off the calling thread through IQAppDomain, with OnResolved as
        /// the completion callback. IsResolved is set before the call starts, so a second call
        /// returns the cached UserName at once, even if the first lookup is still running. Callers
        /// then see Resolved raised with whatever UserName holds at that moment.
        /// </summary>
        public void Resolve()
        {
            // IsResolved decides between starting a lookup and answering from the cache.
            if (!IsResolved)
            {
                // The flag is set before the lookup starts, so overlapping calls start only one
                // lookup.
                IsResolved = true;
                // BeginLoadUserName returns a string and OnResolved takes one, so the loaded name
                // is what the callback passes on to Resolved handlers.
                IQAppDomain.BeginInvoke(BeginLoadUserName, OnResolved);
            }
            else
            {
                // UserName may still be the contact-or-SID default here if the first lookup has
                // not yet stored its result in _userName.
                OnResolved(UserName);
            }
        }

        /// <summary>
        /// Raises Resolved with the name. Nothing happens when no handler is attached.
        /// </summary>
        private void OnResolved(string name)
        {
            if (Resolved != null)
                Resolved(this, name);
        }

        /// <summary>
        /// Builds a readable name for UserSid and caches it in _userName. The first assignment from
        /// UserName is overwritten at once by the resource text, so the resource text is the
        /// starting value on every path. For a contact of type "GARRATO" the contact's display
        /// name is used and no directory or local lookup runs.
        /// </summary>
        private string BeginLoadUserName()
        {
            string name = UserName;
            name = ResourceManager.GetString("RESOLVE_CONTACT_NAME");
            if (Contact != null && Contact.Type == "GARRATO")
            {
                // The final fallback sits inside the else branch, so whatever DisplayName holds,
                // even null or empty, becomes the result.
                name = Contact.DisplayName;
            }
            else
            {
                // Binds to the directory object by SID through the LDAP "<SID=...>" form, which
                // needs no search base. The lookup happens only when Properties is read inside the
                // try, so a bad SID or an unreachable directory throws there, not here.
                var userDirectoryEntry = new DirectoryEntry("LDAP://<SID=" + UserSid + ">");

                // cn starts empty, so any failure below leaves the local account scan as the next
                // step.
                string cn = "";

                // Any failure to read "cn", such as no domain, no such object, or a missing value
                // (Value is then null and ToString throws), falls through to the catch. In that
                // case cn stays "".
                try
                {
                    // On success, name still holds the resource text for now; it is replaced below
                    // from displayName or cn.
                    cn = userDirectoryEntry.Properties["cn"].Value.ToString();
                }
                catch
                {
                    // Second attempt against the configured search domain, for machines whose
                    // default directory cannot resolve the SID. If no domain is configured, name
                    // is cleared so the final fallback can run.
                    var settings = new OtherConfiguration();
                    // GetSearchDomainText supplies the domain used for the second bind. A null or
                    // empty result skips that attempt.
                    string domain = settings.GetSearchDomainText();

                    if (!string.IsNullOrEmpty(domain))
                    {
                        try
                        {
                            userDirectoryEntry = new DirectoryEntry("LDAP://" + domain + "/<SID=" + UserSid + ">");
                            // If this succeeds, cn is filled and name keeps the resource text
                            // until the displayName step overwrites it.
                            cn = userDirectoryEntry.Properties["cn"].Value.ToString();
                        }
                        catch
                        {
                            // The name is cleared here so the final fallback decides the result.
                            // cn stays empty, so the local account scan below runs next.
                            name = null;
                        }
                    }
                    else
                    {
                        name = null;
                    }
                }


                // An empty cn means the directory gave nothing, so the local machine's accounts
                // are searched through WMI instead. A non-empty cn means userDirectoryEntry points
                // at whichever entry succeeded, the default one or the domain one.
                if (string.IsNullOrEmpty(cn))
                {
                    // Uses the root\cimv2 namespace, where the Win32_UserAccount class is found.
                    var scope = new ManagementScope(@"\root\cimv2");

                    // Every property is selected, though only SID, Name and Fullname are read
                    // below.
                    var query = new SelectQuery("SELECT * FROM Win32_UserAccount");

                    // The searcher runs the query when Get is called in the foreach, not when it
                    // is constructed.
                    var searcher = new ManagementObjectSearcher(scope, query);

                    // Every account is scanned, with no early exit. If more than one SID matched,
                    // the last match would win. If none matches, name keeps its earlier value: the
                    // resource text, or null after a failed domain lookup.
                    foreach (ManagementObject envVar in searcher.Get())
                    {
                        // Equals on the boxed WMI value compares against the string SID. The match
                        // is ordinal and case-sensitive.
                        if (envVar["SID"].Equals(UserSid))
                        {
                            // Name is the bare account name with no machine or domain prefix; the
                            // next step adds one.
                            string uName = envVar["Name"].ToString();
                            // Example: a local account "jdoe" on machine "PC01" with full name "J
                            // Doe" gives "J Doe (PC01\jdoe)". Environment.MachineName is used
                            // because Win32_UserAccount can also list domain accounts, so the
                            // prefix names the local machine only.
                            uName = Environment.MachineName + @"\" + uName;

                            // The finished text has the form "Full Name (MACHINE\account)", built
                            // from the Fullname property and the prefixed account name.
                            uName = envVar.Properties["Fullname"].Value.ToString() + " (" + uName + ")";
                            name = uName;
                        }
                    }
                }
                else
                {
                    // A directory entry that has a cn but no displayName falls back to the cn.
                    // userPrincipalName is appended only when it is present.
                    object displayNameValue = userDirectoryEntry.Properties["displayName"].Value;
                    // Example: displayName "Ops Team" with cn "ops" gives "Ops Team"; with
                    // displayName absent it gives "ops".
                    string displayName = displayNameValue != null ? displayNameValue.ToString() : cn;
                    if (userDirectoryEntry.Properties.Contains("userPrincipalName"))
                    {
                        // Example: "Ops Team" with a userPrincipalName of "ops-upn" becomes "Ops
                        // Team (ops-upn)".
                        displayName += " (" + userDirectoryEntry.Properties["userPrincipalName"].Value + ")";
                    }
                    // This overwrites the resource text set at the start, so after a successful
                    // directory read the result is built from displayName or cn.
                    name = displayName;
                }

                // The final fallback. A contact's stored display name is used with a marker suffix
                // that shows it came from the database. Otherwise the raw SID is used, so the
                // result is never empty when UserSid is set.
                if (string.IsNullOrEmpty(name))
                {
                    // Reached when name is null or empty, as after a cleared domain lookup with no
                    // WMI match.
                    if (Contact != null && !string.IsNullOrEmpty(Contact.DisplayName))
                    {
                        // USERPERMISSION_FROM_DB is a resource string appended directly; no
                        // separator is added in code.
                        name = Contact.DisplayName + ResourceManager.GetString("USERPERMISSION_FROM_DB");
                    }
                    else
                    {
                        // UserSid is a string, so ToString returns the SID text unchanged.
                        name = UserSid.ToString();
                    }
                }
            }

            // Caching here means a later UserName getter returns the resolved text, not the plain
            // contact-or-SID default.
            _userName = name;
            // The returned text is the same string just cached, so OnResolved and later UserName
            // reads agree.
            return name;
        }

        /// <summary>
        /// Returns true if any entry in the list has exactly this SID. The comparison is ordinal
        /// and case-sensitive. The list must not be null and the SID must not be empty.
        /// </summary>
        public static bool ExistUserSid(BusinessObjectList<UserPermission> list, string sid)
        {
            // A null list is treated as a caller error rather than an empty result. An empty list
            // simply returns false.
            if (list == null)
                throw new ArgumentNullException("list");

            // A null or empty SID throws instead of returning false, so callers must check it
            // before asking.
            if (String.IsNullOrEmpty(sid))
                throw new StringArgumentNullOrEmptyException("sid");


            // A linear scan that stops at the first match.
            foreach (var permission in list)
            {
                // Example: with entries "abc" and "def", asking for "ABC" returns false, and
                // asking for "def" returns true on the second entry. An entry whose UserSid is
                // null never matches, because sid is known to be non-empty here.
                if (permission.UserSid == sid)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Changing UserSid drops the cached name so it is rebuilt from the new SID. _contact is
        /// not cleared, so Contact and the rebuilt name can still reflect the old SID.
        /// </summary>
        private void UserPermission_PropertyValueChanged(object sender, BusinessObjectPropertyValueChangedEventArgs e)
        {
            // Only UserSid changes matter; every other property name is ignored.
            if (USERSID_PROPERTYNAME == e.PropertyName)
            {
                // Clearing rather than recomputing defers the rebuild to the next UserName read,
                // which then consults Contact or the new SID.
                _userName = null;
            }
        }

        /// <summary>
        /// Sets the contact and the name directly, without a lookup. UserSid is assigned last, so
        /// its change event clears _userName again whenever the SID differs. The displayed name
        /// then comes from the same contact on the next read. A null contact is rejected before any
        /// field changes.
        /// </summary>
        public void SetContact(Contact contact)
        {
            if (contact == null)
                throw new ArgumentNullException("contact is null");

            // The contact is cached first, so a later Contact read returns it without a lookup.
            _contact = contact;
            // The name is set before UserSid, so when the SID is unchanged and no event fires, the
            // contact's name stays in the cache.
            _userName = contact.DisplayName;
            // Example: attached, old SID "abc", contact.Sid "def". The change event clears
            // _userName, and the next read rebuilds it from the cached contact's DisplayName. If
            // the object is detached, no event fires and the name set above stays. A cancelled
            // change leaves UserSid at "abc" while _contact already points at the new contact.
            UserSid = contact.Sid;
        }

        #region Administrator

        /// <summary>
        /// Grants every permission column, PermissionsAdministrate included, so the user becomes an
        /// administrator for GetAllAdministrators.
        /// </summary>
        public void EnableAllPermissions()
        {
            // Setting PermissionsAdministrate to true here has the same effect as assigning it
            // directly, notifications included.
            SetAllPermissions(true);
        }

        /// <summary>
        /// Revokes every permission column, PermissionsAdministrate included.
        /// </summary>
        public void DisableAllPermissions()
        {
            // After this, PermissionsAdministrate is false unless a Changing handler cancelled
            // that one change, so the row no longer qualifies in GetAllAdministrators.
            SetAllPermissions(false);
        }

        /// <summary>
        /// Uses reflection to set every instance bool property that carries ColumnInfo. This
        /// reaches all the permission switches without listing them, and a new switch column is
        /// covered automatically. Each set goes through its setter, so change events fire and any
        /// handler can cancel an individual change. Which properties are returned depends on
        /// BusinessObjectBindingFlags.InstanceProperties.
        /// </summary>
        private void SetAllPermissions(bool enabled)
        {
            // GetType() gives the runtime type, so a subclass's own bool column properties would
            // be included too.
            PropertyInfo[] properties = GetType().GetProperties(BusinessObjectBindingFlags.InstanceProperties);

            // An exception from one SetValue ends the loop, leaving the later properties
            // unchanged.
            foreach (PropertyInfo item in properties)
            {
                // The filter skips UserPermissionId (a Guid), UserSid and LockedBySid (strings),
                // and IsResolved, which is bool but has no ColumnInfo.
                if ((item.PropertyType == typeof(bool)) &&
                    Attribute.GetCustomAttribute(item, typeof(ColumnInfoAttribute)) is ColumnInfoAttribute)
                {
                    // item.SetValue calls the public setter. A bool property with ColumnInfo but
                    // no public setter would throw here.
                    item.SetValue(this, enabled, null);
                }
            }
        }

        #endregion Administrator
    }
}
