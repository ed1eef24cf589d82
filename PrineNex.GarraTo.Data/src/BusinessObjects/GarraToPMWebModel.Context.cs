/*
 * Entity Framework 6 context over this application's tables and database views, plus wrappers for
 * stored procedures that return several result sets. The model is never built from the classes:
 * OnModelCreating throws, so the mapping must come from the metadata named in the connection
 * string. That string is picked either by name from configuration or through IDataConfiguration.
 * Each procedure wrapper builds its ObjectParameters and takes a lock on the context instance. It
 * then runs the procedure through the underlying ObjectContext and walks the result sets in a
 * fixed order with GetNextResult, gathering every row into one BusinessObjectList. The wrappers
 * come in pairs that differ only in whether a MergeOption is passed on.
 */
namespace PrineNex.GarraTo.Data.BusinessObjects
{
    using PrineNex.Common.Data;
    using PrineNex.Common.Data.BusinessObjects;
    using System;
    using System.Collections;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;
    
    /// <summary>
    /// Serves two roles: a DbContext whose DbSet properties are used for querying and saving, and
    /// the host of the multi-result procedure calls at the end of the class, which are virtual and
    /// so can be overridden in a subclass.
    /// </summary>
    [DoNotObfuscateType]
    [Serializable]
    public class GarraToPMModelBase : DbContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework look up a connection string called
        /// GarraToPMModelBase in the application configuration and throw if none exists. Because
        /// OnModelCreating rejects convention-based building, that entry has to be an entity
        /// connection string carrying the model metadata.
        /// </summary>
        public GarraToPMModelBase() : base("name=GarraToPMModelBase")
        {
        }
    
        /// <summary>
        /// Builds the entity connection string from the supplied configuration, keyed on the
        /// GarraToPMModel type. A null configuration throws before the base constructor runs.
        /// </summary>
        public GarraToPMModelBase(IDataConfiguration configuration) : base(configuration.GetEntityConnectionString<GarraToPMModel>())
        {
        }
    
        /// <summary>
        /// Entity Framework calls this only when it must derive the model from the classes by
        /// convention; with an entity connection string that supplies the model metadata it is not
        /// reached.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Stops a model from being built by convention, for example when the context is opened
            // with a plain database connection string, so the mapping can only come from the
            // supplied metadata.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// Entity Framework assigns a set to each public DbSet property when the context is
        /// constructed. The property's type selects the mapped table or view, and the name is only
        /// how callers reach it.
        /// </summary>
        public DbSet<WorkflowActivity> WorkflowActivity { get; set; }
    
        public DbSet<ProjectContactView> ProjectContactView { get; set; }
    
        public DbSet<RecentProjectView> RecentProjectView { get; set; }
    
        public DbSet<ProjectCategoryView> ProjectCategoryView { get; set; }
    
        public DbSet<ActionDurationView> ActionDurationView { get; set; }
    
        public DbSet<PlanningSnapshotView> PlanningSnapshotView { get; set; }
    
        public DbSet<PlanningReservationDurView> PlanningReservationDurView { get; set; }
    
        public DbSet<ProjectView> ProjectView { get; set; }
    
        public DbSet<ActionView> ActionView { get; set; }
    
        public DbSet<PlanningTemplateView> PlanningTemplateView { get; set; }
    
        public DbSet<PlanningObjectRelationView> PlanningObjectRelationView { get; set; }
    
        public DbSet<WorkPackageTemplateView> WorkPackageTemplateView { get; set; }
    
        public DbSet<ProjectTraceView> ProjectTraceView { get; set; }
    
        public DbSet<BudgetView> BudgetView { get; set; }
    
        public DbSet<BudgetPositionView> BudgetPositionView { get; set; }
    
        public DbSet<MindMapTemplateView> MindMapTemplateView { get; set; }
    
        public DbSet<ProjectUserPermissionView> ProjectUserPermissionView { get; set; }
    
        public DbSet<ProjectPermissionUnionView> ProjectPermissionUnionView { get; set; }
    
        public DbSet<ProjectPermissionView> ProjectPermissionView { get; set; }
    
        public DbSet<DocumentView> DocumentView { get; set; }
    
        public DbSet<ReportQueueView> ReportQueueView { get; set; }
    
        /// <summary>
        /// Inside this namespace the name Action resolves to the entity type and not to
        /// System.Action, because types of the enclosing namespaces are looked up before the using
        /// directives; GetAction below relies on the same resolution.
        /// </summary>
        public DbSet<Action> Action { get; set; }
    
        public DbSet<AddressBook> AddressBook { get; set; }
    
        public DbSet<Authentication> Authentication { get; set; }
    
        public DbSet<Budget> Budget { get; set; }
    
        public DbSet<BudgetPosition> BudgetPosition { get; set; }
    
        public DbSet<BudgetPositionTemplate> BudgetPositionTemplate { get; set; }
    
        public DbSet<BudgetPositionTemplateGroup> BudgetPositionTemplateGroup { get; set; }
    
        public DbSet<BudgetPositionTemplatePrice> BudgetPositionTemplatePrice { get; set; }
    
        public DbSet<BudgetState> BudgetState { get; set; }
    
        public DbSet<CalendarView> CalendarView { get; set; }
    
        public DbSet<Calendar> Calendar { get; set; }
    
        public DbSet<SequentialCalendarView> SequentialCalendarView { get; set; }
    
        public DbSet<Category> Category { get; set; }
    
        public DbSet<CheckList> CheckList { get; set; }
    
        public DbSet<CheckListColumn> CheckListColumn { get; set; }
    
        public DbSet<CheckListTemplate> CheckListTemplate { get; set; }
    
        public DbSet<CheckListValue> CheckListValue { get; set; }
    
        public DbSet<Client> Client { get; set; }
    
        public DbSet<ClientLicense> ClientLicense { get; set; }
    
        /// <summary>
        /// Exposed as Configurations while the entity type is Configuration; GetGlobalCache
        /// materializes the same Configuration type, so both paths return instances of one mapped
        /// type.
        /// </summary>
        public DbSet<Configuration> Configurations { get; set; }
    
        public DbSet<Contact> Contact { get; set; }
    
        public DbSet<CustomExpand> CustomExpand { get; set; }
    
        public DbSet<CustomExpandDefault> CustomExpandDefault { get; set; }
    
        public DbSet<Division> Division { get; set; }
    
        public DbSet<DivisionContactRelation> DivisionContactRelation { get; set; }
    
        public DbSet<DivisionGroupRelation> DivisionGroupRelation { get; set; }
    
        public DbSet<DivisionWorkingTime> DivisionWorkingTime { get; set; }
    
        public DbSet<Document> Document { get; set; }
    
        public DbSet<DocumentObjectRelation> DocumentObjectRelation { get; set; }
    
        public DbSet<EmailTemplate> EmailTemplate { get; set; }
    
        public DbSet<Favorite> Favorite { get; set; }
    
        public DbSet<GenericObjectRelation> GenericObjectRelation { get; set; }
    
        public DbSet<Group> Group { get; set; }
    
        public DbSet<ImageRelation> ImageRelation { get; set; }
    
        public DbSet<MasterLicense> MasterLicense { get; set; }
    
        public DbSet<MindMap> MindMap { get; set; }
    
        public DbSet<MindMapNode> MindMapNode { get; set; }
    
        public DbSet<MindMapNodeContact> MindMapNodeContact { get; set; }
    
        public DbSet<MindMapTemplate> MindMapTemplate { get; set; }
    
        public DbSet<Notification> Notification { get; set; }
    
        public DbSet<NotificationEmailExclusion> NotificationEmailExclusion { get; set; }
    
        public DbSet<NotificationObjectRelation> NotificationObjectRelation { get; set; }
    
        public DbSet<OutlookElement> OutlookElement { get; set; }
    
        public DbSet<Planning> Planning { get; set; }
    
        public DbSet<PlanningConstraintRelation> PlanningConstraintRelation { get; set; }
    
        public DbSet<PlanningPublication> PlanningPublication { get; set; }
    
        public DbSet<PlanningReservation> PlanningReservation { get; set; }
    
        public DbSet<PlanningReservationNote> PlanningReservationNote { get; set; }
    
        public DbSet<PlanningReservationNoteRel> PlanningReservationNoteRel { get; set; }
    
        public DbSet<PlanningReservationStatus> PlanningReservationStatus { get; set; }
    
        public DbSet<PlanningReservationTemplate> PlanningReservationTemplate { get; set; }
    
        public DbSet<PlanningSnapshot> PlanningSnapshot { get; set; }
    
        public DbSet<PlanningTemplate> PlanningTemplate { get; set; }
    
        public DbSet<Preset> Preset { get; set; }
    
        public DbSet<PresetPosition> PresetPosition { get; set; }
    
        public DbSet<Project> Project { get; set; }
    
        public DbSet<ProjectCategoryRelation> ProjectCategoryRelation { get; set; }
    
        public DbSet<ProjectCluster> ProjectCluster { get; set; }
    
        public DbSet<ProjectClusterRelation> ProjectClusterRelation { get; set; }
    
        public DbSet<ProjectContactRelation> ProjectContactRelation { get; set; }
    
        public DbSet<ProjectEmailRelation> ProjectEmailRelation { get; set; }
    
        public DbSet<ProjectNote> ProjectNote { get; set; }
    
        public DbSet<ProjectNoteRelation> ProjectNoteRelation { get; set; }
    
        public DbSet<ProjectStatus> ProjectStatus { get; set; }
    
        public DbSet<ProjectTrace> ProjectTrace { get; set; }
    
        public DbSet<ReadObject> ReadObject { get; set; }
    
        public DbSet<RecentProject> RecentProject { get; set; }
    
        public DbSet<Report> Report { get; set; }
    
        public DbSet<ReportFilter> ReportFilter { get; set; }
    
        public DbSet<RolePermission> RolePermission { get; set; }
    
        public DbSet<Skill> Skill { get; set; }
    
        public DbSet<SkillContactRelation> SkillContactRelation { get; set; }
    
        public DbSet<Team> Team { get; set; }
    
        public DbSet<TeamContactRelation> TeamContactRelation { get; set; }
    
        public DbSet<UserDefault> UserDefault { get; set; }
    
        public DbSet<UserPermission> UserPermission { get; set; }
    
        public DbSet<View> View { get; set; }
    
        public DbSet<WorkingTime> WorkingTime { get; set; }
    
        public DbSet<WorkingTimeDayOff> WorkingTimeDayOff { get; set; }
    
        public DbSet<DocumentFolder> DocumentFolder { get; set; }
    
        public DbSet<DocumentFolderView> DocumentFolderView { get; set; }
    
        public DbSet<NavigationView> NavigationView { get; set; }
    
        public DbSet<EventMessage> EventMessage { get; set; }
    
        public DbSet<EmailMessage> EmailMessage { get; set; }
    
        public DbSet<ReportQueue> ReportQueue { get; set; }
    
        public DbSet<EventMessageView> EventMessageView { get; set; }
    
        public DbSet<ReportView> ReportView { get; set; }
    
        public DbSet<WorkPackageBurndownView> WorkPackageBurndownView { get; set; }
    
        public DbSet<BudgetPositionCostsView> BudgetPositionCostsView { get; set; }
    
        public DbSet<BudgetPositionSummaryView> BudgetPositionSummaryView { get; set; }
    
        public DbSet<ProjectBurndownView> ProjectBurndownView { get; set; }
    
        public DbSet<CheckListTemplateView> CheckListTemplateView { get; set; }
    
        public DbSet<DocumentCountView> DocumentCountView { get; set; }
    
        public DbSet<PermissionUnionView> PermissionUnionView { get; set; }
    
        public DbSet<PlanningReservationCountView> PlanningReservationCountView { get; set; }
    
        public DbSet<ProjectRolePermissionView> ProjectRolePermissionView { get; set; }
    
        public DbSet<Description> Description { get; set; }
    
        public DbSet<WorkPackageView> WorkPackageView { get; set; }
    
        public DbSet<EventMessageChangeItem> EventMessageChangeItem { get; set; }

        /// <summary>
        /// Runs the GetProject procedure and returns the rows of its seven result sets in one list,
        /// in read order. The sets are Project, CustomExpand, ProjectCategoryRelation,
        /// ProjectContactRelation, ProjectNoteRelation, a second Project set, then Client. No
        /// MergeOption is passed, so Entity Framework's default AppendOnly applies: a row whose key
        /// is already tracked by this context comes back as the tracked instance with its current
        /// values kept.
        /// </summary>
        public virtual IEnumerable GetProject(Nullable<System.Guid> projectId, string lockedBySid)
        {
            // With a value, the parameter is typed from the Guid. Without one, the type overload
            // declares a Guid parameter whose Value stays null, which the procedure receives as
            // NULL. Example: projectId null still yields a projectId parameter, typed Guid, not a
            // missing parameter.
            var projectIdParameter = projectId.HasValue ?
                new ObjectParameter("projectId", projectId) :
                new ObjectParameter("projectId", typeof(System.Guid));
    
            // Same pattern for the string: null becomes a string-typed parameter without a value,
            // while any non-null string, including an empty one, is sent as given.
            var lockedBySidParameter = lockedBySid != null ?
                new ObjectParameter("lockedBySid", lockedBySid) :
                new ObjectParameter("lockedBySid", typeof(string));

            // Locking on the context instance makes concurrent callers of these wrappers on the
            // same instance run one at a time for the whole execute-and-read sequence. Only these
            // wrappers in this class take the lock; parameter building happens before it.
            lock (this)
            {
                // One list holds rows of differing entity types, so callers have to separate them
                // by type.
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                // The procedure is run through the ObjectContext behind this DbContext because a
                // procedure with several result sets is read through ObjectResult and
                // GetNextResult. The first set is materialized as Project, so the procedure's
                // first result must match Project's mapping.
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Project>("GetProject", projectIdParameter, lockedBySidParameter);
                resultSet.AddRange(result1);
                // GetNextResult advances the same forward-only reader to the next result set. The
                // requested types must follow the order in which the procedure emits its sets.
                // Each set is handed to AddRange before the next is requested, because rows left
                // unread when the reader advances can no longer be read.
                var result2 = result1.GetNextResult<CustomExpand>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<ProjectCategoryRelation>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<ProjectContactRelation>();
                resultSet.AddRange(result4);
                var result5 = result4.GetNextResult<ProjectNoteRelation>();
                resultSet.AddRange(result5);
                // The sixth set is again materialized as Project. With AppendOnly, a row whose key
                // matches one already tracked, including a project from the first set, resolves to
                // that same instance, so one object can appear in the list twice.
                var result6 = result5.GetNextResult<Project>();
                resultSet.AddRange(result6);
                var result7 = result6.GetNextResult<Client>();
                resultSet.AddRange(result7);
                // The list is returned typed as IEnumerable, and the lock is released on return.
                return resultSet;
            }
        }
        /// <summary>
        /// Same procedure, parameters and result-set order as the two-argument GetProject, but the
        /// caller's MergeOption decides how rows meet entities already tracked. For example,
        /// NoTracking returns instances the context does not track, and OverwriteChanges replaces
        /// tracked values with those from the database.
        /// </summary>
        public virtual IEnumerable GetProject(Nullable<System.Guid> projectId, string lockedBySid, MergeOption mergeOption)
        {
            var projectIdParameter = projectId.HasValue ?
                new ObjectParameter("projectId", projectId) :
                new ObjectParameter("projectId", typeof(System.Guid));
    
            var lockedBySidParameter = lockedBySid != null ?
                new ObjectParameter("lockedBySid", lockedBySid) :
                new ObjectParameter("lockedBySid", typeof(string));

            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                // The mergeOption argument sits between the procedure name and the parameters in
                // this ExecuteFunction overload.
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Project>("GetProject", mergeOption, projectIdParameter, lockedBySidParameter);
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<CustomExpand>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<ProjectCategoryRelation>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<ProjectContactRelation>();
                resultSet.AddRange(result4);
                var result5 = result4.GetNextResult<ProjectNoteRelation>();
                resultSet.AddRange(result5);
                var result6 = result5.GetNextResult<Project>();
                resultSet.AddRange(result6);
                var result7 = result6.GetNextResult<Client>();
                resultSet.AddRange(result7);
                return resultSet;
            }
        }
        /// <summary>
        /// Runs GetWorkPackage for one planning reservation and returns its six result sets in one
        /// list: PlanningReservation, then Project, CustomExpand, Document, Description and
        /// Planning. Null handling, the lock and the strict set order work as in GetProject; only
        /// the procedure name and the type read at each position differ.
        /// </summary>
        public virtual IEnumerable GetWorkPackage(Nullable<System.Guid> planningReservationId, string lockedBySid)
        {
            var planningReservationIdParameter = planningReservationId.HasValue ?
                new ObjectParameter("planningReservationId", planningReservationId) :
                new ObjectParameter("planningReservationId", typeof(System.Guid));
    
            var lockedBySidParameter = lockedBySid != null ?
                new ObjectParameter("lockedBySid", lockedBySid) :
                new ObjectParameter("lockedBySid", typeof(string));

            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                // The first set is read as PlanningReservation, so the procedure's first result
                // must fit that mapping.
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<PlanningReservation>("GetWorkPackage", planningReservationIdParameter, lockedBySidParameter);
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<Project>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<CustomExpand>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<Document>();
                resultSet.AddRange(result4);
                var result5 = result4.GetNextResult<Description>();
                resultSet.AddRange(result5);
                // Planning is the last set requested; any further result set the procedure returns
                // is not read.
                var result6 = result5.GetNextResult<Planning>();
                resultSet.AddRange(result6);
                return resultSet;
            }
        }
        /// <summary>
        /// MergeOption variant of GetWorkPackage: identical parameters and six-set order, with
        /// tracked-entity handling chosen by the caller instead of AppendOnly.
        /// </summary>
        public virtual IEnumerable GetWorkPackage(Nullable<System.Guid> planningReservationId, string lockedBySid, MergeOption mergeOption)
        {
            var planningReservationIdParameter = planningReservationId.HasValue ?
                new ObjectParameter("planningReservationId", planningReservationId) :
                new ObjectParameter("planningReservationId", typeof(System.Guid));
    
            var lockedBySidParameter = lockedBySid != null ?
                new ObjectParameter("lockedBySid", lockedBySid) :
                new ObjectParameter("lockedBySid", typeof(string));

            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<PlanningReservation>("GetWorkPackage", mergeOption, planningReservationIdParameter, lockedBySidParameter);
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<Project>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<CustomExpand>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<Document>();
                resultSet.AddRange(result4);
                var result5 = result4.GetNextResult<Description>();
                resultSet.AddRange(result5);
                var result6 = result5.GetNextResult<Planning>();
                resultSet.AddRange(result6);
                return resultSet;
            }
        }
        /// <summary>
        /// Runs GetAction for one action and returns seven result sets in one list: Action,
        /// Project, CustomExpand, Document, Description, PlanningReservation and Planning. A null
        /// actionId or lockedBySid is sent as a typed NULL, as in GetProject.
        /// </summary>
        public virtual IEnumerable GetAction(Nullable<System.Guid> actionId, string lockedBySid)
        {
            var actionIdParameter = actionId.HasValue ?
                new ObjectParameter("actionId", actionId) :
                new ObjectParameter("actionId", typeof(System.Guid));
    
            var lockedBySidParameter = lockedBySid != null ?
                new ObjectParameter("lockedBySid", lockedBySid) :
                new ObjectParameter("lockedBySid", typeof(string));

            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                // The first set is read into the Action entity type resolved within this
                // namespace.
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Action>("GetAction", actionIdParameter, lockedBySidParameter);
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<Project>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<CustomExpand>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<Document>();
                resultSet.AddRange(result4);
                var result5 = result4.GetNextResult<Description>();
                resultSet.AddRange(result5);
                // PlanningReservation follows Description here, while GetWorkPackage reads
                // Planning straight after Description, so each wrapper's order is specific to its
                // procedure.
                var result6 = result5.GetNextResult<PlanningReservation>();
                resultSet.AddRange(result6);
                var result7 = result6.GetNextResult<Planning>();
                resultSet.AddRange(result7);
                return resultSet;
            }
        }
        /// <summary>
        /// MergeOption variant of GetAction: the same seven sets in the same order, with the
        /// caller's MergeOption passed to ExecuteFunction.
        /// </summary>
        public virtual IEnumerable GetAction(Nullable<System.Guid> actionId, string lockedBySid, MergeOption mergeOption)
        {
            var actionIdParameter = actionId.HasValue ?
                new ObjectParameter("actionId", actionId) :
                new ObjectParameter("actionId", typeof(System.Guid));
    
            var lockedBySidParameter = lockedBySid != null ?
                new ObjectParameter("lockedBySid", lockedBySid) :
                new ObjectParameter("lockedBySid", typeof(string));

            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Action>("GetAction", mergeOption, actionIdParameter, lockedBySidParameter);
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<Project>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<CustomExpand>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<Document>();
                resultSet.AddRange(result4);
                var result5 = result4.GetNextResult<Description>();
                resultSet.AddRange(result5);
                var result6 = result5.GetNextResult<PlanningReservation>();
                resultSet.AddRange(result6);
                var result7 = result6.GetNextResult<Planning>();
                resultSet.AddRange(result7);
                return resultSet;
            }
        }
        /// <summary>
        /// Runs the parameterless GetGlobalCache procedure and returns four result sets in one
        /// list: Configuration, MasterLicense, CustomExpandDefault and Group. With no parameters,
        /// only the lock and the set order apply.
        /// </summary>
        public virtual IEnumerable GetGlobalCache()
        {
            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                // ExecuteFunction is called with the procedure name alone; the first set maps to
                // Configuration.
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Configuration>("GetGlobalCache");
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<MasterLicense>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<CustomExpandDefault>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<Group>();
                resultSet.AddRange(result4);
                return resultSet;
            }
        }
        /// <summary>
        /// MergeOption variant of GetGlobalCache, reading the same four sets in the same order.
        /// </summary>
        public virtual IEnumerable GetGlobalCache(MergeOption mergeOption)
        {
            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Configuration>("GetGlobalCache", mergeOption);
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<MasterLicense>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<CustomExpandDefault>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<Group>();
                resultSet.AddRange(result4);
                return resultSet;
            }
        }
        /// <summary>
        /// Runs GetProjectPlanning for one project and returns five result sets: Project, Planning,
        /// PlanningConstraintRelation, PlanningReservation and PlanningObjectRelationView. Unlike
        /// GetProject it takes no lockedBySid, and a null projectId is sent as a Guid-typed NULL.
        /// </summary>
        public virtual IEnumerable GetProjectPlanning(Nullable<System.Guid> projectId)
        {
            var projectIdParameter = projectId.HasValue ?
                new ObjectParameter("projectId", projectId) :
                new ObjectParameter("projectId", typeof(System.Guid));

            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Project>("GetProjectPlanning", projectIdParameter);
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<Planning>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<PlanningConstraintRelation>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<PlanningReservation>();
                resultSet.AddRange(result4);
                // The last set is read into the PlanningObjectRelationView type, which is also
                // exposed as a DbSet, so view rows and table entities share the returned list.
                var result5 = result4.GetNextResult<PlanningObjectRelationView>();
                resultSet.AddRange(result5);
                return resultSet;
            }
        }
        /// <summary>
        /// MergeOption variant of GetProjectPlanning with the same five-set order.
        /// </summary>
        public virtual IEnumerable GetProjectPlanning(Nullable<System.Guid> projectId, MergeOption mergeOption)
        {
            var projectIdParameter = projectId.HasValue ?
                new ObjectParameter("projectId", projectId) :
                new ObjectParameter("projectId", typeof(System.Guid));

            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Project>("GetProjectPlanning", mergeOption, projectIdParameter);
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<Planning>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<PlanningConstraintRelation>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<PlanningReservation>();
                resultSet.AddRange(result4);
                var result5 = result4.GetNextResult<PlanningObjectRelationView>();
                resultSet.AddRange(result5);
                return resultSet;
            }
        }
        /// <summary>
        /// Runs the parameterless GetProjectCache procedure and returns six result sets in one
        /// list: ProjectStatus, Category, Calendar, WorkingTime, WorkingTimeDayOff and BudgetState.
        /// </summary>
        public virtual IEnumerable GetProjectCache()
        {
            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                // The first set maps to ProjectStatus; the next five follow through GetNextResult
                // in the order the procedure emits them.
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<ProjectStatus>("GetProjectCache");
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<Category>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<Calendar>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<WorkingTime>();
                resultSet.AddRange(result4);
                var result5 = result4.GetNextResult<WorkingTimeDayOff>();
                resultSet.AddRange(result5);
                var result6 = result5.GetNextResult<BudgetState>();
                resultSet.AddRange(result6);
                return resultSet;
            }
        }
        /// <summary>
        /// MergeOption variant of GetProjectCache, reading the same six sets in the same order.
        /// </summary>
        public virtual IEnumerable GetProjectCache(MergeOption mergeOption)
        {
            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<ProjectStatus>("GetProjectCache", mergeOption);
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<Category>();
                resultSet.AddRange(result2);
                var result3 = result2.GetNextResult<Calendar>();
                resultSet.AddRange(result3);
                var result4 = result3.GetNextResult<WorkingTime>();
                resultSet.AddRange(result4);
                var result5 = result4.GetNextResult<WorkingTimeDayOff>();
                resultSet.AddRange(result5);
                var result6 = result5.GetNextResult<BudgetState>();
                resultSet.AddRange(result6);
                return resultSet;
            }
        }
        /// <summary>
        /// Runs GetPermissions for one contact and returns RolePermission rows followed by
        /// UserPermission rows. The procedure also reports a count through userPermissionCount,
        /// which is copied back to the caller's variable. If execution or reading throws before
        /// that copy, the caller's variable keeps the value it had.
        /// </summary>
        public virtual IEnumerable GetPermissions(Nullable<System.Guid> currentContactId, ref int userPermissionCount)
        {
            var currentContactIdParameter = currentContactId.HasValue ?
                new ObjectParameter("currentContactId", currentContactId) :
                new ObjectParameter("currentContactId", typeof(System.Guid));
    
            // The count parameter is created from the caller's current value, so it is typed int
            // and carries that number in. Because an int cannot be null, no valueless form is
            // built here as it is for the Guid.
            var userPermissionCountParameter = new ObjectParameter("userPermissionCount", userPermissionCount);

            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                // Both parameters go to ExecuteFunction; the first result set is read as
                // RolePermission and the second as UserPermission.
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<RolePermission>("GetPermissions", currentContactIdParameter, userPermissionCountParameter);
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<UserPermission>();
                resultSet.AddRange(result2);
                // The count is read only after both result sets have been read, because a
                // procedure's output values are filled in once its results have been consumed. If
                // Value is not an int, such as null or DBNull, the caller gets 0. Example: the
                // procedure sets 12 and the caller's variable becomes 12; it sets NULL and the
                // variable becomes 0 even if it held 5 before.
                userPermissionCount = (userPermissionCountParameter.Value is int) ? (int)userPermissionCountParameter.Value : 0;
                return resultSet;
            }
        }
        /// <summary>
        /// MergeOption variant of GetPermissions: the same two sets and the same output-count
        /// handling, with the caller's MergeOption passed to ExecuteFunction.
        /// </summary>
        public virtual IEnumerable GetPermissions(Nullable<System.Guid> currentContactId, ref int userPermissionCount, MergeOption mergeOption)
        {
            var currentContactIdParameter = currentContactId.HasValue ?
                new ObjectParameter("currentContactId", currentContactId) :
                new ObjectParameter("currentContactId", typeof(System.Guid));
    
            var userPermissionCountParameter = new ObjectParameter("userPermissionCount", userPermissionCount);

            lock (this)
            {
                BusinessObjectList<BusinessObject> resultSet = new BusinessObjectList<BusinessObject>();
                var result1 = ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<RolePermission>("GetPermissions", mergeOption, currentContactIdParameter, userPermissionCountParameter);
                resultSet.AddRange(result1);
                var result2 = result1.GetNextResult<UserPermission>();
                resultSet.AddRange(result2);
                // Same rule as the other overload: the count is taken only when Value is an int,
                // otherwise 0, and only after both sets have been read.
                userPermissionCount = (userPermissionCountParameter.Value is int) ? (int)userPermissionCountParameter.Value : 0;
                return resultSet;
            }
        }
    }
}
