/*
 * Builds deferred LINQ queries over GarraToPMModel for one contact, whose id is captured at
 * construction. Each public method starts from an entity set and removes archived, recycled or
 * request rows as fits the entity. It then adds the caller's extra conditions. While global
 * security is on, it also limits the rows to the contact's ProjectPermissionView rows, using the
 * access column of the area being queried. Nothing reaches the database until a returned query is
 * enumerated, except in GetProjectTracesByCode, which loads the traces and pages them in memory.
 * The List property offers the same queries as business object lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Data.Linq.Helpers;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// The queries over the model's entity sets for one contact. Lists of projects and of what
    /// belongs to them keep to the contact's project rights (ProjectPermissionView) while security
    /// is on, and to the state the project filter asks for: archived, recycled, requests or
    /// favorites; without a filter the running projects.
    /// </summary>
    public class GarraToPMModelQuery
    {
        private readonly GarraToPMModel _model;
        private readonly Guid _contactId;
        private GarraToPMModelListQuery _list;

        public GarraToPMModelQuery(GarraToPMModel model, Contact contact)
        {
            if (model == null) throw new ArgumentNullException("model");
            _model = model;
            // A null contact gives Guid.Empty, and every contact comparison below then looks for
            // rows carrying that id.
            _contactId = contact != null ? contact.ContactId : Guid.Empty;
        }

        public GarraToPMModel Model
        {
            get { return _model; }
        }

        /// <summary>
        /// The contact the queries are made for.
        /// </summary>
        public Guid ContactId
        {
            get { return _contactId; }
        }

        /// <summary>
        /// The same queries, loaded into business object lists.
        /// </summary>
        public GarraToPMModelListQuery List
        {
            // Created on first access and reused afterwards; it keeps a reference back to this
            // query object.
            get { return _list ?? (_list = new GarraToPMModelListQuery(this)); }
        }

        #region Permissions

        private static bool IsSecurityEnabled
        {
            // Read each time a query is built, so switching security affects queries built
            // afterwards but not queries already returned.
            get { return GlobalPermission.IsSecurityEnabled; }
        }

        private IQueryable<ProjectPermissionView> Permissions
        {
            get
            {
                // Copied to a local so the expression captures only the Guid, not this instance.
                Guid contactId = _contactId;
                // A permission row counts only with ProjectRead above zero; the area filters below
                // add their own greater-than-zero test on top of this one.
                return _model.GetQueryable<ProjectPermissionView>().Where(p => p.ContactId == contactId && p.ProjectRead > 0);
            }
        }

        /// <summary>
        /// The projects the contact may read.
        /// </summary>
        private IQueryable<Guid> ReadableProjectIds
        {
            // Stays an IQueryable, so Contains on it becomes part of the same database query
            // instead of a loaded list.
            get { return Permissions.Select(p => p.ProjectId); }
        }

        #endregion

        #region Projects

        public IQueryable<ProjectView> GetProjects(ProjectFilter filter)
        {
            var projects = _model.GetQueryable<ProjectView>();
            switch (filter)
            {
                case ProjectFilter.Archive:
                    // IsRecycled is nullable, and != true keeps both false and null.
                    projects = projects.Where(p => p.IsArchived && p.IsRecycled != true);
                    break;
                case ProjectFilter.Recycled:
                    projects = projects.Where(p => p.IsRecycled == true);
                    break;
                case ProjectFilter.Request:
                    projects = projects.Where(p => p.IsRequest && p.IsRecycled != true);
                    break;
                case ProjectFilter.Favorite:
                    {
                        Guid contactId = _contactId;
                        // Only favorites this contact created that point at a project are used;
                        // rows without a ProjectId are dropped before .Value is read.
                        var favorites = _model.GetQueryable<Favorite>().Where(f => f.CreatedByContactId == contactId && f.ProjectId != null)
                            .Select(f => f.ProjectId.Value);
                        // Recycled favorites are dropped, but archived projects and requests among
                        // the favorites stay.
                        projects = projects.Where(p => p.IsRecycled != true && favorites.Contains(p.ProjectId));
                    }
                    break;
                // Any other value, None included, selects running projects: not archived, not
                // recycled and not requests.
                default:
                    projects = projects.Where(p => !p.IsArchived && p.IsRecycled != true && !p.IsRequest);
                    break;
            }

            // The permission filter is applied after the state filter, for every filter value
            // including Favorite.
            if (IsSecurityEnabled)
            {
                var readable = ReadableProjectIds;
                projects = projects.Where(p => readable.Contains(p.ProjectId));
            }
            return projects;
        }

        /// <summary>
        /// The running projects the given contact takes part in.
        /// </summary>
        public IQueryable<ProjectView> GetRelatedProjects(Guid contactId)
        {
            var related = _model.GetQueryable<ProjectContactRelation>().Where(r => r.ContactId == contactId).Select(r => r.ProjectId);
            // Goes through GetProjects, so with security on the result is limited to projects this
            // query's contact may read, not the projects the given contact may read.
            return GetProjects(ProjectFilter.None).Where(p => related.Contains(p.ProjectId));
        }

        #endregion

        #region Budgets and actions

        public IQueryable<BudgetView> GetBudgets(ExpressionCollection<BudgetView> condition)
        {
            // Apply leaves the query unchanged when the condition is null.
            var budgets = Apply(_model.GetQueryable<BudgetView>().Where(b => !b.IsArchived && b.IsRecycled != true), condition);
            if (IsSecurityEnabled)
            {
                // A budget stays only when its project has both ProjectRead and BudgetAccess above
                // zero for the contact.
                var allowed = Permissions.Where(p => p.BudgetAccess > 0).Select(p => p.ProjectId);
                budgets = budgets.Where(b => allowed.Contains(b.ProjectId));
            }
            return budgets;
        }

        public IQueryable<BudgetPositionView> GetBudgetPositions(ExpressionCollection<BudgetPositionView> condition)
        {
            var positions = Apply(_model.GetQueryable<BudgetPositionView>().Where(b => !b.IsArchived && b.IsRecycled != true), condition);
            if (IsSecurityEnabled)
            {
                var allowed = Permissions.Where(p => p.BudgetAccess > 0).Select(p => p.ProjectId);
                positions = positions.Where(b => allowed.Contains(b.ProjectId));
            }
            return positions;
        }

        /// <summary>
        /// Actions of the projects whose actions the contact may read; in projects where he may
        /// read only his own actions, his own.
        /// </summary>
        public IQueryable<ActionView> GetActions(ExpressionCollection<ActionView> condition)
        {
            var actions = Apply(_model.GetQueryable<ActionView>().Where(a => a.IsArchived != true && a.IsRecycled != true), condition);
            if (IsSecurityEnabled)
            {
                Guid contactId = _contactId;
                var all = Permissions.Where(p => p.ActionAccess > 0).Select(p => p.ProjectId);
                var own = Permissions.Where(p => p.UserActionAccess > 0).Select(p => p.ProjectId);
                // Example: with ActionAccess 0 and UserActionAccess 1 on project P, only the
                // actions of P this contact performed remain; with ActionAccess 1, all actions of
                // P remain.
                actions = actions.Where(a => all.Contains(a.ProjectId) || (own.Contains(a.ProjectId) && a.PerformedByContactId == contactId));
            }
            return actions;
        }

        #endregion

        #region Plannings and work packages

        /// <summary>
        /// Plannings of readable projects: the current ones, or (versioned) those of the snapshots.
        /// </summary>
        public IQueryable<PlanningSnapshotView> GetPlannings(bool versioned, ExpressionCollection<PlanningSnapshotView> condition)
        {
            var plannings = _model.GetQueryable<PlanningSnapshotView>().Where(p => !p.IsArchived && p.IsRecycled != true);
            // A null PlanningSnapshotId marks the current planning, and any value marks a snapshot
            // copy.
            plannings = versioned ? plannings.Where(p => p.PlanningSnapshotId != null) : plannings.Where(p => p.PlanningSnapshotId == null);
            plannings = Apply(plannings, condition);
            if (IsSecurityEnabled)
            {
                var allowed = Permissions.Where(p => p.PlanningAccess > 0).Select(p => p.ProjectId);
                plannings = plannings.Where(p => allowed.Contains(p.ProjectId));
            }
            return plannings;
        }

        /// <summary>
        /// Current plannings of other projects that overlap the period, for the resource overview.
        /// </summary>
        public IQueryable<Planning> GetResourceOverviewPlannings(DateTime start, DateTime end, Guid? excludeProjectId)
        {
            // An overlap test with exclusive ends: a planning ending exactly at start does not
            // overlap, while one ending a minute later does.
            var plannings = _model.GetQueryable<Planning>().Where(p => p.PlanningSnapshotId == null && p.StartDateTime < end && p.EndDateTime > start);
            if (excludeProjectId.HasValue)
            {
                Guid excluded = excludeProjectId.Value;
                plannings = plannings.Where(p => p.ProjectId != excluded);
            }
            return plannings;
        }

        /// <summary>
        /// Work packages with a resource of other projects that overlap the period, for the
        /// resource overview.
        /// </summary>
        public IQueryable<PlanningReservation> GetResourceOverviewPlanningReservations(DateTime start, DateTime end, Guid? excludeProjectId)
        {
            // Only reservations that have a contact are returned, with the same overlap test as
            // the plannings above.
            var reservations = _model.GetQueryable<PlanningReservation>().Where(r => r.ContactId != null && r.StartDateTime < end && r.EndDateTime > start);
            if (excludeProjectId.HasValue)
            {
                Guid excluded = excludeProjectId.Value;
                reservations = reservations.Where(r => r.ProjectId != excluded);
            }
            return reservations;
        }

        /// <summary>
        /// Work packages of running projects: the contact's own, those without a resource (team),
        /// all readable ones, the done ones, today's, the overdue or the pending ones, as the
        /// filter's flags say; without flags all of them.
        /// </summary>
        public IQueryable<WorkPackageView> GetWorkPackages(WorkPackageFilter filter, ExpressionCollection<WorkPackageView> condition)
        {
            Guid contactId = _contactId;
            // Read once per call, so every date filter in this query uses the same instant.
            DateTime today = DateTime.Today;
            DateTime tomorrow = today.AddDays(1);
            DateTime now = DateTime.Now;

            var workPackages = _model.GetQueryable<WorkPackageView>().Where(w => w.IsArchived != true && w.IsRecycled != true && w.IsRequest != true);

            // AllWorkPackages cancels any narrowing by contact. Example: My|Team gives the
            // contact's packages and the unassigned ones, Team alone gives only unassigned ones,
            // and My alone gives only the contact's.
            if (filter.HasFlag(WorkPackageFilter.MyWorkPackages) && !filter.HasFlag(WorkPackageFilter.AllWorkPackages))
                workPackages = filter.HasFlag(WorkPackageFilter.TeamWorkPackages)
                    ? workPackages.Where(w => w.ContactId == contactId || w.ContactId == null)
                    : workPackages.Where(w => w.ContactId == contactId);
            else if (filter.HasFlag(WorkPackageFilter.TeamWorkPackages) && !filter.HasFlag(WorkPackageFilter.AllWorkPackages))
                workPackages = workPackages.Where(w => w.ContactId == null);

            // The done flag chooses exactly one side, so without flags done packages are hidden
            // and only open ones remain.
            workPackages = filter.HasFlag(WorkPackageFilter.DoneWorkPackages)
                ? workPackages.Where(w => w.IsDone == true)
                : workPackages.Where(w => w.IsDone != true);

            if (filter.HasFlag(WorkPackageFilter.TodayWorkPackages))
                workPackages = workPackages.Where(w => w.StartDateTime < tomorrow && (w.EndDateTime == null || w.EndDateTime >= today));
            // Overdue compares against the current moment, not midnight; the time filters are
            // ANDed, so Today|Overdue keeps packages that end today before now.
            if (filter.HasFlag(WorkPackageFilter.OverdueWorkPackges))
                workPackages = workPackages.Where(w => w.EndDateTime != null && w.EndDateTime < now);
            if (filter.HasFlag(WorkPackageFilter.PendingWorkPackages))
                workPackages = workPackages.Where(w => w.StartDateTime == null || w.StartDateTime > now);

            workPackages = Apply(workPackages, condition);

            if (IsSecurityEnabled)
            {
                var allowed = Permissions.Where(p => p.WorkPackageAcces > 0).Select(p => p.ProjectId);
                // The contact's own packages pass regardless of rights; other packages need
                // WorkPackageAcces above zero on their project, and packages without a project are
                // visible only to their contact.
                workPackages = workPackages.Where(w => w.ContactId == contactId || (w.ProjectId != null && allowed.Contains(w.ProjectId.Value)));
            }
            return workPackages;
        }

        /// <summary>
        /// The contact's work packages that overlap the period and meet the criteria, the done ones
        /// only when asked.
        /// </summary>
        public IQueryable<WorkPackageView> GetWorkpackagesForGlobalCalendar(DateTime start, DateTime end, CriteriaOperator criteriaOperator, bool includeDone)
        {
            Guid contactId = _contactId;
            // Limited to the contact's own packages.
            var workPackages = _model.GetQueryable<WorkPackageView>().Where(w => w.ContactId == contactId
                && w.IsArchived != true && w.IsRecycled != true && w.IsRequest != true
                && w.StartDateTime < end && w.EndDateTime > start);
            if (!includeDone)
                workPackages = workPackages.Where(w => w.IsDone != true);
            // ReferenceEquals tests for a null reference without calling any operator the type
            // defines.
            if (!ReferenceEquals(criteriaOperator, null))
                workPackages = (IQueryable<WorkPackageView>)((IQueryable)workPackages).AppendWhere(new CriteriaToExpressionConverter(), criteriaOperator);
            return workPackages;
        }

        #endregion

        #region Calendar

        /// <summary>
        /// Activities of running, readable projects that overlap the period and meet the criteria.
        /// </summary>
        public IQueryable<CalendarView> GetCalendarItems(DateTime start, DateTime end, CriteriaOperator criteriaOperator)
        {
            var items = _model.GetQueryable<CalendarView>().Where(c => !c.IsArchived && c.IsRecycled != true && !c.IsRequest
                && c.StartDateTime < end && c.EndDateTime > start);

            if (!ReferenceEquals(criteriaOperator, null))
                items = (IQueryable<CalendarView>)((IQueryable)items).AppendWhere(new CriteriaToExpressionConverter(), criteriaOperator);

            if (IsSecurityEnabled)
            {
                var allowed = Permissions.Where(p => p.PlanningAccess > 0).Select(p => p.ProjectId);
                items = items.Where(c => allowed.Contains(c.ProjectId));
            }
            return items;
        }

        /// <summary>
        /// The calendar items of the kinds the filter names: activities, summaries, milestones.
        /// </summary>
        public IQueryable<CalendarView> GetGlobalCalendarItems(DateTime start, DateTime end, CriteriaOperator criteriaOperator, GlobalCalendarFilter filter)
        {
            // Starts from GetCalendarItems, so its state, period, criteria and permission filters
            // all apply.
            var items = GetCalendarItems(start, end, criteriaOperator);
            bool activities = filter.HasFlag(GlobalCalendarFilter.Activities);
            bool summaries = filter.HasFlag(GlobalCalendarFilter.Summaries);
            bool milestones = filter.HasFlag(GlobalCalendarFilter.Milestones);
            // With no kind flag set all items remain; otherwise an item stays if it matches any
            // selected kind. Example: Activities|Milestones keeps plain activities and milestones
            // but drops summaries.
            if (activities || summaries || milestones)
                items = items.Where(c => (activities && c.IsMilestone != true && c.IsGrouping != true)
                                         || (summaries && c.IsGrouping == true)
                                         || (milestones && c.IsMilestone == true));
            return items;
        }

        #endregion

        #region Documents

        /// <summary>
        /// Documents of readable projects whose documents the contact may read, and the contact's
        /// own documents outside projects.
        /// </summary>
        public IQueryable<DocumentView> GetAccessibleDocumentsFromView()
        {
            Guid contactId = _contactId;
            var documents = _model.GetQueryable<DocumentView>();
            if (IsSecurityEnabled)
            {
                var allowed = Permissions.Where(p => p.DocumentAccess > 0).Select(p => p.ProjectId);
                // A document outside any project is visible only to its creator, whether security
                // is on or off.
                documents = documents.Where(d => (d.ProjectId != null && allowed.Contains(d.ProjectId.Value))
                                                 || (d.ProjectId == null && d.CreatedByContactId == contactId));
            }
            else
            {
                // Without security, every project document is visible, along with the contact's
                // own free documents.
                documents = documents.Where(d => d.ProjectId != null || d.CreatedByContactId == contactId);
            }
            return documents;
        }

        /// <summary>
        /// Accessible documents of the projects the filter selects (one project when given) whose
        /// file name or path holds the search text.
        /// </summary>
        public IQueryable<DocumentView> SearchDocuments(ProjectFilter filter, string searchText, Guid? projectId)
        {
            // GetProjects already applies the project state filter and, with security on, project
            // read rights.
            var projects = GetProjects(filter).Select(p => p.ProjectId);
            // Documents outside projects never match here, since a project id is required.
            var documents = GetAccessibleDocumentsFromView().Where(d => d.ProjectId != null && projects.Contains(d.ProjectId.Value));

            if (projectId.HasValue)
            {
                Guid id = projectId.Value;
                documents = documents.Where(d => d.ProjectId == id);
            }

            if (!string.IsNullOrEmpty(searchText))
                documents = documents.Where(d => d.FileName.Contains(searchText) || d.Path.Contains(searchText));

            return documents;
        }

        /// <summary>
        /// The contact's own documents outside projects, but those given.
        /// </summary>
        public IQueryable<Document> GetAccessibleFreeDocuments(IEnumerable<Guid> excludeIds)
        {
            Guid contactId = _contactId;
            // Loaded into a list so Contains compares against a fixed set of ids; null means
            // nothing is excluded.
            var excluded = excludeIds != null ? excludeIds.ToList() : new List<Guid>();
            return _model.GetQueryable<Document>().Where(d => d.ProjectId == null && d.CreatedByContactId == contactId && !excluded.Contains(d.DocumentId));
        }

        /// <summary>
        /// Document folders of the projects the filter selects, and the contact's own folders
        /// outside projects.
        /// </summary>
        public IQueryable<DocumentFolderView> GetDocumentFolders(ProjectFilter filter)
        {
            Guid contactId = _contactId;
            var projects = GetProjects(filter).Select(p => p.ProjectId);
            var folders = _model.GetQueryable<DocumentFolderView>().Where(f => (f.ProjectId != null && projects.Contains(f.ProjectId.Value))
                                                                              || (f.ProjectId == null && f.CreatedByContactId == contactId));
            if (IsSecurityEnabled)
            {
                var allowed = Permissions.Where(p => p.DocumentAccess > 0).Select(p => p.ProjectId);
                // Free folders pass unchanged, while project folders also need DocumentAccess
                // above zero.
                folders = folders.Where(f => f.ProjectId == null || allowed.Contains(f.ProjectId.Value));
            }
            return folders;
        }

        #endregion

        #region Project traces

        /// <summary>
        /// Changes made to running, readable projects, newest first, one page of them.
        /// </summary>
        public IQueryable<ProjectTraceView> GetProjectTracesByView(int currentPage, int maxRowCount, DateTime? starttime,
                                                                  ProjectTraceFilter traceFilter, List<Guid> selectedContacts, List<Guid> selectedProjects)
        {
            return Page(GetProjectTraces(starttime, traceFilter, selectedContacts, selectedProjects, null, null), currentPage, maxRowCount);
        }

        /// <summary>
        /// The same as <see cref="GetProjectTracesByView"/>, for databases that run the query in
        /// the application; optionally only the changes of one business object and those not after
        /// the given date.
        /// </summary>
        public BusinessObjectList<ProjectTraceView> GetProjectTracesByCode(int currentPage, int maxRowCount, DateTime? starttime,
                                                                          ProjectTraceFilter traceFilter, List<Guid> selectedContacts, List<Guid> selectedProjects,
                                                                          Guid? businessObjectId, DateTime? maxTraceDate)
        {
            // ToList runs the whole filtered query first, so all matching traces are loaded and
            // the paging below happens in memory.
            var traces = GetProjectTraces(starttime, traceFilter, selectedContacts, selectedProjects, businessObjectId, maxTraceDate).ToList();
            return new BusinessObjectList<ProjectTraceView>(Page(traces.AsQueryable(), currentPage, maxRowCount));
        }

        private IQueryable<ProjectTraceView> GetProjectTraces(DateTime? starttime, ProjectTraceFilter traceFilter, List<Guid> selectedContacts,
                                                              List<Guid> selectedProjects, Guid? businessObjectId, DateTime? maxTraceDate)
        {
            Guid contactId = _contactId;
            var traces = _model.GetQueryable<ProjectTraceView>().Where(t => !t.IsArchived && t.IsRecycled != true && !t.IsRequest);

            if (starttime.HasValue)
            {
                DateTime from = starttime.Value;
                traces = traces.Where(t => t.ChangedDateTime >= from);
            }
            if (maxTraceDate.HasValue)
            {
                DateTime until = maxTraceDate.Value;
                traces = traces.Where(t => t.ChangedDateTime <= until);
            }
            if (businessObjectId.HasValue)
            {
                Guid id = businessObjectId.Value;
                traces = traces.Where(t => t.BusinessObjectId == id);
            }
            if (selectedContacts != null && selectedContacts.Count > 0)
                traces = traces.Where(t => selectedContacts.Contains(t.ChangedByContactId));
            if (selectedProjects != null && selectedProjects.Count > 0)
                traces = traces.Where(t => selectedProjects.Contains(t.ProjectId));

            if (traceFilter.HasFlag(ProjectTraceFilter.MyProjects))
            {
                // MyProjects limits the traces to projects the contact is related to through
                // ProjectContactRelation.
                var mine = _model.GetQueryable<ProjectContactRelation>().Where(r => r.ContactId == contactId).Select(r => r.ProjectId);
                traces = traces.Where(t => mine.Contains(t.ProjectId));
            }

            var objects = GetTracedObjects(traceFilter);
            // When no object flag is set, traces of every kind of changed object remain.
            if (objects.Count > 0)
                traces = traces.Where(t => objects.Contains(t.ChangedObject));

            if (IsSecurityEnabled)
            {
                var readable = ReadableProjectIds;
                traces = traces.Where(t => readable.Contains(t.ProjectId));
            }
            return traces;
        }

        /// <summary>
        /// The names of the changed objects (as project traces record them) the filter's flags
        /// select; none when no object flag is set.
        /// </summary>
        private static List<string> GetTracedObjects(ProjectTraceFilter filter)
        {
            // The strings must equal the ChangedObject values stored in the traces; one flag can
            // add two names.
            var objects = new List<string>();
            if (filter.HasFlag(ProjectTraceFilter.Documents))
                objects.AddRange(new[] { "Document", "DocumentFolder" });
            if (filter.HasFlag(ProjectTraceFilter.Budget))
                objects.AddRange(new[] { "Budget", "BudgetPosition" });
            if (filter.HasFlag(ProjectTraceFilter.TimeTracking))
                objects.Add("Action");
            if (filter.HasFlag(ProjectTraceFilter.Management))
                objects.AddRange(new[] { "Project", "ProjectNote" });
            if (filter.HasFlag(ProjectTraceFilter.MindMap))
                objects.AddRange(new[] { "MindMap", "MindMapNode" });
            if (filter.HasFlag(ProjectTraceFilter.CheckList))
                objects.AddRange(new[] { "CheckList", "CheckListValue" });
            if (filter.HasFlag(ProjectTraceFilter.WorkPackage))
                objects.Add("PlanningReservation");
            if (filter.HasFlag(ProjectTraceFilter.Planning))
                objects.Add("Planning");
            return objects;
        }

        private static IQueryable<ProjectTraceView> Page(IQueryable<ProjectTraceView> traces, int currentPage, int maxRowCount)
        {
            // ThenBy on the id breaks ties between equal timestamps, so consecutive pages neither
            // overlap nor skip rows.
            var ordered = traces.OrderByDescending(t => t.ChangedDateTime).ThenBy(t => t.ProjectTraceId);
            // A row count of zero or less returns all rows without paging.
            if (maxRowCount <= 0)
                return ordered;
            // Pages start at zero. Example: page 2 with 50 rows skips 100 and takes 50, and a
            // negative page is treated as page 0.
            return ordered.Skip(Math.Max(currentPage, 0) * maxRowCount).Take(maxRowCount);
        }

        #endregion

        private static IQueryable<T> Apply<T>(IQueryable<T> query, ExpressionCollection<T> condition)
        {
            // Combine merges the collection's expressions into one predicate; a null collection or
            // a null result leaves the query unchanged.
            var predicate = condition != null ? condition.Combine() : null;
            return predicate != null ? query.Where(predicate) : query;
        }
    }
}
