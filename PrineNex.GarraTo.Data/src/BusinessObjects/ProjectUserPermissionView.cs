/*
 * Maps one row of a database view to an object holding a project id, a contact id and ten boolean
 * access flags. The view pairs every project with every user-permission row whose user SID matches
 * a contact. Each flag comes from the permission row, not the project, so a contact's flags repeat
 * across all projects: three projects and two matched permission rows give six rows. Attributes
 * tie each private field to a column name, mark ProjectId plus ContactId as the key, and register
 * the class as a view that is not read-only. Every setter follows one pattern. When the object is
 * attached and the value differs, a cancellable changing notification comes before the write and a
 * changed notification comes after it; a detached object just stores the value.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    // ReSharper disable once InheritdocConsiderUsage
    /// <inheritdoc />
    [System.Serializable]
    [PrineNex.Common.Data.BusinessObjects.DoNotObfuscateType]
    [PrineNex.Common.Data.BusinessObjects.MetaData.TableInfo(tableType: typeof (PrineNex.GarraTo.Data.BusinessObjects.ProjectUserPermissionView), isReadOnly: false, isView: true)]
    [PrineNex.Common.Data.BusinessObjects.MetaData.ViewMetaData(statement: " View $ProjectUserPermissionView$ AS SELECT\r\n                        $Project$.$ProjectId$,\r\n                        $Contact$.$ContactId$,\r\n\t                    $UserPermission$.$ProjectRead$,\r\n                        $UserPermission$.$PlanningAccess$,\r\n                        $UserPermission$.$BudgetAccess$,\r\n                        $UserPermission$.$ActionAccess$,\r\n                        $UserPermission$.$MindMapAccess$,\r\n                        $UserPermission$.$CheckListAccess$,\r\n                        $UserPermission$.$WorkPackageAccess$,\r\n                        $UserPermission$.$UserActionAccess$,\r\n                        $UserPermission$.$DocumentAccess$,\r\n                        $UserPermission$.$ManageAccess$\r\n                    FROM    \r\n                        $Project$\r\n                        CROSS JOIN $UserPermission$\r\n\t                    LEFT JOIN $Contact$ ON $Contact$.$Sid$ = $UserPermission$.$UserSid$\r\n                        WHERE $Contact$.$ContactId$ IS NOT NULL")]
    public class ProjectUserPermissionView : BusinessObjectBase
    {

        /// <summary>
        /// Property-name constants like this one are shared by three things: the PropertyName
        /// attribute on the field, the PromptName attribute on the property and the event arguments
        /// built in the setter. Changing a constant's text therefore renames the column in all
        /// three places at once.
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";

        /// <summary>
        /// ProjectId and ContactId together form the primary key, and ProjectId must not be null.
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.PROJECTID_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: true, isNullable: false)]
        private global::System.Guid _projectId;

        /// <summary>
        /// The view fills this name from Contact.ContactId through its left join on the user SID.
        /// </summary>
        public const string CONTACTID_PROPERTYNAME = "ContactId";

        /// <summary>
        /// Part of the key with the project id, yet declared nullable. The view's WHERE clause
        /// drops permission rows that matched no contact, so rows read through the view carry a
        /// value. A newly constructed object starts with null here.
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.CONTACTID_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: true, isNullable: true)]
        private global::System.Guid? _contactId;

        /// <summary>
        /// Name of the first of ten permission flags; each of these names matches a column the view
        /// takes directly from the UserPermission table.
        /// </summary>
        public const string PROJECTREAD_PROPERTYNAME = "ProjectRead";

        /// <summary>
        /// A non-nullable bool, so a new object holds false here until a value is loaded or set;
        /// the same holds for each bool field that follows.
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.PROJECTREAD_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private bool _projectRead;

        /// <summary>
        /// Column name for the planning flag; because it is read from UserPermission, its value is
        /// the same for every project paired with a given permission row.
        /// </summary>
        public const string PLANNINGACCESS_PROPERTYNAME = "PlanningAccess";

        /// <summary>
        /// Backing store for PlanningAccess; outside code reaches it only through that property,
        /// which notifies listeners when attached.
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.PLANNINGACCESS_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private bool _planningAccess;

        /// <summary>
        /// Budget flag's column name, taken from UserPermission like its neighbours.
        /// </summary>
        public const string BUDGETACCESS_PROPERTYNAME = "BudgetAccess";

        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.BUDGETACCESS_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private bool _budgetAccess;

        /// <summary>
        /// Action flag's column name; it is a separate column from the UserActionAccess flag
        /// further down.
        /// </summary>
        public const string ACTIONACCESS_PROPERTYNAME = "ActionAccess";

        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.ACTIONACCESS_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private bool _actionAccess;

        /// <summary>
        /// Mind-map flag's column name, read from UserPermission.
        /// </summary>
        public const string MINDMAPACCESS_PROPERTYNAME = "MindMapAccess";

        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.MINDMAPACCESS_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private bool _mindMapAccess;

        /// <summary>
        /// Check-list flag's column name, read from UserPermission.
        /// </summary>
        public const string CHECKLISTACCESS_PROPERTYNAME = "CheckListAccess";

        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.CHECKLISTACCESS_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private bool _checkListAccess;

        /// <summary>
        /// Work-package flag's column name, read from UserPermission.
        /// </summary>
        public const string WORKPACKAGEACCESS_PROPERTYNAME = "WorkPackageAccess";

        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.WORKPACKAGEACCESS_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private bool _workPackageAccess;

        /// <summary>
        /// Column name for UserActionAccess, distinct from ActionAccess above even though both
        /// names contain "Action".
        /// </summary>
        public const string USERACTIONACCESS_PROPERTYNAME = "UserActionAccess";

        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.USERACTIONACCESS_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private bool _userActionAccess;

        /// <summary>
        /// Document flag's column name, read from UserPermission.
        /// </summary>
        public const string DOCUMENTACCESS_PROPERTYNAME = "DocumentAccess";

        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.DOCUMENTACCESS_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private bool _documentAccess;

        /// <summary>
        /// Name of the last column listed in the view's SELECT.
        /// </summary>
        public const string MANAGEACCESS_PROPERTYNAME = "ManageAccess";

        [PrineNex.Common.Data.BusinessObjects.PropertyName(name: ProjectUserPermissionView.MANAGEACCESS_PROPERTYNAME)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        private bool _manageAccess;

        /// <summary>
        /// Parameterless constructor
        /// only used if object is created
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(category: "Microsoft.Usage", checkId: "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ProjectUserPermissionView()
            : base()
        {
            // Writes the field directly rather than through the private setter, so no changing or
            // changed notification is raised during construction. Each new object gets a different
            // random project id.
            this._projectId = System.Guid.NewGuid();
            // Contact id starts as null, a state that the nullable comparison in the ContactId
            // setter distinguishes from Guid.Empty.
            this._contactId = (System.Guid?)null;
        }

        /// <summary>
        /// Constructor.
        /// used to create an object used as parent
        /// </summary>
        /// <param name="parent"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(category: "Microsoft.Usage", checkId: "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ProjectUserPermissionView(PrineNex.Common.Data.BusinessObjects.BusinessObject parent)
            : this()
        {
            // Runs only after this() has set the fresh project id and null contact id, so the
            // parent is assigned to an object whose own fields are already initialised.
            this.SetParentBusinessObject(value: parent);
        }

        /// <summary>
        /// Business objects that are serializable must define a constructor of this form because when
        /// the object graph is serialized, only the declared public members are serialize.  When the graph
        /// is deserialized, that constructor is invoked.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public ProjectUserPermissionView(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info: info, context: context)
        {
            // After the base constructor has restored the field values from the serialization
            // info, the state is forced to Unchanged. It does not keep whatever state the base
            // left, and stays Unchanged until a later write changes it.
            this.ObjectState = PrineNex.Common.Data.BusinessObjects.BusinessObjectState.Unchanged;
        }

        /// <summary>
        /// Defines the code to construct this BO
        /// </summary>
        /// <returns></returns>
        public static global::PrineNex.Common.Data.BusinessObjects.BusinessObjectDataLoader<PrineNex.GarraTo.Data.BusinessObjects.ProjectUserPermissionView> GetLoader()
        {
            // Constructs a new GarraToPMModel on each call and asks it for the loader typed to
            // this class; no model object is cached between calls.
            return ((global::PrineNex.GarraTo.Data.BusinessObjects.GarraToPMModel)(new global::PrineNex.GarraTo.Data.BusinessObjects.GarraToPMModel())).GetLoader<ProjectUserPermissionView>();
        }

        /// <summary>
        /// Property ProjectId 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_projectId")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.PROJECTID_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: true, isNullable: false)]
        public virtual global::System.Guid ProjectId
        {
            // Returns the stored Guid unchanged; the cast is to the field's own type.
            get
            {
                return ((global::System.Guid)(this._projectId));
            }
            // The setter is private, so outside code can read the project id but cannot assign it;
            // within this class only the constructor writes the field directly.
            private set
            {
                // The old value is captured before any write so both notifications carry the
                // old/new pair, and so the finally block can repeat the same comparison.
                global::System.Guid oldValue = this._projectId;
                // Both Guids are boxed and compared with Equals, so assigning the same id again
                // raises nothing; a detached object skips the notifications and goes straight to
                // the assignment.
                if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.PROJECTID_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    // Handlers may set Cancel on this args object; the flag is read right after
                    // the call returns.
                    this.OnPropertyValueChanging(args: args);
                    // A cancelled change returns before the try block, so the field keeps its old
                    // value and no changed notification follows.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                // The try/finally makes the changed notification run after the assignment even if
                // the assignment throws.
                try
                {
                    this._projectId = value;
                }
                finally
                {
                    // The test uses the captured old value, not the field, so it gives the same
                    // answer as the test before the write.
                    if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.PROJECTID_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        // Raised after the field already holds the new value, so handlers reading
                        // ProjectId see the new id.
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }

        /// <summary>
        /// Property ContactId 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_contactId")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.CONTACTID_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: true, isNullable: true)]
        public virtual global::System.Guid? ContactId
        {
            // Returns the nullable as stored, including null when no contact id has been set.
            get
            {
                return ((global::System.Guid?)(this._contactId));
            }
            // Unlike ProjectId this setter is public, so callers can change this key part
            // directly; the same cancel-then-notify sequence applies.
            set
            {
                // Kept so that both notifications report the previous contact id, null included.
                global::System.Guid? oldValue = this._contactId;
                // Equality is spelled out for nullables: a change is seen when exactly one side is
                // null or both have differing values. For example, old null and new Guid.Empty
                // differ in HasValue, so a change is detected even though GetValueOrDefault gives
                // Guid.Empty on both sides. Two nulls pass neither test, so nothing is raised.
                if (this.IsAttached && (oldValue.HasValue != value.HasValue || oldValue.GetValueOrDefault() != value.GetValueOrDefault()))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.CONTACTID_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    this.OnPropertyValueChanging(args: args);
                    // A handler that sets Cancel keeps the old contact id in place and suppresses
                    // the changed notification.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    // Reached when the object is detached, when the value is unchanged or when no
                    // handler cancelled the change.
                    this._contactId = value;
                }
                finally
                {
                    // Repeats the nullable comparison from before the write, so the changed
                    // notification fires exactly when the changing one did and was not cancelled.
                    if (this.IsAttached && (oldValue.HasValue != value.HasValue || oldValue.GetValueOrDefault() != value.GetValueOrDefault()))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.CONTACTID_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        // Handlers run with the new contact id already stored.
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }

        /// <summary>
        /// Property ProjectRead 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_projectRead")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.PROJECTREAD_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual bool ProjectRead
        {
            // Reads the flag with no side effects.
            get
            {
                return ((bool)(this._projectRead));
            }
            // Public setter following the same sequence as the key properties: check, changing
            // notification, optional cancel, write, changed notification.
            set
            {
                bool oldValue = this._projectRead;
                // Comparing boxed bools with Equals means only a true/false flip counts as a
                // change; setting true on a flag that is already true raises nothing.
                if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.PROJECTREAD_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    this.OnPropertyValueChanging(args: args);
                    // Cancel leaves ProjectRead at its previous value.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    // The write happens even when the object is detached, just without any
                    // notification.
                    this._projectRead = value;
                }
                finally
                {
                    if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.PROJECTREAD_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        // After the flip, listeners see the new ProjectRead value together with
                        // the old one in the args.
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }

        /// <summary>
        /// Property PlanningAccess 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_planningAccess")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.PLANNINGACCESS_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual bool PlanningAccess
        {
            get
            {
                return ((bool)(this._planningAccess));
            }
            // Same notify pattern, keyed by PLANNINGACCESS_PROPERTYNAME so listeners can tell this
            // flag from the others.
            set
            {
                bool oldValue = this._planningAccess;
                // Only a real flip while attached starts the notifications; for example, true to
                // false qualifies, false to false does not.
                if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.PLANNINGACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    this.OnPropertyValueChanging(args: args);
                    // If a handler cancels, the flag stays as it was.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    this._planningAccess = value;
                }
                finally
                {
                    // The old value captured before the write makes this test match the earlier
                    // one.
                    if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.PLANNINGACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }

        /// <summary>
        /// Property BudgetAccess 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_budgetAccess")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.BUDGETACCESS_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual bool BudgetAccess
        {
            get
            {
                return ((bool)(this._budgetAccess));
            }
            // Budget flag setter; the same cancellable write with before and after notifications.
            set
            {
                bool oldValue = this._budgetAccess;
                // Attached and different: both conditions are needed before any event args are
                // built.
                if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.BUDGETACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    this.OnPropertyValueChanging(args: args);
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    // Assigned inside try so the finally notification follows even if the write
                    // fails.
                    this._budgetAccess = value;
                }
                finally
                {
                    if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.BUDGETACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }

        /// <summary>
        /// Property ActionAccess 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_actionAccess")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.ACTIONACCESS_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual bool ActionAccess
        {
            get
            {
                return ((bool)(this._actionAccess));
            }
            // Action flag setter, named by ACTIONACCESS_PROPERTYNAME in its event args.
            set
            {
                bool oldValue = this._actionAccess;
                if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.ACTIONACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    this.OnPropertyValueChanging(args: args);
                    // A cancelled change exits early and skips the try/finally entirely.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    this._actionAccess = value;
                }
                finally
                {
                    // No changed notification when detached or when the value was the same.
                    if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.ACTIONACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }

        /// <summary>
        /// Property MindMapAccess 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_mindMapAccess")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.MINDMAPACCESS_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual bool MindMapAccess
        {
            get
            {
                return ((bool)(this._mindMapAccess));
            }
            // Mind-map flag setter; only a flip while attached is reported.
            set
            {
                bool oldValue = this._mindMapAccess;
                if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.MINDMAPACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    this.OnPropertyValueChanging(args: args);
                    // A handler can veto the flip here.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    this._mindMapAccess = value;
                }
                finally
                {
                    // The pre-write value is compared with the new one, not the field after
                    // assignment.
                    if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.MINDMAPACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }

        /// <summary>
        /// Property CheckListAccess 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_checkListAccess")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.CHECKLISTACCESS_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual bool CheckListAccess
        {
            get
            {
                return ((bool)(this._checkListAccess));
            }
            // Check-list flag setter, same sequence as the flags above.
            set
            {
                bool oldValue = this._checkListAccess;
                if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.CHECKLISTACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    this.OnPropertyValueChanging(args: args);
                    // Cancel keeps CheckListAccess unchanged.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    this._checkListAccess = value;
                }
                finally
                {
                    // Listeners are told of the new value only when the earlier check passed and
                    // the write went ahead.
                    if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.CHECKLISTACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }

        /// <summary>
        /// Property WorkPackageAccess 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_workPackageAccess")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.WORKPACKAGEACCESS_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual bool WorkPackageAccess
        {
            get
            {
                return ((bool)(this._workPackageAccess));
            }
            // Work-package flag setter; event args carry WORKPACKAGEACCESS_PROPERTYNAME.
            set
            {
                bool oldValue = this._workPackageAccess;
                if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.WORKPACKAGEACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    this.OnPropertyValueChanging(args: args);
                    // The early return on cancel leaves the field and listeners untouched.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    // The write happens whether or not the object is attached.
                    this._workPackageAccess = value;
                }
                finally
                {
                    if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.WORKPACKAGEACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }

        /// <summary>
        /// Property UserActionAccess 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_userActionAccess")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.USERACTIONACCESS_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual bool UserActionAccess
        {
            get
            {
                return ((bool)(this._userActionAccess));
            }
            // Setter for UserActionAccess, independent of ActionAccess: changing one does not
            // touch the other.
            set
            {
                bool oldValue = this._userActionAccess;
                if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.USERACTIONACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    this.OnPropertyValueChanging(args: args);
                    // A veto from a changing handler stops the write.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    this._userActionAccess = value;
                }
                finally
                {
                    // The test is repeated with the captured old value so the changed notification
                    // pairs with the changing one.
                    if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.USERACTIONACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }

        /// <summary>
        /// Property DocumentAccess 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_documentAccess")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.DOCUMENTACCESS_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual bool DocumentAccess
        {
            get
            {
                return ((bool)(this._documentAccess));
            }
            // Document flag setter, following the same cancellable pattern.
            set
            {
                bool oldValue = this._documentAccess;
                if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.DOCUMENTACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    this.OnPropertyValueChanging(args: args);
                    // Cancel leaves DocumentAccess at its previous value.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    this._documentAccess = value;
                }
                finally
                {
                    // Detached objects or unchanged values raise nothing here.
                    if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.DOCUMENTACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }

        /// <summary>
        /// Property ManageAccess 
        /// </summary>
        [PrineNex.Common.Data.BusinessObjects.FieldName(name: "_manageAccess")]
        [global::PrineNex.Common.Data.BusinessObjects.PromptName(name: ProjectUserPermissionView.MANAGEACCESS_PROPERTYNAME, tableName: null, isExcludeFromEnumeration: false, isGloballyNullable: false)]
        [global::PrineNex.Common.Data.BusinessObjects.MetaData.ColumnInfo(isPrimaryKey: false, isNullable: false)]
        public virtual bool ManageAccess
        {
            get
            {
                return ((bool)(this._manageAccess));
            }
            // Last flag setter, for ManageAccess; event args carry MANAGEACCESS_PROPERTYNAME.
            set
            {
                bool oldValue = this._manageAccess;
                // Only a real flip while attached starts the notifications.
                if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                {
                    PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangingEventArgs(propertyName: ProjectUserPermissionView.MANAGEACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                    this.OnPropertyValueChanging(args: args);
                    // If cancelled, ManageAccess keeps its old value and no changed notification
                    // is sent.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    this._manageAccess = value;
                }
                finally
                {
                    // Matches the pre-write test, so the changed notification pairs with a
                    // changing notification that was not cancelled.
                    if (this.IsAttached && false == ((global::System.Object)oldValue).Equals((global::System.Object)value))
                    {
                        PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs args = new PrineNex.Common.Data.BusinessObjects.BusinessObjectPropertyValueChangedEventArgs(propertyName: ProjectUserPermissionView.MANAGEACCESS_PROPERTYNAME, oldValue: oldValue, newValue: value);
                        // Raised after the write, with the old and new ManageAccess values in the
                        // args.
                        this.OnPropertyValueChanged(args: args);
                    }
                }
            }
        }
    }
}
