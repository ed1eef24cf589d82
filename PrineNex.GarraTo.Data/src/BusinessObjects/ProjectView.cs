/*
 * Holds one row of a database view over projects as a serializable object, together with extra
 * values for display that the view does not supply. The ViewMetaData attribute carries the view's
 * SQL. The first block of fields, each tagged with PropertyName and ColumnInfo, uses exactly the
 * names of that SQL's columns and aliases. Each field is followed by a public string constant
 * holding the same name, so callers can refer to a property without a literal. Later fields hold
 * related object lists, images and derived figures, and three static fields keep grid and card
 * formatting shared by all instances.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Controls.Grid;
using PrineNex.GarraTo.Data;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Provides a view to the item data for a list or a card. 
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(ProjectView), true, true)]
    [ViewMetaData(
        @"VIEW $ProjectView$ AS 
            SELECT $Project$.$ProjectId$,
            $Project$.$Name$,
            $Project$.$NumberPrefix$,
            $Project$.$NumberIncremential$,
            $Project$.$NumberSuffix$,
            $Project$.$Number$,
            $Project$.$ClientId$,
            $Project$.$DivisionId$,
            $Project$.$ProjectStatusId$,
            $Project$.$ComputedProgress$,
            $Project$.$Note$,
            $Project$.$Priority$,
            $Project$.$LockMode$,
            $Project$.$StartDate$,
            $Project$.$EndDate$,
            $Project$.$BackwardScheduling$,
            $Project$.$PlannedStartDate$,
            $Project$.$PlannedEndDate$,
            $Project$.$IsEndDateFixed$,
            $Project$.$CreatedByName$,
            $Project$.$CreatedDateTime$,
            $Project$.$LastChangedByName$,
            $Project$.$LastChangedDateTime$,
            $Project$.$ClosedByName$,
            $Project$.$ClosedDateTime$,
            $Project$.$Private$,
            $Project$.$IsRecycled$,
            $Project$.$IsArchived$,
            #ORACLECASTVARCHAR2($Project$.$DocumentFolder$)# as $DocumentFolder$,
            $Project$.$IsSPSDocumentStore$,
            $Project$.$SPSSite$,
            $Project$.$SPSDocumentLibrary$,
            $Project$.$SPSSubfolders$,
            $Project$.$FirstNotCompletedPlanningDate$,
            $Project$.$FirstManager$,
            $Project$.$FirstTeamMember$,
            $Project$.$FirstCustomer$,
            $Project$.$FirstPartner$,
            $Project$.$FirstAdditionalContact$,
            $Project$.$PlannedRevenues$,
            $Project$.$PlannedCostsResources$,
            $Project$.$PlannedCostsOther$,
            $Project$.$ActivityCostAmount$,
            $Project$.$CostsOther$,
            $Project$.$Revenues$,
            $Project$.$AllPositionsBilled$,
            $Project$.$LockedBySid$,
            $ProjectStatus$.$Name$ AS $StatusName$,
            $ProjectStatus$.$Progress$ AS $StatusProgress$,
            $Division$.$DisplayName$ AS $DivisionName$,
            #ORACLECASTVARCHAR2($Division$.$Description$)# AS $DivisionDescription$,
            $Client$.$Name$ AS $ClientName$,
            $Client$.$Number$ AS $ClientNumber$,
            $Project$.$Image$,
            $ProjectClusterRelation$.$ProjectClusterId$,
            $ProjectCluster$.$Name$ AS $ClusterName$,
            $Project$.$IsRequest$,
            $Project$.$CreatedByContactId$,
            $Project$.$ChangedByContactId$,
            $Project$.$ImageId$,
            $ContactChanged$.$ImageId$ as $ChangedByContactImageId$,
            $ContactCreated$.$ImageId$ as $CreatedByContactImageId$
                FROM $Client$
                    RIGHT OUTER JOIN $Division$
                    RIGHT OUTER JOIN $ProjectCluster$
                    INNER JOIN $ProjectClusterRelation$ ON $ProjectCluster$.$ProjectClusterId$ = $ProjectClusterRelation$.$ProjectClusterId$
                    RIGHT OUTER JOIN $Project$ ON $ProjectClusterRelation$.$ProjectId$ = $Project$.$ProjectId$ ON $Division$.$DivisionId$ = $Project$.$DivisionId$ ON 
                         $Client$.$ClientId$ = $Project$.$ClientId$
                    LEFT OUTER JOIN $ProjectStatus$ ON $Project$.$ProjectStatusId$ = $ProjectStatus$.$ProjectStatusId$
                    LEFT OUTER JOIN $Contact$ $ContactCreated$ ON $ContactCreated$.$ContactId$ = $Project$.$CreatedByContactId$
                    LEFT OUTER JOIN $Contact$ $ContactChanged$ ON $ContactChanged$.$ContactId$ = $Project$.$ChangedByContactId$
")]
    [ExpandTableName("CustomExpand", typeof(Project))]
    [MemberVisibility(Section.Both, "Private", "Note")]
    public partial class ProjectView : BusinessObjectBase, IPermissionObject, IDisposable
    {
        #region Members

        // Project is the table every view row comes from. It is reached through nested RIGHT OUTER
        // JOINs from Client, Division and the cluster pair, and LEFT OUTER JOINs then add the
        // status and the two contacts. So a project still appears when it has no client, division,
        // cluster, status or contact row. ProjectId is the only field whose ColumnInfo takes the
        // single argument true.
        [PropertyName("ProjectId")]
        [ColumnInfo(true)]
        private Guid _projectId;
        // Holds the same text as the PropertyName attribute above, so code can name this property
        // through a constant. Renaming one without the other puts them out of step, and each view
        // field below follows the same pairing.
        public const string PROJECTID_PROPERTYNAME = "ProjectId";

        // For every view field from here on, the second ColumnInfo argument is true exactly where
        // the field type can hold null (string, byte[] or a Nullable type). It is false for plain
        // int, bool, double, DateTime and Guid.
        [PropertyName("Name")]
        [ColumnInfo(false, true)]
        private string _name;
        public const string NAME_PROPERTYNAME = "Name";

        // The prefix, the nullable incremental part, the suffix and the stored Number are four
        // separate Project columns, read as they are rather than combined here.
        [PropertyName("NumberPrefix")]
        [ColumnInfo(false, true)]
        private string _numberPrefix;
        public const string NUMBERPREFIX_PROPERTYNAME = "NumberPrefix";

        [PropertyName("NumberIncremential")]
        [ColumnInfo(false, true)]
        private int? _numberIncremential;
        public const string NUMBERINCREMENTIAL_PROPERTYNAME = "NumberIncremential";

        [PropertyName("NumberSuffix")]
        [ColumnInfo(false, true)]
        private string _numberSuffix;
        public const string NUMBERSUFFIX_PROPERTYNAME = "NumberSuffix";

        [PropertyName("Number")]
        [ColumnInfo(false, true)]
        private string _number;
        public const string NUMBER_PROPERTYNAME = "Number";

        // ClientId comes from the Project row itself, so it keeps its value even when the Client
        // join finds no match. ClientName and ClientNumber further down come from Client and are
        // null in that case.
        [PropertyName("ClientId")]
        [ColumnInfo(false, true)]
        private Guid? _clientId;
        public const string CLIENTID_PROPERTYNAME = "ClientId";

        [PropertyName("DivisionId")]
        [ColumnInfo(false, true)]
        private Guid? _divisionId;
        public const string DIVISIONID_PROPERTYNAME = "DivisionId";

        [PropertyName("ProjectStatusId")]
        [ColumnInfo(false, true)]
        private Guid? _projectStatusId;
        public const string PROJECTSTATUSID_PROPERTYNAME = "ProjectStatusId";

        // Stored on the project row as a nullable double, separate from the StatusProgress integer
        // that the view takes from the linked status.
        [PropertyName("ComputedProgress")]
        [ColumnInfo(false, true)]
        private double? _computedProgress;
        public const string COMPUTEDPROGRESS_PROPERTYNAME = "ComputedProgress";

        // Note and Private are the two names passed, with Section.Both, to the MemberVisibility
        // attribute on the class.
        [PropertyName("Note")]
        [ColumnInfo(false, true)]
        private string _note;
        public const string NOTE_PROPERTYNAME = "Note";

        // Priority is a nullable int, so a missing value stays distinct from 0; LockMode below is
        // a plain int and has no such state.
        [PropertyName("Priority")]
        [ColumnInfo(false, true)]
        private int? _priority;
        public const string PRIORITY_PROPERTYNAME = "Priority";

        [PropertyName("LockMode")]
        [ColumnInfo(false, false)]
        private int _lockMode;
        public const string LOCKMODE_PROPERTYNAME = "LockMode";

        // StartDate and EndDate are non-nullable DateTime values, while the PlannedStartDate and
        // PlannedEndDate pair below are nullable. Code reading the first pair never tests for
        // null.
        [PropertyName("StartDate")]
        [ColumnInfo(false, false)]
        private DateTime _startDate;
        public const string STARTDATE_PROPERTYNAME = "StartDate";

        [PropertyName("EndDate")]
        [ColumnInfo(false, false)]
        private DateTime _endDate;
        public const string ENDDATE_PROPERTYNAME = "EndDate";

        // BackwardScheduling and IsEndDateFixed are plain bools, so each holds only true or false,
        // with false as the field default before loading.
        [PropertyName("BackwardScheduling")]
        [ColumnInfo(false, false)]
        private bool _backwardScheduling;
        public const string BACKWARDSCHEDULING_PROPERTYNAME = "BackwardScheduling";

        [PropertyName("PlannedStartDate")]
        [ColumnInfo(false, true)]
        private DateTime? _plannedStartDate;
        public const string PLANNEDSTARTDATE_PROPERTYNAME = "PlannedStartDate";

        [PropertyName("PlannedEndDate")]
        [ColumnInfo(false, true)]
        private DateTime? _plannedEndDate;
        public const string PLANNEDENDDATE_PROPERTYNAME = "PlannedEndDate";

        [PropertyName("IsEndDateFixed")]
        [ColumnInfo(false, false)]
        private bool _isEndDateFixed;
        public const string ISENDDATEFIXED_PROPERTYNAME = "IsEndDateFixed";

        // The created, last-changed and closed entries each pair a name string with a nullable
        // DateTime. A project that was never closed can therefore carry null in both closed
        // fields.
        [PropertyName("CreatedByName")]
        [ColumnInfo(false, true)]
        private string _createdByName;
        public const string CREATEDBYNAME_PROPERTYNAME = "CreatedByName";

        [PropertyName("CreatedDateTime")]
        [ColumnInfo(false, true)]
        private DateTime? _createdDateTime;
        public const string CREATEDDATETIME_PROPERTYNAME = "CreatedDateTime";

        [PropertyName("LastChangedByName")]
        [ColumnInfo(false, true)]
        private string _lastChangedByName;
        public const string LASTCHANGEDBYNAME_PROPERTYNAME = "LastChangedByName";

        [PropertyName("LastChangedDateTime")]
        [ColumnInfo(false, true)]
        private DateTime? _lastChangedDateTime;
        public const string LASTCHANGEDDATETIME_PROPERTYNAME = "LastChangedDateTime";

        [PropertyName("ClosedByName")]
        [ColumnInfo(false, true)]
        private string _closedByName;
        public const string CLOSEDBYNAME_PROPERTYNAME = "ClosedByName";

        [PropertyName("ClosedDateTime")]
        [ColumnInfo(false, true)]
        private DateTime? _closedDateTime;
        public const string CLOSEDDATETIME_PROPERTYNAME = "ClosedDateTime";

        [PropertyName("Private")]
        [ColumnInfo(false, false)]
        private bool _private;
        public const string PRIVATE_PROPERTYNAME = "Private";

        // IsRecycled is a nullable bool with a third, no-value state, while IsArchived below is a
        // plain bool.
        [PropertyName("IsRecycled")]
        [ColumnInfo(false, true)]
        private bool? _isRecycled;
        public const string ISRECYCLED_PROPERTYNAME = "IsRecycled";

        [PropertyName("IsArchived")]
        [ColumnInfo(false, false)]
        private bool _isArchived;
        public const string ISARCHIVED_PROPERTYNAME = "IsArchived";

        // The view wraps this Project column in the #ORACLECASTVARCHAR2(...)# marker and
        // re-aliases it with AS, so the column still carries the name DocumentFolder that this
        // field uses.
        [PropertyName("DocumentFolder")]
        [ColumnInfo(false, true)]
        private string _documentFolder;
        public const string DOCUMENTFOLDER_PROPERTYNAME = "DocumentFolder";

        // This flag and the three SPS string fields after it come straight from Project columns.
        // The flag is a nullable bool, so it can be unset as well as true or false.
        [PropertyName("IsSPSDocumentStore")]
        [ColumnInfo(false, true)]
        private bool? _isSPSDocumentStore;
        public const string ISSPSDOCUMENTSTORE_PROPERTYNAME = "IsSPSDocumentStore";

        [PropertyName("SPSSite")]
        [ColumnInfo(false, true)]
        private string _sPSSite;
        public const string SPSSITE_PROPERTYNAME = "SPSSite";

        [PropertyName("SPSDocumentLibrary")]
        [ColumnInfo(false, true)]
        private string _sPSDocumentLibrary;
        public const string SPSDOCUMENTLIBRARY_PROPERTYNAME = "SPSDocumentLibrary";

        [PropertyName("SPSSubfolders")]
        [ColumnInfo(false, true)]
        private string _sPSSubfolders;
        public const string SPSSUBFOLDERS_PROPERTYNAME = "SPSSubfolders";

        // This date and the five First... strings after it are read from Project columns. They are
        // not built from the ProjectContactRelation list held further down.
        [PropertyName("FirstNotCompletedPlanningDate")]
        [ColumnInfo(false, true)]
        private DateTime? _firstNotCompletedPlanningDate;
        public const string FIRSTNOTCOMPLETEDPLANNINGDATE_PROPERTYNAME = "FirstNotCompletedPlanningDate";

        [PropertyName("FirstManager")]
        [ColumnInfo(false, true)]
        private string _firstManager;
        public const string FIRSTMANAGER_PROPERTYNAME = "FirstManager";

        [PropertyName("FirstTeamMember")]
        [ColumnInfo(false, true)]
        private string _firstTeamMember;
        public const string FIRSTTEAMMEMBER_PROPERTYNAME = "FirstTeamMember";

        [PropertyName("FirstCustomer")]
        [ColumnInfo(false, true)]
        private string _firstCustomer;
        public const string FIRSTCUSTOMER_PROPERTYNAME = "FirstCustomer";

        [PropertyName("FirstPartner")]
        [ColumnInfo(false, true)]
        private string _firstPartner;
        public const string FIRSTPARTNER_PROPERTYNAME = "FirstPartner";

        [PropertyName("FirstAdditionalContact")]
        [ColumnInfo(false, true)]
        private string _firstAdditionalContact;
        public const string FIRSTADDITIONALCONTACT_PROPERTYNAME = "FirstAdditionalContact";

        // The six money figures from PlannedRevenues to Revenues are non-nullable doubles, so each
        // always has a number, 0 by default before loading.
        [PropertyName("PlannedRevenues")]
        [ColumnInfo(false, false)]
        private double _plannedRevenues;
        public const string PLANNEDREVENUES_PROPERTYNAME = "PlannedRevenues";

        [PropertyName("PlannedCostsResources")]
        [ColumnInfo(false, false)]
        private double _plannedCostsResources;
        public const string PLANNEDCOSTSRESOURCES_PROPERTYNAME = "PlannedCostsResources";

        [PropertyName("PlannedCostsOther")]
        [ColumnInfo(false, false)]
        private double _plannedCostsOther;
        public const string PLANNEDCOSTSOTHER_PROPERTYNAME = "PlannedCostsOther";

        [PropertyName("ActivityCostAmount")]
        [ColumnInfo(false, false)]
        private double _activityCostAmount;
        public const string ACTIVITYCOSTAMOUNT_PROPERTYNAME = "ActivityCostAmount";

        [PropertyName("CostsOther")]
        [ColumnInfo(false, false)]
        private double _costsOther;
        public const string COSTSOTHER_PROPERTYNAME = "CostsOther";

        [PropertyName("Revenues")]
        [ColumnInfo(false, false)]
        private double _revenues;
        public const string REVENUES_PROPERTYNAME = "Revenues";

        [PropertyName("AllPositionsBilled")]
        [ColumnInfo(false, true)]
        private bool? _allPositionsBilled;
        public const string ALLPOSITIONSBILLED_PROPERTYNAME = "AllPositionsBilled";

        // LockedBySid is a nullable string from the project row and sits apart from the plain int
        // LockMode above.
        [PropertyName("LockedBySid")]
        [ColumnInfo(false, true)]
        private string _lockedBySid;
        public const string LOCKEDBYSID_PROPERTYNAME = "LockedBySid";

        // StatusName and StatusProgress come from ProjectStatus through a LEFT OUTER JOIN on
        // ProjectStatusId. Both are null when the project has no status id or the id matches no
        // status row.
        [PropertyName("StatusName")]
        [ColumnInfo(false, true)]
        private string _statusName;
        public const string STATUSNAME_PROPERTYNAME = "StatusName";

        [PropertyName("StatusProgress")]
        [ColumnInfo(false, true)]
        private int? _statusProgress;
        public const string STATUSPROGRESS_PROPERTYNAME = "StatusProgress";

        // DivisionName is the division's DisplayName column under a new alias. Like
        // DivisionDescription, it is null when DivisionId finds no Division row.
        [PropertyName("DivisionName")]
        [ColumnInfo(false, true)]
        private string _divisionName;
        public const string DIVISIONNAME_PROPERTYNAME = "DivisionName";

        // The view applies the same #ORACLECASTVARCHAR2(...)# marker here as for DocumentFolder
        // and re-aliases the result as DivisionDescription.
        [PropertyName("DivisionDescription")]
        [ColumnInfo(false, true)]
        private string _divisionDescription;
        public const string DIVISIONDESCRIPTION_PROPERTYNAME = "DivisionDescription";

        // Client's Name and Number are aliased to ClientName and ClientNumber because the Project
        // columns in the same result already use Name and Number.
        [PropertyName("ClientName")]
        [ColumnInfo(false, true)]
        private string _clientName;
        public const string CLIENTNAME_PROPERTYNAME = "ClientName";

        [PropertyName("ClientNumber")]
        [ColumnInfo(false, true)]
        private string _clientNumber;
        public const string CLIENTNUMBER_PROPERTYNAME = "ClientNumber";

        // Raw image column from the Project row as a byte array. ImageId further down is a
        // separate nullable Guid column from the same row.
        [PropertyName("Image")]
        [ColumnInfo(false, true)]
        private byte[] _image;
        public const string IMAGE_PROPERTYNAME = "Image";

        // The view first inner-joins ProjectCluster with ProjectClusterRelation, then right-joins
        // that pair to Project on ProjectId. A project with no relation row still appears, with
        // ProjectClusterId and ClusterName null, and a project with two relation rows yields two
        // view rows.
        [PropertyName("ProjectClusterId")]
        [ColumnInfo(false, true)]
        private Guid? _projectClusterId;
        public const string PROJECTCLUSTERID_PROPERTYNAME = "ProjectClusterId";

        [PropertyName("ClusterName")]
        [ColumnInfo(false, true)]
        private string _clusterName;
        public const string CLUSTERNAME_PROPERTYNAME = "ClusterName";

        // IsRequest is a plain bool read from Project, so it is always true or false.
        [PropertyName("IsRequest")]
        [ColumnInfo(false, false)]
        private bool _isRequest;
        public const string ISREQUEST_PROPERTYNAME = "IsRequest";

        // CreatedByContactId and ChangedByContactId are non-nullable Guids, with Guid.Empty as the
        // field default. The view LEFT OUTER JOINs Contact on each under the aliases
        // ContactCreated and ContactChanged.
        [PropertyName("CreatedByContactId")]
        [ColumnInfo(false, false)]
        private Guid _createdByContactId;
        public const string CREATEDBYCONTACTID_PROPERTYNAME = "CreatedByContactId";
        
        [PropertyName("ChangedByContactId")]
        [ColumnInfo(false, false)]
        private Guid _changedByContactId;
        public const string CHANGEDBYCONTACTID_PROPERTYNAME = "ChangedByContactId";
        [PropertyName("ImageId")]
        [ColumnInfo(false, true)]
        private Guid? _imageId;
        public const string IMAGEID_PROPERTYNAME = "ImageId";
        
        // Taken from the ContactCreated join, so it is null when no contact matches. The view
        // selects ChangedByContactImageId before CreatedByContactImageId, the reverse of the field
        // order here.
        [PropertyName("CreatedByContactImageId")]
        [ColumnInfo(false, true)]
        private Guid? _createdByContactImageId;
        public const string CREATEDBYCONTACTIMAGEID_PROPERTYNAME = "CreatedByContactImageId";

        [PropertyName("ChangedByContactImageId")]
        [ColumnInfo(false, true)]
        private Guid? _changedByContactImageId;
        public const string CHANGEDBYCONTACTIMAGEID_PROPERTYNAME = "ChangedByContactImageId";

        // Has a PropertyName but no ColumnInfo, and no column of the view SQL supplies it. Its
        // name matches the first argument of the class's ExpandTableName attribute, which pairs
        // CustomExpand with the Project type.
        [PropertyName("CustomExpand")]
        private BusinessObjectList<CustomExpand> _customExpand;
        public const string CUSTOMEXPAND_PROPERTYNAME = "CustomExpand";

        // This list and _favorites below carry PropertyName but no ColumnInfo, and nothing in the
        // view SQL selects them.
        [PropertyName("ProjectContactRelation")]
        private BusinessObjectList<ProjectContactRelation> _projectContactRelation;
        public const string PROJECTCONTACTRELATION_PROPERTYNAME = "ProjectContactRelation";

        [PropertyName("Favorites")]
        private BusinessObjectList<Favorite> _favorites;
        public const string FAVORITES_PROPERTYNAME = "Favorites";
        #endregion

        // From here on the constants name values that no view column supplies. Several have a
        // private field beside them, while others stand alone.
        public const string DUEDATE_PROPERTYNAME = "DueDate";
        public const string CARDMERGEIMAGES_PROPERTYNAME = "CardMergeImages";
        public const string ISFAVORITE_PROPERTYNAME = "IsFavorite";
        public const string ISFAVORITEIMAGE_PROPERTYNAME = "IsFavoriteImage";
        public const string ADDIMAGE_PROPERTYNAME = "AddImage";
        // System.Drawing.Image implements IDisposable and wraps GDI+ resources. _addImage,
        // _previewImage, _decyptedImage and _lockModeImage are the Image fields of this class,
        // which itself declares IDisposable.
        private Image _addImage;
        public const string PREVIEWIMAGE_PROPERTYNAME = "PreviewImage";
        private Image _previewImage;
        // ProjectNumberAndName has this backing string, while the separate NumberAndName constant
        // further down has no field of its own.
        public const string PROJECTNUMBERANDNAME_PROPERTYNAME = "ProjectNumberAndName";
        private string _projectNumberAndName;
        public const string DECRYPTEDIMAGE_PROPERTYNAME = "DecryptedImage";
        private Image _decyptedImage;
        public const string EDITOR_PROPERTYNAME = "Editor";

        #region PriorityImage
        public const string PRIORITYIMAGE_PROPERTYNAME = "PriorityImage";
        #endregion

        #region LockModeImage
        public const string LOCKMODEIMAGE_PROPERTYNAME = "LockModeImage";
        private Image _lockModeImage;
        #endregion

        #region IsProjectLocked
        public const string ISPROJECTLOCKED_PROPERTYNAME = "IsProjectLocked";

        #endregion

        #region IsProjectLockedImage
        public const string ISPROJECTLOCKEDIMAGE_PROPERTYNAME = "IsProjectLockedImage";
        #endregion

        #region Complete
        public const string COMPLETE_PROPERTYNAME = "Complete";
        #endregion

        #region NumberAndName
        public const string NUMBERANDNAME_PROPERTYNAME = "NumberAndName";
        #endregion

        #region ProgressIndicator
        // The constant is spelled PROGRESSINIDCATOR_PROPERTYNAME while its text reads
        // ProgressIndicator, so code must use that spelling. The field is a nullable bool, giving
        // it a third state besides true and false, as _budgetIndicator does.
        public const string PROGRESSINIDCATOR_PROPERTYNAME = "ProgressIndicator";
        private bool? _progressIndicator;
        #endregion

        #region ProgressIndicatorImage
        public const string PROGRESSINDICATORIMAGE_PROPERTYNAME = "ProgressIndicatorImage";
        #endregion

        #region BudgetIndicator
        public const string BUDGETINDICATOR_PROPERTYNAME = "BudgetIndicator";
        private bool? _budgetIndicator;
        #endregion

        #region BudgetIndicatorImage
        public const string BUDGETINDICATORIMAGE_PROPERTYNAME = "BudgetIndicatorImage";
        #endregion

        #region AmountRevenues
        // The Amount... names from here to AmountProfitDifference are constants only, with no
        // fields in this declaration.
        public const string AMOUNTREVENUES_PROPERTYNAME = "AmountRevenues";
        #endregion

        #region AmountPlannedRevenues
        public const string AMOUNTPLANNEDREVENUES_PROPERTYNAME = "AmountPlannedRevenues";
        #endregion

        #region AmountCostsOther
        public const string AMOUNTCOSTSOTHER_PROPERTYNAME = "AmountCostsOther";
        #endregion

        #region AmountActivityCost
        public const string AMOUNTACTIVITYCOST_PROPERTYNAME = "AmountActivityCosts";
        #endregion

        #region AmountPlannedCostsResources
        public const string AMOUNTPLANNEDCOSTSRESOURCES_PROPERTYNAME = "AmountPlannedCostsResources";
        #endregion

        #region AmountPlannedCostsOther
        public const string AMOUNTPLANNEDCOSTSOTHER_PROPERTYNAME = "AmountPlannedCostsOther";
        #endregion

        #region AmountPlannedProfit
        public const string AMOUNTPLANNEDPROFIT_PROPERTYNAME = "AmountPlannedProfit";
        #endregion

        #region AmountProfit
        public const string AMOUNTPROFIT_PROPERTYNAME = "AmountProfit";
        #endregion

        #region AmountProfitDifference
        public const string AMOUNTPROFITDIFFERENCE_PROPERTYNAME = "AmountProfitDifference";
        #endregion

        #region ProjectCategoryViews
        // Held beside the Categories string field below. This list has no PropertyName attribute
        // and no name constant of its own.
        private BusinessObjectList<ProjectCategoryView> _categoryViews;
        #endregion

        #region Categories
        public const string CATEGORIES_PROPERTYNAME = "Categories";
        private string _categories;
        #endregion

        #region ProjectContactViews

        // Like _categoryViews, this list carries no PropertyName attribute and no constant.
        private BusinessObjectList<ProjectContactView> _reviewerProjectContacts;

        #endregion

        #region ManagerProjectContact

        // Each ...ProjectContact string from here carries a PropertyName but no ColumnInfo, and
        // none of them is a view column, unlike the First... strings read from Project.
        [PropertyName("ManagerProjectContact")]
        private string _managerProjectContact;
        public const string MANAGERPROJECTCONTACT_PROPERTYNAME = "ManagerProjectContact";

        #endregion

        #region TeamProjectContact

        [PropertyName("TeamProjectContact")]
        private string _teamProjectContact;
        public const string TEAMPROJECTCONTACT_PROPERTYNAME = "TeamProjectContact";

        #endregion

        #region PartnerProjectContact

        [PropertyName("PartnerProjectContact")]
        private string _partnerProjectContact;
        public const string PARTNERPROJECTCONTACT_PROPERTYNAME = "PartnerProjectContact";

        #endregion

        #region CustomerProjectContact

        [PropertyName("CustomerProjectContact")]
        private string _customerProjectContact;
        public const string CUSTOMERPROJECTCONTACT_PROPERTYNAME = "CustomerProjectContact";

        #endregion

        #region AdditionalProjectContact

        [PropertyName("CustomerProjectContact")]
        private string _additionalProjectContact;
        public const string ADDITIONALPROJECTCONTACT_PROPERTYNAME = "AdditionalProjectContact";

        #endregion

        // The class is [Serializable], and [NonSerialized] leaves this cache out when an instance
        // is serialized. A deserialized copy therefore starts with _cache set to null.
        [NonSerialized]
        private BusinessObjectViewCache _cache;

        #region TotalEffortTimeTracking
        // The seven TotalEffort... fields are nullable doubles with PropertyName but no
        // ColumnInfo. Null keeps "no value" apart from 0.
        [PropertyName("TotalEffortTimeTracking")]
        private double? _totalEffortTimeTracking;
        public const string TOTALEFFORTTIMETRACKING_PROPERTYNAME = "TotalEffortTimeTracking";
        #endregion

        #region TotalEffort
        [PropertyName("TotalEffort")]
        private double? _totalEffort;
        public const string TOTALEFFORT_PROPERTYNAME = "TotalEffort";
        #endregion

        #region TotalEffortComplete
        [PropertyName("TotalEffortComplete")]
        private double? _totalEffortComplete;
        public const string TOTALEFFORTCOMPLETE_PROPERTYNAME = "TotalEffortComplete";
        #endregion

        #region TotalEffortRemaining
        [PropertyName("TotalEffortRemaining")]
        private double? _totalEffortRemaining;
        public const string TOTALEFFORTREMAINING_PROPERTYNAME = "TotalEffortRemaining";
        #endregion

        #region TotalEffortPlan
        [PropertyName("TotalEffortPlan")]
        private double? _totalEffortPlan;
        public const string TOTALEFFORTPLAN_PROPERTYNAME = "TotalEffortPlan";
        #endregion

        #region TotalEffortPlanDue
        [PropertyName("TotalEffortPlanDue")]
        private double? _totalEffortPlanDue;
        public const string TOTALEFFORTPLANDUE_PROPERTYNAME = "TotalEffortPlanDue";
        #endregion

        #region TotalEffortOverdue
        [PropertyName("TotalEffortOverdue")]
        private double? _totalEffortOverdue;
        public const string TOTALEFFORTOVERDUE_PROPERTYNAME = "TotalEffortOverdue";
        #endregion


        #region AmountPlannedCosts
        // From here the fields mostly carry PromptName rather than PropertyName.
        // CompletePlanActual is the one field in this group tagged with PropertyName.
        [PromptName("AmountPlannedCosts")]
        private double? _amountPlannedCosts;
        public const string AMOUNTPLANNEDCOSTS_PROPERTYNAME = "AmountPlannedCosts";
        #endregion

        #region AmountActualCosts
        [PromptName("AmountActualCosts")]
        private double? _amountAcutalCosts;
        public const string AMOUNTACTUALCOSTS_PROPERTYNAME = "AmountActualCosts";
        #endregion

        #region CompleteActual
        [PromptName("CompleteActual")]
        private double? _completeActual;

        public const string COMPLETEACTUAL_PROPERTYNAME = "CompleteActual";
        #endregion

        #region CompletePlan
        [PromptName("CompletePlan")]
        private double? _completePlan;
        public const string COMPLETEPLAN_PROPERTYNAME = "CompletePlan";
        #endregion

        #region CompletePlanActual
        [PropertyName("CompletePlanActual")]
        private double? _completePlanActual;
        public const string COMPLETEPLANACTUAL_PROPERTYNAME = "CompletePlanActual";
        #endregion

        #region ProjectDurationRemaining
        // ProjectDurationRemaining and ProjectDuration are int?, while the planned durations below
        // are double?. So the planned figures can hold fractions and the project ones cannot.
        [PromptName("ProjectDurationRemaining")]
        private int? _projectDurationRemaining;
        
        public const string PROJECTDURATIONREMAINING_PROPERTYNAME = "ProjectDurationRemaining";
        #endregion

        #region ProjectDuration
        [PromptName("ProjectDuration")]
        private int? _projectDuration;
        public const string PROJECTDURATION_PROPERTYNAME = "ProjectDuration";
        #endregion

        #region PlannedDurationRemaining
        [PromptName("PlannedDurationRemaining")]
        private double? _plannedDurationRemaining;
        public const string PLANNEDDURATIONREMAINING_PROPERTYNAME = "PlannedDurationRemaining";
        #endregion

        #region PlannedDuration
        [PromptName("PlannedDuration")]
        private double? _plannedDuration;
        public const string PLANNEDDURATION_PROPERTYNAME = "PlannedDuration";
        #endregion

        #region EstimatedStartDate
        // EstimatedStartDate and EstimatedEndDate are names only, with no field here, unlike the
        // PlannedStartDate and PlannedEndDate view columns.
        public const string ESTIMATEDSTARTDATE_PROPERTYNAME = "EstimatedStartDate";
        #endregion

        #region EstimatedEndDate
        public const string ESTIMATEDENDDATE_PROPERTYNAME = "EstimatedEndDate";
        #endregion

        #region DisplayName
        public const string DISPLAYNAME_PROPERTYNAME = "DisplayName";
        #endregion

        #region AppointmentStatus

        public const string APPOINTMENTSTATUS_PROPERTYNAME = "AppointmentStatus";
        #endregion

        #region ToolTip
        public const string TOOLTIP_PROPERTYNAME = "ToolTip";
        #endregion

        // Per-instance permission state for the IPermissionObject side of the class. Unlike
        // _cache, it is not marked [NonSerialized].
        private ProjectPermission _permission;
        // These three are static, so one layout and one pair of formats is shared by every
        // ProjectView. Static fields are not part of an instance's serialized state.
        private static IQDataGridViewDefaultLayout _defaultLayout;
        private static IQDataGridViewFormat _formatColumns;
        private static IQCardGridViewFormat _formatCard;
    }
}
