using System;
using PrineNex.GarraTo.Data.BusinessObjects.Attributes;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    #region RoleType

    /// <summary>
    /// Values are powers of two starting at 2, matching the role bits of ProjectContactType, so a
    /// role can be tested or combined as a single bit. The enum is not marked as flags, so combined
    /// values print as numbers.
    /// </summary>
    public enum RoleTypes
    {
        /// <summary>
        /// Same bit as ProjectContactType.Manager (0x02); keep the two in step when renumbering.
        /// </summary>
        Projectmanager = 2,
        Employee = 4,
        Partner = 8,
        Customer = 16,
        /// <summary>
        /// Same bit as ProjectContactType.Additional (0x20).
        /// </summary>
        Additional = 32
    }

    #endregion

    #region Project Enum

    /// <summary>
    /// Defines the constants for the project modes.
    /// </summary>
    [Flags]
    public enum ProjectModes
    {
        /// <summary>
        /// The project is locked for editing.
        /// </summary>
        Locked = 1,

        /// <summary>
        /// The project is silent (no notifications).
        /// </summary>
        Silent = 2,

        /// <summary>
        /// none.
        /// </summary>
        None = 0,
    }

    /// <summary>
    /// Defines the constants for project sections.
    /// </summary>
    [Flags]
    public enum ProjectSections
    {
        /// <summary>
        /// Each section is its own bit so a set of sections fits in one integer, e.g. Planning |
        /// Budget = 36.
        /// </summary>
        Manage = 1,

        MindMap = 2,

        Planning = 4,

        TimeTracking = 8,

        Document = 16,

        Budget = 32,

        BudgetOverview = 64,

        WorkPackage = 128,

        /// <summary>
        /// New sections must take the next free power of two (512) or they will overlap an existing
        /// bit.
        /// </summary>
        CheckList = 256,
    }

    /// <summary>
    /// Defines project contact types.
    /// </summary>
    [Flags]
    public enum ProjectContactType
    {
        /// <summary>
        /// Zero is the empty set; testing HasFlag(None) is always true, so compare with equality
        /// instead.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Custom holds bit 0, which RoleTypes leaves unused, so role values map one to one onto
        /// the higher contact bits.
        /// </summary>
        Custom = 0x01,

        Manager = 0x02,

        Employee = 0x04,

        Partner = 0x08,

        Customer = 0x10,

        Additional = 0x20,

        /// <summary>
        /// Requests must be approved.
        /// </summary>
        RequestReviewer = 0x40
    }

    /// <summary>
    /// Values are implicit from zero, so inserting a member in the middle shifts every stored value
    /// after it.
    /// </summary>
    public enum ProjectEmailRelationTypes
    {
        Document,

        Action,

        WorkPackage
    }

    /// <summary>
    /// Defines type of project number.
    /// </summary>
    public enum ProjectNumberType
    {
        /// <summary>
        /// The project number is automatically incremented.
        /// </summary>
        AutoIncrement = 1,

        /// <summary>
        /// The project number is user defined using regular expressions.
        /// </summary>
        RegularExpression
    }

    /// <summary>
    /// Defines the constants for the project priorities.
    /// </summary>
    public enum ProjectPriorities
    {
        /// <summary>
        /// A low project priority
        /// </summary>
        Low = 0,

        /// <summary>
        /// A normal project priority
        /// </summary>
        Normal = 1,

        /// <summary>
        /// A high project priority
        /// </summary>
        Heigh = 2
    }

    /// <summary>
    /// Defines the results for the merging projects into one cluster.
    /// </summary>
    public enum ProjectClusterOperationResults
    {
        /// <summary>
        /// The project cluster was created successfully.
        /// </summary>
        Success,

        /// <summary>
        /// The project cluster can not be created, because the user has no permission to cluster projects.
        /// </summary>
        PermissionDeny,

        /// <summary>
        /// The project cluster can not be created, because one of the projects is already clustered.
        /// </summary>
        ProjectAlreadyClustered,

        /// <summary>
        /// The projects have different scheduling directions.
        /// </summary>
        SchedulingDirectionMismatch,

        /// <summary>
        /// An other error occured.
        /// </summary>
        Other,
    }

    #endregion

    #region FlexView

    /// <summary>
    /// Contains a list with all known view types as constants
    /// </summary>
    public enum ViewTypes
    {
        /// <summary>
        /// Contains the value of the Dashboard view
        /// </summary>
        [DisplayName("ADDIN_VIEW_DASHBOARD_VIEW", 1)]
        Dashboard = 2,

        /// <summary>
        /// Contains the value of the Project list view
        /// </summary>
        [DisplayName("ADDIN_VIEW_PROJECT_VIEW", 2)]
        ProjectList = 1,

        /// <summary>
        /// Contains the value of the Project cards display
        /// </summary>
        [DisplayName("ADDIN_VIEW_PROJECT_CARDS", 3)]
        ProjectCards = 14,

        /// <summary>
        /// Contains the value of the Project list favorites view
        /// </summary>
        [DisplayName("ADDIN_VIEW_PROJECT_FAVORITES", 4)]
        ProjectListFavorite = 10,

        /// <summary>
        /// Contains the value of the Timline view
        /// </summary>
        [DisplayName("ADDIN_VIEW_TIMELINE_VIEW", 5)]
        ProjectTimeLine = 3,

        /// <summary>
        /// Contains the value of the ProjectRequests view
        /// </summary>
        [DisplayName("ADDIN_VIEW_PROJECT_REQUESTS", 6)]
        ProjectListRequests = 12,

        /// <summary>
        /// Contains the value of the Archive view
        /// </summary>
        [DisplayName("ADDIN_VIEW_PROJECT_ARCHIVE_VIEW", 7)]
        ProjectListArchived = 5,

        /// <summary>
        /// Contains the value of the projects Recycle view
        /// </summary>
        [DisplayName("ADDIN_VIEW_PROJECT_RECYCLE", 8)]
        ProjectListRecycle = 11,

        /// <summary>
        /// Contains the value of the WorkPackages view
        /// </summary>
        [DisplayName("ADDIN_VIEW_WORKPACKAGES_VIEW", 9)]
        WorkPackages = 9,


        /// <summary>
        /// Contains the value of the ResourceOverview view
        /// </summary>
        [DisplayName("ADDIN_VIEW_RESOURCE_VIEW", 10)]
        ResourceOverview = 7,

        /// <summary>
        /// Contains the value of the action list view
        /// </summary>
        [DisplayName("ADDIN_VIEW_GLOBALACTION_VIEW", 11)]
        ActionList = 4,

        /// <summary>
        /// Contains the value of the TraceTimeLine view
        /// </summary>
        [DisplayName("ADDIN_VIEW_TRACETIMELINE_VIEW", 12)]
        TraceTimeLine = 8,

        /// <summary>
        /// Contains the value of the TraceTimeLine view which is filtered for My Tasks
        /// </summary>
        [DisplayName("ADDIN_VIEW_MY_TRACETIMELINE_VIEW", 13)]
        TraceTimeLineMyProjects = 13,

        /// <summary>
        /// Contains the value of the ContactList view
        /// </summary>
        [DisplayName("ADDIN_VIEW_CONTACT_VIEW", 14)]
        ContactList = 6,

        /// <summary>
        /// Contains the value of the calendar
        /// </summary>
        [DisplayName("ADDIN_VIEW_CALENDAR_VIEW", 15)]
        Calendar = 15,

        /// <summary>
        /// Contains the value of the documents view
        /// </summary>
        [DisplayName("ADDIN_VIEW_DOCUMENTS_VIEW", 16)]
        Documents = 16,



        /// <summary>
        /// Contains the value for no view
        /// </summary>
        Root = 0,

        /// <summary>
        /// Contains the value of the userinterface if no view is defined
        /// </summary>
        WebRoot = 100,

        /// <summary>
        /// Contains the value of the Project list view
        /// </summary>
        WebProjectList = 101,

        /// <summary>
        /// Contains the value of the Project list favorites view
        /// </summary>
        WebProjectListFavorite = 110,

        /// <summary>
        /// Contains the value of the Archive view
        /// </summary>
        WebProjectListArchived = 105,

        /// <summary>
        /// Contains the value of the ProjectRequests view
        /// </summary>
        WebProjectListRequests = 112,

        /// <summary>
        /// Contains the value of the projects Recycle view
        /// </summary>
        WebProjectListRecycle = 111,

        /// <summary>
        /// Contains the value of the action list view
        /// </summary>
        WebActionList = 104,

        /// <summary>
        /// Contains the value of the WorkPackages view
        /// </summary>
        WebWorkPackages = 109,

        /// <summary>
        /// Contains the value of the ContactList view
        /// </summary>
        WebContactList = 106,

        /// <summary>
        /// Contains the value of the Dashboard view
        /// </summary>
        WebDashboard = 102,
    }

    #endregion

    #region Attachment / Document

    #region FileAction

    /// <summary>
    /// Defines the possible operation types to add files to the store
    /// </summary>
    public enum FileOperationType
    {
        /// <summary>
        /// Values run from zero in declared order; append new operations at the end to keep
        /// persisted numbers stable.
        /// </summary>
        Copy,
        Move,
        AsLink
    }

    /// <summary>
    /// Defines possible results of a file operation
    /// </summary>
    public enum FileOperationResult
    {
        /// <summary>
        /// Success is zero, the default of an unset result, so an uninitialised result reads as
        /// success.
        /// </summary>
        Success,
        CouldNotDeleteSourceFile,
        SourceFileNotFound,
        DocumentIsLocked,
        FileAlreadyExists,
        PermissionError,
        ProjectStoreMissing,
        CouldNotUploadFile,
        InsufficientStorage,
        /// <summary>
        /// UnknownError is last; new specific results should go before it only if nothing stores
        /// these numbers.
        /// </summary>
        UnknownError,
    }

    /// <summary>
    /// Defines the kinds of document sources
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// File is zero and is therefore the default for a new document source.
        /// </summary>
        File,
        Url
    }


    #endregion

    #endregion

    #region Calendar

    /// <summary>
    /// Defines flags for the different calendar appointments.
    /// </summary>
    public enum GlobalCalendarFilter
    {
        /// <summary>
        /// Empty filter results in display of all appointments.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// The Activity flag shows Activity appointments.
        /// </summary>
        Activities = 0x1,

        /// <summary>
        /// The Summary flag shows Summary appointments.
        /// </summary>
        Summaries = 0x2,

        /// <summary>
        /// The Milestone flag shows Milestone appointments.
        /// </summary>
        Milestones = 0x4,

        /// <summary>
        /// The Workpackage flag shows Workpackage appointments.
        /// </summary>
        Workpackages = 0x8,

        /// <summary>
        /// The Done Workpackage flag shows done Workpackage appointments.
        /// </summary>
        DoneWorkpackages = 0x10
    }

    #endregion

    #region WorkPackageFilter

    /// <summary>
    /// Defines flags for the different worpackage filters.
    /// </summary>
    public enum WorkPackageFilter
    {
        /// <summary>
        /// None filter.
        /// </summary>
        None = 0,
  
        /// <summary>
        /// Contact specific workpackages.
        /// </summary>
        MyWorkPackages = 1,
  
        /// <summary>
        /// Potential contact workpackages.
        /// </summary>
        TeamWorkPackages = 2,
  
        /// <summary>
        /// All workpackages.
        /// </summary>
        AllWorkPackages = 4,
  
        /// <summary>
        /// Done workpackages.
        /// </summary>
        DoneWorkPackages = 8,
  
        /// <summary>
        /// Today's workpackges 
        /// </summary>
        TodayWorkPackages = 16,
  
        /// <summary>
        /// Overdue workpackages
        /// </summary>
        OverdueWorkPackges = 32,
  
        /// <summary>
        /// Pending workpackages.
        /// </summary>
        PendingWorkPackages = 64
    }

    #endregion

    #region ProjectFilter

    /// <summary>
    /// Defines flags for the different main project presentation lists.
    /// </summary>
    public enum ProjectFilter
    {
        /// <summary>
        /// No filter.
        /// </summary>
        None = 0,

        /// <summary>
        /// Archived projects.
        /// </summary>
        Archive = 1,

        /// <summary>
        /// Favorite projects.
        /// </summary>
        Favorite = 2,

        /// <summary>
        /// Recycled projects.
        /// </summary>
        Recycled = 4,

        /// <summary>
        /// Requests.
        /// </summary>
        Request = 8
    }

    #endregion

    #region MessageEventType

    /// <summary>
    /// Each numbered item has an explicit value so the numbers stay fixed in storage; for every
    /// element kind the events follow the same order: added, modified, deleted, resource added,
    /// resource removed, predecessor done, done, published.
    /// </summary>
    public enum MessageEventType
    {
        /// <summary>
        /// Zero is the default of an unset event type.
        /// </summary>
        Undefined = 0,
        ChatMessage = 1,
        ChatMessageImage = 2,
        ChatMessageDocument = 3,
        ActivityAdded = 4,
        ActivityModified = 5,
        ActivityDeleted = 6,
        ActivityResourceAdded = 7,
        ActivityResourceRemoved = 8,
        ActivityPredecessorDone = 9,
        ActivityDone = 10,
        ActivityPublished = 11,
        MileStoneAdded = 12,
        MileStoneModified = 13,
        MileStoneDeleted = 14,
        MileStoneResourceAdded = 15,
        MileStoneResourceRemoved = 16,
        MileStonePredecessorDone = 17,
        MileStoneDone = 18,
        MileStonePublished = 19,
        SummaryAdded = 20,
        SummaryModified = 21,
        SummaryDeleted = 22,
        SummaryResourceAdded = 23,
        SummaryResourceRemoved = 24,
        SummaryPredecessorDone = 25,
        SummaryDone = 26,
        SummaryPublished = 27,
        WorkPackageAdded = 28,
        WorkPackageModified = 29,
        WorkPackageDeleted = 30,
        WorkPackageResourceAdded = 31,
        WorkPackageResourceRemoved = 32,
        WorkPackagePredecessorDone = 33,
        WorkPackageDone = 34,
        WorkPackagePublished = 35,
        /// <summary>
        /// Delegation exists only for work packages, so the work package block has one more entry
        /// than the others.
        /// </summary>
        WorkPackageDelegated = 36,
        DocumentNoteAdded = 37,
        DocumentNoteModified = 38,
        DocumentNoteDeleted = 39,
        ProjectNoteAdded = 40,
        ProjectNoteDeleted = 41,
        WorkPackageNoteAdded = 42,
        /// <summary>
        /// New event types must take 44 and upwards; reusing a number would give stored events a
        /// new meaning.
        /// </summary>
        WorkPackageNoteDeleted = 43,
    }

    #endregion

    #region MailMassageStatus

    /// <summary>
    /// States are implicit from zero in delivery order, so Pending is the default of a new message.
    /// </summary>
    public enum MailMassagesStatuses
    {
        /// <summary>
        /// Email is pending for delivery.
        /// </summary>
        Pending,

        /// <summary>
        /// Email is currently processed.
        /// </summary>
        Procceeding,

        /// <summary>
        /// Email was transfered to remote mail servert.
        /// </summary>
        Transfered,

        /// <summary>
        /// Email was delivered.
        /// </summary>
        Delivered,

        /// <summary>
        /// Sending error.
        /// </summary>
        Error
    }

    #endregion

    #region MailTemplateTypes

    /// <summary>
    /// Defines the kinds of mail templates.
    /// </summary>
    public enum MailTemplateTypes
    {
        /// <summary>
        /// Values are implicit from zero; reordering changes which template a stored number
        /// selects.
        /// </summary>
        ResetPassword,
        CreateAccount,
        InviteUser,
        DeleteAccount,
        ExpireAccount,
        RecapNotification,
        InvalidCreditCard,
        RenewalFailed,
        DeactivateSubscription,
        CancelSubscription,
        ReactivateSubscription,
        QuoteRequest,
        ValidateEmail
    }

    #endregion

    #region ProjectTraceFilter

    /// <summary>
    /// Defines flags for the different project action types.
    /// </summary>
    [Flags]
    public enum ProjectTraceFilter
    {
        /// <summary>
        /// No filter.
        /// </summary>
        None = 0,

        /// <summary>
        /// Only my projects.
        /// </summary>
        MyProjects = 1,

        /// <summary>
        /// Documents.
        /// </summary>
        Documents = 2,

        /// <summary>
        /// Budget.
        /// </summary>
        Budget = 4,

        /// <summary>
        /// Planning.
        /// </summary>
        /// <remarks>TimeTrackings</remarks>
        TimeTracking = 8,

        /// <summary>
        /// Management.
        /// </summary>
        /// <remarks>MindMaps</remarks>
        Management = 16,

        /// <summary>
        /// MindMap.
        /// </summary>
        /// <remarks>Project structure plan</remarks>
        MindMap = 32,

        /// <summary>
        /// Checklist.
        /// </summary>
        CheckList = 64,

        /// <summary>
        /// Workpackages.
        /// </summary>
        WorkPackage = 128,

        /// <summary>
        /// Planning.
        /// </summary>
        /// <remarks>Gantt chart</remarks>
        Planning = 256,
    }

    #endregion

    #region ReportReader Type Enumeration

    /// <summary>
    /// PDF is zero, the default format when none is set.
    /// </summary>
    public enum ReportType
    {
        PDF,
        PRV,
        RTF,
        HTML,
        XLS,
        PICTURE_BMP,
        PICTURE_JPEG,
        DOCX
    }

    #endregion

    #region NumberingExpressions

    /// <summary>
    /// Defines prefix types for number generator.
    /// </summary>
    public enum NumberPrefixType
    {
        /// <summary>
        /// No prefix.
        /// </summary>
        None = 0,

        /// <summary>
        /// Defines any text processible via RTF highlithing.
        /// </summary>
        AnyText = 1,

        /// <summary>
        /// Defines concrete text.
        /// </summary>
        FixText = 2,

        /// <summary>
        /// Defines regular expression.
        /// </summary>
        Regex = 4
    }

    /// <summary>
    /// Defines suffix types for number generator.
    /// </summary>
    public enum NumberSuffixType
    {
        /// <summary>
        /// No suffix.
        /// </summary>
        None = 0,

        /// <summary>
        /// Defines any text processible via RTF highlithing.
        /// </summary>
        AnyText = 1,

        /// <summary>
        /// Defines concrete text.
        /// </summary>
        FixText = 2,

        /// <summary>
        /// Defines regular expression.
        /// </summary>
        Regex = 4
    }

    #endregion

    #region License

    /// <summary>
    /// FileStore is zero and therefore the default storage type.
    /// </summary>
    public enum StorageTypes
    {
        FileStore,
        IISServer
    }

    /// <summary>
    /// Unkown is zero so an unset result is not mistaken for Success.
    /// </summary>
    public enum StoreCreateResults
    {
        Unkown,
        Success,
        MissingFields,
        Error,
        ProjectLocked,
    }

    #endregion

    #region ContactDirectory

    /// <summary>
    /// Numbering starts at 1, so zero is not a valid format and marks an unset value.
    /// </summary>
    public enum ResultTextFormat
    {
        Text = 1,
        RTF = 2,
        HTML = 3
    }

    /// <summary>
    /// Visible only inside this assembly; Lock is zero and therefore the default.
    /// </summary>
    internal enum LockMode
    {
        Lock,
        Unlock
    }

    #endregion

    #region MindMap

    /// <summary>
    /// None is zero, the state of a map that was neither created nor opened.
    /// </summary>
    public enum MindMapState
    {
        None,
        New,
        Open,
    }

    #endregion
}
