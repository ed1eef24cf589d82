/*
 * Maps one row of a database view to an object. The view groups the rows of PermissionUnionView by
 * contact and project and keeps the highest value of each access column, so each object holds one
 * contact's combined access levels on one project. Instances are built empty, attached to a
 * parent, rebuilt from serialized data, or loaded through the loader that GetLoader returns. Every
 * public setter follows the same pattern. When the object is attached and the value really
 * changes, it raises a cancellable changing event, stores the value, and then raises a changed
 * event. Otherwise it only stores the value.
 */
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System;
using System.Runtime.Serialization;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The BusinessObject that represents the ProjectPermissionUnionView view.
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof (ProjectPermissionUnionView), false, true)]
    [ViewMetaData(
        @"VIEW $ProjectPermissionUnionView$ AS SELECT
                    $ProjectId$,
                    $ContactId$,
                    MAX($ProjectRead$) as $ProjectRead$,
                    Max($PlanningAccess$) as $PlanningAccess$,
                    Max($BudgetAccess$) as $BudgetAccess$,
                    Max($ActionAccess$) as $ActionAccess$,
                    Max($MindMapAccess$) as $MindMapAccess$,
                    Max($CheckListAccess$) as $CheckListAccess$,
                    Max($WorkPackageAccess$) as $WorkPackageAccess$,
                    Max($UserActionAccess$) as $UserActionAccess$,
                    Max($DocumentAccess$) as $DocumentAccess$,
                    Max($ManageAccess$) as $ManageAccess$
                    
                    FROM 
                    $PermissionUnionView$
                GROUP BY $ContactId$, $ProjectId$
                ",PostCreationMode.FillOnlyAtSqlEnumProviders)]
    public class ProjectPermissionUnionView : BusinessObjectBase
    {
        #region Default

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectPermissionUnionView"/> class.
        /// </summary>
        public ProjectPermissionUnionView()
        {
            // A new instance gets a random ProjectId. ProjectId has only a private setter, so no
            // code outside this class can replace it after construction. Two instances built this
            // way therefore never share a project key by accident.
            this._projectId = Guid.NewGuid();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectPermissionUnionView"/> class.
        /// </summary>
        /// <param name="parent">The business object that contains this instance as part of its child collection.</param>
        public ProjectPermissionUnionView(BusinessObject parent) : this()
        {
            // The chained this() call runs first, so the ProjectId is already set when the parent
            // link is made.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectPermissionUnionView"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context.</param>
        public ProjectPermissionUnionView(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // After the base constructor restores the serialized state, the object is marked as
            // Fetched. A deserialized copy is then treated as data already read from the store
            // rather than as a newly created object.
            ObjectState = BusinessObjectState.Fetched;
        }

        
        /// <summary>
        /// Gets the business object data loader for ProjectPermissionUnionView
        /// </summary>
        /// <returns>The business object data loader for ProjectPermissionUnionView</returns>
        public static BusinessObjectDataLoader<ProjectPermissionUnionView> GetLoader()
        {
            // Each call builds a new GarraToPMModel and asks it for a typed loader, so no model
            // instance is shared between callers of this method.
            return new GarraToPMModel().GetLoader<ProjectPermissionUnionView>();
        }

        #endregion

        #region Properties

        #region ProjectId

        /// <summary>
        /// ProjectId property name.
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        /// <summary>
        /// Backing field for the view's project column. It is the only field in this class with
        /// ColumnInfo(true, false). Every other column uses (false, true).
        /// </summary>
        [PropertyName("ProjectId")]
        [ColumnInfo(true, false)]
        private Guid _projectId;
        /// <summary>
        ///  Gets the ProjectId
        /// </summary>
        [FieldName("_projectId")]
        [PromptName("ProjectId")]
        [ColumnInfo(true, false)]
        public virtual Guid ProjectId
        {
            get { return this._projectId; }
            // The setter is private, so only this class can change the project key. It still
            // raises the same changing and changed events as the public setters.
            private set
            {
                Guid oldValue = this._projectId;
                // Events fire only when IsAttached is true and the value actually differs.
                // Assigning the same Guid again, or any value while detached, never notifies
                // listeners.
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(instanceArgs);
                    // A changing handler can set Cancel to reject the assignment. The method then
                    // returns before the field is written, and no changed event follows.
                    if (instanceArgs.Cancel)
                    {
                        return;
                    }
                }
                // The field is written between the two events. Changing handlers see the old value
                // still stored, and changed handlers see the new one.
                this._projectId = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #region ContactId

        /// <summary>
        /// ContactId property name.
        /// </summary>
        public const string CONTACTID_PROPERTYNAME = "ContactId";
        /// <summary>
        /// ContactId is one of the two GROUP BY keys in the view. Standard SQL puts all NULL
        /// contact ids of a project into a single group, which is why this field is nullable.
        /// </summary>
        [PropertyName("ContactId")]
        [ColumnInfo(false, true)]
        private Guid? _contactId;
        /// <summary>
        ///  Gets the ContactId
        /// </summary>
        [FieldName("_contactId")]
        [PromptName("ContactId")]
        [ColumnInfo(false, true)]
        public virtual Guid? ContactId
        {
            get { return this._contactId; }
            set
            {
                Guid? oldValue = this._contactId;
                // Comparing Guid? values with != treats two nulls as equal and null against any
                // Guid as unequal. Setting null to a Guid, or a Guid back to null, raises both
                // events when attached.
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(instanceArgs);
                    // If a handler cancels, the old contact id stays in place and the method
                    // returns without raising a changed event.
                    if (instanceArgs.Cancel)
                    {
                        return;
                    }
                }
                this._contactId = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #region ProjectRead

        /// <summary>
        /// ProjectRead property name.
        /// </summary>
        public const string PROJECTREAD_PROPERTYNAME = "ProjectRead";
        /// <summary>
        /// Holds MAX(ProjectRead) across the grouped rows. For example, if the contact has two
        /// source rows for the project with values 0 and 1, this field holds 1. SQL MAX skips
        /// NULLs, so it is null only when every grouped row had NULL here.
        /// </summary>
        [PropertyName("ProjectRead")]
        [ColumnInfo(false, true)]
        private int? _projectRead;
        /// <summary>
        ///  Gets the ProjectRead
        /// </summary>
        [FieldName("_projectRead")]
        [PromptName("ProjectRead")]
        [ColumnInfo(false, true)]
        public virtual int? ProjectRead
        {
            get { return this._projectRead; }
            set
            {
                int? oldValue = this._projectRead;
                // Same gating as the other setters: no events while detached, and none when the
                // new value equals the old one, including null to null.
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(instanceArgs);
                    if (instanceArgs.Cancel)
                    {
                        return;
                    }
                }
                // The value is stored only after no handler cancelled the change.
                this._projectRead = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #region PlanningAccess

        /// <summary>
        /// PlanningAccess property name.
        /// </summary>
        public const string PLANNINGACCESS_PROPERTYNAME = "PlanningAccess";
        /// <summary>
        /// Holds the highest PlanningAccess among the contact's source rows for this project. Rows
        /// with values 2, NULL and 1 give 2.
        /// </summary>
        [PropertyName("PlanningAccess")]
        [ColumnInfo(false, true)]
        private int? _planningAccess;
        /// <summary>
        ///  Gets the PlanningAccess
        /// </summary>
        [FieldName("_planningAccess")]
        [PromptName("PlanningAccess")]
        [ColumnInfo(false, true)]
        public virtual int? PlanningAccess
        {
            get { return this._planningAccess; }
            set
            {
                int? oldValue = this._planningAccess;
                // The int? comparison lifts to nullable semantics. 2 to 2 raises nothing, while
                // null to 0 counts as a change and raises both events when attached.
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(instanceArgs);
                    if (instanceArgs.Cancel)
                    {
                        return;
                    }
                }
                // Any later change to this field goes through the same changing and changed events
                // for PLANNINGACCESS_PROPERTYNAME.
                this._planningAccess = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #region BudgetAccess

        /// <summary>
        /// BudgetAccess property name.
        /// </summary>
        public const string BUDGETACCESS_PROPERTYNAME = "BudgetAccess";
        /// <summary>
        /// Holds the maximum BudgetAccess across grouped rows. Each column is aggregated on its
        /// own, so this value may come from a different source row than PlanningAccess.
        /// </summary>
        [PropertyName("BudgetAccess")]
        [ColumnInfo(false, true)]
        private int? _budgetAccess;
        /// <summary>
        ///  Gets the BudgetAccess
        /// </summary>
        [FieldName("_budgetAccess")]
        [PromptName("BudgetAccess")]
        [ColumnInfo(false, true)]
        public virtual int? BudgetAccess
        {
            get { return this._budgetAccess; }
            set
            {
                int? oldValue = this._budgetAccess;
                if (IsAttached == true && oldValue != value)
                {
                    // The event arguments carry the property name constant together with the old
                    // and new values. Handlers can tell which column is changing without
                    // inspecting the object.
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(BUDGETACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(instanceArgs);
                    if (instanceArgs.Cancel)
                    {
                        return;
                    }
                }
                // This runs only when the object is detached, unchanged, or the change was not
                // cancelled.
                this._budgetAccess = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(BUDGETACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #region ActionAccess

        /// <summary>
        /// ActionAccess property name.
        /// </summary>
        public const string ACTIONACCESS_PROPERTYNAME = "ActionAccess";
        /// <summary>
        /// Holds the highest ActionAccess value of the grouped rows, or null when all of them are
        /// NULL.
        /// </summary>
        [PropertyName("ActionAccess")]
        [ColumnInfo(false, true)]
        private int? _actionAccess;
        /// <summary>
        ///  Gets the ActionAccess
        /// </summary>
        [FieldName("_actionAccess")]
        [PromptName("ActionAccess")]
        [ColumnInfo(false, true)]
        public virtual int? ActionAccess
        {
            get { return this._actionAccess; }
            set
            {
                int? oldValue = this._actionAccess;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(ACTIONACCESS_PROPERTYNAME, oldValue, value);
                    // Listeners get a chance to veto here before the field is updated.
                    OnPropertyValueChanging(instanceArgs);
                    if (instanceArgs.Cancel)
                    {
                        return;
                    }
                }
                // The stored value is what later reads of ActionAccess return. No range check is
                // applied, so any int or null is accepted.
                this._actionAccess = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(ACTIONACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #region MindMapAccess

        /// <summary>
        /// MindMapAccess property name.
        /// </summary>
        public const string MINDMAPACCESS_PROPERTYNAME = "MindMapAccess";
        /// <summary>
        /// Holds MAX(MindMapAccess) for the contact-project pair. For example, source values 1 and
        /// 3 give 3.
        /// </summary>
        [PropertyName("MindMapAccess")]
        [ColumnInfo(false, true)]
        private int? _mindMapAccess;
        /// <summary>
        ///  Gets the MindMapAccess
        /// </summary>
        [FieldName("_mindMapAccess")]
        [PromptName("MindMapAccess")]
        [ColumnInfo(false, true)]
        public virtual int? MindMapAccess
        {
            get { return this._mindMapAccess; }
            set
            {
                int? oldValue = this._mindMapAccess;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(instanceArgs);
                    // A cancelled change leaves the previous MindMapAccess value untouched.
                    if (instanceArgs.Cancel)
                    {
                        return;
                    }
                }
                this._mindMapAccess = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPACCESS_PROPERTYNAME, oldValue, value);
                    // The changed event reports the value now stored in the field.
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #region CheckListAccess

        /// <summary>
        /// CheckListAccess property name.
        /// </summary>
        public const string CHECKLISTACCESS_PROPERTYNAME = "CheckListAccess";
        /// <summary>
        /// Holds the largest CheckListAccess value among the contact's source rows for this
        /// project.
        /// </summary>
        [PropertyName("CheckListAccess")]
        [ColumnInfo(false, true)]
        private int? _checkListAccess;
        /// <summary>
        ///  Gets the CheckListAccess
        /// </summary>
        [FieldName("_checkListAccess")]
        [PromptName("CheckListAccess")]
        [ColumnInfo(false, true)]
        public virtual int? CheckListAccess
        {
            get { return this._checkListAccess; }
            set
            {
                int? oldValue = this._checkListAccess;
                // While detached, the field is simply overwritten and no events are raised, even
                // if the value changes.
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(instanceArgs);
                    if (instanceArgs.Cancel)
                    {
                        return;
                    }
                }
                this._checkListAccess = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTACCESS_PROPERTYNAME, oldValue, value);
                    // Raised only after a real change on an attached object has been stored.
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #region WorkPackageAccess

        /// <summary>
        /// WorkPackageAccess property name.
        /// </summary>
        public const string WORKPACKAGEACCESS_PROPERTYNAME = "WorkPackageAccess";
        /// <summary>
        /// Holds the maximum WorkPackageAccess of the grouped rows. With a single source row, the
        /// value passes through unchanged.
        /// </summary>
        [PropertyName("WorkPackageAccess")]
        [ColumnInfo(false, true)]
        private int? _workPackageAccess;
        /// <summary>
        ///  Gets the WorkPackageAccess
        /// </summary>
        [FieldName("_workPackageAccess")]
        [PromptName("WorkPackageAccess")]
        [ColumnInfo(false, true)]
        public virtual int? WorkPackageAccess
        {
            get { return this._workPackageAccess; }
            set
            {
                int? oldValue = this._workPackageAccess;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(instanceArgs);
                    // When Cancel is set, the assignment is abandoned with no error, so the caller
                    // cannot tell from the setter alone that the value was kept.
                    if (instanceArgs.Cancel)
                    {
                        return;
                    }
                }
                this._workPackageAccess = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEACCESS_PROPERTYNAME, oldValue, value);
                    // This notification follows the store, in the same order as every other
                    // setter.
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #region UserActionAccess

        /// <summary>
        /// UserActionAccess property name.
        /// </summary>
        public const string USERACTIONACCESS_PROPERTYNAME = "UserActionAccess";
        /// <summary>
        /// Holds MAX(UserActionAccess) across the contact's rows for the project. For example,
        /// values NULL and 0 give 0.
        /// </summary>
        [PropertyName("UserActionAccess")]
        [ColumnInfo(false, true)]
        private int? _userActionAccess;
        /// <summary>
        ///  Gets the UserActionAccess
        /// </summary>
        [FieldName("_userActionAccess")]
        [PromptName("UserActionAccess")]
        [ColumnInfo(false, true)]
        public virtual int? UserActionAccess
        {
            get { return this._userActionAccess; }
            set
            {
                int? oldValue = this._userActionAccess;
                // The new value is compared before any event, so writing the current value is a
                // no-op for listeners.
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(USERACTIONACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(instanceArgs);
                    if (instanceArgs.Cancel)
                    {
                        return;
                    }
                }
                // Reached when no changing handler cancelled the update.
                this._userActionAccess = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(USERACTIONACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #region DocumentAccess

        /// <summary>
        /// DocumentAccess property name.
        /// </summary>
        public const string DOCUMENTACCESS_PROPERTYNAME = "DocumentAccess";
        /// <summary>
        /// Holds the highest DocumentAccess of the grouped rows. It is null only if every source
        /// row had NULL in that column.
        /// </summary>
        [PropertyName("DocumentAccess")]
        [ColumnInfo(false, true)]
        private int? _documentAccess;
        /// <summary>
        ///  Gets the DocumentAccess
        /// </summary>
        [FieldName("_documentAccess")]
        [PromptName("DocumentAccess")]
        [ColumnInfo(false, true)]
        public virtual int? DocumentAccess
        {
            get { return this._documentAccess; }
            set
            {
                int? oldValue = this._documentAccess;
                if (IsAttached == true && oldValue != value)
                {
                    // Both event arguments name the column through DOCUMENTACCESS_PROPERTYNAME
                    // rather than a literal string.
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(instanceArgs);
                    if (instanceArgs.Cancel)
                    {
                        return;
                    }
                }
                // The field changes before the changed event is raised, so handlers reading
                // DocumentAccess see the new value.
                this._documentAccess = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #region ManageAccess

        /// <summary>
        /// ManageAccess property name.
        /// </summary>
        public const string MANAGEACCESS_PROPERTYNAME = "ManageAccess";
        /// <summary>
        /// Holds the maximum ManageAccess across the grouped rows. As with the other columns, a
        /// NULL row never lowers a non-null result.
        /// </summary>
        [PropertyName("ManageAccess")]
        [ColumnInfo(false, true)]
        private int? _manageAccess;
        /// <summary>
        ///  Gets the ManageAccess
        /// </summary>
        [FieldName("_manageAccess")]
        [PromptName("ManageAccess")]
        [ColumnInfo(false, true)]
        public virtual int? ManageAccess
        {
            get { return this._manageAccess; }
            set
            {
                int? oldValue = this._manageAccess;
                // Same guard as the other setters: the object must be attached and the value must
                // actually differ for any event to fire.
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs instanceArgs = new BusinessObjectPropertyValueChangingEventArgs(MANAGEACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(instanceArgs);
                    if (instanceArgs.Cancel)
                    {
                        // A vetoed change returns early, so the stored ManageAccess stays as it
                        // was.
                        return;
                    }
                }
                this._manageAccess = value;
                if (IsAttached == true && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs instanceArgs = new BusinessObjectPropertyValueChangedEventArgs(MANAGEACCESS_PROPERTYNAME, oldValue, value);
                    // The last notification step. Listeners learn about the change only after it
                    // has been written.
                    OnPropertyValueChanged(instanceArgs);
                }
            }
        }

        #endregion

        #endregion
    }
}
