/*
 * Maps one row of a database view that merges project permission rows from two other views, one
 * for user permissions and one for role permissions, into a single result keyed by project and
 * contact. Each row carries ten nullable integer access columns beside the project and contact
 * identifiers. Instances come either from the loader returned by GetLoader or from the
 * constructors, which seed ProjectId with a fresh Guid. Every property setter follows one pattern:
 * while the object is attached and the value really changes, it raises a cancellable changing
 * notification before storing and a changed notification after, both tagged with the name constant
 * declared beside each field.
 */
using System;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;



namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The class is marked serializable and also supplies the SerializationInfo constructor below,
    /// so it can travel through binary serialization along with the base class state.
    /// </summary>
    [Serializable]
    [TableInfo(typeof(PermissionUnionView), false, true)]
    [ViewMetaData(@"VIEW $PermissionUnionView$ AS 
        SELECT $ProjectId$, $ContactId$, $ProjectRead$, $PlanningAccess$, $BudgetAccess$, $ActionAccess$, $MindMapAccess$, $CheckListAccess$, $WorkPackageAccess$, $UserActionAccess$, $DocumentAccess$, $ManageAccess$
        FROM $ProjectUserPermissionView$
        UNION
        SELECT $ProjectId$, $ContactId$, $ProjectRead$, $PlanningAccess$, $BudgetAccess$, $ActionAccess$, $MindMapAccess$, $CheckListAccess$, $WorkPackageAccess$, $UserActionAccess$, $DocumentAccess$, $ManageAccess$
        FROM $ProjectRolePermissionView$")]
    [DoNotObfuscateType]
    public class PermissionUnionView : BusinessObjectBase
    {
        #region Construction
        /// <summary>
        /// The default constructor is the base for the parent constructor too, so every object
        /// built in code starts with a project identifier already set.
        /// </summary>
        public PermissionUnionView() : base()
        {
            // Assigns the backing field directly rather than the ProjectId setter, so no changing
            // or changed notification is raised during construction.
            _projectId = Guid.NewGuid();
        }


        /// <summary>
        /// Chains to the default constructor first, so the new Guid is already in place before the
        /// parent is attached.
        /// </summary>
        public PermissionUnionView(BusinessObject parent) : this()
        {
            // Setting the parent happens after the field defaults, so any notification the base
            // class raises on attachment sees a fully initialised ProjectId.
            base.SetParentBusinessObject(parent);
        }


        /// <summary>
        /// Restores the object from serialized data through the base class; the default constructor
        /// is not run on this path, so ProjectId is not regenerated.
        /// </summary>
        public PermissionUnionView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Forces the restored object into the Modified state regardless of the state it had
            // when it was serialized.
            this.ObjectState = BusinessObjectState.Modified;
        }
        #endregion


        #region DataLoader

        /// <summary>
        /// Each call builds a new model instance and returns a loader typed on this class; callers
        /// that load repeatedly get a separate model each time.
        /// </summary>
        public static BusinessObjectDataLoader<PermissionUnionView> GetLoader()
        {
            return new GarraToPMModel().GetLoader<PermissionUnionView>();
        }
        #endregion


        #region Properties

        /// <summary>
        /// The constant is shared by the PropertyName and PromptName attributes and by both change
        /// notifications, so renaming the property means changing only this string.
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [PropertyName(PROJECTID_PROPERTYNAME)]
        [ColumnInfo(true, false)]
        private Guid _projectId;
        /// <summary>
        /// FieldName ties the public property to its backing field by the literal name, which must
        /// be kept in step with the field declaration above if either is renamed.
        /// </summary>
        [FieldName("_projectId"), PromptName(PROJECTID_PROPERTYNAME), ColumnInfo(true, false)]
        public virtual Guid ProjectId
        {
            get
            {
                return _projectId;
            }
            // The setter is private and no member of this class calls it, so outside the
            // constructors the value only changes through the backing field named in FieldName.
            private set
            {
                // The old value is captured before anything else so both notifications can report
                // it and the equality test compares old against new.
                Guid __tempValue = _projectId;
                // Notifications fire only when the object is attached; a detached object just
                // stores the value silently, which is why the constructor path raises nothing.
                if (this.IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, __tempValue, value);
                    this.OnPropertyValueChanging(__e);
                    // A handler that sets Cancel stops the assignment entirely: the field keeps
                    // its old value and no changed notification follows.
                    if (__e.Cancel) return;
                }
                // The field is assigned whether or not the object is attached; the guard above
                // only governs whether listeners are asked first.
                _projectId = value;
                // The same two conditions are re-evaluated after the store, so a changed
                // notification follows only a changing notification that was not cancelled.
                if (this.IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, __tempValue, value);
                    this.OnPropertyValueChanged(__e);
                }
            }
        }

        /// <summary>
        /// ContactId is nullable, so a row can have a project identifier without a contact; its
        /// ColumnInfo arguments differ from those on ProjectId.
        /// </summary>
        public const string CONTACTID_PROPERTYNAME = "ContactId";
        [PropertyName(CONTACTID_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private Guid? _contactId;
        /// <summary>
        /// Unlike ProjectId, this setter is public, so callers can reassign the contact and receive
        /// the usual notifications.
        /// </summary>
        [FieldName("_contactId"), PromptName(CONTACTID_PROPERTYNAME), ColumnInfo(false, true)]
        public virtual Guid? ContactId
        {
            get
            {
                return _contactId;
            }
            set
            {
                Guid? __tempValue = _contactId;
                // Comparison uses lifted nullable equality: null to null counts as no change and
                // raises nothing, while null to any Guid counts as a change.
                if (this.IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, __tempValue, value);
                    this.OnPropertyValueChanging(__e);
                    // Returning here leaves _contactId untouched, so listeners can veto a contact
                    // change before it is stored.
                    if (__e.Cancel) return;
                }
                _contactId = value;
                // The changed notification carries the old and new values so listeners can react
                // without rereading the property.
                if (this.IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, __tempValue, value);
                    this.OnPropertyValueChanged(__e);
                }
            }
        }

        /// <summary>
        /// The ten access columns that follow are all int?, matching columns that may hold NULL in
        /// either source view.
        /// </summary>
        public const string PROJECTREAD_PROPERTYNAME = "ProjectRead";
        [PropertyName(PROJECTREAD_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _projectRead;
        [FieldName("_projectRead"), PromptName(PROJECTREAD_PROPERTYNAME), ColumnInfo(false, true)]
        public virtual int? ProjectRead
        {
            get
            {
                return _projectRead;
            }
            set
            {
                int? __tempValue = _projectRead;
                // Same attached-and-different guard as the identifier properties; with int? a
                // change from 0 to null is a change, but null to null is not.
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTREAD_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanging(__e);
                    if (__e.Cancel) return;
                }
                _projectRead = value;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTREAD_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanged(__e);
                }
            }
        }

        /// <summary>
        /// PlanningAccess is read straight from the view column of the same name in both branches
        /// of the UNION.
        /// </summary>
        public const string PLANNINGACCESS_PROPERTYNAME = "PlanningAccess";
        [PropertyName(PLANNINGACCESS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _planningAccess;
        [FieldName("_planningAccess"), PromptName(PLANNINGACCESS_PROPERTYNAME), ColumnInfo(false, true)]
        public virtual int? PlanningAccess
        {
            get
            {
                return _planningAccess;
            }
            set
            {
                int? __tempValue = _planningAccess;
                // The guard reads IsAttached without the this qualifier used in the identifier
                // setters; the behaviour is identical.
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanging(__e);
                    if (__e.Cancel) return;
                }
                _planningAccess = value;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanged(__e);
                }
            }
        }

        /// <summary>
        /// BudgetAccess follows the same nullable pattern; a NULL from the view arrives as a null
        /// value here rather than zero.
        /// </summary>
        public const string BUDGETACCESS_PROPERTYNAME = "BudgetAccess";
        [PropertyName(BUDGETACCESS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _budgetAccess;
        [FieldName("_budgetAccess"), PromptName(BUDGETACCESS_PROPERTYNAME), ColumnInfo(false, true)]
        public virtual int? BudgetAccess
        {
            get
            {
                return _budgetAccess;
            }
            set
            {
                int? __tempValue = _budgetAccess;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanging(__e);
                    if (__e.Cancel) return;
                }
                _budgetAccess = value;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanged(__e);
                }
            }
        }

        /// <summary>
        /// ActionAccess is a separate column from UserActionAccess further down, and each has its
        /// own name constant and notifications.
        /// </summary>
        public const string ACTIONACCESS_PROPERTYNAME = "ActionAccess";
        [PropertyName(ACTIONACCESS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _actionAccess;
        [FieldName("_actionAccess"), PromptName(ACTIONACCESS_PROPERTYNAME), ColumnInfo(false, true)]
        public virtual int? ActionAccess
        {
            get
            {
                return _actionAccess;
            }
            set
            {
                int? __tempValue = _actionAccess;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanging(__e);
                    if (__e.Cancel) return;
                }
                _actionAccess = value;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(ACTIONACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanged(__e);
                }
            }
        }

        /// <summary>
        /// MindMapAccess sits in the same position in both SELECT lists of the view, keeping the
        /// UNION column order aligned.
        /// </summary>
        public const string MINDMAPACCESS_PROPERTYNAME = "MindMapAccess";
        [PropertyName(MINDMAPACCESS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _mindMapAccess;
        [FieldName("_mindMapAccess"), PromptName(MINDMAPACCESS_PROPERTYNAME), ColumnInfo(false, true)]
        public virtual int? MindMapAccess
        {
            get
            {
                return _mindMapAccess;
            }
            set
            {
                int? __tempValue = _mindMapAccess;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanging(__e);
                    if (__e.Cancel) return;
                }
                _mindMapAccess = value;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanged(__e);
                }
            }
        }

        /// <summary>
        /// CheckListAccess uses the same cancel-then-store-then-notify sequence, so a vetoed change
        /// leaves the previous value visible to readers.
        /// </summary>
        public const string CHECKLISTACCESS_PROPERTYNAME = "CheckListAccess";
        [PropertyName(CHECKLISTACCESS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _checkListAccess;
        [FieldName("_checkListAccess"), PromptName(CHECKLISTACCESS_PROPERTYNAME), ColumnInfo(false, true)]
        public virtual int? CheckListAccess
        {
            get
            {
                return _checkListAccess;
            }
            set
            {
                int? __tempValue = _checkListAccess;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanging(__e);
                    if (__e.Cancel) return;
                }
                _checkListAccess = value;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanged(__e);
                }
            }
        }

        /// <summary>
        /// WorkPackageAccess, like the other access properties, has a public setter, so changes
        /// made in code are not blocked by this class itself.
        /// </summary>
        public const string WORKPACKAGEACCESS_PROPERTYNAME = "WorkPackageAccess";
        [PropertyName(WORKPACKAGEACCESS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _workPackageAccess;
        [FieldName("_workPackageAccess"), PromptName(WORKPACKAGEACCESS_PROPERTYNAME), ColumnInfo(false, true)]
        public virtual int? WorkPackageAccess
        {
            get
            {
                return _workPackageAccess;
            }
            set
            {
                int? __tempValue = _workPackageAccess;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanging(__e);
                    if (__e.Cancel) return;
                }
                _workPackageAccess = value;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanged(__e);
                }
            }
        }

        /// <summary>
        /// UserActionAccess is one of the twelve columns both source views must expose under this
        /// exact name for the view to build.
        /// </summary>
        public const string USERACTIONACCESS_PROPERTYNAME = "UserActionAccess";
        [PropertyName(USERACTIONACCESS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _userActionAccess;
        [FieldName("_userActionAccess"), PromptName(USERACTIONACCESS_PROPERTYNAME), ColumnInfo(false, true)]
        public virtual int? UserActionAccess
        {
            get
            {
                return _userActionAccess;
            }
            set
            {
                int? __tempValue = _userActionAccess;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(USERACTIONACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanging(__e);
                    if (__e.Cancel) return;
                }
                _userActionAccess = value;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(USERACTIONACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanged(__e);
                }
            }
        }

        /// <summary>
        /// DocumentAccess follows the same pattern; only the constant, field and property names
        /// change from block to block.
        /// </summary>
        public const string DOCUMENTACCESS_PROPERTYNAME = "DocumentAccess";
        [PropertyName(DOCUMENTACCESS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _documentAccess;
        [FieldName("_documentAccess"), PromptName(DOCUMENTACCESS_PROPERTYNAME), ColumnInfo(false, true)]
        public virtual int? DocumentAccess
        {
            get
            {
                return _documentAccess;
            }
            set
            {
                int? __tempValue = _documentAccess;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanging(__e);
                    if (__e.Cancel) return;
                }
                _documentAccess = value;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanged(__e);
                }
            }
        }

        /// <summary>
        /// ManageAccess is the last column in both SELECT lists; a new access column added after it
        /// needs a new block of this shape.
        /// </summary>
        public const string MANAGEACCESS_PROPERTYNAME = "ManageAccess";
        [PropertyName(MANAGEACCESS_PROPERTYNAME)]
        [ColumnInfo(false, true)]
        private int? _manageAccess;
        [FieldName("_manageAccess"), PromptName(MANAGEACCESS_PROPERTYNAME), ColumnInfo(false, true)]
        public virtual int? ManageAccess
        {
            get
            {
                return _manageAccess;
            }
            set
            {
                int? __tempValue = _manageAccess;
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs __e = new BusinessObjectPropertyValueChangingEventArgs(MANAGEACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanging(__e);
                    if (__e.Cancel) return;
                }
                _manageAccess = value;
                // This last changed notification, like the others, fires only after a successful,
                // uncancelled store on an attached object.
                if (IsAttached && __tempValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs __e = new BusinessObjectPropertyValueChangedEventArgs(MANAGEACCESS_PROPERTYNAME, __tempValue, value);
                    OnPropertyValueChanged(__e);
                }
            }
        }

        #endregion End of Properties

    }
}
