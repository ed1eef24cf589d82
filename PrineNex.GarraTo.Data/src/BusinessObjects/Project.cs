/*
 * Declares the stored state of a Project business object and how one is created. Each stored
 * column is a private field tagged with PropertyName and ColumnInfo and paired with a public
 * string constant holding its name. Those same strings also appear as literals in the class
 * attributes and are passed into change events, so they are the shared key between fields,
 * metadata and listeners. ProjectId is the only field wrapped in a full property here: its private
 * setter surrounds the assignment with a cancellable changing event and a changed event while the
 * object is attached. The constructors either create a new ProjectId, also set a parent, or
 * rebuild the object from serialized data and mark it Unmodified, and GetLoader returns a Project
 * loader from a new model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security.Principal;
using Aspose.Tasks;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Security;
// ReSharper disable TooManyArguments


namespace PrineNex.GarraTo.Data.BusinessObjects
{
    #region Entity Project

    [Serializable, DoNotObfuscateType]
    [TableInfo(typeof(Project), true)]
    [IndexInfo("ProjectId", "IsRecycled", "IsRequest", "IsArchived")]
    [IndexInfo1("ClosedDateTime")]
    [MemberVisibility(Section.Notification, "ActivityCostAmount", "Note")]
    [ExpandTableName("CustomExpand", typeof(Project))]
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject, IGanttModelBusinessObject
    {
        #region Default Properties

        /// <summary>
        /// The value "ProjectId" is also written as a literal in the IndexInfo attribute on the
        /// class, together with "IsRecycled", "IsRequest" and "IsArchived". IndexInfo1 likewise
        /// uses "ClosedDateTime". If the value of any of these constants changes, the attribute
        /// strings have to change with it or they will name a member that no longer exists.
        /// </summary>
        public const string PROJECTID_PROPERTYNAME = "ProjectId";
        /// <summary>
        /// ProjectId is the only member in this class whose ColumnInfo has true as its first
        /// argument, on both the field and the property.
        /// </summary>
        [PropertyName(PROJECTID_PROPERTYNAME), ColumnInfo(true, false)]
        private Guid _projectId;
        /// <summary>
        /// FieldName ties the property to its backing field by the literal "_projectId", so
        /// renaming the field also means editing this string.
        /// </summary>
        [FieldName("_projectId"), PromptName(PROJECTID_PROPERTYNAME, null)]
        [ColumnInfo(true, false)]
        public virtual Guid ProjectId
        {
            get { return _projectId; }
            // The setter is private, so only code inside Project can change the id after
            // construction. The constructors below write _projectId directly, so they do not go
            // through this path.
            private set
            {
                // The old value is captured before assignment so that both the changing and the
                // changed event can report the old and the new id.
                var oldValue = _projectId;
                var changed = oldValue != value;

                // Events are raised only when the object is attached and the value really differs.
                // Assigning the same Guid, or any assignment while detached, just stores the value
                // silently.
                if (IsAttached && changed)
                {
                    var changingArgs = new BusinessObjectPropertyValueChangingEventArgs(PROJECTID_PROPERTYNAME, oldValue, value);
                    OnPropertyValueChanging(changingArgs);
                    // A listener that sets Cancel stops the change: the field keeps its old id and
                    // no changed event is raised.
                    if (changingArgs.Cancel) return;
                }

                // Reached when the object is detached, when the value is unchanged, or when no
                // listener cancelled the change.
                _projectId = value;

                // IsAttached and changed are evaluated again here, after the assignment, rather
                // than reusing the earlier result.
                if (IsAttached && changed)
                    OnPropertyValueChanged(new BusinessObjectPropertyValueChangedEventArgs(PROJECTID_PROPERTYNAME, oldValue, value));
            }
        }

        public const string NAME_PROPERTYNAME = "Name";
        /// <summary>
        /// Across all fields in this region, the second ColumnInfo argument follows the field's
        /// type: it is true for string, byte[] and Nullable types, and false for plain value types
        /// such as int, bool, double, DateTime and Guid. A new field should keep this pairing.
        /// </summary>
        [PropertyName(NAME_PROPERTYNAME), ColumnInfo(false, true)]
        private string _name;

        public const string NUMBERPREFIX_PROPERTYNAME = "NumberPrefix";
        [PropertyName(NUMBERPREFIX_PROPERTYNAME), ColumnInfo(false, true)]
        private string _numberPrefix;

        public const string NUMBERINCREMENTIAL_PROPERTYNAME = "NumberIncremential";
        [PropertyName(NUMBERINCREMENTIAL_PROPERTYNAME), ColumnInfo(false, true)]
        private int? _numberIncremential;

        public const string NUMBERSUFFIX_PROPERTYNAME = "NumberSuffix";
        [PropertyName(NUMBERSUFFIX_PROPERTYNAME), ColumnInfo(false, true)]
        private string _numberSuffix;

        public const string NUMBER_PROPERTYNAME = "Number";
        [PropertyName(NUMBER_PROPERTYNAME), ColumnInfo(false, true)]
        private string _number;

        public const string CLIENTID_PROPERTYNAME = "ClientId";
        [PropertyName(CLIENTID_PROPERTYNAME), ColumnInfo(false , true)]
        private Guid? _clientId;

        public const string DIVISIONID_PROPERTYNAME = "DivisionId";
        [PropertyName(DIVISIONID_PROPERTYNAME), ColumnInfo(false, true)]
        private Guid? _divisionId;

        public const string PROJECTSTATUSID_PROPERTYNAME = "ProjectStatusId";
        [PropertyName(PROJECTSTATUSID_PROPERTYNAME), ColumnInfo(false , true)]
        private Guid? _projectStatusId;

        public const string COMPUTEDPROGRESS_PROPERTYNAME = "ComputedProgress";
        [PropertyName(COMPUTEDPROGRESS_PROPERTYNAME), ColumnInfo(false, true)]
        private double? _computedProgress;

        public const string NOTE_PROPERTYNAME = "Note";
        [PropertyName(NOTE_PROPERTYNAME), ColumnInfo(false, true)]
        private string _note;

        public const string PRIORITY_PROPERTYNAME = "Priority";
        [PropertyName(PRIORITY_PROPERTYNAME), ColumnInfo(false, true)]
        private int? _priority;

        /// <summary>
        /// _lockMode is a plain int, so an object that has not been loaded holds 0 here rather than
        /// null.
        /// </summary>
        public const string LOCKMODE_PROPERTYNAME = "LockMode";
        [PropertyName(LOCKMODE_PROPERTYNAME), ColumnInfo(false, false)]
        private int _lockMode;

        /// <summary>
        /// StartDate and EndDate are non-nullable DateTime and default to DateTime.MinValue until
        /// assigned. PlannedStartDate and PlannedEndDate below are nullable and default to null.
        /// </summary>
        public const string STARTDATE_PROPERTYNAME = "StartDate";
        [PropertyName(STARTDATE_PROPERTYNAME), ColumnInfo(false, false)]
        private DateTime _startDate;

        public const string ENDDATE_PROPERTYNAME = "EndDate";
        [PropertyName(ENDDATE_PROPERTYNAME), ColumnInfo(false, false)]
        private DateTime _endDate;

        public const string BACKWARDSCHEDULING_PROPERTYNAME = "BackwardScheduling";
        [PropertyName(BACKWARDSCHEDULING_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _backwardScheduling;

        public const string PLANNEDSTARTDATE_PROPERTYNAME = "PlannedStartDate";
        [PropertyName(PLANNEDSTARTDATE_PROPERTYNAME), ColumnInfo(false, true)]
        private DateTime? _plannedStartDate;

        public const string PLANNEDENDDATE_PROPERTYNAME = "PlannedEndDate";
        [PropertyName(PLANNEDENDDATE_PROPERTYNAME), ColumnInfo(false, true)]
        private DateTime? _plannedEndDate;

        public const string ISENDDATEFIXED_PROPERTYNAME = "IsEndDateFixed";
        [PropertyName(ISENDDATEFIXED_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _isEndDateFixed;

        public const string CREATEDBYNAME_PROPERTYNAME = "CreatedByName";
        [PropertyName(CREATEDBYNAME_PROPERTYNAME), ColumnInfo(false, true)]
        private string _createdByName;

        public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";
        [PropertyName(CREATEDDATETIME_PROPERTYNAME), ColumnInfo(false, true)]
        private DateTime? _createdDateTime;

        public const string LASTCHANGEDBYNAME_PROPERTYNAME = "LastChangedByName";
        [PropertyName(LASTCHANGEDBYNAME_PROPERTYNAME), ColumnInfo(false, true)]
        private string _lastChangedByName;

        public const string LASTCHANGEDDATETIME_PROPERTYNAME = "LastChangedDateTime";
        [PropertyName(LASTCHANGEDDATETIME_PROPERTYNAME), ColumnInfo(false, true)]
        private DateTime? _lastChangedDateTime;

        public const string CLOSEDBYNAME_PROPERTYNAME = "ClosedByName";
        [PropertyName(CLOSEDBYNAME_PROPERTYNAME), ColumnInfo(false, true)]
        private string _closedByName;

        public const string CLOSEDDATETIME_PROPERTYNAME = "ClosedDateTime";
        [PropertyName(CLOSEDDATETIME_PROPERTYNAME), ColumnInfo(false, true)]
        private DateTime? _closedDateTime;

        public const string PRIVATE_PROPERTYNAME = "Private";
        [PropertyName(PRIVATE_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _private;

        public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";
        [PropertyName(ISRECYCLED_PROPERTYNAME), ColumnInfo(false, true)]
        private bool? _isRecycled;

        public const string ISARCHIVED_PROPERTYNAME = "IsArchived";
        [PropertyName(ISARCHIVED_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _isArchived;

        public const string DOCUMENTFOLDER_PROPERTYNAME = "DocumentFolder";
        [PropertyName(DOCUMENTFOLDER_PROPERTYNAME), ColumnInfo(false, true)]
        private string _documentFolder;

        public const string ISSPSDOCUMENTSTORE_PROPERTYNAME = "IsSPSDocumentStore";
        [PropertyName(ISSPSDOCUMENTSTORE_PROPERTYNAME), ColumnInfo(false, true)]
        private bool? _isSPSDocumentStore;

        public const string SPSSITE_PROPERTYNAME = "SPSSite";
        [PropertyName(SPSSITE_PROPERTYNAME), ColumnInfo(false, true)]
        private string _sPSSite;

        public const string SPSDOCUMENTLIBRARY_PROPERTYNAME = "SPSDocumentLibrary";
        [PropertyName(SPSDOCUMENTLIBRARY_PROPERTYNAME), ColumnInfo(false, true)]
        private string _sPSDocumentLibrary;

        public const string SPSSUBFOLDERS_PROPERTYNAME = "SPSSubfolders";
        [PropertyName(SPSSUBFOLDERS_PROPERTYNAME), ColumnInfo(false, true)]
        private string _sPSSubfolders;

        public const string FIRSTNOTCOMPLETEDPLANNINGDATE_PROPERTYNAME = "FirstNotCompletedPlanningDate";
        [PropertyName(FIRSTNOTCOMPLETEDPLANNINGDATE_PROPERTYNAME), ColumnInfo(false, true)]
        private DateTime? _firstNotCompletedPlanningDate;

        public const string FIRSTMANAGER_PROPERTYNAME = "FirstManager";
        [PropertyName(FIRSTMANAGER_PROPERTYNAME), ColumnInfo(false, true)]
        private string _firstManager;

        public const string FIRSTTEAMMEMBER_PROPERTYNAME = "FirstTeamMember";
        [PropertyName(FIRSTTEAMMEMBER_PROPERTYNAME), ColumnInfo(false, true)]
        private string _firstTeamMember;

        public const string FIRSTCUSTOMER_PROPERTYNAME = "FirstCustomer";
        [PropertyName(FIRSTCUSTOMER_PROPERTYNAME), ColumnInfo(false, true)]
        private string _firstCustomer;

        public const string FIRSTPARTNER_PROPERTYNAME = "FirstPartner";
        [PropertyName(FIRSTPARTNER_PROPERTYNAME), ColumnInfo(false, true)]
        private string _firstPartner;

        public const string FIRSTADDITIONALCONTACT_PROPERTYNAME = "FirstAdditionalContact";
        [PropertyName(FIRSTADDITIONALCONTACT_PROPERTYNAME), ColumnInfo(false, true)]
        private string _firstAdditionalContact;

        /// <summary>
        /// These six amount fields are non-nullable doubles, so an unset amount reads as 0 rather
        /// than as missing.
        /// </summary>
        public const string PLANNEDREVENUES_PROPERTYNAME = "PlannedRevenues";
        [PropertyName(PLANNEDREVENUES_PROPERTYNAME), ColumnInfo(false, false)]
        private double _plannedRevenues;

        public const string PLANNEDCOSTSRESOURCES_PROPERTYNAME = "PlannedCostsResources";
        [PropertyName(PLANNEDCOSTSRESOURCES_PROPERTYNAME), ColumnInfo(false, false)]
        private double _plannedCostsResources;

        public const string PLANNEDCOSTSOTHER_PROPERTYNAME = "PlannedCostsOther";
        [PropertyName(PLANNEDCOSTSOTHER_PROPERTYNAME), ColumnInfo(false, false)]
        private double _plannedCostsOther;

        /// <summary>
        /// "ActivityCostAmount" and "Note" are also written as literals in the MemberVisibility
        /// attribute on the class for Section.Notification, so these two constant values must stay
        /// in step with that attribute.
        /// </summary>
        public const string ACTIVITYCOSTAMOUNT_PROPERTYNAME = "ActivityCostAmount";
        [PropertyName(ACTIVITYCOSTAMOUNT_PROPERTYNAME), ColumnInfo(false, false)]
        private double _activityCostAmount;

        public const string COSTSOTHER_PROPERTYNAME = "CostsOther";
        [PropertyName(COSTSOTHER_PROPERTYNAME), ColumnInfo(false, false)]
        private double _costsOther;

        public const string REVENUES_PROPERTYNAME = "Revenues";
        [PropertyName(REVENUES_PROPERTYNAME), ColumnInfo(false, false)]
        private double _revenues;

        public const string ALLPOSITIONSBILLED_PROPERTYNAME = "AllPositionsBilled";
        [PropertyName(ALLPOSITIONSBILLED_PROPERTYNAME), ColumnInfo(false, true)]
        private bool? _allPositionsBilled;

        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";
        [PropertyName(LOCKEDBYSID_PROPERTYNAME), ColumnInfo(false, true)]
        private string _lockedBySid;

        public const string IMAGE_PROPERTYNAME = "Image";
        [PropertyName(IMAGE_PROPERTYNAME), ColumnInfo(false, true)]
        private byte[] _image;

        public const string ISREQUEST_PROPERTYNAME = "IsRequest";
        [PropertyName(ISREQUEST_PROPERTYNAME), ColumnInfo(false, false)]
        private bool _isRequest;

        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        [PropertyName(CREATEDBYCONTACTID_PROPERTYNAME), ColumnInfo(false, false)]
        private Guid _createdByContactId;

        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";
        [PropertyName(CHANGEDBYCONTACTID_PROPERTYNAME), ColumnInfo(false, false)]
        private Guid _changedByContactId;

        public const string IMAGEID_PROPERTYNAME = "ImageId";
        [PropertyName(IMAGEID_PROPERTYNAME), ColumnInfo(false, true)]
        private Guid? _imageId;

        #endregion

        #region References

        /// <summary>
        /// These names have no backing field or ColumnInfo in this class; they are plain name
        /// strings. The value of AMOUNTACTIVITYCOST_PROPERTYNAME is "AmountActivityCosts", with a
        /// trailing s, so lookups by string must use that exact text.
        /// </summary>
        public const string AMOUNTREVENUES_PROPERTYNAME = "AmountRevenues";
        public const string AMOUNTPLANNEDREVENUES_PROPERTYNAME = "AmountPlannedRevenues";
        public const string AMOUNTCOSTSOTHER_PROPERTYNAME = "AmountCostsOther";
        public const string AMOUNTACTIVITYCOST_PROPERTYNAME = "AmountActivityCosts";
        public const string AMOUNTPLANNEDCOSTSRESOURCES_PROPERTYNAME = "AmountPlannedCostsResources";
        public const string AMOUNTPLANNEDCOSTSOTHER_PROPERTYNAME = "AmountPlannedCostsOther";
        public const string AMOUNTPLANNEDPROFIT_PROPERTYNAME = "AmountPlannedProfit";
        public const string AMOUNTPROFIT_PROPERTYNAME = "AmountProfit";
        public const string AMOUNTPROFITDIFFERENCE_PROPERTYNAME = "AmountProfitDifference";
        public const string PERCENTCOMPLETE_PROPERTYNAME = "PercentComplete";
        public const string COMPLETE_PROPERTYNAME = "Complete";

        #region Notes

        private BusinessObjectList<ProjectNoteRelation> _noteRelations;

        #endregion

        /// <summary>
        /// PlanningPublication and PlanningPublication1 are two separate lists of the same type,
        /// each tagged with its own PropertyName. _planningPublications further down is a third,
        /// untagged list of that type.
        /// </summary>
        public const string PLANNINGPUBLICATION_PROPERTYNAME = "PlanningPublication";
        [PropertyName(PLANNINGPUBLICATION_PROPERTYNAME)]
        private BusinessObjectList<PlanningPublication> _planningPublication;

        public const string PLANNINGPUBLICATION1_PROPERTYNAME = "PlanningPublication1";
        [PropertyName(PLANNINGPUBLICATION1_PROPERTYNAME)]
        private BusinessObjectList<PlanningPublication> _planningPublication1;

        public const string PROJECTCONTACTRELATION_PROPERTYNAME = "ProjectContactRelation";
        [PropertyName(PROJECTCONTACTRELATION_PROPERTYNAME)]
        private BusinessObjectList<ProjectContactRelation> _projectContactRelation;

        public const string PROJECTTRACEVIEW_PROPERTYNAME = "ProjectTraceView";
        [PropertyName(PROJECTTRACEVIEW_PROPERTYNAME)]
        private BusinessObjectList<ProjectTraceView> _projectTraceView;

        /// <summary>
        /// Several related lists use the same three-field group: a BusinessObjectList, a plain List
        /// with a report prefix, and an updating flag. The same group appears for actions, budgets,
        /// documents, mind maps, plannings and work packages. When a new related list is added in
        /// this style, all three fields are needed.
        /// </summary>
        private BusinessObjectList<CheckList> _checkLists;
        private List<CheckList> _reportCheckList;
        private bool _isCheckListUpdating;

        private BusinessObjectList<Action> _actions;
        private BusinessObjectList<BudgetPosition> _actionBudgetPositions;
        private List<Action> _reportActions;
        private bool _isActionUpdating;
        public const string ACTIONS_PROPERTYNAME = "Actions";

        private BusinessObjectList<Budget> _budgets;
        public const string BUDGETS_PROPERTYNAME = "Budgets";
        private List<Budget> _reportBudgets;
        private bool _isBudgetUpdating;

        private ObserverList<INotificationBusinessObject> _notificationList;
        private bool _isProjectUpdating;
        /// <summary>
        /// _initialProject has the same type as the class itself, so a Project can hold a reference
        /// to another Project instance.
        /// </summary>
        private Project _initialProject;
        private System.Drawing.Image _decryptedImage;
        private bool _ignoreLock;
        private DocumentConfiguration _documentOption;
        private BusinessObjectList<ProjectContactRelation> _contactRelations;
        private BusinessObjectList<ProjectTrace> _trace;
        private List<string> _conflicExclusions;
        private BusinessObjectList<Action> _allActions;
        private bool _isNumberDuplicated;
        private BusinessObjectList<Document> _documents;
        private BusinessObjectList<DocumentObjectRelation> _documentObjectRelations;
        private BusinessObjectList<NotificationObjectRelation> _notificationObjectRelations;
        private BusinessObjectList<DocumentFolder> _documentFolders;
        private BusinessObjectList<ProjectEmailRelation> _emailRelations;
        private BusinessObjectList<Category> _categories;
        /// <summary>
        /// Six separate contact lists of the same type. Each matches one of the label name
        /// constants and one of the private contact key strings below.
        /// </summary>
        private BusinessObjectList<Contact> _managerContacts;
        private BusinessObjectList<Contact> _employeeContacts;
        private BusinessObjectList<Contact> _customerContacts;
        private BusinessObjectList<Contact> _partnerContacts;
        private BusinessObjectList<Contact> _additionalContacts;
        private BusinessObjectList<Contact> _reviewerContacts;

        public const string CATEGORYLABEL_PROPERTYNAME = "CategoryLabel";
        private List<ReportGroup> _reportGroups;
        private List<ReportResource> _reportResources;
        private Client _currentClient;
        private Division _currentDivision;
        public const string DIVISONNAME_PROPERTYNAME = "DivisionName";
        public const string CLIENTNUMBERNAME_PROPERTYNAME = "ClientNumberName";
        public const string CLIENT_PROPERTYNAME = "Client";
        public const string PROJECTSTATUSLABEL_PROPERTYNAME = "StatusLabel";

        public const string CATEGORY_PROPERTYNAME = "Categories";
        /// <summary>
        /// The field name is spelled _categoryReleations, and the constant value is "Categories".
        /// The field and the constant do not share a spelling.
        /// </summary>
        private BusinessObjectList<ProjectCategoryRelation> _categoryReleations;

        public const string MANAGERCONTACSLABEL_PROPERTYNAME = "ManagerContactsLabel";
        public const string EMPLOYEECONTACTSLABEL_PROPERTYNAME = "EmployeeContactsLabel";
        public const string CUSTOMERCONTACSLABEL_PROPERTYNAME = "CustomerContactsLabel";
        public const string PARTNERCONTACSLABEL_PROPERTYNAME = "PartnerContactsLabel";
        public const string ADDITIONALCONTACSLABEL_PROPERTYNAME = "AdditionalContactsLabel";
        public const string PROJECTREVIEWERCONTACTSLABEL_PROPERTYNAME = "ProjectReviewerContactsLabel";

        /// <summary>
        /// These key strings are private instance fields, not constants, so every Project carries
        /// its own copy and they cannot be used as attribute arguments. The name
        /// PROJECTUSTOMFIELDSKEY is spelled as shown.
        /// </summary>
        private string PROJECTUSTOMFIELDSKEY = "ProjectCustomFieldsKey";

        private string CONTACTSMANAGER = "ProjectManagerContacts";

        private string CONTACTSTEAM = "ProjectTeamContacts";

        private string CONTACTSPARTNER = "ProjectPartnerContacts";

        private string CONTACTSCLIENTS = "ProjectClientContacts";

        private string CONTACTSADDITIONAL = "ProjectAdditionalContacts";

        private string PROJECTCATEGORIES = "ProjectCategories";

        public const string NUMBERNAME_FIELDNAME = "NumberName";

        /// <summary>
        /// The value "_plannings" is the exact name of the _plannings field declared further down.
        /// Renaming that field breaks anything that looks it up by this string.
        /// </summary>
        public const string PLANNINGS_FIELDNAME = "_plannings";

        #endregion

        private ProjectStatus _status;
        private BusinessObjectList<Favorite> _favorites;

        /// <summary>
        /// _permission is the only field in this class marked NonSerialized.
        /// </summary>
        [NonSerialized]
        private ProjectPermission _permission;


        /// <summary>
        /// These two values are resource keys: dotted paths used for lookup, not display text.
        /// </summary>
        private const string ALLDOCUMENTS_RESOURCEKEY = "ProjectDocumentUserControl.tvDocumentTree.AllDocuments";
        private const string FAVOURITEDOCUMENTS_RESOURCEKEY = "ProjectDocumentUserControl.tvDocumentTree.Favorits";
        private List<Document> _reportDocuments;
        private bool _isDocumentUpdating;

        public const string DOCUMENTS_PROPERTYNAME = "Documents";


        private ReportFilter _currentReportFilter;

        private BusinessObjectList<ProjectCluster> _cluster;

        /// <summary>
        /// Nullable decimal, so null can be told apart from a stored size of zero.
        /// </summary>
        private decimal? _dbStorageSize;

        private BusinessObjectList<MindMap> _mindMaps;
        private List<MindMap> _reportMindMaps;
        private bool _isMindMapUpdating;


        private BusinessObjectList<PlanningPublication> _planningPublications;
        private BusinessObjectList<Planning> _plannings;
        private BusinessObjectList<PlanningConstraintRelation> _planningDependencies;
        /// <summary>
        /// _ganttModel is the one field here of type SchedulingGanttModel. The class declares
        /// IGanttModelBusinessObject among its interfaces.
        /// </summary>
        private SchedulingGanttModel _ganttModel;
        private BusinessObjectList<Planning> _actionPlannings;
        private List<Planning> _reportPlannings;
        private BusinessObjectList<PlanningSnapshot> _planningSnapshots;
        private bool _isPlanningUpdating;

        public const string PLANNINGS_PROPERTYNAME = "Plannings";
        private BusinessObjectList<PlanningReservationNoteRel> _workPackageNotes;
        private BusinessObjectList<PlanningReservationStatus> _workPackageStatuses;
        private BusinessObjectList<PlanningReservation> _workPackages;
        private List<PlanningReservation> _reportWorkPackages;
        private bool _isWorkPackageUpdating;
        private BusinessObjectList<PlanningReservationNoteRel> _unreadWorkPackageNotes;

        public const string WORKPACKAGES_PROPERTYNAME = "WorkPackages";

        /// <summary>
        /// A private object created with each instance, so every Project has its own monitor that
        /// outside code cannot lock on.
        /// </summary>
        private object _modelLock = new object();

        private BusinessObjectList<BudgetPosition> _workPackageBudgetPositions;

        #region Constructor

        /// <summary>
        /// Creates new instance of Class Project
        /// </summary>
        public Project()
        {
            // Writes the backing field directly rather than calling the ProjectId setter, so no
            // changing or changed event is raised and no listener can cancel the new id.
            _projectId = Guid.NewGuid();
        }


        public Project(BusinessObject parent) : this()
        {
            // this() runs first, so _projectId already holds a new Guid when the parent is set.
            SetParentBusinessObject(parent);
        }

        /// <summary>
        /// This constructor does not chain to this(), so no new Guid is generated here. Field
        /// initializers such as _modelLock and _budgetCache still run, because C# runs them in
        /// every constructor that calls base.
        /// </summary>
        public Project(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Set after base construction, so the deserialized object ends in the Unmodified state
            // no matter what state base construction left it in.
            ObjectState = BusinessObjectState.Unmodified;
        }

        #endregion Constructor

        /// <summary>
        /// Keyed by BudgetTypes and created with every instance: default, parent and serialization
        /// constructors all run this initializer. It starts empty, and each key maps to at most one
        /// list.
        /// </summary>
        private Dictionary<BudgetTypes, BusinessObjectList<Budget>> _budgetCache = new Dictionary<BudgetTypes, BusinessObjectList<Budget>>();

        /// <summary>
        /// Gets a new data loader for projects
        /// </summary>
        /// <returns></returns>
        public static BusinessObjectDataLoader<Project> GetLoader()
        {
            // Each call builds a new GarraToPMModel and asks it for a loader. Nothing is kept in a
            // static field, so two calls return loaders from two separate model instances.
            return new GarraToPMModel().GetLoader<Project>();
        }
    }

    #endregion
}
