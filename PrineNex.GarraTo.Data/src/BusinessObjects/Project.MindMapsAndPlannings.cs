/*
 * Lazily loads and maintains a project's mind maps, plannings, planning dependencies, planning
 * publications and planning snapshots. Each collection is queried from DataModel on its first read
 * while holding a lock on DataModel, and is then cached in a backing field. List event handlers
 * keep DataModel in step when items are inserted or removed. The report properties return empty
 * lists unless a matching report field is requested. The Gantt model is built on demand from the
 * plannings, or taken from the cluster, and UpdatePlannings refreshes all of this inside one
 * schedule session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using PrineNex.Common;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Reporting;
using PrineNex.GarraTo.Data.Security;


namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// A project.
    /// </summary>
    [MemberVisibility(Section.Global, "ActivityCostAmount", "Note")]
    public partial class Project : PrineNex.GarraTo.Data.BusinessObjects.BusinessObjectBase, IDisposable, PrineNex.Common.Windows.Outlook.UI.IRangeBusinessObject, PrineNex.Common.Data.BusinessObjects.IStoredProcedure, PrineNex.GarraTo.Data.Security.IPermissionObject, PrineNex.GarraTo.Data.Gantt.IGanttModelBusinessObject
    {
        /// <summary>
        /// Runs when a mind map leaves MindMaps. It empties the map's node list, renumbers the maps
        /// that remain, and only then deletes the map from DataModel. For example, removing the
        /// middle one of maps at positions 0, 1 and 2 leaves two maps renumbered 0 and 1.
        /// </summary>
        private void MindMap_Removed(object sender, ObserverListRemoveEventArgs<MindMap> e)
        {
            MindMap mindMap = e.Item;

            //avoid concurrent list modifications
            for (int i = mindMap.Nodes.Count - 1; i >= 0; i--)
            {
                // Removing from the highest index down means each RemoveAt leaves the indices
                // still to be visited unchanged.
                mindMap.Nodes.RemoveAt(i);
            }

            // Sorting first makes the new OrdinalPosition values follow MindMap's own comparison
            // order, so the gap left by the removed map is closed.
            MindMaps.Sort();
            for (int i = 0; i < MindMaps.Count; i++)
            {
                MindMaps[i].OrdinalPosition = i;
            }

            DataModel.Delete(mindMap);
        }

        /// <summary>
        /// Gets set of project mind maps specified by a report filter.
        /// </summary>
        /// <value>The report mind maps.</value>
        [MemberVisibility(Section.Project)]
        public List<MindMap> ReportMindMaps
        {
            // If none of the five mind map report fields is requested, a new empty list is
            // returned and nothing is cached or loaded. Otherwise a copy of MindMaps is taken on
            // the first request and reused for as long as _reportMindMaps is set.
            get
            {
                if (!ReportFields.Contains("project_reportmindmaps") &&
                    !ReportFields.Contains("project_reportmindmaps_reportnodes") &&
                    !ReportFields.Contains("project_reportmindmaps_reportnodes_reportdocuments") &&
                    !ReportFields.Contains("project_reportmindmaps_reportnodes_reportresources") &&
                    !ReportFields.Contains("project_reportmindmaps_reportnodes_workpackages")
                    )
                {
                    return new List<MindMap>();
                }

                return _reportMindMaps ?? (_reportMindMaps = MindMaps.ToList());
            }
        }

        /// <summary>
        /// Runs when a mind map is added to MindMaps. It links the map to this project, and a null
        /// item is ignored. Only maps with IsCreated set, together with all their nodes, are added
        /// to DataModel, so a map that already exists is not registered a second time.
        /// </summary>
        private void MindMap_Inserted(object sender, ObserverListInsertEventArgs<MindMap> e)
        {
            MindMap mindMap = e.Item;
            if (mindMap != null)
            {
                mindMap.ProjectId = ProjectId;
                mindMap.SetParentBusinessObject(this);
                if (mindMap.IsCreated)
                {
                    DataModel.Add(mindMap);
                    foreach (MindMapNode mindMapNode in mindMap.Nodes)
                    {
                        DataModel.Add(mindMapNode);
                    }
                }
            }
        }

        /// <summary>
        /// UpdatePlannings unsubscribes Project_PlanningModified from this event while it refreshes
        /// and subscribes it again afterwards.
        /// </summary>
        public event EventHandler PlanningModified;

        [MemberVisibility(Section.Project)]
        public List<Planning> ReportPlannings
        {
            get
            {
                // Any one of these eight report fields turns on planning loading. Without any of
                // them, a new empty list is returned and is not cached.
                if (!ReportFields.Contains("project_reportplannings") &&
                    !ReportFields.Contains("project_overviewpositions") &&
                    !ReportFields.Contains("project_reportplannings_reportresources") &&
                    !ReportFields.Contains("project_reportplannings_reportdocuments") &&
                    !ReportFields.Contains("project_reportplannings_workpackages") &&
                    !ReportFields.Contains("project_reportactions") &&
                    !ReportFields.Contains("project_reportresources") &&
                    !ReportFields.Contains("project_reportgroups")
                    )
                {
                    return new List<Planning>();
                }

                if (_reportPlannings == null)
                {
                    // Plannings is sorted by absolute position before the filter is applied, so
                    // the cached result keeps that order. With no current filter, the result is a
                    // plain copy of every planning.
                    Plannings.SortByAbsolutePosition();
                    _reportPlannings = CurrentReportFilter != null
                                           ? CurrentReportFilter.Apply(Plannings)
                                           : new List<Planning>(Plannings);
                }
                return _reportPlannings;
            }
        }

        public SchedulingGanttModel GanttModel
        {
            get
            {
                // Double-checked locking on _modelLock. The outer null test avoids taking the lock
                // once the model exists, and the inner test stops two threads from both building a
                // model.
                if (_ganttModel == null)
                {
                    lock (_modelLock)
                    {
                        if (_ganttModel == null)
                        {
                            // Reading Plannings.Count loads the plannings if they are not loaded
                            // yet. When there are no plannings, both planned dates are reset from
                            // StartDate even if they already had values.
                            if (!PlannedStartDate.HasValue || Plannings.Count == 0)
                            {
                                DateTime computedStartDate = new WorkCalendar(Calendar.GetDefaultCalendar()).NextWorkingTime(StartDate);
                                PlannedStartDate = computedStartDate;
                            }

                            if (!PlannedEndDate.HasValue || Plannings.Count == 0)
                            {
                                // The end date is the end of the same working day on which the
                                // start falls, so a project without plannings gets a span of one
                                // working day under the default calendar.
                                var workCalendar = new WorkCalendar(Calendar.GetDefaultCalendar());
                                DateTime computedStartDate = workCalendar.NextWorkingTime(StartDate);
                                PlannedEndDate = workCalendar.GetEndOfDay(computedStartDate);
                            }
                            // A project in a cluster shares the cluster's model. Otherwise the new
                            // model is bound to ClusterPlannings, which here is this project's own
                            // Plannings.
                            if (Cluster != null)
                            {
                                _ganttModel = Cluster.GanttModel;
                            }
                            else
                            {
                                _ganttModel = new SchedulingGanttModel(this);
                                _ganttModel.DataBind(ClusterPlannings);
                            }
                        }
                    }
                }

                return _ganttModel;
            }
        }

        public bool PlanningsInitialized
        {
            // Tests the backing field directly, so calling it never starts a load.
            get { return _plannings != null; }
        }

        public bool GanttModelInitialized
        {
            get { return _ganttModel != null; }
        }

        [MemberVisibility(Section.Project)]
        public int PlanningElementCount
        {
            // Counts ReportPlannings, so it is 0 whenever none of the planning report fields is
            // requested.
            get { return ReportPlannings.Count; }
        }

        public BusinessObjectList<Planning> ClusterPlannings
        {
            get
            {
                if (Cluster != null)
                {
                    return Cluster.Plannings;
                }
                return Plannings;
            }
        }

        public IEnumerable<PlanningPublication> TargetPlanningPublications
        {
            // Keeps the publications whose target is this project. A publication with no target
            // project is skipped.
            get { return PlanningPublications.Where(planningPublication => planningPublication.TargetProject != null && planningPublication.TargetProject.ProjectId == ProjectId); }
        }

        public IEnumerable<PlanningPublication> SourcePlanningPublications
        {
            // Keeps the publications whose source is this project. A publication with no source
            // project is skipped.
            get { return PlanningPublications.Where(planningPublication => planningPublication.SourceProject != null && planningPublication.SourceProject.ProjectId == ProjectId); }
        }

        private BusinessObjectList<PlanningPublication> PlanningPublications
        {
            get
            {
                // For an unsaved project, or without planning read permission, an empty list is
                // cached and the database is never queried again for it.
                if (_planningPublications == null)
                {
                    _planningPublications = new BusinessObjectList<PlanningPublication>();
                    if (!IsCreated && Permission.PlanningReadAllowed)
                    {
                        lock (DataModel)
                        {
                            IQueryable<PlanningPublication> queryablePlanningPublications = DataModel.GetQueryable<PlanningPublication>();
                            // Loads the source planning, target project and source project
                            // together with each publication. It keeps publications where this
                            // project is the target or the source and that belong to no snapshot,
                            // ordered by PositionNumber.
                            queryablePlanningPublications = queryablePlanningPublications.Include(planningPublication => planningPublication.SourcePlanning).
                                Include(planningPublication => planningPublication.TargetProject).Include(planningPublication => planningPublication.SourceProject).
                                Where(planningPublication => ((planningPublication.TargetProject.ProjectId == ProjectId) || (planningPublication.SourceProject.ProjectId == ProjectId)) && (planningPublication.PlanningSnapshotId == null)).OrderBy(planningPublication => planningPublication.PositionNumber);

                            // A project that is not recycled does not see publications into
                            // recycled target projects. A recycled project keeps them.
                            if (IsRecycled != true)
                            {
                                queryablePlanningPublications = queryablePlanningPublications.Where(planningPublication => planningPublication.TargetProject.IsRecycled != true);
                            }

                            _planningPublications = new BusinessObjectList<PlanningPublication>(queryablePlanningPublications);
                        }
                    }
                }
                return _planningPublications;
            }
        }

        public BusinessObjectList<Planning> Plannings
        {
            get
            {
                // For a saved project with read permission, the list holds the project's live
                // plannings (those outside any snapshot) plus the publications that target this
                // project. Without read permission, only the project grouping plannings are
                // loaded.
                if (_plannings == null)
                {
                    _plannings = new BusinessObjectList<Planning>();
                    if (!IsCreated)
                    {
                        lock (DataModel)
                        {
                            var queryablePlannings = DataModel.GetQueryable<Planning>();
                            BusinessObjectList<Planning> plannings;

                            if (Permission.PlanningReadAllowed)
                            {
                                queryablePlannings = queryablePlannings.Where(planning => planning.ProjectId == ProjectId && planning.PlanningSnapshotId == null);
                                plannings = new BusinessObjectList<Planning>(queryablePlannings);
                                AddPlanningPublications(plannings, TargetPlanningPublications);
                            }
                            else
                            {
                                queryablePlannings = queryablePlannings.Where(planning => planning.ProjectId == ProjectId && planning.IsProjectGrouping);
                                plannings = new BusinessObjectList<Planning>(queryablePlannings);
                            }
                            _plannings = new BusinessObjectList<Planning>(plannings, this);
                        }
                    }

                    // Runs for unsaved projects too, so even an empty list is registered with
                    // Notifications, sorted, and has its insert and remove handlers attached. Each
                    // planning takes the project's BackwardScheduling mode.
                    lock (DataModel)
                    {
                        Notifications.AddRange(_plannings);
                        foreach (var planning in _plannings)
                        {
                            planning.SetSchedulingMode(BackwardScheduling);
                        }
                        _plannings.SortByAbsolutePosition();

                        _plannings.Inserted += _plannings_Inserted;
                        _plannings.Removed += _plannings_Removed;
                    }
                }

                return _plannings;
            }
        }

        public BusinessObjectList<PlanningConstraintRelation> PlanningDependencies
        {
            get
            {
                // Merges two queries. The first takes relations whose ToPlanningId is a live
                // planning of this project. The second takes relations whose ToPlanningId is a
                // live publication of this project. No insert or remove handlers are attached to
                // this list.
                if (_planningDependencies == null)
                {
                    _planningDependencies = new BusinessObjectList<PlanningConstraintRelation>();
                    if (!IsCreated && Permission.PlanningReadAllowed)
                    {
                        lock (DataModel)
                        {
                            IQueryable<PlanningConstraintRelation> queryableConstraints = DataModel.GetQueryable<PlanningConstraintRelation>();
                            IQueryable<Planning> queryablePlannings = DataModel.GetQueryable<Planning>();

                            queryableConstraints =
                                (from relation in queryableConstraints
                                 join planning in queryablePlannings on relation.ToPlanningId equals planning.PlanningId
                                 where planning.ProjectId == ProjectId && planning.PlanningSnapshotId == null
                                 select relation
                                ).Select(r => r);

                            _planningDependencies = new BusinessObjectList<PlanningConstraintRelation>(queryableConstraints, this);

                            IQueryable<PlanningPublication> queryablePublications = DataModel.GetQueryable<PlanningPublication>();

                            queryableConstraints =
                            (from publicationRelation in DataModel.GetQueryable<PlanningConstraintRelation>()
                             join publication in queryablePublications on publicationRelation.ToPlanningId equals publication.PlanningPublicationId
                             where publication.ProjectId == ProjectId && publication.PlanningSnapshotId == null
                             select publicationRelation
                            ).Select(r => r);
                            _planningDependencies.AddRange(new BusinessObjectList<PlanningConstraintRelation>(queryableConstraints, this));
                        }
                    }
                    
                }

                return _planningDependencies;
            }
        }

        [MemberVisibility(Section.Action)]
        public BusinessObjectList<Planning> ActionPlannings
        {
            get
            {
                // With read permission this is the same list as Plannings. Without it, every
                // planning of the project is read through the loader, without the grouping-only
                // restriction that Plannings applies, and cached separately.
                if (Permission.PlanningReadAllowed)
                {
                    return Plannings;
                }

                if (_actionPlannings == null)
                {
                    _actionPlannings = new BusinessObjectList<Planning>();
                    foreach (var planning in DataModel.GetLoader<Planning>().Where(planning => planning.ProjectId == ProjectId))
                    {
                        _actionPlannings.Add(planning);
                    }
                }

                return _actionPlannings;
            }
        }

        public BusinessObjectList<PlanningSnapshot> PlanningSnapshots
        {
            get
            {
                if (_planningSnapshots == null)
                {
                    _planningSnapshots = new BusinessObjectList<PlanningSnapshot>();
                    // Snapshots are listed oldest first by CreatedDateTime. The handlers below are
                    // attached even to the empty list of an unsaved project, so snapshots added to
                    // it are still passed to DataModel.
                    if (!IsCreated && Permission.PlanningReadAllowed)
                    {
                        lock (DataModel)
                        {
                            IQueryable<PlanningSnapshot> queryablePlanningSnapshots = DataModel.GetQueryable<PlanningSnapshot>();
                            queryablePlanningSnapshots = queryablePlanningSnapshots.Where(snapshot => snapshot.ProjectId == ProjectId).OrderBy(snapshot => snapshot.CreatedDateTime);
                            _planningSnapshots = new BusinessObjectList<PlanningSnapshot>(queryablePlanningSnapshots, this);
                        }
                    }
                    _planningSnapshots.Inserted += _planningSnapshots_Inserted;
                    _planningSnapshots.Removed += _planningSnapshots_Removed;
                }

                return _planningSnapshots;
            }
        }

        /// <summary>
        /// Installs lists that were built elsewhere, so the Plannings, WorkPackages and
        /// PlanningDependencies getters find their fields set and skip their queries. The Plannings
        /// getter's setup step (notifications, scheduling mode, sorting) does not run for a list
        /// supplied here.
        /// </summary>
        public void InitializeLazyLoadProperties(BusinessObjectList<Planning> plannings, BusinessObjectList<PlanningConstraintRelation> planningDependencies,
            BusinessObjectList<PlanningReservation> workPackages)
        {
            _plannings = plannings;
            _plannings.Inserted += _plannings_Inserted;
            _plannings.Removed += _plannings_Removed;

            _workPackages = workPackages;
            // For work packages, the insert handler is attached to Inserting rather than Inserted.
            _workPackages.Inserting += _workPackages_Inserted;
            _workPackages.Removed += _workPackages_Removed;

            _planningDependencies = planningDependencies;
        }

        /// <summary>
        /// Gives a project the empty collections it starts with, so the lazy getters return these
        /// lists instead of querying. It also seeds two budgets, one of type TimeRecord and one of
        /// type PlannedResourceExpense.
        /// </summary>
        internal void InitializeLazyLoadProperties()
        {
            _workPackageStatuses = new BusinessObjectList<PlanningReservationStatus>();

            _allActions = new BusinessObjectList<Action>();

            _plannings = new BusinessObjectList<Planning>();
            _mindMaps = new BusinessObjectList<MindMap>();
            _checkLists = new BusinessObjectList<CheckList>();
            _documents = new BusinessObjectList<Document>();

            _budgets = new BusinessObjectList<Budget> { new Budget { BudgetType = (int)BudgetTypes.TimeRecord }, new Budget { BudgetType = (int)BudgetTypes.PlannedResourceExpense } };
        }

        public void UpdatePlannings()
        {
            // Returns early for an unsaved project, for plannings never loaded, or when an update
            // is already running, so a refresh triggered during the update cannot re-enter it. It
            // returns before the try, so the finally block runs only for the call that got past.
            if (IsCreated || !PlanningsInitialized || _isPlanningUpdating) { return; }
            try
            {
                _isPlanningUpdating = true;
                // This subscription is added again in the finally block, so the project does not
                // respond to its own planning changes during the refresh.
                PlanningModified -= Project_PlanningModified;

                // Each BeginScheduleSession is matched by EndScheduleSession in the finally block,
                // even when the refresh throws.
                GanttModel.BeginScheduleSession();

                if (Cluster == null) { _cluster = null; }
                // A cluster refresh takes the place of refreshing this project's own plannings.
                // The dependencies and publications are refreshed afterwards in either case.
                if (Cluster != null)
                {
                    Cluster.Refresh();
                }
                else
                {
                    DataModel.Refresh(Plannings);
                }

                DataModel.Refresh(PlanningDependencies);

                UpdatePublications();
            }
            finally
            {

                _isPlanningUpdating = false;
                GanttModel.EndScheduleSession();
                PlanningModified += Project_PlanningModified;
            }
        }

        /// <summary>
        /// Refreshes the publication list and the source planning of each publication that targets
        /// this project. It then adds the publications to _plannings again. UpdatePlannings calls
        /// it only after the plannings are loaded, so _plannings is set at this point.
        /// </summary>
        private void UpdatePublications()
        {
            DataModel.Refresh(PlanningPublications);
            foreach (PlanningPublication publication in TargetPlanningPublications)
            {
                if (publication.SourcePlanning != null)
                {
                    DataModel.Refresh(publication.SourcePlanning);
                    publication.OnRefreshed();
                }
            }
            try
            {
                // The insert and remove handlers are detached while publications are added, so
                // adding them does not run _plannings_Inserted. The finally block attaches them
                // again even if the add throws.
                _plannings.Inserted -= _plannings_Inserted;
                _plannings.Removed -= _plannings_Removed;
                AddPlanningPublications(_plannings, TargetPlanningPublications);
            }
            finally
            {
                _plannings.Inserted += _plannings_Inserted;
                _plannings.Removed += _plannings_Removed;
            }
        }
        
        public void RestoreSnapshot(Guid snapshotId)
        {
            // Reading PlanningSnapshots loads the snapshots if needed. The Guid indexer then
            // selects the snapshot to restore.
            PlanningSnapshots[snapshotId].Restore();
        }

        public PlanningSnapshot CreateSnapshot(string name)
        {
            // Missing planned dates fall back to the project's StartDate and EndDate.
            var planningSnapshot = new PlanningSnapshot(this) { Name = name, BackwardScheduling = BackwardScheduling, PlannedStartDate = PlannedStartDate.HasValue ? PlannedStartDate.Value : StartDate, PlannedEndDate = PlannedEndDate.HasValue ? PlannedEndDate.Value : EndDate };
            // DateTime.Now records the creation time in local time. PlanningSnapshots is ordered
            // by this value.
            planningSnapshot.CreatedDateTime = DateTime.Now;
            planningSnapshot.CreatedByContactId = Contact.CurrentContact.ContactId;
            var projectGrouping = Plannings.Where(planning => planning.IsProjectGrouping).FirstOrDefault();
            // Project summary plannings and publications are not copied into the snapshot.
            // Plannings whose parent is the project grouping have their ParentPlanningId cleared
            // inside the snapshot.
            foreach (var planning in Plannings.CopyPlannings(planningSnapshot).ToList())
            {
                if (!planning.IsProjectSummary && !planning.IsPublication)
                {
                    planning.SetSchedulingMode(BackwardScheduling);
                    planning.SetParentBusinessObject(planningSnapshot);

                    if (projectGrouping != null && planning.ParentPlanningId == projectGrouping.PlanningId) planning.ParentPlanningId = null;
                    
                    planningSnapshot.Plannings.Add(planning);
                }
            }
            // Adding the snapshot runs _planningSnapshots_Inserted, which sets ProjectId and adds
            // the snapshot to DataModel.
            PlanningSnapshots.Add(planningSnapshot);
            return planningSnapshot;
        }

        private void _planningSnapshots_Removed(object sender, ObserverListRemoveEventArgs<PlanningSnapshot> e)
        {
            var planningSnapshot = e.Item;

            // The snapshot's work packages and dependencies are deleted before the snapshot
            // itself.
            DataModel.Delete(planningSnapshot.WorkPackages);
            DataModel.Delete(planningSnapshot.PlanningDependencies);

            DataModel.Delete(planningSnapshot);
        }

        /// <summary>
        /// Links each new snapshot to this project and adds it to DataModel.
        /// </summary>
        private void _planningSnapshots_Inserted(object sender, ObserverListInsertEventArgs<PlanningSnapshot> e)
        {
            var planningSnapshot = e.Item;
            planningSnapshot.ProjectId = ProjectId;
            planningSnapshot.SetParentBusinessObject(this);
            DataModel.Add(planningSnapshot);
        }

        public void ComputeProgress()
        {
            // Returns without loading plannings when they were never loaded or the list is empty,
            // which leaves ComputedProgress unchanged.
            if (!PlanningsInitialized) { return; }

            if (Plannings.Count == 0) { return; }

            //if ComputedProgress is null, initialize it with 0
            if (ComputedProgress == null) { ComputedProgress = 0; }
            // The value comes from the planning list's own ComputeProgress and replaces the zero
            // set just above.
            ComputedProgress = Plannings.ComputeProgress();
        }
    }
}
