/*
 * Models one stored set of permission flags, keyed by a Guid and tagged with an integer role type,
 * on top of BusinessObjectBase. Each persisted member has the same shape: a name constant, a
 * property whose setter places the field write between cancellable changing and changed events
 * while the object is attached, and a private field whose attributes point back to the property.
 * RoleName turns the role type into text through a resource key built from the role's name.
 * EnableAllPermissions and DisableAllPermissions share SetAllPermissions, which uses reflection
 * over the type's metadata to write every stored bool through its setter, so the same events and
 * cancellation apply as for single assignments.
 */
using System;
using System.Reflection;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System.Runtime.Serialization;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The class is serializable and has a constructor taking SerializationInfo and
    /// StreamingContext, so a rebuilt instance comes through that constructor rather than the
    /// parameterless one. TableInfo names this class itself as the mapped type.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof (RolePermission))]
    public class RolePermission : BusinessObjectBase
    {
        /// <summary>
        /// Fields start at their language defaults, so a new instance has every permission flag
        /// false and RoleType 0 until something sets them. Only the id gets a real value here.
        /// </summary>
        public RolePermission()
        {
            // Every new instance gets its own key at once, so an object is identifiable before it
            // is saved; the serialization constructor does not chain here and keeps the stored id
            // instead.
            _rolePermissionId = Guid.NewGuid();
        }

        /// <summary>
        /// Used when the permission set is created under another business object. Like the
        /// parameterless constructor, it leaves every flag false and RoleType at 0.
        /// </summary>
        public RolePermission(BusinessObject parent)
            : this()
        {
            // Chains to the parameterless constructor first, so the id exists before the parent
            // link is set.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// ObjectState is assigned after base(info, context) has finished, so whatever state the
        /// base constructor left is replaced by Unmodified.
        /// </summary>
        public RolePermission(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Marks a deserialized object as unchanged, so data that was just restored is not
            // treated as a pending change.
            ObjectState = BusinessObjectState.Unmodified;
        }

        /// <summary>
        /// Static, so a loader is available without an instance. The generic argument fixes the
        /// returned loader to BusinessObjectDataLoader&lt;RolePermission&gt;.
        /// </summary>
        public static BusinessObjectDataLoader<RolePermission> GetLoader()
        {
            // Creates a new model for each call, so each loader has its own model instance.
            return new GarraToPMModel().GetLoader<RolePermission>();
        }

        /// <summary>
        /// This constant is the single source for the id's name. The property's PromptName, the
        /// field's PropertyName and both event argument objects all use it, so changing the string
        /// renames the property for listeners and metadata at once.
        /// </summary>
        public const string ROLEPERMISSIONID_PROPERTYNAME = "RolePermissionId";

        /// <summary>
        /// This is the only column in the class whose ColumnInfo has true as its first argument.
        /// Every other column passes false, false, and the field below repeats the same pair as the
        /// property.
        /// </summary>
        [FieldName("_rolePermissionId"),
         PromptName(ROLEPERMISSIONID_PROPERTYNAME), ColumnInfo(true, false)]
        public virtual Guid RolePermissionId
        {
            // Changing listeners that read this getter still see the old id, because the field is
            // written only after OnPropertyValueChanging returns without a cancel.
            get { return _rolePermissionId; }
            // The setter is private: the id is set in the constructor or by the persistence layer
            // and is not changed by callers.
            private set
            {
                // The old value is captured once, before any listener runs, so the changing and
                // changed argument objects both report this same old id.
                Guid oldValue = _rolePermissionId;
                // Events are raised only when the object is attached and the value really changes;
                // assigning the same value, or any value while detached, stores it without
                // notification.
                if (IsAttached && oldValue != value)
                {
                    // Example: while attached, setting id A to B builds changing arguments
                    // (RolePermissionId, A, B). Assigning A again builds nothing, because the
                    // guard fails.
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ROLEPERMISSIONID_PROPERTYNAME, oldValue,
                                                                             value);
                    // This call runs before the field write, so it is the only point where a
                    // handler can still stop the assignment.
                    OnPropertyValueChanging(e);
                    // A listener on the changing event can veto the change, in which case the
                    // field keeps its old value and no changed event follows.
                    if (e.Cancel) return;
                }
                // The field is written between the changing and changed events, so changed
                // listeners already read the new value through the getter.
                _rolePermissionId = value;
                // The condition is evaluated again rather than reused, so IsAttached is read a
                // second time, after the changing handlers have run and the field has been
                // written.
                if (IsAttached && oldValue != value)
                {
                    // The changed arguments carry the old value captured at the top and the value
                    // now stored in the field.
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ROLEPERMISSIONID_PROPERTYNAME, oldValue,
                                                                            value);
                    // Raised only after the write, so a change that was cancelled never produces a
                    // changed event.
                    OnPropertyValueChanged(e);
                }
            }
        }
        /// <summary>
        /// The field and property attributes point at each other by name; both names and the
        /// ColumnInfo flags must stay in step, as the metadata layer and SetAllPermissions find
        /// columns through them.
        /// </summary>
        [PropertyName(ROLEPERMISSIONID_PROPERTYNAME), ColumnInfo(true, false)]
        private Guid _rolePermissionId;

        /// <summary>
        /// This name is used for RoleType in prompts, in the field's PropertyName link and in event
        /// arguments. RoleName reads RoleType, but this class raises no event under
        /// ROLENAME_PROPERTYNAME when RoleType changes.
        /// </summary>
        public const string ROLETYPE_PROPERTYNAME = "RoleType";

        /// <summary>
        /// Holds the RoleType enum as an int; the value decides which name RoleName returns.
        /// </summary>
        [FieldName("_roleType"),
         PromptName(ROLETYPE_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual int RoleType
        {
            // Returns the stored int without any check. A value that names no RoleTypes member is
            // returned as is, and only RoleName maps such a value to None.
            get { return _roleType; }
            // Same pattern as every setter in this class: check attachment and difference, let
            // listeners cancel, assign, then report the change.
            set
            {
                // Unlike the id, this setter is public, so any caller can change the role.
                // RoleName follows the change on its next read, because it is computed and not
                // stored.
                int oldValue = _roleType;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ROLETYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                // Example: assigning 3 over 1 while attached yields changing(RoleType, 1, 3), this
                // write, then changed(RoleType, 1, 3). A veto at the changing step leaves 1 in
                // place.
                _roleType = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ROLETYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        /// <summary>
        /// The field's PropertyName attribute points back at RoleType through the same constant, so
        /// editing the constant's string keeps both ends in step.
        /// </summary>
        [PropertyName(ROLETYPE_PROPERTYNAME), ColumnInfo(false, false)]
        private int _roleType;

        /// <summary>
        /// Passed as the first argument to both event argument constructors in the setter, so a
        /// listener that tells flags apart by name compares against this string.
        /// </summary>
        public const string PROJECTREAD_PROPERTYNAME = "ProjectRead";

        /// <summary>
        /// Each permission flag below follows the same pattern; a new one needs the constant, both
        /// attributes and a bool type to be included in EnableAllPermissions and
        /// DisableAllPermissions.
        /// </summary>
        [FieldName("_projectRead"),
         PromptName(PROJECTREAD_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool ProjectRead
        {
            // The getter reads the field directly. The field starts false, so a flag nobody has
            // set reads as false.
            get { return _projectRead; }
            set
            {
                // Trace, attached and currently false: setting true raises changing(ProjectRead,
                // false, true), stores true, then raises changed with the same pair.
                bool oldValue = _projectRead;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _projectRead = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(PROJECTREAD_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _projectRead;

        /// <summary>
        /// SetAllPermissions ignores property names and finds this property by its bool type and
        /// its ColumnInfo. The name therefore matters only to listeners and to lookups by name.
        /// </summary>
        public const string PROJECTMODIFY_PROPERTYNAME = "ProjectModify";

        [FieldName("_projectModify"),
         PromptName(PROJECTMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool ProjectModify
        {
            get { return _projectModify; }
            set
            {
                // Setting true when the flag is already true raises nothing, even while attached:
                // oldValue equals value, both guards fail, and the write stores the same bool
                // again.
                bool oldValue = _projectModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _projectModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(PROJECTMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _projectModify;

        /// <summary>
        /// Like every flag, this is a public read-write property, so callers can set it on its own
        /// or let EnableAllPermissions and DisableAllPermissions set it with the others.
        /// </summary>
        public const string PROJECTDELETE_PROPERTYNAME = "ProjectDelete";

        [FieldName("_projectDelete"),
         PromptName(PROJECTDELETE_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool ProjectDelete
        {
            get { return _projectDelete; }
            set
            {
                bool oldValue = _projectDelete;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTDELETE_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                // While IsAttached is false, ProjectDelete = true reaches this line directly,
                // stores true and raises neither event.
                _projectDelete = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTDELETE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(PROJECTDELETE_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _projectDelete;

        public const string PROJECTLOCK_PROPERTYNAME = "ProjectLock";

        [FieldName("_projectLock"),
         PromptName(PROJECTLOCK_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool ProjectLock
        {
            get { return _projectLock; }
            set
            {
                bool oldValue = _projectLock;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTLOCK_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    // If a changing handler sets Cancel while ProjectLock goes from true to false,
                    // the setter returns here and ProjectLock still reads true.
                    if (e.Cancel) return;
                }
                _projectLock = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTLOCK_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        /// <summary>
        /// SetAllPermissions checks ColumnInfo on the property, not on this field. The field's copy
        /// of the attribute therefore does not decide whether the flag takes part in the all on or
        /// off pass.
        /// </summary>
        [PropertyName(PROJECTLOCK_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _projectLock;

        public const string CONTACTMODIFY_PROPERTYNAME = "ContactModify";

        /// <summary>
        /// Virtual, like every mapped property here. PropertyInfo.SetValue dispatches virtually, so
        /// an override in a subclass would also run when SetAllPermissions sets this flag.
        /// </summary>
        [FieldName("_contactModify"),
         PromptName(CONTACTMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool ContactModify
        {
            get { return _contactModify; }
            set
            {
                // Captured before the changing handlers run, so a handler that reads ContactModify
                // during the changing event still gets this old value.
                bool oldValue = _contactModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CONTACTMODIFY_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _contactModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CONTACTMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(CONTACTMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _contactModify;

        /// <summary>
        /// AddNote follows the same pattern as the flags above. Its constant, PromptName and
        /// PropertyName must stay identical for the two attribute links to match.
        /// </summary>
        public const string ADDNOTE_PROPERTYNAME = "AddNote";

        [FieldName("_addNote"),
         PromptName(ADDNOTE_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool AddNote
        {
            // Reading a flag never raises events or touches other fields, so checking permissions
            // leaves the object unchanged.
            get { return _addNote; }
            set
            {
                bool oldValue = _addNote;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ADDNOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                // This write happens whether or not the object is attached. Only the events around
                // it depend on attachment.
                _addNote = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ADDNOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(ADDNOTE_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _addNote;

        public const string DELETENOTE_PROPERTYNAME = "DeleteNote";

        [FieldName("_deleteNote"),
         PromptName(DELETENOTE_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool DeleteNote
        {
            get { return _deleteNote; }
            set
            {
                // Example: DisableAllPermissions on an attached object with DeleteNote true gives
                // oldValue true and value false, so both events fire for this flag, carrying
                // DELETENOTE_PROPERTYNAME.
                bool oldValue = _deleteNote;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(DELETENOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _deleteNote = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(DELETENOTE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        /// <summary>
        /// Defaults to false on a new instance and keeps the restored value after deserialization,
        /// because only the parameterless constructor sets anything and it sets only the id.
        /// </summary>
        [PropertyName(DELETENOTE_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _deleteNote;

        public const string DELETEUSERNOTE_PROPERTYNAME = "DeleteUserNote";

        [FieldName("_deleteUserNote"),
         PromptName(DELETEUSERNOTE_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool DeleteUserNote
        {
            get { return _deleteUserNote; }
            set
            {
                // Setters of different flags share no state apart from the inherited events, so
                // changing DeleteUserNote never changes DeleteNote or any other flag.
                bool oldValue = _deleteUserNote;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(DELETEUSERNOTE_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _deleteUserNote = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(DELETEUSERNOTE_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        /// <summary>
        /// Same attribute pair as the property: PropertyName links back by the constant, and
        /// ColumnInfo(false, false) matches the property's own ColumnInfo.
        /// </summary>
        [PropertyName(DELETEUSERNOTE_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _deleteUserNote;

        public const string MANAGEACCESS_PROPERTYNAME = "ManageAccess";

        [FieldName("_manageAccess"),
         PromptName(MANAGEACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool ManageAccess
        {
            get { return _manageAccess; }
            set
            {
                bool oldValue = _manageAccess;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(MANAGEACCESS_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                // If true is written again while detached, the field is rewritten with true and
                // nothing else happens. Skipping the redundant write would gain nothing.
                _manageAccess = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(MANAGEACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(MANAGEACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _manageAccess;

        public const string MINDMAPACCESS_PROPERTYNAME = "MindMapAccess";

        [FieldName("_mindMapAccess"),
         PromptName(MINDMAPACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool MindMapAccess
        {
            get { return _mindMapAccess; }
            set
            {
                bool oldValue = _mindMapAccess;
                // Both guards combine IsAttached with a bool comparison, so the only assignments
                // that raise events are false to true and true to false.
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPACCESS_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _mindMapAccess = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(MINDMAPACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _mindMapAccess;

        public const string PLANNINGACCESS_PROPERTYNAME = "PlanningAccess";

        [FieldName("_planningAccess"),
         PromptName(PLANNINGACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool PlanningAccess
        {
            get { return _planningAccess; }
            set
            {
                bool oldValue = _planningAccess;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGACCESS_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                // During EnableAllPermissions the flags are set one at a time. A handler on this
                // flag that reads other flags may find some already changed and others not yet
                // changed.
                _planningAccess = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGACCESS_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(PLANNINGACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _planningAccess;

        /// <summary>
        /// Besides the event argument objects, this string is what PromptName receives, so renaming
        /// it changes the prompt and the event name together.
        /// </summary>
        public const string DOCUMENTACCESS_PROPERTYNAME = "DocumentAccess";

        [FieldName("_documentAccess"),
         PromptName(DOCUMENTACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool DocumentAccess
        {
            get { return _documentAccess; }
            set
            {
                bool oldValue = _documentAccess;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTACCESS_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                // Assigning the property rather than the field is what keeps the events working.
                // Writing _documentAccess directly inside this class would skip both events.
                _documentAccess = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(DOCUMENTACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _documentAccess;

        public const string BUDGETACCESS_PROPERTYNAME = "BudgetAccess";

        [FieldName("_budgetAccess"),
         PromptName(BUDGETACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool BudgetAccess
        {
            get { return _budgetAccess; }
            set
            {
                bool oldValue = _budgetAccess;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                // Example: a listener that cancels only when the new value is true keeps
                // BudgetAccess false on BudgetAccess = true. BudgetAccess = false from true still
                // goes through with both events.
                _budgetAccess = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(BUDGETACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _budgetAccess;

        /// <summary>
        /// Named with Read rather than Access or Modify. SetAllPermissions does not look at names,
        /// so this flag is switched on and off with the rest.
        /// </summary>
        public const string REPORTREAD_PROPERTYNAME = "ReportRead";

        [FieldName("_reportRead"),
         PromptName(REPORTREAD_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool ReportRead
        {
            get { return _reportRead; }
            set
            {
                bool oldValue = _reportRead;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(REPORTREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                // Reached only when the flag was not vetoed or the object is detached. After this
                // line, the getter returns the new value.
                _reportRead = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(REPORTREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(REPORTREAD_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _reportRead;

        public const string MANAGEMODIFY_PROPERTYNAME = "ManageModify";

        [FieldName("_manageModify"),
         PromptName(MANAGEMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool ManageModify
        {
            get { return _manageModify; }
            set
            {
                // The comparison uses this captured oldValue, so the setter tests against the
                // stored field and not against whatever the getter of an override might return.
                bool oldValue = _manageModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(MANAGEMODIFY_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _manageModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(MANAGEMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(MANAGEMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _manageModify;

        /// <summary>
        /// A new flag copied from this block needs all three names changed together: the constant's
        /// string, the FieldName argument and the field itself. Otherwise the attribute links point
        /// at the wrong member.
        /// </summary>
        public const string MINDMAPMODIFY_PROPERTYNAME = "MindMapModify";

        [FieldName("_mindMapModify"),
         PromptName(MINDMAPMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool MindMapModify
        {
            get { return _mindMapModify; }
            set
            {
                bool oldValue = _mindMapModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPMODIFY_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                // Detached or attached, this write makes ManageModify-style flags like
                // MindMapModify read the assigned value on the next get, unless a changing handler
                // cancelled first.
                _mindMapModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(MINDMAPMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _mindMapModify;

        /// <summary>
        /// The constant is public, so code outside the class can name this flag in event handlers
        /// without a string literal of its own.
        /// </summary>
        public const string PLANNINGMODIFY_PROPERTYNAME = "PlanningModify";

        [FieldName("_planningModify"),
         PromptName(PLANNINGMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool PlanningModify
        {
            get { return _planningModify; }
            set
            {
                bool oldValue = _planningModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGMODIFY_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _planningModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGMODIFY_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(PLANNINGMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _planningModify;

        /// <summary>
        /// Matches the pattern of the other Modify flags. SetAllPermissions gives it the same value
        /// as every other stored bool, with no special case.
        /// </summary>
        public const string DOCUMENTMODIFY_PROPERTYNAME = "DocumentModify";

        [FieldName("_documentModify"),
         PromptName(DOCUMENTMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool DocumentModify
        {
            get { return _documentModify; }
            set
            {
                bool oldValue = _documentModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTMODIFY_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                // Nothing ties this flag to DocumentAccess. Setting DocumentModify true leaves
                // DocumentAccess as it was, unless the caller or a listener sets it too.
                _documentModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTMODIFY_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(DOCUMENTMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _documentModify;

        /// <summary>
        /// Changing events for this flag carry BUDGETMODIFY_PROPERTYNAME, distinct from
        /// BUDGETACCESS_PROPERTYNAME, so handlers can tell the two budget flags apart.
        /// </summary>
        public const string BUDGETMODIFY_PROPERTYNAME = "BudgetModify";

        [FieldName("_budgetModify"),
         PromptName(BUDGETMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool BudgetModify
        {
            get { return _budgetModify; }
            set
            {
                bool oldValue = _budgetModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                // Example: attached, false to true with no veto: changing(false, true), this
                // write, changed(false, true). A second identical assignment afterwards raises
                // nothing.
                _budgetModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(BUDGETMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _budgetModify;

        /// <summary>
        /// Stored and switched like every other flag. The setter neither reads nor changes
        /// UserActionAccess or ActionModify.
        /// </summary>
        public const string ACTIONACCESS_PROPERTYNAME = "ActionAccess";

        [FieldName("_actionAccess"),
         PromptName(ACTIONACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool ActionAccess
        {
            get { return _actionAccess; }
            set
            {
                bool oldValue = _actionAccess;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONACCESS_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _actionAccess = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ACTIONACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(ACTIONACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _actionAccess;

        /// <summary>
        /// Another bool with ColumnInfo on the property, so EnableAllPermissions turns it on
        /// together with ActionAccess in the same pass.
        /// </summary>
        public const string USERACTIONACCESS_PROPERTYNAME = "UserActionAccess";

        [FieldName("_userActionAccess"),
         PromptName(USERACTIONACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool UserActionAccess
        {
            get { return _userActionAccess; }
            set
            {
                bool oldValue = _userActionAccess;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(USERACTIONACCESS_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _userActionAccess = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(USERACTIONACCESS_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(USERACTIONACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _userActionAccess;

        /// <summary>
        /// Written through the same setter path by SetAllPermissions, so a changing handler can
        /// veto this one flag while the pass continues with the rest.
        /// </summary>
        public const string ACTIONMODIFY_PROPERTYNAME = "ActionModify";

        [FieldName("_actionModify"),
         PromptName(ACTIONMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool ActionModify
        {
            get { return _actionModify; }
            set
            {
                bool oldValue = _actionModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _actionModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ACTIONMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(ACTIONMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _actionModify;

        /// <summary>
        /// Independent of ActionModify: each flag has its own field, constant and events.
        /// </summary>
        public const string USERACTIONMODIFY_PROPERTYNAME = "UserActionModify";

        [FieldName("_userActionModify"),
         PromptName(USERACTIONMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool UserActionModify
        {
            get { return _userActionModify; }
            set
            {
                bool oldValue = _userActionModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(USERACTIONMODIFY_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _userActionModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(USERACTIONMODIFY_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(USERACTIONMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _userActionModify;

        /// <summary>
        /// Follows the same pattern. A listener that must treat this flag specially can compare the
        /// event's property name against this constant.
        /// </summary>
        public const string FREEACTIONMODIFY_PROPERTYNAME = "FreeActionModify";

        [FieldName("_freeActionModify"),
         PromptName(FREEACTIONMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool FreeActionModify
        {
            get { return _freeActionModify; }
            set
            {
                bool oldValue = _freeActionModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(FREEACTIONMODIFY_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _freeActionModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(FREEACTIONMODIFY_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(FREEACTIONMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _freeActionModify;

        /// <summary>
        /// Declared before WorkPackageAccess. Declaration order has no effect on the setters, and
        /// the reflection pass uses whatever order the metadata returns.
        /// </summary>
        public const string WORKPACKAGEMODIFY_PROPERTYNAME = "WorkPackageModify";

        [FieldName("_workPackageModify"),
         PromptName(WORKPACKAGEMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool WorkPackageModify
        {
            get { return _workPackageModify; }
            set
            {
                bool oldValue = _workPackageModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEMODIFY_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _workPackageModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEMODIFY_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(WORKPACKAGEMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _workPackageModify;

        /// <summary>
        /// Same shape as WorkPackageModify. The two flags are set independently, and
        /// SetAllPermissions gives both the same value.
        /// </summary>
        public const string WORKPACKAGEACCESS_PROPERTYNAME = "WorkPackageAccess";

        [FieldName("_workPackageAccess"),
         PromptName(WORKPACKAGEACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool WorkPackageAccess
        {
            get { return _workPackageAccess; }
            set
            {
                bool oldValue = _workPackageAccess;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEACCESS_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _workPackageAccess = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEACCESS_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(WORKPACKAGEACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _workPackageAccess;

        /// <summary>
        /// Paired in naming with CheckListModify, but nothing in the setters links them. Each can
        /// be true while the other is false.
        /// </summary>
        public const string CHECKLISTACCESS_PROPERTYNAME = "CheckListAccess";

        [FieldName("_checkListAccess"),
         PromptName(CHECKLISTACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool CheckListAccess
        {
            get { return _checkListAccess; }
            set
            {
                bool oldValue = _checkListAccess;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTACCESS_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _checkListAccess = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTACCESS_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(CHECKLISTACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _checkListAccess;

        /// <summary>
        /// The attribute arguments here, false and false, match the field's ColumnInfo below, like
        /// every flag in the class.
        /// </summary>
        public const string CHECKLISTMODIFY_PROPERTYNAME = "CheckListModify";

        [FieldName("_checkListModify"),
         PromptName(CHECKLISTMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool CheckListModify
        {
            get { return _checkListModify; }
            set
            {
                bool oldValue = _checkListModify;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTMODIFY_PROPERTYNAME, oldValue,
                                                                             value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _checkListModify = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTMODIFY_PROPERTYNAME, oldValue,
                                                                            value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        [PropertyName(CHECKLISTMODIFY_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _checkListModify;

        /// <summary>
        /// Last stored flag in the class. It is included in EnableAllPermissions and
        /// DisableAllPermissions because the property is a bool carrying ColumnInfo, not because of
        /// its position.
        /// </summary>
        public const string NOTEACCESS_PROPERTYNAME = "NoteAccess";

        [FieldName("_noteAccess"),
         PromptName(NOTEACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        public virtual bool NoteAccess
        {
            get { return _noteAccess; }
            set
            {
                bool oldValue = _noteAccess;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(NOTEACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel) return;
                }
                _noteAccess = value;
                if (IsAttached && oldValue != value)
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(NOTEACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }
        /// <summary>
        /// Like the other flag fields, this field is written only by its own setter and read only
        /// by its own getter.
        /// </summary>
        [PropertyName(NOTEACCESS_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _noteAccess;

        /// <summary>
        /// Used only by the PromptName attribute on RoleName. No field or event in this class
        /// refers to it.
        /// </summary>
        public const string ROLENAME_PROPERTYNAME = "RoleName";

        /// <summary>
        /// Read-only and built from RoleType, with no FieldName or ColumnInfo, so it is not stored
        /// and raises no change events of its own.
        /// </summary>
        [PromptName(ROLENAME_PROPERTYNAME)]
        public string RoleName
        {
            // Computed afresh on every read with nothing cached, so the result follows RoleType as
            // soon as RoleType is set.
            get
            {
                // Starts empty, but each named case overwrites it and the default returns early,
                // so the lookup below never receives an empty name.
                var name = string.Empty;
                // RoleType is stored as a plain int and cast to the RoleType enum here; any int
                // can be stored, so the default branch covers values the enum does not name.
                switch ((RoleTypes)RoleType)
                {
                    // Only the letters of each literal matter for the key, since ToUpper folds
                    // case: Projectmanager becomes PROJECTMANAGER.
                    case RoleTypes.Projectmanager:
                        name = "Projectmanager";
                        break;
                    case RoleTypes.Employee:
                        name = "Employee";
                        break;
                    case RoleTypes.Partner:
                        name = "Partner";
                        break;
                    case RoleTypes.Customer:
                        name = "Customer";
                        break;
                    // Adding a RoleTypes member needs a case here too. Without one, the new value
                    // falls to the default branch and reads as None.
                    case RoleTypes.Additional:
                        name = "Additional";
                        break;
                    default:
                        // A RoleType value outside the five known roles returns the literal "None"
                        // without a resource lookup, so that text is not translated.
                        return "None";
                }
                // The resource key is built from the upper-cased name, e.g. Employee gives
                // "ROLEPERMISSON_EMPLOYEE". The key spelling must match the resource file exactly,
                // so renaming a case label or the prefix changes which text is found.
                return ResourceManager.GetString("ROLEPERMISSON_" + name.ToUpper());
            }
        }

        /// <summary>
        /// Sets every stored bool permission to true through the normal setters, so change tracking
        /// sees each flag that actually changes.
        /// </summary>
        public void EnableAllPermissions()
        {
            // Trace: on an attached object with only ProjectRead true, every other stored bool
            // goes from false to true with a changing and a changed event each. ProjectRead raises
            // nothing because its value does not change.
            SetAllPermissions(true);
        }

        /// <summary>
        /// Sets every stored bool permission to false; RoleType and the id stay as they are.
        /// </summary>
        public void DisableAllPermissions()
        {
            // Mirror of EnableAllPermissions. Flags already false raise no events, so calling it
            // twice in a row raises events only on the first call, unless a handler cancelled some
            // changes.
            SetAllPermissions(false);
        }

        /// <summary>
        /// The metadata is built from GetType(), the runtime type, on every call. The pass
        /// therefore covers the properties that the metadata reports for the actual object's class.
        /// </summary>
        private void SetAllPermissions(bool enabled)
        {
            // Turns on or off every persisted bool right in one pass, found by reflection instead
            // of a hand-written list. A new bool property picks this up automatically once it
            // carries ColumnInfo, so a bool column that must not follow "all on/off" needs a
            // different type or no ColumnInfo attribute.
            foreach (
                PropertyInfo pInfo in
                    new BusinessObjectMetaData(GetType()).PropertyInfos)
            {
                // Only bool properties are touched; RolePermissionId (Guid) and RoleType (int)
                // carry ColumnInfo too and must be skipped here, or SetValue would throw on the
                // type mismatch.
                if (pInfo.PropertyType != typeof (bool)) continue;

                // A bool property without ColumnInfo (a computed or helper flag) is left alone, so
                // only stored permissions change.
                var attribute = Attribute.GetCustomAttribute(pInfo, typeof (ColumnInfoAttribute));
                // SetValue goes through each property setter, so an attached object raises
                // changing and changed events per flag, and any listener that cancels keeps that
                // one flag unchanged while the loop goes on with the rest.
                if (attribute is ColumnInfoAttribute)
                    pInfo.SetValue(this, enabled, null);
            }
        }
    }
}
