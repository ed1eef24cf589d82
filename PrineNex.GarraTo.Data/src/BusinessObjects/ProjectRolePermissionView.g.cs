#region Warning

// **************************************************************************
// * WARNING - GENERATED CODE
// *
// * Changes to this file can result in undefined behavior. Only change this
// * file after consultation with the maintainers.
// **************************************************************************

#endregion Warning

#region

using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using System;
using System.Runtime.Serialization;

#endregion

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(ProjectRolePermissionView), false, true)]
    [ViewMetaData(@"
              VIEW $ProjectRolePermissionView$ as
              SELECT $ProjectContactRelation$.$ProjectId$, $ProjectContactRelation$.$ContactId$, 
                  MAX(CAST($RolePermission$.$ProjectRead$ AS #SIGNED#)) AS $ProjectRead$, 
                  MAX(CAST($RolePermission$.$PlanningAccess$ AS #SIGNED#)) AS $PlanningAccess$, 
                  MAX(CAST($RolePermission$.$BudgetAccess$ AS #SIGNED#)) AS $BudgetAccess$, 
                  MAX(CAST($RolePermission$.$ActionAccess$ AS #SIGNED#)) AS $ActionAccess$, 
                  MAX(CAST($RolePermission$.$MindMapAccess$ AS #SIGNED#)) AS $MindMapAccess$, 
                  MAX(CAST($RolePermission$.$CheckListAccess$ AS #SIGNED#)) AS $CheckListAccess$, 
                  MAX(CAST($RolePermission$.$WorkPackageAccess$ AS #SIGNED#)) AS $WorkPackageAccess$, 
                  MAX(CAST($RolePermission$.$UserActionAccess$ AS #SIGNED#)) AS $UserActionAccess$, 
                  MAX(CAST($RolePermission$.$DocumentAccess$ AS #SIGNED#)) AS $DocumentAccess$, 
                  MAX(CAST($RolePermission$.$ManageAccess$ AS #SIGNED#)) AS $ManageAccess$,
                  MAX(CAST($RolePermission$.$ProjectModify$ AS #SIGNED#)) AS $ProjectModify$, 
                  MAX(CAST($RolePermission$.$WorkPackageModify$ AS #SIGNED#)) AS $WorkPackageModify$, 
                  MAX(CAST($RolePermission$.$PlanningModify$ AS #SIGNED#)) AS $PlanningModify$
             FROM $ProjectContactRelation$ 
                  LEFT OUTER JOIN $RolePermission$ ON $ProjectContactRelation$.$ContactType$ = $RolePermission$.$RoleType$
                  GROUP BY $ProjectContactRelation$.$ContactId$, $ProjectContactRelation$.$ProjectId$")]
    public class ProjectRolePermissionView : BusinessObjectBase
    {
        #region Fields

        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        [ColumnInfo(true, false)]
        [PropertyName(PROJECTID_PROPERTYNAME)]
        private Guid _projectId;

        public const string CONTACTID_PROPERTYNAME = "ContactId";
        [ColumnInfo(false, false)]
        [PropertyName(CONTACTID_PROPERTYNAME)]
        private Guid _contactId;

        public const string PROJECTREAD_PROPERTYNAME = "ProjectRead";
        [ColumnInfo(false, true)]
        [PropertyName(PROJECTREAD_PROPERTYNAME)]
        private int? _projectRead;

        public const string PLANNINGACCESS_PROPERTYNAME = "PlanningAccess";
        [ColumnInfo(false, true)]
        [PropertyName(PLANNINGACCESS_PROPERTYNAME)]
        private int? _planningAccess;

        public const string BUDGETACCESS_PROPERTYNAME = "BudgetAccess";
        [ColumnInfo(false, true)]
        [PropertyName(BUDGETACCESS_PROPERTYNAME)]
        private int? _budgetAccess;

        public const string ACTIONACCESS_PROPERTYNAME = "ActionAccess";
        [ColumnInfo(false, true)]
        [PropertyName(ACTIONACCESS_PROPERTYNAME)]
        private int? _actionAccess;

        public const string MINDMAPACCESS_PROPERTYNAME = "MindMapAccess";
        [ColumnInfo(false, true)]
        [PropertyName(MINDMAPACCESS_PROPERTYNAME)]
        private int? _mindMapAccess;

        public const string CHECKLISTACCESS_PROPERTYNAME = "CheckListAccess";
        [ColumnInfo(false, true)]
        [PropertyName(CHECKLISTACCESS_PROPERTYNAME)]
        private int? _checkListAccess;

        public const string WORKPACKAGEACCESS_PROPERTYNAME = "WorkPackageAccess";
        [ColumnInfo(false, true)]
        [PropertyName(WORKPACKAGEACCESS_PROPERTYNAME)]
        private int? _workPackageAccess;

        public const string USERACTIONACCESS_PROPERTYNAME = "UserActionAccess";
        [ColumnInfo(false, true)]
        [PropertyName(USERACTIONACCESS_PROPERTYNAME)]
        private int? _userActionAccess;

        public const string DOCUMENTACCESS_PROPERTYNAME = "DocumentAccess";
        [ColumnInfo(false, true)]
        [PropertyName(DOCUMENTACCESS_PROPERTYNAME)]
        private int? _documentAccess;

        public const string MANAGEACCESS_PROPERTYNAME = "ManageAccess";
        [ColumnInfo(false, true)]
        [PropertyName(MANAGEACCESS_PROPERTYNAME)]
        private int? _manageAccess;

        public const string PROJECTMODIFY_PROPERTYNAME = "ProjectModify";
        [ColumnInfo(false, true)]
        [PropertyName(PROJECTMODIFY_PROPERTYNAME)]
        private int? _projectModify;

        public const string WORKPACKAGEMODIFY_PROPERTYNAME = "WorkPackageModify";
        [ColumnInfo(false, true)]
        [PropertyName(WORKPACKAGEMODIFY_PROPERTYNAME)]
        private int? _workPackageModify;

        public const string PLANNINGMODIFY_PROPERTYNAME = "PlanningModify";
        [ColumnInfo(false, true)]
        [PropertyName(PLANNINGMODIFY_PROPERTYNAME)]
        private int? _planningModify;

        #endregion Fields

        #region Constructors

        public ProjectRolePermissionView()
        {
            _projectId = Guid.NewGuid();
        }

        public ProjectRolePermissionView(BusinessObject parent)
            : this()
        {
            SetParentBusinessObject(parent);
        }

        public ProjectRolePermissionView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ObjectState = BusinessObjectState.Saved;
        }

        #endregion Constructors

        #region Object Methods

        public static BusinessObjectDataLoader<ProjectRolePermissionView> GetLoader()
        {
            return new GarraToPMModel().GetLoader<ProjectRolePermissionView>();
        }

        #endregion Object Methods

        #region Business Properties and Methods

        [PromptName("ProjectId")]
        [FieldName("_projectId")]
        [ColumnInfo(true, false)]
        public virtual Guid ProjectId
        {
            get { return _projectId; }
            private set
            {
                Guid oldValue = _projectId;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _projectId = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("ContactId")]
        [FieldName("_contactId")]
        [ColumnInfo(false, false)]
        public virtual Guid ContactId
        {
            get { return _contactId; }
            set
            {
                Guid oldValue = _contactId;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _contactId = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("ProjectRead")]
        [FieldName("_projectRead")]
        [ColumnInfo(false, true)]
        public virtual int? ProjectRead
        {
            get { return _projectRead; }
            set
            {
                int? oldValue = _projectRead;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _projectRead = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTREAD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("PlanningAccess")]
        [FieldName("_planningAccess")]
        [ColumnInfo(false, true)]
        public virtual int? PlanningAccess
        {
            get { return _planningAccess; }
            set
            {
                int? oldValue = _planningAccess;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _planningAccess = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("BudgetAccess")]
        [FieldName("_budgetAccess")]
        [ColumnInfo(false, true)]
        public virtual int? BudgetAccess
        {
            get { return _budgetAccess; }
            set
            {
                int? oldValue = _budgetAccess;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(BUDGETACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _budgetAccess = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(BUDGETACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("ActionAccess")]
        [FieldName("_actionAccess")]
        [ColumnInfo(false, true)]
        public virtual int? ActionAccess
        {
            get { return _actionAccess; }
            set
            {
                int? oldValue = _actionAccess;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(ACTIONACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _actionAccess = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(ACTIONACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("MindMapAccess")]
        [FieldName("_mindMapAccess")]
        [ColumnInfo(false, true)]
        public virtual int? MindMapAccess
        {
            get { return _mindMapAccess; }
            set
            {
                int? oldValue = _mindMapAccess;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(MINDMAPACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _mindMapAccess = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(MINDMAPACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("CheckListAccess")]
        [FieldName("_checkListAccess")]
        [ColumnInfo(false, true)]
        public virtual int? CheckListAccess
        {
            get { return _checkListAccess; }
            set
            {
                int? oldValue = _checkListAccess;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(CHECKLISTACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _checkListAccess = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(CHECKLISTACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("WorkPackageAccess")]
        [FieldName("_workPackageAccess")]
        [ColumnInfo(false, true)]
        public virtual int? WorkPackageAccess
        {
            get { return _workPackageAccess; }
            set
            {
                int? oldValue = _workPackageAccess;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _workPackageAccess = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("UserActionAccess")]
        [FieldName("_userActionAccess")]
        [ColumnInfo(false, true)]
        public virtual int? UserActionAccess
        {
            get { return _userActionAccess; }
            set
            {
                int? oldValue = _userActionAccess;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(USERACTIONACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _userActionAccess = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(USERACTIONACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("DocumentAccess")]
        [FieldName("_documentAccess")]
        [ColumnInfo(false, true)]
        public virtual int? DocumentAccess
        {
            get { return _documentAccess; }
            set
            {
                int? oldValue = _documentAccess;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _documentAccess = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("ManageAccess")]
        [FieldName("_manageAccess")]
        [ColumnInfo(false, true)]
        public virtual int? ManageAccess
        {
            get { return _manageAccess; }
            set
            {
                int? oldValue = _manageAccess;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(MANAGEACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _manageAccess = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(MANAGEACCESS_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("ProjectModify")]
        [FieldName("_projectModify")]
        [ColumnInfo(false, true)]
        public virtual int? ProjectModify
        {
            get { return _projectModify; }
            set
            {
                int? oldValue = _projectModify;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PROJECTMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _projectModify = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PROJECTMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("WorkPackageModify")]
        [FieldName("_workPackageModify")]
        [ColumnInfo(false, true)]
        public virtual int? WorkPackageModify
        {
            get { return _workPackageModify; }
            set
            {
                int? oldValue = _workPackageModify;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(WORKPACKAGEMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _workPackageModify = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(WORKPACKAGEMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        [PromptName("PlanningModify")]
        [FieldName("_planningModify")]
        [ColumnInfo(false, true)]
        public virtual int? PlanningModify
        {
            get { return _planningModify; }
            set
            {
                int? oldValue = _planningModify;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(e);
                    if (e.Cancel)
                    {
                        return;
                    }
                }
                _planningModify = value;
                if ((IsAttached) && (oldValue != value))
                {
                    var e = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGMODIFY_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(e);
                }
            }
        }

        #endregion Business Properties and Methods
    }
}
