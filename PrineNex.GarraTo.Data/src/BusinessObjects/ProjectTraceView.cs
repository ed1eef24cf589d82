/*
 * Describes one row of a project change trace, which a database view builds by joining the trace
 * table to project, contact, action, document, budget and planning-reservation data. Rows come in
 * either through the loader from GetLoader or through the copying constructor at the end, which
 * fills the columns from objects already in memory. Each mapped property setter follows the same
 * pattern: when the object is attached and the value really changes, it raises a cancellable
 * changing notification, stores the value, then raises a changed notification. ProjectImage and
 * DocumentFileIcon are plain in-memory values with no mapping and no notifications.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;
using System.Runtime.Serialization;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    // The view keeps every trace row that has a matching Project row, because the trace and
    // Project tables are INNER JOINed. Every other table is joined with RIGHT or LEFT outer joins,
    // so a trace row stays in the view even when nothing else matches. Action, Contact, Budget,
    // Document, PlanningReservationNoteRel and PlanningReservation are all matched against the
    // single BusinessObjectId column. For example, if BusinessObjectId equals a BudgetId,
    // BudgetName is filled and the columns from tables with no matching key come back null.
    [Serializable()]
    [DoNotObfuscateType()]
    [TableInfo(typeof(ProjectTraceView), initializeData: false, isBulkInsert: true)]
    [ViewMetaDataAttribute(
                @"
                VIEW $ProjectTraceView$ AS SELECT 
                    $ProjectTrace$.$ProjectTraceId$,
                    $ProjectTrace$.$ProjectId$,
                    $ProjectTrace$.$BusinessObjectId$,
                    $ProjectTrace$.$ChangedByContactId$,
                    $ProjectTrace$.$ChangedDateTime$,
                    $ProjectTrace$.$ChangedObject$, 
                    $ProjectTrace$.$ChangedField$,
                    $ProjectTrace$.$ChangedValueType$,
                    #ORACLECASTVARCHAR2($ProjectTrace$.$ChangedValue$)# as $ChangedValue$,
                    $Project$.$Name$ AS $ProjectName$,
                    $Project$.$Number$ AS $ProjectNumber$, 
                    $Project$.$ImageId$ AS $ProjectImageId$,
                    $PlanningReservationNoteRel$.$PlanningReservationId$,
                    $PlanningReservation$.$Name$ AS $PlanningReservationName$,
                    $Document$.$FileName$ AS $DocumentPath$,
                    $Budget$.$Name$ AS $BudgetName$, 
                    #ORACLECASTVARCHAR2($Action$.$DisplayName$)# AS $ActionDisplayName$,
                    $Contact$.$DisplayName$ AS $ContactDisplayName$,
                    $Contact$.$ImageId$ AS $ContactImageId$,
                    $Project$.$IsRecycled$,
                    $Project$.$IsArchived$,
                    $Project$.$IsRequest$,
                    $Contact2$.$DisplayName$ AS $ChangedByContactDisplayName$,
                    $Contact2$.$ImageId$ AS $ChangedByContactImageId$
                FROM           
                    $Document$ RIGHT OUTER JOIN
                    $Action$ RIGHT OUTER JOIN
                    $ProjectTrace$ INNER JOIN
                    $Project$ ON $ProjectTrace$.$ProjectId$ = $Project$.$ProjectId$ LEFT OUTER JOIN
                    $Contact$ ON $ProjectTrace$.$BusinessObjectId$ = $Contact$.$ContactId$ ON $Action$.$ActionId$ = $ProjectTrace$.$BusinessObjectId$ LEFT OUTER JOIN
                    $Budget$ ON $ProjectTrace$.$BusinessObjectId$ = $Budget$.$BudgetId$ ON $Document$.$DocumentId$ = $ProjectTrace$.$BusinessObjectId$ LEFT OUTER JOIN
                    $PlanningReservationNoteRel$ ON $ProjectTrace$.$BusinessObjectId$ = $PlanningReservationNoteRel$.$PlanningReservationNoteRelId$ LEFT OUTER JOIN
                    $PlanningReservation$ ON $PlanningReservation$.$PlanningReservationId$ = $ProjectTrace$.$BusinessObjectId$
                    LEFT JOIN $Contact$ $Contact2$ ON $ProjectTrace$.$ChangedByContactId$ = $Contact2$.$ContactId$

    ")]
    [ExpandTableNameAttribute("CustomExpand", typeof(Project))]
    [IndexInfo("ProjectId", "ProjectTraceId", "ChangedByContactId", "ChangedDateTime", "ChangedObject", "ChangedField", "ChangedValueType", "ChangedValue")]
    public class ProjectTraceView : BusinessObjectBase
    {
        #region Constructors

        // The parameterless constructor gives the row a fresh key so that a new instance never
        // starts with Guid.Empty as its primary key.
        public ProjectTraceView()
        {
            // Writes the field directly rather than going through the private setter, so no
            // changing or changed notifications are raised during construction.
            _projectTraceId = Guid.NewGuid();
        }

        // Chains to the parameterless constructor first, so the row has its new key before the
        // parent is set.
        public ProjectTraceView(BusinessObject parent)
            : this()
        {
            // The parent link is made after the key exists, so any code reached through
            // SetParentBusinessObject already sees a non-empty ProjectTraceId.
            SetParentBusinessObject(parent);
        }

        // Deserialization constructor: the base class restores the state from the stream, and this
        // constructor does not chain to the parameterless one, so no new key is generated here.
        public ProjectTraceView(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Set after the base restore so the restored values count as the current baseline
            // rather than as pending edits made through the setters.
            ObjectState = BusinessObjectState.Unchanged;
        }

        #endregion

        #region Factory Methods

        // Each call creates a new GarraToPMModel and asks it for a loader typed to this view row.
        // Nothing is cached between calls.
        public static BusinessObjectDataLoader<ProjectTraceView> GetLoader()
        {
            return new GarraToPMModel().GetLoader<ProjectTraceView>();
        }

        #endregion

        #region Primitive Properties


        // The same constant names the property in the PropertyName attribute and in both
        // notification argument objects, so listeners can match notifications to the column by
        // this string.
        public const string PROJECTTRACEID_PROPERTYNAME = "ProjectTraceId";

        // The field carries the key mapping as well as the property, and PropertyName ties it back
        // to ProjectTraceId.
        [ColumnInfo(isPrimaryKey: true)]
        [PropertyName(PROJECTTRACEID_PROPERTYNAME)]
        private Guid _projectTraceId;

        // FieldName points at the backing field by its literal name, so renaming _projectTraceId
        // without updating this string breaks the pairing.
        [FieldName("_projectTraceId")]
        [PromptName("ProjectTraceId")]
        [ColumnInfo(isPrimaryKey: true)]
        public virtual Guid ProjectTraceId
        {
            get
            {
                return _projectTraceId;
            }
            // The setter is private, so the key is only changed inside this class. In the code
            // shown, that happens in the copying constructor.
            private set
            {
                // The old value is captured before anything else so it can be compared and passed
                // to both notifications.
                Guid oldValue = _projectTraceId;

                // Notifications are skipped when the object is not attached or the value is
                // unchanged. For example, setting a detached row's key from A to B just stores B
                // silently.
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTTRACEID_PROPERTYNAME, oldValue, value);
                    // Listeners may set Cancel on the changing arguments to veto the new value.
                    OnPropertyValueChanging(changingArgs);
                    // If the change is cancelled, the method returns before the assignment, so the
                    // field keeps the old value and no changed notification follows.
                    if (changingArgs.Cancel)
                        return;
                }

                // Reached when the object is not attached, when the value did not change, or when
                // the change was not cancelled.
                _projectTraceId = value;

                // The same condition is tested again after the assignment. Because oldValue was
                // captured before the write, the comparison still reflects the real change. For
                // example, going from A to B while attached raises the changed notification with A
                // as the old value and B as the new one.
                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTTRACEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // This is the owning project's key, copied from the trace row. Because the view INNER
        // JOINs Project on this column, a trace whose ProjectId has no Project row never appears
        // in the view.
        public const string PROJECTID_PROPERTYNAME = "ProjectId";

        // Declared non-nullable, so an unset row holds Guid.Empty rather than null.
        [ColumnInfo(isNullable: false)]
        [PropertyName(PROJECTID_PROPERTYNAME)]
        private Guid _projectId;

        [FieldName("_projectId")]
        [PromptName("ProjectId")]
        [ColumnInfo(isNullable: false)]
        public virtual Guid ProjectId
        {
            get
            {
                return _projectId;
            }
            set
            {
                Guid oldValue = _projectId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _projectId = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // This is the single key used to look up the changed object in every optional join of the
        // view. A null value matches none of them, leaving all the joined name columns null.
        public const string BUSINESSOBJECTID_PROPERTYNAME = "BusinessObjectId";

        [ColumnInfo(isNullable: true)]
        [PropertyName(BUSINESSOBJECTID_PROPERTYNAME)]
        private Guid? _businessObjectId;

        [FieldName("_businessObjectId")]
        [PromptName("BusinessObjectId")]
        [ColumnInfo(isNullable: true)]
        public virtual Guid? BusinessObjectId
        {
            get
            {
                return _businessObjectId;
            }
            set
            {
                Guid? oldValue = _businessObjectId;

                // Comparing Guid? values with != treats two nulls as equal and null against any
                // Guid as different. Clearing an already-null value therefore raises nothing.
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(BUSINESSOBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _businessObjectId = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(BUSINESSOBJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Matched in the view against the second Contact alias, which supplies
        // ChangedByContactDisplayName and ChangedByContactImageId. It is declared non-nullable.
        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";

        [ColumnInfo(isNullable: false)]
        [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME)]
        private Guid _changedByContactId;

        [FieldName("_changedByContactId")]
        [PromptName("ChangedByContactId")]
        [ColumnInfo(isNullable: false)]
        public virtual Guid ChangedByContactId
        {
            get
            {
                return _changedByContactId;
            }
            set
            {
                Guid oldValue = _changedByContactId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _changedByContactId = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // DateTime equality compares only ticks. Assigning the same instant with a different
        // DateTimeKind counts as unchanged and raises no notification.
        public const string CHANGEDDATETIME_PROPERTYNAME = "ChangedDateTime";

        [ColumnInfo(isNullable: false)]
        [PropertyName(CHANGEDDATETIME_PROPERTYNAME)]
        private DateTime _changedDateTime;

        [FieldName("_changedDateTime")]
        [PromptName("ChangedDateTime")]
        [ColumnInfo(isNullable: false)]
        public virtual DateTime ChangedDateTime
        {
            get
            {
                return _changedDateTime;
            }
            set
            {
                DateTime oldValue = _changedDateTime;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _changedDateTime = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDDATETIME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // String comparison with != is by value, so assigning equal text held in another string
        // instance raises no notifications. The column is limited to 255 characters.
        public const string CHANGEDOBJECT_PROPERTYNAME = "ChangedObject";

        [ColumnInfo(isNullable: false)]
        [PropertyName(CHANGEDOBJECT_PROPERTYNAME)]
        private string _changedObject;

        // Field and property both declare the column non-nullable, but the property alone carries
        // the 255-character limit.
        [FieldName("_changedObject")]
        [PromptName("ChangedObject")]
        [ColumnInfo(isNullable: false, maxStringLength: 255)]
        public virtual string ChangedObject
        {
            get
            {
                return _changedObject;
            }
            set
            {
                string oldValue = _changedObject;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDOBJECT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _changedObject = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDOBJECT_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Non-nullable text up to 255 characters, copied unchanged from the trace row.
        public const string CHANGEDFIELD_PROPERTYNAME = "ChangedField";

        [ColumnInfo(isNullable: false)]
        [PropertyName(CHANGEDFIELD_PROPERTYNAME)]
        private string _changedField;

        [FieldName("_changedField")]
        [PromptName("ChangedField")]
        [ColumnInfo(isNullable: false, maxStringLength: 255)]
        public virtual string ChangedField
        {
            get
            {
                return _changedField;
            }
            set
            {
                string oldValue = _changedField;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDFIELD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _changedField = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDFIELD_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Non-nullable text up to 255 characters that travels with ChangedValue. This class does
        // not interpret it.
        public const string CHANGEDVALUETYPE_PROPERTYNAME = "ChangedValueType";

        [ColumnInfo(isNullable: false)]
        [PropertyName(CHANGEDVALUETYPE_PROPERTYNAME)]
        private string _changedValueType;

        [FieldName("_changedValueType")]
        [PromptName("ChangedValueType")]
        [ColumnInfo(isNullable: false, maxStringLength: 255)]
        public virtual string ChangedValueType
        {
            get
            {
                return _changedValueType;
            }
            set
            {
                string oldValue = _changedValueType;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDVALUETYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _changedValueType = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDVALUETYPE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // This is the trace's recorded value as text. It is nullable and has no maxStringLength,
        // matching the #ORACLECASTVARCHAR2# wrapper in the view.
        public const string CHANGEDVALUE_PROPERTYNAME = "ChangedValue";

        [ColumnInfo(isNullable: true)]
        [PropertyName(CHANGEDVALUE_PROPERTYNAME)]
        private string _changedValue;

        [FieldName("_changedValue")]
        [PromptName("ChangedValue")]
        [ColumnInfo(isNullable: true)]
        public virtual string ChangedValue
        {
            get
            {
                return _changedValue;
            }
            set
            {
                string oldValue = _changedValue;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _changedValue = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDVALUE_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Taken from Project.Name in the view and from projectView.Name in the copying
        // constructor. It is marked nullable with a 255-character limit.
        public const string PROJECTNAME_PROPERTYNAME = "ProjectName";

        [ColumnInfo(isNullable: true)]
        [PropertyName(PROJECTNAME_PROPERTYNAME)]
        private string _projectName;

        [FieldName("_projectName")]
        [PromptName("ProjectName")]
        [ColumnInfo(isNullable: true, maxStringLength: 255)]
        public virtual string ProjectName
        {
            get
            {
                return _projectName;
            }
            set
            {
                string oldValue = _projectName;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _projectName = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Taken from Project.Number. At 50 characters it has the tightest length limit of the
        // string columns here.
        public const string PROJECTNUMBER_PROPERTYNAME = "ProjectNumber";

        [ColumnInfo(isNullable: true)]
        [PropertyName(PROJECTNUMBER_PROPERTYNAME)]
        private string _projectNumber;

        [FieldName("_projectNumber")]
        [PromptName("ProjectNumber")]
        [ColumnInfo(isNullable: true, maxStringLength: 50)]
        public virtual string ProjectNumber
        {
            get
            {
                return _projectNumber;
            }
            set
            {
                string oldValue = _projectNumber;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _projectNumber = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTNUMBER_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Filled from PlanningReservationNoteRel, not from the PlanningReservation join. It is
        // only non-null when BusinessObjectId is the key of a note-relation row.
        public const string PLANNINGRESERVATIONID_PROPERTYNAME = "PlanningReservationId";

        [ColumnInfo(isNullable: true)]
        [PropertyName(PLANNINGRESERVATIONID_PROPERTYNAME)]
        private Guid? _planningReservationId;

        [FieldName("_planningReservationId")]
        [PromptName("PlanningReservationId")]
        [ColumnInfo(isNullable: true)]
        public virtual Guid? PlanningReservationId
        {
            get
            {
                return _planningReservationId;
            }
            set
            {
                Guid? oldValue = _planningReservationId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _planningReservationId = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Filled from a PlanningReservation whose own key equals BusinessObjectId. It can
        // therefore be set while PlanningReservationId is null, and the reverse is also possible.
        public const string PLANNINGRESERVATIONNAME_PROPERTYNAME = "PlanningReservationName";

        [ColumnInfo(isNullable: true)]
        [PropertyName(PLANNINGRESERVATIONNAME_PROPERTYNAME)]
        private string _planningReservationName;

        [FieldName("_planningReservationName")]
        [PromptName("PlanningReservationName")]
        [ColumnInfo(isNullable: true, maxStringLength: 255)]
        public virtual string PlanningReservationName
        {
            get
            {
                return _planningReservationName;
            }
            set
            {
                string oldValue = _planningReservationName;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PLANNINGRESERVATIONNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _planningReservationName = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PLANNINGRESERVATIONNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // The view fills this from Document.FileName, while the copying constructor fills it from
        // document.FullName. It allows up to 1000 characters, the longest limit here.
        public const string DOCUMENTPATH_PROPERTYNAME = "DocumentPath";

        [ColumnInfo(isNullable: true)]
        [PropertyName(DOCUMENTPATH_PROPERTYNAME)]
        private string _documentPath;

        [FieldName("_documentPath")]
        [PromptName("DocumentPath")]
        [ColumnInfo(isNullable: true, maxStringLength: 1000)]
        public virtual string DocumentPath
        {
            get
            {
                return _documentPath;
            }
            set
            {
                string oldValue = _documentPath;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(DOCUMENTPATH_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _documentPath = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(DOCUMENTPATH_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Non-null only when BusinessObjectId matches a Budget's key. It holds up to 255
        // characters.
        public const string BUDGETNAME_PROPERTYNAME = "BudgetName";

        [ColumnInfo(isNullable: true)]
        [PropertyName(BUDGETNAME_PROPERTYNAME)]
        private string _budgetName;

        [FieldName("_budgetName")]
        [PromptName("BudgetName")]
        [ColumnInfo(isNullable: true, maxStringLength: 255)]
        public virtual string BudgetName
        {
            get
            {
                return _budgetName;
            }
            set
            {
                string oldValue = _budgetName;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(BUDGETNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _budgetName = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(BUDGETNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Non-null only when BusinessObjectId matches an Action's key. Like ChangedValue, it has
        // no length limit and is wrapped in #ORACLECASTVARCHAR2# in the view.
        public const string ACTIONDISPLAYNAME_PROPERTYNAME = "ActionDisplayName";

        [ColumnInfo(isNullable: true)]
        [PropertyName(ACTIONDISPLAYNAME_PROPERTYNAME)]
        private string _actionDisplayName;

        [FieldName("_actionDisplayName")]
        [PromptName("ActionDisplayName")]
        [ColumnInfo(isNullable: true)]
        public virtual string ActionDisplayName
        {
            get
            {
                return _actionDisplayName;
            }
            set
            {
                string oldValue = _actionDisplayName;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ACTIONDISPLAYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _actionDisplayName = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(ACTIONDISPLAYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // This is the display name of the contact whose key equals BusinessObjectId, meaning the
        // contact that was the changed object. It is distinct from ChangedByContactDisplayName,
        // which names the contact who made the change.
        public const string CONTACTDISPLAYNAME_PROPERTYNAME = "ContactDisplayName";

        [ColumnInfo(isNullable: true)]
        [PropertyName(CONTACTDISPLAYNAME_PROPERTYNAME)]
        private string _contactDisplayName;

        [FieldName("_contactDisplayName")]
        [PromptName("ContactDisplayName")]
        [ColumnInfo(isNullable: true, maxStringLength: 255)]
        public virtual string ContactDisplayName
        {
            get
            {
                return _contactDisplayName;
            }
            set
            {
                string oldValue = _contactDisplayName;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _contactDisplayName = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Declared bool?, so it can be true, false or null. The setter's lifted comparison treats
        // a change from null to false as a real change and raises both notifications.
        public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";

        [ColumnInfo(isNullable: true)]
        [PropertyName(ISRECYCLED_PROPERTYNAME)]
        private bool? _isRecycled;

        [FieldName("_isRecycled")]
        [PromptName("IsRecycled")]
        [ColumnInfo(isNullable: true)]
        public virtual bool? IsRecycled
        {
            get
            {
                return _isRecycled;
            }
            set
            {
                bool? oldValue = _isRecycled;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _isRecycled = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(ISRECYCLED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Comes from the Project row like IsRecycled but is declared non-nullable, so an unset row
        // reads false.
        public const string ISARCHIVED_PROPERTYNAME = "IsArchived";

        [ColumnInfo(isNullable: false)]
        [PropertyName(ISARCHIVED_PROPERTYNAME)]
        private bool _isArchived;

        [FieldName("_isArchived")]
        [PromptName("IsArchived")]
        [ColumnInfo(isNullable: false)]
        public virtual bool IsArchived
        {
            get
            {
                return _isArchived;
            }
            set
            {
                bool oldValue = _isArchived;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _isArchived = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(ISARCHIVED_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Comes from the Project row and is declared non-nullable, so an unset row reads false.
        public const string ISREQUEST_PROPERTYNAME = "IsRequest";

        [ColumnInfo(isNullable: false)]
        [PropertyName(ISREQUEST_PROPERTYNAME)]
        private bool _isRequest;

        [FieldName("_isRequest")]
        [PromptName("IsRequest")]
        [ColumnInfo(isNullable: false)]
        public virtual bool IsRequest
        {
            get
            {
                return _isRequest;
            }
            set
            {
                bool oldValue = _isRequest;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _isRequest = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(ISREQUEST_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // This is the image key of the contact matched on BusinessObjectId. It is null when that
        // contact has no image or no contact matches.
        public const string CONTACTIMAGEID_PROPERTYNAME = "ContactImageId";

        [ColumnInfo(isNullable: true)]
        [PropertyName(CONTACTIMAGEID_PROPERTYNAME)]
        private Guid? _contactImageId;

        [FieldName("_contactImageId")]
        [PromptName("ContactImageId")]
        [ColumnInfo(isNullable: true)]
        public virtual Guid? ContactImageId
        {
            get
            {
                return _contactImageId;
            }
            set
            {
                Guid? oldValue = _contactImageId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _contactImageId = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Only the project's image key is stored as a column. The image itself lives in
        // ProjectImage, which only the copying constructor fills here.
        public const string PROJECTIMAGEID_PROPERTYNAME = "ProjectImageId";

        [ColumnInfo(isNullable: true)]
        [PropertyName(PROJECTIMAGEID_PROPERTYNAME)]
        private Guid? _projectImageId;

        [FieldName("_projectImageId")]
        [PromptName("ProjectImageId")]
        [ColumnInfo(isNullable: true)]
        public virtual Guid? ProjectImageId
        {
            get
            {
                return _projectImageId;
            }
            set
            {
                Guid? oldValue = _projectImageId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _projectImageId = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // Comes from the Contact2 alias joined on ChangedByContactId. It is null if no contact row
        // has that key.
        public const string CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME = "ChangedByContactDisplayName";

        [ColumnInfo(isNullable: true)]
        [PropertyName(CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME)]
        private string _changedByContactDisplayName;

        [FieldName("_changedByContactDisplayName")]
        [PromptName("ChangedByContactDisplayName")]
        [ColumnInfo(isNullable: true, maxStringLength: 255)]
        public virtual string ChangedByContactDisplayName
        {
            get
            {
                return _changedByContactDisplayName;
            }
            set
            {
                string oldValue = _changedByContactDisplayName;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _changedByContactDisplayName = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTDISPLAYNAME_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        // This is the image key of the contact who made the change, from the Contact2 alias. It is
        // nullable.
        public const string CHANGEDBYCONTACTIMAGEID_PROPERTYNAME = "ChangedByContactImageId";

        [ColumnInfo(isNullable: true)]
        [PropertyName(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME)]
        private Guid? _changedByContactImageId;

        [FieldName("_changedByContactImageId")]
        [PromptName("ChangedByContactImageId")]
        [ColumnInfo(isNullable: true)]
        public virtual Guid? ChangedByContactImageId
        {
            get
            {
                return _changedByContactImageId;
            }
            set
            {
                Guid? oldValue = _changedByContactImageId;

                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _changedByContactImageId = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(CHANGEDBYCONTACTIMAGEID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanged(changedArgs);
                }
            }
        }


        #endregion

        #region Navigation Properties


        // The navigation reference to the owning project is held as an object, separate from the
        // ProjectId column.
        public const string PROJECT_PROPERTYNAME = "Project";

        // The field has no ColumnInfo, so it is not a view column. It is null until something
        // assigns it.
        private Project _project;

        [FieldName("_project")]
        [NavigationInfo("Project")]
        public virtual Project Project
        {
            get
            {
                return _project;
            }
            set
            {
                var oldValue = _project;

                // The != test here is applied to Project references. Assigning the same Project
                // instance again raises nothing.
                if (IsAttached && oldValue != value)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECT_PROPERTYNAME, oldValue, value);
                    // Navigation changes use the separate navigation notification methods rather
                    // than the ones used by the column setters, but they can be cancelled in the
                    // same way.
                    OnNavigationPropertyValueChanging(changingArgs);
                    if (changingArgs.Cancel)
                        return;
                }

                _project = value;

                if (IsAttached && oldValue != value)
                {
                    var changedArgs = new BusinessObjectPropertyValueChangedEventArgs(PROJECT_PROPERTYNAME, oldValue, value);
                    // Raised only after _project holds the new reference, so handlers that read
                    // Project see the new value.
                    OnNavigationPropertyValueChanged(changedArgs);
                }
            }
        }


        #endregion

        #region Non PropertyCode Members

        // Builds a row in memory from already-loaded objects instead of reading the view.
        // projectTrace and projectView are dereferenced without checks, so passing null for either
        // throws a NullReferenceException, while the other six arguments may be null.
        public ProjectTraceView(ProjectTrace projectTrace, ProjectView projectView, Document document, Budget budget, Action action, Contact contact, 
            PlanningReservation reservation, PlanningReservationNoteRel reservationNoteRelation)
        {
            // Does not chain to the parameterless constructor, so the key starts as Guid.Empty and
            // is then overwritten with the trace's key through the private setter. The setters
            // raise notifications only if the object is already attached at this point.
            this.ProjectTraceId = projectTrace.ProjectTraceId;
            this.ProjectId = projectTrace.ProjectId;
            this.BusinessObjectId = projectTrace.BusinessObjectId;
            this.ChangedByContactId = projectTrace.ChangedByContactId;
            this.ChangedDateTime = projectTrace.ChangedDateTime;
            this.ChangedObject = projectTrace.ChangedObject;
            this.ChangedField = projectTrace.ChangedField;
            this.ChangedValueType = projectTrace.ChangedValueType;
            // These nine assignments copy the trace row's own columns one to one. They match the
            // first nine columns of the view.
            this.ChangedValue = projectTrace.ChangedValue;

            // The project columns come from a ProjectView, not a Project.
            this.ProjectName = projectView.Name;
            this.ProjectNumber = projectView.Number;
            // Stores the decrypted image object, not an image key, so ProjectImageId is left at
            // its default of null by this constructor.
            this.ProjectImage = projectView.DecryptedImage;

            // A null document leaves DocumentPath and DocumentFileIcon null, which matches what
            // the view yields when no document matches.
            if (document != null)
            {
                this.DocumentFileIcon = document.FileIcon;
                // Uses FullName, while the view maps DocumentPath from FileName, so the two ways
                // of building a row may give different strings here.
                this.DocumentPath = document.FullName;
            }

            // Each optional lookup below fills only its own column and leaves the rest at their
            // defaults.
            if(budget != null)
            {
                this.BudgetName = budget.Name;
            }

            if (action != null)
            {
                this.ActionDisplayName = action.DisplayName;
            }

            // This contact fills ContactDisplayName only. ContactImageId and the ChangedBy contact
            // columns are not set by this constructor and stay at their defaults.
            if (contact != null)
            {
                this.ContactDisplayName = contact.DisplayName;
            }

            // Sets only the reservation name. The reservation id is taken from the note relation
            // below, mirroring the view, where the two come from different joins.
            if(reservation != null)
            {
                this.PlanningReservationName = reservation.Name;
            }

            // When both reservation and reservationNoteRelation are given, the id and the name can
            // refer to different reservations, because they are assigned independently.
            if (reservationNoteRelation != null)
            {
                this.PlanningReservationId = reservationNoteRelation.PlanningReservationId;
            }


        }

        // This is a plain in-memory image with no column mapping and no change notifications.
        // Assigning it never marks the row as changed.
        private Image _projectImage;
        public Image ProjectImage
        {
            get
            {
                return _projectImage;
            }
            set
            {
                _projectImage = value;
            }
        }

        // This is the file icon of the matched document. The copying constructor sets it from
        // document.FileIcon, and it is otherwise null, with no mapping or notifications.
        private Image _documentFileIcon;
        public Image DocumentFileIcon
        {
            get
            {
                return _documentFileIcon;
            }
            set
            {
                _documentFileIcon = value;
            }
        }

        #endregion
    }
}
