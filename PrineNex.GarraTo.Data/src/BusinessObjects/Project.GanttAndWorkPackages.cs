/*
 * Keeps a project's plannings (Gantt rows) and work packages in step with the project, the Gantt
 * model and the DataModel. The planning, work package, status and budget position lists are built
 * on first access. Stored projects load them from DataModel under a lock and only when permissions
 * allow. New projects and readers without permission get empty lists. Handlers on the list events
 * do the follow-up work when items are inserted or removed: parent links, ordering numbers, status
 * membership, notifications, trace entries and DataModel add or delete. UpdateWorkPackages reloads
 * the loaded work packages and rebuilds which packages each status holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using PrineNex.Common.Collections.Generics;
using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Gantt.Data;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.BusinessObjects.Caching;
using PrineNex.GarraTo.Data.BusinessObjects.Collections;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Resources;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Projektklasse
    /// </summary>
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject,
        IStoredProcedure, IPermissionObject, IGanttModelBusinessObject
    {
        #region Public Methods

        /// <summary>
        /// Stores the earliest EndDateTime among plannings that have a Progress below 100 and are
        /// neither groupings nor publications. For example, plannings ending on day 5 at 40%, on
        /// day 2 at 100% and on day 3 with no progress yield day 5. When none qualify, null is
        /// stored.
        /// </summary>
        public void CalculateFirstNotCompletedPlanningEndDate()
        {
            // When the plannings are not initialized, FirstNotCompletedPlanningDate keeps whatever
            // value it had before.
            if (PlanningsInitialized == false)
            {
                return;
            }

            DateTime? outDate = null;
            foreach (var planning in Plannings)
            {
                if (planning != null && planning.Progress != null && !planning.IsGrouping && !planning.IsPublication && planning.Progress < 100)
                {
                    if (!outDate.HasValue)
                    {
                        outDate = planning.EndDateTime;
                    }
                    else if (planning.EndDateTime < outDate)
                    {
                        outDate = planning.EndDateTime;
                    }
                }
            }

            FirstNotCompletedPlanningDate = outDate;
        }

        /// <summary>
        /// Handles a planning inserted into the list. It takes this project's id and parent, then a
        /// position, then cluster parent and colour, and is registered for notifications. The
        /// planning and its InnerDescription are then added to DataModel so both are persisted.
        /// </summary>
        void _plannings_Inserted(object sender, ObserverListInsertEventArgs<Planning> e)
        {
            Planning planning = e.Item;

            planning.ProjectId = ProjectId;
            planning.SetParentBusinessObject(this);

            // SetPlanningPositionNumber uses Plannings.Count - 1 for an unplaced planning, which
            // assumes the new item is already counted in the list when this event fires.
            SetPlanningPositionNumber(planning);
            ApplyClusterSettings(Plannings, planning);

            Notifications.Add(planning);

            DataModel.Add(planning);
            DataModel.Add(planning.InnerDescription);
        }

        /// <summary>
        /// Moves each publication's display planning into sourcePlannings. A planning with the same
        /// id already in Plannings is dropped first, so the display planning replaces it rather
        /// than appearing twice.
        /// </summary>
        private void AddPlanningPublications(BusinessObjectList<Planning> sourcePlannings, IEnumerable<PlanningPublication> publications)
        {
            foreach (var publication in publications)
            {
                Planning displayPlanning = publication.DisplayPlanning;

                // remove dummy
                if (Plannings.Contains(displayPlanning.PlanningId))
                {
                    Plannings.Remove(displayPlanning.PlanningId);
                }

                if (displayPlanning.PositionNumber == -1)
                {
                    // An unplaced display planning goes to the end. With 4 plannings already in
                    // sourcePlannings it gets position 4, the index it takes after the Add below.
                    displayPlanning.PositionNumber = sourcePlannings.Count;
                }

                // Cluster settings are applied before the Add, so the parent lookup searches only
                // the plannings already in sourcePlannings.
                ApplyClusterSettings(sourcePlannings, displayPlanning);
                sourcePlannings.Add(displayPlanning);
            }
        }

        /// <summary>
        /// Does nothing outside a cluster. Inside one, a top-level planning that is not the project
        /// summary is parented to the first project-grouping planning in sourcePlannings. When the
        /// cluster holds a relation for this project, the planning is flagged External if another
        /// project is the active one, and it takes the relation's colour.
        /// </summary>
        private void ApplyClusterSettings(BusinessObjectList<Planning> sourcePlannings, Planning planning)
        {
            if (Cluster != null)
            {
                if (!planning.IsProjectSummary)
                {
                    // parenting
                    if (!planning.ParentPlanningId.HasValue)
                    {
                        var parentGrouping = sourcePlannings.FirstOrDefault(p => p.IsProjectGrouping);
                        if (parentGrouping != null)
                        {
                            planning.ParentPlanningId = parentGrouping.PlanningId;
                        }
                    }
                }

                var relation = Cluster[ProjectId];
                if (relation != null)
                {
                    planning.External = Cluster.ActiveProject.ProjectId != ProjectId;
                    planning.ClusterColor = relation.Color;
                }
            }
        }

        /// <summary>
        /// A position of -1 appends the planning at Count - 1. Any other position opens a gap by
        /// moving every other planning at or after it up by one. For example, inserting at 1 among
        /// positions 0, 1 and 2 moves the old 1 and 2 to 2 and 3.
        /// </summary>
        private void SetPlanningPositionNumber(Planning planning)
        {
            if (planning.PositionNumber == -1)
            {
                planning.PositionNumber = Plannings.Count - 1;
            }
            else
            {
                foreach (var p in Plannings.Where(e => e != planning && e.PositionNumber >= planning.PositionNumber))
                {
                    p.PositionNumber++;
                }
            }
        }

        /// <summary>
        /// Handles a removed planning by undoing everything that hangs off it: dependencies, work
        /// packages, position gap, document links, notification relations, Outlook items, and
        /// finally the publication or the planning row itself.
        /// </summary>
        void _plannings_Removed(object sender, ObserverListRemoveEventArgs<Planning> e)
        {
            var planning = e.Item;

            // Walks backwards because each pass removes the current entry. A forward index would
            // skip the element that slides into the freed slot.
            for (int i = planning.FromDependencies.Count - 1; i >= 0; i--)
            {
                PlanningConstraintRelation relation = planning.FromDependencies[i];
                planning.FromDependencies.Remove(relation);

                // Each outgoing dependency is removed both from the planning and from the
                // project's dependency list, so no relation survives in either list.
                PlanningDependencies.Remove(relation);
            }

            for (int i = planning.WorkPackages.Count - 1; i >= 0; i--)
            {
                planning.WorkPackages.RemoveAt(i);
            }

            // After sorting, every position is rewritten as the list index, which closes the gap
            // left by the removed planning. For example, 0, 1, 3 become 0, 1, 2.
            Plannings.Sort();

            for (int i = 0; i < Plannings.Count; i++)
            {
                Plannings[i].PositionNumber = i;
            }

            /* Wird benutzt beim Löschen von Plannings in Backstage */
            List<Document> copy = e.Item.Documents.ToList();
            // Iterates a snapshot of the documents, so unlinking does not change the collection
            // being enumerated.
            foreach (Document doc in copy)
            {
                doc.RemoveBusinessObjectLink(e.Item);
            }

            foreach (NotificationObjectRelation notObj in NotificationObjectRelations.Where(n =>
                    n.ObjectId == planning.PlanningId))
            {
                DataModel.Delete(notObj);
            }

            foreach (OutlookElement outlookElement in planning.OutlookItems)
            {
                DataModel.Delete(outlookElement);
            }

            DataModel.Delete(planning.OutlookItems);
            DataModel.Delete(planning.Publications);
            // A publication planning is deleted through its publication record and dropped from
            // PlanningPublications. Only an ordinary planning is deleted as a planning.
            if (planning.Publication != null)
            {
                DataModel.Delete(planning.Publication);
                PlanningPublications.Remove(planning.Publication);
            }
            else
            {
                DataModel.Delete(planning);
            }

            AddTraceEntry(PLANNINGS_PROPERTYNAME);
        }

        /// <summary>
        /// Empties the current Gantt model but keeps the instance. It is a no-op when no model has
        /// been set.
        /// </summary>
        public void ResetGanttModel()
        {
            if (_ganttModel != null)
            {
                _ganttModel.Clear();
            }
        }

        /// <summary>
        /// Replaces the model reference without clearing the previous model.
        /// </summary>
        public void SetGanttModel(SchedulingGanttModel model)
        {
            _ganttModel = model;
        }

        /// <summary>
        /// Builds a grouping planning that spans the project, using the planned start and end when
        /// set and the actual ones otherwise. It is placed at ordinalPosition. Every top-level
        /// planning that is not itself a project grouping gets the summary as parent before the
        /// summary is added to Plannings.
        /// </summary>
        internal void CreateProjectSummary(SchedulingGanttModel model, int ordinalPosition)
        {
            Planning summary = new Planning(model, this);

            summary.Name = Name;
            summary.IsGrouping = true;
            summary.IsProjectGrouping = true;
            summary.StartDateTime = PlannedStartDate.HasValue ? PlannedStartDate.Value : StartDate;
            summary.EndDateTime = PlannedEndDate.HasValue ? PlannedEndDate.Value : EndDate;
            summary.PositionNumber = ordinalPosition;
            summary.CalendarId = Calendar.DefaultCalendarId;

            foreach (Planning planning in Plannings)
            {
                if (!planning.IsProjectGrouping)
                {
                    if (!planning.ParentPlanningId.HasValue)
                    {
                        planning.ParentPlanningId = summary.PlanningId;
                    }
                }
            }

            Plannings.Add(summary);
        }

        /// <summary>
        /// Reverses CreateProjectSummary. It removes the first project-grouping planning and makes
        /// its children top-level again. The summary's span is then copied back into
        /// PlannedStartDate and PlannedEndDate, so changes made on the summary row are kept on the
        /// project.
        /// </summary>
        internal void RemoveProjectSummary()
        {
            Planning summary = Plannings.Where(planning => planning.IsProjectGrouping).FirstOrDefault();
            if (summary != null)
            {
                Plannings.Remove(summary);

                foreach (Planning planning in Plannings)
                {
                    // summary is still referenced after its removal, so its PlanningId remains
                    // usable to find the former children.
                    if (planning.ParentPlanningId == summary.PlanningId)
                    {
                        planning.ParentPlanningId = null;
                    }
                }

                PlannedStartDate = summary.StartDateTime;
                PlannedEndDate = summary.EndDateTime;
            }
        }

        /// <summary>
        /// Same as the overload below with no display name, so the default resource name is used.
        /// </summary>
        public Planning CreatePlanning(bool isMilestone)
        {
            return CreatePlanning(isMilestone, null);
        }

        /// <summary>
        /// Returns a new planning without adding it to Plannings; the caller adds it, which runs
        /// the insert handler. Backward-scheduled projects get an end-no-later-than constraint, and
        /// all others a start-no-earlier-than constraint.
        /// </summary>
        public Planning CreatePlanning(bool isMilestone, string displayName)
        {
            var planning = new Planning(GanttModel, this);

            planning.ProjectId = ProjectId;
            planning.CalendarId = Calendar.DefaultCalendarId;
            planning.Constraint = BackwardScheduling ? ActivityConstraintType.EndNoLaterThan : ActivityConstraintType.StartNoEarlierThan;
            if (!isMilestone)
            {
                // A task lasts one working day. With WorkingHoursPerDay set to 8 the duration is 8
                // hours.
                planning.Duration = TimeSpan.FromHours(WorkingTime.WorkingHoursPerDay);
                planning.Name = displayName ?? ResourceManager.GetString("PLANNINGRESOURCEDIALOG_NEWPLANNING");
            }
            else
            {
                planning.IsMilestone = true;
                planning.Name = displayName ?? ResourceManager.GetString("PLANNINGRESOURCEDIALOG_NEWMILESTONE");
            }

            return planning;
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Raises PlanningModified to its subscribers, if there are any.
        /// </summary>
        internal void OnPlanningModified()
        {
            if (PlanningModified != null)
            {
                PlanningModified(this, EventArgs.Empty);
            }
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Writes one trace entry for plannings and then unsubscribes itself. Each subscription
        /// therefore records only the first modification.
        /// </summary>
        void Project_PlanningModified(object sender, EventArgs e)
        {
            AddTraceEntry(PLANNINGS_PROPERTYNAME);
            PlanningModified -= Project_PlanningModified;
        }

        #endregion Private Methods

        #region -------------------- ## WORK PACKAGE STATUSES ## -------------------- ##

        /// <summary>
        /// Loads the project's statuses by OrdinalPosition. A project with none gets copies of the
        /// cached default statuses, but only when the user may modify work packages. Each copy is
        /// tied to this project and added to DataModel.
        /// </summary>
        public BusinessObjectList<PlanningReservationStatus> WorkPackageStatuses
        {
            get
            {
                if (_workPackageStatuses == null)
                {
                    _workPackageStatuses = new BusinessObjectList<PlanningReservationStatus>();

                    if (Permission.WorkPackageReadAllowed)
                    {
                        if (!IsCreated)
                        {
                            lock (DataModel)
                            {
                                var statuses = DataModel.GetQueryable<PlanningReservationStatus>();
                                statuses = statuses.Where(state => state.ProjectId == ProjectId).OrderBy(state => state.OrdinalPosition);

                                _workPackageStatuses = new BusinessObjectList<PlanningReservationStatus>(statuses, this);
                            }
                        }

                        // The seeding also runs for a new project, whose list is still empty at
                        // this point.
                        if (_workPackageStatuses.Count == 0 && Permission.WorkPackageModifyAllowed)
                        {
                            foreach (var state in BusinessObjectCache.DefaultWorkPackageStatus.OrderBy(k => k.OrdinalPosition))
                            {
                                var copy = state.Copy<PlanningReservationStatus>();
                                copy.ProjectId = ProjectId;
                                copy.OrdinalPosition = state.OrdinalPosition;
                                copy.SetParentBusinessObject(this);

                                _workPackageStatuses.Add(copy);
                                DataModel.Add(copy);
                            }
                        }
                    }

                    // The handlers are attached only after loading and seeding, so the seeded
                    // copies do not pass through _workPackageStatus_Inserted a second time.
                    _workPackageStatuses.Inserted += _workPackageStatus_Inserted;
                    _workPackageStatuses.Removed += _workPackageStatus_Removed;
                }

                return _workPackageStatuses;
            }
        }

        void _workPackageStatus_Removed(object sender, ObserverListRemoveEventArgs<PlanningReservationStatus> e)
        {
            // When a done status is removed, the first status still flagged as done is looked up,
            // and its work packages are marked done.
            if (e.Item.IsDoneStatus)
            {
                var defaultDoneState = WorkPackageStatuses.Where(ws => ws.IsDoneStatus).FirstOrDefault();
                if (defaultDoneState != null)
                {
                    foreach (PlanningReservation workPackage in defaultDoneState.WorkPackages)
                    {
                        workPackage.IsDone = true;
                    }
                }
            }

            DataModel.Delete(e.Item);
        }

        void _workPackageStatus_Inserted(object sender, ObserverListInsertEventArgs<PlanningReservationStatus> e)
        {
            e.Item.SetParentBusinessObject(this);
            e.Item.ProjectId = ProjectId;

            // A status with OrdinalPosition -1 is appended at Count - 1; a fifth status gets 3 if
            // the list then holds 4. Appending also sets IsDone to false on every work package of
            // the project.
            if (e.Item.OrdinalPosition == -1)
            {
                e.Item.OrdinalPosition = WorkPackageStatuses.Count - 1;

                foreach (PlanningReservation workPackage in WorkPackages)
                {
                    workPackage.IsDone = false;
                }
            }

            DataModel.Add(e.Item);
        }

        #endregion -------------------- ## WORK PACKAGE STATUSES ## -------------------- ##

        #region -------------------- ## WORK PACKAGE NOTES ## -------------------- ##

        /// <summary>
        /// Loads the note links of all of this project's work packages, newest first, by joining
        /// note links to work packages on the work package id. New projects and readers without
        /// permission get an empty list, and no event handlers are attached.
        /// </summary>
        internal BusinessObjectList<PlanningReservationNoteRel> WorkPackageNotes
        {
            get
            {
                if (_workPackageNotes == null)
                {
                    _workPackageNotes = new BusinessObjectList<PlanningReservationNoteRel>();

                    if (!IsCreated)
                    {
                        if (Permission.WorkPackageReadAllowed)
                        {
                            lock (DataModel)
                            {
                                var workPackages = DataModel.GetQueryable<PlanningReservation>();
                                var notes = DataModel.GetQueryable<PlanningReservationNoteRel>();

                                var relations = notes.Join(workPackages, relation => relation.PlanningReservationId, workPackage => workPackage.PlanningReservationId,
                                    (relation, workPackage) => new { relation, workPackage })
                                    .Where(h => h.workPackage.ProjectId == ProjectId).OrderByDescending(h => h.relation.CreatedDateTime).Select(h => h.relation);
                                _workPackageNotes = new BusinessObjectList<PlanningReservationNoteRel>(relations, this);

                            }
                        }
                    }
                }

                return _workPackageNotes;
            }
        }

        /// <summary>
        /// The project's note links that the current contact has no read marker for.
        /// </summary>
        internal BusinessObjectList<PlanningReservationNoteRel> UnreadWorkPackageNotes
        {
            get
            {
                // Computed once and cached in the field. The read-marker query runs only when
                // there are notes; otherwise readIds stays empty and the filter keeps nothing,
                // because there is nothing to keep.
                if (_unreadWorkPackageNotes == null)
                {
                    var noteIds = WorkPackageNotes.Select(relation => relation.PlanningReservationNoteRelId).ToList();
                    var contactId = Contact.CurrentContact.ContactId;
                    var readIds = new List<Guid>();
                    if (noteIds.Count > 0)
                    {
                        lock (DataModel)
                        {
                            readIds = DataModel.GetQueryable<ReadObject>()
                                .Where(readObject => readObject.CreatedByContactId == contactId && noteIds.Contains(readObject.ObjectId))
                                .Select(readObject => readObject.ObjectId).ToList();
                        }
                    }
                    _unreadWorkPackageNotes = WorkPackageNotes.FindAll(relation => !readIds.Contains(relation.PlanningReservationNoteRelId));
                }
                return _unreadWorkPackageNotes;
            }
        }

        #endregion -------------------- ## WORK PACKAGE NOTES ## -------------------- ##

        #region -------------------- ## WORK PACKAGES ## -------------------- ##

        /// <summary>
        /// Lets callers check whether the work packages are loaded without triggering the load in
        /// WorkPackages.
        /// </summary>
        public bool WorkPackagesInitialized
        {
            get { return _workPackages != null; }
        }

        /// <summary>
        /// The project's work packages, loaded on first use (none for a new project or without the
        /// right to read them).
        /// </summary>
        public BusinessObjectList<PlanningReservation> WorkPackages
        {
            get
            {
                if (_workPackages == null)
                {
                    var workPackages = new BusinessObjectList<PlanningReservation>();
                    if (!IsCreated && Permission.WorkPackageReadAllowed)
                    {
                        lock (DataModel)
                        {
                            workPackages = new BusinessObjectList<PlanningReservation>(
                                DataModel.GetQueryable<PlanningReservation>().Where(workPackage => workPackage.ProjectId == ProjectId), this);
                        }
                        // Set before Validate: the statuses read their cards back through this property.
                        _workPackages = workPackages;
                        Validate(workPackages);
                    }
                    // Reached for every path. A new project or a reader without permission keeps
                    // the empty list created above.
                    _workPackages = workPackages;
                    Notifications.AddRange(_workPackages);
                    // The handler named _workPackages_Inserted is attached to the Inserting event,
                    // not to Inserted.
                    _workPackages.Inserting += _workPackages_Inserted;
                    _workPackages.Removed += _workPackages_Removed;
                }
                return _workPackages;
            }
        }

        //Called after all work packages are loaded.
        private void Validate(BusinessObjectList<PlanningReservation> workPackages)
        {
            // Copies PositionNumber into CardPositionNumber only when every package has card
            // position 0, which marks data that never had card positions. If a single package has
            // a non-zero value, nothing is copied. For example, three packages at card 0 with
            // positions 0, 1 and 2 get cards 0, 1 and 2.
            bool isCardPosNumberNotSet = workPackages.All(wp => wp.CardPositionNumber == 0);

            foreach (PlanningReservation workPackage in workPackages)
            {
                // Also puts each loaded package into its status's list, falling back to the first
                // or last status when its status id is unknown.
                ValidateWorkPackageStatus(workPackage);
                if (isCardPosNumberNotSet)
                {
                    //old WorkPackage without CardPositionNumber. Set to positionNumer because same property was used.
                    workPackage.CardPositionNumber = workPackage.PositionNumber;
                }
            }
        }

        [MemberVisibility(Section.Report)]
        public int WorkPackagesElementCount
        {
            // Counts the report list, so it is 0 whenever no listed report field asks for work
            // packages.
            get { return ReportWorkPackages.Count; }
        }

        [MemberVisibility(Section.Report)]
        public List<PlanningReservation> ReportWorkPackages
        {
            get
            {
                // Without one of these report fields, a new empty list is returned on every call
                // and nothing is cached.
                if (!(ReportFields.Contains("project_reportworkpackages")
                      || ReportFields.Contains("project_overviewpositions")
                      || ReportFields.Contains("project_reportworkpackages_reportresources")
                      || ReportFields.Contains("project_reportworkpackages")
                      || ReportFields.Contains("project_reportresources")
                      || ReportFields.Contains("project_reportgroups")))
                {
                    return new List<PlanningReservation>();
                }

                if (_reportWorkPackages == null)
                {
                    // The filter is applied once. Later calls return the cached result, even if
                    // WorkPackages changes.
                    _reportWorkPackages = CurrentReportFilter != null
                        ? CurrentReportFilter.Apply(WorkPackages)
                        : new List<PlanningReservation>(WorkPackages);
                }

                return _reportWorkPackages;
            }
        }

        /// <summary>
        /// Handles a removed work package. It is taken off the Gantt model (only when linked to a
        /// planning and the model exists), its notification relations are deleted, its document
        /// links removed, it leaves its status list, its notes and budget position are dropped, and
        /// it is deleted and traced.
        /// </summary>
        void _workPackages_Removed(object sender, ObserverListRemoveEventArgs<PlanningReservation> e)
        {
            if (e.Item.PlanningId != null && GanttModelInitialized)
            {
                GanttModel.Remove((SchedulingPlanning)e.Item);
            }

            //Delete work package relations to notifications.
            foreach (NotificationObjectRelation notObj in NotificationObjectRelations.Where(n =>
                n.ObjectId == e.Item.PlanningReservationId))
            {
                DataModel.Delete(notObj);
            }

            //Delete work package relation to project Documents.
            foreach (Document doc in e.Item.Documents.ToList())
            {
                doc.RemoveBusinessObjectLink(e.Item);
            }

            //remove work package to satus
            PlanningReservationStatus workPackageStatus = WorkPackageStatuses[e.Item.PlanningReservationStatusId];
            if (workPackageStatus != null && workPackageStatus.WorkPackages.Contains(e.Item))
            {
                workPackageStatus.WorkPackages.Remove(e.Item);
            }

            // Removes the notes from last to first so the index stays valid while the list
            // shrinks.
            for (int i = e.Item.Notes.Count - 1; i >= 0; i--)
            {
                //The note relations are deleted on client and server.
                e.Item.Notes.Remove(e.Item.Notes[i]);
            }

            // Only searched when budget positions were built. The match is by
            // PlanningReservationId, and removing the match recalculates the planned resource
            // expense through its handler.
            BudgetPosition bps = _workPackageBudgetPositions == null ? null :
                _workPackageBudgetPositions.FirstOrDefault(itr => (itr as PlanningReservationBudgetPosition)?.PlanningReservationId == e.Item.PlanningReservationId) ;
            if (bps != null)
            {
                _workPackageBudgetPositions.Remove(bps);
            }

            DataModel.Delete(e.Item);
            AddTraceEntry(WORKPACKAGES_PROPERTYNAME, e.Item);
        }

        /// <summary>
        /// The project's work packages as budget positions; kept in step with WorkPackages once built.
        /// </summary>
        internal BusinessObjectList<BudgetPosition> WorkPackageBudgetPositions
        {
            get
            {
                // Wraps every work package as a budget position, ordered by OrdinalPosition.
                // Reading this loads WorkPackages if needed.
                if (_workPackageBudgetPositions == null)
                {
                    _workPackageBudgetPositions = new BusinessObjectList<BudgetPosition>(WorkPackages.Select(workPackage => (BudgetPosition)new PlanningReservationBudgetPosition(workPackage)).OrderBy(position => position.OrdinalPosition));
                    _workPackageBudgetPositions.Inserted += _workPackageBudgetPositions_Inserted;
                    _workPackageBudgetPositions.Removed += _workPackageBudgetPositions_Removed;
                }
                return _workPackageBudgetPositions;
            }
        }

        /// <summary>
        /// Any removal recalculates the project's planned resource expense budget.
        /// </summary>
        void _workPackageBudgetPositions_Removed(object sender, ObserverListRemoveEventArgs<BudgetPosition> e)
        {
            UpdateProjectBudgetAmount(BudgetTypes.PlannedResourceExpense);
        }

        /// <summary>
        /// Any insertion likewise recalculates the planned resource expense budget.
        /// </summary>
        void _workPackageBudgetPositions_Inserted(object sender, ObserverListInsertEventArgs<BudgetPosition> e)
        {
            UpdateProjectBudgetAmount(BudgetTypes.PlannedResourceExpense);
        }

        /// <summary>
        /// Ties an incoming work package to this project. ConsecutiveNumber and OrdinalPosition are
        /// always overwritten from GetNextNumber over the list, so values set by the caller are
        /// discarded.
        /// </summary>
        void _workPackages_Inserted(object sender, ObserverListInsertEventArgs<PlanningReservation> e)
        {
            e.Item.SetParentBusinessObject(this);
            e.Item.ProjectId = ProjectId;
            e.Item.ConsecutiveNumber = WorkPackages.GetNextNumber(wp => wp.ConsecutiveNumber);
            e.Item.OrdinalPosition = WorkPackages.GetNextNumber(wp => wp.OrdinalPosition);

            // Reads the _plannings field directly, so plannings are not loaded just for linking.
            // When they are not loaded, the package is not added to its planning's list.
            if (_plannings != null)
            {
                if (e.Item.PlanningId != null)
                {
                    var planning = _plannings[e.Item.PlanningId.Value];

                    if (planning != null && !planning.WorkPackages.Contains(e.Item))
                    {
                        planning.WorkPackages.Add(e.Item);
                        if (GanttModelInitialized)
                        {
                            // Rebinding the Gantt model to ClusterPlannings makes the newly linked
                            // package show up in the Gantt view.
                            GanttModel.DataBind(ClusterPlannings);
                        }
                    }
                }
            }

            //Set status
            ValidateWorkPackageStatus(e.Item);

            if (_workPackageBudgetPositions != null)
            {
                _workPackageBudgetPositions.Add(new PlanningReservationBudgetPosition(e.Item));
            }

            Notifications.Add(e.Item);
            // Only new work packages get a trace entry here. Loaded ones are not traced.
            if (e.Item.IsCreated)
            {
                AddTraceEntry(WORKPACKAGES_PROPERTYNAME, e.Item);
            }

            DataModel.Add(e.Item);
        }

        /// <summary>
        /// Does nothing when there are no statuses. A package with an unknown status id goes to the
        /// last status if IsDone is true, and to the first otherwise. For example, with To do,
        /// Doing and Done, an unknown id on a done package lands in Done. A package already in its
        /// status's list is not added twice.
        /// </summary>
        private void ValidateWorkPackageStatus(PlanningReservation workPackage)
        {
            if (WorkPackageStatuses.Count > 0)
            {
                var workPackageStatus = WorkPackageStatuses[workPackage.PlanningReservationStatusId];

                if (workPackageStatus == null)
                {
                    workPackageStatus = workPackage.IsDone == true ? WorkPackageStatuses.Last() : WorkPackageStatuses.First();
                }

                if (workPackageStatus != null && !workPackageStatus.WorkPackages.Contains(workPackage))
                {
                    workPackageStatus.WorkPackages.Add(workPackage);
                }
            }
        }

        /// <summary>
        /// Skipped for new projects, for work packages not yet loaded, and while a run is already
        /// in progress. Statuses and work packages are refreshed and sorted first, then each
        /// package's notes, then the status lists are reconciled.
        /// </summary>
        public void UpdateWorkPackages()
        {
            try
            {

                if (IsCreated || !WorkPackagesInitialized || _isWorkPackageUpdating)
                {
                    return;
                }
                _isWorkPackageUpdating = true;

                DataModel.Refresh(WorkPackageStatuses);
                DataModel.Refresh(WorkPackages);
                WorkPackageStatuses.Sort();
                WorkPackages.Sort();

                for (int i = WorkPackages.Count - 1; i >= 0; i--)
                {
                    try
                    {
                        // IsRefreshing is set only around the notes refresh, and the finally block
                        // clears it even if the refresh throws.
                        WorkPackages[i].IsRefreshing = true;
                        DataModel.Refresh(WorkPackages[i].Notes);
                    }
                    finally
                    {
                        WorkPackages[i].IsRefreshing = false;
                    }
                }

                foreach (PlanningReservationStatus workPackageStatus in WorkPackageStatuses)
                {
                    foreach (PlanningReservation workPackage in WorkPackages)
                    {
                        // Aligns each status list with the refreshed status ids. For example, a
                        // package moved from A to B elsewhere is still held by A with a different
                        // id, so it is removed there, and is missing from B whose id matches, so
                        // it is added there.
                        if (workPackageStatus.WorkPackages.Contains(workPackage.PlanningReservationId) && workPackageStatus.PlanningReservationStatusId != workPackage.PlanningReservationStatusId)
                        {
                            workPackageStatus.WorkPackages.Remove(workPackage);
                        }
                        else if (!workPackageStatus.WorkPackages.Contains(workPackage.PlanningReservationId) && workPackageStatus.PlanningReservationStatusId == workPackage.PlanningReservationStatusId)
                        {
                            workPackageStatus.WorkPackages.Add(workPackage);
                        }
                    }
                    workPackageStatus.WorkPackages.Sort();
                }
            }
            finally
            {
                // The flag is reset in the finally block, so a failed refresh does not block later
                // updates.
                _isWorkPackageUpdating = false;
            }
        }

        #endregion -------------------- ## WORK PACKAGES ## -------------------- ##
    }
}
