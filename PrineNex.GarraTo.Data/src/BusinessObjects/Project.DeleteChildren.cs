/*
 * Removes the rows tied to one project from the shared data model: cluster links, plannings,
 * notes, assorted relations, actions, mind maps, work packages and checklists. Each private method
 * locks DataModel, casts it to GarraToPMModel, builds queries filtered by this project's
 * ProjectId, and passes the collected ids (or small entity instances) to model.Delete. In the
 * methods that handle nested children, every id list is materialized before any delete runs, and
 * the deepest rows are deleted before their parents.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.Common.Windows.Outlook.UI;
using PrineNex.GarraTo.Data.Gantt;
using PrineNex.GarraTo.Data.Security;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public partial class Project : BusinessObjectBase, IDisposable, IRangeBusinessObject, IStoredProcedure, IPermissionObject, IGanttModelBusinessObject
    {
        /// <summary>
        /// Deletes this project's cluster relations and any cluster left without links to other
        /// projects. Example: the project links to clusters A and B, and another project also links
        /// to B; the remaining set is then {B}, so only A is deleted, while both of this project's
        /// relations are deleted.
        /// </summary>
        private void DeleteProjectCluster()
        {
            // Locking the model object keeps other code that locks the same instance from reading
            // or changing it while these queries and deletes run.
            lock (DataModel)
            {
                // The cast is needed for GetQueryable and Delete; a model of another type throws
                // InvalidCastException here.
                var model = (GarraToPMModel)DataModel;

                // get (de)referencing cluster relations
                var relations = model.GetQueryable<ProjectClusterRelation>().Where(relation => relation.ProjectId == ProjectId);
                // The pairs are materialized once, so the same list supplies both the cluster ids
                // checked below and the relation ids deleted at the end.
                var relationIdToClusterIds = relations.Select(relation => new {ProjectClusterRelationId = relation.ProjectClusterRelationId, ProjectClusterId = relation.ProjectClusterId}).ToList();

                // With no relations, the cluster queries are skipped, and the final Delete
                // receives an empty list.
                if (relationIdToClusterIds.Count > 0)
                {
                    // get cluster ids
                    var clusterIds = relationIdToClusterIds.Select(r => r.ProjectClusterId).Distinct().ToList();

                    // fetch all remaining relations to the same clusters
                    var remainingRelations = model.GetQueryable<ProjectClusterRelation>().Where(relation => clusterIds.Contains(relation.ProjectClusterId) && relation.ProjectId != ProjectId).GroupBy(relation => relation.ProjectClusterId);

                    // delete clusters where there remain no relations
                    var remainingClusterIds = remainingRelations.Select(g => g.Key).ToList();
                    // A cluster id survives Except if some other project still references it; the
                    // rest have no links once this project's relations go.
                    foreach (var clusterId in clusterIds.Except(remainingClusterIds))
                    {
                        model.Delete<ProjectCluster>(clusterId);
                    }
                }

                // delete relations which point to this project
                model.Delete<ProjectClusterRelation>(relationIdToClusterIds.Select(r => r.ProjectClusterRelationId).ToList());
            }
        }

        /// <summary>
        /// Removes the plannings of this project, the constraint relations that point at them,
        /// their Outlook elements, the project's snapshots, and the publications whose source is
        /// this project.
        /// </summary>
        private void DeletePlannings()
        {
            lock (DataModel)
            {
                var model = (GarraToPMModel)DataModel;

                // Only the PlanningId column is selected, because Delete works from ids.
                var plannings = model.GetQueryable<Planning>().Where(planning => planning.ProjectId == ProjectId).Select(planning => planning.PlanningId);

                // Constraint relations are matched by their target (ToPlanningId) through a join
                // with Planning, and are kept only when that planning belongs to this project.
                var planningRelations = model.GetQueryable<PlanningConstraintRelation>().Join(model.GetQueryable<Planning>(), relation => relation.ToPlanningId, planning => planning.PlanningId, (relation, planning) => new { relation, planning }).Where(h => h.planning.ProjectId == ProjectId).Select(h => h.relation.PlanningConstraintRelationId);

                // Outlook elements are tied to the project only through their planning, so the
                // join with Planning provides the ProjectId filter.
                var elements = model.GetQueryable<OutlookElement>().Join(model.GetQueryable<Planning>(), element => element.PlanningId, planning => planning.PlanningId, (element, planning) => new { element, planning }).Where(h => h.planning.ProjectId == ProjectId).Select(h => h.element.ElementId);

                // This matches publications by SourceProjectId, meaning those published from this
                // project. The extra fields are carried along so the entities rebuilt below have
                // them set.
                var planningPublications = model.GetQueryable<PlanningPublication>().Where(publication => publication.SourceProjectId == ProjectId).Select(publication => new { PlanningPublicationId = publication.PlanningPublicationId, ProjectId = publication.ProjectId, SourceProjectId = publication.SourceProjectId, SourcePlanningId = publication.SourcePlanningId });

                var planningSnapshot = model.GetQueryable<PlanningSnapshot>().Where(snapshot => snapshot.ProjectId == ProjectId).Select(snapshot => snapshot.PlanningSnapshotId);

                model.Delete<Planning>(plannings.ToList());

                model.Delete<PlanningConstraintRelation>(planningRelations.ToList());

                model.Delete<OutlookElement>(elements.ToList());

                model.Delete<PlanningSnapshot>(planningSnapshot.ToList());

                // Publications are passed to Delete as new PlanningPublication instances holding
                // the id and project fields, not as a bare id list.
                model.Delete(planningPublications.ToList().Select(p => new PlanningPublication(p.PlanningPublicationId) { ProjectId = p.ProjectId, SourceProjectId = p.SourceProjectId, SourcePlanningId = p.SourcePlanningId }));
            }
        }

        /// <summary>
        /// Deletes this project's note relations and the notes reached through them. The join
        /// returns one row per relation, so the note ids follow the relations that link to this
        /// project.
        /// </summary>
        private void DeleteProjectNotes()
        {
            lock (DataModel)
            {
                var model = (GarraToPMModel)DataModel;

                // get all relations to the same project
                var noteRelations = model.GetQueryable<ProjectNoteRelation>().Where(relation => relation.ProjectId == ProjectId).Select(relation => relation.ProjectNoteRelationId);

                // get notes for the relations selected before
                var notes = model.GetQueryable<ProjectNote>().Join(model.GetQueryable<ProjectNoteRelation>(), note => note.ProjectNoteId, relation => relation.ProjectNoteId, (note, relation) => new { note, relation })
                    .Where(h => h.relation.ProjectId == ProjectId)
                    .Select(h => h.note.ProjectNoteId);

                // delete all relations
                model.Delete<ProjectNoteRelation>(noteRelations.ToList());

                // delete existing notes
                model.Delete<ProjectNote>(notes.ToList());
            }
        }

        /// <summary>
        /// Clears each kind of link row that carries this ProjectId: contacts, traces, emails,
        /// categories, generic objects, notifications and favorites. Each kind is queried and
        /// deleted on its own.
        /// </summary>
        private void DeleteProjectRelations()
        {
            lock (DataModel)
            {
                var model = (GarraToPMModel)DataModel;

                // delete all relations to all contacts that had this project in it
                var projectContactRelations = model.GetQueryable<ProjectContactRelation>().Where(contactRelation => contactRelation.ProjectId == ProjectId).Select(contactRelation => new { ProjectContactRelationId = contactRelation.ProjectContactRelationId, ProjectId = contactRelation.ProjectId });
                // Contact relations are deleted through entity instances that carry ProjectId
                // along with the id, not through a bare id list.
                model.Delete(projectContactRelations.ToList().Select(c => new ProjectContactRelation(c.ProjectContactRelationId) { ProjectId = c.ProjectId }));

                // delete all traces for this project
                var projectTraces = model.GetQueryable<ProjectTrace>().Where(trace => trace.ProjectId == ProjectId).Select(trace => trace.ProjectTraceId);
                model.Delete<ProjectTrace>(projectTraces.ToList());

                // delete all email relations for this project
                var projectEmailRelations = model.GetQueryable<ProjectEmailRelation>().Where(emailRelation => emailRelation.ProjectId == ProjectId).Select(emailRelation => emailRelation.ProjectEmailRelationId);
                model.Delete<ProjectEmailRelation>(projectEmailRelations.ToList());

                // delete all category relations for this project
                var projectCategoryRelations = model.GetQueryable<ProjectCategoryRelation>().Where(categoryRelation => categoryRelation.ProjectId == ProjectId).Select(categoryRelation => categoryRelation.ProjectCategoryrelationId);
                model.Delete<ProjectCategoryRelation>(projectCategoryRelations.ToList());

                // delete all generic relations
                var projectGenericRelations = model.GetQueryable<GenericObjectRelation>().Where(genericRelation => genericRelation.ProjectId == ProjectId).Select(genericRelation => genericRelation.GenericObjectRelationId);
                model.Delete<GenericObjectRelation>(projectGenericRelations.ToList());

                // delete all notification relations
                var projectNotificationRelations = model.GetQueryable<NotificationObjectRelation>().Where(notificationRelation => notificationRelation.ProjectId == ProjectId).Select(notificationRelation => notificationRelation.NotificationObjectRelationId);
                model.Delete<NotificationObjectRelation>(projectNotificationRelations.ToList());

                // delete all favorite relations
                var projectFavoriteRelations = model.GetQueryable<Favorite>().Where(favorite => favorite.ProjectId == ProjectId).Select(favorite => favorite.FavoriteId);
                model.Delete<Favorite>(projectFavoriteRelations.ToList());
            }
        }

        /// <summary>
        /// Deletes every Action whose ProjectId matches, by id.
        /// </summary>
        private void DeleteActions()
        {
            lock (DataModel)
            {
                var model = (GarraToPMModel)DataModel;

                var actions = model.GetQueryable<Action>().Where(action => action.ProjectId == ProjectId).Select(action => action.ActionId);

                model.Delete<Action>(actions.ToList());
            }
        }

        /// <summary>
        /// Removes the project's mind maps with their nodes and the nodes' contact links.
        /// </summary>
        private void DeleteMindMaps()
        {
            lock (DataModel)
            {
                var model = (GarraToPMModel)DataModel;

                var mindMaps = model.GetQueryable<MindMap>().Where(mindMap => mindMap.ProjectId == ProjectId);
                // Nodes are found by joining with this project's mind maps, so they must be read
                // while those maps still exist.
                var nodes = model.GetQueryable<MindMapNode>().Join(mindMaps, node => node.MindMapId, mindMap => mindMap.MindMapId, (node, mindMap) => node);
                // Contact links are reached through the node join. ToList runs the query now,
                // before any row is removed.
                var nodeContactIds = model.GetQueryable<MindMapNodeContact>().Join(nodes, relation => relation.MindMapNodeId, node => node.MindMapNodeId, (relation, node) => relation.MindMapNodeContactId).ToList();
                var nodeIds = nodes.Select(node => node.MindMapNodeId).ToList();
                var mindMapIds = mindMaps.Select(mindMap => mindMap.MindMapId).ToList();

                // Deletion runs from the deepest level up (contacts, then nodes, then maps), in
                // the reverse order of the lookups.
                model.Delete<MindMapNodeContact>(nodeContactIds);
                model.Delete<MindMapNode>(nodeIds);
                model.Delete<MindMap>(mindMapIds);
            }
        }

        /// <summary>
        /// Removes the project's work packages with their note links and notes, and the project's
        /// work package statuses.
        /// </summary>
        private void DeleteWorkpackages()
        {
            lock (DataModel)
            {
                var model = (GarraToPMModel)DataModel;

                var workPackages = model.GetQueryable<PlanningReservation>().Where(workPackage => workPackage.ProjectId == ProjectId);
                // The query is built once and run twice below, once for the link ids and once for
                // the note ids. Both runs happen before anything is deleted.
                var noteRelations = model.GetQueryable<PlanningReservationNoteRel>().Join(workPackages, relation => relation.PlanningReservationId, workPackage => workPackage.PlanningReservationId, (relation, workPackage) => relation);
                var noteRelationIds = noteRelations.Select(relation => relation.PlanningReservationNoteRelId).ToList();
                var noteIds = noteRelations.Select(relation => relation.PlanningReservationNoteId).ToList();
                var workPackageIds = workPackages.Select(workPackage => workPackage.PlanningReservationId).ToList();
                // Statuses are chosen by ProjectId directly, not through the work packages.
                var statusIds = model.GetQueryable<PlanningReservationStatus>().Where(status => status.ProjectId == ProjectId).Select(status => status.PlanningReservationStatusId).ToList();

                // Note links go first, then notes, work packages and statuses, so each link is
                // removed before the rows it joins.
                model.Delete<PlanningReservationNoteRel>(noteRelationIds);
                model.Delete<PlanningReservationNote>(noteIds);
                model.Delete<PlanningReservation>(workPackageIds);
                model.Delete<PlanningReservationStatus>(statusIds);
            }
        }

        /// <summary>
        /// Removes the project's checklists with their columns and values.
        /// </summary>
        private void DeleteCheckLists()
        {
            lock (DataModel)
            {
                var model = (GarraToPMModel)DataModel;

                var checkLists = model.GetQueryable<CheckList>().Where(checkList => checkList.ProjectId == ProjectId);
                var columns = model.GetQueryable<CheckListColumn>().Join(checkLists, column => column.CheckListId, checkList => checkList.CheckListId, (column, checkList) => column);
                // Values are found through columns, and columns through checklists. Each list is
                // materialized here, while the parent rows still exist.
                var valueIds = model.GetQueryable<CheckListValue>().Join(columns, value => value.CheckListColumnId, column => column.CheckListColumnId, (value, column) => value.CheckListValueId).ToList();
                var columnIds = columns.Select(column => column.CheckListColumnId).ToList();
                var checkListIds = checkLists.Select(checkList => checkList.CheckListId).ToList();

                // Values are deleted before columns, and columns before checklists, which is the
                // reverse of the join chain used to find them.
                model.Delete<CheckListValue>(valueIds);
                model.Delete<CheckListColumn>(columnIds);
                model.Delete<CheckList>(checkListIds);
            }
        }
    }
}
